/*
 * The level selection screen for the current stage. It sets the stage's instrument icon, its total
 * of earned stars and its localized name, then shows the window and loads the level buttons. When
 * showInfo is set, the stage image dialog opens after the window appears, and level clicks stay
 * disabled until that dialog hides. Escape closes the dialog or returns to the stage selector.
 */
using UnityEngine;

public class UITakTakLevelSelector : UILevelSelector<UITakTakLevel>
{
    [SerializeField]
    private string[] stageInstruments;
    [SerializeField]
    private UISprite instrumentSprite;
    [SerializeField]
    private UILabel starCountLabel;
    [SerializeField]
    private UILabel stageNameLabel;

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (InterfaceManager.Instance.Dialog.IsVisible)
            {
                // Closing the dialog with Escape also goes through Dialog_OnHide, which turns the
                // level colliders back on.
                InterfaceManager.Instance.Dialog.OnHide += Dialog_OnHide;
                InterfaceManager.Instance.Dialog.Hide();
            }
            else
            {
                InterfaceManager.Instance.GoBackToStageSelector();
            }
        }
    }

    public void Show(bool showInfo = true)
    {
        // stageInstruments is indexed by stage index, so it needs an entry for every stage.
        instrumentSprite.spriteName = stageInstruments[AppLogic.Instance.Game.CurrentStage.Index];
        instrumentSprite.MakePixelPerfect();

        starCountLabel.text = AppLogic.Instance.Game.CurrentStage.EarnedPointCount.ToString();
        // The locale key is "ui_stage" followed by the index, for example "ui_stage0".
        stageNameLabel.text = LocaleManager.GetText("ui_stage" + AppLogic.Instance.Game.CurrentStage.Index);

        if (showInfo)
        {
            window.OnShow += window_OnShow;
        }
        window.Show();

        // Load the levels
        Load();
    }

    private void window_OnShow(UIWindow sender)
    {
        window.OnShow -= window_OnShow;

        // Level colliders are disabled while the dialog is open, so clicks cannot reach the
        // buttons behind it.
        levels.ForEach(l => { l.collider.enabled = false; });

        InterfaceManager.Instance.Dialog.OnHide += Dialog_OnHide;
        InterfaceManager.Instance.Dialog.ShowImage(AppLogic.Instance.Game.CurrentStage.Index, true);
    }

    private void Dialog_OnHide(UIWindow sender)
    {
        InterfaceManager.Instance.Dialog.OnHide -= Dialog_OnHide;
        levels.ForEach(l => { l.collider.enabled = true; });
    }

    public void Hide()
    {
        window.Hide();
    }
}
