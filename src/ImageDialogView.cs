/*
 * Shows a quoted, localized caption over a picture, with optional Back and Play buttons that raise
 * OnHomeClicked and OnPlayClicked. Escape counts as Back while the dialog is visible. Every Show
 * hides the social share buttons. The *Enabled setters fade buttons in, while Show makes them
 * appear at once.
 */
using UnityEngine;
using System;

public class ImageDialogView : UIAnimatedWindow {
	[SerializeField]
	private UILabel label;
	[SerializeField]
	private UISprite labelBg;
	[SerializeField]
	private UITexture texture;
	[SerializeField]
	private SocialButton twitterButton;
	[SerializeField]
	private SocialButton facebookButton;
	[SerializeField]
	private Showable backButton;
	[SerializeField]
	private Showable playButton;
	
	public bool SocialButtonsEnabled { 
		set {
			if (value) {
				twitterButton.Show(false);
				facebookButton.Show(false);
			} else {
				twitterButton.Hide();
				facebookButton.Hide();
			}
		}
	}

    public bool BackButtonEnabled {
        set {
            if (value) {
                backButton.Show(false);
            } else {
                backButton.Hide();
            }
        }
    }

    public bool PlayButtonEnabled {
        set {
            if (value) {
                playButton.Show(false);
            } else {
                playButton.Hide();
            }
        }
    }

    protected override void Awake () {
        base.Awake();

        // onClick is assigned, not added to, so any delegate already on the button is replaced by
        // this dialog's handler.
        UIEventListener.Get(backButton.gameObject).onClick = BackClicked;
        UIEventListener.Get(playButton.gameObject).onClick = PlayClicked;
	}

	private void Update() {
        // Escape acts as Back only while the dialog is shown, though this object may keep updating.
        if (IsVisible && Input.GetKeyUp(KeyCode.Escape))
            BackClicked(null);
	}
	
	public void Show(string id, Texture2D tex, bool showBack = false, bool showPlay = false) {
        label.text = "\"" + LocaleManager.GetText(id) + "\"";
        // The background grows with the label, so a label 40 high gets a background 76 high.
        labelBg.height = label.height + 36;
		texture.mainTexture = tex;
		Show();
        SocialButtonsEnabled = false;

        if (showBack)
            backButton.Show(true);
        else
            backButton.Hide();

        if (showPlay)
            playButton.Show(true);
        else
            playButton.Hide();
    }

    public event Action OnHomeClicked;
    public event Action OnPlayClicked;

    /// <summary>
    /// The GameObject argument is not used, which lets Update pass null.
    /// </summary>
    private void BackClicked(GameObject go) {
        if (OnHomeClicked != null)
            OnHomeClicked();
    }
    
    private void PlayClicked(GameObject go) {
        if (OnPlayClicked != null)
            OnPlayClicked();
    }
}
