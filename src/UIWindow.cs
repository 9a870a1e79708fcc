using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

/// <summary>
/// UIWindow is an unanimated window with events and triggers that other behaviours can hook into when the window shows or hides.
/// </summary>
public class UIWindow : MonoBehaviour {

    /// <summary>
    /// we delegate everything for this because it's simple.
    /// </summary>
    /// <param name="sender"></param>
    public delegate void WindowHandler(UIWindow sender);
    /// <summary>
    /// showHandler is called when the window shows
    /// </summary>
    /// <param name="sender"></param>
    public delegate void ShowHandler(UIWindow sender);
    /// <summary>
    /// Hide notifications share the same signature as show ones, so one method can serve as both a
    /// show and a hide handler.
    /// </summary>
    public delegate void HideHandler(UIWindow sender);

    /// <summary>
    /// called when the window has initialized
    /// </summary>
    public event WindowHandler OnInit;

    /// <summary>
    /// called when the window has started to show.
    /// </summary>
    public event ShowHandler OnShowStarted;
    /// <summary>
    /// called when the window has finished showing.
    /// <remarks>
    /// make sure you have called base.Show from inherited classes
    /// </remarks>
    /// </summary>
    public event ShowHandler OnShow;

    /// <summary>
    /// called when the window has started to hide. 
    /// </summary>
    public event HideHandler OnHideStarted;
    /// <summary>
    /// called when the window has finished hiding. 
    /// <remarks>
    /// make sure you have called base.Hide from inherited classes;
    /// </remarks>
    /// </summary>
    public event HideHandler OnHide;

    // an id is defined for the window.
    // this is used in the ui stack to identify windows.
    protected Guid id;

    /// <summary>
    /// it's your window's unique id!
    /// </summary>
    public Guid Id {
        get { return id; }
    }

    // is the window initialized?
    private bool initialized;

    /// <summary>
    /// checks whether window was initialized
    /// </summary>
    public bool Initialized {
        get { return initialized; }
    }


    // the window's target. this will be the gameobject that will be hidden/shown.
    [SerializeField]
    protected GameObject target;

    /// <summary>
    /// the window's target. this is the gameObject that will be hidden/shown.
    /// </summary>
    public GameObject Target {
        get { return target; }
    }


    // should we show when we Start?
    [SerializeField]
    protected bool startsVisible;

    /// <summary>
    /// should the window show at start?
    /// </summary>
    public bool StartsVisible {
        get { return startsVisible; }
        set { startsVisible = value; }
    }


    // should we disable the window's target on hide?
    [SerializeField]
    protected bool disableOnHidden = true;

    /// <summary>
    /// if true we disable the gameobject on hide. this is probably the way to go
    /// </summary>
    public bool DisableOnHidden {
        get { return disableOnHidden; }
        set { disableOnHidden = value; }
    }


    // is the window visible?
    protected bool isVisible;

    /// <summary>
    /// is the window visible?
    /// </summary>
    public bool IsVisible {
        get { return isVisible; }
    }

    /// <summary>
    /// windowtriggers are a way to link gameobjects with their functions to the window. for example. if you have a complex interaction with a post processing effect (like camera brightness) then it's cleaner to use the script that enables/disables it as a windowtrigger that is called in the window's show function.
    /// <remarks>
    /// this is totaaally optional :)
    /// </remarks>
    /// </summary>
    [System.Serializable]
    public class WindowTrigger {
        /// <summary>
        /// trigger the function when the window either starts showing/hiding or has finished showing/hiding.
        /// </summary>
        public enum TriggerType {
            ShowStarted, HideStarted, ShowCompleted, HideCompleted
        }

        // the target
        [SerializeField]
        private GameObject target;
        public GameObject Target {
            get { return target; }
        }

        // the function name
        // the function has to be public since we're using Unity's built in SendMessage function.
        [SerializeField]
        private string functionName;
        public string FunctionName {
            get { return functionName; }
        }

        // when should we invoke this function?
        [SerializeField]
        private TriggerType trigger = TriggerType.ShowCompleted;
        public TriggerType Trigger {
            get { return trigger; }
        }

        // any other function call options? [optional]
        [SerializeField]
        private SendMessageOptions options;
        public SendMessageOptions Options {
            get { return options; }
        }
    }

    // the window triggers that are an editor property/can be set up manually.
    [SerializeField]
    private List<WindowTrigger> triggers;

    /// <summary>
    /// init functionality
    /// </summary>
    protected virtual void Awake() {

        // create & assign a unique id.
        id = Guid.NewGuid();

        // if there's no target then the window gameobject is the target
        if (!target) target = gameObject;

        // The id and target are assigned first, so OnInit listeners already see a valid Id and
        // Target.
        CallInitHandler();
    }

    /// <summary>
    /// Start runs after every Awake, so a window that does not start visible is deactivated only
    /// once other scripts have had Awake to hook its events.
    /// </summary>
    protected virtual void Start() {

        // if we don't start visible we make sure we're hidden, else we show.
        if (!startsVisible) target.SetActive(false);
        else Show();
    }

    /// <summary>
    /// enables the window target and calls ShowHandler
    /// </summary>
    public virtual void Show() {

        // make sure the target is visible
        if (!target.activeSelf) target.SetActive(true);

        // yes we are visible
        isVisible = true;

        // call show handler
        CallShowHandler();

    }
    /// <summary>
    /// disables the window target and calls HideHandler
    /// </summary>
    public virtual void Hide() {

        // it's not visible anymore
        isVisible = false;

        // call hide handler
        CallHideHandler();

        // disable the window target
        if (disableOnHidden) target.SetActive(false);
    }

    /// <summary>
    /// Initialized becomes true before OnInit fires, so handlers that check it see true.
    /// </summary>
    protected void CallInitHandler() {
        initialized = true;

        if (OnInit != null) OnInit(this);
    }

    /// <summary>
    /// C# events fire before SendMessage triggers at every stage, so code subscribed to the event
    /// always runs ahead of inspector-set triggers.
    /// </summary>
    protected void CallShowStartedHandler() {

        if (OnShowStarted != null) OnShowStarted(this);

        CallTriggers(WindowTrigger.TriggerType.ShowStarted);
    }
    protected void CallShowHandler() {

        if (OnShow != null) OnShow(this);

        CallTriggers(WindowTrigger.TriggerType.ShowCompleted);
    }
    protected void CallHideStartedHandler() {

        if (OnHideStarted != null) OnHideStarted(this);

        CallTriggers(WindowTrigger.TriggerType.HideStarted);
    }
    /// <summary>
    /// Hide calls this while the target is still active; inactive objects still receive
    /// SendMessage, but anything that relies on being active must happen here, before
    /// disableOnHidden switches the target off.
    /// </summary>
    protected void CallHideHandler() {

        if (OnHide != null) OnHide(this);

        CallTriggers(WindowTrigger.TriggerType.HideCompleted);
    }

    /// <summary>
    /// clean memory. call from component that derives
    /// </summary>
    public void DisposeEvents(){

        // OnInit is left subscribed; only the show and hide events are cleared.
        OnShowStarted = null;
        OnShow = null;
        OnHideStarted = null;
        OnHide = null;

    }

    /// <summary>
    /// this calls all the triggers that conform to the windowtrigger type.
    /// </summary>
    /// <param name="triggerType"></param>
    protected void CallTriggers(WindowTrigger.TriggerType triggerType) {

        // select all the triggers that conform to the trigger type
        IEnumerable<WindowTrigger> items = triggers.Where(t => t.Trigger == triggerType);

        // send a message to the trigger involved with its function name and options
        foreach (var trigger in items) trigger.Target.SendMessage(trigger.FunctionName, trigger.Options);
    }
}
