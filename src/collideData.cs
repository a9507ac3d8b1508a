/// <summary>
/// Nearest hit found so far while p3d.collidePoints sweeps one segment: ratio is the fraction
/// along the segment (1 means no hit), postIndex 0 or 1 a post, 2 the bar, -1 a line.
/// </summary>
public class collideData
{
	public float ratio = 1f;
	public int postIndex = -1;
	public v3d pos;
	public v3d normal;
}
