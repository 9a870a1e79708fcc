// Stand-in for the interface kit's root and grid (UIRoot, UIGrid), written from the callers in src/.
using System;
using System.Linq;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public enum Scaling { PixelPerfect, FixedSize }

    public Scaling scalingStyle;
    public int manualHeight = 720;

    public int activeHeight { get { return scalingStyle == Scaling.FixedSize ? manualHeight : Screen.height; } }
    public float pixelSizeAdjustment { get { return (float)activeHeight / Screen.height; } }
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    // Places the active children in name order, maxPerLine to a line (0: one line).
    public void Reposition()
    {
        Transform[] children = GetComponentsInChildren<Transform>(true)
            .Where(t => t.parent == transform && t.gameObject.activeSelf)
            .OrderBy(t => t.name, StringComparer.Ordinal).ToArray();
        for (int i = 0; i < children.Length; i++)
        {
            int line = maxPerLine > 0 ? i / maxPerLine : 0, pos = maxPerLine > 0 ? i % maxPerLine : i;
            if (arrangement == Arrangement.Vertical) { int swap = line; line = pos; pos = swap; }
            children[i].localPosition = new Vector3(pos * cellWidth, -line * cellHeight, children[i].localPosition.z);
        }
    }
}
