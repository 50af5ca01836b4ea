using UnityEngine;

/// <summary>
/// Raycast shows action as the prompt and loads level on interact.
/// </summary>
public class Portal : MonoBehaviour
{
    public string action;
    public string level;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
