// The start: plays the host's part that the Unity engine plays on a phone. It builds the Title and
// Game scenes from the game's own components, wired as the editor would (art is blank placeholders),
// runs frames on the engine stand-in of stubs/UnityEngine and feeds it one typed step a line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// The panels that State reports as open. GameObject.Find only sees active objects, so a name
    /// is listed only while its panel is shown.
    /// </summary>
    static readonly string[] Panels = { "helpPanel", "exitPanel", "moreGamesPanel", "netPopUp", "gameOverPanel" };

    /// <summary>
    /// Each input line is one step: a number holds a touch for that many seconds, "esc" presses
    /// Escape for one frame, and anything else taps the button of that name. After each step, 4
    /// seconds of frames let tweens and coroutines finish before the state is printed. Input ends
    /// at the end of the stream or once the game quits.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        Engine.Load("Title");
        // 3 s is 180 frames at the fixed 1/60 s step, enough for the Title scene's Awake, Start
        // and first updates to run.
        Run(3);
        Console.WriteLine(State());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "") continue;
            // The invariant culture makes "0.5" parse the same on every locale. Hold(0) or a
            // negative number still gives one Began frame and one Ended frame, because the held
            // loop then runs zero times.
            if (float.TryParse(line, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds)) Hold(seconds);
            else if (line == "esc") { Engine.Press(KeyCode.Escape); Run(Time.step); }
            else if (!Tap(line)) Console.WriteLine("no button named " + line);
            // Run(4) stops early if the step quit the game, and the printed line is then "quit".
            Run(4);
            Console.WriteLine(Engine.quit ? "quit" : State());
        }
    }

    /// <summary>Runs frames for the given game time, or until the game quits.</summary>
    public static void Run(float seconds)
    {
        // The frame count is seconds over the fixed step, e.g. 4 / (1/60) rounds to 240. Each
        // frame advances game time by step × Time.timeScale, so with timeScale 0 the frames pass
        // while game time stands still.
        for (int i = 0; i < Math.Round(seconds / Time.step) && !Engine.quit; i++) Engine.Frame();
    }

    /// <summary>Holds a touch: a Began frame, held frames, an Ended frame; the stick grows on all but the first.</summary>
    public static void Hold(float seconds)
    {
        Engine.Touch(TouchPhase.Began);
        Engine.Frame();
        // Input is cleared at the end of every frame, so the touch is set again before each one.
        // Holding 0.5 s: Round(30) gives 1 Began frame, 29 Stationary frames, then 1 Ended frame,
        // 31 in all.
        for (int i = 1; i < Math.Round(seconds / Time.step); i++) { Engine.Touch(TouchPhase.Stationary); Engine.Frame(); }
        Engine.Touch(TouchPhase.Ended);
        Engine.Frame();
    }

    /// <summary>Taps the active button of that name, as a finger would.</summary>
    public static bool Tap(string name)
    {
        // Find only sees active objects, so a button inside a hidden panel can't be tapped. With
        // two active buttons of the same name, the one created first wins.
        Button button = GameObject.Find(name)?.GetComponent<Button>();
        // The listeners run at once, outside any frame; the frames after the step let their
        // effects play out.
        button?.onClick.Invoke();
        return button != null;
    }

    /// <summary>
    /// Builds the line printed after each step. An unset setting reads as 0, and when no listed
    /// panel is active the list reads "none".
    /// </summary>
    public static string State()
    {
        GameManager gm = Singleton<GameManager>.GetInstance();
        string state = Engine.scene + ": score " + gm.score + ", best " + gm.bestScore + ", sound " + PlayerPrefs.GetInt("Sound")
            + ", background " + PlayerPrefs.GetInt("GameMode") + ", open: " + string.Join(" ", Panels.Where(p => GameObject.Find(p) != null).DefaultIfEmpty("none"));
        StandSpawner spawner = GameObject.Find("Stands")?.GetComponent<StandSpawner>();
        // No Stands object means the Title scene, so the report ends with whether TitleUI's
        // moreGamesWindow flag is set.
        if (spawner == null) return state + ", net probe " + (TitleUI.instance.moreGamesWindow ? "answered" : "silent");
        Transform next = spawner.nextStand.transform;
        // The stand's half width is the collider width, which the stand took from its 1-unit
        // sprite, times its x scale, halved. A stand at x 3 with scale 0.5 spans 2.75 to 3.25,
        // measured from the x of the Rotator, the stick's parent.
        float half = next.GetComponent<BoxCollider2D>().size.x * next.localScale.x / 2, from = GameObject.Find("Rotator").transform.position.x;
        return state + string.Format(System.Globalization.CultureInfo.InvariantCulture, ", next stand {0:0.00} to {1:0.00} from the stick",
            next.position.x - half - from, next.position.x + half - from);
    }
}

/// <summary>The two scenes, built from the game's components as the Unity editor would wire them.</summary>
public static class Scenes
{
    /// <summary>
    /// Engine.Load calls these builders by name, so any scene the game loads with
    /// SceneManager.LoadScene must be one of these keys.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["Title"] = Title;
        Engine.scenes["Game"] = Game;
    }

    /// <summary>
    /// The parent is set while the new object still sits at the world origin. The parent setter
    /// keeps world position, so a child ends up offset by minus its parent's position. An object
    /// made inactive gets no Awake, Start or Update, and can't be found by name, until it is
    /// activated.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// With a null action no listener is added here, so the button does nothing unless some
    /// component adds one.
    /// </summary>
    static Button MakeButton(string name, Transform parent, Action onClick)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Ten placeholder sprites, kind0 to kind9, each 10 by 20 units.
    /// </summary>
    static Sprite[] Sprites(string kind) => Enumerable.Range(0, 10).Select(i => new Sprite(kind + i, 10, 20)).ToArray();

    static Text MakeText(string name, Transform parent) => Make(name, parent).AddComponent<Text>();

    /// <summary>
    /// Loading a scene removes every root object that is not kept, so each scene builds its own
    /// sound manager.
    /// </summary>
    static void MakeSoundManager()
    {
        GameObject go = Make("SoundManager");
        SoundManager sound = go.AddComponent<SoundManager>();
        sound.mySources = go.AddComponent<AudioSource>();
        sound.clickSound = new AudioClip("click");
        sound.gameOverSound = new AudioClip("gameOver");
        sound.fallSound = new AudioClip("fall");
        sound.deadSound = new AudioClip("dead");
        sound.scoreSound = new AudioClip("score");
        sound.growSound = new AudioClip("grow");
        sound.landingSound = new AudioClip("landing");
        sound.kickSound = new AudioClip("kick");
    }

    /// <summary>
    /// The panel starts hidden, and "back" hides it again, which is what ends MoreGamesShown. The
    /// "more" button sits at the root, so it stays tappable while the panel is closed.
    /// </summary>
    static void MakeMoreGames(Action show)
    {
        GameObject panel = Make("moreGamesPanel", null, false);
        MakeButton("back", panel.transform, () => panel.SetActive(false));
        Make("MoreGames").AddComponent<MoreGames>().moreGamesPanel = panel;
        MakeButton("more", null, show);
    }

    /// <summary>
    /// Creation order matters: in the first frame, new behaviours get Awake in the order they were
    /// made, and all of them get Awake before any gets Start.
    /// </summary>
    static void Title()
    {
        GameObject gm = Make("GameManager");
        gm.tag = "GM";
        gm.AddComponent<GameManager>();
        MakeSoundManager();

        TitleUI ui = Make("TitleUI").AddComponent<TitleUI>();
        ui.playButton = MakeButton("play", null, null);
        ui.soundButton = MakeButton("sound", null, ui.SoundButtonClick).gameObject;
        ui.soundButton.AddComponent<Image>();
        ui.exitPanel = Make("exitPanel", null, false);
        MakeButton("yes", ui.exitPanel.transform, ui.quitGame);
        MakeButton("no", ui.exitPanel.transform, () => ui.onClickHide(ui.exitPanel));
        ui.background = Make("background");
        ui.background.AddComponent<Image>();
        ui.foreground = Make("foreground");
        ui.foreground.AddComponent<Image>();
        ui.BG = Sprites("BG");
        ui.FG = Sprites("FG");
        ui.helpPanel = Make("helpPanel", null, false);
        // Each of these hides or shows the help panel and then calls ui.buttonClick.
        MakeButton("close", ui.helpPanel.transform, () => { ui.onClickHide(ui.helpPanel); ui.buttonClick(); });
        MakeButton("help", null, () => { ui.onClickShow(ui.helpPanel); ui.buttonClick(); });
        ui.netPopUP = Make("netPopUp", null, false);
        ui.logoAnimator = Make("logo").AddComponent<Animator>();

        FindNet net = Make("FindNet").AddComponent<FindNet>();
        net.popUp = ui.netPopUP;
        net.probeUrl = "http://127.0.0.1:8080/";
        // The "more" button first runs the net check, then TitleUI.moreGames. The net component
        // shares the Title UI's popup object.
        MakeMoreGames(() => { net.checkNetConnection(); ui.moreGames(); });
    }

    static void Game()
    {
        GameObject cameraObject = Make("Main Camera");
        cameraObject.tag = "MainCamera";
        Camera camera = cameraObject.AddComponent<Camera>();
        // With orthographicSize 5 the view is 10 units tall. Aspect 9/16 makes it 10 × 9/16 =
        // 5.625 units wide, so x runs from −2.8125 to 2.8125 around the camera at the origin.
        camera.orthographicSize = 5;
        camera.aspect = 9f / 16f;
        MakeSoundManager();

        GameObject background = Make("background");
        background.AddComponent<SpriteRenderer>();
        background.AddComponent<Animator>().enabled = false;
        GameObject foreground = Make("foreground");
        foreground.tag = "FG";
        foreground.AddComponent<BackgroundMove>();
        Make("foreground1", foreground.transform).AddComponent<SpriteRenderer>();
        Make("foreground2", foreground.transform).AddComponent<SpriteRenderer>();
        Text score = MakeText("Score", null);
        Text help = MakeText("helpText", null);
        help.gameObject.AddComponent<Animator>().enabled = false;

        // The stand prefab: 1 unit wide, kept out of view; stands are spawned from it.
        GameObject stand = Make("Stand");
        // At x 100 the prefab lies far outside the view's 2.8-unit half width.
        stand.transform.position = new Vector3(100, -4, 0);
        stand.AddComponent<SpriteRenderer>().sprite = new Sprite("stand", 1, 4);
        // The collider is added after the sprite because BoxCollider2D takes the sprite's size
        // when it is added, here 1 by 4; the other order would leave the default 1 by 1. The same
        // order gives the stick a 0.1 by 4 collider.
        stand.AddComponent<BoxCollider2D>();
        stand.AddComponent<Stand>();
        StandSpawner spawner = Make("Stands").AddComponent<StandSpawner>();
        spawner.stand = stand;
        spawner.neareast = Make("nearest").transform;
        spawner.neareast.position = new Vector3(0, -4, 0);
        spawner.farthest = Make("farthest").transform;
        spawner.farthest.position = new Vector3(2, -4, 0);

        BackgroundScaling scaling = Make("BackgroundScaling").AddComponent<BackgroundScaling>();
        scaling.background = background;
        scaling.foreGroundObject = foreground;
        scaling.BG = Sprites("BG");
        scaling.FG = Sprites("FG");
        scaling.standSpawn = spawner;
        scaling.ScoreText = score;
        scaling.helpText = help;

        // The stick is 4 units long at scale 1, so it grows 0.6 x 4 = 2.4 units a second of hold.
        GameObject rotatorObject = Make("Rotator");
        rotatorObject.transform.position = new Vector3(0, -2, 0);
        Rotator rotator = rotatorObject.AddComponent<Rotator>();
        rotator.stand = stand;
        // The stick is made at the world origin and then parented, so its local position becomes
        // (0, 2, 0): it stays at world y 0, two units above the Rotator at y −2.
        GameObject stickObject = Make("Stick", rotatorObject.transform);
        stickObject.AddComponent<SpriteRenderer>().sprite = new Sprite("stick", 0.1f, 4);
        stickObject.AddComponent<BoxCollider2D>();
        StickController stick = stickObject.AddComponent<StickController>();
        stick.rotator = rotator;

        GameUI ui = Make("GameUI").AddComponent<GameUI>();
        ui.gameObject.AddComponent<AudioSource>();
        ui.gameOverPanel = Make("gameOverPanel", null, false);
        ui.playButton = MakeButton("restart", ui.gameOverPanel.transform, null);
        ui.homeButton = MakeButton("home", ui.gameOverPanel.transform, null);
        ui.noaddsButton = MakeButton("noads", ui.gameOverPanel.transform, null).gameObject;
        ui.scoreText = score;
        ui.resultScore = MakeText("resultScore", ui.gameOverPanel.transform);
        ui.resultBestScore = MakeText("resultBestScore", ui.gameOverPanel.transform);
        ui.backgroundMusic = new AudioClip("music");
        ui.netPopUP = Make("netPopUp", null, false);
        MakeMoreGames(ui.moreGames);

        GameObject playerObject = Make("Player");
        playerObject.transform.position = new Vector3(0, -1.5f, 0);
        PlayerController player = playerObject.AddComponent<PlayerController>();
        playerObject.AddComponent<Animator>();
        playerObject.AddComponent<AudioSource>();
        player.rotator = rotator;
        player.stick = stick;
        player.standSpawner = spawner;
        player.gameUI = ui;
        player.background = background;
        player.fallSound = new AudioClip("playerFall");
        // The rotator and the player refer to each other, so this link can only be set after both
        // exist.
        rotator.player = player;

        OnClick input = Make("OnClick").AddComponent<OnClick>();
        input.stick = stick;
        input.rotator = rotator;
        input.player = player;
        input.helpText = help.gameObject;

        Make("GameAdds").AddComponent<GameAdds>();
    }
}
