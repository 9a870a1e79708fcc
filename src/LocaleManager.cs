using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// Texts read from a Resources XML file of &lt;text id="..."&gt;...&lt;/text&gt; elements.
/// </summary>
public static class LocaleManager
{
    private static Dictionary<string, string> texts = new Dictionary<string, string>();

    public static event System.Action OnTextLoaded;

    public static void LoadFromResources(string path)
    {
        var asset = Resources.Load(path) as TextAsset;
        var xml = new XmlDocument();
        xml.XmlResolver = null;
        xml.Load(new MemoryStream(asset.bytes));

        texts.Clear();
        foreach (XmlElement text in xml.DocumentElement.GetElementsByTagName("text"))
        {
            texts[text.GetAttribute("id")] = text.InnerText;
        }

        if (OnTextLoaded != null)
        {
            OnTextLoaded();
        }
    }

    /// <summary>
    /// A missing id gives the id itself, so the gap shows on screen.
    /// </summary>
    public static string GetText(string id)
    {
        string text;
        return texts.TryGetValue(id, out text) ? text : id;
    }
}
