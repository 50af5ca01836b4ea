/*
 * Marks a pickup; index selects its flag in Raycast's keys and keyNames arrays.
 */
using UnityEngine;

public class Key : MonoBehaviour
{
    public int index;
}
