// Stand-in for the interface kit's atlas, sprite data and bitmap font (UIAtlas, UISpriteData, UIFont), written from the callers in src/.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UISpriteData
{
    public string name;
    public int width;
    public int height;
}

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        return spriteList.Find(s => s.name == name);
    }
}

public class UIFont : MonoBehaviour
{
    public enum SymbolStyle { None, Uncolored, Colored }

    public Vector2 CalculatePrintedSize(string text, int size, bool encoding, SymbolStyle symbolStyle)
    {
        return Measure(text, size, 0);
    }

    // Every character is size wide, every line size high; words wrap at lineWidth pixels (0: no wrap).
    internal static Vector2 Measure(string text, int size, int lineWidth)
    {
        size = Math.Max(1, size);
        int per = lineWidth > 0 ? Math.Max(1, lineWidth / size) : int.MaxValue, lines = 0, longest = 0;
        foreach (string paragraph in (text ?? "").Split('\n'))
        {
            int len = -1;
            lines++;
            foreach (string word in paragraph.Split(' '))
            {
                if (len > 0 && len + 1 + word.Length > per)
                {
                    longest = Math.Max(longest, len);
                    lines++;
                    len = -1;
                }
                for (len += 1 + word.Length; len > per; len -= per, lines++) longest = per;
            }
            longest = Math.Max(longest, len);
        }
        return new Vector2(longest * size, lines * size);
    }
}
