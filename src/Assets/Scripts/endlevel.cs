/*
 * Returns to the Menu scene once more than 14 seconds have passed since this level loaded.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class endlevel : MonoBehaviour
{

    void Update()
    {
        if(Time.timeSinceLevelLoad > 14f)
        SceneManager.LoadScene("Menu");
    }
}
