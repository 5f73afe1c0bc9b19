/*
 * Runs the level clock and the target's look-back warning. Update counts maxTimer down unless
 * LevelSetter reports a pause, changes the slider fill by remaining time, and on a mouse press
 * starts a random warning delay. Once timer passes that delay, timeWarning counts down, and if the
 * camera is still zoomed when it reaches zero, timerLose seconds are removed once and LevelSetter
 * is told the target noticed. Releasing the zoom makes the target check back, and with neither
 * zoom nor warning active the counters reset. SetNewTargetSetting loads a new target's values and
 * cancels any pending warning.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerTarget : MonoBehaviour
{
    public float minTimeWarning;
        public float maxTimeWarning;
        public float maxTimer;
        public float timer;
        public float timerLose;
        public float timerWin;
        public float timeWarning;
        float initialTimeWarning;
        public float randomTimeWarning;
        bool timeWarningIsRunning;
        public bool isLose;
        public bool isWin;

        public Slider sliderTimer;
        public Image sliderFill;
        public Sprite sliderFull;
        public Sprite sliderHalf;
        public Sprite sliderCrit;

        private ZoomCamera zoomCamera
        {
            get { return ZoomCamera.InstanceZoomCamera; }
        }

        void Awake()
        {            
            // Opens the first tutorial step as the level starts, so TutorialGameplay.instance must
            // already be set.
            TutorialGameplay.instance.OpenTutorial(0);
            // The slider's range equals the starting time, so it drains from full as maxTimer
            // falls.
            sliderTimer.maxValue = maxTimer;
            isLose = false;
            isWin = false;
            // Saved so the reset branch of Update can restore the starting warning countdown.
            initialTimeWarning = timeWarning;
        }

        public void SetNewTargetSetting(Target_sObj so)
        {

            isLose = false;
            isWin = false;          
            initialTimeWarning = 0;
            timeWarning = 3;            
            minTimeWarning = so.minTimeWarning;
            maxTimeWarning = so.maxTimeWarning;
            timerLose = so.timerLose;
            timerWin = so.timerWin;
            Debug.Log("initial time warning:" + initialTimeWarning);
            timeWarningIsRunning = false;
            CancelInvoke("InvokeFunctionWarning");
        }

        void Update()
        {
            // Time counts down only while positive; reaching zero calls GameOver each frame.
            if (maxTimer > 0)
            {
                if (!(LevelSetter.instance.GetIsPaused()))
                {
                    maxTimer -= Time.deltaTime;
                    sliderTimer.value = maxTimer;
                }

                // Above 40 seconds the fill is full, above 20 it is half, and otherwise it is
                // critical; for example, 25 shows the half sprite.
                if (maxTimer > 40f)
                {
                    sliderFill.sprite = sliderFull;
                }
                else if (maxTimer > 20f)
                {
                    sliderFill.sprite = sliderHalf;
                }
                else
                {
                    sliderFill.sprite = sliderCrit;
                }


                if (Input.GetButtonDown("Fire1") || (Input.GetButtonDown("Fire2")))
                {
                    // A press while the target is looking back counts as caught, and setting
                    // isLose here keeps the notice penalty below from also applying.
                    if (LevelSetter.instance.GetIsChecking())
                    {
                        Debug.Log("+++TESTTTTT");
                        isLose = true;
                        LevelSetter.instance.CancelLookBack();
                    }

                    if (!timeWarningIsRunning)
                    {
                        randomTimeWarning = Random.Range(minTimeWarning, maxTimeWarning);
                        timeWarningIsRunning = true;

                        // The warning fires 0.7 s before the delay ends; for example, a 3 s delay
                        // shows the warning at 2.3 s.
                        InvokeWarning(randomTimeWarning - 0.7f);
                    }
                }      

                if (zoomCamera.isClick || timeWarningIsRunning)
                {
                    // timer counts up to the random delay, and only after that does the
                    // timeWarning countdown run.
                    if (timer > randomTimeWarning)
                    {
                        timeWarning -= Time.deltaTime;

                        if (timeWarning <= 0 && zoomCamera.isClick)
                        {
                            if (!isLose)
                            {
                                // The penalty applies once per look because isLose stays true
                                // until the reset branch clears it.
                                maxTimer -= timerLose;
                                isLose = true;
                                LevelSetter.instance.HumanTargetNotice();
                                Debug.Log("Player notice");
                            }

                        } else if (!zoomCamera.isClick)
                        {
                            LevelSetter.instance.TargetCheckBack();
                            timeWarningIsRunning = false;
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
            // Adds time but caps the clock at 60 seconds; for example, 55 plus 10 gives 60.
            maxTimer += add;
            if(maxTimer > 60)
            {
                maxTimer = 60;
            }
        }

        void InvokeWarning(float time)
        {
            Invoke("InvokeFunctionWarning", time);
        }

        void InvokeFunctionWarning()
        {
            LevelSetter.instance.TargetShowWarning();
        }
    
}
