/*
 * Loads the shared background-music volume into this object's slider on wake, then copies slider
 * changes back and onto the local AudioSource, but only while build index 0 is active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SetBGMVol : MonoBehaviour
{
    [SerializeField]
    Slider sliderBGM;
    AudioSource audioS;

    private  AudioManager audioManager
    {
        get { return AudioManager.InstanceAudioManager; }
    }

    void Awake()
    {
        audioS = GetComponent<AudioSource>();
        // The Slider on this same GameObject replaces any inspector-assigned one.
        sliderBGM = GetComponent<Slider>();
        sliderBGM.value = audioManager.bgmVol;
    }

    void Update()
    {
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            audioManager.bgmVol = sliderBGM.value;
            audioS.volume = audioManager.bgmVol;
        }
    }
}
