/*
 * Turns the hand objects of an on-screen analogue clock to match a Clock's hand angles. Awake
 * falls back to a Clock on the same object, Start reports when none is found, and Update copies
 * each angle into the hand's z rotation every frame.
 */
using UnityEngine;

/// <summary>
/// just a basic clock that sits in the UI.
/// </summary>
public class NGUIAnalogueClock : MonoBehaviour
{


	public GameObject hourHand;

	public GameObject minuteHand;

	public GameObject secondHand;

	public Clock clock;
	
	protected virtual void Awake()
	{
		if(!clock)
			clock = GetComponent<Clock>();
	}
	
	protected virtual void Start()
	{
		if(!clock)
			Debug.LogError("You need a Clock component");
	}
	
	/// <summary>
	/// Angles are negated so the hands turn clockwise, and x and y are kept. At 15:30 the hour
	/// angle is 15.5 * 30 = 465, which points the same way as 105.
	/// </summary>
	protected virtual void Update()
	{

		// update all the hands
		if(hourHand)
			hourHand.transform.localRotation = Quaternion.Euler(hourHand.transform.localRotation.eulerAngles.x, hourHand.transform.localRotation.eulerAngles.y, -clock.HourRotation);
		if(minuteHand)
			minuteHand.transform.localRotation = Quaternion.Euler(minuteHand.transform.localRotation.eulerAngles.x, minuteHand.transform.localRotation.eulerAngles.y, -clock.MinuteRotation);
		if(secondHand)
			secondHand.transform.localRotation = Quaternion.Euler(secondHand.transform.localRotation.eulerAngles.x, secondHand.transform.localRotation.eulerAngles.y, -clock.SecondRotation);
	}
}
