/*
 * Base for objects locked by the rule in IsLocked: Init applies the current state, and Lock or
 * Unlock announce it through OnStateChanged.
 */
using UnityEngine;

public abstract class Lockable : MonoBehaviour {
	public delegate void StateHandler(Lockable sender, bool locked);
	
	public event StateHandler OnStateChanged;
	
	public abstract bool IsLocked {
		get;
	}
	
	public abstract void Init();
	
	protected virtual void Lock() {
		if (OnStateChanged != null)
			OnStateChanged(this, true);
	}
	
	protected virtual void Unlock() {
		if (OnStateChanged != null)
			OnStateChanged(this, false);
	}
}
