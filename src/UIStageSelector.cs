/*
 * Builds the stage list as pooled tiles in a grid, one per game stage, named in order and
 * repositioned at once.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UIAnimatedWindow))]
public abstract class UIStageSelector<T, U, V> : MonoBehaviour where T : UIStage<U, V> where U : Stage<V> where V : Level {
	protected IPool<GameObject> pool;
	[SerializeField]
	protected UIGrid grid;
	[SerializeField]
	protected GameObject stagePrefab;
	protected UIAnimatedWindow window;
	protected List<T> stages = new List<T>();
	
	protected virtual void Awake() {
		window = GetComponent<UIAnimatedWindow>();
		if (grid)
			pool = new GameObjectPool(grid.gameObject, stagePrefab, true, 5);
	}
	
	protected virtual void Start() {
	}
	
	public UIAnimatedWindow Window {
		get {
			return window;
		}
	}
	
	public virtual void Load() {
		if (!grid)
			return;
		
		// Tiles are added without returning earlier ones or setting Data, so each Load call
		// appends StageCount more tiles.
		for (var i = 0; i < AppLogic.Instance.Game.StageCount; ++i) {
			var stage = pool.Get().GetComponent<T>();
			// Zero-padded names keep the order: i 8 gives "09 - Stage" and i 9 gives "10 - Stage".
			stage.gameObject.name = (i < 9 ? "0" : string.Empty) + (i+1) + " - Stage";
			if (!stage.gameObject.activeSelf)
				stage.gameObject.SetActive(true);
			stages.Add(stage);
		}
		grid.Reposition();
	}
}
