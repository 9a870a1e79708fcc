using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// a purpose driven class for pooling monobehaviours.
/// </summary>
/// <typeparam name="T"></typeparam>
public class MonoBehaviourPool<T> : ComponentPool<T> where T : MonoBehaviour
{
	/// <summary>
	/// Disable and Activate are assigned before the loop, so the base MakeNew and Get use them on
	/// the pooled behaviours.
	/// </summary>
	public MonoBehaviourPool(GameObject attachedObject, int initialSize, Func<T> Constructor = null, Action<T> Recycler = null)
	{
		pool = new HashSet<T>();
		this.attachedObject = attachedObject;
		this.Constructor = Constructor;
		this.Recycler = Recycler;
		this.Disabler = Disable;
		this.Activator = Activate;

		for (int i = 0; i < initialSize; i++)
		{
			T newObject = MakeNew ();
			// ComponentPool.MakeNew does not call Disabler, so the new behaviour is switched off
			// here explicitly.
			newObject.enabled = false;
			pool.Add (newObject);
		}
	}

	/// <summary>
	/// activate the monobehaviour!
	/// </summary>
	/// <param name="behaviour"></param>
	public void Activate(T behaviour)
	{
		behaviour.enabled = true;
	}

	/// <summary>
	/// kill the monobehaviour!
	/// </summary>
	/// <param name="behaviour"></param>
	public void Disable(T behaviour)
	{
		// Pending Invoke calls and coroutines are stopped before disabling, because disabling
		// alone does not cancel Invoke.
		behaviour.CancelInvoke ();
		behaviour.StopAllCoroutines ();
		behaviour.enabled = false;
	}
}
