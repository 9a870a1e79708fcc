// Stand-in for the interface kit's event components (UIEventListener, UIForwardEvents), written from the callers in src/.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }

    private void OnClick() { if (onClick != null) onClick(gameObject); }
    private void OnPress(bool pressed) { if (onPress != null) onPress(gameObject, pressed); }
    private void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
}

// Only subclassed in src/ (NGUIEventProxy handles the messages itself), so it holds the settings.
public class UIForwardEvents : MonoBehaviour
{
    public GameObject target;
    public bool onHover, onPress, onClick, onDoubleClick, onSelect, onDrag, onDrop, onInput, onScroll;
}
