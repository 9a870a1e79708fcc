// Stand-in for the interface kit's event camera (UICamera, MouseOrTouch), written from the callers in src/.
using UnityEngine;

public class MouseOrTouch
{
    public Vector2 pos;
    public Vector2 delta;
    public GameObject current;
    public GameObject pressed;
}

public class UICamera : MonoBehaviour
{
    public static MouseOrTouch currentTouch = new MouseOrTouch();
    public static int currentTouchID = -1;
    public static Camera currentCamera;

    static UICamera()
    {
        Engine.OnReset += () => { currentTouch = new MouseOrTouch(); currentTouchID = -1; currentCamera = null; };
    }

    // The kit's rule: only an active object with an enabled collider and a non-zero scale gets events.
    public static bool CanReceive(GameObject go, out string why)
    {
        Collider col = go.GetComponent<Collider>();
        why = !go.activeInHierarchy ? "not active" : col == null ? "no collider" : !col.enabled ? "collider disabled" : null;
        for (Transform t = go.transform; why == null && t != null; t = t.parent)
        {
            if (t.localScale.x == 0f || t.localScale.y == 0f) why = "zero scale at " + t.name;
        }
        return why == null;
    }

    // A mouse press (touch id -1) at the object's screen position, seen by the camera of its layer.
    public static void Press(GameObject go, bool pressed)
    {
        if (go == null) return;
        Camera cam = NGUITools.FindCameraForLayer(go.layer);
        currentCamera = cam != null ? cam : Camera.main;
        currentTouchID = -1;
        if (pressed)
        {
            currentTouch.current = currentTouch.pressed = go;
            currentTouch.delta = Vector2.zero;
            if (currentCamera != null)
            {
                Vector3 p = currentCamera.WorldToScreenPoint(go.transform.position);
                currentTouch.pos = new Vector2(p.x, p.y);
            }
        }
        go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
        if (!pressed) currentTouch.pressed = null;
    }

    // Moves the current touch to a screen position and sends OnDrag with the move.
    public static void Drag(GameObject go, Vector2 pos)
    {
        currentTouch.delta = pos - currentTouch.pos;
        currentTouch.pos = pos;
        go.SendMessage("OnDrag", currentTouch.delta, SendMessageOptions.DontRequireReceiver);
    }

    public static void Click(GameObject go)
    {
        Press(go, true);
        Press(go, false);
        if (go != null) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }
}
