/*
 * Defines the match and club records used across the game: timed match events, substitutions,
 * formation changes, shortlist notes, per-player status, retirement settings, match ban history
 * and a balance sheet. Only PlayerStatusInfo.Init has logic, and it fills the status dictionary it
 * is given by calling Player's Calc methods for the current user's managed club. BalanceSheet
 * figures are summed by ManagerProfile.CalculateFinancialConfidence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Base for Goal, Assist and Injury, which add their own type (and, for Injury, a length) to the
/// player id and time.
/// </summary>
public class GameEvent
{
	public int playerid;
	public int time;
}

public class Goal : GameEvent
{
	public int type;
}

public class Assist : GameEvent
{
	public int type;
}

public class Injury : GameEvent
{
	public int length;
	public int type;
}

public class Sub
{
	public int playeronid;
	public int playeroffid;
	public int time;
}

public class Formation
{
	public int formationid;
	public int clubid;
	public int time;
}

public class PlayerShortlist
{
	public DateTime date;
	public string notes;
}

/// <summary>
/// These are only defaults for a new entry; Init overwrites fitness, morale, contract, wages and
/// transfer status straight away.
/// </summary>
public class PlayerStatusInfo
{
	public int shirtNum;
	public int fitness = 100;
	public int morale = 4;
	public int happiness = 10;
	public int contract = 2;
	public int settled;
	public int complacency;
	public int handlingPressure;
	public int relationshipToManager;
	public int wages;
	public int transferStatus;
	public DateTime lastBidDate = DateTime.MinValue;
	public bool firstTeam = false;
	public bool retirementWarned = false;
	public bool injuryWarned = false;
	public int transferStatusForeseen;
	public DateTime transferDate;

	/// <summary>
	/// With shirt number 0, takes one more than the largest shirt number already in the dictionary,
	/// or 1 if there is none. An existing entry is kept and its derived fields refreshed.
	/// </summary>
	public static void Init(Dictionary<int, PlayerStatusInfo> playerStatus, int playerid, int shirtnum)
	{
		// Read first, so Init needs a managed club for g_currUser even when only the shirt number
		// changes; the id is used only by CalcWages.
		int clubId = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
		if(shirtnum == 0)
		{
			shirtnum = 0;
			// Scans every entry, including this player's own if it is present. Example: existing
			// numbers 1, 7 and 12 leave 12, which becomes 13 below.
			foreach(int num in playerStatus.Keys)
			{
				if(playerStatus[num].shirtNum > shirtnum)
				{
					shirtnum = playerStatus[num].shirtNum;
				}
			}
			shirtnum++;
		}
		if(!playerStatus.ContainsKey(playerid))
		{
			playerStatus.Add(playerid, new PlayerStatusInfo());
		}
		playerStatus[playerid].shirtNum = shirtnum;
		// Each Calc call gets DateTime.MinValue as its date argument.
		playerStatus[playerid].fitness = Player.CalcFitness(playerid, DateTime.MinValue);
		playerStatus[playerid].morale = Player.CalcMorale(playerid, DateTime.MinValue);
		playerStatus[playerid].contract = Player.CalcContract(playerid, DateTime.MinValue);
		playerStatus[playerid].wages = Player.CalcWages(playerid, clubId, DateTime.MinValue);
		playerStatus[playerid].transferStatus = Player.CalcTransferStatus(playerid, DateTime.MinValue);
	}
}

public class PlayerRetirementData
{
	/// <summary>
	/// Stores the given dictionary reference, replacing the empty one the field starts with.
	/// </summary>
	public PlayerRetirementData(int mode, Dictionary<string, int[]> range)
	{
		this.mode = mode;
		this.range = range;
	}
	
	public int mode;
	public Dictionary<string, int[]> range = new Dictionary<string, int[]>();
}

public class MatchBanHistory
{
	public DateTime Date;
	public int Length;
}

public class MatchBanHistoryArray
{
	/// <summary>
	/// Starts at length zero; the indexer only reads and writes existing slots, so growing it means
	/// assigning a new array.
	/// </summary>
	public MatchBanHistory[] Array = new MatchBanHistory[0];
	
	public MatchBanHistory this[int index]
	{
		get { return this.Array[index]; }
		set { this.Array[index] = value; }
	}
	
	public int Length()
	{
		return this.Array.Length;
	}
	
	/// <summary>
	/// LINQ Contains uses default equality, which for this class, having no Equals override, is
	/// reference identity: a copy with equal values is not found.
	/// </summary>
	public bool Contains(MatchBanHistory item)
	{
		return this.Array.Contains<MatchBanHistory> (item);
	}
}

public class BalanceSheet
{
	public double PlayerWages;

	public double SeasonTicketReceipts;

	public double TVRevenue;

	public double Sponsor;

	public double Merchandise;

	public double GateReceipts;

	public double CashInjection;

	public double TransfersIn;

	public double PrizeMoney;

	public double OtherIncome;

	public double GroundMaintenance;

	public double TransfersOut;

	public double OtherOutgoings;

	public double StaffWages;

	public double TrainingGround;

	public double YouthAcademy;

	public double Administration;

	public double Overheads;
}
