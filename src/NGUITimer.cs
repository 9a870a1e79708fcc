/*
 * Writes a serialized Timer's current time to this GameObject's UILabel on every tick, subscribing
 * in Awake and unsubscribing in OnDestroy.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class NGUITimer : MonoBehaviour
{
    [SerializeField]
    private Timer timer;

    private UILabel label;

    public int decimalPlaces;

    private void Awake()
    {
        label = GetComponent<UILabel>();

        timer.OnTimer += timer_OnTimer;
    }

    private void OnDestroy()
    {
        timer.OnTimer -= timer_OnTimer;
    }

    private void timer_OnTimer(TimerBase sender)
    {
        // With decimalPlaces 2, a time of 3.14159 shows as "3.14".
        label.text = timer.CurrentTime.ToString("F" + decimalPlaces);
    }
}
