using UnityEngine;

public class DictionaryButton : MonoBehaviour {
	private void OnClick() {
		var url = string.Empty;
#if UNITY_ANDROID
		url = (string) Config.Var("dictionaryAndroid");
#else
		url = (string) Config.Var("dictionaryIOS");
#endif
		Application.OpenURL(url);
	}
}
