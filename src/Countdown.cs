using UnityEngine;

/// <summary>
/// it's a timer but it counts downwards from a number assigned by the editor or from somewhere in scripting
/// </summary>
public class Countdown : TimerBase {

    public float endTime;
    public float startTime = 60;

    protected override void Awake() {
        base.Awake();
        // A direction of -1 makes the base tick decrease currentTime.
        direction = -1;

    }

    /// <summary>
    /// A value already at or past endTime is clamped before the decrement, then completion is
    /// checked after it.
    /// </summary>
    protected override void DoTimer() {

        //make sure it doesn't go over the edge! 
        if (currentTime <= endTime)
			currentTime = endTime;

        //do the timer increment (or decrement)
        base.DoTimer();

        if (currentTime <= endTime) {
            CompleteTimer();
        }
    }

    public override void StartTimer() {
        bool wasPlaying = Running;
        base.StartTimer();
        // currentTime is set after base.StartTimer, so whatever the base sets it to is replaced
        // with startTime; a countdown that was already playing keeps its time.
        if (!wasPlaying)
            currentTime = startTime;
    }
}
