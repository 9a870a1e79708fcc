/*
 * A stage button bound, by its inspector index, to one stage of the game data once that data has
 * loaded. Locked stages show a lock overlay and dimmed widgets. Clicking an unlocked stage makes
 * it current and opens the level selector, with the info dialog shown only while the stage has no
 * earned points.
 */
using UnityEngine;

/// <summary>
/// U.i. tak tak stage.
/// </summary>
public class UITakTakStage : UIStage<TakTakStage, TakTakLevel>
{
    [SerializeField]
    private int index;
    [SerializeField]
    private GameObject goLock;
    [SerializeField]
    private Animation lockAnim;

    protected override void Awake()
    {
        base.Awake();

        // Data loaded?
        if(AppLogic.Instance.Game.Loaded)
        {
            // This is the same load-or-wait pattern as AppLogic.Start: the handler is called
            // directly with a null sender, which it ignores.
            Instance_OnLoaded(null);
        }
        else
        {
            // Wait until loaded
            AppLogic.Instance.Game.OnLoaded += Instance_OnLoaded;
        }
    }

    protected override void Init()
    {
        base.Init();

        UpdateData();
    }

    public void UpdateData()
    {
        // The selector's OnEnable can call this before the data is assigned, so nothing happens
        // while Data is null.
        if(Data != null)
        {
            OnStateChanged(Data, Data.IsLocked);
        }
    }

    private void Instance_OnLoaded (Game<TakTakStage, TakTakLevel> sender)
    {
        AppLogic.Instance.Game.OnLoaded -= Instance_OnLoaded;

        Data = AppLogic.Instance.Game.GetStage(index);
    }

    void OnClick()
    {
        if (Data.IsLocked)
        {
            // Play the lock animation
            lockAnim.Play();
        }
        else
        {
            AppLogic.Instance.Game.CurrentStage = Data;
            InterfaceManager.Instance.StageSelector.Hide();
            // A stage with 0 earned points passes true, so its image dialog appears. Any earned
            // point skips the dialog.
            InterfaceManager.Instance.LevelSelector.Show(Data.EarnedPointCount == 0);
        }
    }

    protected override void OnStateChanged (Lockable sender, bool locked)
    {
        goLock.gameObject.SetActive(locked);
        // Locked stages are drawn at 75% alpha and unlocked stages at full alpha.
        UpdateWidgetsAlpha(locked ? 0.75f : 1f);
    }
}
