/*
 * Shows the appear object when a triggerTag collider enters, gated by a cooldown and a random
 * chance, and hides it again on exit when despawn is set.
 */
using UnityEngine;

public class AreaAppear : MonoBehaviour
{
    public bool replay;
    public float coolDown;
    public string triggerTag;
    float coolDownTimer;
    public GameObject appear;
    public float probability;
    public bool despawn;

    void Update()
    {
        if (replay && coolDownTimer > 0)
            coolDownTimer -= Time.deltaTime;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Passes about one time in probability, for example a quarter of the time at 4; a
        // probability of 1 or less always passes.
        if (other.tag == triggerTag && coolDownTimer <= 0 && Random.Range(0f, probability) < 1f)
        {
            appear.SetActive(true);
            coolDownTimer = coolDown;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == triggerTag && despawn)
        {
            appear.SetActive(false);
        }
    }
}
