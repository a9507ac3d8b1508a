/// <summary>
/// What p3d.collidePoints found: the time t of the first post, bar or line hit, where (pPos) and
/// with what velocity (pVel, rebounded for a post). boundaryInfo is {axis, side} for a line: axis
/// 0 a goal line, 1 a touchline, 2 into the goal mouth; side 1 is the positive end.
/// </summary>
public class cCollisionInfo
{
	public float t;
	public bool hitBoundary;
	public int[] boundaryInfo;
	public int postIndex = -1;
	public v3d pos;
	public v3d vel;
	public v3d pPos;
	public v3d pVel;
	public v3d p1;
	public v3d p2;
}
