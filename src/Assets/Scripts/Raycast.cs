/*
 * Casts a ray up to 4 units along this object's forward direction each frame and acts on the
 * tagged collider it hits. It shows the crosshair and a prompt, and on Interact it reads notes,
 * picks up keys, opens locks and doors or loads a scene. keys and keyNames are parallel arrays
 * indexed by the numbers stored on Key, Lock1 and Door. If nothing tagged is hit, the crosshair
 * and prompt are cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Raycast : MonoBehaviour
{
    RaycastHit hit;
    bool reading;
    Note currentNote;

    public GameObject noteUI;
    public Text noteUIText;

    public Text notificationUI;
    public Image croshair;

    public bool[] keys;
    public string[] keyNames;

    void Start()
    {
        
    }

    void Update()
    {
        if (Physics.Raycast(transform.position, transform.forward, out hit, 4))
        {
            if (hit.collider.tag == "Note")
            {
                croshair.enabled = true;
                notificationUI.text = "Read " + hit.transform.gameObject.GetComponent<Note>().title;
                if(Input.GetButtonDown("Interact"))
                {
                    noteUI.SetActive(!noteUI.activeSelf);
                    reading = !reading;

                    // Flips the time scale between 1 and 0. At 1, Sign(0.5) is 1 and the result is
                    // 0; at 0, Sign(-0.5) is -1 and the result is 1. So opening a note pauses the
                    // game and closing it resumes.
                    Time.timeScale -= Mathf.Sign(Time.timeScale - 0.5f);

                    currentNote = hit.transform.gameObject.GetComponent<Note>();
                    noteUIText.text = currentNote.text;
                }
            }
            else if (hit.collider.tag == "Lock1")
            {
                Lock1 lockObj = hit.collider.gameObject.GetComponent<Lock1>();

                croshair.enabled = true;
                if(keys[lockObj.key])
                {
                    notificationUI.text = "Unlock";
                }
                else
                {
                    notificationUI.text = "Look for " + keyNames[lockObj.key];
                }
                
                // Interact does nothing until the matching key flag is set; Lock1.Open then
                // destroys the lock object.
                if(Input.GetButtonDown("Interact") && keys[lockObj.key])
                {
                    lockObj.Open();
                }
            }
            else if (hit.collider.tag == "Key")
            {
                croshair.enabled = true;
                notificationUI.text = "Pick up " + keyNames[hit.collider.gameObject.GetComponent<Key>().index];
                if (Input.GetButtonDown("Interact"))
                {
                    keys[hit.collider.gameObject.GetComponent<Key>().index] = true;
                    // Destroying the key makes any reference to it compare equal to null, which
                    // scripts holding that reference can test for.
                    Destroy(hit.collider.gameObject);
                }
            }
            else if (hit.collider.tag == "Portal")
            {
                croshair.enabled = true;
                notificationUI.text = hit.collider.gameObject.GetComponent<Portal>().action;
                if (Input.GetButtonDown("Interact"))
                {
                    SceneManager.LoadScene(hit.collider.gameObject.GetComponent<Portal>().level);
                }
            }
            else if (hit.collider.tag == "Door")
            {
                // The Door component sits on the parent of the hit collider, not on the collider
                // itself.
                Door door = hit.collider.transform.parent.gameObject.GetComponent<Door>();

                croshair.enabled = true;

                if(door.locked)
                {
                    if(keys[door.key])
                    {
                        notificationUI.text = "Unlock door";
                    }
                    else
                    {
                        notificationUI.text = "Look for " + keyNames[door.key];
                    }
                }
                else
                {
                    if (door.open)
                    {
                        notificationUI.text = "Close door";
                    }
                    else
                    {
                        notificationUI.text = "Open door";
                    }
                }
                

                if (Input.GetButtonDown("Interact"))
                {
                    // Door.Open receives the whole keys array and decides for itself whether to
                    // toggle, unlock or refuse.
                    door.Open(keys);
                }
            }
            else
            {
                croshair.enabled = false;
                notificationUI.text = string.Empty;
            }
        }
        else
        {

            croshair.enabled = false;
            notificationUI.text = string.Empty;
        }
    }
}
