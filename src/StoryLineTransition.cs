/*
 * Plays a story sequence by sliding images one at a time toward a point near screen center, then
 * swaps the story menu for the opening menu. A repeating timer switches movement on, and a delayed
 * call advances the index. After the last image, the "FP" preference is set to 1, which makes the
 * skip button usable on later runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StoryLineTransition : MonoBehaviour
{
    public Transform[] images;
    public Button buttonSkip;
    public float duration;
    public float moveSpeed;
    public int index;
    public int targetPosX;
    public int firstPlay;
    public bool isStartMoving;
    public GameObject menuOpening;
    public GameObject menuStory;

    private Vector3 targetPos;

    private AudioManager audioManager
    {
        get { return AudioManager.InstanceAudioManager; }
    }

    void Awake()
    {
        gameObject.SetActive(true);
        firstPlay = PlayerPrefs.GetInt("FP", 0);
        isStartMoving = false;
        // The target is screen center shifted right by targetPosX pixels, using integer division,
        // so a 1921-pixel-wide screen gives a center of 960.
        targetPos = new Vector3((Screen.width / 2) + targetPosX, (Screen.height / 2), 0);
        // Every duration seconds StartMoveImages runs and schedules MoveImages one duration later,
        // so after the first step the index advances about once per duration.
        InvokeRepeating("StartMoveImages", duration, duration);
        if(firstPlay != 0)
        {
            buttonSkip.interactable = true;
        } else
        {
            buttonSkip.interactable = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isStartMoving)
        {
            float speed = moveSpeed * Time.deltaTime;
            // Only the current image moves; earlier images stay where they stopped.
            images[index].position = Vector3.MoveTowards(images[index].position, targetPos, speed);
        }
    }

    void StartMoveImages()
    {
        isStartMoving = true;
        Invoke("MoveImages", duration);
    }

    void MoveImages()
    {

        // After the last image has slid in, the story counts as seen and the menu opens.
        if (index < images.Length - 1)
        {
            index++;
        }
        else
        {
            PlayerPrefs.SetInt("FP", 1);
            OpenMenu();
        }
    }

    public void OpenMenu()
    {
        menuStory.SetActive(false);
        menuOpening.SetActive(true);
        gameObject.SetActive(false);
    }
}
