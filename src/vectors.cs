/*
 * Small data holders: a 2D point, a float min/max pair, and match period boundaries stored as
 * minutes times 60.
 */
using UnityEngine;

public class v2d
{
	public float x;
	public float y;

	public v2d(float x = 0, float y = 0)
	{
		this.x = x;
		this.y = y;
	}
}

/******************/

public class cRange
{
	public float min;
	public float max;

	public cRange(float min, float max)
	{
		this.min = min;
		this.max = max;
	}
}

public class cPeriods
{
    public float halfTime = 45f * 60f;
    public float fullTime = 90f * 60f;
    public float etHalfTime = 105f * 60f;
    public float etFullTime = 120f * 60f;
}
