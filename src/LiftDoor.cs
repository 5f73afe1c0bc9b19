/*
 * Animates two lift doors: StartGame plays a start sound, opens them after 1 s and closes them
 * after 3 s. Every frame, Update slides each door at doorSpeed toward its open or closed x,
 * following isOpen. Closed positions are the x values recorded in Awake. Open positions mirror
 * targetX, with the left door going to -targetX and the right to +targetX. clips needs two
 * entries, the start sound and the door sound.
 */
using UnityEngine;

public class LiftDoor : MonoBehaviour
{
    public Transform doorLeft;
    public Transform doorRight;

    public float doorSpeed;
    public float targetX;

    public float timer;
    public bool isOpen;

    float initialXLeft;
    float initialXRight;

    AudioSource audioSrc;
    

    public AudioClip[] clips;
    

    void Awake()
    {
        audioSrc = GetComponent<AudioSource>();
        initialXLeft = doorLeft.position.x;
        initialXRight = doorRight.position.x;
    }

    public void StartGame()
    {
        audioSrc.PlayOneShot(clips[0]);
        Invoke("OpenLift", 1f);
        Invoke("CloseDoor", 3f);
    }

    void OpenLift ()
    {
        audioSrc.PlayOneShot(clips[1]);
        isOpen = true;
        
    }

    /// <summary>
    /// Doors move from wherever they are, so a close at 3 s starts from however far the opening
    /// got.
    /// </summary>
    void Update()
    {
        audioSrc.clip = clips[1];
        if (isOpen)
        {
            float step = doorSpeed * Time.deltaTime;
            doorLeft.position = Vector3.MoveTowards(doorLeft.position, new Vector3(-targetX, doorLeft.position.y, doorLeft.position.z), step);
            doorRight.position = Vector3.MoveTowards(doorRight.position, new Vector3(targetX, doorRight.position.y, doorRight.position.z), step);
        }
        else
        {
            float step = doorSpeed * Time.deltaTime;
            doorLeft.position = Vector3.MoveTowards(doorLeft.position, new Vector3(initialXLeft, doorLeft.position.y, doorLeft.position.z), step);
            doorRight.position = Vector3.MoveTowards(doorRight.position, new Vector3(initialXRight, doorRight.position.y, doorRight.position.z), step);
        }
    }

    void CloseDoor ()
    {
        isOpen = false;
        audioSrc.PlayOneShot(clips[1]);
    }
    void StopSound ()
    {
        audioSrc.Stop();
    }
}
