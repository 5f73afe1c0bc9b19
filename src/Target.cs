/*
 * Shows one target character. SetSO takes a Target_sObj, sets the head and tablet sprites, picks a
 * random message for the text and registers its timings and score with LevelSetter. The other
 * public methods swap the head between the second and third sprites as reactions. TargetCheck
 * raises isChecking for one second before TargetBackToNormal restores the first sprite, and
 * CancelLookBack or TargetAngry cancel that pending restore so the third sprite stays.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Target : MonoBehaviour
{
    private Target_sObj so;
    private float speedLeft;
    private float speedRight;
    public enum CanSeeDirection
    {
        right, left
    }

    CanSeeDirection targetDirection;
    private Content_sObj msg;

    public GameObject tablet;
    public GameObject head;
    public GameObject body;
    public GameObject notice;
    public Text textUI;

    bool isChecking;

    public void SetSO(Target_sObj so)
    {
        this.so = so;
        head.GetComponent<SpriteRenderer>().sprite = so.head1Sprite;
        tablet.GetComponent<SpriteRenderer>().sprite = so.tabletSprite;
        // The integer Random.Range excludes its upper bound, so any index from 0 to Length-1 can
        // be picked; an empty content array would throw here.
        msg = so.content[UnityEngine.Random.Range(0, so.content.Length)];
        Debug.Log(so.name);
        Debug.Log(msg.content);
        textUI.text = msg.content;
        
        // A target asset named Bosbos gets a wider text box.
        if(so.name == "Bosbos")
        {
            textUI.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(450, 100);
        }

        // The tablet's DragParallax receives the same asset so its motion follows this target's
        // settings.
        tablet.GetComponent<DragParallax>().AddNewSetting(so);

        LevelSetter.instance.SetTargetMessage(msg,so.timerWin,so.timerLose,so.timerNotice,msg.baseScore,textUI);
        notice.SetActive(false);
       
    }

    public void TargetNotice()
    {
        notice.SetActive(false);
        head.GetComponent<SpriteRenderer>().sprite = so.head2Sprite;
        Invoke("TargetAngry", 0.5f);

    }
    public void TargetAngry()
    {
        head.GetComponent<SpriteRenderer>().sprite = so.head3Sprite;
        CancelInvoke("TargetBackToNormal");
    }

    public void TargetCheck()
    {
        notice.SetActive(false);
        head.GetComponent<SpriteRenderer>().sprite = so.head2Sprite;
        isChecking = true;
        Invoke("TargetBackToNormal",1.0f);
        
    }
    
    public void TargetBackToNormal()
    {
        head.GetComponent<SpriteRenderer>().sprite = so.head1Sprite;
        isChecking = false;
    }

    public bool GetIsChecking()
    {
        return isChecking;
    }

    public void CancelLookBack()
    {
        CancelInvoke("TargetBackToNormal");
        head.GetComponent<SpriteRenderer>().sprite = so.head3Sprite;
    }

    public void TargetWarningNotice()
    {
        notice.SetActive(true);
    }

}
