using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// a group of ui windows.
/// </summary>
public class UIWindowGroup : MonoBehaviour {

    /// <summary>
    /// what should happen at start to the group of windows? nothing, hide, or show
    /// </summary>
    public enum StartMode {
        None, Show, Hide
    }

    // the windows that are part of the group!
    [SerializeField]
    private List<UIAnimatedWindow> windows;

    // what mode are we supposed to start in?
    [SerializeField]
    private StartMode startMode;

    /// <summary>
    /// checks if all windows are visible. Could also just store a boolean but this is cleaner/more transparent.
    /// </summary>
    public bool IsVisible {
        // With an empty list, Count equals 0 == 0, so IsVisible is true while IsAnyVisible is
        // false.
        get { return windows.Count(w => w.IsVisible) == windows.Count; }
    }

    /// <summary>
    /// checks if any of the windows is visible
    /// </summary>
    public bool IsAnyVisible {
        get { return windows.Any(w => w.IsVisible); }
    }

    /// <summary>
    /// checks if all of the windows are animating
    /// </summary>
    public bool IsAnimating {
        // Same rule as IsVisible: an empty group counts as animating, but not as any animating.
        get { return windows.Count(w => w.IsAnimating) == windows.Count; }
    }

    /// <summary>
    /// checks if any of the windows are animating
    /// </summary>
    public bool IsAnyAnimating {
        get { return windows.Any(w => w.IsAnimating); }
    }

    /// <summary>
    /// Start as a coroutine lets the group wait for the end of the frame, so every window's own
    /// Start, which may deactivate its target, has already run before the group shows or hides it.
    /// </summary>
    private IEnumerator Start() {

        // wait until the end of the frame so all the windows are initialized
        yield return new WaitForEndOfFrame();

        // set the initial show/hide behaviour
        switch (startMode) {

            case StartMode.Show:
                Show();
            break;
            case StartMode.Hide:
                Hide();
            break;
            case StartMode.None: break;
        }
    }

    /// <summary>
    /// show all the windows in the group!
    /// </summary>
    public virtual void Show() {
        windows.ForEach(w => w.Show());
    }

    /// <summary>
    /// show all the windows in the group with anim, over the course of time
    /// </summary>
    /// <param name="animTime"></param>
    public virtual void Show(float animTime) {
        // The second argument is passed as 0 to every window, so the whole group animates together
        // over animTime.
        windows.ForEach(w => w.Show(animTime, 0));
    }

    /// <summary>
    /// hide all the windows in the group
    /// </summary>
    public virtual void Hide() {
        windows.ForEach(w => w.Hide());
    }

    public virtual void Hide(float animTime) {
        windows.ForEach(w => w.Hide(animTime, 0));
    }

}
