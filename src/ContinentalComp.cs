/*
 * Builds and runs each season of the continental club competitions: it picks the participating
 * clubs from association quotas and earlier winners, draws them into groups or a two-legged
 * knockout, schedules the knockout fixtures and settles ties as results come in. InitCompetition
 * reads the winners logged in Game.instance.g_continental_seasonlog, calls PopulateClubList, then
 * calls CreateGroups or CreateKnockoutCup. After each match PostFixture updates the group tables
 * or the knockout state, and it writes the final's winner back into that log. Status carries the
 * stage between calls: PostFixture sets GroupStageComplete or AwaitingCupDraw, and
 * DrawCupFromGroups or DrawNextRound builds the next legs and sets CupStage again. Every draw
 * saves the shared Game.instance.Random seed, reseeds it from competition data so the same inputs
 * give the same draw, and restores the old seed afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ContinentalComp
{
	/// <summary>
	/// Pairs a club with the coefficient CreatePots gives it; the seeded club gets 1000 instead of
	/// its own coefficient.
	/// </summary>
	public class ClubCoefficientInfo
	{
		public int clubid;
		public int coeff;
	}

	/// <summary>
	/// A fixture with its date, collected per competition in ContinentalResultsList.
	/// </summary>
	public class ContinentalFixtureDetails
	{
		public Fixture fix;
		public DateTime date;
	}

	public class ContinentalResultsList
	{
		public string compname;
		public int compid;
		public List<ContinentalFixtureDetails> fixtures = new List<ContinentalFixtureDetails>();
	}

	/// <summary>
	/// Stage of the competition. The draw methods set GroupStage or CupStage, and PostFixture moves
	/// it on to GroupStageComplete or AwaitingCupDraw.
	/// </summary>
	public ContinentalCompStatus Status;
	/// <summary>
	/// Season the current draw belongs to, set by InitCompetition. PostFixture logs the final's
	/// winner under this key, and InitCompetition later looks that winner up by season.
	/// </summary>
	public string SeasonID = "NOT_INITIALISED";
	public string name = "NOT_INITIALISED";
	/// <summary>
	/// Continent IDs the competition covers. Draw message 509 is added only when the managed club's
	/// continent is listed, and DrawNextRound dates the final differently when continent 1 is
	/// listed.
	/// </summary>
	public List<int> continents = new List<int>();
	public List<int> clubs = new List<int>();
	/// <summary>
	/// Venues for the final: DrawNextRound picks one at random, or uses stadium 1 when the list is
	/// empty.
	/// </summary>
	public List<int> stadiums = new List<int>();
	/// <summary>
	/// Month of the first group games or first knockout leg, which fall on the day before its
	/// second Wednesday. For example, 9 gives the Tuesday before the second Wednesday of September.
	/// </summary>
	public int startmonth = 9;
	/// <summary>
	/// Configured per-association quotas. PopulateClubList adjusts copies of them, so these values
	/// stay as loaded.
	/// </summary>
	public List<ContinentalCompAssocInfo> associations = new List<ContinentalCompAssocInfo>();
	/// <summary>
	/// Index into cup.Turn of the turn holding the knockout fixture PostFixture last matched.
	/// </summary>
	public int CurrentCupTurnID;
	public List<CupGroup> groups = new List<CupGroup>();
	/// <summary>
	/// Number of groups to draw. CreateGroups makes each group numclubs / numgroups clubs, for
	/// example 32 / 8 = 4.
	/// </summary>
	public int numgroups = 8;
	public int competitionid;
	/// <summary>
	/// Knockout state: InCup holds the clubs still in, and Turn holds the legs drawn so far.
	/// </summary>
	public Cup cup = new Cup();
	/// <summary>
	/// Number of clubs the season needs. InitCompetition draws a knockout cup when it is 16 and
	/// groups otherwise.
	/// </summary>
	public int numclubs;
	/// <summary>
	/// Emptied at each successful InitCompetition.
	/// </summary>
	public Dictionary<int, int> matchban = new Dictionary<int, int>();
	public string LogoFilename;

	/// <summary>
	/// Reads a name-pack row. Field 1 is the name and field 3 the logo file, which gets
	/// Game.instance.NamePackCupImageURL prepended when field 4 is "1". Shorter rows leave the
	/// current values in place.
	/// </summary>
	public void LoadNamePack(string[] fields)
	{
		if (fields.Length > 1)
		{
			name = fields[1];
		}
		if (fields.Length > 3)
		{
			LogoFilename = fields[3];
		}
		if (fields.Length > 4 && fields[4] == "1")
		{
			LogoFilename = Game.instance.NamePackCupImageURL + fields[3];
		}
	}

	/// <summary>
	/// Returns "UNKNOWN" unless the ID is registered with a non-null competition.
	/// </summary>
	public static string GetLink(int ID)
	{
		string link = "UNKNOWN";
		if (Game.instance.g_continentalCompetitions.ContainsKey(ID) && Game.instance.g_continentalCompetitions[ID] != null)
		{
			link = Helpers.GetLinkText(GetName(ID), Helpers.LinkTextType.ContinentalComp, ID);
		}
		return link;
	}

	/// <summary>
	/// Sets the competition up for seasonid. It returns true at once, with nothing changed, when
	/// that season already has a nonzero winner logged. Otherwise it rebuilds the club list from
	/// the previous season's winner when one is logged, checks the count against numclubs and draws
	/// the first stage. It returns false when the count is wrong and also after a 16-club knockout
	/// draw, so a true result from that point means groups were drawn.
	/// </summary>
	public static bool InitCompetition(ContinentalComp comp, string seasonid)
	{
		bool result = true;
		int winnerID = 0;
		if (Game.instance.g_continental_seasonlog.Count > comp.competitionid && Game.instance.g_continental_seasonlog[comp.competitionid] != null && Game.instance.g_continental_seasonlog[comp.competitionid].ContainsKey(seasonid))
		{
			winnerID = Game.instance.g_continental_seasonlog[comp.competitionid][seasonid];
			if (winnerID != 0)
			{
				return true;
			}
		}
		// winnerID is still 0 here, so below it is nonzero only if the previous season logged a
		// winner.
		string previousSeasonID = Season.GetPreviousSeasonID(seasonid);
		bool populated = false;
		if (Game.instance.g_continental_seasonlog.Count > comp.competitionid && Game.instance.g_continental_seasonlog[comp.competitionid] != null)
		{
			if (Game.instance.g_continental_seasonlog[comp.competitionid].ContainsKey(previousSeasonID))
			{
				winnerID = Game.instance.g_continental_seasonlog[comp.competitionid][previousSeasonID];
			}
			if (winnerID != 0)
			{
				// Competition 0 also admits competition 1's previous winner as a feeder club.
				if (comp.competitionid == 0 && Game.instance.g_continental_seasonlog[1] != null && Game.instance.g_continental_seasonlog[1][previousSeasonID] != 0)
				{
					int feederCompetitionWinner = Game.instance.g_continental_seasonlog[1][previousSeasonID];
					PopulateClubList(comp, winnerID, feederCompetitionWinner);
				}
				else
				{
					PopulateClubList(comp, winnerID);
				}
				populated = true;
			}
		}
		// There is no winner for the previous season. Copy each nonzero logged winner under the
		// previous season's key (the last nonzero one read wins) and retry, which then finds a winner.
		if (!populated && Game.instance.g_continental_seasonlog.Count > comp.competitionid && Game.instance.g_continental_seasonlog[comp.competitionid] != null && Game.instance.g_continental_seasonlog[comp.competitionid].Count() > 0)
		{
			bool copiedEntry = false;
			foreach (string key in Game.instance.g_continental_seasonlog[comp.competitionid].Keys())
			{
				int loggedWinner = Game.instance.g_continental_seasonlog[comp.competitionid][key];
				if (loggedWinner != 0)
				{
					copiedEntry = true;
					Game.instance.g_continental_seasonlog[comp.competitionid][previousSeasonID] = loggedWinner;
				}
			}
			if (copiedEntry)
			{
				return InitCompetition(comp, seasonid);
			}
		}
		// When no winner was found, the club list kept from before is checked as it stands.
		if (comp.clubs.Count != comp.numclubs)
		{
			Debug.LogError("NEWCOMPS_initCompetition() - competition :" + comp.name + " (" + comp.competitionid + ") has " + comp.clubs.Count + " clubs - expected:" + comp.numclubs, null);
			result = false;
		}
		else
		{
			switch (comp.numclubs)
			{
			case 16:
				CreateKnockoutCup(comp, seasonid);
				result = false;
				break;
			default:
				CreateGroups(comp, seasonid, winnerID);
				break;
			}
			// Match bans start empty with each successful setup.
			comp.matchban = new Dictionary<int, int>();
			Game.instance.g_season.Schedule.MoveMondayLeagueGames(comp.clubs);
		}
		comp.SeasonID = seasonid;
		return result;
	}

	/// <summary>
	/// Overload with no feeder club; a feeder of 0 means none.
	/// </summary>
	public static void PopulateClubList(ContinentalComp comp, int previousWinnerID)
	{
		PopulateClubList(comp, previousWinnerID, 0);
	}

	/// <summary>
	/// Refills comp.clubs for a new season. Reserved places go to the previous winner and any
	/// feeder winner, then each association gets its quota, less the place any reserved club from
	/// it already takes. Spare places are handed out at random. Clubs come from each association's
	/// latest season log, or from its top division by value for other associations. A final pass
	/// trims or pads the list to exactly numclubs.
	/// </summary>
	public static void PopulateClubList(ContinentalComp comp, int previousWinnerID, int feederCompetitionWinner)
	{
		// Reseeded from competitionid + previousWinnerID, so the same winner gives the same draw.
		// For example, competition 2 with winner 1500 uses seed 1502; the old seed is restored at
		// the end.
		int seed = Game.instance.Random.GetSeed();
		Game.instance.Random.SetSeed(comp.competitionid + previousWinnerID);
		int associationID = Club.GetAssociationID(previousWinnerID);
		int clubCount = 0;
		// clubCount first counts the reserved places. The previous winner gets one, except in
		// competition 1, where it gets one only when it is not already among competition 0's
		// clubs.
		bool includePreviousWinner = false;
		if (comp.competitionid != 1)
		{
			includePreviousWinner = true;
			clubCount++;
		}
		else if (Game.instance.g_continentalCompetitions[0].clubs.IndexOf(previousWinnerID) == -1)
		{
			includePreviousWinner = true;
			clubCount++;
		}
		int feederAssociationID = -1;
		if (feederCompetitionWinner != 0)
		{
			clubCount++;
			feederAssociationID = Club.GetAssociationID(feederCompetitionWinner);
		}
		List<ContinentalCompAssocInfo> assocInfos = new List<ContinentalCompAssocInfo>();
		int currentUserClubID = Game.GetCurrentUserClubID();
		int userAssociationID = -1;
		if (currentUserClubID != 0)
		{
			userAssociationID = Club.GetAssociationID(currentUserClubID);
		}
		int count = comp.associations.Count;
		for (int i = 0; i < count; i++)
		{
			int associd = comp.associations[i].associd;
			int minTeams = comp.associations[i].minteams;
			// An association that supplied a reserved club gives up one place from its quota,
			// because that club already counts in clubCount. A quota of zero is not lowered
			// further.
			if (includePreviousWinner && associd == associationID && minTeams > 0)
			{
				minTeams--;
			}
			if (feederAssociationID != 0 && associd == feederAssociationID && minTeams > 0)
			{
				minTeams--;
			}
			// The current user's association gets at least one place even when its quota is zero;
			// userAssociationID stays -1 when there is no user club.
			if (userAssociationID != 0 && userAssociationID == associd && minTeams == 0)
			{
				minTeams = 1;
			}
			assocInfos.Add(new ContinentalCompAssocInfo
			{
				associd = associd,
				minteams = minTeams
			});
			clubCount += minTeams;
		}
		// Too many places is only logged here; the repair pass at the end cuts the list back.
		if (clubCount > comp.numclubs)
		{
			Debug.LogError("ERROR - NEWCOMPS_populateClubList() - too many clubs! Database population error", null);
		}
		else if (clubCount < comp.numclubs)
		{
			// Hands out the missing places one random 0-or-1 at a time. In a given pass only
			// associations below teamCap with at most round places can gain one, so smaller quotas
			// are topped up first. Associations that supplied a reserved club are skipped.
			// Example: quotas 0, 1 and 3 with places missing: pass 0 gives only the first a
			// chance, and pass 1 gives the first two a chance.
			int round = 0;
			int teamCap = 5;
			while (clubCount < comp.numclubs)
			{
				for (int j = 0; j < count; j++)
				{
					if (clubCount >= comp.numclubs)
					{
						break;
					}
					if (includePreviousWinner && assocInfos[j].associd == associationID)
					{
						continue;
					}
					if (assocInfos[j].associd == feederAssociationID)
					{
						continue;
					}
					if (assocInfos[j].minteams < teamCap && assocInfos[j].minteams <= round)
					{
						int rand = Game.instance.Random.GetRand(0, 1);
						if (rand > 0)
						{
							clubCount += rand;
							assocInfos[j].minteams += rand;
						}
					}
				}
				round++;
			}
		}
		// The list is rebuilt with the reserved clubs first. The repair pass skips them, so it
		// trims clubs added after them.
		comp.clubs = new List<int>();
		if (includePreviousWinner)
		{
			comp.clubs.Add(previousWinnerID);
		}
		if (feederCompetitionWinner != 0)
		{
			comp.clubs.Add(feederCompetitionWinner);
		}
		// carryOver holds places an association could not fill from its log. They pass only to a
		// later association whose own quota is zero. Example: a quota of 3 with two eligible
		// logged clubs leaves carryOver 1, and the next zero-quota association is asked for one
		// club.
		int carryOver = 0;
		for (int k = 0; k < count; k++)
		{
			int assocID = assocInfos[k].associd;
			int wanted = assocInfos[k].minteams;
			if (wanted == 0)
			{
				wanted = carryOver;
				carryOver = 0;
			}
			int added = 0;
			// Associations in ChosenCountries that have a season log pick clubs from their logged
			// positions; all others use their top division ordered by club value.
			if (Game.instance.ChosenCountries.Contains(assocID) && Game.instance.g_association_seasonlog.ContainsKey(assocID))
			{
				SeasonLog seasonLog = null;
				// The latest season log is the last entry before the first null. With none, the
				// association is skipped and its places stay unfilled.
				for (int l = 0; l < Game.instance.g_association_seasonlog[assocID].Count(); l++)
				{
					if (Game.instance.g_association_seasonlog[assocID][l] == null)
					{
						break;
					}
					seasonLog = Game.instance.g_association_seasonlog[assocID][l];
				}
				if (seasonLog == null)
				{
					Debug.LogError("ERROR - could not get most recent seasonlog as no seasonlogs exist for assoc: " + assocID, null);
					continue;
				}
				PromotionLog promotionLog = seasonLog.Leagues[0];
				// In competition 1 the association's cup winner takes a place first, unless that
				// club is already in competition 0 or in this list.
				if (comp.competitionid == 1 && wanted > 0 && seasonLog.CupWinners > -1 && Game.instance.g_continentalCompetitions[0].clubs.IndexOf(seasonLog.CupWinners) == -1 && comp.clubs.IndexOf(seasonLog.CupWinners) == -1)
				{
					comp.clubs.Add(seasonLog.CupWinners);
					added++;
				}
				// Walks at most seven logged positions. A zero entry or the seventh position ends
				// the walk and passes the unfilled places on through carryOver. Competition 1
				// skips clubs already in competition 0, and duplicates are skipped in every
				// competition.
				for (int position = 0; added < wanted; position++)
				{
					if (position >= 7 || promotionLog.PromotedClubs[position] == 0)
					{
						carryOver += wanted - added;
						break;
					}
					if (comp.competitionid == 1 && Game.instance.g_continentalCompetitions[0].clubs.IndexOf(promotionLog.PromotedClubs[position]) != -1)
					{
						continue;
					}
					if (comp.clubs.IndexOf(promotionLog.PromotedClubs[position]) == -1)
					{
						comp.clubs.Add(promotionLog.PromotedClubs[position]);
						added++;
					}
				}
				continue;
			}
			// Nothing is added to carryOver on this path, so a top division with too few eligible
			// clubs leaves its places for the repair pass.
			int leagueID = Association.GetTopDivision(assocID).LeagueID;
			List<int> clubsByValue = League.GetClubsByValue(leagueID);
			for (int n = 0; n < clubsByValue.Count && added < wanted; n++)
			{
				if (comp.competitionid == 1 && Game.instance.g_continentalCompetitions[0].clubs.IndexOf(clubsByValue[n]) != -1)
				{
					continue;
				}
				if (comp.clubs.IndexOf(clubsByValue[n]) == -1)
				{
					comp.clubs.Add(clubsByValue[n]);
					added++;
				}
			}
		}
		// Repairs a wrong count. Excess clubs are taken from the front of the list, skipping the
		// previous winner, the user's club and the feeder winner; for example, 18 clubs for 16
		// places removes the first two other clubs. A shortfall is filled one club per association
		// per pass. Each pass adds the first club from Association.GetClubList not yet listed, and
		// for competition 1 not in competition 0.
		if (comp.clubs.Count != comp.numclubs)
		{
			Debug.LogError("NEWCOMPS_populateClubList() - wanted " + comp.numclubs + " for comp " + comp.competitionid + " but got " + comp.clubs.Count + " - adjusting clubs list as appropriate", null);
			if (comp.clubs.Count > comp.numclubs)
			{
				int excess = comp.clubs.Count - comp.numclubs;
				List<int> toRemove = new List<int>();
				for (int p = 0; p < comp.numclubs; p++)
				{
					if (excess == 0)
					{
						break;
					}
					if (comp.clubs[p] != previousWinnerID && comp.clubs[p] != currentUserClubID && (feederCompetitionWinner == 0 || comp.clubs[p] != feederCompetitionWinner))
					{
						toRemove.Add(comp.clubs[p]);
						excess--;
					}
				}
				// Removal happens after the scan, so indices into comp.clubs do not shift while
				// the list is walked.
				while (toRemove.Count > 0)
				{
					for (int q = 0; q < comp.clubs.Count; q++)
					{
						if (comp.clubs[q] == toRemove[0])
						{
							comp.clubs.RemoveAt(q);
							toRemove.RemoveAt(0);
							break;
						}
					}
				}
			}
			else if (comp.clubs.Count < comp.numclubs)
			{
				Debug.LogError("NEWCOMPS_populateClubList() - ERROR - only have " + comp.clubs.Count + " clubs in the comp for the new season (need " + comp.numclubs + ")", null);
				while (comp.clubs.Count < comp.numclubs)
				{
					int associationCount = comp.associations.Count;
					for (int r = 0; r < associationCount && comp.clubs.Count < comp.numclubs; r++)
					{
						int fillAssociationID = comp.associations[r].associd;
						List<int> clubList = Association.GetClubList(fillAssociationID);
						for (int s = 0; s < clubList.Count; s++)
						{
							if (comp.clubs.IndexOf(clubList[s]) == -1)
							{
								if (comp.competitionid == 1 && Game.instance.g_continentalCompetitions[0].clubs.IndexOf(clubList[s]) != -1)
								{
									continue;
								}
								comp.clubs.Add(clubList[s]);
								break;
							}
						}
					}
				}
			}
		}
		Game.instance.Random.SetSeed(seed);
	}

	/// <summary>
	/// Draws the group stage. Clubs are split into four pots, and each group takes one club from
	/// the first pot in order. Each club from the later pots goes at random to a group with room
	/// and no club from its association. Clubs that fit nowhere are placed at the end into groups
	/// with room, in pot order, ignoring the association rule. Each group is then initialised to
	/// start in startmonth.
	/// </summary>
	public static void CreateGroups(ContinentalComp comp, string seasonid, int previousWinnerID)
	{
		comp.Status = ContinentalCompStatus.GroupStage;
		comp.cup = new Cup();
		int seed = Game.instance.Random.GetSeed();
		// Reseeded from Game.instance.Seed + competitionid, so the draw is fixed for a given game
		// and competition.
		Game.instance.Random.SetSeed(Game.instance.Seed + comp.competitionid);
		int numPots = 4;
		List<List<int>> pots = CreatePots(comp.clubs, numPots, previousWinnerID);
		List<int> placed = new List<int>();
		List<List<int>> groupClubs = new List<List<int>>();
		// Example: 32 clubs in 8 groups gives 4 per group, one from each pot.
		int clubsPerGroup = comp.numclubs / comp.numgroups;
		for (int i = 0; i < comp.numgroups; i++)
		{
			groupClubs.Add(new List<int>());
		}
		// Every pot is walked to the size of the first, since CreatePots gives each pot count /
		// numPots clubs.
		int potSize = pots[0].Count;
		for (int j = 0; j < numPots; j++)
		{
			List<int> pot = pots[j];
			int groupIndex = 0;
			for (int k = 0; k < potSize; k++)
			{
				// The first pot seeds the groups in order: its k-th club goes to group k.
				if (j == 0)
				{
					groupClubs[groupIndex++].Add(pot[k]);
					placed.Add(pot[k]);
					continue;
				}
				if (placed.IndexOf(pot[k]) != -1)
				{
					continue;
				}
				// candidateGroups loses each full group and each group already holding a club from
				// this association.
				int associationID = Club.GetAssociationID(pot[k]);
				List<int> candidateGroups = Helpers.CreateRangedList(comp.numgroups);
				for (groupIndex = 0; groupIndex < comp.numgroups; groupIndex++)
				{
					if (groupClubs[groupIndex].Count == clubsPerGroup)
					{
						candidateGroups.RemoveAt(candidateGroups.IndexOf(groupIndex));
						continue;
					}
					for (int l = 0; l < groupClubs[groupIndex].Count; l++)
					{
						if (Club.GetAssociationID(groupClubs[groupIndex][l]) == associationID)
						{
							candidateGroups.RemoveAt(candidateGroups.IndexOf(groupIndex));
							break;
						}
					}
				}
				// With no candidate, the club stays out of placed and is handled by the fill pass
				// below.
				if (candidateGroups.Count > 0)
				{
					groupIndex = candidateGroups[Game.instance.Random.GetRand(0, candidateGroups.Count - 1)];
					groupClubs[groupIndex].Add(pot[k]);
					placed.Add(pot[k]);
				}
			}
		}
		if (placed.Count < comp.numclubs)
		{
			for (int m = 0; m < comp.numgroups; m++)
			{
				for (int n = groupClubs[m].Count; n < clubsPerGroup; n++)
				{
					for (int p = 0; p < numPots && groupClubs[m].Count < clubsPerGroup; p++)
					{
						for (int c = 0; c < pots[p].Count; c++)
						{
							if (placed.IndexOf(pots[p][c]) == -1 && groupClubs[m].Count < clubsPerGroup)
							{
								groupClubs[m].Add(pots[p][c]);
								placed.Add(pots[p][c]);
							}
						}
					}
				}
			}
		}
		comp.groups = new List<CupGroup>();
		for (int g = 0; g < groupClubs.Count; g++)
		{
			comp.groups.Add(new CupGroup());
			comp.groups[g].clubid = new List<int>();
			comp.groups[g].clubid.AddRange(groupClubs[g]);
			// Group games start on the day before the second Wednesday of startmonth in the
			// season's start year.
			DateTime dateTime = Helpers.GetNthDayOfMonth(2, DayOfWeek.Wednesday, comp.startmonth, Season.GetStartYear(seasonid)).AddDays(-1.0);
			CupGroup.Init(comp.groups[g], comp.competitionid, g, 2, clubsPerGroup, dateTime);
		}
		Game.instance.Random.SetSeed(seed);
	}

	/// <summary>
	/// Draws the first knockout round of a 16-club competition. Shuffled clubs are paired in order,
	/// and home and away are swapped for the return leg. The first leg falls on the Tuesday before
	/// the second Wednesday of startmonth and the return on the Tuesday before the fourth, both at
	/// 20:00. Each fixture goes on the season schedule, and both clubs' league fixtures are passed
	/// to RescheduleLeagueFixtureIfRequired for that time.
	/// </summary>
	public static void CreateKnockoutCup(ContinentalComp comp, string seasonid)
	{
		comp.Status = ContinentalCompStatus.CupStage;
		int seed = Game.instance.Random.GetSeed();
		Game.instance.Random.SetSeed(Game.instance.Seed + comp.competitionid);
		DateTime dateTime = Helpers.GetNthDayOfMonth(2, DayOfWeek.Wednesday, comp.startmonth, Season.GetStartYear(seasonid)).AddDays(-1.0);
		comp.cup = new Cup();
		Cup cup = comp.cup;
		// InCup is a copy, so shuffling it leaves comp.clubs in its order.
		cup.InCup = new List<int>(comp.clubs);
		cup.NumRounds = 2;
		// Example: 16 clubs give 8 ties in each leg.
		int numTies = cup.InCup.Count / 2;
		cup.InCup.Shuffle();
		for (int i = 0; i <= 1; i++)
		{
			cup.Turn.Add(new Turn());
			if (i == 0)
			{
				dateTime = Helpers.GetNthDayOfMonth(2, DayOfWeek.Wednesday, dateTime.Month, Season.GetStartYear(seasonid)).AddHours(20.0).AddDays(-1.0);
				cup.Turn[i].Date = dateTime;
			}
			else
			{
				dateTime = Helpers.GetNthDayOfMonth(4, DayOfWeek.Wednesday, dateTime.Month, Season.GetStartYear(seasonid)).AddHours(20.0).AddDays(-1.0);
				cup.Turn[i].Date = dateTime;
			}
			cup.Turn[i].Fixture = new List<Fixture>();
			int clubIndex = 0;
			for (int j = 0; j < numTies; j++)
			{
				Fixture fixture = new Fixture();
				cup.Turn[i].Fixture.Add(fixture);
				if (i == 0)
				{
					fixture.clubid[0] = cup.InCup[clubIndex++];
					fixture.clubid[1] = cup.InCup[clubIndex++];
				}
				else
				{
					// The return leg reverses the first leg's pairing at the same index, and
					// PostFixture finds the first leg by that index.
					fixture.clubid[0] = cup.Turn[0].Fixture[j].clubid[1];
					fixture.clubid[1] = cup.Turn[0].Fixture[j].clubid[0];
				}
				fixture.competitiontype = 4;
				fixture.competitionid = comp.competitionid;
				// Each leg is played at the home club's stadium.
				fixture.stadiumid = Club.GetStadiumDataID(fixture.clubid[0]);
				fixture.Time = dateTime;
				Game.instance.g_season.Schedule.AddFixture(fixture, fixture.Time);
				Game.instance.g_season.Schedule.RescheduleLeagueFixtureIfRequired(fixture.clubid[0], fixture.Time);
				Game.instance.g_season.Schedule.RescheduleLeagueFixtureIfRequired(fixture.clubid[1], fixture.Time);
			}
		}
		Game.instance.Random.SetSeed(seed);
		// Message 509 is added only when the managed club's continent is one this competition
		// covers.
		int continent = CountryData.GetContinent(Club.GetAssociationID(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID));
		if (comp.continents.IndexOf(continent) != -1)
		{
			Messages.Add(509, new object[3]
			{
				Game.instance.ManagedClub[Game.instance.g_currUser].ClubID,
				comp.competitionid,
				0
			});
		}
	}

	/// <summary>
	/// Four pots with no seeded club.
	/// </summary>
	public static List<List<int>> CreatePots(List<int> clubids)
	{
		return CreatePots(clubids, 4, 0);
	}

	/// <summary>
	/// Splits clubids into numPots pots of count / numPots clubs each, then shuffles each pot. Pots
	/// fill in list order; for example, 32 clubs in 4 pots puts clubs 0–7 in the first pot and 8–15
	/// in the second. seededTeam gets a coefficient of 1000 in the coefficient list.
	/// </summary>
	public static List<List<int>> CreatePots(List<int> clubids, int numPots, int seededTeam)
	{
		List<List<int>> pots = new List<List<int>>();
		for (int i = 0; i < numPots; i++)
		{
			pots.Add(new List<int>());
		}
		List<ClubCoefficientInfo> coefficients = new List<ClubCoefficientInfo>();
		int count = clubids.Count;
		for (int j = 0; j < count; j++)
		{
			if (clubids[j] == seededTeam)
			{
				coefficients.Add(new ClubCoefficientInfo
				{
					clubid = clubids[j],
					coeff = 1000
				});
			}
			else
			{
				coefficients.Add(new ClubCoefficientInfo
				{
					clubid = clubids[j],
					coeff = Club.GetCoefficient(clubids[j])
				});
			}
		}
		Helpers.NotFullyPorted();
		int potSize = count / numPots;
		int potIndex = 0;
		for (int k = 0; k < count; k++)
		{
			pots[potIndex].Add(coefficients[k].clubid);
			if (pots[potIndex].Count == potSize)
			{
				potIndex++;
			}
		}
		for (int l = 0; l < numPots; l++)
		{
			pots[l].Shuffle();
		}
		return pots;
	}

	/// <summary>
	/// Returns the index of the first fixture in turn with clubid at home or away, or -1 if there
	/// is none.
	/// </summary>
	public static int FindClubInTurn(Turn turn, int clubid)
	{
		int result = -1;
		int numFixtures = turn.NumFixtures;
		for (int i = 0; i < numFixtures; i++)
		{
			if (turn.Fixture[i].clubid[0] == clubid || turn.Fixture[i].clubid[1] == clubid)
			{
				result = i;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Draws the first knockout round from the finished groups. Each group's top two are paired
	/// with neighbouring groups: the runner-up is at home in the first leg, and the group winner is
	/// at home fourteen days later. The first-leg date depends on the competition ID, and the seed
	/// and message handling match CreateKnockoutCup.
	/// </summary>
	public static void DrawCupFromGroups(int compid)
	{
		// Tables are rebuilt first, so the clubix order read below reflects every played group
		// game.
		UpdateGroupLeagueTables(compid);
		List<int> winners = new List<int>();
		List<int> runnersUp = new List<int>();
		ContinentalComp continentalComp = Game.instance.g_continentalCompetitions[compid];
		continentalComp.Status = ContinentalCompStatus.CupStage;
		List<CupGroup> groupList = continentalComp.groups;
		int count = groupList.Count;
		for (int i = 0; i < count; i++)
		{
			CupGroup cupGroup = groupList[i];
			winners.Add(cupGroup.clubid[cupGroup.clubix[0]]);
			runnersUp.Add(cupGroup.clubid[cupGroup.clubix[1]]);
		}
		int seed = Game.instance.Random.GetSeed();
		Game.instance.Random.SetSeed(Game.instance.Seed + compid);
		Fixture fixture = null;
		DateTime dateTime = DateTime.MinValue;
		// First legs fall at 20:00 on the day before the second Wednesday of March of the
		// following year for competitions 0 and 1, September for 2 and August for 3. Each date is
		// counted from the first group turn's date. Any other ID is only logged and leaves the
		// date at DateTime.MinValue.
		switch (compid)
		{
		case 0:
		case 1:
			dateTime = Helpers.GetNthDayOfMonth(2, DayOfWeek.Wednesday, 3, continentalComp.groups[0].turn[0].Date.AddYears(1).Year).AddHours(20.0).AddDays(-1.0);
			break;
		case 2:
			dateTime = Helpers.GetNthDayOfMonth(2, DayOfWeek.Wednesday, 9, continentalComp.groups[0].turn[0].Date.Year).AddHours(20.0).AddDays(-1.0);
			break;
		case 3:
			dateTime = Helpers.GetNthDayOfMonth(2, DayOfWeek.Wednesday, 8, continentalComp.groups[0].turn[0].Date.Year).AddHours(20.0).AddDays(-1.0);
			break;
		default:
			Debug.LogError("ContinentalComp::DrawCupFromGroups() - compid was outside of the valid range - big problem!", null);
			break;
		}
		continentalComp.cup = new Cup();
		Cup cup = continentalComp.cup;
		List<int> allClubs = new List<int>();
		allClubs.AddRange(winners);
		allClubs.AddRange(runnersUp);
		// InCup lists the group winners, then the runners-up.
		cup.InCup = new List<int>(allClubs);
		cup.NumRounds = 2;
		// One tie per group, so 8 groups give 8 ties of 16 clubs.
		int numTies = winners.Count;
		cup.Turn = new List<Turn>();
		for (int k = 0; k <= 1; k++)
		{
			cup.Turn.Add(new Turn());
			cup.Turn[k].Date = dateTime;
			List<Fixture> fixtures = cup.Turn[k].Fixture;
			int tieIndex = 0;
			for (int l = 0; l < numTies; l++)
			{
				fixtures.Add(new Fixture());
				fixture = fixtures[l];
				// tieIndex equals l here. The runner-up of an even-indexed group hosts the winner
				// of the next group, and the runner-up of an odd-indexed group hosts the winner of
				// the one before. Example: the runner-up of group 0 hosts the winner of group 1,
				// and the runner-up of group 1 hosts the winner of group 0.
				if (k == 0)
				{
					int homeClub;
					int awayClub;
					if (tieIndex % 2 == 0)
					{
						homeClub = runnersUp[tieIndex];
						awayClub = winners[tieIndex + 1];
					}
					else
					{
						homeClub = runnersUp[tieIndex];
						awayClub = winners[tieIndex - 1];
					}
					fixture.clubid[0] = homeClub;
					fixture.clubid[1] = awayClub;
					tieIndex++;
				}
				else
				{
					fixture.clubid[0] = cup.Turn[0].Fixture[l].clubid[1];
					fixture.clubid[1] = cup.Turn[0].Fixture[l].clubid[0];
				}
				fixture.competitiontype = 4;
				fixture.competitionid = compid;
				fixture.stadiumid = Club.GetStadiumDataID(fixture.clubid[0]);
				fixture.Time = dateTime;
				Game.instance.g_season.Schedule.AddFixture(fixture, fixture.Time);
				Game.instance.g_season.Schedule.RescheduleLeagueFixtureIfRequired(fixture.clubid[0], fixture.Time);
				Game.instance.g_season.Schedule.RescheduleLeagueFixtureIfRequired(fixture.clubid[1], fixture.Time);
			}
			// Return legs come fourteen days after the first legs.
			dateTime = dateTime.AddDays(14.0);
		}
		Game.instance.Random.SetSeed(seed);
		int continent = CountryData.GetContinent(Club.GetAssociationID(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID));
		if (continentalComp.continents.IndexOf(continent) != -1)
		{
			Messages.Add(509, new object[3]
			{
				Game.instance.ManagedClub[Game.instance.g_currUser].ClubID,
				compid,
				0
			});
		}
	}

	/// <summary>
	/// Returns true when every fixture in every turn of every group has a nonzero possession[0],
	/// which this code treats as played. With no groups it also returns true.
	/// </summary>
	public static bool GroupGamesFinished(int compid)
	{
		bool result = true;
		ContinentalComp continentalComp = Game.instance.g_continentalCompetitions[compid];
		List<CupGroup> groupList = continentalComp.groups;
		for (int i = 0; i < groupList.Count && result; i++)
		{
			CupGroup cupGroup = groupList[i];
			int numturns = cupGroup.numturns;
			for (int j = 0; j < numturns && result; j++)
			{
				int numFixtures = cupGroup.turn[j].NumFixtures;
				for (int k = 0; k < numFixtures && result; k++)
				{
					if (cupGroup.turn[j].Fixture[k].possession[0] == 0)
					{
						result = false;
						break;
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Handles one finished continental match. In the group stage it rebuilds the tables and marks
	/// the stage complete once every group game is played. With two clubs left the fixture is the
	/// final: the loser leaves InCup and the winner is logged for the season. Otherwise a return
	/// leg settles its tie on aggregate, then away goals, then penalties, then the user's club,
	/// then a random pick. Once every tie of that leg is played, Status becomes AwaitingCupDraw.
	/// </summary>
	public static void PostFixture(Fixture fix, DateTime fixturetime)
	{
		int competitionid = fix.competitionid;
		ContinentalComp continentalComp = Game.instance.g_continentalCompetitions[competitionid];
		Cup cup = continentalComp.cup;
		int currentUserClubID = Game.GetCurrentUserClubID();
		if (continentalComp.Status == ContinentalCompStatus.GroupStage)
		{
			UpdateGroupLeagueTables(competitionid);
			if (GroupGamesFinished(fix.competitionid))
			{
				continentalComp.Status = ContinentalCompStatus.GroupStageComplete;
			}
			return;
		}
		// DrawNextRound builds the final with clubid[0] = InCup[0] and clubid[1] = InCup[1], so
		// the fixture slots and InCup indices line up here.
		if (cup.InCup.Count == 2)
		{
			int winnerIndex = -1;
			int loserIndex = -1;
			// Penalties are added to goals, and a level total goes to the away side. Example: 1–1
			// with penalties 4–3 gives 5 against 4, so the home club wins.
			if (fix.score[0] + fix.pen[0] > fix.score[1] + fix.pen[1])
			{
				cup.InCup.RemoveAt(1);
				winnerIndex = 0;
				loserIndex = 1;
			}
			else
			{
				cup.InCup.RemoveAt(0);
				winnerIndex = 1;
				loserIndex = 0;
			}
			// Prize money, trophies, messages and the trophy win list are all skipped while a save
			// game is loading or when there is no user club.
			if (currentUserClubID != 0 && !Game.instance.g_loadingSaveGame)
			{
				if (currentUserClubID == cup.InCup[0])
				{
					int prizeMoney = Economy.AwardPrizeMoneyForContinentalCompetition(currentUserClubID, competitionid, fixturetime);
					Messages.Add(511, new object[4]
					{
						currentUserClubID,
						competitionid,
						fix.clubid[loserIndex],
						prizeMoney
					});
					Cup.AwardTrophy(fix, 1);
					Helpers.NotFullyPorted();
				}
				else
				{
					// Cup.AwardTrophy is called with 2 only for a user club that lost the final,
					// while message 510 reports the final whenever the user's club did not win it.
					if (fix.clubid[loserIndex] == currentUserClubID)
					{
						Cup.AwardTrophy(fix, 2);
					}
					Messages.Add(510, new object[6]
					{
						fix.clubid[winnerIndex],
						fix.clubid[loserIndex],
						competitionid,
						fix.stadiumid,
						fix.score[winnerIndex],
						fix.score[loserIndex]
					});
				}
				Trophy.AddToTrophyWinList(fix.clubid[winnerIndex], Game.instance.CurrentDate.Year, Helpers.getCompetitionName(fix.competitiontype, fix.competitionid, fix.countryid), fix.competitionid);
			}
			// InitCompetition looks up this entry as the previous winner when it sets up the
			// following season.
			if (Game.instance.g_continental_seasonlog[competitionid] == null)
			{
				Game.instance.g_continental_seasonlog[competitionid] = new ContinentalSeasonLogDictionary();
			}
			Game.instance.g_continental_seasonlog[competitionid].Add(continentalComp.SeasonID, fix.clubid[winnerIndex]);
			return;
		}
		int turnIndex = 0;
		Turn turn = null;
		int fixtureIndex = 0;
		int numFixtures = 0;
		// Searches the turns from newest to oldest for the fixture with the same home and away
		// clubs, and records its turn in CurrentCupTurnID.
		int t = cup.Turn.Count - 1;
		while (t >= 0 && turn == null)
		{
			numFixtures = cup.Turn[t].NumFixtures;
			for (int i = 0; i < numFixtures; i++)
			{
				if (cup.Turn[t].Fixture[i].clubid[0] == fix.clubid[0] && cup.Turn[t].Fixture[i].clubid[1] == fix.clubid[1])
				{
					turnIndex = t;
					turn = cup.Turn[turnIndex];
					fixtureIndex = i;
					continentalComp.CurrentCupTurnID = turnIndex;
					break;
				}
			}
			if (turn != null)
			{
				break;
			}
			t--;
		}
		// Even-indexed turns are first legs, because every draw adds legs in pairs starting at
		// index 0, so a first leg changes nothing. A fixture that is not found also leaves
		// turnIndex at 0 and returns here.
		if (turnIndex % 2 != 1)
		{
			return;
		}
		Turn firstLeg = cup.Turn[turnIndex - 1];
		int firstLegHomeClub = firstLeg.Fixture[fixtureIndex].clubid[0];
		// In the return leg the first leg's home club is normally away, in slot 1. When it sits in
		// slot 0, an error is logged and the slots follow it.
		int firstLegHomeSlot = 1;
		int firstLegAwaySlot = 0;
		if (firstLegHomeClub == fix.clubid[0])
		{
			firstLegHomeSlot = 0;
			firstLegAwaySlot = 1;
			Debug.LogError("NEWCOMPS_postfixture() - continental 2nd leg game between " + Club.GetName(fix.clubid[0], true) + " and " + Club.GetName(fix.clubid[1], true) + " appears to have been played at the same venue as the first leg. Please let Sam have a copy of your save game! (Bug 1354)", null);
		}
		// Aggregate per club across both legs. For example, a first leg of 2–1 and a return won
		// 1–0 by the first leg's away side gives 2–2.
		int firstLegHomeTotal = firstLeg.Fixture[fixtureIndex].score[0] + fix.score[firstLegHomeSlot];
		int firstLegAwayTotal = firstLeg.Fixture[fixtureIndex].score[1] + fix.score[firstLegAwaySlot];
		int removeIndex = -1;
		// On a level aggregate each club's away goals count twice. Continuing the example, the
		// first leg's home club has 2 + 0×2 = 2 and the other 1×2 + 1 = 3, so the first leg's home
		// club goes out.
		if (firstLegHomeTotal == firstLegAwayTotal)
		{
			firstLegHomeTotal = firstLeg.Fixture[fixtureIndex].score[0] + fix.score[firstLegHomeSlot] * 2;
			firstLegAwayTotal = firstLeg.Fixture[fixtureIndex].score[1] * 2 + fix.score[firstLegAwaySlot];
		}
		if (firstLegHomeTotal > firstLegAwayTotal)
		{
			removeIndex = cup.InCup.IndexOf(fix.clubid[firstLegAwaySlot]);
			if (removeIndex != -1)
			{
				cup.InCup.RemoveAt(removeIndex);
			}
		}
		else if (firstLegAwayTotal > firstLegHomeTotal)
		{
			removeIndex = cup.InCup.IndexOf(fix.clubid[firstLegHomeSlot]);
			if (removeIndex != -1)
			{
				cup.InCup.RemoveAt(removeIndex);
			}
		}
		else if (fix.pen[0] > 0 || fix.pen[1] > 0)
		{
			// Still level: the return leg's penalties decide, read in that fixture's own slots.
			if (fix.pen[0] > fix.pen[1])
			{
				removeIndex = cup.InCup.IndexOf(fix.clubid[1]);
				if (removeIndex != -1)
				{
					cup.InCup.RemoveAt(removeIndex);
				}
			}
			else
			{
				removeIndex = cup.InCup.IndexOf(fix.clubid[0]);
				if (removeIndex != -1)
				{
					cup.InCup.RemoveAt(removeIndex);
				}
			}
		}
		else if (fix.clubid[0] == currentUserClubID)
		{
			// With no penalties recorded, the user's club goes through when it is in the tie;
			// otherwise GetRand(0, 1) picks which slot's club is removed.
			removeIndex = cup.InCup.IndexOf(fix.clubid[1]);
			if (removeIndex != -1)
			{
				cup.InCup.RemoveAt(removeIndex);
			}
		}
		else if (fix.clubid[1] == currentUserClubID)
		{
			removeIndex = cup.InCup.IndexOf(fix.clubid[0]);
			if (removeIndex != -1)
			{
				cup.InCup.RemoveAt(removeIndex);
			}
		}
		else
		{
			removeIndex = cup.InCup.IndexOf(fix.clubid[Game.instance.Random.GetRand(0, 1)]);
			if (removeIndex != -1)
			{
				cup.InCup.RemoveAt(removeIndex);
			}
		}
		// turn and numFixtures still refer to the matched turn, because the search stopped there.
		bool roundComplete = true;
		for (int i = 0; i < numFixtures; i++)
		{
			if (turn.Fixture[i].possession[0] == 0)
			{
				roundComplete = false;
				break;
			}
		}
		if (roundComplete)
		{
			continentalComp.Status = ContinentalCompStatus.AwaitingCupDraw;
		}
	}

	/// <summary>
	/// Draws the knockout round after currentturnid. With two clubs left it adds a single final
	/// turn at a venue from stadiums. Otherwise it shuffles InCup, pairs the clubs in order and
	/// adds a first leg and a return leg. Either way CurrentRound rises by one. Example: eight
	/// clubs left after turn 1 give four ties in turns 2 and 3.
	/// </summary>
	public static void DrawNextRound(int compid, string seasonid, int currentturnid)
	{
		int seed = Game.instance.Random.GetSeed();
		// Seeded from compid + currentturnid, for example seed 4 for competition 1 after turn 3.
		Game.instance.Random.SetSeed(compid + currentturnid);
		ContinentalComp continentalComp = Game.instance.g_continentalCompetitions[compid];
		Cup cup = continentalComp.cup;
		int turnIndex = currentturnid + 1;
		if (cup.InCup.Count == 2)
		{
			cup.Turn.Add(new Turn());
			// With continent 1 listed the final is eight days after the last leg; otherwise it is
			// at 20:00 on the second Wednesday of the following month.
			if (Game.instance.g_continentalCompetitions[compid].continents.Contains(1))
			{
				cup.Turn[turnIndex].Date = cup.Turn[turnIndex - 1].Date.AddDays(8.0);
			}
			else if (Game.instance.g_continentalCompetitions[compid].continents.Contains(2))
			{
				cup.Turn[turnIndex].Date = cup.Turn[turnIndex - 1].Date.AddMonths(1);
				cup.Turn[turnIndex].Date = Helpers.GetNthDayOfMonth(2, DayOfWeek.Wednesday, cup.Turn[turnIndex].Date.Month, cup.Turn[turnIndex].Date.Year).AddHours(20.0);
			}
			else
			{
				cup.Turn[turnIndex].Date = cup.Turn[turnIndex - 1].Date.AddMonths(1);
				cup.Turn[turnIndex].Date = Helpers.GetNthDayOfMonth(2, DayOfWeek.Wednesday, cup.Turn[turnIndex].Date.Month, cup.Turn[turnIndex].Date.Year).AddHours(20.0);
			}
			cup.Turn[turnIndex].Fixture.Add(new Fixture());
			cup.Turn[turnIndex].Fixture[0].clubid[0] = cup.InCup[0];
			cup.Turn[turnIndex].Fixture[0].clubid[1] = cup.InCup[1];
			cup.Turn[turnIndex].Fixture[0].dateoffset = 0;
			cup.Turn[turnIndex].Fixture[0].competitiontype = 4;
			cup.Turn[turnIndex].Fixture[0].competitionid = compid;
			if (Game.instance.g_continentalCompetitions[compid].stadiums.Count > 0)
			{
				cup.Turn[turnIndex].Fixture[0].stadiumid = Game.instance.g_continentalCompetitions[compid].stadiums[Game.instance.Random.GetRand(0, Game.instance.g_continentalCompetitions[compid].stadiums.Count - 1)];
			}
			else
			{
				cup.Turn[turnIndex].Fixture[0].stadiumid = 1;
			}
			Game.instance.g_season.Schedule.AddFixture(cup.Turn[turnIndex].Fixture[0], cup.Turn[turnIndex].Date);
			Game.instance.g_season.Schedule.RescheduleLeagueFixtureIfRequired(cup.Turn[turnIndex].Fixture[0].clubid[0], cup.Turn[turnIndex].Date);
			Game.instance.g_season.Schedule.RescheduleLeagueFixtureIfRequired(cup.Turn[turnIndex].Fixture[0].clubid[1], cup.Turn[turnIndex].Date);
			continentalComp.Status = ContinentalCompStatus.CupStage;
			cup.CurrentRound++;
		}
		else
		{
			// Shuffling the clubs still in makes the pairing random; each tie takes two
			// consecutive clubs.
			cup.InCup.Shuffle();
			cup.Turn.Add(new Turn());
			cup.Turn[turnIndex].Date = cup.Turn[turnIndex - 1].Date.AddMonths(1);
			// First legs fall at 20:00 on the day before the second Wednesday of the month after
			// the previous turn.
			cup.Turn[turnIndex].Date = Helpers.GetNthDayOfMonth(2, DayOfWeek.Wednesday, cup.Turn[turnIndex].Date.Month, cup.Turn[turnIndex].Date.Year).AddHours(20.0).AddDays(-1.0);
			int numTies = cup.InCup.Count / 2;
			int tie = 0;
			int clubIndex = 0;
			while (tie < numTies)
			{
				cup.Turn[turnIndex].Fixture.Add(new Fixture());
				cup.Turn[turnIndex].Fixture[tie].clubid[0] = cup.InCup[clubIndex++];
				cup.Turn[turnIndex].Fixture[tie].clubid[1] = cup.InCup[clubIndex];
				cup.Turn[turnIndex].Fixture[tie].stadiumid = Club.GetStadiumDataID(cup.Turn[turnIndex].Fixture[tie].clubid[0]);
				cup.Turn[turnIndex].Fixture[tie].dateoffset = 0;
				cup.Turn[turnIndex].Fixture[tie].competitiontype = 4;
				cup.Turn[turnIndex].Fixture[tie].competitionid = compid;
				Game.instance.g_season.Schedule.AddFixture(cup.Turn[turnIndex].Fixture[tie], cup.Turn[turnIndex].Date);
				Game.instance.g_season.Schedule.RescheduleLeagueFixtureIfRequired(cup.Turn[turnIndex].Fixture[tie].clubid[0], cup.Turn[turnIndex].Date);
				Game.instance.g_season.Schedule.RescheduleLeagueFixtureIfRequired(cup.Turn[turnIndex].Fixture[tie].clubid[1], cup.Turn[turnIndex].Date);
				tie++;
				clubIndex++;
			}
			turnIndex++;
			cup.Turn.Add(new Turn());
			// Return legs fall on the day before the fourth Wednesday of the same month, with home
			// and away swapped at the same index, which PostFixture relies on.
			cup.Turn[turnIndex].Date = Helpers.GetNthDayOfMonth(4, DayOfWeek.Wednesday, cup.Turn[turnIndex - 1].Date.Month, cup.Turn[turnIndex - 1].Date.Year).AddHours(20.0).AddDays(-1.0);
			numTies = cup.InCup.Count / 2;
			for (int i = 0; i < numTies; i++)
			{
				cup.Turn[turnIndex].Fixture.Add(new Fixture());
				cup.Turn[turnIndex].Fixture[i].clubid[0] = cup.Turn[turnIndex - 1].Fixture[i].clubid[1];
				cup.Turn[turnIndex].Fixture[i].clubid[1] = cup.Turn[turnIndex - 1].Fixture[i].clubid[0];
				cup.Turn[turnIndex].Fixture[i].stadiumid = Club.GetStadiumDataID(cup.Turn[turnIndex].Fixture[i].clubid[0]);
				cup.Turn[turnIndex].Fixture[i].dateoffset = 2;
				cup.Turn[turnIndex].Fixture[i].competitiontype = 4;
				cup.Turn[turnIndex].Fixture[i].competitionid = compid;
				Game.instance.g_season.Schedule.AddFixture(cup.Turn[turnIndex].Fixture[i], cup.Turn[turnIndex].Date);
				Game.instance.g_season.Schedule.RescheduleLeagueFixtureIfRequired(cup.Turn[turnIndex].Fixture[i].clubid[0], cup.Turn[turnIndex].Date);
				Game.instance.g_season.Schedule.RescheduleLeagueFixtureIfRequired(cup.Turn[turnIndex].Fixture[i].clubid[1], cup.Turn[turnIndex].Date);
			}
			if (Game.instance.g_continentalCompetitions[compid].continents.IndexOf(CountryData.GetContinent(Club.GetAssociationID(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID))) != -1)
			{
				Messages.Add(509, new object[3]
				{
					Game.instance.ManagedClub[Game.instance.g_currUser].ClubID,
					compid,
					0
				});
			}
			continentalComp.Status = ContinentalCompStatus.CupStage;
			cup.CurrentRound++;
		}
		Game.instance.Random.SetSeed(seed);
	}

	/// <summary>
	/// Returns the IDs of competitions whose continents include continentId, in dictionary
	/// enumeration order.
	/// </summary>
	public static List<int> GetCompList(int continentId)
	{
		List<int> list = new List<int>();
		foreach (ContinentalComp value in Game.instance.g_continentalCompetitions.Values)
		{
			if (value.continents.IndexOf(continentId) != -1)
			{
				list.Add(value.competitionid);
			}
		}
		return list;
	}

	/// <summary>
	/// An unknown ID gives the translated "string-unknown" text.
	/// </summary>
	public static string GetName(int compid)
	{
		if (Game.instance.g_continentalCompetitions.ContainsKey(compid))
		{
			return Game.instance.g_continentalCompetitions[compid].name;
		}
		return Translation.GetText("string-unknown");
	}

	public static List<ContinentalResultsList> GetTodaysResults(int continentid)
	{
		return new List<ContinentalResultsList>();
	}

	/// <summary>
	/// Returns the first competition whose club list holds clubid, or -1 if none does. When several
	/// match, the dictionary's enumeration order decides.
	/// </summary>
	public static int GetCompetitionForClub(int clubid)
	{
		int result = -1;
		foreach (ContinentalComp value in Game.instance.g_continentalCompetitions.Values)
		{
			if (value.clubs.IndexOf(clubid) != -1)
			{
				result = value.competitionid;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Recomputes every group table from scratch. The counters are reset, then each played fixture
	/// adds games, goals, wins, draws and a translated w, d or l to the form of its two clubs.
	/// Helpers.SortLeagueTables then orders each group. Nothing is carried over between calls, so
	/// calling this after every match never counts a game twice.
	/// </summary>
	public static void UpdateGroupLeagueTables(int compid)
	{
		ContinentalComp continentalComp = Game.instance.g_continentalCompetitions[compid];
		List<CupGroup> groupList = continentalComp.groups;
		int count = groupList.Count;
		for (int i = 0; i < count; i++)
		{
			CupGroup cupGroup = groupList[i];
			int numclubs = cupGroup.numclubs;
			cupGroup.gamespld = new List<int>();
			cupGroup.goalsfor = new List<int>();
			cupGroup.goalsagainst = new List<int>();
			cupGroup.gameswon = new List<int>();
			cupGroup.gamesdrawn = new List<int>();
			for (int j = 0; j < numclubs; j++)
			{
				cupGroup.gamespld.Add(0);
				cupGroup.goalsfor.Add(0);
				cupGroup.goalsagainst.Add(0);
				cupGroup.gameswon.Add(0);
				cupGroup.gamesdrawn.Add(0);
			}
		}
		for (int k = 0; k < count; k++)
		{
			CupGroup group = groupList[k];
			int groupClubCount = group.numclubs;
			group.form = new List<string>();
			for (int l = 0; l < groupClubCount; l++)
			{
				group.form.Add(string.Empty);
			}
			for (int m = 0; m < group.numturns; m++)
			{
				Turn turn = group.turn[m];
				for (int n = 0; n < turn.NumFixtures; n++)
				{
					Fixture fixture = turn.Fixture[n];
					// An unplayed fixture, with possession[0] still 0, adds nothing.
					if (fixture.possession[0] == 0)
					{
						continue;
					}
					int homeClub = fixture.clubid[0];
					int awayClub = fixture.clubid[1];
					int homeScore = fixture.score[0];
					int awayScore = fixture.score[1];
					groupClubCount = group.numclubs;
					for (int c = 0; c < groupClubCount; c++)
					{
						if (group.clubid[c] == homeClub)
						{
							group.gamespld[c]++;
							group.goalsfor[c] += homeScore;
							group.goalsagainst[c] += awayScore;
							if (homeScore > awayScore)
							{
								group.gameswon[c]++;
								group.form[c] += Translation.GetText("w");
							}
							else if (awayScore == homeScore)
							{
								group.gamesdrawn[c]++;
								group.form[c] += Translation.GetText("d");
							}
							else
							{
								group.form[c] += Translation.GetText("l");
							}
						}
						else if (group.clubid[c] == awayClub)
						{
							group.gamespld[c]++;
							group.goalsfor[c] += awayScore;
							group.goalsagainst[c] += homeScore;
							if (awayScore > homeScore)
							{
								group.gameswon[c]++;
								group.form[c] += Translation.GetText("w");
							}
							else if (homeScore == awayScore)
							{
								group.gamesdrawn[c]++;
								group.form[c] += Translation.GetText("d");
							}
							else
							{
								group.form[c] += Translation.GetText("l");
							}
						}
					}
				}
			}
			Helpers.SortLeagueTables(group);
		}
	}

	/// <summary>
	/// Puts every unplayed group and knockout fixture of every competition back on the season
	/// schedule at its stored Time, passing true to Schedule.AddFixture. Played fixtures, marked by
	/// a nonzero possession[0], are left out.
	/// </summary>
	public static void RefreshScheduleAfterGameLoad()
	{
		Schedule schedule = Game.instance.g_season.Schedule;
		foreach (ContinentalComp value in Game.instance.g_continentalCompetitions.Values)
		{
			foreach (CupGroup group in value.groups)
			{
				foreach (Turn turn in group.turn)
				{
					foreach (Fixture item in turn.Fixture)
					{
						if (item.possession[0] == 0)
						{
							schedule.AddFixture(item, item.Time, true);
						}
					}
				}
			}
			// A null cup is skipped, while groups are walked without such a check.
			if (value.cup == null)
			{
				continue;
			}
			foreach (Turn turn2 in value.cup.Turn)
			{
				foreach (Fixture item2 in turn2.Fixture)
				{
					if (item2.possession[0] == 0)
					{
						schedule.AddFixture(item2, item2.Time, true);
					}
				}
			}
		}
	}
}
