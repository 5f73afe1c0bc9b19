/*
 * Loads the shared sound-effects volume into this object's slider on wake, then copies slider
 * changes back and onto the local AudioSource, but only while build index 0 is active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SetSFXVol : MonoBehaviour
{
    [SerializeField]
    Slider sliderSFX;
    AudioSource audioS;

    private AudioManager audioManager
    {
        get { return AudioManager.InstanceAudioManager; }
    }

    void Awake()
    {
        audioS = GetComponent<AudioSource>();
        // The Slider on this same GameObject replaces any inspector-assigned one.
        sliderSFX = GetComponent<Slider>();
        sliderSFX.value = audioManager.sfxVol;
    }

    void Update()
    {
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            audioManager.sfxVol = sliderSFX.value;
            audioS.volume = audioManager.sfxVol;
        }
    }
}
