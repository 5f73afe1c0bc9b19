/*
 * Switches the music to the hurry clip whenever the target timer's maxTimer falls under 20, and
 * back to the clip it had in Awake otherwise.
 */
using UnityEngine;

public class BGMHurry : MonoBehaviour
{
    public AudioClip clip;
    public TimerTarget scrTimerTarget;
    AudioSource audioS;
    AudioClip initialClip;

    void Awake()
    {
        audioS = GetComponent<AudioSource>();
        initialClip = audioS.clip;
    }

    void Update()
    {
        if (scrTimerTarget.maxTimer < 20)
        {
            audioS.clip = clip;
        }
        else
        {
            audioS.clip = initialClip;
        }

        // Starts playback again on any frame the source has stopped, so the music resumes whenever
        // it ends.
        if (!audioS.isPlaying)
        {
            audioS.Play();
        }
    }
}
