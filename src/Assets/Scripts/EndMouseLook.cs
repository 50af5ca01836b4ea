using UnityEngine;

public class EndMouseLook : MonoBehaviour
{
    public int lookSpeed;
    public int lookLimitX;
    public int lookLimitY;
    bool cursorLock = true;

    void Start()
    {
        
    }

    void Update()
    {
        float sped = Time.deltaTime;
        Vector3 backup = transform.localEulerAngles;

        transform.localEulerAngles += Vector3.right * Input.GetAxis("Mouse Y") * lookSpeed * sped;
        float s = transform.localEulerAngles.x;

        if (s > 180)
        {
            if (360 - s > lookLimitX)
            {
                transform.localEulerAngles = backup;
            }
        }
        else
        {
            if (s > lookLimitX)
            {
                transform.localEulerAngles = backup;
            }
        }

        backup = transform.localEulerAngles;
        transform.localEulerAngles += Vector3.up * Input.GetAxis("Mouse X") * lookSpeed * sped;


        s = transform.localEulerAngles.y;
        if (s > 180)
        {
            if (360 - s > lookLimitY)
            {
                transform.localEulerAngles = backup;
            }
        }
        else
        {
            if (s > lookLimitY)
            {
                transform.localEulerAngles = backup;
            }
        }
    }
}
