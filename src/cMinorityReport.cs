/// <summary>
/// Holds an enabled flag, a change flag, and a start and end time.
/// </summary>
public class cMinorityReport{
	
	public bool enabled = true;
	public bool hasChanges = false;
	public float startTime;
	public float endTime;
	
	public cMinorityReport()
	{
	}
}
