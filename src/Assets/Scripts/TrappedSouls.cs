using UnityEngine;

public class TrappedSouls : MonoBehaviour
{

    AudioSource aud;
 

    // Start is called before the first frame update
    void Start()
    {
        aud = this.gameObject.GetComponent<AudioSource>();
        // A random start offset keeps several sources from playing the clip in unison. A clip must
        // be assigned.
        aud.time = Random.Range(0, aud.clip.length);
    }

}
