/*
 * Runs the in-game screen. Showing it sets the current level's background with a randomly chosen
 * image effect and resets the game, and play starts only after the window has finished showing.
 * Hiding it ends the game and clears the effect. A level with full points first opens the painting
 * dialog and waits for Play or Home. Score updates drive both the ScoreBar and the strength of the
 * effect. Dialog steps are chained through one-shot event subscriptions that each handler removes.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// U.i. game.
/// </summary>
[RequireComponent(typeof(UIWindow))]
public class UIGame : MonoBehaviour
{
    public enum ImageEffectType {
        Twirl,
        Vortex,
        Bloom,
        SunShafts,
        Fisheye,
        Dark
    }

    public event System.Action OnFeedbackHidden;
    private UIWindow window;
    [SerializeField]
    private UITexture bgTexture;
    [SerializeField]
    private ImageEffectController[] imageEffects;
    [SerializeField]
    private ScoreBar scoreBar;
    [SerializeField]
    private Showable backButton;
    private ImageEffectType currentImageEffect;
    /// <summary>
    /// loading is true from Show until the window has shown or the painting dialog has been chosen.
    /// UITakTakLevel checks it to ignore level clicks in the meantime.
    /// </summary>
    private bool loading;

    public bool Loading
    {
        get
        {
            return loading;
        }
    }

    private void Awake()
    {
        window = GetComponent<UIWindow>();
    }

    private void Update()
    {
        // Escape acts only while the back button is visible. Show hides that button and
        // ShowBackButton reveals it.
        if(Input.GetKeyUp(KeyCode.Escape) && backButton.IsVisible)
        {
            OnBackButtonClicked();
        }
    }

    public void Show()
    {
        loading = true;
        backButton.Hide();

        // With full points (three stars) the level is shown first as a painting; play only starts once
        // Play is clicked in the image dialog.
        if(AppLogic.Instance.Game.CurrentLevel.EarnedPoints == AppLogic.Instance.Game.MaxPointsPerLevel)
        {
            loading = false;
            InterfaceManager.Instance.ImageDialog.OnShow += OnImageDialogShown;
            ShowCurrentPaintingData();
        }
        else
        {
            SetBackground();
            window.OnShow += window_OnShow;
            window.Show();
        }

        // The pause menu stays disabled until DoStartGame, so it cannot be used during the show
        // transition or while the painting dialog is open.
        InterfaceManager.Instance.Pause.IsEnabled = false;

        scoreBar.Reset();
    }

    private void SetBackground()
    {
        bgTexture.mainTexture = AppLogic.Instance.Game.CurrentLevel.BackgroundTexture;
        bgTexture.enabled = true;
        ChooseImageEffect();
        // Strength 1 is the full effect at zero score, and UpdateScore weakens it as points rise.
        ApplyImageEffect(1);
        // The game is reset every time a background is set. This happens before the window shows,
        // on both the normal path and the Play path.
        AppLogic.Instance.Game.ResetGame();
    }

    private void OnImageDialogShown(UIWindow sender)
    {
        InterfaceManager.Instance.ImageDialog.OnShow -= OnImageDialogShown;
        InterfaceManager.Instance.ImageDialog.SocialButtonsEnabled = true;
        InterfaceManager.Instance.ImageDialog.BackButtonEnabled = true;
        InterfaceManager.Instance.ImageDialog.PlayButtonEnabled = true;
        InterfaceManager.Instance.ImageDialog.OnHomeClicked += ImageDialog_OnHomeClicked;
        InterfaceManager.Instance.ImageDialog.OnPlayClicked += ImageDialog_OnPlayClicked;
    }

    private void ImageDialog_OnPlayClicked ()
    {
        // Both dialog handlers are removed here, so opening the dialog again later cannot fire
        // stale Home or Play handlers.
        InterfaceManager.Instance.ImageDialog.OnHomeClicked -= ImageDialog_OnHomeClicked;
        InterfaceManager.Instance.ImageDialog.OnPlayClicked -= ImageDialog_OnPlayClicked;
        SetBackground();
        InterfaceManager.Instance.ImageDialog.Hide();
        window.OnShow += window_OnShow;
        window.Show();
    }

    private void window_OnShow(UIWindow sender)
    {
        loading = false;
        window.OnShow -= window_OnShow;
        DoStartGame();
    }

    private void Dialog_OnHide(UIWindow sender)
    {
        InterfaceManager.Instance.Dialog.OnHide -= Dialog_OnHide;
        DoStartGame();
    }

    private void DoStartGame()
    {
        InterfaceManager.Instance.Pause.IsEnabled = true;
        AppLogic.Instance.Game.StartGame();
    }

    public void Hide()
    {
        window.OnHide += window_OnHide;
        window.Hide();
    }

    /// <summary>
    /// EndGame runs only after the hide transition finishes. The effect being disabled is the one
    /// chosen by the last ChooseImageEffect.
    /// </summary>
    private void window_OnHide(UIWindow sender)
    {
        AppLogic.Instance.Game.EndGame();
        window.OnHide -= window_OnHide;
        imageEffects[(int)currentImageEffect].IsEnabled = false;
        bgTexture.enabled = false;
        bgTexture.mainTexture = null;
    }

    public void ChooseImageEffect()
    {
        // Set the current image effect
        do
        {
            // Random.Range with integers excludes its maximum, so any index of imageEffects can be
            // drawn. The loop redraws until it hits an effect flagged AvailableOnMobile, so at
            // least one such entry must exist for it to finish.
            currentImageEffect = (ImageEffectType)Random.Range(0, imageEffects.Length);
        }
        while(!imageEffects[(int)currentImageEffect].AvailableOnMobile);

        imageEffects[(int)currentImageEffect].IsEnabled = true;
    }

    public void ApplyImageEffect(float value)
    {
        imageEffects[(int)currentImageEffect].Apply(value);
    }

    public void UpdateScore(float amount, int[] starScores)
    {
        scoreBar.UpdateScore(amount, starScores);
        // InverseLerp from the top threshold to 0 maps the score to effect strength. For example,
        // with a top threshold of 300, a score of 0 gives 1, a score of 150 gives 0.5, and 300 or
        // more gives 0.
        ApplyImageEffect(Mathf.InverseLerp(starScores[2], 0, amount));
    }

    public void ShowFeedback()
    {
        InterfaceManager.Instance.Feedback.OnHide += FeedbackHidden;
        InterfaceManager.Instance.Feedback.Show(AppLogic.Instance.Game.EarnedStars);
    }

    private void FeedbackHidden(UIWindow sender)
    {
        InterfaceManager.Instance.Feedback.OnHide -= FeedbackHidden;
        if(OnFeedbackHidden != null)
        {
            OnFeedbackHidden();
        }
    }

    public void ShowBackButton()
    {
        backButton.Show(false);
    }

    private void OnBackButtonClicked()
    {
        InterfaceManager.Instance.GoBackToLevelSelector();
    }

    public void ShowPaintingInfo()
    {
        // Replay path: the painting dialog opens, all of the level's sequences are replayed, and
        // only then are the back and social buttons enabled.
        InterfaceManager.Instance.ImageDialog.OnShow += PaintingDialog_OnShow;
        ShowCurrentPaintingData();
    }

    private void PaintingDialog_OnShow(UIWindow sender)
    {
        InterfaceManager.Instance.ImageDialog.OnShow -= PaintingDialog_OnShow;
        AppLogic.Instance.Game.CurrentLevel.PlayAllSequences(OnSequenceReplayed);
    }

    private void OnSequenceReplayed()
    {
        InterfaceManager.Instance.ImageDialog.SocialButtonsEnabled = true;
        InterfaceManager.Instance.ImageDialog.BackButtonEnabled = true;
        InterfaceManager.Instance.ImageDialog.OnHomeClicked += ImageDialog_OnHomeClicked;
    }

    private void ImageDialog_OnHomeClicked()
    {
        InterfaceManager.Instance.ImageDialog.OnHomeClicked -= ImageDialog_OnHomeClicked;
        InterfaceManager.Instance.ImageDialog.OnPlayClicked -= ImageDialog_OnPlayClicked;
        InterfaceManager.Instance.ImageDialog.Hide();
        InterfaceManager.Instance.GoBackToLevelSelector();
    }

    private void ShowCurrentPaintingData()
    {
        // The text key is "images_{stage}_{level}", the same key AppLogic.ShareFacebook uses for
        // its share content.
        InterfaceManager.Instance.ImageDialog.Show(string.Format("images_{0}_{1}",
            AppLogic.Instance.Game.CurrentStage.Index, AppLogic.Instance.Game.CurrentLevel.Index),
            AppLogic.Instance.Game.CurrentLevel.BackgroundTexture, false, false);
    }
}
