using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's model on the scene the start builds: sequences and their player, stage and level
/// rules, and the rules a played level rests on.
/// </summary>
public class GameRulesTests : EngineTest
{
    private TakTakGame game;

    private void Build()
    {
        Program.BuildScene();
        Engine.Run(1);
        game = AppLogic.Instance.Game;
    }

    private static bool Lit(string area, string mode)
    {
        return Player.Find("UI/Drums/" + area + "/" + mode).activeSelf;
    }

    private static void Hit(string area, bool hold = false)
    {
        var go = Player.Find("UI/Drums/" + area);
        UICamera.Press(go, true);
        Engine.Run(hold ? 0.6f : 0);
        UICamera.Press(go, false);
        Engine.Frame();
    }

    private void Play(TakTakLevel level)
    {
        game.CurrentStage = game.GetStage(0);
        game.CurrentLevel = level;
    }

    [Fact]
    public void SequenceXmlRoundTripsAndPlayerHighlightsEachNoteInTime()
    {
        var sequence = new InstrumentSequence();
        sequence.AddNote(new InstrumentNote { AreaId = "left", Mode = InstrumentArea.HitMode.Tap, Time = 1 });
        sequence.AddNote(new InstrumentNote { AreaId = "right", Mode = InstrumentArea.HitMode.Hold, Time = 2 });
        var path = Path.GetTempFileName();
        ObjectXMLSerializer<InstrumentSequence>.Save(sequence, path, ObjectXMLSerializer<InstrumentSequence>.SerializedFormat.Document);
        Assert.Contains("<note AreaId=\"right\" Mode=\"Hold\" Time=\"2\">", File.ReadAllText(path));
        using (var stream = File.OpenRead(path))
        {
            sequence = ObjectXMLSerializer<InstrumentSequence>.Load(stream);
        }
        File.Delete(path);
        Assert.Equal(new[] { "left - Tap - 1", "right - Hold - 2" }, sequence.NoteSequence.Select(n => n.ToString()));

        Build();
        Play(game.GetStage(0).GetLevel(0));
        var instrument = game.CurrentStage.Instrument;
        instrument.gameObject.SetActive(true);
        var player = instrument.gameObject.AddComponent<InstrumentSequencePlayer>();
        var finished = false;
        player.OnSequenceFinished = () => finished = true;
        player.Create(sequence, instrument);
        player.StartSequence();
        // Highlight time 0.5: the first note lights from 0.5 s, the second at 1.5 s, the end at 2.5 s.
        Engine.Run(0.6f);
        Assert.True(Lit("Left", "Tap") && !Lit("Left", "Hold") && !Lit("Right", "Hold"));
        Engine.Run(1);
        Assert.True(!Lit("Left", "Tap") && Lit("Right", "Hold") && !finished);
        Engine.Run(1);
        Assert.True(finished && !Lit("Right", "Hold"));
    }

    [Fact]
    public void GameWidePointsUnlockAndNextFirstLastAndPointsSavedPerStage()
    {
        Build();
        TakTakStage s0 = game.GetStage(0), s1 = game.GetStage(1);
        Assert.True(s0.GetLevel(1).IsLocked && s1.IsLocked);
        s0.GetLevel(0).SetPoints(0, 1);
        Assert.True(!s0.GetLevel(1).IsLocked && s1.IsLocked);
        s0.GetLevel(1).SetPoints(0, 1);
        Assert.True(!s1.IsLocked && !s1.GetLevel(0).IsLocked && s1.GetLevel(1).IsLocked);

        int a = 0, b = 0, c = 0;
        Play(s0.GetLevel(0));
        Assert.Same(s0.GetLevel(1), game.GetNextLevel(ref a, ref b, ref c));
        game.CurrentLevel = s0.GetLevel(1);
        Assert.Same(s1.GetLevel(0), game.GetNextLevel(ref a, ref b, ref c));
        game.CurrentStage = s1;
        game.CurrentLevel = s1.GetLevel(1);
        Assert.Null(game.GetNextLevel(ref a, ref b, ref c));
        Assert.True(game.IsFirstLevel(0, 0) && !game.IsFirstLevel(1, 0) && game.IsLastLevel(1, 1) && !game.IsLastLevel(0, 1));

        // Level indices repeat across stages; the saved points do not mix. More than the maximum
        // is saved as the maximum.
        s1.GetLevel(0).SetPoints(1, 5);
        Assert.Equal(3, PlayerPrefs.GetInt("stage_1_level_0_points"));
        Engine.Reset();
        Build();
        Assert.Equal(new[] { 1, 1, 3, 0 }, game.Stages.SelectMany(s => s.Levels).Select(l => l.EarnedPoints));
        Assert.False(game.GetStage(1).GetLevel(1).IsLocked);
    }

    [Fact]
    public void HitsScoreInOrderAfterPlaybackAndTheBetterStarsAreKept()
    {
        Build();
        var level = game.GetStage(0).GetLevel(0);
        Play(level);
        InterfaceManager.Instance.Game.Show();
        for (var i = 0; i < 90 && !Lit("Left", "Tap"); i++)
        {
            Engine.Frame();
        }
        // During playback a hit is ignored, or it would take the first note.
        Hit("Middle");
        Engine.Run(3);
        // First sequence: left tap, right tap, middle tap. Right, then wrong mode, then wrong area.
        Hit("Left");
        Hit("Right", true);
        Hit("Left");
        // The next sequence follows the last hit: left tap, middle hold, right tap, all right.
        Engine.Run(0.6f);
        Assert.True(Lit("Left", "Tap"));
        Engine.Run(3);
        Hit("Left");
        Hit("Middle", true);
        Hit("Right");
        // Score 4 of thresholds 2, 4, 6: two stars on the bar, saved, and the next stage unlocks.
        Assert.Equal(2, game.EarnedStars);
        Assert.True(Player.Find("UI/Game/ScoreBar/Star2/On").activeSelf && !Player.Find("UI/Game/ScoreBar/Star3/On").activeSelf);
        Assert.Equal(2, level.EarnedPoints);
        Assert.False(game.GetStage(1).IsLocked);

        // A worse second play keeps the saved two.
        game.EndGame();
        game.ResetGame();
        game.StartGame();
        for (var round = 0; round < 2; round++)
        {
            Engine.Run(3.5f);
            Hit("Right", true);
            Hit("Right", true);
            Hit("Right", true);
        }
        Assert.Equal(0, game.EarnedStars);
        Assert.Equal(2, level.EarnedPoints);
        Assert.Equal(2, PlayerPrefs.GetInt("stage_0_level_0_points"));
    }
}
