/*
 * Darkens the screen with a UITexture overlay instead of a camera effect: IsEnabled only records a
 * flag and resets the overlay colour, and DoApply tweens that colour.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;

public class DarkEffectController : ImageEffectController {
	[SerializeField]
	private UITexture tex;
	private bool isEnabled;
	
	public override bool IsEnabled {
		get {
			return isEnabled;
		}
		set {
			// The overlay starts black when enabled and white when not.
			isEnabled = value;
			tex.color = value ? Color.black : Color.white;
		}
	}
	
	protected override void DoApply (float value) {
		// The value becomes an opaque grey, so 0 tweens toward black and 1 toward white.
		HOTween.To(tex, animTime, new TweenParms().Prop("color", new PlugColor(new Color(value, value, value, 1f))));
	}
}
