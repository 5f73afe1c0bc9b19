/*
 * Builds each scene by creating objects, adding components, setting the fields their scripts read
 * and wiring button listeners to script methods. Register maps build indices 0, 1 and 2 to the
 * three builders, which the host runs whenever that scene loads. The host holds back Awake while a
 * builder runs, so fields can be set after AddComponent, and an object made later, such as the
 * timer, can still be handed to earlier ones. The object names here are the ones that click, slide
 * and show go by.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's three scenes in code, as the engine would load them: the objects, their
/// components and the fields that the scene sets. Art and sound are blank placeholders with names.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Host.RegisterScene(0, StoryAndMenu);
        Host.RegisterScene(1, Game);
        Host.RegisterScene(2, GameOver);
    }

    static void StoryAndMenu()
    {
        AudioManager audioManager = new GameObject("AudioManager").AddComponent<AudioManager>();
        audioManager.bgmVol = 0.8f;
        audioManager.sfxVol = 0.8f;
        Music("MenuMusic", "menu-theme");

        GameObject menu = new GameObject("Menu");
        // Integer division puts the menu at the screen centre, 1920 / 2 = 960 by 1080 / 2 = 540,
        // and posYOption and posYAbout below are one screen height, 1080, on either side.
        menu.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        menu.AddComponent<AudioSource>().clip = Clip("menu-slide");
        menu.AddComponent<GetVolume>();
        MovingMenu movingMenu = menu.AddComponent<MovingMenu>();
        movingMenu.moveSpeed = 4000;
        movingMenu.posYOption = 1080;
        movingMenu.posYAbout = -1080;
        // These names are what the click command targets, for example click Start, and each button
        // calls one MovingMenu method.
        AddButton(menu, "Start").onClick.AddListener(movingMenu.StartGame);
        AddButton(menu, "Option").onClick.AddListener(movingMenu.MoveToOption);
        AddButton(menu, "About").onClick.AddListener(movingMenu.MoveToAbout);
        AddButton(menu, "Back").onClick.AddListener(movingMenu.MoveToMenu);
        AddButton(menu, "Exit").onClick.AddListener(movingMenu.ExitGame);
        // Each slider gets an AudioSource with a sample clip beside its setter script, and slide
        // BGM 0.5 reaches it by name.
        VolumeSlider(menu, "BGM").AddComponent<SetBGMVol>();
        VolumeSlider(menu, "SFX").AddComponent<SetSFXVol>();
        // The inactive menu keeps its buttons and sliders out of reach of click and slide, and its
        // behaviours get no Awake at load and no Update while it stays inactive.
        menu.SetActive(false);

        GameObject story = new GameObject("Story");
        StoryLineTransition storyLine = story.AddComponent<StoryLineTransition>();
        // Range(1, 3) yields 1, 2 and 3, giving StoryImage1 to StoryImage3 with sprites story-1 to
        // story-3.
        storyLine.images = Enumerable.Range(1, 3).Select(i => StoryImage(story, i)).ToArray();
        storyLine.duration = 2;
        storyLine.moveSpeed = 2000;
        storyLine.buttonSkip = AddButton(story, "Skip");
        // Skip calls OpenMenu on the same StoryLineTransition, and menuStory points back at the
        // story's own object.
        storyLine.buttonSkip.onClick.AddListener(storyLine.OpenMenu);
        storyLine.menuStory = story;
        storyLine.menuOpening = menu;
    }

    static void Game()
    {
        GameObject tutorial = new GameObject("Tutorial");
        TutorialGameplay tutorialGameplay = tutorial.AddComponent<TutorialGameplay>();
        tutorialGameplay.panelTutorial = Child(tutorial, "TutorialPanel");
        tutorialGameplay.textTutorial = Label(tutorialGameplay.panelTutorial, "TutorialText");
        // Deactivating the panel also hides its TutorialText child, which the tutorial keeps a
        // reference to.
        tutorialGameplay.panelTutorial.SetActive(false);

        GameObject mainCamera = new GameObject("Main Camera");
        // The camera starts at orthographicSize 5, equal to ZoomCamera's maxSize.
        mainCamera.AddComponent<Camera>().orthographicSize = 5;
        ZoomCamera zoomCamera = mainCamera.AddComponent<ZoomCamera>();
        zoomCamera.maxSize = 5;
        zoomCamera.minSize = 3;
        zoomCamera.sizingSpeed = 0.25f;
        zoomCamera.removeClick = true;

        GameObject canvas = new GameObject("Canvas");
        Canvas uiCanvas = canvas.AddComponent<Canvas>();
        canvas.AddComponent<AudioSource>();
        KeyboardInput keyboardInput = canvas.AddComponent<KeyboardInput>();
        keyboardInput.clips = new[] { Clip("right"), Clip("wrong") };
        // This is the scene's only InputField, so the type command lands here while the canvas is
        // active.
        keyboardInput.inputField = Child(canvas, "InputField").AddComponent<InputField>();
        Text scoreText = Label(canvas, "Score");
        Text bestScoreText = Label(canvas, "Best");
        Text textScoreAdd = Label(canvas, "ScoreAdd");
        Text textTimerAdd = Label(canvas, "TimeAdd");
        // ScoreAdd and TimeAdd start inactive and stay out of show until something activates them.
        textScoreAdd.gameObject.SetActive(false);
        textTimerAdd.gameObject.SetActive(false);
        Slider sliderTimer = Child(canvas, "Timer").AddComponent<Slider>();
        Image sliderFill = Child(sliderTimer.gameObject, "TimerFill").AddComponent<Image>();

        GameObject elevator = new GameObject("Elevator");
        elevator.AddComponent<AudioSource>();
        LiftDoor liftDoor = elevator.AddComponent<LiftDoor>();
        liftDoor.clips = new[] { Clip("ding"), Clip("door") };
        liftDoor.doorLeft = Child(elevator, "DoorLeft").transform;
        liftDoor.doorLeft.position = new Vector3(-1, 0, 0);
        liftDoor.doorRight = Child(elevator, "DoorRight").transform;
        liftDoor.doorRight.position = new Vector3(1, 0, 0);
        liftDoor.doorSpeed = 4;
        liftDoor.targetX = 3;

        GameObject walkIn = new GameObject("WalkIn");
        walkIn.AddComponent<Animator>();
        walkIn.AddComponent<SpriteRenderer>().sprite = Art("walker");
        // AnimationController looks up the SpriteRenderer and Animator on its own object, so both
        // must sit on WalkIn beside it.
        walkIn.AddComponent<AnimationController>();

        GameObject music = Music("GameMusic", "game-theme");
        BGMHurry bgmHurry = music.AddComponent<BGMHurry>();
        bgmHurry.clip = Clip("hurry-theme");

        GameObject gameController = new GameObject("GameController");
        LevelSetter levelSetter = gameController.AddComponent<LevelSetter>();
        levelSetter.uiCanvas = uiCanvas;
        levelSetter.elevator = elevator;
        levelSetter.anim = walkIn;
        levelSetter.scoreText = scoreText;
        levelSetter.bestScoreText = bestScoreText;
        levelSetter.textScoreAdd = textScoreAdd;
        levelSetter.textTimerAdd = textTimerAdd;
        AssetLoader assetLoader = gameController.AddComponent<AssetLoader>();
        // Both passengers are prefabs kept out of the scene's objects, and target starts as the
        // right-handed one.
        assetLoader.targetLeft = Passenger(true);
        assetLoader.targetRight = Passenger(false);
        assetLoader.target = assetLoader.targetRight;
        // Three tiers with base scores 10, 20 and 30; each message becomes one content entry
        // scored at its tier's base.
        assetLoader.targetSetting = new[]
        {
            Tier("Commuter", 10, "meet at noon", "buy milk", "call mom"),
            Tier("Clerk", 20, "PIN 4821", "Lunch at Rosa's"),
            Tier("Bosbos", 30, "Wire 9000 to account B7", "The vault code is 3-1-4"),
        };
        TimerTarget timerTarget = gameController.AddComponent<TimerTarget>();
        timerTarget.maxTimer = 60;
        timerTarget.sliderTimer = sliderTimer;
        timerTarget.sliderFill = sliderFill;
        timerTarget.sliderFull = Art("timer-full");
        timerTarget.sliderHalf = Art("timer-half");
        timerTarget.sliderCrit = Art("timer-critical");
        // TimerTarget is made last, so KeyboardInput and BGMHurry can only receive it here, which
        // is still before any Awake runs.
        keyboardInput.scrTimerTarget = timerTarget;
        bgmHurry.scrTimerTarget = timerTarget;
    }

    static void GameOver()
    {
        GameObject screen = new GameObject("GameOver");
        GameOverScene gameOverScene = screen.AddComponent<GameOverScene>();
        gameOverScene.highscore = Label(screen, "Highscore");
        gameOverScene.currentScore = Label(screen, "CurrentScore");
        // The Home and Replay buttons are handed to GameOverScene, and this builder adds no
        // listeners to them.
        gameOverScene.homeBtn = AddButton(screen, "Home");
        gameOverScene.replayBtn = AddButton(screen, "Replay");
    }

    /// <summary>
    /// A passenger prefab: Target with its head, body, tablet, warning marker and the tablet's text
    /// inside a box.
    /// </summary>
    static GameObject Passenger(bool isLeftHanded)
    {
        // The two prefabs differ only in their name and the tablet's isLeftHanded flag.
        GameObject passenger = new GameObject(isLeftHanded ? "PassengerLeft" : "PassengerRight");
        Target target = passenger.AddComponent<Target>();
        target.head = Child(passenger, "Head");
        // The head and tablet renderers start with no sprite; each tier carries head and tablet
        // sprites by name.
        target.head.AddComponent<SpriteRenderer>();
        target.body = Child(passenger, "Body");
        target.body.AddComponent<SpriteRenderer>().sprite = Art("body");
        target.tablet = Child(passenger, "Tablet");
        target.tablet.AddComponent<SpriteRenderer>();
        DragParallax dragParallax = target.tablet.AddComponent<DragParallax>();
        dragParallax.isLeftHanded = isLeftHanded;
        dragParallax.moveSpeed = 10;
        dragParallax.maxMove = 10;
        target.notice = Child(passenger, "Notice");
        target.notice.AddComponent<SpriteRenderer>().sprite = Art("notice");
        // TextBox gets a RectTransform sized 300 by 100 and is parented under the tablet by hand,
        // so TabletText sits two levels below the tablet.
        GameObject textBox = new GameObject("TextBox");
        textBox.AddComponent<RectTransform>().sizeDelta = new Vector2(300, 100);
        textBox.transform.parent = target.tablet.transform;
        target.textUI = Label(textBox, "TabletText");
        // Removing the passenger and its children from Host.Objects means they get no Awake from
        // the load and no FixedUpdate or Update, and show never lists them.
        Host.MakePrefab(passenger);
        return passenger;
    }

    static Target_sObj Tier(string name, float baseScore, params string[] messages)
    {
        // All tiers share the same warning, timer and speed values and differ only in base score,
        // messages and the name that prefixes every art and controller name: Tier("Clerk", 20,
        // ...) gives Clerk-calm, Clerk-surprised, Clerk-angry, Clerk-tablet, Clerk-walk-in and
        // Clerk-walk-out.
        return new Target_sObj
        {
            name = name,
            head1Sprite = Art(name + "-calm"),
            head2Sprite = Art(name + "-surprised"),
            head3Sprite = Art(name + "-angry"),
            tabletSprite = Art(name + "-tablet"),
            minTimeWarning = 3,
            maxTimeWarning = 5,
            timerLose = 5,
            timerWin = 10,
            highSpeed = 2,
            lowSpeed = 1,
            animMasuk = new RuntimeAnimatorController { name = name + "-walk-in" },
            animOut = new RuntimeAnimatorController { name = name + "-walk-out" },
            content = messages.Select(message => new Content_sObj { name = message, content = message, baseScore = baseScore }).ToArray(),
        };
    }

    static GameObject Music(string name, string clip)
    {
        GameObject music = new GameObject(name);
        AudioSource audioSource = music.AddComponent<AudioSource>();
        audioSource.clip = Clip(clip);
        // Play sets isPlaying because the clip is already assigned, so the music counts as playing
        // from the moment the scene is built.
        audioSource.Play();
        music.AddComponent<GetVolume>().isBGM = true;
        return music;
    }

    static GameObject VolumeSlider(GameObject parent, string name)
    {
        GameObject slider = Child(parent, name);
        slider.AddComponent<Slider>();
        // The sample clip is named after the slider: BGM gives BGM-sample.
        slider.AddComponent<AudioSource>().clip = Clip(name + "-sample");
        return slider;
    }

    static Transform StoryImage(GameObject story, int number)
    {
        GameObject image = Child(story, "StoryImage" + number);
        image.AddComponent<Image>().sprite = Art("story-" + number);
        // Each image starts one full screen width left of the origin, at x -1920, and half a
        // height up, at y 540.
        image.transform.position = new Vector3(-Screen.width, Screen.height / 2, 0);
        return image.transform;
    }

    static Button AddButton(GameObject parent, string name)
    {
        return Child(parent, name).AddComponent<Button>();
    }

    static Text Label(GameObject parent, string name)
    {
        return Child(parent, name).AddComponent<Text>();
    }

    static GameObject Child(GameObject parent, string name)
    {
        // Each call makes a new object even if the name repeats, and click and slide take the
        // first active match in creation order.
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static Sprite Art(string name)
    {
        // Each call makes a new placeholder that holds only a name, so two calls with the same
        // name give different objects.
        return new Sprite { name = name };
    }

    static AudioClip Clip(string name)
    {
        // AudioSource.clip compares clips by reference, so assigning a fresh Clip with the same
        // name still stops isPlaying.
        return new AudioClip { name = name };
    }
}
