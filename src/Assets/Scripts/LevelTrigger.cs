/*
 * Loads the scene named by level as soon as a collider tagged Player enters this trigger.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class LevelTrigger : MonoBehaviour
{
    public string level;

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            SceneManager.LoadScene(level);
        }
    }
}
