/*
 * Drives a Bloom image effect: IsEnabled switches the component on or off, and DoApply tweens its
 * bloomIntensity to the given value over animTime seconds.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;

public class BloomEffectController : ImageEffectController {
	[SerializeField]
	private Bloom bloom;
	
	public override bool IsEnabled {
		get {
			return bloom.enabled;
		}
		set {
			bloom.enabled = value;
		}
	}
	
	protected override void DoApply (float value) {
		HOTween.To(bloom, animTime, new TweenParms().Prop("bloomIntensity", value));
	}
}
