/*
 * Keeps the bgmVol and sfxVol values that GetVolume reads. The object survives scene loads and is
 * found lazily by type.
 */
using UnityEngine;



using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    public float bgmVol, sfxVol;
    public int index;

    static AudioManager instanceAudioManager;
    public static AudioManager InstanceAudioManager
    {
        get
        {
            // The first access searches the scene and caches the result, and later calls reuse it
            // until the object is destroyed.
            if (!instanceAudioManager)
                instanceAudioManager = FindObjectOfType(typeof(AudioManager)) as AudioManager;
            return instanceAudioManager;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(this);
    }


    

}
