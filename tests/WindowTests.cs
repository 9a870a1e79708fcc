/*
 * Builds windows in code and checks how UIAnimatedWindow, UIWindowGroup, UIWindowListener and
 * ImageDialogView animate, raise events and triggers, switch colliders and answer Escape. Each
 * window is created inactive, configured, then activated. Its Start runs on the first
 * Engine.Frame, so tests call Show or Hide only after that frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static ComponentTests;

public class WindowTests : EngineTest
{
    /// <summary>
    /// Probe.Log is static, so each test starts from an empty log.
    /// </summary>
    public WindowTests() { Probe.Log.Clear(); }

    // A window with one button (sprite and collider); its Start runs on the first frame.
    static UIAnimatedWindow Window(string name, bool visible = false)
    {
        var go = new GameObject(name);
        // The window is held inactive until StartsVisible is set, so it wakes with that value.
        go.SetActive(false);
        var w = go.AddComponent<UIAnimatedWindow>();
        w.StartsVisible = visible;
        var button = new GameObject(name + " button");
        button.transform.parent = go.transform;
        button.AddComponent<UISprite>();
        button.AddComponent<BoxCollider>();
        go.SetActive(true);
        return w;
    }

    [Fact]
    public void AWindowGroupAnimatesItsWindowsInAndOut()
    {
        var a = Window("a");
        var b = Window("b");
        var g = Add<UIWindowGroup>();
        Set(g, "windows", new List<UIAnimatedWindow> { a, b });
        Engine.Frame();
        g.Show(0.5f);
        // Right after Show the group is animating but not yet visible. Its windows' targets are
        // already active but scaled near zero, and they reach full scale within the 0.5 s.
        Assert.True(g.IsAnimating && !g.IsAnyVisible && a.Target.activeSelf);
        Assert.True(a.transform.localScale.x < 0.1f);
        Engine.Run(0.6f);
        Assert.True(g.IsVisible && !g.IsAnyAnimating);
        Assert.Equal(Vector3.one, a.transform.localScale);
        g.Hide(0.5f);
        Engine.Run(0.6f);
        Assert.False(g.IsAnyVisible || b.Target.activeSelf);
    }

    [Fact]
    public void AWindowRaisesEachEventBeforeItsTriggerInShowThenHideOrder()
    {
        var w = Window("w");
        var probe = new GameObject("probe").AddComponent<Probe>();
        var triggers = new List<UIWindow.WindowTrigger>();
        // Each TriggerType gets one trigger calling the probe's Trigger, so the log shows where
        // every trigger fires relative to the window's events.
        foreach (UIWindow.WindowTrigger.TriggerType type in Enum.GetValues(typeof(UIWindow.WindowTrigger.TriggerType)))
        {
            var t = new UIWindow.WindowTrigger();
            Set(t, "target", probe.gameObject);
            Set(t, "functionName", "Trigger");
            Set(t, "trigger", type);
            triggers.Add(t);
        }
        Set(w, "triggers", triggers);
        w.OnShowStarted += s => Probe.Log.Add("show started");
        w.OnShow += s => Probe.Log.Add("shown " + s.IsVisible);
        w.OnHideStarted += s => Probe.Log.Add("hide started");
        w.OnHide += s => Probe.Log.Add("hidden " + s.Target.activeSelf);
        Engine.Frame();
        w.Show();
        Engine.Run(0.4f);
        w.Hide();
        Engine.Run(0.4f);
        // Each event comes just before its trigger. IsVisible is already true in OnShow, and the
        // target is still active in OnHide and goes inactive only afterwards.
        Assert.Equal(new[] { "show started", "trigger", "shown True", "trigger", "hide started", "trigger", "hidden True", "trigger" }, Probe.Log);
        Assert.False(w.gameObject.activeSelf);
    }

    [Fact]
    public void CollidersAreOffWhileAWindowAnimatesThenOnOnlyOverVisibleWidgets()
    {
        var w = Window("w");
        var shown = w.GetComponentInChildren<BoxCollider>();
        var faded = new GameObject("faded");
        faded.transform.parent = w.transform;
        // A zero-alpha sprite does not count as a visible widget, so its collider stays off after
        // the show.
        faded.AddComponent<UISprite>().alpha = 0;
        var fadedCollider = faded.AddComponent<BoxCollider>();
        Engine.Frame();
        w.Show();
        // Colliders stay off while the show animates and come back once it ends;
        // CheckWidgetsColliders(false) turns them off again.
        Assert.False(shown.enabled);
        Engine.Run(0.4f);
        Assert.True(shown.enabled);
        Assert.False(fadedCollider.enabled);
        w.CheckWidgetsColliders(false);
        Assert.False(shown.enabled);
    }

    [Fact]
    public void AShowThatOvertakesAHideLeavesTheWindowShown()
    {
        var w = Window("w");
        bool hidden = false;
        w.OnHide += s => hidden = true;
        Engine.Frame();
        w.Show();
        Engine.Run(0.4f);
        w.Hide();
        // The hide is cut off after 0.1 s. The new Show cancels it, so OnHide never fires and the
        // scale returns to one.
        Engine.Run(0.1f);
        w.Show();
        Engine.Run(0.4f);
        Assert.True(w.IsVisible && w.gameObject.activeSelf && !hidden);
        Assert.Equal(Vector3.one, w.transform.localScale);
    }

    [Fact]
    public void EscapeGoesHomeFromTheImageDialogOnlyWhileItIsShown()
    {
        var go = new GameObject("dialog");
        go.SetActive(false);
        var d = go.AddComponent<ImageDialogView>();
        Set(d, "backButton", Add<Showable>("back"));
        Set(d, "playButton", Add<Showable>("play"));
        d.DisableOnHidden = false;
        go.SetActive(true);
        var homes = 0;
        d.OnHomeClicked += () => homes++;
        // Escape is pressed for one frame after each state, once shown and once hidden, and only
        // the shown press counts.
        foreach (var show in new[] { true, false })
        {
            if (show) d.Show(); else d.Hide();
            Engine.Run(0.4f);
            Input.SetKey(KeyCode.Escape, true);
            Engine.Frame();
            Input.SetKey(KeyCode.Escape, false);
            Engine.Frame();
        }
        Assert.Equal(1, homes);
    }

    [Fact]
    public void AListenerShowsAndHidesItsWindowsAndObjectsWithItsWindow()
    {
        // Main starts visible, and showing it still shows other and activates extra. Hiding it
        // hides and deactivates all three, main included.
        var main = Window("main", true);
        var other = Window("other");
        var extra = new GameObject("extra");
        extra.SetActive(false);
        var l = main.gameObject.AddComponent<UIWindowListener>();
        Set(l, "toggleWindows", new List<UIAnimatedWindow> { other });
        Set(l, "toggleGameObjects", new List<GameObject> { extra });
        Engine.Frame();
        main.Show();
        Engine.Run(0.4f);
        Assert.True(other.IsVisible && extra.activeSelf);
        main.Hide();
        Engine.Run(0.4f);
        Assert.False(other.IsVisible || other.gameObject.activeSelf || extra.activeSelf || main.gameObject.activeSelf);
    }
}
