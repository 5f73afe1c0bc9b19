// Stands in for the Unity engine, which is the host and isn't rebuilt here: sound, sprites,
// animators, the canvas and the camera, as placeholders that hold what a player would see or hear.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Play makes isPlaying true until Stop or until another clip is assigned; PlayOneShot leaves
    /// clip and isPlaying alone. lastPlayed tells the host what was played last.
    /// </summary>
    public class AudioSource : Behaviour
    {
        AudioClip current;
        public float volume = 1;

        public bool isPlaying { get; private set; }

        public AudioClip lastPlayed { get; private set; }

        public AudioClip clip
        {
            get { return current; }
            set
            {
                if (!ReferenceEquals(value, current))
                {
                    isPlaying = false;
                }
                current = value;
            }
        }

        public void Play()
        {
            isPlaying = current != null;
            lastPlayed = current;
        }

        public void PlayOneShot(AudioClip clip)
        {
            lastPlayed = clip;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool enabled = true;
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
    }

    public class Canvas : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        public float orthographicSize;

        /// <summary>
        /// The scene's camera.
        /// </summary>
        public static Camera main
        {
            get { return (Camera)FindObjectOfType(typeof(Camera)); }
        }
    }
}
