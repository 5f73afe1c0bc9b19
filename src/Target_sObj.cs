/*
 * Data asset for one target type, created from the SO/HumanTarget menu: head sprites for each
 * reaction, a tablet sprite, warning and timer values, messages, and entry and exit sprites and
 * animators.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "SO/HumanTarget")]
public class Target_sObj : ScriptableObject
{
    public Sprite head0Sprite;
    public Sprite head1Sprite;
    public Sprite head2Sprite;
    public Sprite head3Sprite;

    public Sprite tabletSprite;

    public float minTimeWarning;
    public float maxTimeWarning;
    public float timerNotice=8f;
    public float timerLose;
    public float timerWin;

    public float highSpeed;
    public float lowSpeed;

    public Content_sObj[] content;

    public Sprite spriteMasuk;
    public Sprite spriteOut;
    public RuntimeAnimatorController animMasuk;
    public RuntimeAnimatorController animOut;

}
