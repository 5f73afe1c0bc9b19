/*
 * Counts maxTimer down as the remaining game time and shows it on a slider whose sprite changes at
 * 40 and 20 seconds. When the time reaches zero it calls GameOver. While the zoom camera's isClick
 * is set, it measures how long that lasts. Past a random threshold, a short grace period runs out
 * and the target notices, which costs timerLose and calls LevelSetter.HumanTargetNotice. Clearing
 * isClick resets that watch, and SetNewTargetSetting loads the thresholds and penalties from a
 * target asset.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewTimerTarget : MonoBehaviour
{
    ZoomCamera zoomCamera { get { return ZoomCamera.InstanceZoomCamera; } }

    public float minTimeWarning;
    public float maxTimeWarning;
    public float randomTimeWarning;

    public float maxTimer;
    public float timer;

    public float timerLose;
    public float timerWin;
    public bool isLose;
    public bool isWin;

    public float timeWarning;
    float initialTimeWarning;

    public Slider sliderTimer;
    public Image sliderFill;

    public Sprite sliderFull, sliderHalf, sliderCrit;

    

    void Awake()
    {
        // The slider range is fixed to the starting maxTimer, so added time above it is clamped by
        // the slider and shows as full.
        sliderTimer.maxValue = maxTimer;
        isLose = false;
        isWin = false;
        initialTimeWarning = timeWarning;
    }

    public void SetNewTargetSetting(Target_sObj so)
    {
        isLose = false;
        isWin = false;
        // With initialTimeWarning at 0, the 1 s grace applies only until the first reset; after
        // that a notice fires as soon as timer passes the threshold.
        initialTimeWarning = 0;
        timeWarning = 1;
        minTimeWarning = so.minTimeWarning;
        maxTimeWarning = so.maxTimeWarning;

        timerLose = so.timerLose;
        timerWin = so.timerWin;

        Debug.Log("initial time warning:" + initialTimeWarning);
    }

    void Update()
    {
        if (maxTimer > 0)
        {
            maxTimer -= Time.deltaTime;

            sliderTimer.value = maxTimer;
            if (maxTimer > 40)
            {
                sliderFill.sprite = sliderFull;
            }
            else if (maxTimer > 20)
            {
                sliderFill.sprite = sliderHalf;
            }
            else
            {
                sliderFill.sprite = sliderCrit;
            }

            if (Input.GetButtonDown("Fire1") || Input.GetButtonDown("Fire2"))
            {
                // Each new press draws the threshold again, between minTimeWarning and
                // maxTimeWarning.
                randomTimeWarning = Random.Range(minTimeWarning, maxTimeWarning);
            }

            if (zoomCamera.isClick)
            {
                // With a threshold of 3 and timeWarning 1, the notice comes about 4 s after
                // isClick is set.
                if (timer > randomTimeWarning)
                {
                    timeWarning -= Time.deltaTime;
                    // isLose latches, so one continuous isClick period triggers at most one
                    // notice.
                    if (timeWarning <= 0 && !isLose)
                    {
                        maxTimer -= timerLose;
                        isLose = true;
                        LevelSetter.instance.HumanTargetNotice();
                        Debug.Log("Player notice");
                
                    }
                    
                }
                else
                {
                    timer += Time.deltaTime;
                }
            }
            else
            {
                timer = 0;
                timeWarning = initialTimeWarning;
                isLose = false;
            }
        }
        else
        {
            LevelSetter.instance.GameOver();
        }
    }

    public void AddNewMaxTimer(float add)
    {
        maxTimer += add;
    }
}
