using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// Settings read from Resources/xml/config.xml, one element a setting, e.g.
/// &lt;dictionaryIOS&gt;http://localhost/dictionary&lt;/dictionaryIOS&gt;.
/// </summary>
public static class Config
{
    private static XmlDocument xml;

    public static event System.Action OnCompleted;

    public static void LoadFromResources()
    {
        var asset = Resources.Load("xml/config") as TextAsset;
        xml = new XmlDocument();
        xml.XmlResolver = null;
        xml.Load(new MemoryStream(asset.bytes));

        if (OnCompleted != null)
        {
            OnCompleted();
        }
    }

    /// <summary>
    /// Returns the setting's text, or null when the config has no such element.
    /// </summary>
    public static string Var(string name)
    {
        var node = xml.DocumentElement[name];
        return node != null ? node.InnerText : null;
    }
}
