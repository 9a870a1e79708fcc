using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// nice clock utilities for games .. something like 24 hour clock incrementing ingame time, analogue clock etc. also has a queue of stuff called clockactions, auxilary stuff that you want called at a certain time and then removed.
/// </summary>
[RequireComponent(typeof(Timer))]
public class Clock : MonoBehaviour {

    public delegate void ClockActionAddHandler(Clock sender, ClockAction action);
    public delegate void ClockActionCallHandler(Clock sender, ClockAction action);
    public delegate void ClockActionRemoveHandler(Clock sender, ClockAction action);

    public event ClockActionAddHandler OnActionAdded;
    public event ClockActionCallHandler OnActionCalled;
    public event ClockActionRemoveHandler OnActionRemoved;

    public bool startAutomatically;

    private Timer timer;

    [SerializeField]
    private float speed = 1;

    public float Speed
    {
        get { return speed; }
        set
        {
            speed = value;
            // timer is assigned in Awake, so setting Speed before Awake throws.
            timer.speed = speed;
        }
    }

    [SerializeField]
    private int hour = 12;

    [SerializeField]
    private int minute = 0;

    [SerializeField]
    private int second = 0;

    private float hourRotation;
    private float minuteRotation;
    private float secondRotation;


    private bool isEnabled = true;

    private List<ClockAction> actions = new List<ClockAction>();

    /// <summary>
    /// time in seconds
    /// </summary>
    /// <returns>time in seconds</returns>
    public int TimeInSeconds {
        // 13:05:30 gives 13*3600 + 5*60 + 30 = 47130.
        get { return hour * 60 *60 + minute * 60 + second; }
    }

    /// <summary>
    /// hour of 24 hour clock (initial 12)
    /// </summary>
    /// <returns>hour of 24 hour clock (initial 12)</returns>
    public int Hour {
        get { return hour; }
    }

    /// <summary>
    /// minute of 24 hour clock (initial 0)
    /// </summary>
    /// <returns>minute of 24 hour clock (initial 0)</returns>
    public int Minute {
        get { return minute; }
    }

    /// <summary>
    /// second of 24 hour clock (initial 0)
    /// </summary>
    /// <returns>second of 24 hour clock (initial 0)</returns>
    public int Second {
        get { return second; }
    }

    /// <summary>
    /// rotation of the fictive clock hands!
    /// </summary>
    /// <returns>rotation of the fictive clock hands!</returns>
    public float HourRotation {
        get { return hourRotation; }
    }

    /// <summary>
    /// rotation of the fictive clock hands!
    /// </summary>
    /// <returns>rotation of the fictive clock hands!</returns>
    public float MinuteRotation {
        get { return minuteRotation; }
    }

    /// <summary>
    /// rotation of the fictive clock hands!
    /// </summary>
    /// <returns>rotation of the fictive clock hands!</returns>
    public float SecondRotation {
        get { return secondRotation; }
    }


    public bool IsEnabled
    {
        get { return isEnabled;}
    }


    public int ActionCount {
        get {
            return actions.Count;
        }
    }

    private void Awake() {
        timer = GetComponent<Timer>();
        timer.OnTimer += OnTimer;
    }

    private void Start()
    {
        if(startAutomatically)
            StartClock();
    }

    public void Enable()
    {
        isEnabled = true;
        timer.StartTimer();
    }

    public void Disable()
    {
        isEnabled = false;
        if(timer.Running)
            timer.StopTimer();
    }

    /// <summary>
    /// start the clock up at 12:00:00
    /// </summary>
    public void StartClock() {
        // OnTimer returns early while the timer's CurrentTime is below 1, so this call only
        // advances the clock when the timer has already counted past 1.
        OnTimer();
        if (timer.Running)
            timer.ResetTimer();
        timer.speed = speed;
        timer.StartTimer();
    }

    /// <summary>
    /// start the clock up at given hour, minutes and seconds
    /// </summary>
    /// <param name="hour"></param>
    /// <param name="minutes"></param>
    /// <param name="seconds"></param>
    public void StartClock(int hour, int minutes, int seconds) {
        // Values are not range-checked; hour 25 stays 25 until a rollover resets it to 0.
        this.hour = hour;
        this.minute = minutes;
        this.second = seconds;
        OnTimer();
        if (timer.Running)
            timer.ResetTimer();
        timer.speed = speed;
        timer.StartTimer();
    }

    public void PauseClock() {
        timer.PauseTimer();
    }

    public void ResumeClock() {
        timer.ResumeTimer();
    }

    private void OnTimer(TimerBase sender = null) {

        // Ticks are ignored until the timer reaches 1, so the first second is not counted twice.
        if (timer.CurrentTime < 1)
            return;

        // The hour is advanced before minute and second are updated, because it tests the old
        // values: 12:59:59 becomes 13:00:00.
        if (second + 1 >= 60 && minute + 1 >= 60) {
            hour = hour + 1 < 24 ? hour + 1 : 0;
        }

        if (second + 1 >= 60) {
            minute = minute + 1 < 60 ? minute + 1 : 0;
        }
        second = second + 1 < 60 ? second + 1 : 0;
        // This value is fractional hours: at 3:30 it is 3.5, giving hourRotation 105 degrees; at
        // 13:00 it is 390, a full turn past 30.
        float fractionalHour = hour + minute / 60f;

        // Six degrees for each second or minute: 60 * 6 = 360 for a full turn.
        secondRotation = (second * 6); ;
        minuteRotation = (minute * 6); ;

        hourRotation = fractionalHour * 30;
        CheckActions();
    }

    private void CheckActions() {

        for (int i = 0; i < ActionCount; i++) {
            ClockAction action = actions[i];

            // Check compares hour and minute exactly and the second as at least, so an action
            // whose second was passed still fires later in that same minute.
            if (action.Check()) {
                action.Call();
                
                if (OnActionCalled != null)
                    OnActionCalled(this, action);
                
                // Removing shifts the later actions down, so the i-- below revisits the same
                // index.
                actions.Remove(action);
                
                if (OnActionRemoved != null)
                    OnActionRemoved(this, action);
                
                i--;

            }
        }

    }

    public void AddAction(ClockAction action) {
        // The clock is attached before adding, because Check reads clock and would throw on null.
        action.Clock = this;
        actions.Add(action);
        if (OnActionAdded != null)
            OnActionAdded(this, action);
    }

    public ClockAction GetActionByName(string name) {

        for (int i = 0; i < ActionCount; i++) {

            ClockAction item = actions[i];
            // On duplicate names the first match wins.
            if (item.Name == name) return item;
        }

        return null;
    }

    public List<ClockAction> GetActionsByTime(int hour, int minute) {

        List<ClockAction> result = new List<ClockAction>();

        for (int i = 0; i < ActionCount; i++) {

            ClockAction item = actions[i];
            if (item.Hour == hour && item.Minute == minute)
                result.Add(item);

        }

        return result;

    }

    public bool RemoveActionByName(string name) {
        for (int i = 0; i < ActionCount; i++) {

            ClockAction item = actions[i];
            if (item.Name == name) {
                // Only the first action with that name is removed.
                actions.Remove(item);
                
                if (OnActionRemoved != null)
                    OnActionRemoved(this, item);
                
                return true;

            }
        }

        return false;
    }

    public int RemoveActionByTime(int hour, int minute) {
        int actionRemovedCount = 0;
        for (int i = 0; i < ActionCount; i++) {

            ClockAction item = actions[i];
            if (item.Hour == hour && item.Minute == minute) {
                actions.Remove(item);
                if (OnActionRemoved != null)
                    OnActionRemoved(this, item);
                i--;
                actionRemovedCount++;
            }
        }
        return actionRemovedCount;
    }
}

/// <summary>
/// a utility class that has the purpose of wanting to do things at a certain date.
/// </summary>
public class ClockAction {

    public delegate void CallHandler(ClockAction sender);

    public event CallHandler OnCalled;

    private Clock clock;

    private string name;
    private int hour;
    private int minute;
    private int second;

    /// <summary>
    /// checks if the clock reflects the same time. 
    /// </summary>
    /// <returns></returns>
    public bool Check() {

        // Matching needs hour and minute to be equal, so an action added after its minute has
        // passed waits until the next day.
        if (hour == clock.Hour)
            if (minute == clock.Minute)
                if (clock.Second >= second) {

                    return true;
                }

        return false;
    }

    /// <summary>
    /// disptached when it's called
    /// </summary>
    public void Call() {

        if (OnCalled != null)
            OnCalled(this);

    }

    public Clock Clock {
        set { clock = value; }
    }


    public ClockAction(string name, int hour, int minute, int second) {
        this.name = name;
        this.hour = hour;
        this.minute = minute;
        this.second = second;
    }


    public string Name {
        get { return name; }
    }

    public int Hour {
        get { return hour; }
    }

    public int Minute {
        get { return minute; }
    }

    public int Second {
        get { return second; }
    }
}
