/*
 * Inspector-set prefabs and settings; LevelSetter spawns targetLeft or targetRight and draws
 * targetSetting entries 0 to 2.
 */
using System.Collections;using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AssetLoader : MonoBehaviour
{
    public GameObject target, targetLeft, targetRight;
    
    public Target_sObj[] targetSetting;
}
