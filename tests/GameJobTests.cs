/*
 * Plays the whole game through its text player: each test builds the real scene, types commands
 * such as clicks, holds, keys and waits, and checks what is on screen, the saved preferences and
 * the printed output. Console output and Player.Output both go to one StringWriter, which Type
 * clears before each batch of commands, so a call returns only what that batch printed. Start
 * saves the first level's points before the scene is built, so the game loads them. Dispose
 * restores both writers before the base class resets the engine.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's jobs on the scene that the start builds, driven by the player's typed commands.
/// </summary>
public class GameJobTests : EngineTest
{
    /// <summary>
    /// The help dialog line as Player.Show prints it, quotes included, used to check whether the
    /// help is shown.
    /// </summary>
    private const string HelpText = "UI/Dialog/Text \"Watch the lit areas, then repeat them: tap a short light, hold a long one.\"";
    private const string FirstLevelPoints = "stage_0_level_0_points";
    /// <summary>
    /// Collects both Console output and the player's output; OpenURL lines from sharing and
    /// failed-click messages land here.
    /// </summary>
    private readonly StringWriter output = new StringWriter();
    private readonly TextWriter console = Console.Out;

    public GameJobTests()
    {
        Console.SetOut(output);
        Player.Output = output;
    }

    public override void Dispose()
    {
        Console.SetOut(console);
        Player.Output = console;
        base.Dispose();
    }

    // Builds the scene with the start's own method, the first level's saved points given, and
    // runs its first second.
    private static void Start(int firstLevelPoints = 0)
    {
        // Written before BuildScene so the game reads these saved points when it starts.
        PlayerPrefs.SetInt(FirstLevelPoints, firstLevelPoints);
        Program.BuildScene();
        // The first second lets the scene's startup work finish before any command is typed.
        Engine.Run(1f);
    }

    // Types the commands; returns what they printed.
    private string Type(params string[] commands)
    {
        // Clearing first makes the return value hold only this call's output; tests that call
        // SocialManager directly read the whole writer instead.
        output.GetStringBuilder().Clear();
        foreach (var command in commands)
        {
            Player.Execute(command);
        }
        return output.ToString();
    }

    private static bool OnScreen(string line)
    {
        return Player.Show().Contains(line);
    }

    private static bool Active(string path)
    {
        return Player.Find(path).activeInHierarchy;
    }

    private static bool LockPlays(string path)
    {
        return Player.Find(path + "/Lock").GetComponent<Animation>().isPlaying;
    }

    // Play, the help closed, the first stage: its level selector.
    private void ToLevels(bool firstVisit = true)
    {
        // A help dialog opens on the first visit to a stage. Tests where the level already has
        // points pass false, and the last command becomes an empty string.
        Type("click UI/Intro/Play", "click UI/Dialog/Close", "click UI/StageSelector/Grid/01 - Stage", firstVisit ? "click UI/Dialog/Close" : "");
    }

    // The first level's two sequences repeated, the first having played (the second has a hold).
    private void Hits(string thirdHit = "click UI/Drums/Middle", string holdHit = "hold UI/Drums/Middle 1")
    {
        // The "wait 2" lets the second sequence play before it is repeated. The defaults give a
        // perfect run; passing a wrong area or a tap in place of the hold loses notes.
        Type("click UI/Drums/Left", "click UI/Drums/Right", thirdHit, "wait 2", "click UI/Drums/Left", holdHit, "click UI/Drums/Right");
    }

    [Fact]
    public void StartUpLoadsConfigTextsAndPointsThenShowsTheIntro()
    {
        Start(1);
        Assert.True(InterfaceManager.Instance.enabled);
        Assert.Equal("http://localhost/pc", SocialManager.productWebPage);
        // With 1 saved point, the first stage counts 1 earned, and that is enough to unlock its
        // second level.
        Assert.Equal(1, AppLogic.Instance.Game.GetStage(0).EarnedPointCount);
        Assert.False(AppLogic.Instance.Game.GetStage(0).GetLevel(1).IsLocked);
        Assert.Equal(new[] { "UI/Intro/Title \"Paintings\"", "UI/Intro/Play \"Play\"", "UI/Intro/Dictionary \"Dictionary\"" }, Player.Show());
    }

    [Fact]
    public void NavigateStagesLevelsLocksAndEscape()
    {
        Start();
        Type("click UI/Intro/Play");
        Assert.True(OnScreen(HelpText));
        // While the help dialog is open, the stage tiles' colliders are off, so the click is
        // refused with this message.
        Assert.Contains("cannot click UI/StageSelector/Grid/01 - Stage: collider disabled", Type("click UI/StageSelector/Grid/01 - Stage"));
        Type("key Escape", "click UI/StageSelector/Grid/02 - Stage");
        Assert.False(Active("UI/Dialog"));
        Assert.True(LockPlays("UI/StageSelector/Grid/02 - Stage"));
        Type("click UI/StageSelector/Grid/01 - Stage");
        Assert.True(OnScreen("UI/Dialog/Drums sprite Help/Drums"));
        Type("click UI/Dialog/Close", "click UI/LevelSelector/Grid/02 - Level");
        Assert.True(LockPlays("UI/LevelSelector/Grid/02 - Level"));
        Assert.False(Active("UI/Game"));
        Type("key Escape");
        Assert.False(Active("UI/LevelSelector"));
        Type("key Escape");
        Assert.True(OnScreen("UI/Intro/Play \"Play\""));
        // On the intro, with nowhere left to go back to, Execute returns false for Escape.
        Assert.False(Player.Execute("key Escape"));
    }

    [Fact]
    public void PlayALevelSavesItsStarsShowsThePaintingAndUnlocksTheNext()
    {
        Start();
        ToLevels();
        // The "wait 2" lets the level's opening sequence play; the drum's tap sprite appears in
        // that output.
        Assert.Contains("+ UI/Drums/Right/Tap sprite Drums/right_tap", Type("click UI/LevelSelector/Grid/01 - Level", "wait 2"));
        Assert.True(OnScreen("UI/Game/Background texture blank"));
        Hits();
        // A perfect run saves 3 points for the first level.
        Assert.Equal(3, PlayerPrefs.GetInt(FirstLevelPoints));
        Assert.True(OnScreen("UI/Game/ScoreBar/Star3/On sprite Score/star_on"));
        Assert.True(OnScreen("UI/Feedback/Stars sprite Feedback/feedback_3"));
        // The 10 second wait lets the feedback close and the painting dialog open.
        Type("wait 10");
        Assert.False(Active("UI/Feedback"));
        Assert.True(OnScreen("UI/ImageDialog/Text \"\"A quiet harbour at dawn.\"\""));
        Type("click UI/ImageDialog/Back");
        Assert.False(Active("UI/Game"));
        Assert.True(OnScreen("UI/LevelSelector/Stars \"3\""));
        // Three stars unlock both the next level and the next stage.
        Assert.False(Player.Find("UI/LevelSelector/Grid/02 - Level/Lock").activeSelf);
        Assert.False(Player.Find("UI/StageSelector/Grid/02 - Stage/Lock").activeSelf);
    }

    [Fact]
    public void OnPhonesTheSharedPageIsTheStoreOne()
    {
        Application.SetPlatform(RuntimePlatform.Android);
        Start();
        Assert.Equal("http://localhost/android", SocialManager.productWebPage);
        // The scene is global, so it is reset before being built again for the second platform.
        Engine.Reset();
        Application.SetPlatform(RuntimePlatform.IPhonePlayer);
        Start();
        Assert.Equal("http://localhost/ios", SocialManager.productWebPage);
    }

    [Fact]
    public void WrongAndEarlyHitsScoreNothingAndTheBetterPointsAreKept()
    {
        Start(3);
        ToLevels(false);
        // A hit while the sequence plays is ignored; a wrong area and a tap for a hold use up their notes.
        Type("click UI/LevelSelector/Grid/01 - Level", "click UI/ImageDialog/Play", "click UI/Drums/Left", "wait 2");
        // One wrong area and a tap where a hold is needed drop the result to two stars. The saved
        // 3 is kept because it is the better score.
        Hits("click UI/Drums/Left", "click UI/Drums/Middle");
        Assert.True(OnScreen("UI/Feedback/Stars sprite Feedback/feedback_2"));
        Assert.Equal(3, PlayerPrefs.GetInt(FirstLevelPoints));
    }

    [Fact]
    public void AReusedLevelTileFollowsOnlyTheLevelItShows()
    {
        Start(2);
        // Visiting the second stage first makes the level tiles show its levels, and the first
        // stage then reuses them.
        Type("click UI/Intro/Play", "click UI/Dialog/Close", "click UI/StageSelector/Grid/02 - Stage", "click UI/Dialog/Close", "key Escape");
        Type("click UI/StageSelector/Grid/01 - Stage", "click UI/LevelSelector/Grid/01 - Level", "wait 2");
        // Two stars keep the second stage's level 2 locked; its old tile, now showing this level, stays open.
        Hits("click UI/Drums/Left", "click UI/Drums/Middle");
        Assert.True(OnScreen("UI/Feedback/Stars sprite Feedback/feedback_2"));
        Assert.False(Player.Find("UI/LevelSelector/Grid/01 - Level/Lock").activeSelf);
    }

    [Fact]
    public void AThreeStarLevelOpensOnItsPaintingWithPlayAndBack()
    {
        Start(3);
        ToLevels(false);
        Type("click UI/LevelSelector/Grid/01 - Level");
        // A level already at three stars opens on its painting, with Play and Back, instead of
        // starting the drums.
        Assert.True(OnScreen("UI/ImageDialog/Play \"Play\""));
        Assert.False(Active("UI/Drums"));
        Type("click UI/ImageDialog/Back");
        Assert.False(Active("UI/ImageDialog"));
        Type("click UI/LevelSelector/Grid/01 - Level", "click UI/ImageDialog/Play");
        Assert.False(Active("UI/ImageDialog"));
        Assert.True(Active("UI/Drums"));
    }

    [Fact]
    public void PauseFreezesTimeAndItsMenuGoesBackOrExits()
    {
        Start();
        ToLevels();
        Type("click UI/LevelSelector/Grid/01 - Level", "click UI/Pause");
        // Pausing sets the time scale to 0.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(OnScreen("UI/Menu/Exit sprite Icons/exit"));
        Type("key Escape");
        Assert.Equal(1f, Time.timeScale);
        // Right after Escape the menu is still at zero scale, so its button refuses the click; a
        // second Escape followed by "wait 0" reaches the Levels button.
        Assert.Contains("cannot click UI/Menu/Levels: zero scale at Menu", Type("click UI/Menu/Levels"));
        Type("key Escape", "click UI/Menu/Levels", "wait 0");
        Assert.False(Active("UI/Game"));
        Assert.True(Active("UI/LevelSelector"));
        Type("click UI/LevelSelector/Grid/01 - Level", "click UI/Pause");
        // Execute returns false for the pause menu's Exit.
        Assert.False(Player.Execute("click UI/Menu/Exit"));
    }

    [Fact]
    public void ThePaintingSharesOnFacebookAndTwitter()
    {
        Start(3);
        ToLevels(false);
        var shared = Type("click UI/LevelSelector/Grid/01 - Level", "click UI/ImageDialog/Facebook", "click UI/ImageDialog/Twitter");
        // The Facebook link carries the level's share page, title, escaped description and image;
        // the Twitter link escapes the whole product URL.
        Assert.Contains("OpenURL: https://www.facebook.com/sharer/sharer.php?m2w&s=100&p[url]=http://localhost/share/1.html&p[title]=Paintings"
            + "&p[summary]=A%20quiet%20harbour%20at%20dawn.&p[images][0]=http://localhost/share/1.png", shared);
        Assert.Contains("OpenURL: https://twitter.com/intent/tweet?original_referer=http://localhost/pc"
            + "&text=I%20brought%20a%20painting%20back%20to%20life%20with%20rhythm%21&url=http%3A%2F%2Flocalhost%2Fpc", shared);
        SocialManager.ShareGooglePlus();
        SocialManager.SharePinterest();
        // These two are called directly rather than typed, so the checks read the whole writer and
        // not a Type result.
        Assert.Contains("OpenURL: https://plus.google.com/share?url=http://localhost/pc", output.ToString());
        Assert.Contains("OpenURL: http://pinterest.com/pin/create/button/?url=http://localhost/pc&description=Paintings&media=http://localhost/share/1.png", output.ToString());
    }

    [Fact]
    public void TheDictionaryButtonOpensTheConfiguredUrl()
    {
        Start();
        Assert.Contains("OpenURL: http://localhost/dictionary/ios", Type("click UI/Intro/Dictionary"));
    }

    [Fact]
    public void CtrlREraseProgressButRAloneDoesNot()
    {
        Start(3);
        // R on its own erases nothing; only with LeftControl held does it delete the saved points.
        Type("key R");
        Assert.Equal(3, PlayerPrefs.GetInt(FirstLevelPoints));
        Type("key LeftControl+R");
        Assert.False(PlayerPrefs.HasKey(FirstLevelPoints));
    }

    [Fact]
    public void TheHelpButtonShowsTheHelpText()
    {
        Start();
        Type("click UI/Intro/Play", "click UI/Dialog/Close");
        // Closing the first help leaves it hidden until the stage selector's Help button shows it
        // again.
        Assert.False(OnScreen(HelpText));
        Type("click UI/StageSelector/Help");
        Assert.True(OnScreen(HelpText));
        Assert.True(OnScreen("UI/Dialog/Close sprite Icons/close"));
    }
}
