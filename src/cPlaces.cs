/// <summary>
/// Fixed spots on the pitch, filled by cSoccerEngine.createPlaces from the pitch size and
/// cMatchSetup.dimensions. Origin is the centre spot, x runs along the pitch and y across it.
/// Arrays of two hold the spot at the x = -52 end first, then the x = 52 end.
/// </summary>
public class cPlaces
{
	public v3d[] goal;
	public v3d[] frontPost;
	public v3d[] backPost;
	public v3d[] penaltySpot;
	public cRect[] penaltyArea;
	public v3d[] topCorner;
	public v3d[] bottomCorner;
	/// <summary>
	/// The corner at (+x, +y); the others follow by changing signs.
	/// </summary>
	public v3d corner;
	public v3d centreSpot;
	public v3d tunnel;
	public v3d[] bench;
	public v3d[] subEntrance;
}
