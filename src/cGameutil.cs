/// <summary>
/// Small numeric helpers shared by the match engine.
/// </summary>
public static class cGameutil
{
	/// <summary>
	/// Picks by attacking direction: forward for a side attacking towards +x (direction 1),
	/// backward for one attacking towards -x. convertGoalDir(dir, 0, 1) is the index of the end a
	/// side defends; convertGoalDir(dir, 1) the index of the end it attacks.
	/// </summary>
	public static int convertGoalDir(int goalDirection, int forward, int backward = 0)
	{
		return goalDirection > 0 ? forward : backward;
	}

	/// <summary>
	/// Reads a piecewise linear curve given as x0, y0, x1, y1, ... with x rising; outside the
	/// listed x range the end values hold.
	/// </summary>
	public static float scoreFromArray(float x, float[] points)
	{
		int n = points.Length / 2;
		if (n == 0)
		{
			return 0f;
		}
		if (x <= points[0])
		{
			return points[1];
		}
		for (int i = 1; i < n; i++)
		{
			float x1 = points[i * 2];
			if (x <= x1)
			{
				float x0 = points[i * 2 - 2], y0 = points[i * 2 - 1], y1 = points[i * 2 + 1];
				return x1 > x0 ? y0 + (y1 - y0) * (x - x0) / (x1 - x0) : y1;
			}
		}
		return points[n * 2 - 1];
	}

	/// <summary>
	/// Maps value from inFrom..inTo onto outFrom..outTo, clamped to the ends; inFrom may be the
	/// larger, which turns the scale round (limitRange(t, 2, 0, 0, 1) is 1 at 0 and 0 from 2 on).
	/// </summary>
	public static float limitRange(float value, float inFrom, float inTo, float outFrom, float outTo)
	{
		if (inFrom == inTo)
		{
			return value < inFrom ? outFrom : outTo;
		}
		float f = (value - inFrom) / (inTo - inFrom);
		f = f < 0f ? 0f : (f > 1f ? 1f : f);
		return outFrom + (outTo - outFrom) * f;
	}

	/// <summary>
	/// True when point lies within rect's x and z ranges, that is inside the upright rectangle
	/// (y ignored); the goal mouth test passes (y, 0, z) of the ball as point.
	/// </summary>
	public static bool inVerticalRectX(v3d point, cRect rect)
	{
		return point.vx >= rect.topLeft.vx && point.vx <= rect.bottomRight.vx && point.vz >= rect.topLeft.vz && point.vz <= rect.bottomRight.vz;
	}
}
