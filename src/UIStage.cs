/*
 * Base for a stage tile bound to a Stage through Data. Setting Data calls Init, which subscribes
 * to the stage's lock changes so subclasses can show them. Window and Widgets are looked up on
 * first use and cached.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public abstract class UIStage<T, U> : MonoBehaviour where T : Stage<U> where U : Level {
	private T data;
	private UIAnimatedWindow window;
	private List<UIWidget> widgets;
	
	public T Data {
		get {
			return data;
		}
		set {
			data = value;
			Init();
		}
	}
	
	protected UIAnimatedWindow Window {
		get {
			if (!window)
				window = NGUITools.FindInParents<UIAnimatedWindow>(this.gameObject);
			return window;
		}
	}
	
	protected List<UIWidget> Widgets {
		get {
			if (widgets == null)
				widgets = this.GetComponentsInChildren<UIWidget>(true).ToList();
			return widgets;
		}
	}
	
	protected virtual void Awake() {
	}
	
	protected virtual void Start() {
	}
	
	protected virtual void Init() {
		data.OnStateChanged += OnStateChanged;
	}
	
	protected abstract void OnStateChanged(Lockable sender, bool locked);
	
	/// <summary>
	/// Sets every child widget's alpha, then has the parent window recheck its widget colliders.
	/// </summary>
	protected void UpdateWidgetsAlpha(float alpha) {
		Widgets.ForEach(w => w.alpha = alpha);
		Window.CheckWidgetsColliders(true);
	}
}
