// Stand-in for the interface kit's helpers (NGUITools, NGUIMath), written from the callers in src/.
using UnityEngine;

public static class NGUITools
{
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T found = t.GetComponent<T>();
            if (found != null) return found;
        }
        return null;
    }

    public static Camera FindCameraForLayer(int layer)
    {
        foreach (Camera cam in Object.FindObjectsOfType<Camera>())
        {
            if ((cam.cullingMask & (1 << layer)) != 0) return cam;
        }
        return null;
    }

    // A box as large as the biggest widget on the object and its children.
    public static BoxCollider AddWidgetCollider(GameObject go)
    {
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box == null) box = go.AddComponent<BoxCollider>();
        float w = 0f, h = 0f;
        foreach (UIWidget widget in go.GetComponentsInChildren<UIWidget>())
        {
            w = Mathf.Max(w, widget.width);
            h = Mathf.Max(h, widget.height);
        }
        box.size = new Vector3(w, h, 0f);
        return box;
    }
}

public static class NGUIMath
{
    // Only the kit's Windows DX9 path moves anything; elsewhere the position is kept.
    public static Vector3 ApplyHalfPixelOffset(Vector3 pos, Vector3 scale)
    {
        return pos;
    }
}
