using UnityEngine;
using System;

/// <summary>
/// Range 3 D.
/// </summary>
[Serializable]
public class Range3D {
	
	/// <summary>
	/// The x.
	/// </summary>
	public Range x;
	
	/// <summary>
	/// The y.
	/// </summary>
	public Range y;
	
	/// <summary>
	/// The z.
	/// </summary>
	public Range z;

	/// <summary>
	/// Initializes a new instance of the <see cref="Range3D"/> class.
	/// </summary>
	public  Range3D ()
	{
		// The default is a zero-width range at zero on every axis.
		x = new Range(0,0);
		y = new Range(0,0);
		z = new Range(0,0);
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="Range3D"/> class.
	/// </summary>
	/// <param name='range3D'>
	/// Range3 D.
	/// </param>
	public  Range3D (Range3D range3D)
	{
		// Each axis gets a new Range, so later edits to the source do not show up in this copy.
		x = new Range(range3D.x);
		y = new Range(range3D.y);
		z = new Range(range3D.z);
	}	

	/// <summary>
	/// Initializes a new instance of the <see cref="Range3D"/> class.
	/// </summary>
	/// <param name='x'>
	/// Range x.
	/// </param>
	/// <param name='y'>
	/// Range y.
	/// </param>
	/// <param name='z'>
	/// Range z.
	/// </param>
	public  Range3D (Range x, Range y, Range z)
	{
		// The given Range objects are stored, not copied, so later changes to them show through
		// here. Sharing one Range across axes ties those axes together.
		this.x = x;
		this.y = y;
		this.z = z;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="Range3D"/> class.
	/// </summary>
	/// <param name='limitsX'>
	/// Limits x.
	/// </param>
	/// <param name='limitsY'>
	/// Limits y.
	/// </param>
	/// <param name='limitsZ'>
	/// Limits z.
	/// </param>
	public  Range3D (Vector2 limitsX, Vector2 limitsY, Vector2 limitsZ)
	{
		x = new Range(limitsX);
		y = new Range(limitsY);
		z = new Range(limitsZ);
	}

	/// <summary>
	/// Contains the specified value.
	/// </summary>
	/// <param name='value'>
	/// Value.
	/// </param>
	public  bool Contains (Vector3 value)
	{
		// Exclusive on every axis, so a point lying on any face of the box is outside.
		return (x.Contains(value.x) && y.Contains(value.y) && z.Contains(value.z));
	}

	/// <summary>
	/// Gets the random.
	/// </summary>
	/// <returns>
	/// The random.
	/// </returns>
	public  Vector3 GetRandom ()
	{
		// Each axis is drawn independently, giving a point anywhere in the box.
		return new Vector3(x.GetRandom(), y.GetRandom(), z.GetRandom());;
	}

	/// <summary>
	/// Limit the specified value.
	/// </summary>
	/// <param name='value'>
	/// Value.
	/// </param>
	public  Vector3 Limit (Vector3 value)
	{
		// Clamps each axis separately, giving the nearest point inside the box.
		return new Vector3(x.Limit(value.x), y.Limit(value.y), z.Limit(value.z));
	}
	
	/// <summary>
	/// Limit the specified value.
	/// </summary>
	/// <param name='value'>
	/// Value.
	/// </param>
	public  Vector3 LimitLoop (Vector3 value)
	{
		// Each axis wraps on its own, so one component can wrap while the others stay put.
		return new Vector3(x.LimitLoop(value.x), y.LimitLoop(value.y), z.LimitLoop(value.z));
	}

	/// <summary>
	/// Limit Loop the specified inertia.
	/// </summary>
	/// <param name='inertia'>
	/// Inertia.
	/// </param>
	public  void LimitLoop (Inertia3D inertia)
	{
			// Each axis tests its own target, so only the axes that left their range are shifted.
			x.LimitLoop(inertia.x);
			y.LimitLoop(inertia.y);
			z.LimitLoop(inertia.z);
	}

	/// <summary>
	/// Lerp the specified value.
	/// </summary>
	/// <param name='value'>
	/// Value.
	/// </param>
	public  Vector3 Lerp (float value)
	{
		// The same t on every axis moves along the diagonal from the min corner to the max corner;
		// 0.5 gives the centre.
		return new Vector3(x.Lerp(value), y.Lerp(value), z.Lerp(value));
	}

	/// <summary>
	/// Lerp the specified valueX, valueY and valueZ.
	/// </summary>
	/// <param name='valueX'>
	/// Value x.
	/// </param>
	/// <param name='valueY'>
	/// Value y.
	/// </param>
	/// <param name='valueZ'>
	/// Value z.
	/// </param>
	public  Vector3 Lerp (float valueX, float valueY, float valueZ)
	{
		return new Vector3(x.Lerp(valueX), y.Lerp(valueY), z.Lerp(valueZ));
	}

	/// <summary>
	/// Lerp the specified value.
	/// </summary>
	/// <param name='value'>
	/// Value.
	/// </param>
	public  Vector3 Lerp (Vector3 value)
	{
		return new Vector3(x.Lerp(value.x), y.Lerp(value.y), z.Lerp(value.z));
	}
	
	/// <summary>
	/// Inverses the lerp.
	/// </summary>
	/// <returns>
	/// The lerp.
	/// </returns>
	/// <param name='value'>
	/// Value.
	/// </param>
	public  Vector3 InverseLerp (float value)
	{
		// The same scalar is measured against each axis range. For x=(0,10) and y=(0,20), 5 gives
		// 0.5 and 0.25.
		return new Vector3(x.InverseLerp(value), y.InverseLerp(value), z.InverseLerp(value));
	}
	
	/// <summary>
	/// Inverses the lerp.
	/// </summary>
	/// <returns>
	/// The lerp.
	/// </returns>
	/// <param name='valueX'>
	/// Value x.
	/// </param>
	/// <param name='valueY'>
	/// Value y.
	/// </param>
	/// <param name='valueZ'>
	/// Value z.
	/// </param>
	public  Vector3 InverseLerp (float valueX, float valueY, float valueZ)
	{
		return new Vector3(x.InverseLerp(valueX), y.InverseLerp(valueY), z.InverseLerp(valueZ));
	}

	/// <summary>
	/// Inverses the lerp.
	/// </summary>
	/// <returns>
	/// The lerp.
	/// </returns>
	/// <param name='value'>
	/// Value.
	/// </param>
	public  Vector3 InverseLerp (Vector3 value)
	{
		return new Vector3(x.InverseLerp(value.x), y.InverseLerp(value.y), z.InverseLerp(value.z));
	}

	/// <summary>
	/// Gets the minimum.
	/// </summary>
	/// <value>
	/// The minimum.
	/// </value>
	public Vector3 min {
				get {
						// Built fresh on each read from the axis ranges; changing the returned
						// vector does not change the ranges.
						return new Vector3 (x.min, y.min, z.min);
				}
	}

	/// <summary>
	/// Gets the max.
	/// </summary>
	/// <value>
	/// The max.
	/// </value>
	public Vector3 max {
				get {
						// Built fresh on each read from the axis ranges; changing the returned
						// vector does not change the ranges.
						return new Vector3 (x.max, y.max, z.max);
				}
	}
}
