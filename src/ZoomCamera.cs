/*
 * Zooms the main orthographic camera in while either mouse button is held and back out after
 * release, and exposes isClick to other scripts as fully zoomed in. Holding shrinks the size by
 * sizingSpeed each frame until minSize, then sets isClick. Releasing sets removeClick, which grows
 * the size back each frame, and isClick clears once the size reaches maxSize. Presses and releases
 * also advance the tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZoomCamera : MonoBehaviour
{
    public bool removeClick;
    public bool isClick;
    public float maxSize;
    public float minSize;
    public float sizingSpeed;
    private static ZoomCamera instanceZoomCamera;

    public static ZoomCamera InstanceZoomCamera
    {
        get
        {
            // The instance is looked up by type on first access and cached; it stays null if no
            // ZoomCamera exists in the scene.
            if (!instanceZoomCamera)
            {
                instanceZoomCamera = FindObjectOfType(typeof(ZoomCamera)) as ZoomCamera;
            }

            return instanceZoomCamera;
        }
        
    }

    void Update()
    {

        // The !isClick test stops further zooming once fully zoomed in, until the camera has
        // zoomed back out to maxSize.
        if (Input.GetButton("Fire1") && !isClick)
        {
            TutorialGameplay.instance.OpenTutorial(1);
            
            removeClick = false;
            if (Camera.main.orthographicSize > minSize)
            {
                Camera.main.orthographicSize -= sizingSpeed;

            }
            else
            {
                isClick = true;
            }
        }
        else if (Input.GetButtonUp("Fire1"))
        {
            TutorialGameplay.instance.CloseTutorial();
            TutorialGameplay.instance.OpenTutorial(2);
            removeClick = true;

        }

        if (Input.GetButton("Fire2") && !isClick)
        {
            TutorialGameplay.instance.OpenTutorial(1);

            removeClick = false;
            if (Camera.main.orthographicSize > minSize)
            {
                Camera.main.orthographicSize -= sizingSpeed;

            }
            else
            {
                isClick = true;
            }
        }
        else if (Input.GetButtonUp("Fire2"))
        {
            TutorialGameplay.instance.CloseTutorial();
            TutorialGameplay.instance.OpenTutorial(2);
            removeClick = true;

        }

        if (removeClick)
        {
            if (Camera.main.orthographicSize < maxSize)
            {
                Camera.main.orthographicSize += sizingSpeed;
            }
        }

        if(Camera.main.orthographicSize >= maxSize)
        {
            isClick = false;
        }
    }
}
