/*
 * Asset type, made from the "SO/Content" menu, holding a score, a sprite and multi-line text.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "SO/Content")]
public class Content_sObj : ScriptableObject
{
    public float baseScore;
    public Sprite sprite;
    [TextArea]
    public string content;
}
