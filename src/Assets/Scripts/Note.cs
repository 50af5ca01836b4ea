/*
 * Holds a note's title and text; Start turns literal backslash-n pairs into real line breaks for
 * display.
 */
using UnityEngine;

public class Note : MonoBehaviour
{
    public string text;
    public string title;

    void Start()
    {
        text = text.Replace("\\n", "\n");
    }
}
