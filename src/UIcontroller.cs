/*
 * Holds an input field and attaches an end-of-edit listener that receives the submitted text and
 * returns without using it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIcontroller : MonoBehaviour
{
    public InputField textInput;
    private string userInput = string.Empty;
    static UnityEngine.Events.UnityAction<string> f;
    void Awake()
    {
        textInput.onEndEdit.AddListener(h => { return ; });
    }
    private void EnterIsDetected()
    {
        userInput = textInput.text;
    }
}
