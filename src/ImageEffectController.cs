/*
 * Base for screen effects driven by a 0–1 distortion amount. Apply maps that amount between
 * normalValue and distortedValue, and subclasses tween the result in DoApply.
 */
using UnityEngine;

public class ImageEffectController : MonoBehaviour {
	[SerializeField]
	protected float normalValue;
	[SerializeField]
	protected float distortedValue;
	[SerializeField]
	protected float animTime = .5f;
	[SerializeField]
	private bool runsInAndroid = true;
	[SerializeField]
	private bool runsInIOS = true;
	
	/// <summary>
	/// Only Android and iOS check their flags, and every other platform reports true.
	/// </summary>
	public bool AvailableOnMobile {
		get {
			if (Application.platform == RuntimePlatform.Android)
				return runsInAndroid;
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
				return runsInIOS;
			return true;
		}
	}
	
	public virtual bool IsEnabled {
		get {
			return true;
		}
		set {
		}
	}
	
	public void Apply(float value) {
		// With normal 0, distorted 2 and value 0.25, DoApply gets 0.5; Mathf.Lerp clamps value to
		// 0–1.
		DoApply(Mathf.Lerp(normalValue, distortedValue, value));
	}
	
	protected virtual void DoApply(float value) {
	}
}
