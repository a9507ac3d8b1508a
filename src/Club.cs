/*
 * Holds one club's data record and a set of static queries that read and update the shared global
 * state in Game.instance, keyed by club id. The string-array constructor builds a club from a data
 * row, finding its association by scanning the already loaded league data, and LoadNamePack later
 * replaces the placeholder name and sets the logo. The static methods rebuild history for a given
 * date: squads by replaying transfer history, staff by walking back through staff bids, and
 * division by replaying season promotion logs. They also collect statistics and form from the
 * season schedule, predict league positions from squad ratings, and nudge player morale.
 * GetTopScorer refills the shared static squadStats table as a side effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class Club
{
	public int ClubDataID;
	public string Name;
	public int CountryDataID;  
    public bool SpecialChars;

	public int AssociationID;

	public int StadiumDataID;   
	public int YearFounded;
	
	public string HomeColour1;
	public string HomeColour2;

	public string AwayColour1;
	public string AwayColour2;
	
	public string LogoFilename;
	
	public int KitID;
	public int AwayKitID;

	public string KitDesignFilename;        // bmp filename
	public string KitDesignAwayFilename;        // bmp filename
	
	
	public int Reputation;  // 5001-10000 -- 1-10
	public int AverageAttendance;
    public string ShortName;
    public string MediumName;

    public List<int> Rivals = new List<int>();
    public bool RichOwners = false;

    private Dictionary<int, List<int>> goalScorers = new Dictionary<int, List<int>>();
    private Dictionary<int, List<float>> avgPerform = new Dictionary<int, List<float>>();
    private Dictionary<int, List<int>> assists = new Dictionary<int, List<int>>();
    private Dictionary<int, List<int>> MoMList = new Dictionary<int, List<int>>();
    private Dictionary<int, List<int>> YellowCards = new Dictionary<int, List<int>>();
    private Dictionary<int, List<int>> RedCards = new Dictionary<int, List<int>>();
	
	public DateTime LastTransferDate;
	public DateTime LastLoanDate;

	public List<Player> players = new List<Player>();
	
	public int TeamFormation;
	public int TacklingStyle;
	public int Mentality;
	public int PassingStyleID;
	public int AttackingStyle;
	public int TempoID;
	public int PressingID;
	
	public int Captain;
	public int ViceCaptain;
	
	public int CoEfficient;

	public int winTally = 0;
	public int unbeatenTally = 0;
	public int cleanSheetsTally = 0;
	
	
	public int AverageRating;
	/// <summary>
	/// Three player ids read from fields 31 to 33 of the data row; the default constructor leaves
	/// the list empty.
	/// </summary>
	public List<int> TopPlayers;

	/// <summary>
	/// Shared by every club: GetTopScorer clears it and refills it with one row per player and
	/// competition, laid out as {playerId, App, GS, Ass, MoM, YC, RC, AvP}, so the rows reflect
	/// only the last club queried.
	/// </summary>
	protected static List<float[]> squadStats = new List<float[]>();
	
	/// <summary>
	/// Builds a blank club with the placeholder name "TBC", zero ids and empty colour and kit
	/// strings, so unset fields never hold null.
	/// </summary>
	public Club()
	{
		CountryDataID = 0;
		Name = "TBC";
		AssociationID = 0;

		StadiumDataID = 0;
		YearFounded = 0;
		
		HomeColour1 = string.Empty;
		HomeColour2 = string.Empty;

		AwayColour1 = string.Empty;
		AwayColour2 = string.Empty;
		
		KitID = 0;
		AwayKitID = 0;
		
		KitDesignFilename = string.Empty;
		KitDesignAwayFilename = string.Empty;
		
		
		Reputation = 0;
		AverageAttendance = 0;
		
		ClubDataID = 0;
		
		TeamFormation = 0;
		TacklingStyle = 0;
		Mentality = 0;
		PassingStyleID = 0;
		AttackingStyle = 0;
		TempoID = 0;
		PressingID = 0;
		
		Captain = 0;
		ViceCaptain = 0;
		
		CoEfficient = 0;
        SpecialChars = false;
		
		AverageRating = 0;
		TopPlayers = new List<int>();
        Rivals = new List<int>();
        RichOwners = false;
	}

	/// <summary>
	/// Reads a data row by fixed index. Every int.Parse field except the tactic fields must hold an
	/// integer, or the constructor throws. The name is only a placeholder such as "Club 42", built
	/// from the data id in fields[18], until LoadNamePack runs. Game.instance.g_LeagueData must
	/// already be loaded, because the association is found there.
	/// </summary>
	public Club(string[] fields)
	{
		CountryDataID = int.Parse(fields[2]);
        Name = "Club " + int.Parse(fields[18]);
		AssociationID = 0;
		 
		StadiumDataID = int.Parse(fields[3]);
		YearFounded = int.Parse(fields[4]);
		
		HomeColour1 = fields[8];
		HomeColour2 = fields[9];
		
		AwayColour1 = fields[10];
		AwayColour2 = fields[11];
		
		KitID = int.Parse(fields[12]);
		AwayKitID = int.Parse(fields[13]);
		
		KitDesignFilename = fields[14];
		KitDesignAwayFilename = fields[15];
		
		
		Reputation = int.Parse(fields[5]);
		AverageAttendance = int.Parse(fields[7]);
		
		ClubDataID = int.Parse(fields[18]);
		
		// Tactic settings may be blank in the row; a blank field becomes 0 instead of reaching
		// int.Parse.
		TeamFormation = (fields[19].Length > 0) ? int.Parse(fields[19]) : 0;
		TacklingStyle = (fields[20].Length > 0) ? int.Parse(fields[20]) : 0;
		Mentality = (fields[21].Length > 0) ? int.Parse(fields[21]) : 0;
		PassingStyleID = (fields[22].Length > 0) ? int.Parse(fields[22]) : 0;
		AttackingStyle = (fields[23].Length > 0) ? int.Parse(fields[23]) : 0;
		TempoID = (fields[24].Length > 0) ? int.Parse(fields[24]) : 0;
        PressingID = (fields[24].Length > 0) ? int.Parse(fields[25]) : 0;
		
		Captain = int.Parse(fields[26]);
		ViceCaptain = int.Parse(fields[27]);
		
		CoEfficient = int.Parse(fields[28]);
        // Only the exact text "1" turns this on; any other value, blank included, leaves it false.
        SpecialChars = (fields[29] == "1");
		
		AverageRating = int.Parse(fields[30]);

		TopPlayers = new List<int>() { int.Parse(fields[31]), int.Parse(fields[32]), int.Parse(fields[33]) };

        Rivals = new List<int>();
        RichOwners = false;

        // The league search matches fields[0], not the data id in fields[18], against each
        // league's ClubIDs. The first league in dictionary order that lists the club sets
        // AssociationID, and the found flag stops the outer loop from checking further leagues. If
        // no league lists the club, AssociationID stays 0.
        bool found = false;

		// find the associationid
		foreach (int idkey in Game.instance.g_LeagueData.Keys)
			if (found == false)
			{
				LeagueData leaguedata = Game.instance.g_LeagueData[idkey];
				for (int j = 0; j < leaguedata.ClubIDs.Count; j++)
				{
					int leagueClubId = leaguedata.ClubIDs[j];
					if (leagueClubId == int.Parse(fields[0]))
					{
						AssociationID = leaguedata.AssociationID;
                        found = true;
                        break;
					}
				}
			}
		
	}
	
	// is club data id in the clubs data?
	public static bool Exists(int clubID)
	{
		return Game.instance.g_ClubData.ContainsKey(clubID);
	}
	
	/// <summary>
	/// Same lookup pattern as the getters below: read the field from g_ClubData, or return a
	/// neutral default (0 or false) when the id is missing.
	/// </summary>
	public static int GetCoefficient(int clubid)
	{
		if (Game.instance.g_ClubData.ContainsKey(clubid))		
			return Game.instance.g_ClubData[clubid].CoEfficient;
		return 0;
	}

    public static bool GetRichOwners(int clubid)
    {
        if (Game.instance.g_ClubData.ContainsKey(clubid))
            return Game.instance.g_ClubData[clubid].RichOwners;
        return false;
    }

    /// <summary>
    /// Overwrites the placeholder name. The character 'ş' becomes 's' and the HTML entity
    /// "&amp;#39;" becomes an apostrophe. This must run after the constructor, because the
    /// China-build lookup below keys on ClubDataID.
    /// </summary>
    public void LoadNamePack(string[] fields)
    {
        Name = fields[1].Replace('ş', 's').Replace("&#39;","'");
        SpecialChars = ((fields[2].Length > 0) && (fields[2] == "1"));

        LogoFilename = fields[3];
        // A fifth field equal to "1" marks the logo as remote, so the filename gets the name
        // pack's image URL as a prefix; otherwise fields[3] is used as it stands.
        if (fields.Length > 4 && fields[4] == "1") {
            LogoFilename = Game.instance.NamePackClubImageURL + fields[3];
        }

        // In the China build the name-pack name is replaced either way: by the translated name
        // table entry, or by the bare ClubDataID text when the table has none.
        if (Game.instance.IsChinaBuild)
        {
            if (Translation.chineseBuildClubNames.ContainsKey(ClubDataID))
            {
                Name = Translation.chineseBuildClubNames[ClubDataID];
            }
            else
            {
                Name = ClubDataID.ToString();
            }
           
        }
    }
		

	/// <summary>
	/// Overloads pass -1 for "every staff type" and DateTime.MinValue, which GetStaff replaces with
	/// the current game date.
	/// </summary>
	public static List<int> GetStaff(int clubid)
	{
		return GetStaff(clubid, -1, DateTime.MinValue);
	}
	public static List<int> GetStaff(int clubid, int stafftype)
	{
		return GetStaff(clubid, stafftype, DateTime.MinValue);
	}
	/// <summary>
	/// Starts from each staff member whose ClubID is this club, then adjusts the list using staff
	/// transfer bids dated after thedate, and returns the ids in first-added order.
	/// </summary>
	public static List<int> GetStaff(int clubid, int stafftype, DateTime thedate)
	{
        List<int> result = new List<int>();

		if (thedate == DateTime.MinValue)
			thedate = Game.instance.CurrentDate;
		
		int count = 0;
        List<int> allstafflist = new List<int>();
        // Maps staff id to its index in allstafflist, so an entry can be blanked to -1 or restored
        // in place without shifting the indexes of the others.
        Dictionary<int, int> stafflistdict = new Dictionary<int, int>();
		
		//
		// Get all staff...
		
		//
		foreach (int staffid in Game.instance.g_staffdata.Keys)
		{
			Staff staff = Game.instance.g_staffdata[staffid];
			
			if (staff.ClubID == clubid)
			{
				if (stafftype == -1 || staff.Type == stafftype)
				{
					allstafflist.Add(staffid);
					
					stafflistdict.Add(staffid, count);
					count++;
				}
			}
		}
		
		
		//
		// Remove or add the staff...
        List<TransferBid> stafftransferbids = Game.instance.g_stafftransferbids;
		int c = stafftransferbids.Count;
		// Walks the bid list from its end and stops at the first bid dated on or before thedate.
		// Only the trailing run of later-dated bids is looked at, so the list is expected to be in
		// date order.
		for (int i = c - 1; i > -1; i--)
		{
			
			if (stafftransferbids[i].date > thedate)
			{
				int clubidfrom = stafftransferbids[i].clubidfrom;	// 0: unemployed, 1..., club id, 100: player looking for a club, used when adding free people to the database
				int clubidto = stafftransferbids[i].clubidto;	// 0: unemployed, 1..., club id
				int processed = stafftransferbids[i].processed;	//0-unprocessed,1-accepted,2-rejected,3-agreed,4-improved offer,5-suspended,6-expired,7-wait for player response,8-completed,10-stalled,11-paused
				
				int staffid = stafftransferbids[i].playerid; // in this arrangement it is an assistant id

			    // Bids for staff of another type are ignored when a type filter is set, so they
			    // cannot add or blank entries.
			    if (stafftype != -1 && Staff.GetType(staffid) != stafftype)
			        continue;
				
				
				// A bid with processed 12 that moved this staff member out of the club blanks
				// their entry with -1; a staff id not already in the list is left alone.
				if (clubidfrom == clubid && processed == 12)	// 12: Completed with STAFF comp... qualification may have changed so they go to another team
				{
					if (stafflistdict.ContainsKey(staffid))
						allstafflist[stafflistdict[staffid]] = -1; // removed by index from backlist
				}
				else if (clubidto == clubid)
				{
					// A move into the club with processed 12 or 13 either restores a blanked entry
					// or appends the id and gives it a new index, keeping count in step with
					// allstafflist.
					if (processed == 12 ||	// 12: Completed with STAFF comp... qualification may have changed so they go to another team
					    processed == 13) 	// 13: Completed with PLAYER comp... qualification may have changed so they go to another team
					{
						if (stafflistdict.ContainsKey(staffid))
						{
							allstafflist[stafflistdict[staffid]] = staffid;
						}
						else
						{
							allstafflist.Add(staffid);
							
							stafflistdict.Add(staffid, count);
							count++;
						}
					}
				}
			}
			else
			{
				// stop at current date point
				break;
			}
			
		}
		
		
		//
		// create list of the staff
		for (int i = 0; i < count; i++)
		{
			// Entries blanked with -1 are dropped here. For example, a list of [7, -1, 9] returns
			// [7, 9].
			if (allstafflist[i] != -1)
			{
				result.Add(allstafflist[i]);
			}
		}

		return (result);
	}

    /// <summary>
    /// Sums current wages of every current player and every staff member at the current date.
    /// </summary>
    public static int GetWages(int clubID)
    {
        int totalwages = 0;

        List<int> playerlist = Club.GetPlayers(clubID);
        for (int i = 0; i < playerlist.Count; i++)
        {
            totalwages += Player.GetWages(playerlist[i], clubID, DateTime.MinValue);
        }

        List<int> stafflist = Club.GetStaff(clubID, -1, DateTime.MinValue);
        for (int i = 0; i < stafflist.Count; i++)
        {
            totalwages += Staff.GetWages(stafflist[i], clubID);
        }

        return totalwages;
    }
	
	//
	// GetPlayedFixtures

	public class PlayedFixtureDetails
	{
		public DateTime fixturetime;
		public Fixture fixture;
	}
	/// <summary>
	/// Scans schedule dates in the inclusive range [startdate, enddate] and returns the club's
	/// played fixtures in schedule order. Club 0 or a null schedule gives an empty list.
	/// </summary>
	public static List<PlayedFixtureDetails> GetPlayedFixtures(int clubid, DateTime startdate, DateTime enddate)
	{
		List<PlayedFixtureDetails> list = new List<PlayedFixtureDetails>();
		
		if (clubid == 0)
			return list;
		
		FixtureSetList fixtureSetList = Game.instance.g_season.Schedule.schedule;
        
        if(fixtureSetList != null)
        {
            int c1 = fixtureSetList.Count();
            for (int i = 0; i < c1; i++)
            {
                if (fixtureSetList[i].Date >= startdate && fixtureSetList[i].Date <= enddate)
                {
                    DateTime time = fixtureSetList[i].Date;

                    int c2 = fixtureSetList[i].Fixtures.Count;
                    for (int j = 0; j < c2; j++)
                    {
                        Fixture fixture = fixtureSetList[i].Fixtures[j];
                        // A fixture counts as played once possession[0] is non-zero; the same test
                        // is used throughout this class.
                        if (fixture.possession[0] != 0)
                        {
                            if (fixture.clubid[0] == clubid || fixture.clubid[1] == clubid)
                            {
                                PlayedFixtureDetails pfd = new PlayedFixtureDetails();
                                pfd.fixturetime = time;
                                pfd.fixture = fixture;
                                list.Add(pfd);

                                // Only the first played fixture for the club is taken from each
                                // fixture set.
                                break;
                            }
                        }
                    }
                }
            }
        }

		
		return list;
	}
	
	// return the latest form for each player in squad for that club
	public static Dictionary<int, string> GetAllPlayersForm(int clubid)
	{
		// Form is made of the last six positive performances per current squad player, taken from
		// this season's played fixtures. Players who left the club are skipped because only
		// current squad ids have a tracking list.
		int formRange = 6;
		Dictionary<int, List<int>> formTracking = new Dictionary<int, List<int>>();
		Dictionary<int, string> latestForm = new Dictionary<int, string>();

		List<int> playersList = GetPlayers(clubid);

		int count = playersList.Count;
		for (int i = 0; i < count; i++)
		{
			int playerId = playersList[i];
			formTracking[playerId] = new List<int>();
		}

		int associationId = GetAssociationID(clubid);
		string curSeaId = Game.instance.g_association[associationId].CurrentSeason;
		DateTime startDate = Association.GetSeasonStartDate(associationId, curSeaId);
        List<Club.PlayedFixtureDetails> fixturesPlayed = GetPlayedFixtures(clubid, startDate, Game.instance.CurrentDate);
        
		int numGames = fixturesPlayed.Count;
		// Going from newest to oldest means the first six values collected for each player are
		// their most recent ones.
		for (int i = numGames-1; i >= 0; i--)
		{
			if (fixturesPlayed[i] == null)
			{
				continue;
			}
			
			Fixture fixture = fixturesPlayed[i].fixture;
			// Each fixture holds 18 player slots per side; the side is chosen by whether this club
			// is clubid[0].
			for (int p = 0; p < 18; p++)
			{
				int performance;
				int playerId;
				
				if (fixture.clubid[0] == clubid)
				{
					performance = fixture.tm1_performance[p];
					playerId = fixture.tm1_playerid[p];
				}
				else
				{
					performance = fixture.tm2_performance[p];
					playerId = fixture.tm2_playerid[p];
				}

				if (formTracking.ContainsKey(playerId))
				{
					// Zero or negative performances, such as for unused slots, are skipped and do
					// not use up one of the six places.
					if (formTracking[playerId].Count < formRange && performance > 0)
					{
						formTracking[playerId].Add(performance);
					}
				}
			}
		}


		// populate form array for each player
		for (int i = 0; i < count; i++) 
		{
			int playerId = playersList [i];
			latestForm [playerId] = string.Empty;

			for (int j = 0; j < formTracking[playerId].Count; j++) 
			{
				// Prepending reverses the order back to oldest first. For example, collected
				// values 7, 6, 8 (newest first) build "-8-6-7", and trimming the leading dash
				// gives "8-6-7", with the newest value at the right.
				latestForm[playerId] = "-" + formTracking [playerId][j] + latestForm[playerId];
			}

			if (latestForm [playerId].Length > 0)
				latestForm [playerId] = latestForm [playerId].Substring (1);
		}

		return latestForm;
	}

	
	//
	// GetAverageWages

	public static int GetAverageWages(int clubid)
	{
		// Rounds the mean current wage to the nearest integer using decimal arithmetic. The club
		// needs at least one player, since decimal division by zero throws.
		List<int> playerlist = GetPlayers(clubid);
		
		int totalwages = 0;
		for (int i = 0, c = playerlist.Count; i < c; i++)
			totalwages += Player.GetWages(playerlist[i], clubid, DateTime.MinValue);
		
		return (int)Math.Round((decimal)totalwages / playerlist.Count);
	}
	
	public static int GetAverageAttendance(int clubid)
	{
		if (Game.instance.g_ClubData.ContainsKey(clubid))
		{
			return Game.instance.g_ClubData[clubid].AverageAttendance;
		}
		return 0;
	}
	
	public class MaxValueData
	{
		public float value;
		public int playerID;
	}
	/// <summary>
	/// Returns the player with the highest current value. Ties keep the earlier player, and a squad
	/// with no value above 0 yields value 0 and playerID 0.
	/// </summary>
	public static MaxValueData GetMaxValuePlayer(int clubid)
	{
		List<int> playerList = GetPlayers(clubid);

		int c = playerList.Count;
		float maxValue = 0;
		int maxPlayerID = 0;

		for (int i = 0; i < c; i++)
		{
			float value = Player.GetValue(playerList[i], false, Game.instance.CurrentDate);

			if (value > maxValue)
			{
				maxPlayerID = playerList[i];
				maxValue = value;
			}
		}

		return new MaxValueData()
		{
			value = maxValue,
			playerID = maxPlayerID
		};
	}

    /// <summary>
    /// Takes the club's completed transfers, skips Amount -2 and -3, and keeps players whose
    /// transfer has Amount -1 from this club with a LoanEndDate still after the current date.
    /// </summary>
    protected static List<int> GetLoanedOutPlayers(int clubID)
    {
        List<Transfer> transfers = Transfers.getClubTransfersCompleted(clubID, false);

        List<int> result = new List<int>();

        for (int i = 0; i < transfers.Count; i++)
        {
            Transfer transfer = transfers[i];

            if (transfer.Amount == -2 || transfer.Amount == -3)
            {
                continue;
            }

            int playerId = transfer.PlayersIn[0];

            int oldClubId = transfer.ClubIDOld;
            bool isLoan = transfer.Amount == -1;
            
            if (oldClubId == clubID && isLoan && transfer.LoanEndDate > Game.instance.CurrentDate)
            {
                result.Add(playerId);
            }
        }

        return result;
    }
	
	//
	// GetTopScorer

	public static int GetTopScorer(int clubID)
	{
		// Includes players currently out on loan, so a loaned-out player can still be top scorer.
		// Only strictly more goals replace the leader, so the first player with the top count
		// wins, and 0 is returned when nobody scored.
		int player = 0;
		int playergoals = 0;
		
		// Clearing first means squadStats only ever holds this club's rows after the call.
		squadStats.Clear();

		// Any exception ends the scan silently; the best scorer found so far is still returned,
		// and squadStats keeps the rows added up to that point.
		try
		{
			List<int> playerList = GetPlayers(clubID);
			playerList.AddRange(GetLoanedOutPlayers(clubID));

			foreach (int playerId in playerList)
			{
				int[] clubIds = Transfers.getPlayerClubIds(playerId).ToArray();
				Dictionary<float, PlayerStats> stats = Player.GetCurrentLeagueStats(playerId, clubIds); 
				
				if (stats.Count == 0)
				{
					squadStats.Add(new float[] {playerId, 0, 0, 0, 0, 0, 0, 0});
				}
				else
				{
					//
					// get the player with the most goals in the team
					
					for (int i = 0; i < stats.Count; i++)
					{
						// The stats dictionary is keyed by float indexes 0, 1, 2 and so on, one
						// entry for each competition.
						PlayerStats pstats = stats[(float)i];
						
						squadStats.Add(new float[] {playerId, pstats.App, pstats.GS, pstats.Ass, pstats.MoM, pstats.YC, pstats.RC, pstats.AvP});
						
						if (pstats.GS > playergoals)
						{
							player = playerId;
							playergoals = pstats.GS;
						}
					}
				}
			}
		}
		catch (Exception)
		{
		}
		
		return (player);
	}
	
	//
	// GetAverageRating
	public static int GetAverageRating(int clubid)
	{
		// Averages the best 11 quick ratings: sorting and then reversing gives descending order,
		// and the loop stops after at most 11.
		List<int> playerlist = GetPlayers(clubid);
		List<int> ratinglist = new List<int>();
		
		int totalrating = 0;
		decimal avgrating = 0M;

		int c = playerlist.Count;
		for (int i = 0; i < c; i++)
		{
			ratinglist.Add(Player.GetRatingQuick(playerlist[i], DateTime.MinValue));
		}
		
		ratinglist.Sort();
		ratinglist.Reverse();

        int i2;
		for (i2 = 0; i2 < c; i2++)
		{
			if (i2 >= 11)
				break;
			totalrating += ratinglist[i2];
		}
		// totalrating / i2 is integer division before the decimal conversion. For example, 835 /
		// 11 gives 75, so Math.Round receives a whole number.
		avgrating = totalrating / i2;
		return ((int)Math.Round(avgrating));
	}

    /// <summary>
    /// Uses the ClubPlayer roster and full ratings, and averages the top 15, or all of them if
    /// there are fewer. Average truncates toward zero when cast, and it needs at least one player
    /// because LINQ Average throws on an empty sequence.
    /// </summary>
    public static int GetAverageTeamRatingForShopPrices(int clubid)
    {
        List<int> players = new List<int>();

        List<int> ratingList = new List<int>();

        players = ClubPlayer.GetPlayers(clubid);

        for (int i = 0; i < players.Count; i++)
        {
            int rating = Player.GetRating(players[i]);
            ratingList.Add(rating);
        }

        ratingList.Sort();
        ratingList.Reverse();

        return (int)ratingList.Take(15).Average();
    }
	
	public class ClubMinMaxRating
	{		
		public int Min;		
		public int Max;
	}
	/// <summary>
	/// Sorts ratings in descending order and scans indexes from idxfrom up to but not including
	/// idxto. The caller must keep idxto within the squad size. An empty range returns the starting
	/// values: Min 99 and Max 0.
	/// </summary>
	public static ClubMinMaxRating GetPlayersMaxMinRating(int clubid, int idxfrom, int idxto)
	{
		List<int> playerlist = GetPlayers(clubid);
		List<int> ratinglist = new List<int>();

		int playerratingmin = 99;
		int playerratingmax = 0;

		int c = playerlist.Count;
		for (int i = 0; i < c; i++)
		{
			ratinglist.Add(Player.GetRatingQuick(playerlist[i], DateTime.MinValue));
		}

		// b - a orders the ratings highest first, so index 0 is the best player.
		ratinglist.Sort(delegate(int a, int b) {
			return b - a;
		});
		
		for (int i = idxfrom; i < idxto; i++)
		{
			if (ratinglist[i] < playerratingmin)
				playerratingmin = ratinglist[i];
			
			if (ratinglist[i] > playerratingmax)
				playerratingmax = ratinglist[i];
		}
		
		return new ClubMinMaxRating()
		{
			Min = playerratingmin,
			Max = playerratingmax
		};
	}

    
	
	//
	// GetAttendance

	public static int GetAttendance(int clubID, DateTime thedate)
	{
		// The current user's managed club returns its stored Attendance whatever the date; every
		// other club is calculated for the date.
		if (thedate == DateTime.MinValue)
			thedate = Game.instance.CurrentDate;
		
		if (clubID == Game.instance.ManagedClub[Game.instance.g_currUser].ClubID)
			return Game.instance.ManagedClub[Game.instance.g_currUser].Attendance;
		
		return (Economy.CalcClubAttendance(clubID, thedate));
	}
	
	//
	// GetNumPlayers

	public static int GetNumPlayers(int ID)
	{
		if (!Game.instance.g_ClubPlayer.ContainsKey(ID))
			return 0;
		else
			return Game.instance.g_ClubPlayer[ID].NumPlys;
	}

    /// <summary>
    /// Id 0 gives the translated free-agent text, an unknown id gives "UNKNOWN", and any other id
    /// gives link text built from the club name.
    /// </summary>
    public static string GetLink(int ID)
    {
        string result = "UNKNOWN";

        if (ID == 0)
        {
            return Translation.GetText("free-agent");
        }

        if (Club.Exists(ID))
        {
            result = Helpers.GetLinkText(Club.GetName(ID), Helpers.LinkTextType.Club, ID);
        }

        return result;
    }

    public static bool IsChineseBuildClub(int clubID)
    {
        return Translation.chineseBuildClubNames.ContainsKey(clubID);
    }
	
	//
	// GetName

	public static string GetName(int ID) 
	{
		return GetName(ID, false);
	}

    /// <summary>
    /// Id 0 returns the translated free-agent text. A missing id throws inside the try, and the
    /// exception is swallowed, so the result stays "UNKNOWN". With appendClubID set, a name looks
    /// like "Name (42)".
    /// </summary>
    public static string GetName(int ID, bool appendClubID) {
		string result = "UNKNOWN";
		
		if (ID == 0)
		{
            return Translation.GetText("free-agent");
		}

	    try
	    {
	        result = Game.instance.g_ClubData[ID].Name;
            if (appendClubID)
                result += " (" + ID + ")";
	    }
	    catch (Exception)
	    {
	    }

	    return result;
	}

    /// <summary>
    /// Takes the first three characters of GetName. The name needs at least three characters,
    /// because Substring throws otherwise.
    /// </summary>
    public static string GetShortName(int ID)
    {
        string result = GetName(ID);

        result = result.Substring(0, 3);

        return result;
    }
	//
	// GetClubDataID

	public static int GetClubDataID(int ID)
	{
		if (Game.instance.g_ClubData.ContainsKey(ID))
			return Game.instance.g_ClubData[ID].ClubDataID;
		
		return 0;
	}


    /// <summary>
    /// Inverts the lookup: each ClubDataID maps to its g_ClubData key. Two clubs sharing a
    /// ClubDataID would make Dictionary.Add throw.
    /// </summary>
    public static Dictionary<int, int> GetClubInGameAndWikiIDs()
    {
        Dictionary<int, int> clubIdMap = new Dictionary<int, int>();
        Dictionary<int, Club> clubData = Game.instance.g_ClubData;
        foreach(KeyValuePair<int, Club> pair in clubData) {
            clubIdMap.Add(pair.Value.ClubDataID, pair.Key);
        }
        return clubIdMap;
    }

    //
    // GetStadiumDataID

    public static int GetStadiumDataID(int ID) {
	    if (Game.instance.g_ClubData.ContainsKey(ID))
	        return Game.instance.g_ClubData[ID].StadiumDataID;

	    return 0;
	}

    public static int GetReputation(int ID)
    {
        if (Game.instance.g_ClubData.ContainsKey(ID))
            return Game.instance.g_ClubData[ID].Reputation;

        return 0;
    }

    /// <summary>
    /// Goes through the club's current league data id, which is -1 when no league matches the
    /// association and division.
    /// </summary>
    public static int GetClubsLeagueReputation(int ID)
    {
        int leagueDataId = GetLeagueDataId(ID);
        return League.GetAverageClubReputation(leagueDataId);
    }
	
	//
	// GetPlayers

	public static List<int> GetPlayers(int clubid)
	{
		return GetPlayers(clubid, Game.instance.CurrentDate);
	}
	/// <summary>
	/// DateTime.MinValue means the current date. Club 0 and clubs in association 2, which also
	/// covers ids missing from g_ClubData, have no players.
	/// </summary>
	public static List<int> GetPlayers(int clubid, DateTime thedate)
	{
		if (thedate == DateTime.MinValue)
			thedate = Game.instance.CurrentDate;
		
		
		List<int> resultList = new List<int>();
		
		if (clubid == 0)
			return resultList;
		
		
		//
		// Players belong to a club's association only
		
		int associationid = GetAssociationID(clubid);
		
		if (associationid == 2)	// free agents
			return resultList;
		
		//
		// for current date, just use the ClubPlayer data as it is up to date
		
		if (thedate == Game.instance.CurrentDate)
		{
			// At the current date the live ClubPlayer data is used as it stands, with no replay of
			// history.
			if (!Game.instance.g_ClubPlayer.ContainsKey(clubid))
				return resultList;
			
			resultList = ClubPlayer.GetPlayers(clubid);
		}
		else
		{
			//
			// If the date is the game start date just use that..
			
			if (thedate == Game.instance.StartDate)
			{
				// At the game start date the starting player-to-club map is read directly.
				Dictionary<int, int> dic = Game.instance.g_playerclub_int;
				foreach (int playerid in dic.Keys)
				{
					if (dic[playerid] == clubid)
						resultList.Add(playerid);
				}
			}
			else
			{
				//
				// add each player that is within the club
				
				Dictionary<int, int> dic = Game.instance.g_playerclub_int;
				foreach (int playerid in dic.Keys)
				{
					if (dic[playerid] == clubid)
						resultList.Add(playerid);
				}
				
				//
				// remove/add players based on the date

                List<Transfer> transferhistory = Game.instance.g_transferhistory;
				// Other dates start from the starting map and replay transfers dated on or before
				// thedate, stopping at the first later one, so the history must be in date order.
				// For example, a player starting at club 5 with a transfer from club 5 to club 9
				// before thedate is removed when club 5 is queried.
				int c = transferhistory.Count;
				for (int i = 0; i < c; i++)
				{
					Transfer transfer = transferhistory[i];
					if (transfer.Date <= thedate)
					{
						if (transfer.ClubIDOld == clubid)
						{
	                        resultList.Remove(transfer.PlayersIn[0]);
						}
						else if (transfer.ClubIDNew == clubid)
						{
	                        resultList.Add(transfer.PlayersIn[0]);
						}
					}
					else
					{
						break;
					}

				}
			}
		}
		
		return resultList;
	}

    /// <summary>
    /// Compares the top-11 average ratings. For example, 78 and 77 differ by 1 and count as
    /// similar, while 78 and 76 differ by 2 and do not.
    /// </summary>
    public static bool AreSimilarRatedTeams(int clubid1, int clubid2)
    {
        int rating1 = GetAverageRating(clubid1);
        int rating2 = GetAverageRating(clubid2);

        int ratingDif = rating1 - rating2;
        if (Mathf.Abs(ratingDif) < 2)
        {
            return true;
        }

        return false;
    }

    public static bool IsKeyGame(int clubid1, int clubid2)
    {
        bool result = false;

        // Only the first club's games played decides the window. After more than 30 games,
        // predicted positions must be within 2 of each other; after 16 to 30 games, within 4. With
        // 15 or fewer games the result is always false. For example, positions 3 and 5 (a
        // difference of 2) count only after 30 games.
        int gamesPlayed = Club.GetNumberOfLeagueGamesPlayed(clubid1);
        int clubPosition1 = Club.GetPredictedLeaguePosition(clubid1);
        int clubPosition2 = Club.GetPredictedLeaguePosition(clubid2);

        if (gamesPlayed > 30)
        {
            if (clubPosition1 - clubPosition2 < 3 && clubPosition1 - clubPosition2 >= 0)
            {
                result = true;
            }

            if (clubPosition2 - clubPosition1 < 3 && clubPosition2 - clubPosition1 >= 0)
            {
                result = true;
            }

           
        }
        else if (gamesPlayed > 15)
        {
            if (clubPosition1 - clubPosition2 < 5 && clubPosition1 - clubPosition2 >= 0)
            {
                result = true;
            }

            if (clubPosition2 - clubPosition1 < 5 && clubPosition2 - clubPosition1 >= 0)
            {
                result = true;
            }
        }

        return result;
    }

    /// <summary>
    /// True when either club lists the other as a rival, so a one-sided entry is enough; an unknown
    /// id on either side gives false.
    /// </summary>
    public static bool AreRivals(int clubid1, int clubid2) {
        Dictionary<int, Club> dic = Game.instance.g_ClubData;
        bool result = false;

        if(dic.ContainsKey(clubid1) && dic.ContainsKey(clubid2)) {
            if(dic[clubid1].Rivals.IndexOf(clubid2) != -1 || dic[clubid2].Rivals.IndexOf(clubid1) != -1) {
                result = true;
            }
        }
        return result;
    }

	public static int GetCountryDataID(int clubID)
	{
		if (Game.instance.g_ClubData.ContainsKey(clubID))
			return Game.instance.g_ClubData[clubID].CountryDataID;
		
		return 0;
	}
	
	/// <summary>
	/// Id 0 and unknown ids both map to association 2, which GetPlayers treats as free agents with
	/// no squad.
	/// </summary>
	public static int GetAssociationID(int clubID)
	{
		if (clubID == 0)
			return 2;	// free agents

		if (!Game.instance.g_ClubData.ContainsKey(clubID))
			return 2;	// if the club id does not exist then they must be a free agent
		
		return Game.instance.g_ClubData[clubID].AssociationID;
	}
	
	/// <summary>
	/// Gives the zero-based division from the first league in dictionary order that lists the club;
	/// LeagueData Division 1 becomes 0. Returns -1 when no league lists the club.
	/// </summary>
	public static int GetStartDivision(int clubID)
	{
		Dictionary<int, LeagueData> dic = Game.instance.g_LeagueData;
		foreach (int id in dic.Keys)
		{
			LeagueData league = dic[id];
			if (league.ClubIDs.IndexOf(clubID) != -1)
				return league.Division - 1;
		}
		
		return -1;
	}
	
	public static int GetDivision(int clubID)
	{
		return GetDivision(clubID, DateTime.MinValue);
	}
	// returns the division of the club based on a given date
	public static int GetDivision(int clubID, DateTime theDate)
	{
		if (theDate == DateTime.MinValue)
			theDate = Game.instance.CurrentDate;
		
		int associationID = Club.GetAssociationID(clubID);
		
		// Starts from the starting division and replays each logged season of the club's
		// association in order, moving the division up or down once per season.
		int division = Club.GetStartDivision(clubID);
		if (division != -1)
		{
			Dictionary<int, AssociationSeasonLogList> dicAssociationSeasonLog = Game.instance.g_association_seasonlog;
			if (dicAssociationSeasonLog.ContainsKey(associationID))
			{
				// Replay ends at the first null log, or at the first season whose next season
				// starts (counted from the first of that month) after theDate. A season's moves
				// therefore only count once the next season has begun.
				SeasonLog[] slArray = dicAssociationSeasonLog[associationID].List.ToArray();
                for (int a = slArray.Length, i = 0; i < a; i++)
				{
					SeasonLog sl = slArray[i];
					if (sl == null)
						break;
					
					// The promotion log is indexed by the club's division as it stands at that
					// point in the replay, so each season checks the league the club was then in.
					PromotionLog pl = sl.Leagues[division];
                    bool clubMoved = false;

					DateTime nextSeasonDate = Helpers.GetFirstOfMonthDate(Association.GetSeasonStartDate(associationID, Season.GetNextSeasonID(sl.SeasonID)));
					if (nextSeasonDate > theDate)
						break;
					
					
					//
					// promoted clubs
					
					if (division != 0)
					{
						// Division 0 cannot be promoted from. Up to 7 promoted slots are read, and
						// a 0 slot ends the list. For example, division 2 becomes 1 when the club
						// is listed.
						for (int j = 0; j < 7; j++)
						{
							if (pl.PromotedClubs[j] == 0)
								break;
							
							if (pl.PromotedClubs[j] == clubID)
							{
								division--;
                                clubMoved = true;
                                break;
							}
						}
					}
					
					//
					// relegated clubs
					
                    if (!clubMoved)
                    {
					    // Relegation is checked only when the club was not promoted the same
					    // season. Up to 4 slots are read, and a 0 slot ends the list.
					    for (int j = 0; j < 4; j++)
					    {
						    if (pl.RelegatedClubs[j] == 0)
							    break;
						    
						    if (pl.RelegatedClubs[j] == clubID)
						    {
							    division++;
							    break;
						    }
					    }
                    }
				}
			}
		}
		
		return division;
	}

    //
    // GetLeaguePosition
    public static int GetLeaguePosition(int clubid)
    {
        // Reads the current standings: ClubIX[j] gives the club index at table place j, so the
        // result is 1-based. Returns 0 when the club is in no league.
        for (int i = 0; i < Game.instance.g_season.Leagues.Count; i++)
        {
            League league = Game.instance.g_season.Leagues[i];

            for (int j = 0; j < league.NumClubs; j++)
            {
                if (league.ClubID[league.ClubIX[j]] == clubid)
                {
                    return j + 1;
                }
            }
        }
        return 0;
    }

    // returns club position in league based on rating..
    public static int GetPredictedLeaguePosition(int clubId)
    {
        // Ranks the first league that contains the club by GetAverageTeamRatingForShopPrices,
        // highest first, ignoring empty 0 slots. The result is a zero-based index, so 0 means
        // either predicted first or not in any league.
        int leagueNo = -1;
        League league = null;
        for (int i = 0; i < Game.instance.g_season.Leagues.Count; i++)
        {
            league = Game.instance.g_season.Leagues[i];
            if (Array.IndexOf(league.ClubID, clubId) > -1)
            {
                leagueNo = i;
                break;
            }
        }

        if (leagueNo != -1 && league != null)
        {
            var clubIds = league.ClubID.Where(x => x != 0).ToList();
            Dictionary<int, int> clubRating = clubIds.ToDictionary(x => x, GetAverageTeamRatingForShopPrices);

            // Sorting by rating with b compared against a gives descending order; the order of
            // clubs with equal ratings depends on the sort.
            clubIds.Sort((a,b) => clubRating[b].CompareTo(clubRating[a]));
			
            return clubIds.IndexOf(clubId);
        }
		
		return 0;
    }
	
	public static int GetClubPerformanceInLeague(int clubId)
	{
		// Compares the 1-based predicted position with the actual table place. For example,
		// predicted index 7 (8th) against an actual 3rd gives 5, so the result is 1; predicted 3rd
		// against actual 8th gives -5, so the result is -1. Differences from -2 to 2 return 0.
		int comp = (Club.GetPredictedLeaguePosition(clubId) + 1) - Club.GetLeaguePosition(clubId);
		
		if (comp > -3 && comp < 3)
		{
			return 0;
		}
		else
		{
			return comp > 0 ? 1 : -1;
		}
		
	}

    /// <summary>
    /// Returns the GamesPld entry from the first league whose ClubID array contains the club, or -1
    /// when no league does.
    /// </summary>
    public static int GetNumberOfLeagueGamesPlayed(int clubId)
    {
        int clubIndex = -1;
        League league = null;
        for (int i = 0; i < Game.instance.g_season.Leagues.Count; i++)
        {
            league = Game.instance.g_season.Leagues[i];
            clubIndex = Array.IndexOf(league.ClubID, clubId);
            if(clubIndex > -1)
            {
                break;
            }
        }

        if(clubIndex > -1 && league != null)
        {
            return league.GamesPld[clubIndex];
        }

        return -1;
    }
	
	public static void ProcessClubMorale(int clubId, List<int> playerList = null)
	{
		// Nothing happens until the club has played at least 10 league games; a club in no league
		// reports -1 and is skipped as well.
		if (GetNumberOfLeagueGamesPlayed(clubId) >= 10)
		{
			int clubPerformance = Club.GetClubPerformanceInLeague(clubId);

			if (playerList == null)
			{
			    playerList = Club.GetPlayers(clubId);
            }

			foreach (int playerId in playerList)
			{
				int gameSquadInvolvement = Player.GetGameInvolvementHappiness(playerId);

				// Each player gets a score in which only the sign matters. Involvement -1
				// subtracts 1, involvement 2 adds 1, and involvement 1 adds 1 on an even random
				// roll.
				int result = 0;
				if (gameSquadInvolvement == -1)
				{
					result--;
				}
				else if (gameSquadInvolvement == 2)
				{
					result++;
				}
				else if (gameSquadInvolvement == 1)
				{
					if (Game.instance.Random.GetRand() % 2 == 0)
						result++;
				}

				// Then league performance: doing better than predicted adds 1 on an even roll,
				// doing worse subtracts 1 on one roll in four, and in line adds 1 on one roll in
				// four. Players with involvement -1 never get the bonus.
				if (clubPerformance == 1)
				{
					if (gameSquadInvolvement != -1)
					{
					    if (Game.instance.Random.GetRand() % 2 == 0)
						    result++;
					}
				}
                else if (clubPerformance == -1)
                { 
					if (Game.instance.Random.GetRand() % 4 == 0)
					    result--;
				}
				else // in line with expectations
				{
					if (gameSquadInvolvement != -1 && Game.instance.Random.GetRand() % 4 == 0)
						result++;
				}

				// A positive score raises both happiness and morale by 1, a negative score lowers
				// both by 1, and zero changes nothing, so no message can come from a zero score.
				if (result != 0)
				{
					if (result > 0)
					{
						Player.ChangeHappiness(playerId, 1);
						Player.ChangeMorale(playerId, 1, true);
					}
					else if (result < 0)
					{
						Player.ChangeHappiness(playerId, -1);
						Player.ChangeMorale(playerId, -1, true);
					}

					int level = Player.GetHappiness(playerId);
					bool injured = Player.IsInjured(playerId, Game.instance.CurrentDate);
					// A message is only sent for a player who is not injured, has involvement -1,
					// and now has happiness below 5.
					if (level < 5 && gameSquadInvolvement == -1 && !injured)
					{
						int messageId = 0;
						
						// Happiness 4, 3, 2 and 1 map to message ids 1000 to 1003; any lower level
						// maps to 0 and sends nothing.
						switch (level) 
						{
						default:
							messageId = 0;
							break;

						case 4:
							messageId = 1000;
							break;

						case 3:
							messageId = 1001;
							break;

						case 2:
							messageId = 1002;
							break;

						case 1:
							messageId = 1003;
							break;
						}
						
						if (messageId > 0)
						{
							Messages.Add(1000, new object[] {playerId, messageId});
						}
					}
				}
			}
		}
	}
	
	//
	// GetLeagueDataId

	public static int GetLeagueDataId (int clubID)
	{
		// Finds the league data for the club's association whose Division equals the current
		// zero-based division plus 1; returns -1 when none matches.
		int associationID = Club.GetAssociationID(clubID);
		int tier = Club.GetDivision(clubID) + 1;
		foreach (int ID in Game.instance.g_LeagueData.Keys)
		{
			LeagueData league = Game.instance.g_LeagueData[ID];
			if (league.AssociationID == associationID && league.Division == tier)
				return ID;
		}
		return -1;
	}
	
	//
	// GetManagerID

	public static int GetManagerID(int clubID)
	{
		// Returns the first manager in dictionary order whose ClubID matches, or -1.
		foreach (int id in Game.instance.g_ManagerData.Keys)
		{
			ManagerData manager = Game.instance.g_ManagerData[id];
			if (manager.ClubID == clubID)
				return id;
		}
		
		return -1;
	}


    /// <summary>
    /// Collects stats from played fixtures up to the end of the current game day. Competition type
    /// 5 is skipped. Key 0 holds team totals, with its App counting the fixtures played, and every
    /// other key is a player id.
    /// </summary>
    public static Dictionary<int, PlayerStats> GetCurrentScheduleStats(int clubid)
    {
        int c;

        int formRange = 6;
        List<Fixture> fixtures = new List<Fixture>();
        List<bool> IsFixtureAway = new List<bool>();

        // The cutoff is midnight at the start of the next day, and fixture sets dated on or before
        // it are included. For example, a current time of 14:30 on the 5th gives 00:00 on the 6th.
        DateTime dateComp = Game.instance.CurrentDate;
        dateComp = dateComp.AddDays(1);
        dateComp = new DateTime(dateComp.Year, dateComp.Month, dateComp.Day, 0, 0, 0);

        FixtureSetList schedule = Game.instance.g_season.Schedule.schedule;
        Dictionary<int, PlayerStats> stats = new Dictionary<int, PlayerStats>();
        stats[0] = new PlayerStats();

        // Schedule can be null here, when a manager gets fired after resigning initially in the season.
        if (schedule == null)
        {
            return stats;
        }

        Fixture f = null;

        bool playerPlayed = false;

        // Loop through fixtures up to the comparison date and collect the played ones of the club
        int a;
        c = schedule.Count();
        // Stops at the first fixture set after the cutoff, so the schedule is expected to be in
        // date order.
        for (a = 0; a < c; a++)
        {
            if(schedule[a].Date > dateComp)
            {
                break;
            }

            for (int b = schedule[a].Fixtures.Count, i = 0; i < b; i++)
            {
                f = schedule[a].Fixtures[i];
                playerPlayed = (f.clubid[0] == clubid || f.clubid[1] == clubid);

                if (!playerPlayed || f.competitiontype == 5)
                {
                    continue;
                }

                if (Fixture.IsPlayed(f))
                {
                    stats[0].App += 1;

                    // IsFixtureAway is true when this club is clubid[0]; in that case the tm1
                    // arrays are read further down, otherwise the tm2 arrays.
                    if (f.clubid[0] == clubid)
                    {
                        fixtures.Add(f);
                        IsFixtureAway.Add(true);
                    }
                    else
                    {
                        fixtures.Add(f);
                        IsFixtureAway.Add(false);
                    }
                }
            }
        }

        // stat area
        a = 0;
        for (c = fixtures.Count; a < c; a++)
        {
            f = fixtures[a];
            bool fixtureAway = IsFixtureAway[a];

            for (int p = 0; p < 18; p++)
            {
                // Every listed player gets an entry, but only starters (timestarted 0) gain App,
                // AvP and form here.
                int playerId = (fixtureAway) ? f.tm1_playerid[p] : f.tm2_playerid[p];

                if (!stats.ContainsKey(playerId))
                {
                    stats.Add(playerId, new PlayerStats());
                }

                bool starter = false;
                if (fixtureAway)
                {
                    if (f.tm1_timestarted[p] == 0)
                    {
                        starter = true;
                    }
                }
                else
                {
                    if (f.tm2_timestarted[p] == 0)
                    {
                        starter = true;
                    }
                }

                if (starter)
                {
                    stats[playerId].App += 1;
                    stats[playerId].AvP += fixtureAway ? f.tm1_performance[p] : f.tm2_performance[p];

                    // fArrPosition counts back from the newest collected fixture. With 10
                    // fixtures, indexes 4 to 9 give positions 5 down to 0, so the last six starts
                    // add form, oldest first.
                    int fArrPosition = fixtures.Count - a - 1;
                    if (fArrPosition >= 0 && fArrPosition < formRange)
                    {
                        stats[playerId].form.Add(fixtureAway ? f.tm1_performance[p] : f.tm2_performance[p]);
                    }
                }
            }

            // stats count
            for (int h = 0; h < f.goal.Count; h++)
            {
                // A goal whose scorer is one of this club's listed players counts for that player
                // and in the team total of the same kind. Otherwise it goes to the opposite team
                // field: an own goal by someone else adds to team GS, and any other goal adds to
                // team OG.
                if (f.goal[h].type == 4)    // 4 = OGs
                {
                    if (stats.ContainsKey(f.goal[h].playerid))
                    {
                        stats[f.goal[h].playerid].OG += 1;
                        stats[0].OG += 1;
                    }
                    else
                    {
                        stats[0].GS += 1;
                    }
                }
                else
                {
                    if (stats.ContainsKey(f.goal[h].playerid))
                    {
                        stats[f.goal[h].playerid].GS += 1;
                        stats[0].GS += 1;
                    }
                    else
                    {
                        stats[0].OG += 1;
                    }
                }
            }

            for (int h = 0; h < f.assist.Count; h++)
            {
                if (stats.ContainsKey(f.assist[h].playerid))
                    stats[f.assist[h].playerid].Ass += 1;
            }

            for (int h = 0; h < f.yellow.Count; h++)
            {
                if (stats.ContainsKey(f.yellow[h].playerid))
                {
                    stats[f.yellow[h].playerid].YC += 1;
                    stats[0].YC += 1;
                }
            }

            for (int h = 0; h < f.red.Count; h++)
            {
                if (stats.ContainsKey(f.red[h].playerid))
                {
                    stats[f.red[h].playerid].RC += 1;
                    stats[0].RC += 1;
                }
            }

        }

        // AvP is summed while collecting and turned into a mean per start here; entries with no
        // starts keep their sum, which is 0.
        foreach (int pid in stats.Keys)
        {
            if (stats[pid].App != 0)
                stats[pid].AvP /= stats[pid].App;
        }

        return stats;
    }

    
	/// <summary>
	/// Collects stats for each league that lists the club among its first NumClubs entries, using
	/// GetSchedule. Starters and substitutes are counted separately, and competition type 5 is
	/// skipped.
	/// </summary>
	public static Dictionary<int, PlayerStats> GetCurrentSeasonStats(int clubid)
	{
        int formRange = 6;
        
        Dictionary<int, PlayerStats> stats = new Dictionary<int, PlayerStats>();
        stats[0] = new PlayerStats();
		
		
		int numLeagues = Game.instance.g_season.Leagues.Count;
		for (int i = 0; i < numLeagues; i++)
		{
			League league = Game.instance.g_season.Leagues[i];
            int clubsNum = league.NumClubs;
			bool isClubInLeagueSeason = false;

			for (int j = 0; j < clubsNum; j++)
			{
				if (league.ClubID[j] == clubid)
				{
					isClubInLeagueSeason = true;
					break;
				}
			}

			if (isClubInLeagueSeason)
			{
				List<ClubScheduleInfo> schedule = GetSchedule(clubid);

				// Ends up as the index of the fixture just before the first unplayed one. If every
				// fixture is played it stays -1, and no form values are added.
				int clubFormIndex = -1;

				int scheduleCount = schedule.Count;

				for (int a = scheduleCount, n = 0; n < a; n++)
				{
					Fixture fixture = schedule[n].Fixture;

					if (fixture.possession[0] == 0)
					{
						clubFormIndex = n - 1;
						break;
					}
				}
				
				for (int g = schedule.Count, i2 = 0; i2 < g; i2++)
				{
					// Marks whether the scan should continue past this fixture. Type 5 fixtures
					// and played fixtures keep it going, while the first unplayed fixture of
					// another type stops it.
					bool foundCompetitionFixture = false;
					Fixture curFix = schedule[i2].Fixture;
					
					if (curFix.competitiontype != 5)
					{
						if (curFix.possession[0] != 0)
						{
							foundCompetitionFixture = true;

							if (curFix.clubid[0] == clubid || curFix.clubid[1] == clubid)
							{

								stats[0].App += 1;

								if (curFix.clubid[0] == clubid)
								{
									for (int d = 0; d < 18; d++)
									{
										int playerId = curFix.tm1_playerid[d];

										if (!stats.ContainsKey(playerId))
										{
											stats.Add(playerId, new PlayerStats());

										}

										// timestarted 0 is a start and a positive value is a
										// substitute appearance; negative values count as neither.
										// Both kinds of appearance add to AvP and form.
										if (curFix.tm1_timestarted[d] == 0)
										{
											stats[playerId].App += 1;
											stats[playerId].AvP += curFix.tm1_performance[d];

											// Form covers the six fixtures ending at
											// clubFormIndex. For example, with clubFormIndex 9,
											// fixtures 4 to 9 qualify.
											int fArrPosition = (clubFormIndex - i2);
											if (fArrPosition >= 0 && fArrPosition < formRange)
											{
												stats[playerId].form.Add(curFix.tm1_performance[d]);
											}
										}
										else if (curFix.tm1_timestarted[d] > 0)
										{
											stats[playerId].SubApp += 1;
											stats[playerId].AvP += curFix.tm1_performance[d];

											int fArrPosition = (clubFormIndex - i2);
											if (fArrPosition >= 0 && fArrPosition < formRange)
											{
												stats[playerId].form.Add(curFix.tm1_performance[d]);
											}
										}
										if (curFix.manofmatch == playerId)
										{
											stats[playerId].MoM += 1;
										}
									}
									
								}
								else
								{
									for (int d = 0; d < 18; d++)
									{
										int playerId = curFix.tm2_playerid[d];

										if (!stats.ContainsKey(playerId))
										{
											stats.Add(playerId, new PlayerStats());
										}

										if (curFix.tm2_timestarted[d] == 0)
										{
											stats[playerId].App += 1;
											stats[playerId].AvP += curFix.tm2_performance[d];

											int fArrPosition = (clubFormIndex - i2);
											if (fArrPosition >= 0 && fArrPosition < formRange)
											{
												stats[playerId].form.Add(curFix.tm2_performance[d]);
											}
										}
										else if (curFix.tm2_timestarted[d] > 0)
										{
											stats[playerId].SubApp += 1;
											stats[playerId].AvP += curFix.tm2_performance[d];

											int fArrPosition = (clubFormIndex - i2);
											if (fArrPosition >= 0 && fArrPosition < formRange)
											{
												stats[playerId].form.Add(curFix.tm2_performance[d]);
											}
										}
										if (curFix.manofmatch == playerId)
										{
											stats[playerId].MoM += 1;
										}

									}
								}
								// Goals are split in the same way as in GetCurrentScheduleStats: a
								// scorer who is not listed for this club flips the team total to
								// the opposite field.
								for (int h = 0; h < curFix.goal.Count; h++)
								{
									if (curFix.goal[h].type == 4)    // 4 = OGs
									{
										if (stats.ContainsKey(curFix.goal[h].playerid))
										{
											stats[curFix.goal[h].playerid].OG += 1;
											stats[0].OG += 1;
										}
										else
										{
											stats[0].GS += 1;
										}

									}
									else
									{
										if (stats.ContainsKey(curFix.goal[h].playerid))
										{
											stats[curFix.goal[h].playerid].GS += 1;
											stats[0].GS += 1;
										}
										else
										{
											stats[0].OG += 1;
										}
									}

								}
								for (int h = 0; h < curFix.assist.Count; h++)
								{
									if (stats.ContainsKey(curFix.assist[h].playerid))
										stats[curFix.assist[h].playerid].Ass += 1;
								}
								for (int h = 0; h < curFix.yellow.Count; h++)
								{
									if (stats.ContainsKey(curFix.yellow[h].playerid))
									{
										stats[curFix.yellow[h].playerid].YC += 1;
										stats[0].YC += 1;
									}
								}
								for (int h = 0; h < curFix.red.Count; h++)
								{
									if (stats.ContainsKey(curFix.red[h].playerid))
									{
										stats[curFix.red[h].playerid].RC += 1;
										stats[0].RC += 1;
									}

								}
							}

						}

						
					}
					else
					{
						foundCompetitionFixture = true;
					}

					// g is at least 1 inside the loop, so this breaks at the first unplayed
					// fixture that is not type 5.
					if (!foundCompetitionFixture && g != 0)
					{
						break;
					}
				}
			}
		}

        // Averages over starts plus substitute appearances. For example, an AvP sum of 42 over 5
        // starts and 1 sub gives 7.
        foreach(int pid in stats.Keys)
        {
            if (stats[pid].App > 0 || stats[pid].SubApp > 0)
                stats[pid].AvP /= stats[pid].App + stats[pid].SubApp;
        }
		
		return (stats);
	}

    /// <summary>
    /// Merges goalkeeper and outfield estimates into one map. The two lists are split by the same
    /// IsGoalKeeper test, so no key is added twice.
    /// </summary>
    public static Dictionary<int, double> CalculateExpectedNumGames(int clubId)
    {
        Dictionary<int, double> gkExp = GetGoalkeeperExpectedNumGames(clubId);

        Dictionary<int, double> outfieldExp = GetOutfieldExpectedNumGames(clubId);

        gkExp.ToList().ForEach(x => outfieldExp.Add(x.Key, x.Value));

        // Only for the club in ManagedClub[0] is the result also kept in g_playersExpectedGames.
        if (clubId == Game.instance.ManagedClub[0].ClubID)
        {
            Game.instance.g_playersExpectedGames = outfieldExp;
        }


        return outfieldExp;
    }

    /// <summary>
    /// Keepers are taken in the order given by CustomSort.ExpectedNumberOfGamesSort. The first one,
    /// or any keeper rated 89 or more, gets 0.85. Others rated above the rounded mean get 0.1,
    /// those aged 28 or older get 0.05, and the rest get 0.
    /// </summary>
    public static Dictionary<int, double> GetGoalkeeperExpectedNumGames(int clubid)
    {
        Dictionary<int, double> numGamesExpByPlayer = new Dictionary<int, double>();

        //get goalkeepers
        List<int> goalkeepers = GetPlayers(clubid).Where(PlayerData.IsGoalKeeper).ToList();

        // The mean is rounded to an integer. For example, ratings 80, 70 and 66 sum to 216, giving
        // a mean of 72, so a 73-rated backup gets 0.1.
        int ratingSum = goalkeepers.Select(Player.GetRating).Sum();
        int ratingMean = (int)Mathf.Round((float)ratingSum / goalkeepers.Count);

        //order players by rating
        goalkeepers.Sort(CustomSort.ExpectedNumberOfGamesSort);

        // set expected num of games for all players
        for (int i = 0; i < goalkeepers.Count; i++)
        {
            int playerId = goalkeepers[i];

            int rating = Player.GetRating(playerId);
            int age = Player.GetAge(playerId);

            double expNumGames = 0;

            if (i == 0 || rating >= 89)     // first choice goakleeper
            {
                expNumGames = 0.85f;
            }
            else if (rating > ratingMean)
            {
                expNumGames = 0.1f;
            }
            else if (age >= 28)
            {
                expNumGames = 0.05f;
            }
            else
            {
                expNumGames = 0;
            }

            numGamesExpByPlayer.Add(playerId, expNumGames);
        }

        return numGamesExpByPlayer;

    }

    /// <summary>
    /// Outfield players are given shares by their place after CustomSort.ExpectedNumberOfGamesSort,
    /// with high ratings lifting players past their place.
    /// </summary>
    public static Dictionary<int, double> GetOutfieldExpectedNumGames(int clubid)
    {
        Dictionary<int, double> numGamesExpByPlayer = new Dictionary<int, double>();

        //get outfield players
        List<int> players = GetPlayers(clubid).Where(i => !PlayerData.IsGoalKeeper(i)).ToList();

        int ratingSum = players.Select(Player.GetRating).Sum();
        int ratingMean = (int)Mathf.Round((float)ratingSum / players.Count);

        //order players by rating
        players.Sort(CustomSort.ExpectedNumberOfGamesSort);

        // set expected num of games for all players
        for (int i = 0; i < players.Count; i++)
        {
            int playerId = players[i];
            

            int rating = Player.GetRating(playerId);
            int age = Player.GetAge(playerId);

            Double expNumGames = 0;

            // Places 0 to 5 get 0.7. Places 6 to 10, or a rating of 90 or more, get 0.55. Places
            // 11 to 13, or 89 or more, get 0.35. Places 14 to 17 get 0.15. After that, age over 23
            // or a rating of 88 or more gives 0.1, age over 22 or 87 or more gives 0.05, and
            // everyone else gets 0.
            if (i <= 5)     // first choice players
            {
                expNumGames = 0.7f;   
            }
            else if (i <= 10 || rating >= 90)
            {
                expNumGames = 0.55f;
            }
            else if (i <= 13 || rating >= 89)
            {
                expNumGames = 0.35f;
            }
            else if (i <= 17)
            {
                expNumGames = 0.15f;
            }
            else if (age > 23 || rating >= 88)
            {
                expNumGames = 0.1f;
            }
            else if (age > 21 || rating >= 87)
            {
                expNumGames = 0.05f;
            }
            else
            {
                expNumGames = 0;
            }

            numGamesExpByPlayer.Add(playerId, expNumGames);
        }

        return numGamesExpByPlayer;
    }

	
	//
	// GetSizeOfClub

	public static int GetSizeOfClub(int clubid)
	{
		// The score is cached on the current user's managed club. It is computed only while
		// FacilityScore is 0, so later calls return the stored value whatever clubid is passed,
		// and a computed 0 is computed again next time.
		ManagedClub managedClub = Game.instance.ManagedClub[Game.instance.g_currUser];
		if (managedClub.FacilityScore == 0)		// first time set, set it to the start value
		{

			//
			// get the club's attendance
			//
			int average_att = GetAverageAttendance(clubid);
			
			
			//
			// get the club's top 18 player's rating average
			//
			
			List<int> playerlist = GetPlayers(clubid, Game.instance.StartDate);
			int c = playerlist.Count;
			
			List<int> ratinglist = new List<int>();
			
			int avgrating = 0;
			
			for (int j = 0; j < c; j++)
			{
				// Ratings are rescaled by (rating - 50) * 2, so 80 becomes 60. The top 18 are
				// summed, but the sum is always divided by 18, even for smaller squads.
				ratinglist.Add((Player.GetRating(playerlist[j]) - 50) * 2);
			}
			
			ratinglist.Sort();
			ratinglist.Reverse();
			
			for (int j = 0; j < c; j++)
			{
				if (j < 18)
					avgrating += ratinglist[j];
			}
			
			// Math.Round rounds halves to even here, so an attendance of 50000 (2.5) gives 2. For
			// example, an attendance of 45000 gives 2, and eighteen 80-rated players give
			// floor(1080 / 18 / 10) = 6, so the score is 8; totals above 10 are capped at 10.
			double a1 = Math.Round((double)average_att / 20000);
			double a2 = Math.Floor((double)avgrating / 18 / 10);
			int score = ((a1 + a2) > 10 ? 10 : (int)(a1 + a2));                                        
			managedClub.FacilityScore = score;
		}
		
		return managedClub.FacilityScore;
	}
	
	//
	// GetSchedule

	public static List<ClubScheduleInfo> GetSchedule(int clubid)
	{
		// Builds the club's fixtures from the start of its association's current season, one per
		// fixture set, in schedule order. An association with no current season id gives an empty
		// list.
		List<ClubScheduleInfo> result = new List<ClubScheduleInfo>();
		
		
		List<ClubScheduleInfo> fixtures = new List<ClubScheduleInfo>();
		
		// get the club's association
		int associationID = Club.GetAssociationID(clubid);
		
		string currseasonid = null;
		Dictionary<int, Association> associationList = Game.instance.g_association;
		if (associationList.ContainsKey(associationID))
			currseasonid = Association.GetCurrentSeasonID(associationID);
		
		if (currseasonid == null)		// association does not exist
			return result;
		
		
		
		//
		// Find all the fixtures for a given club
		
		FixtureSetList schedule = Game.instance.g_season.Schedule.schedule;
		int c1 = schedule.Count();
		for (int i1 = 0; i1 < c1; i1++)
		{
			List<Fixture> fcts = schedule[i1].Fixtures;
			for (int i2 = 0; i2 < fcts.Count; i2++)
			{
				// Fixtures dated before the season start are passed over. The first qualifying
				// fixture ends the inner loop, so a fixture set adds at most one fixture for the
				// club.
				if (fcts[i2].clubid[0] == clubid || fcts[i2].clubid[1] == clubid)
				{
					//
					// Only add fixtures that occur on or after the start of the season
					if (schedule[i1].Date >= Association.GetSeasonStartDate(associationID, currseasonid))
					{
						
						// make sure that for 3rd round onwards in an international comp, that 
						// the club wont know who its opp is until the previous round is finished
						bool IsHiddenFix = false;
						// A cup fixture is hidden while the cup's HideCurrentRoundUntil is after
						// the current date and the fixture matches a current-round fixture on both
						// club ids.
						if (fcts[i2].competitiontype == 3)	// cup
						{
							if (Game.instance.g_season.Cups[fcts[i2].competitionid].HideCurrentRoundUntil > Game.instance.CurrentDate)
							{
								Cup cup = Game.instance.g_season.Cups[fcts[i2].competitionid];
								for (int i = 0; i < cup.Turn[cup.CurrentRound].NumFixtures; i++)
								{
									if (cup.Turn[cup.CurrentRound].Fixture[i].clubid[0] == fcts[i2].clubid[0] &&
									    cup.Turn[cup.CurrentRound].Fixture[i].clubid[1] == fcts[i2].clubid[1])
									{
										IsHiddenFix = true;
										i = cup.Turn[cup.CurrentRound].NumFixtures;
									}
								}
							}

						}
						
						if (IsHiddenFix == false)
						{
							
							ClubScheduleInfo ssi = new ClubScheduleInfo();
							ssi.Date = schedule[i1].Date;
							ssi.Fixture = fcts[i2];
							ssi.CompetitionType = fcts[i2].competitiontype;
							ssi.Played = ((fcts[i2].possession[0] == 0) ? false : true);
							ssi.CountryID = fcts[i2].countryid;
							fixtures.Add(ssi);
						}
						
						i2 = fcts.Count;	// exit this inner loop
					}
				}
			}
		}
		
		//
		// Collection all fixture data
		
		int c2 = fixtures.Count;
		// The second pass fills in display data: the competition name, home or away marker,
		// opponent id and name, and the raw scores and club ids.
		for (int i = 0; i < c2; i++)
		{
			
			
			Fixture fct = fixtures[i].Fixture;
			fixtures[i].CompetitionName = Helpers.getCompetitionName(fixtures[i].CompetitionType, fct.competitionid, associationID);
			fixtures[i].CompetitionID = fct.competitionid;
			
			if (fct.clubid[0] == clubid)
			{
				fixtures[i].LocSymbol = "[" + Translation.GetText("next-fixture-home") + "]";
				fixtures[i].OpponentID = fct.clubid[1];
			}
			else
			{
				fixtures[i].LocSymbol = "[" + Translation.GetText("next-fixture-away") + "]";
				fixtures[i].OpponentID = fct.clubid[0];
			}
			
			fixtures[i].HomeScore = fct.score[0];
			fixtures[i].AwayScore = fct.score[1];
			fixtures[i].HomeClubID = fct.clubid[0];
			fixtures[i].AwayClubID = fct.clubid[1];
			
			
			fixtures[i].OpponentName = Club.GetName(fixtures[i].OpponentID);
			
			result.Add(fixtures[i]);
		}
		return result;
	}

    /// <summary>
    /// Uses the given list or the club's current squad, and returns true as soon as any player's
    /// PlayerData.GetPosition is 1. An empty squad gives false.
    /// </summary>
    public static bool HasGoalKeeper (int clubId, List<int> players = null){
        if (players == null)
        {
            players = Club.GetPlayers(clubId);
        }
    
    	bool hasGK = false;

        for( int i = 0, c = players.Count;i < c; i++){
            if(PlayerData.GetPosition(players[i]) == 1){
                hasGK = true;
                break;
            }
        }

        return hasGK;
    }
}
