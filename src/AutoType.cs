using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types a caption into this object's Text letter by letter; started and stopped by name.
/// </summary>
public class AutoType : MonoBehaviour
{
    public float letterPause = 0.05f;

    IEnumerator PlayText(string message)
    {
        Text textField = GetComponent<Text>();
        textField.text = "";
        foreach (char letter in message)
        {
            textField.text += letter;
            yield return new WaitForSeconds(letterPause);
        }
    }
}
