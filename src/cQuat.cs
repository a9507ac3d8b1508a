/*
 * Scales a quaternion to unit length, and returns the identity rotation when its magnitude is at
 * most Mathf.Epsilon or is 10 or more.
 */
using UnityEngine;

public class cQuat
{
	public cQuat()
	{
	}
	
	public static Quaternion Normalize(Quaternion q)
	{
		float mag = Mathf.Sqrt(q.x*q.x + q.y*q.y + q.z*q.z + q.w*q.w);
		
		if(mag > Mathf.Epsilon && mag < 10)
		{
			q.x /= mag;
			q.y /= mag;
			q.z /= mag;
			q.w /= mag;
		}
		else
		{
			q.Set(0, 0, 0, 1);
		}
		return q;
	}
}
