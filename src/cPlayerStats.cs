/// <summary>
/// Per-player integer counters start at zero, while fitness starts at 100 and perf at -1.
/// </summary>
public class cPlayerStats
{
	public int gl;
	public int og;
	public int asst;
	public int pass;
	public int cpass;
	public int shot;
	public int shotot;
	public int tackle;
	public int wtackle;
	public int inter;
	public int fit;
	public int foul;
	public int yc;
	public int rc;
	public int type;
	public float fitness = 100.0f;
	public float perf = -1.0f;
}
