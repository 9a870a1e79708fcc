using UnityEngine;

public static class TransformExtensions
{
	/// <summary>
	/// Changes only the y of the local scale.
	/// </summary>
	public static void SetLocalScaleY(this Transform transform, float y)
	{
		transform.localScale = new Vector3(transform.localScale.x, y, transform.localScale.z);
	}
}
