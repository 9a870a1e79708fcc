/*
 * Drives a timer from Unity's Update: after an optional delay it advances the time by scaled frame
 * time and fires a tick every repeatRate units. A small state machine of Stopped, Playing and
 * Paused changes only through the Start, Pause, Resume, Stop and Reset methods. Each of these
 * refuses an invalid transition with a warning, and otherwise raises its own event and then
 * OnStateChange. Subclasses hook in through DoTimer, direction and CompleteTimer.
 */
using UnityEngine;

public class TimerBase : MonoBehaviour
{
    public delegate void PlayHandler(TimerBase sender);

    public delegate void PauseHandler(TimerBase sender);

    public delegate void ResumeHandler(TimerBase sender);

    public delegate void StopHandler(TimerBase sender);

    public delegate void ResetHandler(TimerBase sender);

    public delegate void TimerHandler(TimerBase sender);

    public delegate void CompleteHandler(TimerBase sender);

    public delegate void StateHandler(TimerBase sender, State state);

    public float delay;

    public float repeatRate = 1;

    public bool startAutomatically;

    /// <summary>
    /// Scales both the delay countdown and the timer's advance, so 0 freezes both.
    /// </summary>
    public float speed = 1;

	public State CurrentState
	{
		get { return currentState; }
	}

    public float CurrentTime
    {
        get { return currentTime; }
    }

    public bool Running
    {
		get { return currentState == State.Playing; }
    }

    public event StateHandler OnStateChange;
    public event PlayHandler OnPlay;
    public event PauseHandler OnPause;
    public event ResumeHandler OnResume;
    public event StopHandler OnStop;
    public event ResetHandler OnReset;
    public event TimerHandler OnTimer;
    public event CompleteHandler OnComplete;

    /// <summary>
    /// Snapshot taken on pause and restored on resume.
    /// </summary>
    protected float pauseTime;

    protected float currentTime;

    private float currentDelayTime;

    private float currentRepeatTime;

    private bool startedFlag;

    protected bool StartedFlag
    {
        get { return startedFlag; }
    }

	protected State currentState = State.Stopped;

    /// <summary>
    /// Multiplier on the time's advance, so -1 would count down; the repeat accumulator does not
    /// use it.
    /// </summary>
    protected int direction = 1;

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
        if (startAutomatically)
            StartTimer();
    }

    protected virtual void Update()
    {
        if (!Running)
            return;

        // This counter keeps growing after the start, but it is only read until startedFlag is
        // set.
        currentDelayTime += Time.deltaTime * speed;

        if (!startedFlag)
        {
            if (delay > 0)
            {
                if (currentDelayTime >= delay)
                    startedFlag = true;
                else
                    return;
            }
            else
            {
                startedFlag = true;
            }
        }

        // The frame that ends the delay also advances the time.
        if (Running && startedFlag)
        {
            currentTime += direction * Time.deltaTime * speed;
            currentRepeatTime += Time.deltaTime * speed;

            if (currentRepeatTime >= repeatRate)
            {
                // Overshoot is dropped: with repeatRate 1 and frames of 0.4, the tick fires at 1.2
                // and the count restarts from 0, so ticks drift later than exact multiples.
                currentRepeatTime = 0;

                DoTimer();
            }
        }
    }

    protected virtual void DoTimer()
    {
        if (OnTimer != null)
            OnTimer(this);
    }

    public virtual void StartTimer()
    {
		if (currentState == State.Playing)
        {
            Debug.LogWarning("The timer is already playing");
            return;
        }

		// Starting from Paused also lands here, clearing the accumulators so that the delay runs
		// again.
		currentState = State.Playing;

        currentDelayTime = 0;
        currentRepeatTime = 0;
        startedFlag = false;

        if (OnPlay != null)
            OnPlay(this);
        if (OnStateChange != null)
            OnStateChange(this, currentState);
    }

    /// <summary>
    /// The new rate is stored even if the timer is already playing and the start is refused.
    /// </summary>
    public void StartTimer(float repeatRate)
    {
        this.repeatRate = repeatRate;

        StartTimer();
    }

    public void StartTimer(float speed, float repeatRate)
    {
        this.speed = speed;
        this.repeatRate = repeatRate;

        StartTimer();
    }

    public virtual void PauseTimer()
    {
		if (currentState != State.Playing)
        {
            Debug.LogWarning("The timer is not playing");
            return;
        }

		currentState = State.Paused;

        pauseTime = currentTime;

        if (OnPause != null)
            OnPause(this);
        if (OnStateChange != null)
            OnStateChange(this, currentState);
    }

    public virtual void ResumeTimer()
    {
		if (currentState != State.Paused)
        {
            Debug.LogWarning("The timer is not paused");
            return;
        }

		currentState = State.Playing;

        currentTime = pauseTime;

        if (OnResume != null)
            OnResume(this);
        if (OnStateChange != null)
            OnStateChange(this, currentState);
    }

    /// <summary>
    /// Same checks and resulting state as StopTimer, but raises OnReset; neither method clears
    /// currentTime.
    /// </summary>
    public virtual void ResetTimer()
    {
		if (currentState != State.Playing)
        {
            Debug.LogWarning("The timer is not playing");
            return;
        }

		currentState = State.Stopped;

        if (OnReset != null)
            OnReset(this);
        if (OnStateChange != null)
            OnStateChange(this, currentState);
    }

    public virtual void StopTimer()
    {
		if (currentState != State.Playing)
        {
            Debug.LogWarning("The timer is not playing");
            return;
        }

		currentState = State.Stopped;

        if (OnStop != null)
            OnStop(this);
        if (OnStateChange != null)
            OnStateChange(this, currentState);
    }

    /// <summary>
    /// Fires OnComplete and then resets, and the reset only succeeds while the timer is playing.
    /// </summary>
    protected void CompleteTimer()
    {
        if (OnComplete != null)
            OnComplete(this);

        ResetTimer();
    }

    public enum State
    {
		Playing,
		Paused,
		Stopped
    }
}
