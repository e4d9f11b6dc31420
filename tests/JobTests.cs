/*
 * Drives the Title and Game scenes through the SceneTest helpers, one fact per numbered job. Each
 * fact taps named buttons, holds the screen and advances time with Host.Run, then checks scene
 * objects, singletons, the sound source and PlayerPrefs. Each fact starts from the cleared world
 * and empty PlayerPrefs that the SceneTest constructor sets up. Test parallelization is disabled
 * for the assembly, so no two tests touch the shared singletons, Console.Out or loopback ports at
 * once. Many jobs rest on Play and ScoreThenMiss, so a change in scoring or fall timings shows up
 * across several facts.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of ../shared/jobs.md (named by its number), through the example's scenes.</summary>
public class JobTests : SceneTest
{
    [Fact]
    public void Job01_TitleOpens()
    {
        // The prefs are set before Open so the title reads them on load: sound saved as off should
        // dim the button to alpha 0.352, and GameMode 4 should preview background and foreground
        // 5.
        PlayerPrefs.SetInt("Sound", 0);
        PlayerPrefs.SetInt("GameMode", 4);
        Open();
        TitleUI ui = TitleUI.instance;
        // SBADS was never set, so reading 0 instead of the -1 fallback shows the title stored it.
        Assert.Equal(0, PlayerPrefs.GetInt("SBADS", -1));
        Assert.Equal(0.352f, Find<Image>("sound").color.a);
        Assert.Same(ui.BG[5], Find<Image>("background").sprite);
        Assert.Same(ui.FG[5], Find<Image>("foreground").sprite);
        Assert.True(ui.logoAnimator.GetBool("Black"));
    }

    [Fact]
    public void Job02_PlayLoadsTheGame()
    {
        Open();
        // The flag is cleared first, so the later true can only come from loading the Game scene.
        GM.isGrowable = false;
        Host.Tap("play");
        Assert.Equal("click", Sounds.clip.name);
        Host.Run(0.1f);
        Assert.Equal("Game", Engine.scene);
        Assert.True(GM.isGrowable);
    }

    [Fact]
    public void Job03_SoundButtonTurnsSoundOffAndOn()
    {
        Open();
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Host.Tap("sound");
        // A single tuple compares volume, the manager's flag, the saved pref and the button alpha;
        // the second tap must restore all four.
        Assert.Equal((0f, false, 0, 0.352f), (Sounds.volume, GM.soundOn, PlayerPrefs.GetInt("Sound"), Find<Image>("sound").color.a));
        Host.Tap("sound");
        Assert.Equal((1f, true, 1, 1f), (Sounds.volume, GM.soundOn, PlayerPrefs.GetInt("Sound"), Find<Image>("sound").color.a));
    }

    [Fact]
    public void Job04_HelpShowsAndCloses()
    {
        Open();
        Host.Tap("help");
        Assert.True(IsOpen("helpPanel"));
        Assert.Equal("click", Sounds.clip.name);
        Host.Tap("close");
        Assert.False(IsOpen("helpPanel"));
    }

    [Fact]
    public void Job05_EscapeClosesHelpThenExitElseOpensExitButNotOverMoreGames()
    {
        Open();
        Host.Tap("help");
        // The first Escape only closes help and opens nothing in its place; the second opens the
        // exit panel and the third closes it.
        Escape();
        Assert.False(IsOpen("helpPanel") || IsOpen("exitPanel"));
        Escape();
        Assert.True(IsOpen("exitPanel"));
        Escape();
        Assert.False(IsOpen("exitPanel"));
        // While the more-games view is showing, Escape must not bring up the exit panel.
        MoreGames.instance.ShowMoreGames();
        Escape();
        Assert.False(IsOpen("exitPanel"));
    }

    [Fact]
    public void Job06_ExitYesQuits()
    {
        Open();
        Escape();
        Host.Tap("yes");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void Job07_MoreGamesOnTitleAndInGame()
    {
        Open();
        // ClosedPort returns a port with nothing listening, so the probe fails, yet the more-games
        // view must still open both on the title and in the game.
        Find<FindNet>("FindNet").probeUrl = "http://127.0.0.1:" + ClosedPort() + "/";
        Host.Tap("more");
        Assert.True(MoreGames.instance.MoreGamesShown);
        Host.Tap("back");
        Assert.False(MoreGames.instance.MoreGamesShown);
        Host.Tap("play");
        Host.Run(0.1f);
        Host.Tap("more");
        Assert.True(IsOpen("moreGamesPanel"));
    }

    [Fact]
    public void Job08_ProbeSetsMoreGamesWindowWhenTheAddressAnswers()
    {
        Open();
        FindNet net = Find<FindNet>("FindNet");
        int port = ClosedPort();
        net.probeUrl = "http://127.0.0.1:" + port + "/";
        net.checkNetConnection();
        // Nothing answers yet, so moreGamesWindow must stay false through the whole second of
        // polling.
        Assert.False(SpinWait.SpinUntil(() => TitleUI.instance.moreGamesWindow, 1000));
        // Serve binds the same port with status 200, and a second probe must then set the window
        // within five seconds.
        using (HttpListener listener = Serve(port, 200, "<html>hello</html>"))
        {
            net.checkNetConnection();
            Assert.True(SpinWait.SpinUntil(() => TitleUI.instance.moreGamesWindow, 5000));
        }
    }

    [Fact]
    public void Job09_GameOpens()
    {
        Play();
        BackgroundScaling scaling = Find<BackgroundScaling>("BackgroundScaling");
        Assert.Same(scaling.BG[0], scaling.background.GetComponent<SpriteRenderer>().sprite);
        Assert.Same(scaling.FG[0], scaling.foreGroundObject.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite);
        // The 10 x 20 sprite fills 5.625 x 10 units, less 0.06 in width and plus 0.3 in height.
        Assert.Equal(0.5025f, scaling.background.transform.localScale.x, 3);
        Assert.Equal(0.8f, scaling.background.transform.localScale.y, 3);
        StandSpawner spawner = Find<StandSpawner>("Stands");
        Assert.All(new[] { spawner.currentStand, spawner.nextStand, spawner.pendingStand }, stand => Assert.True(stand != null));
        // The rotator's x of -1.8125 is the pivot that HoldToNextStand measures from; the player
        // starts 0.2 further left.
        Assert.Equal(-1.8125f, GameObject.Find("Rotator").transform.position.x, 3);
        Assert.Equal(-2.0125f, GameObject.Find("Player").transform.position.x, 3);
        Assert.False(IsOpen("gameOverPanel"));
        Assert.Equal("0", Find<Text>("Score").text);
        Assert.True(Find<AudioSource>("GameUI").isPlaying);
    }

    [Fact]
    public void Job10_HoldGrowsTheStickAndReleaseTipsItAndWalks()
    {
        Play();
        Transform stick = GameObject.Find("Stick").transform, player = GameObject.Find("Player").transform;
        Transform foreground = GameObject.Find("foreground").transform;
        Engine.Touch(TouchPhase.Began);
        Engine.Frame();
        // One Began frame followed by 30 Stationary frames must leave the stick at scale 0.3, with
        // the grow clip looping.
        for (int i = 0; i < 30; i++) { Engine.Touch(TouchPhase.Stationary); Engine.Frame(); }
        Assert.Equal(0.3f, stick.localScale.y, 3);
        Assert.True(Sounds.loop && Sounds.clip.name == "grow");
        Engine.Touch(TouchPhase.Ended);
        Engine.Frame();
        Assert.False(Sounds.loop);
        Assert.Equal("kick", Sounds.clip.name);
        Assert.True(Find<Animator>("Player").GetBool("kick"));
        Host.Run(1f);
        // After one second the stick has tipped flat to -90 degrees and the foreground has begun
        // moving left.
        Assert.Equal(-90f, GameObject.Find("Rotator").transform.eulerAngles.z);
        Assert.True(foreground.position.x < 0);
        Host.Run(1f);
        float stopped = foreground.position.x;
        // Expected x is the rotator's -1.8125 plus 4 × 0.31, which is -0.5725, checked to two
        // places; the foreground then must not move in the next half second.
        Assert.Equal(-1.8125f + 4 * 0.31f, player.position.x, 2);
        Host.Run(0.5f);
        Assert.Equal(stopped, foreground.position.x);
    }

    [Fact]
    public void Job11_ReachingTheNextStandScores()
    {
        Play();
        StandSpawner spawner = Find<StandSpawner>("Stands");
        GameObject current = spawner.currentStand, next = spawner.nextStand, pending = spawner.pendingStand;
        // The hold is the rotator-to-stand gap divided by 2.4, so the stick lands on the next
        // stand, and three seconds let the walk finish.
        Host.Hold(HoldToNextStand());
        Host.Run(3);
        Assert.Equal(1, GM.score);
        Assert.Equal("1", Find<Text>("Score").text);
        // The passed stand is destroyed and the references shift down by one, with the stick reset
        // to 0 and the player back at -2.0125.
        Assert.True(current == null);
        Assert.Same(next, spawner.currentStand);
        Assert.Same(pending, spawner.nextStand);
        Assert.Equal(0f, GameObject.Find("Stick").transform.localScale.y);
        Assert.Equal(-2.0125f, GameObject.Find("Player").transform.position.x, 3);
        Assert.True(GM.isGrowable);
        Host.Hold(HoldToNextStand());
        Host.Run(3);
        Assert.Equal(2, GM.score);
    }

    [Fact]
    public void Job12_MissEndsTheGame()
    {
        Play();
        // A 0.1 s hold falls short: the fall clip plays by 1.95 s, game over comes by 2.15 s with
        // the rotator at -180, and the panel opens between 3.55 and 3.75 s.
        Host.Hold(0.1f);
        Host.Run(1.95f);
        Assert.Equal("playerFall", Find<AudioSource>("Player").clip.name);
        Assert.False(GM.isGameOver);
        Host.Run(0.2f);
        Assert.True(GM.isGameOver);
        Assert.Equal(-180f, GameObject.Find("Rotator").transform.eulerAngles.z);
        Host.Run(1.4f);
        Assert.Equal("dead", Sounds.clip.name);
        Assert.False(IsOpen("gameOverPanel"));
        Host.Run(0.2f);
        Assert.True(IsOpen("gameOverPanel"));
        Assert.Equal(("0", "0"), (Find<Text>("resultScore").text, Find<Text>("resultBestScore").text));
        Assert.True(GameAdds.instance.adsTrigger);
        // A hold made after game over must leave the stick scale at 0.06.
        Host.Hold(1f);
        Assert.Equal(0.06f, GameObject.Find("Stick").transform.localScale.y, 4);
    }

    [Fact]
    public void Job13_FirstReleaseHidesTheHelpTextOnce()
    {
        Play();
        Animator help = Find<Animator>("helpText");
        // There are two releases, one that scores and one short one, yet HideText must be played
        // only once and the animator stays enabled.
        Host.Hold(HoldToNextStand());
        Host.Run(3);
        Host.Hold(0.1f);
        Assert.True(help.enabled);
        Assert.Equal(new[] { "HideText" }, help.played);
    }

    [Fact]
    public void Job14_PlayAgainStartsANewGameOnTheNextBackground()
    {
        Play();
        ScoreThenMiss(1);
        Host.Tap("restart");
        Host.Run(0.1f);
        // The first game showed background 0, so a restart must save GameMode 1 and begin again at
        // score 0.
        Assert.Equal(("Game", 0, 1), (Engine.scene, GM.score, PlayerPrefs.GetInt("GameMode")));
        Assert.Equal("0", Find<Text>("Score").text);
        Assert.False(IsOpen("gameOverPanel"));
    }

    [Fact]
    public void Job15_HomeReturnsToTheTitle()
    {
        Play();
        ScoreThenMiss(1);
        // Time scale is slowed before Home, so reading 1 afterwards shows that going back to the
        // title resets it.
        Time.timeScale = 0.5f;
        Host.Tap("home");
        Host.Run(0.1f);
        Assert.Equal(("Title", 0, 1, 1f), (Engine.scene, GM.score, PlayerPrefs.GetInt("OldDalmetix"), Time.timeScale));
    }

    [Fact]
    public void Job16_EscapeInTheGameClosesTheNetPopup()
    {
        Play();
        Find<GameUI>("GameUI").netPopUP.SetActive(true);
        Escape();
        Assert.False(IsOpen("netPopUp"));
    }

    [Fact]
    public void Job17_ALaterRunStartsWithTheSavedSettings()
    {
        Play();
        ScoreThenMiss(1);
        Host.Tap("home");
        Host.Run(0.1f);
        // Engine.Clear empties the world but keeps PlayerPrefs, so the next Play must load best
        // score 1, sound off at volume 0 and GameMode 1, with no game music.
        Host.Tap("sound");
        Engine.Clear();
        Play();
        Assert.Equal((1, false, 0f, 1), (GM.bestScore, GM.soundOn, Sounds.volume, PlayerPrefs.GetInt("GameMode")));
        Assert.False(Find<AudioSource>("GameUI").isPlaying);
    }

    [Fact]
    public void Job18_InterstitialIsRequestedLoggedAndShown()
    {
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured to read the ad callbacks' log lines, and it is restored in
        // finally so a failure cannot leave later tests writing into this StringWriter.
        Console.SetOut(log);
        try
        {
            Play();
            GameAdds.instance.admobInterstitial();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.True(GameAdds.instance.adsTrigger);
        Assert.Contains("HandleInterstitialLoaded event received.", log.ToString());
        Assert.Contains("Handle Interstitial Closed event received", log.ToString());
        GoogleMobileAds.Api.AdRequest request = GameAdds.instance.createAdRequest();
        Assert.Equal(new[] { "game" }, request.Keywords);
        Assert.Equal(GoogleMobileAds.Api.Gender.Male, request.Gender);
        Assert.Equal("9B30FF", request.Extras["color_bg"]);
    }

    [Fact]
    public void Job19_OneGameManagerAcrossScenes()
    {
        Open();
        // The managers from the title are kept so the test can check that the game scene and a
        // reloaded Title reuse the same instances.
        GameManager first = GM;
        SoundManager titleSound = Singleton<SoundManager>.GetInstance();
        Host.Tap("play");
        Host.Run(0.1f);
        Assert.Same(first, GM);
        Assert.Same(titleSound, Singleton<SoundManager>.GetInstance());
        // Exactly one untagged object holds a SoundManager, and back on the title exactly one
        // object carries the GM tag.
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.GetComponent<SoundManager>() != null);
        Engine.Load("Title");
        Host.Run(0.1f);
        Assert.Same(first, GM);
        Assert.Single(GameObject.FindGameObjectsWithTag("GM"));
    }
}
