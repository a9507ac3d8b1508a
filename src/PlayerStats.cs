/*
 * One player's statistics row for a season, club and competition; form starts as an empty list of
 * int values.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
public class PlayerStats
{

	public int associationid;
	public string Season;
	public int ClubID;
	public string Comp;
	public int App;
	public int SubApp;
	public int GS;
	public int Ass;
	public int MoM;
	public float AvP;
	public int YC;
	public int RC;
	public int OG;
	public int CS;
	public List<int> form = new List<int>();
}
