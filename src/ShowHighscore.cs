/*
 * Empty component whose Start and Update hooks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowHighscore : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
