using UnityEngine;
using System.Collections.Generic;

public static class PointSimplifier
{
	/// <summary>
	/// Ramer-Douglas-Peucker: keeps the points from first to last (-1 means the final point) that
	/// lie further than tolerance from the line between the points kept around them. Both end
	/// points are always kept.
	/// </summary>
	public static List<Vector2> RamerDouglasPeucker(List<Vector2> points, float tolerance, int first, int last)
	{
		if(last < 0)
			last = points.Count - 1;
		List<Vector2> kept = new List<Vector2>();
		if(last < first)
			return kept;
		kept.Add(points[first]);
		KeepBetween(points, tolerance, first, last, kept);
		if(last > first)
			kept.Add(points[last]);
		return kept;
	}

	static void KeepBetween(List<Vector2> points, float tolerance, int first, int last, List<Vector2> kept)
	{
		float farthest = 0;
		int index = -1;
		for(int i = first + 1; i < last; i++)
		{
			float distance = DistanceToLine(points[i], points[first], points[last]);
			if(distance > farthest)
			{
				farthest = distance;
				index = i;
			}
		}
		if(index < 0 || farthest <= tolerance)
			return;
		KeepBetween(points, tolerance, first, index, kept);
		kept.Add(points[index]);
		KeepBetween(points, tolerance, index, last, kept);
	}

	static float DistanceToLine(Vector2 point, Vector2 a, Vector2 b)
	{
		Vector2 line = b - a;
		Vector2 offset = point - a;
		if(line.magnitude == 0)
			return offset.magnitude;
		return Mathf.Abs(line.x * offset.y - line.y * offset.x) / line.magnitude;
	}
}
