/*
 * Shifts this object sideways while Fire1 or Fire2 is held and eases it back to x = 0 after
 * release. Handedness decides which direction uses highSpeed, and also which button turns
 * LevelSetter's target label white or black. One hold moves for at most maxMove frames; after that
 * isClick blocks further movement until the object is back exactly at x = 0. AddNewSetting reloads
 * the speeds and handedness from a Target_sObj.
 */
using UnityEngine;

public class DragParallax : MonoBehaviour
{
    public float highSpeed, lowSpeed;
    public float moveSpeed;

    public float rightSpeed;
    public float leftSpeed;

    public bool isLeftHanded;

    public int move, maxMove;

    

    public bool removeClick;
    public bool isClick;

    float fraction;

    /// <summary>
    /// removeClick starts true, so the object eases toward the center until a button is pressed.
    /// </summary>
    void Awake()
    {
        removeClick = true;
        if (isLeftHanded)
        {
            rightSpeed = highSpeed;
            leftSpeed = lowSpeed;
        }
        else
        {
            rightSpeed = lowSpeed;
            leftSpeed = highSpeed;
        }
    }

    public void AddNewSetting(Target_sObj so)
    {
        removeClick = true;
        isLeftHanded = LevelSetter.instance.IsLeftHanded();
        highSpeed = so.highSpeed;
        lowSpeed = so.lowSpeed;
        if (isLeftHanded)
        {
            rightSpeed = highSpeed;
            leftSpeed = lowSpeed;
        }
        else
        {
            rightSpeed = lowSpeed;
            leftSpeed = highSpeed;
        }
    }

    void Update()
    {
        if (Input.GetButton("Fire1") && !isClick)
        {
            removeClick = false;
            if (isLeftHanded)
            {
                LevelSetter.instance.SetOpacityTextToNormal();
            }
            else
            {
                LevelSetter.instance.LowerOpacityText();
            }

            // With rightSpeed 5 and maxMove 10, there are ten frames of 0.5 units, 5 units in all,
            // before isClick stops the drift.
            if (move < maxMove)
            {
                transform.Translate(new Vector2(rightSpeed * .1f , 0));
                move += 1;
            }
            else
            {
                isClick = true;
            }
        }
        else if (Input.GetButtonUp("Fire1"))
        {
            removeClick = true;
        }

        if (Input.GetButton("Fire2") && !isClick)
        {
            removeClick = false;
            if (isLeftHanded)
            {
                LevelSetter.instance.LowerOpacityText();
            }
            else
            {
                LevelSetter.instance.SetOpacityTextToNormal();
            }

            if (move < maxMove)
            {
                transform.Translate(new Vector2(-leftSpeed * .1f, 0));
                move += 1;
            }
            else
            {
                isClick = true;
            }
        }
        else if (Input.GetButtonUp("Fire2"))
        {
            removeClick = true;
        }


        // Returning to center also clears move, so the next hold gets a fresh maxMove budget.
        if (removeClick)
        {
            float step = moveSpeed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(0, transform.position.y, 0), step);
            move = 0;
        }

        // MoveTowards lands exactly on its target, so this equality holds once the return finishes
        // and input unlocks.
        if (transform.position.x == 0)
        {
            isClick = false;
        }
    }
    
}
