/// <summary>
/// Records a float time with an integer injury length and an injury type code.
/// </summary>
public class cInjInfo
{
	public float time;
	public int injLen;
	public int injType;
	public cInjInfo( float time, int injLen, int injType )
	{
		this.time = time;
		this.injLen = injLen;
		this.injType = injType;
	}
}
