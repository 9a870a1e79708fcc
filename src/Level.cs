/*
 * Holds one level's settings and earned points, which are stored in PlayerPrefs under a key built
 * from the stage and level index. The level counts as locked while the game-wide point total is
 * below requiredPoints. A change of points raises OnPointsChange and, when the lock state flips,
 * the lock events.
 */
using UnityEngine;
using System;

public class Level : Lockable {
	public delegate void LevelHandler(Level level);
	
	[SerializeField]
	private int index;
	[SerializeField]
	private int time = 60;
	[SerializeField]
	private int requiredPoints;
	private int earnedPoints;
	
	public event LevelHandler OnPointsChange;
	
	public int Index {
		get {
			return index;
		}
	}
	
	public int Time {
		get {
			return time;
		}
	}
	
	public int RequiredPoints {
		get {
			return requiredPoints;
		}
	}
	
	public int EarnedPoints {
		get {
			return earnedPoints;
		}
	}
	
	public override bool IsLocked {
		get {
			return AppLogic.Instance.Game.EarnedPointCount < requiredPoints;
		}
	}
	
	public int RemainingPointCount {
		get {
			// 10 required with 7 earned gives 3, and 12 earned gives 0.
			var remaining = requiredPoints - AppLogic.Instance.Game.EarnedPointCount;
			return remaining > 0 ? remaining : 0;
		}
	}
	
	public override void Init() {
		if (IsLocked)
			Lock();
		else
			Unlock();
	}
	
	public virtual void Load(int stageIndex) {
		// Stage 2, level 5 reads the key stage_2_level_5_points, and gets 0 when that key is
		// absent.
		earnedPoints = PlayerPrefs.GetInt(string.Format("stage_{0}_level_{1}_points", stageIndex, index), 0);
	}
	
	public virtual void SetPoints(int stageIndex, int count, bool autoSave = true) {
		// The lock state is compared before and after the change, so Lock or Unlock fires only
		// when the state really flips.
		var wasLocked = IsLocked;
		
		// The count is clamped to 0..MaxPointsPerLevel, so with the default of 3 a count of 5
		// stores 3.
		earnedPoints = Mathf.Clamp(count, 0, AppLogic.Instance.Game.MaxPointsPerLevel);
		
		if (OnPointsChange != null)
			OnPointsChange(this);
		
		var isLocked = IsLocked;
		if (isLocked != wasLocked) {
			if (isLocked)
				Lock();
			else
				Unlock();
		}
		
		if (autoSave)
			Save(stageIndex, earnedPoints);
	}

	public virtual void Save(int stageIndex, int points, bool autoSave = true) {
		PlayerPrefs.SetInt(string.Format("stage_{0}_level_{1}_points", stageIndex, index), points);
		if (autoSave)
			PlayerPrefs.Save();
	}
}
