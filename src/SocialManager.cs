using UnityEngine;

public static class SocialManager {
	/// <summary>
	/// Empty until set; the share URLs are built from these at click time.
	/// </summary>
	public static string fbproductWebPage = string.Empty;
	public static string productWebPage = string.Empty;
	public static string productName = string.Empty;
	public static string productContent = string.Empty;
	public static string twitterProductContent = string.Empty;
	public static string productImage = string.Empty;
	
	/// <summary>
	/// The name and summary are escaped, so spaces or "&amp;" in them keep the query whole.
	/// </summary>
	public static void ShareFacebook () {
		// Html Web Player builds must be launched by a user-initiated event, such as a mouse click. We can't directly open a URL. 
		// Instead we have to invoke some Javascript using ExternalEval to do window.open on the html page hosting the .unity3d content.
		var url = string.Format("https://www.facebook.com/sharer/sharer.php?m2w&s=100&p[url]={0}&p[title]={1}&p[summary]={2}&p[images][0]={3}", fbproductWebPage, WWW.EscapeURL(productName), WWW.EscapeURL(productContent), productImage);
		// Web player and NaCl builds open the link through page JavaScript; a quote in the URL
		// would break the script string.
		if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.NaCl)
			Application.ExternalEval("window.open(\""+url+"\")");
		else
			Application.OpenURL(url);
	}
	
	public static void ShareGooglePlus() {
		Application.OpenURL("https://plus.google.com/share?url="+productWebPage);
	}
	
	public static void SharePinterest() {
		// Only the description is escaped.
		Application.OpenURL("http://pinterest.com/pin/create/button/?url="+productWebPage+"&description="+WWW.EscapeURL(productName)+"&media="+productImage);
	}
	
	public static void ShareTwitter() {
		// The text and url parameters are escaped, but original_referer is not.
		var url = "https://twitter.com/intent/tweet?original_referer="+productWebPage+"&text="+WWW.EscapeURL(twitterProductContent) + "&url=" + WWW.EscapeURL(productWebPage);
		if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.NaCl)
			Application.ExternalEval("window.open(\""+url+"\")");
		else
			Application.OpenURL(url);
	}
}
