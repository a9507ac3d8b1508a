/// <summary>
/// Axis-aligned box given by two opposite corners in any order: topLeft keeps the smaller and
/// bottomRight the larger value on each axis.
/// </summary>
public class cRect
{
	public v3d topLeft;
	public v3d bottomRight;

	public cRect(v3d a, v3d b)
	{
		topLeft = new v3d(System.Math.Min(a.vx, b.vx), System.Math.Min(a.vy, b.vy), System.Math.Min(a.vz, b.vz));
		bottomRight = new v3d(System.Math.Max(a.vx, b.vx), System.Math.Max(a.vy, b.vy), System.Math.Max(a.vz, b.vz));
	}
}
