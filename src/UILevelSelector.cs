/*
 * Fills a grid with level tiles for the current stage, taken from a pool of prefab copies. Each
 * tile is bound to its Level, and the grid is repositioned at the end of the frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(UIAnimatedWindow))]
public abstract class UILevelSelector<T> : MonoBehaviour where T : UILevel<Level> {
	protected IPool<GameObject> pool;
	[SerializeField]
	protected UIGrid grid;
	[SerializeField]
	protected GameObject levelPrefab;
	protected UIAnimatedWindow window;
	protected List<T> levels = new List<T>();
	
	protected virtual void Awake() {
		window = GetComponent<UIAnimatedWindow>();
		if (grid)
			pool = new GameObjectPool(grid.gameObject, levelPrefab, true, 7);
	}
	
	protected virtual void Start() {
	}
	
	public UIAnimatedWindow Window {
		get {
			return window;
		}
	}
	
	/// <summary>
	/// Old tiles go back to the pool before new ones are taken, and nothing loads without a grid.
	/// </summary>
	public virtual void Load() {
		if (!grid)
			return;
		
		foreach (var level in levels) {
			pool.Return(level.gameObject);
		}
		StartCoroutine(DelayLoad());
	}
	
	private IEnumerator DelayLoad() {
		levels.Clear();
		for (var i = 0; i < AppLogic.Instance.Game.CurrentStage.LevelCount; ++i) {
			var level = pool.Get().GetComponent<T>();
			level.Data = AppLogic.Instance.Game.CurrentStage.GetLevel(i);
			// Names are zero-padded so they sort in order: i 0 gives "01 - Level" and i 9 gives
			// "10 - Level".
			level.gameObject.name = (i < 9 ? "0" : string.Empty) + (i+1) + " - Level";
			if (!level.gameObject.activeSelf)
				level.gameObject.SetActive(true);
			levels.Add(level);
		}
		// Reposition runs at the end of the frame, after this frame has activated the tiles.
		yield return new WaitForEndOfFrame();
		grid.Reposition();
	}
}
