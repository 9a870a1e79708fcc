using System;

/// <summary>
/// A value that moves towards its target; Range.LimitLoop wraps both together.
/// </summary>
[Serializable]
public class Inertia
{
	/// <summary>
	/// The current value.
	/// </summary>
	public float value;

	/// <summary>
	/// The value it moves towards.
	/// </summary>
	public float target;
}
