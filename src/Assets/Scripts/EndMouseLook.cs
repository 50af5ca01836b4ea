/*
 * Turns this object with the mouse, pitching with Mouse Y and yawing with Mouse X, and undoes
 * either step if the new angle leaves its limit. lookLimitX bounds pitch and lookLimitY bounds
 * yaw.
 */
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
        float deltaTime = Time.deltaTime;
        Vector3 backup = transform.localEulerAngles;

        transform.localEulerAngles += Vector3.right * Input.GetAxis("Mouse Y") * lookSpeed * deltaTime;
        float angle = transform.localEulerAngles.x;

        // Euler angles come back between 0 and 360, so 300 means -60 degrees; with lookLimitX 45
        // the step is reverted.
        if (angle > 180)
        {
            if (360 - angle > lookLimitX)
            {
                transform.localEulerAngles = backup;
            }
        }
        else
        {
            if (angle > lookLimitX)
            {
                transform.localEulerAngles = backup;
            }
        }

        // The backup is taken again so that a rejected yaw step does not also undo an accepted
        // pitch step.
        backup = transform.localEulerAngles;
        transform.localEulerAngles += Vector3.up * Input.GetAxis("Mouse X") * lookSpeed * deltaTime;


        angle = transform.localEulerAngles.y;
        if (angle > 180)
        {
            if (360 - angle > lookLimitY)
            {
                transform.localEulerAngles = backup;
            }
        }
        else
        {
            if (angle > lookLimitY)
            {
                transform.localEulerAngles = backup;
            }
        }
    }
}
