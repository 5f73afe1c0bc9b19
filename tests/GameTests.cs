/*
 * Drives the game through a headless host: each test starts from scene 0 in a fresh temporary
 * persistentDataPath, feeds typed commands (wait, click, hold, type, enter, slide) to
 * Commands.Execute, and then reads back what a player would see by finding GameObjects by name.
 * The helpers below wrap those lookups: Shown checks only that an object exists, while TextOf and
 * the properties read a component's state. The tests share static state (Host, PlayerPrefs,
 * LevelSetter.instance, AudioManager), which is why the assembly turns off parallel test runs.
 * Timings in the tests follow the game's own delays, so they have to move when those delays
 * change.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the example joins it: its scenes on the UnityEngine stand-in, its commands as a
/// player types them, in a temporary persistentDataPath.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own empty data folder and
    /// a freshly started scene 0. PlayerPrefs are not reset here, which is why the first test
    /// checks FP only after the story has been seen.
    /// </summary>
    public GameTests()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Scenes.Register();
        Host.Start(0);
    }

    /// <summary>
    /// Deletes the folder recursively, together with any files the game saved during the test.
    /// </summary>
    public void Dispose()
    {
        Directory.Delete(Application.persistentDataPath, true);
    }

    /// <summary>
    /// Runs the lines in order and throws away the command output; a "wait" line advances the
    /// host's clock before the next line runs.
    /// </summary>
    static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Commands.Execute(line, TextWriter.Null);
        }
    }

    /// <summary>
    /// Takes at most 1000 steps, then asserts, so a condition that is never met fails the test
    /// instead of hanging it.
    /// </summary>
    static void Until(Func<bool> done)
    {
        for (int i = 0; i < 1000 && !done(); i++)
        {
            Host.Step();
        }
        Assert.True(done());
    }

    static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    static string TextOf(string name)
    {
        return Find<Text>(name).text;
    }

    static string Tablet
    {
        get { return TextOf("TabletText"); }
    }

    static string Head
    {
        get { return Find<SpriteRenderer>("Head").sprite.name; }
    }

    /// <summary>
    /// maxTimer is read as the time left: a wrong answer lowers it by 5 and a right one raises it.
    /// </summary>
    static TimerTarget Timer
    {
        get { return Find<TimerTarget>("GameController"); }
    }

    /// <summary>
    /// Tests name the tutorial hints by index, so the order of strTutor matters.
    /// </summary>
    static string Hint(int index)
    {
        return TutorialGameplay.instance.strTutor[index];
    }

    /// <summary>
    /// The story seen, Start clicked and the first passenger in the lift.
    /// </summary>
    static void StartGame()
    {
        // After 8.2 s the story is gone (7.8 + 0.4 in the first test), and 2.3 s covers the lift
        // opening (1.7 s) plus the walk-in animation (0.5 s).
        Do("wait 8.2", "click Start", "wait 2.3");
    }

    static void Answer(string text)
    {
        // The first enter opens the input field, and the second submits what was typed.
        Do("enter", "type " + text, "enter");
    }

    [Fact]
    public void StorySlidesInThenOpensTheMenu_SkipWorksOnceItWasSeen()
    {
        // Skip does nothing the first time through, and FP is saved as 1 only after the story
        // ends.
        Do("click Skip", "wait 7.8");
        Assert.False(Find<Button>("Skip").interactable);
        Assert.All(new[] { 1, 2, 3 }, i => Assert.Equal(960, Find<Transform>("StoryImage" + i).position.x));
        Do("wait 0.4");
        Assert.False(Shown("Story"));
        Assert.True(Shown("Start"));
        Assert.Equal(1, PlayerPrefs.GetInt("FP"));

        // Restarting scene 0 keeps the FP preference, so Skip now goes straight to the menu.
        Host.Start(0);
        Do("click Skip");
        Assert.True(Shown("Start"));
    }

    [Fact]
    public void MenuSlidesWithASound_StartLoadsTheGame_ExitQuits()
    {
        Do("wait 8.2");
        Transform menu = Find<Transform>("Menu");
        AudioSource sound = Find<AudioSource>("Menu");
        Assert.Equal(540, menu.position.y);
        Assert.Null(sound.lastPlayed);
        Do("click Option", "wait 0.5");
        // Option moves the menu one 1080-unit screen up, and About moves it one screen down from
        // the centre at 540.
        Assert.Equal(540 + 1080, menu.position.y);
        Assert.Equal("menu-slide", sound.lastPlayed.name);
        Do("click About", "wait 0.7");
        Assert.Equal(540 - 1080, menu.position.y);
        Do("click Back", "wait 0.5");
        Assert.Equal(540, menu.position.y);
        // Exit only sets Host.quit and leaves the scene running, so Start still loads build index
        // 1 afterwards.
        Do("click Exit");
        Assert.True(Host.quit);
        Do("click Start");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void VolumeSlidersSetTheAudioManager_SourcesFollowInTheMenuAndStartAtThemInTheGame()
    {
        // The extra 0.1 s gives the menu's sources a frame to pick up the new volumes.
        Do("wait 8.2", "slide BGM 0.3", "slide SFX 0.6", "wait 0.1");
        AudioManager audioManager = AudioManager.InstanceAudioManager;
        Assert.Equal(0.3f, audioManager.bgmVol);
        Assert.Equal(0.6f, audioManager.sfxVol);
        Assert.Equal(0.3f, Find<AudioSource>("MenuMusic").volume);
        Assert.Equal(0.6f, Find<AudioSource>("Menu").volume);

        Do("click Start");
        Assert.True(Shown("AudioManager"));
        Assert.Equal(0.3f, Find<AudioSource>("GameMusic").volume);
        // The game music keeps 0.3, so in the game scene a source takes the manager's volume only
        // when it starts.
        audioManager.bgmVol = 1;
        Do("wait 0.1");
        Assert.Equal(0.3f, Find<AudioSource>("GameMusic").volume);
    }

    [Fact]
    public void LiftDingsOpensAndBringsAPassengerWithAMessageOfTheFirstTier()
    {
        Do("wait 8.2", "click Start");
        Assert.Equal("ding", Find<AudioSource>("Elevator").lastPlayed.name);
        Assert.Equal(Hint(0), TextOf("TutorialText"));
        Do("wait 1.7");
        Assert.True(Find<Transform>("DoorLeft").position.x < -1);
        Assert.True(Find<SpriteRenderer>("WalkIn").enabled);
        Assert.Equal("Commuter-walk-in", Find<Animator>("WalkIn").runtimeAnimatorController.name);
        Do("wait 0.5");
        Assert.False(Find<SpriteRenderer>("WalkIn").enabled);
        Assert.Contains(Tablet, Find<AssetLoader>("GameController").targetSetting[0].content.Select(message => message.content));
        // The test reads the handedness rather than fixing it, and checks that the chosen
        // passenger and the tablet's DragParallax agree with it.
        bool isLeftHanded = LevelSetter.instance.IsLeftHanded();
        Assert.Equal(isLeftHanded ? "PassengerLeft" : "PassengerRight", LevelSetter.instance.target.name);
        Assert.Equal(isLeftHanded, Find<DragParallax>("Tablet").isLeftHanded);
        Do("wait 1.4");
        // After another 1.4 s the left door is back at -1, closed.
        Assert.Equal(-1, Find<Transform>("DoorLeft").position.x);
    }

    [Fact]
    public void HoldingZoomsInAndSlidesTheTablet_EnterIsIgnoredMeanwhile_LettingGoZoomsOut()
    {
        StartGame();
        Host.SetInput("Fire1", true);
        Do("wait 0.3");
        // Holding zooms the camera from size 5 to 3, and the tablet text colour depends on
        // handedness.
        Assert.Equal(3, Camera.main.orthographicSize);
        Assert.NotEqual(0, Find<Transform>("Tablet").position.x);
        Assert.Equal(LevelSetter.instance.IsLeftHanded() ? Color.black : Color.white, Find<Text>("TabletText").color);
        Assert.Equal(Hint(1), TextOf("TutorialText"));
        // Enter is ignored while Fire1 is held, so no input field appears.
        Do("enter");
        Assert.False(Shown("InputField"));

        Host.SetInput("Fire1", false);
        Do("wait 1");
        Assert.Equal(5, Camera.main.orthographicSize);
        Assert.Equal(0, Find<Transform>("Tablet").position.x);
        Assert.Equal(Hint(2), TextOf("TutorialText"));
    }

    [Fact]
    public void WrongAnswerCostsTimeAndKeepsTheDraft_RightOneScoresAddsTimeAndBringsTheNext()
    {
        StartGame();
        Do("hold left 0.3", "wait 0.5", "enter");
        Assert.Equal(Hint(3), TextOf("TutorialText"));
        string message = Tablet;
        float before = Timer.maxTimer;
        Do("type wrong words", "enter");
        Assert.Equal("wrong", Find<AudioSource>("Canvas").lastPlayed.name);
        // The lower bound allows for the little time that passes during the submission.
        Assert.InRange(Timer.maxTimer, before - 5.1f, before - 5f);
        Assert.Equal("-5", TextOf("TimeAdd"));
        Assert.Equal(message, Tablet);
        Do("enter");
        // Reopening the field shows the rejected draft still in place.
        Assert.Equal("wrong words", Find<InputField>("InputField").text);

        Do("type " + message, "enter");
        Assert.Equal("right", Find<AudioSource>("Canvas").lastPlayed.name);
        Assert.Equal("10", TextOf("Score"));
        Assert.Equal("BEST: 10", TextOf("Best"));
        Assert.Equal("+10", TextOf("ScoreAdd"));
        Assert.Equal("+10", TextOf("TimeAdd"));
        // Traced: about 60, minus 5 gives about 55, and plus 10 would give about 65, yet the timer
        // sits at or just below 60, so added time stops at 60.
        Assert.InRange(Timer.maxTimer, 59.9f, 60f);
        Assert.Equal(Hint(4), TextOf("TutorialText"));
        // The tablet text stays hidden until the next passenger has walked in, about 2.2 s later.
        Assert.False(Shown("TabletText"));
        Do("wait 0.7");
        Assert.False(Shown("ScoreAdd"));
        Assert.False(Shown("TimeAdd"));
        Do("wait 1.5");
        Assert.True(Shown("TabletText"));
        Do("wait 1");
        Assert.False(Shown("TutorialPanel"));
    }

    [Fact]
    public void PeekingPastTheGraceIsCaught_LettingGoMakesItCheckBack_AClickWhileItChecksIsCaught()
    {
        StartGame();
        GameObject first = LevelSetter.instance.target;
        float before = Timer.maxTimer;
        double warnedAt = 0;
        Host.SetInput("Fire1", true);
        // The click falls on a frame too short for a physics step.
        Host.Step(0.01f);
        Until(() =>
        {
            // Records the moment the Notice first appears, so the catch can be timed from that
            // warning.
            warnedAt = warnedAt == 0 && Shown("Notice") ? Host.now : warnedAt;
            return Head.EndsWith("-surprised");
        });
        Assert.InRange(Host.now - warnedAt, 0.65, 0.8);
        // Being caught costs more than 12 seconds.
        Assert.True(Timer.maxTimer < before - 12);
        Do("wait 0.6");
        Assert.EndsWith("-angry", Head);
        Do("wait 1.5");
        // This uses == rather than Assert.Null, which only looks at the reference, so that any
        // equality the GameObject type defines for destroyed objects applies.
        Assert.True(first == null);
        Host.SetInput("Fire1", false);
        Do("wait 2.3");
        Assert.True(LevelSetter.instance.target != null);

        // A short peek, inside the grace time, only makes the passenger check back (surprised),
        // and the passenger calms down again without a catch.
        Do("hold left 0.3");
        Until(() => LevelSetter.instance.GetIsChecking());
        Assert.EndsWith("-surprised", Head);
        Do("wait 1.1");
        Assert.EndsWith("-calm", Head);

        Do("hold left 0.3");
        Until(() => LevelSetter.instance.GetIsChecking());
        GameObject second = LevelSetter.instance.target;
        // Clicking while the passenger is checking counts as caught: the face turns angry and the
        // passenger is removed.
        Do("wait 0.2", "hold left 0.1");
        Assert.EndsWith("-angry", Head);
        Do("wait 1");
        Assert.True(second == null);
    }

    [Fact]
    public void CountdownSwapsTheBarArtAndTheMusic_AtZeroTheScoresAreSavedAndTheGameIsOver()
    {
        StartGame();
        // Answering first puts 10 on the score, which is the value saved at game over below.
        Answer(Tablet);
        Assert.Equal("timer-full", Find<Image>("TimerFill").sprite.name);
        Do("wait 20.5");
        Assert.Equal("timer-half", Find<Image>("TimerFill").sprite.name);
        // The slider shows the time left.
        Assert.Equal(Timer.maxTimer, Find<Slider>("Timer").value);
        Assert.Equal("game-theme", Find<AudioSource>("GameMusic").clip.name);
        Do("wait 20");
        Assert.Equal("timer-critical", Find<Image>("TimerFill").sprite.name);
        Assert.Equal("hurry-theme", Find<AudioSource>("GameMusic").clip.name);
        Assert.True(Find<AudioSource>("GameMusic").isPlaying);
        // Runs out the rest of the countdown until scene 2, the game-over scene, is active; both
        // the best score (HS) and the last score are saved.
        Until(() => SceneManager.GetActiveScene().buildIndex == 2);
        Assert.Equal(10, PlayerPrefs.GetInt("HS"));
        Assert.Equal(10, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void GameOverShowsTheBestAndLastScore_KeepsAHigherBest_HomeAndReplay()
    {
        StartGame();
        // Setting the score and calling GameOver directly skips playing a whole round.
        LevelSetter.instance.totalScore = 25;
        LevelSetter.instance.GameOver();
        Do("wait 0.1");
        Assert.Equal("25", TextOf("Highscore"));
        Assert.Equal("25", TextOf("CurrentScore"));

        Do("click Replay", "wait 2.3");
        Assert.Equal("0", TextOf("Score"));
        // The replayed game reads the best score back from what the first game over saved.
        Assert.Equal("BEST: 25", TextOf("Best"));
        LevelSetter.instance.totalScore = 10;
        LevelSetter.instance.GameOver();
        Do("wait 0.1");
        // A lower score leaves the saved best at 25.
        Assert.Equal("25", TextOf("Highscore"));
        Assert.Equal("10", TextOf("CurrentScore"));

        Do("click Home");
        // The story was already seen in this test, so Skip is enabled on returning home.
        Assert.True(Find<Button>("Skip").interactable);
        Do("click Skip");
        Assert.True(Shown("Start"));
    }

    [Fact]
    public void SaveLoadWritesReadsAndDeletesAJsonFile()
    {
        SaveLoad saveLoad = new GameObject("SaveLoad").AddComponent<SaveLoad>();
        // The file lands under persistentDataPath, which the constructor pointed at the temporary
        // folder.
        saveLoad.SaveFile<Score>(new Score { score = 42 }, "score.json");
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "score.json")));
        Assert.True(saveLoad.CheckIfExists("score.json"));
        // LoadFile's result has to be cast back to Score.
        Assert.Equal(42, ((Score)saveLoad.LoadFile<Score>("score.json")).score);
        saveLoad.DeleteFile<Score>("score.json");
        Assert.False(saveLoad.CheckIfExists("score.json"));
    }

    [Fact]
    public void WalkInAndWalkOutScaleEachStepUntilTheirLimit()
    {
        WalkIn walkIn = new GameObject("WalkingIn").AddComponent<WalkIn>();
        walkIn.maxScaleX = 1.5f;
        walkIn.iteration = 0.25f;
        WalkOut walkOut = new GameObject("WalkingOut").AddComponent<WalkOut>();
        walkOut.minScaleX = 0.5f;
        walkOut.iteration = 0.25f;
        // After 0.2 s both scales sit exactly at their limits and do not step past them.
        Do("wait 0.2");
        Assert.Equal(1.5f, walkIn.transform.localScale.x);
        Assert.Equal(1.5f, walkIn.transform.localScale.y);
        Assert.Equal(0.5f, walkOut.transform.localScale.x);
    }

    [Fact]
    public void StreakBonusStartsAtTheFourthRightAnswer_AWrongAnswerResetsIt()
    {
        StartGame();
        // The fourth right answer in a row adds 15 (30 to 45) instead of 10; the 2.3 s wait lets
        // the next passenger arrive.
        foreach (string score in new[] { "10", "20", "30", "45" })
        {
            Answer(Tablet);
            Assert.Equal(score, TextOf("Score"));
            Do("wait 2.3");
        }
        // The wrong answer breaks the streak, so the next right answer adds 10 again: 45 + 10 =
        // 55.
        Answer("nope");
        Answer(Tablet);
        Assert.Equal("55", TextOf("Score"));
    }

    [Fact]
    public void AtAScoreOfFiftyThePassengerIsAlwaysOfTheFirstTier()
    {
        StartGame();
        var firstTier = Find<AssetLoader>("GameController").targetSetting[0].content.Select(message => message.content);
        for (int i = 0; i < 20; i++)
        {
            // The score is reset before each forced new passenger, and twenty rounds give a
            // varying pick many chances to show a message from another tier.
            LevelSetter.instance.totalScore = 50;
            LevelSetter.instance.WaitForAnimation();
            Do("wait 2.2");
            Assert.Contains(Tablet, firstTier);
        }
    }

    [Fact]
    public void HintsOpenOnlyAfterTheOneBeforeAndEachOnce()
    {
        StartGame();
        // The field opens, but the tutorial stays on hint 0 because the hints before hint 3 have
        // not been passed yet.
        Do("enter");
        Assert.True(Shown("InputField"));
        Assert.Equal(Hint(0), TextOf("TutorialText"));
        Do("hold left 0.3");
        // Holding shows hint 1 and letting go shows hint 2, so after the hold hint 2 is up.
        Assert.Equal(Hint(2), TextOf("TutorialText"));
        Do("wait 0.5");
        Host.SetInput("Fire2", true);
        Do("wait 0.1");
        // Fire2 does not bring back a hint that was already shown; on release the panel is gone.
        Assert.Equal(Hint(2), TextOf("TutorialText"));
        Host.SetInput("Fire2", false);
        Do("wait 0.1");
        Assert.False(Shown("TutorialPanel"));
    }

    [Fact]
    public void SubmissionWhileNoPassengerCanBeCheckedIsDroppedSilently()
    {
        // Only 1 s after Start the passenger has not finished arriving (2.3 s is needed), so the
        // answer brings no sound, no time change and no score.
        Do("wait 8.2", "click Start", "wait 1");
        Answer("buy milk");
        Assert.Null(Find<AudioSource>("Canvas").lastPlayed);
        Assert.Equal(60, Timer.maxTimer);
        Assert.Equal("0", TextOf("Score"));
        Assert.False(Shown("TimeAdd"));
    }
}
