/*
 * Drives a vortex effect: IsEnabled switches the component on or off, and DoApply tweens its angle
 * to the given value over animTime.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;

public class VortexEffectController : ImageEffectController {
	[SerializeField]
	private VortexEffect vortex;
	
	public override bool IsEnabled {
		get {
			return vortex.enabled;
		}
		set {
			vortex.enabled = value;
		}
	}
	
	protected override void DoApply (float value) {
		HOTween.To(vortex, animTime, new TweenParms().Prop("angle", value));
	}
}
