/*
 * Slides the menu panel between the menu, option and about positions, and its buttons load scene 1
 * or quit. Each Move call only changes targetPos and plays a sound; Update then eases the panel
 * there at moveSpeed per second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MovingMenu : MonoBehaviour
{
    public float moveSpeed;
    public float posYMenu;
    public float posYOption;
    public float posYAbout;
    Vector2 targetPos;
    AudioSource audioS;

    void Awake()
    {
        audioS = GetComponent<AudioSource>();
        // The silent variant is used so no sound plays when the scene opens.
        MoveToMenuInit();
    }

    void Update()
    {
        float step = moveSpeed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, targetPos, step);
    }

    public void MoveToMenuInit ()
    {
        // Targets are in screen pixels, centered horizontally and offset from mid-height. On 1920
        // × 1080, posYMenu 0 gives (960, 540); screen sizes are ints, so odd sizes round down.
        targetPos = new Vector3(Screen.width / 2, posYMenu + (Screen.height / 2), 0);
    }

    public void MoveToMenu()
    {
        audioS.Play();
        targetPos = new Vector3(Screen.width / 2, posYMenu + (Screen.height / 2), 0);
        
    }

    public void MoveToOption()
    {
        audioS.Play();
        targetPos = new Vector3(Screen.width / 2, posYOption + (Screen.height / 2), 0);
    }

    public void MoveToAbout()
    {
        audioS.Play();
        targetPos = new Vector3(Screen.width / 2, posYAbout + (Screen.height / 2), 0);
    }

    public void StartGame()
    {
        SceneManager.LoadScene(1);
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
