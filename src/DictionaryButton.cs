using UnityEngine;

public class DictionaryButton : MonoBehaviour {
	private void OnClick() {
		var url = string.Empty;
#if UNITY_ANDROID
		url = Config.Var("dictionaryAndroid");
#else
		url = Config.Var("dictionaryIOS");
#endif
		Application.OpenURL(url);
	}
}
