using System.Linq;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// UIAnimatedWindow is a UIWindow that scales its target up when it shows and down when it hides.
/// Widget alphas are left alone, so views can fade their own widgets.
/// </summary>
public class UIAnimatedWindow : UIWindow
{
    // the target's scale, relative to its full scale, while it is hidden
    private const float HiddenScale = 0.01f;

    // how long Show() and Hide() animate
    [SerializeField]
    private float animTime = 0.3f;

    // the target's full scale, read on Awake
    private Vector3 fullScale;

    // is the window scaling up or down?
    private bool isAnimating;

    // counts the animations, so a tween overtaken by a newer Show or Hide does not complete
    private int animationCount;

    /// <summary>
    /// is the window scaling up or down?
    /// </summary>
    public bool IsAnimating
    {
        get { return isAnimating; }
    }

    protected override void Awake()
    {
        base.Awake();
        fullScale = target.transform.localScale;
    }

    /// <summary>
    /// shows the window over the default animation time
    /// </summary>
    public override void Show()
    {
        Show(animTime, 0);
    }

    /// <summary>
    /// hides the window over the default animation time
    /// </summary>
    public override void Hide()
    {
        Hide(animTime, 0);
    }

    /// <summary>
    /// activates the target, raises OnShowStarted and scales the target up; once it is full size
    /// the colliders are checked and the window is shown (OnShow, triggers).
    /// </summary>
    public void Show(float animTime, float delay)
    {
        if (!target.activeSelf) target.SetActive(true);

        CallShowStartedHandler();

        target.transform.localScale = fullScale * HiddenScale;
        Animate(fullScale, animTime, delay, () => {
            CheckWidgetsColliders(true);
            base.Show();
        });
    }

    /// <summary>
    /// raises OnHideStarted and scales the target down, then hides the window (OnHide, triggers).
    /// </summary>
    public void Hide(float animTime, float delay)
    {
        CallHideStartedHandler();

        Animate(fullScale * HiddenScale, animTime, delay, () => base.Hide());
    }

    /// <summary>
    /// enables each collider in the window when asked and when its object shows a widget (alpha over 0); disables the others.
    /// </summary>
    public void CheckWidgetsColliders(bool enable)
    {
        foreach (var c in target.GetComponentsInChildren<Collider>(true))
        {
            c.enabled = enable && c.GetComponentsInChildren<UIWidget>().Any(w => w.alpha > 0);
        }
    }

    // colliders are off while the window scales; the tween ignores timeScale so a paused game still animates its windows.
    private void Animate(Vector3 scale, float time, float delay, System.Action completed)
    {
        var current = ++animationCount;
        isAnimating = true;
        CheckWidgetsColliders(false);

        HOTween.To(target.transform, time, new TweenParms().Prop("localScale", scale).Delay(delay)
            .UpdateType(UpdateType.TimeScaleIndependentUpdate).OnComplete(() => {
                if (current != animationCount) return;
                isAnimating = false;
                completed();
            }));
    }
}
