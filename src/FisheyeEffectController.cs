/*
 * Drives a Fisheye effect: IsEnabled switches the component on or off, and DoApply tweens
 * strengthX and strengthY together to the same value over animTime.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;

public class FisheyeEffectController : ImageEffectController {
	[SerializeField]
	private Fisheye fisheye;
	
	public override bool IsEnabled {
		get {
			return fisheye.enabled;
		}
		set {
			fisheye.enabled = value;
		}
	}
	
	protected override void DoApply(float value) {
		HOTween.To(fisheye, animTime, new TweenParms().Prop("strengthX", value).Prop("strengthY", value));
	}
}
