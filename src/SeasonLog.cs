/*
 * Logs one season of an association: a promotion record per league, the cup winner and match bans.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Runtime.Serialization.Formatters.Binary;
public class SeasonLog
{
	public SeasonLog() : this(-1, null)
	{
	}

	/// <summary>
	/// Adds one PromotionLog for each league in g_LeagueData with this association id, in key
	/// enumeration order; the parameterless form passes -1 and a null season id.
	/// </summary>
	public SeasonLog(int associd, string seasonid)
	{
		foreach (int key in Game.instance.g_LeagueData.Keys)
		{
			if (Game.instance.g_LeagueData[key].AssociationID == associd)
			{
				this.Leagues.Add(new PromotionLog());
			}
		}
		this.SeasonID = seasonid;
	}

	public string SeasonID;

	public List<PromotionLog> Leagues = new List<PromotionLog>();

	/// <summary>
	/// Stays -1 until a winner is set.
	/// </summary>
	public int CupWinners = -1;

	public Dictionary<int, int> MatchBan = new Dictionary<int, int>();
}
