using UnityEngine;
using System;

/// <summary>
/// Range.
/// </summary>
[Serializable]
public class Range
{
	/// <summary>
	/// The minimum.
	/// </summary>
	public float min;

	/// <summary>
	/// The max.
	/// </summary>
	public float max;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="Range"/> class.
	/// </summary>
	/// <param name='min'>
	/// Minimum.
	/// </param>
	/// <param name='max'>
	/// Max.
	/// </param>
	public  Range (float min = 0, float max = 0)
	{
		this.min = min;
		this.max = max;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="Range"/> class.
	/// </summary>
	/// <param name='limits'>
	/// Limits.
	/// </param>
	public  Range (Vector2 limits)
	{
		this.min = limits.x;
		this.max = limits.y;
	}	

	/// <summary>
	/// Initializes a new instance of the <see cref="Range"/> class.
	/// </summary>
	/// <param name='range'>
	/// Range.
	/// </param>
	public  Range (Range range)
	{
		this.min = range.min;
		this.max = range.max;
	}	

	/// <summary>
	/// Lerp the specified value.
	/// </summary>
	/// <param name='value'>
	/// Value.
	/// </param>
	public  float Lerp (float value)
	{
		// Mathf.Lerp clamps value to 0..1, so the result stays in min..max; for (2,6), Lerp(0.25)
		// is 3.
		return Mathf.Lerp(min, max, value);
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
	public  float InverseLerp (float value)
	{
		// The result is clamped to 0..1; for (2,6), InverseLerp(3) is 0.25. A zero-width range
		// returns 0.
		return Mathf.InverseLerp(min, max, value);
	}

	/// <summary>
	/// Contains the specified value.
	/// </summary>
	/// <param name='value'>
	/// Value.
	/// </param>
	public  bool Contains (float value)
	{
		// Both ends are exclusive, so Contains(min) and Contains(max) are false, unlike Limit,
		// which keeps them.
		return (value > min && value < max);
	}

	/// <summary>
	/// Intersects the specified range.
	/// </summary>
	/// <param name='range'>
	/// Range.
	/// </param>
	public bool Intersects (Range range)
	{
		// Touching ranges count: (0,1) and (1,2) intersect, and their Intersection is (1,1).
		return Mathf.Min(max, range.max) >= Mathf.Max(min, range.min);
	}

	/// <summary>
	/// Intersection the specified range.
	/// </summary>
	/// <param name='range'>
	/// Range.
	/// </param>
	public Range Intersection (Range range)
	{
		if (Intersects(range)) {
						return new Range (Mathf.Max (min, range.min), Mathf.Min (max, range.max));
				} else {
						// With no overlap the result is (0,0).
						return new Range ();
				}
	}

	/// <summary>
	/// Similarity the specified range.
	/// </summary>
	/// <param name='range'>
	/// Range.
	/// </param>
	public float Similarity (Range range)
	{
		// Overlap length over the span covering both ranges: (0,4) and (2,6) give 2/6, about 0.33.
		// Disjoint ranges give a negative ratio that clamps to 0.
		return Mathf.Clamp01((Mathf.Min(max, range.max) - Mathf.Max(min, range.min)) / (Mathf.Max(max, range.max) - Mathf.Min(min, range.min)));
	}
	
	/// <summary>
	/// Gets the random.
	/// </summary>
	/// <returns>
	/// The random.
	/// </returns>
	public  float GetRandom ()
	{
		// The float overload of Random.Range can return either end.
		return UnityEngine.Random.Range(min, max);;
	}

	/// <summary>
	/// Limit the specified value.
	/// </summary>
	/// <param name='value'>
	/// Value.
	/// </param>
	public  float Limit (float value)
	{
		if (value < min)
		{
			return min;
		}
		else if (value > max)
		{
			return max;
		}

		return value;
	}
	
	/// <summary>
	/// Limit the specified value.
	/// </summary>
	/// <param name='value'>
	/// Value.
	/// </param>
	public  float LimitLoop (float value)
	{
		if (value < min)
		{
			// Wraps by one span at most: for (0,10), -3 gives 7 and 12 gives 2, but -13 gives -3,
			// still below min.
			return max - (min - value);
		}
		else if (value > max)
		{
			return min + (value - max);
		}
		
		return value;
	}

	/// <summary>
	/// Limit Loop the specified inertia.
	/// </summary>
	/// <param name='inertia'>
	/// Inertia.
	/// </param>
	public  void LimitLoop (Inertia inertia)
	{
		// Only target is tested, but value is shifted by the same amount so the gap between them
		// is kept. For (0,360), target 370 and value 365 become 10 and 5.
		if (inertia.target < min)
		{
			inertia.value = max - (min - inertia.value);
			inertia.target = max - (min - inertia.target);
		}
		else if (inertia.target > max)
		{
			inertia.value = min + (inertia.value - max);
			inertia.target = min + (inertia.target - max);
		}
	}
	
	/// <summary>
	/// Tos the string.
	/// </summary>
	/// <returns>
	/// The string.
	/// </returns>
	public override string ToString ()
	{
		return "( "+min+" , "+max+" )";
	}
}
