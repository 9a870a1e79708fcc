/*
 * Counts upward from startTime on TimerBase ticks and completes either after repeatTimes ticks or
 * when the whole-number part of the time reaches endTime; -1 turns either limit off.
 */
using UnityEngine;

public class Timer : TimerBase
{
    public float startTime;
    public float endTime = -1;

    public int repeatTimes = -1;

    private int currentRepeatIndex = 1;

    protected override void Awake()
    {
        base.Awake();

        direction = 1;
    }

    protected override void DoTimer()
    {
        // Snaps the time to the exact limit before listeners see it, so with endTime 5 a time of
        // 5.3 is reported as 5.
        if (endTime != -1 && (int)currentTime == endTime)
            currentTime = endTime;

        base.DoTimer();

        // currentRepeatIndex starts at 1, so with repeatTimes 3 the third tick completes.
        if (repeatTimes != -1 && currentRepeatIndex == repeatTimes)
        {
            CompleteTimer();
            return;
        }

        if (endTime != -1 && (int)currentTime == endTime)
        {
            CompleteTimer();
            return;
        }
   
        currentRepeatIndex++;
    }

    public override void StartTimer()
    {
        bool wasPlaying = Running;
        base.StartTimer();

        // Runs after base.StartTimer, so OnPlay listeners still see the old currentTime; a timer
        // that was already playing keeps its time.
        if (!wasPlaying)
            currentTime = startTime;
    }

    public override void StopTimer()
    {
        base.StopTimer();

        // Stopping or resetting starts the repeat count over for the next run.
        currentRepeatIndex = 1;
    }

    public override void ResetTimer()
    {
        base.ResetTimer();

        currentRepeatIndex = 1;
    }
}
