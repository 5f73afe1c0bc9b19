/*
 * Runs the game as a repeating cycle. The lift opens, an entry animation plays, and a target
 * prefab spawns with a settings asset chosen by the current score. A typed answer, a notice or a
 * cancel then ends that target and starts the cycle again. It holds the score, the streak and the
 * per-target timer values, adjusts the TimerTarget on each result, and flashes "+" or "-" labels
 * that hide themselves. Other scripts reach it through the static instance, and GameOver saves the
 * scores and loads scene 2.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSetter : MonoBehaviour
{
    public Canvas uiCanvas;
    public static LevelSetter instance { get; set; }

    bool isPaused = true;

    
    AssetLoader assetLoader;
    TimerTarget timer;
    KeyboardInput keyboardInput;

    public GameObject target;
    public GameObject elevator;

    public float totalScore;

    string currentMsgFromTarget;
    float timerWin;
    float timerLose;
    float timerNotice;
    float targetScore;

    bool isLeftHanded;

    Text textContent;
    public Text scoreText, textScoreAdd, textTimerAdd;

    int streak;
    Target_sObj so;

    public GameObject anim;

    public bool canCheckInput;

    public int bestScore;
    public Text bestScoreText;

    void Awake()
    {
        // The first LevelSetter stays as instance; any later one destroys its GameObject.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
        }
        #region getComponent
        assetLoader = GetComponent<AssetLoader>();
        timer = GetComponent<TimerTarget>();
        keyboardInput = uiCanvas.GetComponent<KeyboardInput>();
        #endregion

        // bestScore is read once. During play only its label changes when the score beats it, and
        // the saved value is updated in GameOver.
        bestScore = PlayerPrefs.GetInt("HS", 0);
        bestScoreText.text = "BEST: "+bestScore.ToString();

        InitGame();
    }

    void InitGame ()
    {
        scoreText.text = 0.ToString();
        
        SetLift();
    }

    /// <summary>
    /// Each call runs this timeline: lift StartGame at 0 s (doors open at 1 s and close at 3 s),
    /// entry sprite hidden at 1.4 s, SetInitPlayer at 1.6 s, and SetPlayer 0.5 s after that.
    /// </summary>
    void SetLift ()
    {
        Invoke("InvokeAnimOutHide", 1.4f);
        elevator.GetComponent<LiftDoor>().StartGame();
        Invoke("SetInitPlayer", 1.6f);
    }

    void InvokeAnimOutHide ()
    {
        anim.GetComponent<AnimationController>().HideSprite();
    }
    
    void SetInitPlayer ()
    {
        // These null checks skip spawning while a target still exists, so overlapping cycles don't
        // create a second one.
        if (target == null)
        {
            // The int overload of Random.Range excludes the upper bound, so this picks 0 or 1 with
            // equal odds.
            isLeftHanded = Random.Range(0, 2) != 0;
            so = RandomizeSO();
            Invoke("SetPlayer", .5f);

            anim.GetComponent<AnimationController>().PlayMasuk(so.animMasuk);
        }
        
        
    }

    void SetPlayer ()
    {
        if (target == null)
        {
            isPaused = false;
            anim.GetComponent<AnimationController>().HideSprite();
            // so was chosen in SetInitPlayer and is kept for PlayOut when this target leaves.
            target = isLeftHanded ? Instantiate(assetLoader.targetLeft) : Instantiate(assetLoader.targetRight);
            target.GetComponent<Target>().SetSO(so);

            timer.SetNewTargetSetting(so);

            // KeyboardInput submissions are checked only from this point on.
            canCheckInput = true;
        }
    }
    
    /// <summary>
    /// Picks a settings asset with odds that grow with totalScore: index 2 above 350 points, then
    /// index 1 above 50, and otherwise index 0. At totalScore 400 the first step is (600 + 75) /
    /// 3000 = 0.225. If that roll fails, step is (120 + 85) / 400 = 0.5125, capped at 0.5. Indexes
    /// 2, 1 and 0 therefore come out at about 22.5 %, 38.75 % and 38.75 %. The caps are reached at
    /// 750 and about 383 points.
    /// </summary>
    Target_sObj RandomizeSO()
    {
        float step;
        if (totalScore > 350)
        {
            step = ((1.5f*totalScore) + 75f)/ 3000f;
            if (step > .4f)
            {
                step = .4f;
            }
            
            if (Random.Range(0f, 1f) <= step)
            {
                return assetLoader.targetSetting[2];
            }
        }
        
        if (totalScore > 50)
        {
            step = ((.3f * totalScore) + 85f) / 400f;
            if (step > .5f)
            {
                step = .5f;
            }
            if (Random.Range(0f, 1f) <= step)
            {
                return assetLoader.targetSetting[1];
            }
        }
        
        return assetLoader.targetSetting[0];

    }

    /// <summary>
    /// Stores the values later results use: timerWin in MessageIsCorrect, timerLose in
    /// MessageIsWrong, timerNotice in HumanTargetNotice, and the label that the color methods
    /// change.
    /// </summary>
    public void SetTargetMessage (Content_sObj msg, float timerWin, float timerLose, float timerNotice, float baseScore ,Text text)
    {
        keyboardInput.SetTargetMessage(msg.content);
        this.timerWin = timerWin;
        this.timerLose = timerLose;
        this.timerNotice = timerNotice;
        targetScore = baseScore;
        textContent = text;
    }

    public void MessageIsCorrect ()
    {
        Debug.Log("message is correct");
        streak += 1;
        totalScore += targetScore;
        // The bonus starts on the fourth correct answer in a row; with targetScore 10 the label
        // shows "+15".
        if (streak > 3)
        {
            totalScore += 5;
            textScoreAdd.text = "+"+(targetScore+5);
        }
        else
        {
            textScoreAdd.text = "+" + targetScore;
        }

        if (totalScore > bestScore)
        {
            bestScoreText.text = "BEST: " + totalScore;
        }

        scoreText.text = totalScore.ToString();
        textTimerAdd.text = "+" + timerWin;
        // Pending hides are cancelled first, so an earlier 0.6 s timer can't hide the newly shown
        // labels too soon.
        CancelHide(TextToHide.scoreIncrement);
        CancelHide(TextToHide.timerIncremet);
        textTimerAdd.gameObject.SetActive(true);
        textScoreAdd.gameObject.SetActive(true);
        HideText(TextToHide.scoreIncrement);
        HideText(TextToHide.timerIncremet);
        
        timer.AddNewMaxTimer(timerWin);

        NextPlayer();
    }

    /// <summary>
    /// A wrong answer costs time and the streak but leaves the current target in place.
    /// </summary>
    public void MessageIsWrong()
    {
        streak = 0;
        Debug.Log("message is wrong");
        CancelHide(TextToHide.timerIncremet);
        textTimerAdd.gameObject.SetActive(true);
        HideText(TextToHide.timerIncremet);
        textTimerAdd.text = "-" + timerLose;
        timer.AddNewMaxTimer(-timerLose);
    }

    void NextPlayer ()
    {
        canCheckInput = false;
        // Destroying the target before SetLift lets the null check in SetInitPlayer spawn the next
        // one.
        Destroy(target);

        anim.GetComponent<AnimationController>().PlayOut(so.animOut);

        SetLift();
    }

    public void GameOver ()
    {
        Debug.Log("GAME OVER");
        // Scores are rounded to int for PlayerPrefs. "HS" changes only when beaten, while "Score"
        // is always written for GameOverScene.
        int currentHighscore = PlayerPrefs.GetInt("HS", 0);
        if (totalScore > currentHighscore)
        {
            PlayerPrefs.SetInt("HS", Mathf.RoundToInt(totalScore));
        }

        PlayerPrefs.SetInt("Score", Mathf.RoundToInt(totalScore));

        SceneManager.LoadScene(2);
    }

    #region OpacityFunction
    /// <summary>
    /// Despite the name, this sets the label's color to white, and SetOpacityTextToNormal sets it
    /// to black.
    /// </summary>
    public void LowerOpacityText ()
    {
        textContent.color = Color.white;
    }

    public void SetOpacityTextToNormal ()
    {
        textContent.color = Color.black;
    }
    #endregion

    /// <summary>
    /// Takes time off, shows the target's notice reaction and pauses 0.02 s later. After 2 s,
    /// WaitForAnimation removes the target and restarts the cycle.
    /// </summary>
    public void HumanTargetNotice ()
    {
        streak = 0;
        Debug.Log("You fail this target");
        canCheckInput = false;
        CancelHide(TextToHide.timerIncremet);
        textTimerAdd.text = "-" + timerNotice;
        textTimerAdd.gameObject.SetActive(true);
        HideText(TextToHide.timerIncremet);
        timer.AddNewMaxTimer(-timerNotice);
        if (target != null)
        {
            target.GetComponent<Target>().TargetNotice();
        }

        Invoke("WaitForAnimation", 2f);
        Invoke("IsPausedInvoke", .02f);
    }

    public void TargetShowWarning()
    {
        if (target != null)
        {
            target.GetComponent<Target>().TargetWarningNotice();
        }
    }

    void IsPausedInvoke ()
    {
        isPaused = true;
    }

    public bool CanCheckKeyboardInput ()
    {
        return canCheckInput;
    }

    /// <summary>
    /// Same teardown as NextPlayer, but without any scoring.
    /// </summary>
    public void WaitForAnimation ()
    {
        if (target != null)
        {
            Destroy(target);
        }
        
        canCheckInput = false;
        anim.GetComponent<AnimationController>().PlayOut(so.animOut);
        SetLift();
    }

    public bool IsLeftHanded ()
    {
        return isLeftHanded;
    }

    public void TargetCheckBack ()
    {
        if (target != null)
        {
            target.GetComponent<Target>().TargetCheck();
        }
    }

    /// <summary>
    /// Returns false when no target exists.
    /// </summary>
    public bool GetIsChecking ()
    {
        if (target != null)
        {
            return target.GetComponent<Target>().GetIsChecking();
        }
        else
        {
            return false;
        }
    }

    public bool GetIsPaused ()
    {
        return isPaused;
    }

    /// <summary>
    /// Ends the target early: it pauses at once and tears the target down after 1 s.
    /// </summary>
    public void CancelLookBack ()
    {
        if (target != null)
        {
            target.GetComponent<Target>().CancelLookBack();
            Debug.Log("You fail this target");
            Invoke("WaitForAnimation", 1f);
            isPaused = true;
        }
    }

    enum TextToHide
    {
        scoreIncrement,
        timerIncremet
    }

    /// <summary>
    /// Each label hides 0.6 s after being shown, through its own named Invoke, so the two can be
    /// cancelled separately.
    /// </summary>
    void HideText (TextToHide uiToHide)
    {
        if (uiToHide == TextToHide.scoreIncrement)
        {
            Invoke("InvokeHideScoreAddText", .6f);
        }
        else if (uiToHide == TextToHide.timerIncremet)
        {
            Invoke("InvokeHideTimerAddText", .6f);
        }
    }

    void CancelHide (TextToHide uiToHide)
    {
        if (uiToHide == TextToHide.scoreIncrement)
        {
            CancelInvoke("InvokeHideScoreAddText");
        }
        else if (uiToHide == TextToHide.timerIncremet)
        {
            CancelInvoke("InvokeHideTimerAddText");
        }
    }
    
    void InvokeHideScoreAddText ()
    {
        textScoreAdd.gameObject.SetActive(false);
    }

    void InvokeHideTimerAddText()
    {
        textTimerAdd.gameObject.SetActive(false);
    }

    public void DestroyTarget ()
    {
        if (target != null)
        {
            Destroy(target);
        }
    }
}
