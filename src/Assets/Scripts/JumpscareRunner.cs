/*
 * Starts a scripted runner once the watched key object has been destroyed. When the player first
 * comes within distanceTrig, it stops the animation, plays the scare sound and shows the dropped
 * key.
 */
using UnityEngine;

public class JumpscareRunner : MonoBehaviour
{
    public Animator anim;
    public AudioSource sound;
    public AudioClip sfx;
    public Transform Player;
    public GameObject key;
    public GameObject keyDrop;
    public float distanceTrig;

    bool happened;
    bool active;


    // Update is called once per frame
    void Update()
    {
        // A destroyed Unity object compares equal to null, so this branch fires once the key has
        // been picked up.
        if (key == null)
        {
            if (!happened)
            {
                anim.SetBool("active", true);
                happened = true;
                active = true;
            }

            if (active && Vector3.Distance(Player.position, transform.position) < distanceTrig)
            {
                anim.SetBool("active", false);
                sound.PlayOneShot(sfx);
                keyDrop.SetActive(true);
                active = false;
            }
        }
        
    }
}
