using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// if add the listener to a gameobject that has a uiwindow, it will show/hide the supplied animWindows and target the supplied toggleGameObjects
/// </summary>
/// <seealso cref="UIWindow.target"/>
[RequireComponent(typeof(UIWindow))]
public class UIWindowListener : MonoBehaviour {

    /// <summary>
    /// RequireComponent guarantees a UIWindow, so GetComponent here is not null.
    /// </summary>
    private UIWindow window;

    [SerializeField]
    private List<UIAnimatedWindow> toggleWindows;

    [SerializeField]
    private List<GameObject> toggleGameObjects;

    private bool initialized;

    private void Awake() {
        window = GetComponent<UIWindow>();
    }

    /// <summary>
    /// The first subscription happens in Start; OnEnable runs before it, so the initialized flag
    /// stops a double subscription on the first enable while still resubscribing after later
    /// re-enables.
    /// </summary>
    private void OnEnable() {
        if (!initialized) return;
        // listen for show and hide events
        window.OnShowStarted += window_OnShowStarted;
        window.OnHideStarted += window_OnHideStarted;
    }
    /// <summary>
    /// Removing a handler that was never added is a no-op for C# events, so this is fine even
    /// before Start subscribed.
    /// </summary>
    private void OnDisable() {
        // clean up listeners
        window.OnShowStarted -= window_OnShowStarted;
        window.OnHideStarted -= window_OnHideStarted;
    }

    private IEnumerator Start(){

        // listen for show and hide events
        yield return new WaitForEndOfFrame();
        window.OnShowStarted += window_OnShowStarted;
        window.OnHideStarted += window_OnHideStarted;
        initialized = true;
    }

    /// <summary>
    /// we handle the window's show event here. we show all the windows and activate the gameobjects
    /// </summary>
    /// <param name="sender"></param>
    private void window_OnShowStarted(UIWindow sender) {


        // show all windows
        toggleWindows.ForEach(w => {
            // Destroyed or unassigned entries are skipped through Unity's overloaded bool check.
            if (w) w.Show();
        });

        // activate all gameobjects
        toggleGameObjects.ForEach(g => {
            if (g && !g.activeSelf) g.gameObject.SetActive(true);
        });
    }
    /// <summary>
    /// we handle the window's hide event here
    /// </summary>
    /// <param name="sender"></param>
    private void window_OnHideStarted(UIWindow sender) {

        // hide all windows
        toggleWindows.ForEach(w => {
            if (w) w.Hide();
        });

        // disable all gameobjects
        toggleGameObjects.ForEach(g => {
            if (g && g.activeSelf) g.gameObject.SetActive(false);
        });
    }
}
