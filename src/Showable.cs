/*
 * Shows or hides a UI object and every widget under it, with its collider enabled only while
 * shown. Show either sets alpha at once or fades it in.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;
using System.Linq;

public class Showable : MonoBehaviour {
	public bool IsVisible {
		get {
			// Visibility comes from the alpha of the first child widget found, inactive ones
			// included, and this throws when there is no widget.
			return GetComponentsInChildren<UIWidget>(true)[0].alpha > 0f;
		}
	}
	
	public void Show(bool fast = false) {
        collider.enabled = true;
        gameObject.SetActive(true);

        if (fast) {
            GetComponentsInChildren<UIWidget>(true).ToList().ForEach(w => w.alpha = 1f);
        } else {
            // A one-second tween per widget; a Hide during the tween stops it.
            GetComponentsInChildren<UIWidget>(true).ToList().ForEach(w => HOTween.To(w, 1f, new TweenParms()
                                                                                                 .Prop("alpha", 1))
                                                                                                 );
        }
    }
	
	public void Hide() {
        collider.enabled = false;

        // Running tweens are killed first, so a fade-in cannot raise alpha again after hiding.
        GetComponentsInChildren<UIWidget>(true).ToList().ForEach(w => { HOTween.Kill(w); w.alpha = 0f; });

        gameObject.SetActive(false);
	}
}
