using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the current level: each sequence is shown on the stage's instrument, then the player
/// repeats it note by note; a hit on the right area in the right mode scores one.
/// </summary>
public class TakTakGame : Game<TakTakStage, TakTakLevel>
{
    private int score;
    private int round;
    private int hitCount;
    private int earnedStars;
    private bool waitingForHits;

    public int EarnedStars
    {
        get
        {
            return earnedStars;
        }
    }

    public void ResetGame()
    {
        score = 0;
        round = 0;
        hitCount = 0;
        earnedStars = 0;
        waitingForHits = false;
    }

    public void StartGame()
    {
        Time.timeScale = CurrentLevel.TimeScale;
        CurrentStage.Instrument.gameObject.SetActive(true);
        // Removed first so a second start does not count each hit twice.
        CurrentStage.Instrument.OnAreaHit -= Instrument_OnAreaHit;
        CurrentStage.Instrument.OnAreaHit += Instrument_OnAreaHit;
        PlayRound();
    }

    public void EndGame()
    {
        waitingForHits = false;
        CurrentLevel.StopSequence();
        CurrentStage.Instrument.OnAreaHit -= Instrument_OnAreaHit;
        CurrentStage.Instrument.gameObject.SetActive(false);
        // Leaving before the feedback hides must not bring up the painting afterwards.
        InterfaceManager.Instance.Game.OnFeedbackHidden -= UIGame_OnFeedbackHidden;
        Time.timeScale = 1;
    }

    private void PlayRound()
    {
        // Hits are ignored while the sequence plays.
        waitingForHits = false;
        hitCount = 0;
        CurrentLevel.PlaySequence(round, () => { waitingForHits = true; });
    }

    private void Instrument_OnAreaHit(InstrumentArea area, InstrumentArea.HitMode mode)
    {
        if (!waitingForHits)
        {
            return;
        }

        var notes = CurrentLevel.Sequences[round].NoteSequence;
        var note = notes[hitCount];
        if (note.AreaId == area.Id && note.Mode == mode)
        {
            score++;
            InterfaceManager.Instance.Game.UpdateScore(score, CurrentLevel.StarScores);
        }

        // A wrong hit still uses up its note; the round ends after as many hits as notes.
        hitCount++;
        if (hitCount < notes.Length)
        {
            return;
        }

        round++;
        if (round < CurrentLevel.Sequences.Length)
        {
            PlayRound();
        }
        else
        {
            Finish();
        }
    }

    private void Finish()
    {
        waitingForHits = false;
        earnedStars = CurrentLevel.StarScores.Count(s => score >= s);
        // The better of the saved points and this result is kept.
        CurrentLevel.SetPoints(CurrentStage.Index, Mathf.Max(CurrentLevel.EarnedPoints, earnedStars));
        // Lock states follow the new game-wide total, so the tiles hear of what unlocked.
        Stages.ForEach(s => s.Init());

        // The level is over: Escape now means Back, not pause.
        InterfaceManager.Instance.Pause.IsEnabled = false;
        var ui = InterfaceManager.Instance.Game;
        ui.ShowBackButton();
        ui.OnFeedbackHidden += UIGame_OnFeedbackHidden;
        ui.ShowFeedback();
    }

    private void UIGame_OnFeedbackHidden()
    {
        InterfaceManager.Instance.Game.OnFeedbackHidden -= UIGame_OnFeedbackHidden;
        InterfaceManager.Instance.Game.ShowPaintingInfo();
    }
}
