/*
 * Wraps the intro screen's UIAnimatedWindow: Play hides it and opens the stage selector, and
 * Escape calls the interface's exit handler.
 */
using UnityEngine;

[RequireComponent(typeof(UIAnimatedWindow))]
public class UIIntro : MonoBehaviour {
	private UIAnimatedWindow window;
	
	protected virtual void Awake() {
		window = GetComponent<UIAnimatedWindow>();
	}
	
	private void Update() {
		if (Input.GetKeyUp(KeyCode.Escape))
			InterfaceManager.Instance.ExitClicked();
	}
	
	public void OnPlayClick() {
		window.Hide();
		InterfaceManager.Instance.StageSelector.Show(true);
	}
	
	public void Show() {
		window.Show();
	}
	
	public void Hide() {
		window.Hide();
	}
}
