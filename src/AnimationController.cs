using UnityEngine;

/// <summary>
/// The figure that walks in and out of the lift between passengers: shows its sprite and plays the
/// controller that LevelSetter hands it, or hides the sprite.
/// </summary>
public class AnimationController : MonoBehaviour
{
    public void HideSprite()
    {
        GetComponent<SpriteRenderer>().enabled = false;
    }

    public void PlayMasuk(RuntimeAnimatorController animMasuk)
    {
        GetComponent<SpriteRenderer>().enabled = true;
        GetComponent<Animator>().runtimeAnimatorController = animMasuk;
    }

    public void PlayOut(RuntimeAnimatorController animOut)
    {
        GetComponent<SpriteRenderer>().enabled = true;
        GetComponent<Animator>().runtimeAnimatorController = animOut;
    }
}
