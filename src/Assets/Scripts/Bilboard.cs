using UnityEngine;

public class Bilboard : MonoBehaviour
{
    Transform cam;

    // Start is called before the first frame update
    void Start()
    {
        cam = Camera.main.transform;
    }

    // Update is called once per frame
    void Update()
    {
        // Flattening the camera's forward turns this only around the vertical axis, so it never
        // tilts.
        transform.forward = new Vector3(cam.forward.x,0,cam.forward.z);
    }
}
