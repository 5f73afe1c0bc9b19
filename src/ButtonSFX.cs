using UnityEngine;


using UnityEngine.UI;

/// <summary>
/// Has no behaviour; both callbacks are empty.
/// </summary>
public class ButtonSFX : MonoBehaviour
{
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
