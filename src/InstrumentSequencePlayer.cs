/*
 * Plays an InstrumentSequence by highlighting the matching Instrument area at each note's time,
 * using a coroutine. Create must be called first to supply the sequence and instrument.
 * OnSequenceFinished fires one second after the last highlight, unless StopSequence cancels the
 * coroutine first.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Instrument sequence player.
/// </summary>
public class InstrumentSequencePlayer : MonoBehaviour
{
    public System.Action OnSequenceFinished;
    private InstrumentSequence sequence;
    private Instrument instrument;

    /// <summary>
    /// Initialize the specified sequence.
    /// </summary>
    /// <param name="sequence">Sequence.</param>
    public void Create(InstrumentSequence sequence, Instrument instrument)
    {
        this.sequence = sequence;
        this.instrument = instrument;
    }

    /// <summary>
    /// Starts the sequence.
    /// </summary>
    public void StartSequence()
    {
        // The coroutine is started by name because StopCoroutine with a string only stops
        // coroutines that were started with that same string.
        StartCoroutine("DoStartSequence");
    }

    /// <summary>
    /// Stops the sequence.
    /// </summary>
    public void StopSequence()
    {
        StopCoroutine("DoStartSequence");
    }

    /// <summary>
    /// Does the start sequence.
    /// </summary>
    /// <returns>The start sequence.</returns>
    private IEnumerator DoStartSequence()
    {
        var timeToWait = 0f;
        // Note times are absolute and assumed ascending. Each wait is the difference between a
        // note's time and the previous note's time.
        for (var i = 0; i < sequence.NoteSequence.Length; i++)
        {
            if(i == 0)
            {
                // The first wait is shortened by the level's highlight time. For example, a first
                // note at 2.0 with a highlight time of 0.5 waits 1.5 seconds, and a note at 3.0
                // then waits another 1.0.
                timeToWait = sequence.NoteSequence[i].Time - AppLogic.Instance.Game.CurrentLevel.InstrumentAreaHighlightTime;
            }
            else
            {
                timeToWait = sequence.NoteSequence[i].Time - sequence.NoteSequence[i-1].Time;
            }

            yield return new WaitForSeconds(timeToWait);
            instrument.GetArea(sequence.NoteSequence[i].AreaId).Highlight(sequence.NoteSequence[i].Mode);
        }

        yield return new WaitForSeconds(1);
        if(OnSequenceFinished != null)
        {
            OnSequenceFinished();
        }
    }
}
