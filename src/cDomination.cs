/// <summary>
/// Pairs a homeAway string with a float time, both set once by the constructor.
/// </summary>
public class cDomination
{
	public string homeAway;
	public float time;
	public cDomination( string homeAway, float time )
	{
		this.homeAway = homeAway;
		this.time = time;
	}
}
