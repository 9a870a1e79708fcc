using UnityEngine;

public static class GameObjectExtensions
{
	/// <summary>
	/// Sets the layer of the object and of all its children, inactive ones too.
	/// </summary>
	public static void SetLayerRecursively(this GameObject go, int layer)
	{
		foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
		{
			t.gameObject.layer = layer;
		}
	}

	/// <summary>
	/// Puts the object at its parent's origin, unrotated, at scale one.
	/// </summary>
	public static void ResetTransform(this GameObject go)
	{
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
	}
}
