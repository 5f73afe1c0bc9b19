/*
 * A single shared tutorial panel whose five steps open strictly in order. Each step shows its text
 * only once, and only after the previous step has been opened. Other components reach OpenTutorial
 * and CloseTutorial through the static instance.
 */
using UnityEngine;
using UnityEngine.UI;
public class TutorialGameplay : MonoBehaviour
{
    public static TutorialGameplay instance { get; set; }
    public Text textTutorial;
    public GameObject panelTutorial;
    public string[] strTutor = new string[5];
    public bool isFinished;

    public bool[] isOpened = new bool[5];
    void Awake()
    {
        // A second copy destroys its whole GameObject and the first instance is kept.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
        }
        strTutor[0] = "Click your right or left mouse button to take a peek on respective direction";
        strTutor[1] = "Remember the word that displayed on your target's gadget";
        strTutor[2] = "Press [Enter] to open an input area";
        strTutor[3] = "Now type the word you've seen before! Mind the capitalization";
        strTutor[4] = "Congratulations, you've stole your target's information! Gather as many as you can before the time runs out!";
    }


    public void OpenTutorial(int value)
    {
        if (!isOpened[value])
        {
            // For example, OpenTutorial(2) does nothing until step 1 has been shown; an index
            // outside 0 to 4 would run past the arrays.
            if (value == 0 || (isOpened[value - 1]))
            {
                panelTutorial.SetActive(true);
                textTutorial.text = strTutor[value];
                isOpened[value] = true;

            }
        }
    }

    public void CloseTutorial()
    {
        panelTutorial.SetActive(false);
    }
}
