/*
 * Holds one team's match counters and event records, with no logic of its own.
 */
using System.Collections.Generic;

public class cTeamStats
{
	public int score;
	public float poss;
	public int pass;
	public int cpass;
	public int shot;
	public int shotot;
	public int touch;
	public int corner;
	public int yc;
	public int rc;
	public int shootout;
	public cPlayerStats[] playerStats;
	public List<int> scorerIDs = new List<int>();
	/// <summary>
	/// scorerInfo, ycInfo and injInfo start with 19 null slots (indexes 0 to 18), so each slot
	/// needs a new list before Add. rcInfo instead starts as 19 zeros, and playerStats stays null
	/// until assigned.
	/// </summary>
	public List<cScorerInfo>[] scorerInfo = new List<cScorerInfo>[19];

	public List<int> ycIDs = new List<int>();
	public List<float>[] ycInfo = new List<float>[19];

	public List<int> rcIDs = new List<int>();
	public float[] rcInfo = new float[19];

	public List<int> injIDs = new List<int>();
	public List<cInjInfo>[] injInfo = new List<cInjInfo>[19];
	public List<cSubStats> sub = new List<cSubStats>();
	public int type;
}
