/*
 * Drives a first-person character. Update reads input into shared fields (movement steps, summed
 * mouse look, sprint and climb state) and plays footsteps. FixedUpdate then uses those fields to
 * turn the body, pitch the camera child within lookLimit and move the CharacterController. Ladder
 * triggers set canclimb, Interact starts climbing and leaving the ladder ends it.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class Player : MonoBehaviour
{
    public int speed;
    public int grounding;
    public int lookSpeed;
    public int lookLimit;
    public int climbSpeed;
    public int sprint;
    CharacterController character;
    Transform cam;
    bool climbing;
    bool canclimb;

    public Image croshair;
    public Text notificationUI;

    bool cursorLock = true;

    int forward;
    int strafe;
    float vertical;
    float footTimer;
    float lookX;
    float lookY;

    AudioSource sound;
    public AudioClip[] steps;
    public float stepSpeed;

    // Start is called before the first frame update
    void Start()
    {
        sound = this.gameObject.GetComponent<AudioSource>();
        character = this.gameObject.GetComponent<CharacterController>();
        // Child 0 must be the camera, because FixedUpdate pitches it separately from the body's
        // yaw.
        cam = transform.GetChild(0); //Finds the first child object
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Cancel"))
        {
            cursorLock = !cursorLock;
        }

        if (cursorLock)
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }
        else
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }

        if (canclimb && !climbing)
        {
            croshair.enabled = true;
            notificationUI.text = "Climb ladder";
        }

        if(Input.GetButton("Sprint"))
        {
            sprint = 2;
        }
        else
        {
            sprint = 1;
        }

        if(canclimb && Input.GetButtonDown("Interact") && !climbing)
        {
            climbing = true;
        }
        
        if(climbing)
        {
            forward = 0;
            strafe = 0;
            // While climbing, horizontal input is ignored, and either direction on the vertical
            // axis moves up at climbSpeed because the rounded value is made positive.
            vertical = Mathf.Abs(Mathf.RoundToInt(Input.GetAxis("Vertical"))) * climbSpeed;
        }
        else
        {
            forward = Mathf.RoundToInt(Input.GetAxis("Vertical"));
            strafe = Mathf.RoundToInt(Input.GetAxis("Horizontal"));
            // When not climbing, a constant downward push of grounding units per second keeps the
            // controller pressed to the ground.
            vertical = -grounding;
        }

        // Mouse deltas are summed over rendered frames until FixedUpdate uses and clears them;
        // scaling by timeScale stops looking while time is paused.
        lookX += Input.GetAxis("Mouse X") * Time.timeScale;
        lookY += Input.GetAxis("Mouse Y") * Time.timeScale;

        if(forward!=0 || strafe !=0)
        {
            if(footTimer > 0)
            {
                // Sprint 2 drains the timer twice as fast; with stepSpeed 0.5, steps play about
                // every 0.25 s instead of every 0.5 s.
                footTimer -= Time.deltaTime * sprint;
            }
            else
            {
                footTimer = stepSpeed;
                sound.PlayOneShot(steps[Random.Range(0, steps.Length)]);
            }
        }
    } 

    private void FixedUpdate()
    {
        float deltaTime = Time.fixedDeltaTime;

        //Turns the player left and right
        transform.eulerAngles += Vector3.up * lookX * lookSpeed * deltaTime;

        //Looks like the up camera look is separate to the left and right look
        Vector3 backup = cam.localEulerAngles;
        cam.localEulerAngles += Vector3.right * lookY * lookSpeed * deltaTime;
        lookX = lookY = 0;

        float angle = cam.localEulerAngles.x;

        // An x angle above 180 is a negative pitch wrapped around, so 350 means 10 degrees. 360 -
        // angle is compared with lookLimit, and the whole step is undone if it goes past.
        if (angle > 180)
        {
            if (360 - angle > lookLimit)
            {
                cam.localEulerAngles = backup;
            }
        }
        else
        {
            if (angle > lookLimit)
            {
                cam.localEulerAngles = backup;
            }
        }

        //this vector is what makes the player move - there is a forward direction and a sideways direction - sprint adds speed to both
        Vector3 direction = (Vector3.up * vertical + (transform.forward * forward + transform.right * strafe) * sprint * speed) * deltaTime;
        // Example: speed 3 with sprint 2 moves 6 units per second along the input direction, plus
        // the vertical term.
        character.Move(direction);
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Ladder")
        {
            canclimb = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Ladder")
        {
            // Leaving the ladder trigger ends climbing, so the downward grounding push resumes on
            // the next Update.
            climbing = false;
            canclimb = false;
        }
    }
}
