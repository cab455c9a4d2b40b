using UnityEngine;

/// <summary>
/// Distance checks for drags. z is the game's layering, so only x and y count.
/// </summary>
public static class DragChecking
{
	public static bool IsReach(Vector3 a, Vector3 b, float distance)
	{
		return Vector2.Distance(new Vector2(a.x, a.y), new Vector2(b.x, b.y)) < distance;
	}
}
