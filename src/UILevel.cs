/*
 * Base for a level tile bound to a Level through Data. Setting Data drops the old level's
 * listeners and calls Init, which subscribes to the new one so subclasses can react to lock and
 * point changes. Window and Widgets are looked up on first use and cached.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public abstract class UILevel<T> : MonoBehaviour where T : Level {
	private T data;
	private UIAnimatedWindow window;
	private List<UIWidget> widgets;
	
	public T Data {
		get {
			return data;
		}
		set {
			// A pooled tile stops hearing the level it showed before.
			if (data != null) {
				data.OnStateChanged -= OnStateChanged;
				data.OnPointsChange -= OnPointsChange;
			}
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
		data.OnPointsChange += OnPointsChange;
	}
	
	protected abstract void OnStateChanged(Lockable sender, bool locked);
	protected abstract void OnPointsChange(Level level);
	
	/// <summary>
	/// Sets every child widget's alpha, then has the parent window recheck its widget colliders.
	/// </summary>
	protected void UpdateWidgetsAlpha(float alpha) {
		Widgets.ForEach(w => w.alpha = alpha);
		Window.CheckWidgetsColliders(true);
	}
}
