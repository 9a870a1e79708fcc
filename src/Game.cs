/*
 * Base for a game made of stages of levels that are found as child components. On Start it loads
 * and initializes them, then raises OnLoaded, and it saves when destroyed. CurrentStage and
 * CurrentLevel are set from outside and drive GetNextLevel, which steps within a stage or into the
 * next stage. Point totals add up over every stage and level.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public abstract class Game<T, U> : MonoBehaviour where T : Stage<U> where U : Level {
	public delegate void GameHandler(Game<T, U> sender);
	
	[SerializeField]
	private int maxPointsPerLevel = 3;
	private List<T> stages;
	private T currentStage;
	private U currentLevel;
	private bool loaded;
	
	public event GameHandler OnLoaded;
	
	protected Game() {
	}
	
	protected virtual void Awake() {
	}
	
	protected virtual void Start() {
		Init();
	}

	protected virtual void OnDestroy() {
		Save();
	}
	
	public List<T> Stages {
		get {
			return stages;
		}
	}
	
	public int StageCount {
		get {
			return stages.Count;
		}
	}
	
	public int LevelCount {
		get {
			var count = 0;
			foreach (Stage<U> s in stages)
				count += s.LevelCount;
			return count;
		}
	}
	
	public int EarnedPointCount {
		get {
			var count = 0;
			foreach (Stage<U> s in stages)
				count += s.EarnedPointCount;
			return count;
		}
	}
	
	public int MaxPointsPerLevel {
		get {
			return maxPointsPerLevel;
		}
	}
	
	public T CurrentStage {
		get {
			return currentStage;
		}
		set {
			currentStage = value;
		}
	}
	
	public U CurrentLevel {
		get {
			return currentLevel;
		}
		set {
			currentLevel = value;
		}
	}
	
	public bool Loaded {
		get {
			return loaded;
		}
	}
	
	protected virtual void Init() {
		// GetNextStage indexes this list by stage Index plus one, so a stage's Index must match
		// its position here.
		stages = GetComponentsInChildren<T>().ToList();
		Load();
				
		loaded = true;
		if (OnLoaded != null)
			OnLoaded(this);
	}
	
	protected virtual void Load() {
		// All stages load their saved points before any stage initializes, because lock state is
		// computed from the game-wide point total.
		stages.ForEach(s => s.Load());
		stages.ForEach(s => s.Init());
	}
	
	protected virtual void Save() {
	}
	
	/// <summary>
	/// The ref parameters are neither read nor written, and the result comes only from CurrentStage
	/// and CurrentLevel. On the last level of stage 0 of two, it returns level 0 of stage 1. After
	/// the game's last level, it returns null.
	/// </summary>
	public U GetNextLevel(ref int stage, ref int level, ref int sceneIndex) {
		if (currentStage.IsLastLevel(currentLevel)) {
			if (!IsLastLevel(currentStage, currentLevel)) {
				return GetNextStage(currentStage).GetLevel(0);
			} else
				return null;
		}
		
		return currentStage.GetNextLevel(currentLevel);
	}
	
	public T GetStage(int index) {
        // Returns null when no stage has that Index.
        return stages.FirstOrDefault(s => s.Index == index);
    }

    public T GetNextStage(T stage) {
        return GetNextStage(stage.Index);
    }

    public T GetNextStage(int currentStageIndex) {
        return stages[currentStageIndex + 1];
    }

    public bool IsFirstLevel(int stageIndex, int levelIndex) {
        var stage = GetStage(stageIndex);
        return IsFirstLevel(stage, stage.GetLevel(levelIndex));
    }

    public bool IsFirstLevel(T stage, U level) {
        return stage == stages.First() && stage.IsFirstLevel(level);
    }

    public bool IsLastLevel(int stageIndex, int levelIndex) {
        var stage = GetStage(stageIndex);
        return IsLastLevel(stage, stage.GetLevel(levelIndex));
    }

    public bool IsLastLevel(T stage, U level) {
        return stage == stages.Last() && stage.IsLastLevel(level);
    }
}
