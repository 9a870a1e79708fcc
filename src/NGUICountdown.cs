/*
 * Shows a Countdown's remaining time in the UILabel on the same object, and rewrites it on every
 * timer tick.
 */
using UnityEngine;


/// <summary>
/// just a countdown
/// </summary>
[RequireComponent(typeof(UILabel))]
public class NGUICountdown : MonoBehaviour
{
	[SerializeField]
	private Countdown countdown;

	private UILabel label;

	public int decimalPlaces;

	private void Awake()
	{
		label = GetComponent<UILabel>();
		countdown.OnTimer += countdown_OnTimer;
	}

	private void OnDestroy()
	{
		countdown.OnTimer -= countdown_OnTimer;
	}

	private void countdown_OnTimer(TimerBase sender)
	{
		// With decimalPlaces 2 the format is "F2", so 7.5 shows as 7.50.
		label.text = countdown.CurrentTime.ToString("F" + decimalPlaces);
    }
}
