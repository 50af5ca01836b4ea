using UnityEngine;

public class SwapGameObjs : MonoBehaviour
{
    public GameObject key;
    public GameObject dissappear;
    public GameObject appear;
    public AudioSource sound;
    public AudioClip sfx;
    bool happened;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // key reads as null once its object is destroyed. happened keeps the swap and sound to one
        // time.
        if(!happened && key == null)
        {
            dissappear.SetActive(false);
            appear.SetActive(true);
            sound.PlayOneShot(sfx);
            happened = true;
        }
    }
}
