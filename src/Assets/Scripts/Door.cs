/*
 * When unlocked, Open flips the Animator's Open bool and the open flag and plays a random opening
 * or closing clip. When locked, it only checks the flag at index key in the passed array, then
 * either unlocks with one clip or plays the locked clip.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    Animator anim;
    AudioSource sound;

    public bool open;
    public bool locked;
    public int key;

    public AudioClip[] opening;
    public AudioClip[] closeing;

    public AudioClip unlock;
    public AudioClip stayLocked;

    // Start is called before the first frame update
    void Start()
    {
        anim = this.gameObject.GetComponent<Animator>();
        sound = this.gameObject.GetComponent<AudioSource>();
    }

    public void Open(bool[] keys)
    {
        if(!locked)
        {
            anim.SetBool("Open", !anim.GetBool("Open"));

            if (open)
            {
                open = false;
                sound.PlayOneShot(closeing[Random.Range(0, closeing.Length)]);
            }
            else
            {
                open = true;
                sound.PlayOneShot(opening[Random.Range(0, opening.Length)]);
            }
        }
        else
        {
            // Unlocking does not swing the door; a second call is needed to open it.
            if (keys[key])
            {
                locked = false;
                sound.PlayOneShot(unlock);
            }
            else
            {
                sound.PlayOneShot(stayLocked);
            }
        }
    }
}
