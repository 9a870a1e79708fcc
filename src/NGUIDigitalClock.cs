/*
 * Shows a Clock component's hour, minute and second as zero-padded text on up to three NGUI labels
 * each frame, skipping any label that is left unassigned.
 */
using UnityEngine;

public class NGUIDigitalClock : MonoBehaviour
{
    public UILabel hourLabel;
    public UILabel minuteLabel;
    public UILabel secondLabel;

    public Clock clock;

    /// <summary>
    /// Uses a Clock on the same GameObject if none was set in the inspector.
    /// </summary>
    protected virtual void Awake()
    {
        if (!clock)
            clock = GetComponent<Clock>();
    }

    protected virtual void Start()
    {
        if (!clock)
            Debug.LogError("You need a Clock component");
    }

    protected virtual void Update()
    {
        // Values below 10 get a leading zero, so 7 becomes "07".
        string hourText = clock.Hour < 10 ? "0" + clock.Hour : clock.Hour.ToString();
        string minuteText = clock.Minute < 10 ? "0" + clock.Minute : clock.Minute.ToString();
        string secondText = clock.Second < 10 ? "0" + clock.Second : clock.Second.ToString();

        if (hourLabel)
            hourLabel.text = hourText;
        if (minuteLabel)
            minuteLabel.text = minuteText;
        if (secondLabel)
            secondLabel.text = secondText;
    }
}
