/*
 * Holds a stage's levels, found among its child components and sorted by Index, and passes this
 * stage's index when they save or load. Its lock rule matches Level's: the stage is locked while
 * the game-wide total is below requiredPoints. The navigation helpers work on list position,
 * looked up from a level's Index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public abstract class Stage<T> : Lockable where T : Level {
	[SerializeField]
	private int index;
	[SerializeField]
	private int requiredPoints;
	private List<T> levels;
	
	protected Stage() {
	}
	
	protected virtual void Awake() {
		// Sorting makes list position follow Index, and GetNextLevel and IsFirstLevel/IsLastLevel
		// depend on that order.
		levels = this.GetComponentsInChildren<T>().ToList();
		levels.Sort((x, y) => x.Index.CompareTo(y.Index));
	}
	
	public int Index {
		get {
			return index;
		}
	}
	
	public int RequiredPoints {
		get {
			return requiredPoints;
		}
	}
	
	public List<T> Levels {
		get {
			return levels;
		}
	}
	
	public int LevelCount {
		get {
			return levels.Count;
		}
	}
	
	public int EarnedPointCount {
		get {
			var count = 0;
			foreach (Level l in levels)
				count += l.EarnedPoints;
			return count;
		}
	}
	
	public int TotalPointCount {
		get {
			// 8 levels at 3 points each give 24.
			return LevelCount * AppLogic.Instance.Game.MaxPointsPerLevel;
		}
	}
	
	public override bool IsLocked {
		get {
			return AppLogic.Instance.Game.EarnedPointCount < requiredPoints;
		}
	}
	
	public int RemainingPointCount {
		get {
			var remaining = requiredPoints - AppLogic.Instance.Game.EarnedPointCount;
			return remaining > 0 ? remaining : 0;
		}
	}
	
	public override void Init() {
		if (IsLocked)
			Lock();
		else
			Unlock();
		
		// The levels initialize after the stage has raised its own lock event.
		levels.ForEach(l => l.Init());
	}

	public virtual void Load() {
		levels.ForEach(l => l.Load(index));
	}
	
	public T GetLevel(int levelIndex) {
		// Returns null for an Index that no level has.
		return levels.FirstOrDefault(l => l.Index == levelIndex);
	}

	public T GetNextLevel(T level) {
		return GetNextLevel(level.Index);
	}

	public T GetNextLevel(int currentLevelIndex) {
		// Uses currentLevelIndex plus one as a list position; with indexes 0..n-1 that is the
		// following level, and it throws past the last one.
		return levels[currentLevelIndex + 1];
	}

	public bool IsFirstLevel(int levelIndex) {
		return IsFirstLevel(GetLevel(levelIndex));
	}

	public bool IsFirstLevel(T level) {
		return level == levels.First();
	}

	public bool IsLastLevel(int levelIndex) {
		return IsLastLevel(GetLevel(levelIndex));
	}

	public bool IsLastLevel(T level) {
		return level == levels.Last();
	}
	
	public void LoadScore(int levelIndex) {
		LoadScore(GetLevel(levelIndex));
	}
	
	public void LoadScore(T level) {
		level.Load(index);
	}
	
	public void SaveScore(int levelIndex, int points, bool autoSave = true) {
		SaveScore(GetLevel(levelIndex), points, autoSave);
	}
	
	public void SaveScore(T level, int points, bool autoSave = true) {
		level.Save(index, points, autoSave);
	}
}
