/*
 * An on-screen joystick that turns a press and drag on its background into values on its screen
 * joystick device's pins. A press records the knob's screen position as the center, fades the
 * widget in and follows the touch. A release tweens the knob back, fades out and zeroes the axes.
 * Only the touch that started the press moves the knob.
 */
using System.Collections;
using UnityEngine;

public class ScreenJoystickUI : MonoBehaviour
{
    protected UIRoot uiRoot;
    
    public UIWidget background;
    public UIWidget draggable;
    
    public float draggableReturnTime = 1f;
    public float fadeTime = 1f;
    public float normalStateAlpha = 0.1f;
    
    protected Vector2 screenCenter;
    private float maxRadius;
    public float draggableOffset;
    protected float currentAlpha;
    private float distance;
    private bool isPressed;

    protected ScreenJoystickDevice device;
    public int joystickNumber = 1;
    
    protected bool isEnabled = true;
    protected bool isVisible = true;
    
    /// <summary>
    /// int.MaxValue means no touch owns the joystick, so no drag matches while it is released.
    /// </summary>
    private int currentTouchId = int.MaxValue;
    
    public bool IsEnabled { get { return isEnabled; } }
    public bool IsVisible { get { return isVisible; } }

    public float MaxRadius { get { return maxRadius; } }
    public float Distance { get { return distance; } }
    public bool IsPressed { get { return isPressed; } }
    
    protected virtual void Awake()
    {
        uiRoot = transform.GetComponentInParent<UIRoot>();
        if (background == null || draggable == null)
        {
            Debug.LogError("You must drag the joystick components");
            return;
        }
        
        if(background.collider == null)
        {
            // Press and drag events need a collider; Enable and Disable later toggle this one.
            NGUITools.AddWidgetCollider(background.gameObject);
        }
        
        UIEventListener.Get(background.gameObject).onPress += OnButtonPress;
        UIEventListener.Get(background.gameObject).onDrag += OnButtonDrag;
    }
    
    protected virtual void Start()
    {
        // This stays null unless a device with that name was registered before this Start runs.
        device = InputDeviceManager.GetDevice("ScreenJoystick"+joystickNumber) as ScreenJoystickDevice;
        
        // This is the knob's travel limit in UI units: a background 200 wide, a knob 60 wide and
        // an offset of 10 give 100 - 30 - 10 = 60.
        maxRadius = background.transform.localScale.x / 2 - draggable.transform.localScale.x / 2 - draggableOffset;
        UpdatePanelAlpha(normalStateAlpha);
    }
    
    protected virtual void Update()
    {
    }
    
    protected virtual void OnButtonPress(GameObject go, bool isPressed)
    {
        currentTouchId = isPressed ? UICamera.currentTouchID : int.MaxValue;
        this.isPressed = isPressed;

        device.GetDevicePin("Pressed").Value = (this.isPressed ? 1 : 0);
        if(isPressed)
        {
            screenCenter = UICamera.currentCamera.WorldToScreenPoint(draggable.transform.position);
            // Running tweens are stopped first so that a knob still returning, or a fade-out, does
            // not fight the new press.
            iTween.Stop(gameObject);
            iTween.Stop(draggable.gameObject);
            iTween.ValueTo(gameObject, new Hashtable(){
                {"time",fadeTime},
                {"from",currentAlpha},
                {"to",1},
                {"onupdate","UpdatePanelAlpha"}
            });
            
            UpdateDraggable();
        }
        else
        {
            iTween.MoveTo(draggable.gameObject, new Hashtable()
            {
                {"time", draggableReturnTime},
                {"position", Vector3.zero},
                {"isLocal", true}
            });
            
            iTween.ValueTo(gameObject, new Hashtable()
            {
                {"time", fadeTime},
                {"from", currentAlpha},
                {"to", normalStateAlpha},
                {"onupdate", "UpdatePanelAlpha"}
            });
            
            // Both axes drop to 0 at once on release, while the knob only animates back.
            device.GetDevicePin("X").Value = device.GetDevicePin("Y").Value = 0;
        }
    }
    
    protected virtual void OnButtonDrag(GameObject go, Vector2 delta)
    {
        if (currentTouchId == UICamera.currentTouchID)
            UpdateDraggable();
    }
	
    protected virtual void UpdateDraggable()
    {
		Vector2 dragPos = UICamera.currentTouch.pos - screenCenter;
        // Converts screen pixels to the UI's fixed height: manualHeight 720 on a 1440-pixel screen
        // halves the offset.
        dragPos *= (float)uiRoot.manualHeight / Screen.height;
        
		distance = dragPos.magnitude;
		// Clamps the offset to the rim: (80, 60) has length 100, and with maxRadius 60 it becomes
		// (48, 36), so pins X and Y read 0.8 and 0.6 and never exceed 1 in magnitude.
		if (distance > maxRadius)
			dragPos = Vector2.Lerp(Vector2.zero, dragPos, maxRadius / distance);
        
        device.GetDevicePin("X").Value = dragPos.x / maxRadius;
        device.GetDevicePin("Y").Value = dragPos.y / maxRadius;

        draggable.transform.localPosition = dragPos;
    }
	
	/// <summary>Updates the background/draggable alpha between normal and pressed variations.</summary>
	/// <param name='value'>The new alpha value.</param>
    private void UpdatePanelAlpha(float value)
    {
		// The tweens' onupdate entries call this method by name, so renaming it stops the fades.
		currentAlpha = value;
        background.alpha = currentAlpha;
        draggable.alpha = currentAlpha;
	}

    public virtual void Enable()
    {
        // This relies on the collider that Awake ensured; disabling it stops press and drag events
        // reaching this component.
        background.collider.enabled = true;
        isEnabled = true;
    }
    
    public virtual void Disable()
    {
        background.collider.enabled = false;
        isEnabled = false;
    }

    public virtual void Show()
    {
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);
        
        isVisible = true;
    }

    public virtual void Hide()
    {
        // Deactivating the object also stops its Update and its event handling until Show is
        // called.
        gameObject.SetActive(false);
        isVisible = false;
    }
}
