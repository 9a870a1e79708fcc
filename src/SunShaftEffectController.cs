/*
 * Drives a SunShafts effect: IsEnabled switches the component on or off, and DoApply tweens
 * sunShaftIntensity to the given value over animTime.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;

public class SunShaftEffectController : ImageEffectController {
	[SerializeField]
	private SunShafts sunShafts;
	
	public override bool IsEnabled {
		get {
			return sunShafts.enabled;
		}
		set {
			sunShafts.enabled = value;
		}
	}
	
	protected override void DoApply (float value) {
		HOTween.To(sunShafts, animTime, new TweenParms().Prop("sunShaftIntensity", value));
	}
}
