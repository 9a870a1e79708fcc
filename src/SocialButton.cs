/*
 * A share button that calls AppLogic's Facebook or Twitter share for its configured network when
 * clicked.
 */
using UnityEngine;

public class SocialButton : Showable {
	public enum Network {
		Facebook,
		Twitter,
	}
	[SerializeField]
	private Network network;
	
	private void OnClick() {
		if (network == Network.Facebook)
			AppLogic.Instance.ShareFacebook();
		else
			AppLogic.Instance.ShareTwitter();
	}
}
