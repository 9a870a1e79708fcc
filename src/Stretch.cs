/*
 * Base for components that resize something on every Update, using the UIRoot found among the
 * parents.
 */
using UnityEngine;

public abstract class Stretch : MonoBehaviour
{
	protected UIRoot uiRoot;

	protected virtual void Awake()
	{
		uiRoot = NGUITools.FindInParents<UIRoot>(base.gameObject);
	}

	protected virtual void Update()
	{
		DoStretch();
	}

	public abstract void DoStretch();
}
