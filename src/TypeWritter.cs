using UnityEngine;

/// <summary>
/// a timer based type writter!
/// </summary>
[RequireComponent(typeof(Timer))]
public class TypeWritter : MonoBehaviour {

    // handlers
    public delegate void UpdateTextHandler(TypeWritter sender, string text);
    public event UpdateTextHandler OnUpdateText;

    public delegate void CompletetHandler(TypeWritter sender);
    public event CompletetHandler OnComplete;

    // timers!!!! we love timers
    private Timer timer;

    // text
    private string currentText;
    private string currentSubString;
    private int currentChar;
    private bool running;

    /// <summary>
    /// is the timer running?
    /// </summary>
    public bool Running {
        get { return running; }
    }

    // init events
    private void Awake() {
        timer = GetComponent<Timer>();
        timer.OnTimer += timer_OnTimer;
        timer.OnComplete += timer_OnComplete;
    }


    /// <summary>
    /// Each tick appends one character; currentChar indexes currentText, so a tick after the last
    /// character would throw.
    /// </summary>
    private void timer_OnTimer(TimerBase sender) {
        
        // set the next character
        currentSubString += currentText[currentChar];
        
        // and dispatch event
        if (OnUpdateText != null)
            OnUpdateText(this, currentSubString);

        // Complete fires on the last character, at index repeatTimes - 1 (repeatTimes is the text
        // length).
        if(currentChar == timer.repeatTimes - 1)
            if (OnComplete != null)
                OnComplete(this);

        currentChar++;
    }

    private void timer_OnComplete(TimerBase sender) {
        running = false;
    }


    /// <summary>
    /// pass a text argument and we loop through every character in the string
    /// </summary>
    /// <param name="text"></param>
    public void Run(string text) {
        Run(text, timer.repeatRate);
    }
    public void Run(string text, float repeatRate) {
        // Null or empty text logs an error and leaves any running output untouched.
        if (string.IsNullOrEmpty(text)) {
            Debug.LogError("TypeWritter: Empty string");
            return;
        }

        
        currentChar = 0;
        currentText = text;
        currentSubString = string.Empty;

        // One tick is requested per character: "abc" sets 3 repeats.
        timer.repeatTimes = currentText.Length;
        timer.StartTimer(repeatRate);

        running = true;
    }
    public void Stop() {
        currentChar = 0;
        currentText = string.Empty;
        currentSubString = string.Empty;
        timer.ResetTimer();

        running = false;
    }
}
