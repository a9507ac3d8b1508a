/// <summary>
/// Result of v3d.minPathToLine: the intercept is start + vStartToIntercept, the foot of the
/// perpendicular from the point.
/// </summary>
public class cMinPath
{
	public v3d vStartToIntercept;
	public float dStartToIntercept;
	public float dPointToIntercept;
}
