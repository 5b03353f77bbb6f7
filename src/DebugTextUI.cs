/*
 * Shows debug text through one static Text: addString appends a word and a space and shows the
 * text, and resetString clears and hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugTextUI : MonoBehaviour
{
    static Text texto;

    /// <summary>
    /// This Start must run before the static methods are called, because texto is null until it
    /// does.
    /// </summary>
    void Start()
    {
        texto = null;
        texto = GetComponent<Text> ();
        texto.enabled = false;
    }

    public static void addString(string str)
    {
        texto.enabled = true;
        texto.text += str + " ";
    }

    public static void resetString()
    {
        texto.enabled = false;
        texto.text = string.Empty;
    }

}
