/*
 * Each frame sets this object's audio volume to 0.2 while the player is higher than it and mutes
 * it otherwise.
 */
using UnityEngine;

public class Audioabove : MonoBehaviour
{
    public Transform Player;
    AudioSource sound;

    void Start()
    {
        sound = this.gameObject.GetComponent<AudioSource>();
    }

    void Update()
    {
        if(Player.position.y > transform.position.y)
        {
            sound.volume = 0.2f;
        }
        else
        {
            sound.volume = 0;
        }
    }
}
