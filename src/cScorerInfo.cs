/// <summary>
/// Records a goal's float time, its integer goalType code and the assister's number.
/// </summary>
public class cScorerInfo
{
	public float time;
	public int goalType;
	public int assister;
	public cScorerInfo( float time, int goalType, int assister )
	{
		this.time = time;
		this.goalType = goalType;
		this.assister = assister;
	}
}
