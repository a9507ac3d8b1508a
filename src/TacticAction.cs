/*
 * Holds a team's tactical settings: formation, set piece takers, style choices and on/off
 * switches, plus per-player slots.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Runtime.Serialization.Formatters.Binary;

public class TacticAction
{
	
	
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
	/// <summary>
	/// Fixed at 18 slots for plyix and 11 for plyrinst, all starting at 0; an index past either
	/// bound throws.
	/// </summary>
	public int[] plyix = new int[18];
	public int[] plyrinst = new int[11];
}
