using System.Xml;
using System.Text;
using System.IO;

public class XmlDownload : Download
{
	
    /// <summary>Xml downloaded in a XmlDocument.</summary>
	private XmlDocument xml;
	private bool isUTF8 = false;
    /// <summary>Xml download event handler.</summary>
    public delegate void CompleteHandler (XmlDownload sender, XmlDocument doc);
    /// <summary>Called only when "Xml" is ready to use.</summary>
    public event CompleteHandler OnXmlCompleted;
    /// <summary>Xml downloaded in a XmlDocument.</summary>
    public XmlDocument Xml { get { return xml; } }
	
	public XmlDownload (string path, bool isUTF8 = true, PriorityType priority = PriorityType.Normal) : base(path, priority)
	{
		this.isUTF8 = isUTF8;
	}

    protected override void DownloadCompleted ()
    {
		xml = new XmlDocument();
		// A null resolver stops the document from fetching external entities or DTDs while
		// loading.
		xml.XmlResolver = null;
		if (isUTF8) {
			// Re-encodes the decoded text as UTF-8 bytes; otherwise the raw downloaded bytes are
			// parsed and the document declares its own encoding.
			byte[] bytes = UTF8Encoding.UTF8.GetBytes(www.text);
			xml.Load(new MemoryStream(bytes));
		} else {
			xml.Load(new MemoryStream(Bytes));
		}
        // Base completion runs only after parsing, so a parse exception skips it and the event.
        base.DownloadCompleted();
		
		if (OnXmlCompleted != null) {
			OnXmlCompleted(this, xml);
		}
    }
	
    /// <summary>Clears all resources used. After this, it's unusable!</summary>
    public override void Destroy ()
    {
        OnXmlCompleted = null;
		xml = null;
		base.Destroy();
	}

}
