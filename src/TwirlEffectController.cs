/*
 * Drives a twirl effect: IsEnabled switches the component on or off, and DoApply tweens its angle
 * to the given value over animTime.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;

public class TwirlEffectController : ImageEffectController {
	[SerializeField]
	private TwirlEffect twirl;
	
	public override bool IsEnabled {
		get {
			return twirl.enabled;
		}
		set {
			twirl.enabled = value;
		}
	}
	
	protected override void DoApply (float value) {
		HOTween.To(twirl, animTime, new TweenParms().Prop("angle", value));
	}
}
