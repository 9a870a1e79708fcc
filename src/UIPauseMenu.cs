/*
 * Pause control for the game screen. Opening the menu sets Time.timeScale to 0 and tweens the
 * panel and its buttons in, using time-scale-independent updates so the animations still run while
 * paused. Closing restores the time scale: to 1 before a callback that leaves the game, or
 * otherwise to the current level's time scale. IsEnabled dims and blocks the pause button and
 * stops Escape from toggling the menu.
 */
using UnityEngine;
using System.Linq;
using Holoville.HOTween;

public class UIPauseMenu : MonoBehaviour
{
    [SerializeField]
    private GameObject pauseButton;
    [SerializeField]
    private UISprite pausePlaySprite;
    [SerializeField]
    private GameObject menuBg;
    [SerializeField]
    private UISprite exitSprite;
    [SerializeField]
    private UISprite backSprite;
    private UIAnimatedWindow window;
    private bool isVisible;
    [SerializeField]
    private float menuAnimationTime = 0.5f;
    private bool isEnabled = true;

    public bool IsEnabled
    {
        set
        {
            pauseButton.collider.enabled = value;
            // Inactive child widgets are included, so every widget under the button shows half
            // alpha while the button is disabled.
            pauseButton.GetComponentsInChildren<UIWidget>(true).ToList().ForEach(w => { w.alpha = value ? 1 : 0.5f; });
            isEnabled = value;
        }
    }

    private void Update()
    {
        if (isEnabled && Input.GetKeyUp(KeyCode.Escape))
        {
            Toggle();
        }
    }

    private void Awake()
    {
        window = gameObject.GetComponent<UIAnimatedWindow>();
        // The menu starts collapsed without a tween, and timeScale is reset to 1.
        HideMenu(null, true);
    }

    public void Toggle()
    {
        if (!isEnabled)
        {
            return;
        }

        if (isVisible)
        {
            HideMenu();
        }
        else
        {
            ShowMenu();
        }
    }

    public void Show()
    {
        IsEnabled = true;
        window.Show();
    }

    public void Hide()
    {
        window.Hide();
    }

    public void ShowMenu(bool immediate = false)
    {
        isVisible = true;
        pausePlaySprite.spriteName = "Icons/resume";
        pausePlaySprite.MakePixelPerfect();
        Time.timeScale = 0;

        if(immediate)
        {
            menuBg.transform.SetLocalScaleY(1);
            exitSprite.alpha = 1;
            backSprite.alpha = 1;
            return;
        }
        
        // Time-scale-independent updates are required here because timeScale was just set to 0,
        // and a normal tween would never advance.
        HOTween.To(menuBg.transform, menuAnimationTime, new TweenParms().Prop("localScale", new PlugVector3Y(1)).UpdateType(UpdateType.TimeScaleIndependentUpdate));

        // The buttons fade in only after the panel has finished expanding, because of the delay.
        // Both tweens share one TweenParms.
        var data = new TweenParms().Prop("alpha", 1).Delay(menuAnimationTime).UpdateType(UpdateType.TimeScaleIndependentUpdate);
        HOTween.To(exitSprite, menuAnimationTime, data);
        HOTween.To(backSprite, menuAnimationTime, data);
    }

    public void HideMenu(System.Action callback = null, bool immediate = false)
    {
        isVisible = false;

        if(immediate)
        {
            pausePlaySprite.spriteName = "Icons/pause";
            pausePlaySprite.MakePixelPerfect();
            menuBg.transform.SetLocalScaleY(0);
            exitSprite.alpha = 0;
            backSprite.alpha = 0;
            Time.timeScale = 1;
            return;
        }

        // Hiding reverses the order: the buttons fade out first, then the panel collapses after a
        // delay of menuAnimationTime. The icon and the time scale change only when that collapse
        // completes.
        var menuData = new TweenParms().Prop("localScale", new PlugVector3Y(0)).Delay(menuAnimationTime).UpdateType(UpdateType.TimeScaleIndependentUpdate)
            .OnComplete(() => {
                pausePlaySprite.spriteName = "Icons/pause";
                pausePlaySprite.MakePixelPerfect();

                // Callback present? We are exiting
                // reset timeScale to default
                if(callback != null)
                {
                    Time.timeScale = 1;
                    callback();
                }
                // By default set the time scale to level timescale
                // Useful for when the UI transition is running
                // and we want to show the intro/outro
                else
                {
                    // Without a callback, play resumes at the level's own time scale rather than
                    // at 1.
                    Time.timeScale = AppLogic.Instance.Game.CurrentLevel.TimeScale;
                }
            });
        HOTween.To(menuBg.transform, menuAnimationTime, menuData);

        var data = new TweenParms().Prop("alpha", 0).UpdateType(UpdateType.TimeScaleIndependentUpdate);
        HOTween.To(exitSprite, menuAnimationTime, data);
        HOTween.To(backSprite, menuAnimationTime, data);
    }

    public void OnGoBackToLevelsClicked()
    {
        // A callback is passed so the time scale returns to 1 before the level selector appears.
        HideMenu(InterfaceManager.Instance.GoBackToLevelSelector);
    }

    public void OnExitClicked()
    {
        HideMenu(InterfaceManager.Instance.ExitClicked);
    }
}
