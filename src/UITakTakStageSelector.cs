/*
 * The stage selection screen. It collects its UITakTakStage children and refreshes their lock
 * state every time it is enabled. When showInfo is set, it shows the help dialog after the window
 * appears and blocks stage clicks until that dialog hides. Escape closes the dialog or returns to
 * the intro.
 */
using UnityEngine;
using System.Linq;

/// <summary>
/// U.i. tak tak stage selector.
/// </summary>
public class UITakTakStageSelector : UIStageSelector<UITakTakStage, TakTakStage, TakTakLevel>
{
    protected override void Awake()
    {
        base.Awake();
        // Passing true includes inactive stage objects, so hidden stages are still refreshed.
        stages = GetComponentsInChildren<UITakTakStage>(true).ToList();
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (InterfaceManager.Instance.Dialog.IsVisible)
            {
                InterfaceManager.Instance.Dialog.OnHide += Dialog_OnHide;
                InterfaceManager.Instance.Dialog.Hide();
            }
            else
            {
                InterfaceManager.Instance.GoBackToHome();
            }
        }
    }

    void OnEnable()
    {
        // stages is filled in Awake, which on the same object runs before OnEnable.
        foreach(var stage in stages)
        {
            stage.UpdateData();
        }
    }

    public void Show(bool showInfo = true)
    {
        if (showInfo)
        {
            window.OnShow += window_OnShow;
        }
        window.Show();
    }

    private void window_OnShow(UIWindow sender)
    {
        window.OnShow -= window_OnShow;
        // Stage colliders stay off until Dialog_OnHide, so no stage can be chosen while the help
        // is on screen.
        stages.ForEach(s => { s.collider.enabled = false; });
        InterfaceManager.Instance.Dialog.OnHide += Dialog_OnHide;
        InterfaceManager.Instance.Dialog.Show("ui_help", true);
    }

    private void Dialog_OnHide(UIWindow sender)
    {
        InterfaceManager.Instance.Dialog.OnHide -= Dialog_OnHide;
        stages.ForEach(s => { s.collider.enabled = true; });
    }

    public void Hide()
    {
        window.Hide();
    }
}
