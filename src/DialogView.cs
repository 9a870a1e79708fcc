/*
 * Shows a dialog holding either localized text or one of several help images, and can keep itself
 * open by hiding the close button and ignoring Hide.
 */
using UnityEngine;
using Holoville.HOTween;

public class DialogView : UIAnimatedWindow {
	
	public bool CloseEnabled {
		set {
			closeEnabled = value;
			if (value)
				HOTween.To(closeButton, 1f, new TweenParms().Prop("alpha", 1));
		}
	}

	[SerializeField]
	private UILabel label;
	[SerializeField]
	private UISprite closeButton;
	[SerializeField]
	private GameObject[] helpImages;
	private bool closeEnabled = true;
	
	/// <summary>
	/// Activates only the image at this index, so -1 or any out-of-range value deactivates every
	/// image.
	/// </summary>
	private int SelectedImage {
		set {
			for (var i = 0; i < helpImages.Length; ++i) {
				helpImages[i].SetActive(i == value);
			}
		}
	}

	public void Show(string id, bool closeEnabled = true) {
		this.closeEnabled = closeEnabled;
		closeButton.alpha = closeEnabled ? 1 : 0;
		SelectedImage = -1;
		label.gameObject.SetActive(true);
		label.text = LocaleManager.GetText(id);
		
		Show();
	}
	
	public void ShowImage(int imgId, bool closeEnabled = true) {
		this.closeEnabled = closeEnabled;
		closeButton.alpha = closeEnabled ? 1 : 0;
		SelectedImage = imgId;
		label.gameObject.SetActive(false);
		
		Show();
	}

	/// <summary>
	/// Hide does nothing while closing is disabled; setting CloseEnabled to true fades the button
	/// back in and allows closing again.
	/// </summary>
	public override void Hide() {
		if (closeEnabled)
			base.Hide();
	}
}
