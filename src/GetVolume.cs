/*
 * Applies AudioManager's bgmVol or sfxVol to this object's AudioSource, picking one by isBGM. The
 * manager is reached through its static lookup, so one must exist in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GetVolume : MonoBehaviour
{
    

    AudioSource audioS;

    public bool isBGM;
    
    AudioManager audioManager
    {
        get { return AudioManager.InstanceAudioManager; }
    }

    void Awake()
    {
        audioS = GetComponent<AudioSource>();
        if (isBGM)
        {
            audioS.volume = audioManager.bgmVol;
        }
        else
        {
            audioS.volume = audioManager.sfxVol;
        }
    }

    void Update()
    {
        // Volumes follow the manager every frame only in build index 0; in other scenes the value
        // set in Awake stays.
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            if (isBGM)
            {
                audioS.volume = audioManager.bgmVol;
            }
            else
            {
                audioS.volume = audioManager.sfxVol;
            }
        }
    }

    
}
