/*
 * Shows a feedback picture chosen by star count, then hides itself four seconds after the window
 * reports it has shown.
 */
using UnityEngine;

public class FeedbackDialogView : UIAnimatedWindow {
	[SerializeField]
	private UISprite sprite;
	
	public void Show(int starCount) {
		OnShow += FeedbackDialogView_OnShow;
		Show();
		sprite.spriteName = "Feedback/feedback_" + starCount.ToString();
		sprite.MakePixelPerfect();
	}

	private void FeedbackDialogView_OnShow(UIWindow sender) {
		// The handler removes itself, so each Show schedules only one delayed Hide.
		OnShow -= FeedbackDialogView_OnShow;
		AppLogic.Instance.Delay(4f, this.Hide);
	}
}
