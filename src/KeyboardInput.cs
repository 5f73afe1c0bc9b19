/*
 * Lets the player type an answer and checks it against the current target's message. Return opens
 * the hidden input field on the first press and submits on the second, but only while the zoom
 * camera's removeClick is set. The submitted text is compared with the string LevelSetter passed
 * in. A right or wrong clip plays, and the result goes back to LevelSetter, which also decides
 * whether checking is allowed at all.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyboardInput : MonoBehaviour
{
    public InputField inputField;
    public string targetMessage = string.Empty;
    public string tempMessage;
    public string submitMessage;
    public int input;
    public TimerTarget scrTimerTarget;
    public AudioClip[] clips;

    ZoomCamera zoomCamera { get { return ZoomCamera.InstanceZoomCamera; } }

    bool canCheck;

    AudioSource audioS;

    void Awake()
    {
        audioS = GetComponent<AudioSource>();
        input = 0;
        if (inputField.IsActive())
        {
            inputField.gameObject.SetActive(false);
        }

        // Every edit is copied into tempMessage, so typed text survives the field being hidden and
        // comes back when it reopens.
        inputField.onValueChanged.AddListener(delegate {
                tempMessage = inputField.text;
                Debug.Log(tempMessage);
            });
    }

    public void SetTargetMessage(string msg)
    {
        targetMessage = msg;
        canCheck = true;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return) && zoomCamera.removeClick)
        {
            // input cycles from 0 to 1 and back to 0: the first press opens the field, and the
            // second submits and resets it.
            if (input == 0)
            {
                TutorialGameplay.instance.OpenTutorial(3);
                inputField.gameObject.SetActive(true);
                inputField.Select();
                inputField.text = tempMessage;
                input += 1;
            }
            else if (input == 1)
            {
                SubmitMessage();
            }
            else
            {
                input += 1;
            }
        }
    }

    public void InputMessage ()
    {
        tempMessage = inputField.text;
        inputField.gameObject.SetActive(false);
        input = 0;
    }

    public void SubmitMessage()
    {
        submitMessage = inputField.text;
        inputField.gameObject.SetActive(false);
        input = 0;

        // Submissions are ignored while LevelSetter's canCheckInput is off, as during the lift
        // cycle between targets.
        if (LevelSetter.instance.CanCheckKeyboardInput())
        {
            CheckInput();
        }
    }

    void CheckInput ()
    {
        // The match is exact and case-sensitive. clips needs at least two entries, index 0 for a
        // right answer and 1 for a wrong one.
        if (submitMessage == targetMessage)
        {
            TutorialGameplay.instance.OpenTutorial(4);
            // Closing is scheduled only while step 4 is open and the tutorial is unfinished;
            // CloseTutor sets isFinished, so later correct answers skip this.
            if (TutorialGameplay.instance.isOpened[4] && !TutorialGameplay.instance.isFinished)
            {
                Invoke("CloseTutor", 3f);
            }
            audioS.clip = clips[0];
            audioS.Play();
            LevelSetter.instance.MessageIsCorrect();
            // Clearing both strings makes the next field start empty, while a wrong answer keeps
            // tempMessage so the text can be edited.
            submitMessage = string.Empty;
            tempMessage = string.Empty;
        }
        else
        {
            audioS.clip = clips[1];
            audioS.Play();
            LevelSetter.instance.MessageIsWrong();
        }
    }

    void CloseTutor ()
    {
        TutorialGameplay.instance.isFinished = true;
        TutorialGameplay.instance.CloseTutorial();
    }
}
