/*
 * Opens a key-gated lock by setting the Animator's Open bool, playing its sound and destroying
 * this object; Raycast checks the key first.
 */
using UnityEngine;

public class Lock1 : MonoBehaviour
{
    public Animator anim;
    public AudioSource sound;
    public AudioClip sfx;
    public int key;
   

    public void Open()
    {
        anim.SetBool("Open", true);
        sound.PlayOneShot(sfx);
        Destroy(this.gameObject);
    }
}
