/*
 * Tracks a managed club's career history and five confidence scores, derived from season records,
 * balance sheets, the club's average rating and media answers. UpdateAllConfidence recomputes them
 * in a fixed order in which later scores read earlier results. Most calculations index
 * CareerHistory by the current user's club id and then by the current season id, so both entries
 * must exist before they run. Each confidence result below zero is floored at 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
public class ManagerProfile
{

	public int clubID;
	public string managerName = string.Empty;
	/// <summary>
	/// Board, fans and media start at 50; results and financial start at -1 until first computed.
	/// </summary>
	public double boardConfidence = 50;
	public double resultsConfidence = -1;
	public double financialConfidence= -1;
	public double fansConfidence= 50;
	public double mediaConfidence= 50;

	public Dictionary<int, CareerEntry> CareerHistory = new Dictionary<int, CareerEntry> ();


	public ManagerProfile() {
		clubID = 0;
		managerName = string.Empty;
	}

	public ManagerProfile(int cludID, string name)
	{
		clubID = cludID;
		managerName = name;
	}

	/// <summary>
	/// Financial and results are computed first because board reads them; board and fans read
	/// mediaConfidence as it stood before this call, since media is recomputed last.
	/// </summary>
	public void UpdateAllConfidence()
	{
		this.financialConfidence = this.CalculateFinancialConfidence ();
		this.resultsConfidence = this.CalculateResultsConfidence ();
		this.boardConfidence = this.CalculateBoardConfidence ();
		this.fansConfidence = this.CalculateFansConfidence ();
		this.mediaConfidence = this.CalculateMediaConfidence ();
	}

	public double CalculateCareerManagerRep()
	{
		double pointsTotal = 0;
		double gamesTotal = 0;

		foreach(KeyValuePair<int, CareerEntry> kvp in CareerHistory)
		{
			foreach( KeyValuePair<string, SeasonHistory> kvp2 in kvp.Value.seasonHistory)
			{
				pointsTotal += kvp2.Value.gamePoints;
				gamesTotal += kvp2.Value.gamesPlayed;
			}
		}

		// Points per game plus ManagerLevel. Example: 60 points in 30 games with ManagerLevel 2
		// gives 4. With no games at all, 0/0 in doubles gives NaN.
		return (pointsTotal / gamesTotal) + Game.instance.ManagerLevel;
	}

	public double CalculateCurrentClubManagerRep()
	{
		double pointsTotal = 0;
		double gamesTotal = 0;

		// Only the seasons at the current club count here, unlike the career-wide figure.
		foreach( KeyValuePair<string, SeasonHistory> kvp2 in CareerHistory[Game.GetCurrentUserClubID()].seasonHistory)
		{
			pointsTotal += kvp2.Value.gamePoints;
			gamesTotal += kvp2.Value.gamesPlayed;
		}

		return (pointsTotal / gamesTotal) + Game.instance.ManagerLevel;
	}

	public int GetGamesPlayedCurrentClub()
	{
		int gamesTotal = 0;
		
		foreach( KeyValuePair<string, SeasonHistory> kvp2 in CareerHistory[Game.GetCurrentUserClubID()].seasonHistory)
		{
			gamesTotal += kvp2.Value.gamesPlayed;
		}
		
		return gamesTotal;
	}

	public double CalculateSeasonRep()
	{
		// Uses only the current season entry of the current club.
		return CareerHistory [Game.GetCurrentUserClubID ()].seasonHistory [Game.instance.g_season.SeasonID].gamePoints / CareerHistory [Game.GetCurrentUserClubID ()].seasonHistory [Game.instance.g_season.SeasonID].gamesPlayed + Game.instance.ManagerLevel;
	}

	public double CalculateBoardConfidence()
	{
		// Results carry three times the weight of the others. Example: media 50, results 60 and
		// financial 40 give (50 + 180 + 40) / 5 = 54.
		double boardconf = (mediaConfidence + 3 * resultsConfidence + financialConfidence)/5;
		return boardconf > 0 ? boardconf : 0;

	}

	public double CalculateResultsConfidence()
	{
		// Compares the mean of career rep and season rep with the club's average rating. Example:
		// 2.0 and 2.2 against a rating of 2.0 give (4.2 / 4 - 1) * 1000 + 50 = 100. There is no
		// upper cap, and a NaN rep fails the > 0 test and yields 0.
		double results = ((CalculateCareerManagerRep () + CalculateSeasonRep ()) / (2 * Club.GetAverageRating (clubID)) - 1) * 1000 + 50;
		return results > 0 ? results : 0;
	}

	public double CalculateFansConfidence()
	{
		// Example: a season rep of 2.2 and a rating of 2.0 give (1.1 - 1) * 1000 + 50 = 150; times
		// 4 that is 600; adding 50 / 100 * 2 = 1 and dividing by 5 gives 120.2.
		double fans = ((CalculateSeasonRep () / Club.GetAverageRating (clubID)) - 1) * 1000 + 50;
		fans *= 4;
		fans = (fans + mediaConfidence/100 * 2) / 5;
		return fans > 0 ? fans : 0;
	}

	public double CalculateFinancialConfidence()
	{
		double pointsTotal = 0;
		double gamesTotal = 0;
		
		
		// Sums every balance sheet of the current user's club; CashInjection, TransfersIn,
		// PrizeMoney and TransfersOut are left out of both totals. Example: income 1200 against
		// outgoings 1000 gives (1.2 - 1) * 100 + 50 = 70.
		foreach( BalanceSheet sheet in Game.instance.ManagedClub[Game.instance.g_currUser].BalanceSheet)
		{
			
			pointsTotal += sheet.Merchandise + sheet.GateReceipts + sheet.SeasonTicketReceipts + sheet.Sponsor + sheet.TVRevenue + sheet.OtherIncome;
			gamesTotal += sheet.GroundMaintenance + sheet.PlayerWages + sheet.OtherOutgoings + sheet.StaffWages + sheet.TrainingGround + sheet.YouthAcademy + sheet.Administration + sheet.Overheads;
		}

		// Income = pointsTotal, outgoing = gamestotal
		// Income / Outgoing - 1
		// if more positive, good, more negative bad

		double financeConf = (pointsTotal / gamesTotal - 1) * 100 + 50;
		return financeConf > 0 ? financeConf : 0;
	}

	public double CalculateMediaConfidence()
	{
		int number = Game.instance.Random.GetRand (5);
		// Answering half the questions received gives 50. Example: 8 of 10 answered gives (0.8 -
		// 0.5) * 100 + 50 = 80.
		double media_confidence =((double)CareerHistory [Game.GetCurrentUserClubID ()].seasonHistory [Game.instance.g_season.SeasonID].mediaQuestionsAnswered
		                          / (double)CareerHistory [Game.GetCurrentUserClubID ()].seasonHistory [Game.instance.g_season.SeasonID].mediaQuestionsReceived - 0.5) * 100 + 50;
		// A draw of 5 scales the score by 0.77 and a draw of 6 by 0.86; any other draw leaves it
		// unchanged.
		if (number == 5)
			media_confidence *= 0.77;
		else if (number == 6)
			media_confidence *= 0.86;
		return media_confidence > 0 ? media_confidence : 0;
	}

	/// <summary>
	/// Returns null when managerID is not in g_ManagerData, and also when that entry's
	/// CareerHistory was never assigned.
	/// </summary>
	public static List<CareerEntry> GetCareerHistory(int managerID)
	{
		List<CareerEntry> careerHistory = null;

		Dictionary<int, ManagerData> manage = Game.instance.g_ManagerData;
		if (manage.ContainsKey (managerID))
		{
			careerHistory = manage[managerID].CareerHistory;
		}
		return careerHistory;
	}

}
