/*
 * Wraps a ColorCorrectionCurves component for the shared effect interface: IsEnabled switches the
 * component on or off, and DoApply tweens its saturation toward the value over animTime.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;

public class ColorCorrectionEffectController : ImageEffectController {
	[SerializeField]
	private ColorCorrectionCurves colorCorrection;
	
	public override bool IsEnabled {
		get {
			return colorCorrection.enabled;
		}
		set {
			colorCorrection.enabled = value;
		}
	}
	
	protected override void DoApply (float value) {
		HOTween.To(colorCorrection, animTime, new TweenParms().Prop("saturation", value));
	}
}
