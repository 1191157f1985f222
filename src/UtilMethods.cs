using UnityEngine;

public static class UtilMethods {

	/// <summary>
	/// The angle in radians of the line from origin to target.
	/// </summary>
	public static float getAngle(Vector3 target, Vector3 origin) {
		return Mathf.Atan2(target.y - origin.y, target.x - origin.x);
	}
}
