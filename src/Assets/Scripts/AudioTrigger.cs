/*
 * Plays the clip once when a collider with triggerTag enters, then blocks replays for coolDown
 * seconds; without replay the timer never runs down, so it plays only once.
 */
using UnityEngine;

public class AudioTrigger : MonoBehaviour
{
    public AudioSource source;
    public AudioClip clip;

    public bool replay;
    public float coolDown;
    public string triggerTag;
    float coolDownTimer;

    void Update()
    {
        if (replay && coolDownTimer > 0)
            coolDownTimer -= Time.deltaTime;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == triggerTag && coolDownTimer <= 0)
        {
            source.PlayOneShot(clip);
            coolDownTimer = coolDown;
        }
    }
}
