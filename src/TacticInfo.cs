/// <summary>
/// A side's live tactics during a match, as the tactics AI sees them: the instructions, the
/// current arrangement (plyix: lineup slot of each of the 18 squad players), fitness, and the
/// substitutions, injuries and red cards so far. Player references are 0-based slot numbers.
/// </summary>
public class TacticInfo
{
	public TacticInfo()
	{
		for (int i = 0; i < 18; i++)
		{
			this.subsmade[i] = new SubOffInfo();
			this.injinfo[i] = new PlayerOffInfo();
			this.redinfo[i] = new PlayerOffInfo();
		}
	}

	public int formationid;
	public int captain;
	public int penaltytaker;
	public int deadballtaker;
	public int cornertaker;
	public int passingstyleid;
	public int mentality;
	public int tacklingstyle;
	public int targetman;
	public int playmaker;
	public int pressingid;
	public int tempoid;
	public int attackingstyle;
	public bool counterattack;
	public bool menbehindball;
	public bool tightmarking;
	public bool playoffside;
	public bool useplaymaker;
	public bool usetargetman;
	public int[] plyix = new int[18];
	public int[] plyrinst = new int[11];
	public int[] fitness = new int[18];
	public int numsubsmade;
	public SubOffInfo[] subsmade = new SubOffInfo[18];
	public int numinj;
	public PlayerOffInfo[] injinfo = new PlayerOffInfo[18];
	public int numreds;
	public int numreds_opp;
	public PlayerOffInfo[] redinfo = new PlayerOffInfo[18];
}
