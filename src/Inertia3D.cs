using System;

/// <summary>
/// An Inertia per axis; Range3D.LimitLoop wraps each one in its range.
/// </summary>
[Serializable]
public class Inertia3D
{
	/// <summary>
	/// The x.
	/// </summary>
	public Inertia x = new Inertia();

	/// <summary>
	/// The y.
	/// </summary>
	public Inertia y = new Inertia();

	/// <summary>
	/// The z.
	/// </summary>
	public Inertia z = new Inertia();
}
