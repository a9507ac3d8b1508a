/*
 * Runs knockout cups. Init builds every round of a preset cup as Turn entries, but fills and
 * schedules only the first round and leaves later fixtures without clubs. PostFixture removes the
 * loser of each result from InCup and sets DrawIsDue once every fixture in the current round has a
 * nonzero possession value. DrawNextRound then pairs the clubs left in InCup into the next Turn's
 * empty fixtures, schedules them and advances CurrentRound, so a round can only be drawn after the
 * one before it is done. The other static helpers compute dates, round names, the final's stadium
 * and draw-ball text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class Cup {
	public int AssocID;
	/// <summary>
	/// Club IDs still alive in the cup; PostFixture removes one loser per result, so after the
	/// final exactly one ID remains.
	/// </summary>
	public List<int> InCup = new List<int>();
	/// <summary>
	/// Total number of rounds, counting the final; for a main cup it is ceil(log2(number of
	/// clubs)).
	/// </summary>
	public int NumRounds=0;
	/// <summary>
	/// Zero-based index into Turn of the round being played; DrawNextRound advances it after
	/// filling the next round.
	/// </summary>
	public int CurrentRound=0;
	/// <summary>
	/// One Turn per round in play order; index CurrentRound + 1 must exist for DrawNextRound to
	/// have fixtures to fill.
	/// </summary>
	public List<Turn> Turn = new List<Turn>();
	/// <summary>
	/// Set by PostFixture when every fixture of the current round has been played, and cleared by
	/// DrawNextRound.
	/// </summary>
	public bool DrawIsDue=false;
	public DateTime HideCurrentRoundUntil;
	public int CompetitionID;
	public string Name;
	public string LogoFilename;

	/// <summary>
	/// Pairs a club with the ball number it gets in a draw; GetBallNumbers numbers clubs from 1 in
	/// InCup order.
	/// </summary>
	public class CupBallNumberInfo {
		public int clubid;
		public int ballnumber;
	}

	public Cup() {
	}

	// For preset cups
	public static bool Init(Cup cup, int associd, string seasonid, int cuptype, int leagueWinner=-1)
	{
		// Cups for these two associations get no preset setup, and false tells the caller nothing
		// was built.
		if (associd == (int)AssociationID.ENGLISH_FOOTBALL_ASSOCIATION ||
		    associd == (int)AssociationID.ENGLISH_PREMIER_LEAGUE) {
			return false;
		}
		// The shared generator is reseeded from the game seed, competition, last character of the
		// season ID (which must be a digit for int.Parse) and association, so shuffles are
		// repeatable; the old seed is put back just before the final return true.
		var oldSeed = Game.instance.Random.GetSeed ();
		Game.instance.Random.SetSeed (Game.instance.Seed + cup.CompetitionID + int.Parse (seasonid.Substring (seasonid.Length - 1)) + associd * cuptype);
		cup.AssocID = associd;
		cup.CurrentRound = 0;
		int tie;
		var sched = Game.instance.g_season.Schedule;
		// Name and logo are filled only while no logo is set; cup data is used only when it has an
		// entry at this competition index with a non-empty name, else a name is generated from the
		// nationality.
		if (cup.LogoFilename == null) {
			if (Game.instance.g_CupData.ContainsKey (CountryData.GetCode (associd)) && Game.instance.g_CupData [CountryData.GetCode (associd)].Length > cup.CompetitionID && Game.instance.g_CupData [CountryData.GetCode (associd)] [cup.CompetitionID] != null && Game.instance.g_CupData [CountryData.GetCode (associd)] [cup.CompetitionID].Name != string.Empty) {
				var data = Game.instance.g_CupData [CountryData.GetCode (associd)] [cup.CompetitionID];
				cup.Name = data.Name;
				cup.LogoFilename = data.LogoFilename;
			} else {
				cup.Name = CountryData.GetCupName (cup.CompetitionID, CountryData.GetNationality (associd));
			}
		}


		switch (cuptype) {
		case 0:
			// Competition 0 is the association's main cup, drawn from every club in its leagues.
			if (cup.CompetitionID == 0) {
					
   				
					List<int> N = new List<int> ();
					int ix, numclubs = 0;
					
					//num rounds
					Season s = Game.instance.g_season;
					List<League> L = s.Leagues;
					for (int i = 0; i < s.Leagues.Count; i++) {
						if (s.Leagues [i].AssocID == associd) {
							for (int j = 0; j < s.Leagues[i].NumClubs; j++) {
								numclubs++;		
							}
						}
					}
		
					// Rounds needed for a full bracket; for example 20 clubs gives log2(20) of
					// about 4.32, rounded up to 5 rounds and 32 slots.
					int r = (int)Math.Ceiling (Math.Log ((double)numclubs) / Math.Log (2));
					DateTime firstDate = DateTime.MinValue;
					//Num clubs and num rounds
					for (int i = 0; i < s.Leagues.Count; i++) {
						if (s.Leagues[i].AssocID == associd) {
							if (firstDate == DateTime.MinValue) {
								// The first-round date is computed once, at the first matching
								// league, and depends only on the association and the round count.
								firstDate = GetMainCupFirstRoundDate (associd, r);
							}
							for (int j = 0; j < s.Leagues[i].NumClubs; j++) {
								N.Add (s.Leagues [i].ClubID [j]);
							}
						}
					}
					if (numclubs == 0)
						return false;
					

					var numslots = Math.Pow (2, r);
					// Empty slots in the bracket become byes; with 20 clubs and 32 slots, 12 clubs
					// skip the first round.
					var unsseeded = (int)numslots - numclubs;	//num unseeded teams = num byes

					cup.NumRounds = r;
					cup.InCup = new List<int> (N); 

					ix = 0;			
					cup.Turn.Add (new Turn ());
					var d = firstDate;
					cup.Turn [ix].Date = d;
										
					// First-round ties equal half the slots minus the byes: 16 - 12 = 4 ties for
					// the 8 clubs left, so every remaining club plays exactly once.
					tie = (int)(numslots / 2 - unsseeded);
					// The byes go to the first clubs collected, which means the clubs from leagues
					// earlier in s.Leagues; only the rest are shuffled into first-round pairs.
					N.RemoveRange (0, unsseeded);
					var num = Helpers.CreateRangedList (N.Count);
					num.Shuffle ();

					// p walks the shuffled index list two entries at a time, one for each side;
					// the home club's stadium is read before p moves on.
					int p = 0;
					cup.Turn [ix].Fixture = new List<Fixture> ();
					for (int i = 0; i < tie; i++) {
							
						cup.Turn [ix].Fixture.Add (new Fixture ());
						cup.Turn [ix].Fixture [i].countryid = associd;
						cup.Turn [ix].Fixture [i].competitiontype = Constants.CONST_COMPETITION_TYPE_CUP; 
						cup.Turn [ix].Fixture [i].competitionid = cup.CompetitionID; 
						cup.Turn [ix].Fixture [i].stadiumid = Club.GetStadiumDataID(N[num [p]]);
						cup.Turn [ix].Fixture [i].dateoffset = 0; //To be set in TimeAdvance
						cup.Turn [ix].Fixture [i].clubid [0] = N [num [p++]]; 
						cup.Turn [ix].Fixture [i].clubid [1] = N [num [p++]]; 
						cup.Turn [ix].Fixture[i].Time = d;
						sched.AddFixture (cup.Turn [ix].Fixture[i], d);
					}
					ix++;
					// Starts from half the full slot count so the first halving gives the second
					// round; with 32 slots that is 8, then 4, 2 and 1, giving rounds 2 to 5.
					tie = (int)(numslots / 2);
					for (; ix < r; ix++) {

	                        // Each later round is placed on the second Saturday of the month after
	                        // the previous round's date.
	                        d = GetMainCupNextRoundDate(d);



						cup.Turn.Add (new Turn ());
						cup.Turn [ix].Date = d;

						// Later-round fixtures get no clubs, time or schedule entry here;
						// DrawNextRound fills them once the round before is finished.
						tie /= 2;
						p = 0;
						cup.Turn [ix].Fixture = new List<Fixture> ();
						for (int i = 0; i < tie; i++) {
							cup.Turn [ix].Fixture.Add (new Fixture ());
							cup.Turn[ix].Fixture [i].countryid = associd;
							cup.Turn [ix].Fixture [i].competitiontype = Constants.CONST_COMPETITION_TYPE_CUP;					
							cup.Turn [ix].Fixture [i].competitionid = cup.CompetitionID;							                        
                            // Only the one-fixture round, the final, gets a fixed stadium now;
                            // other rounds take the first drawn club's stadium at draw time.
                            if (tie == 1) {
                                cup.Turn[ix].Fixture[i].stadiumid = GetCupFinalStadiumID(associd);
                            }
                        
							cup.Turn [ix].Fixture [i].dateoffset = 0; //To be set in TimeAdvance
						}

					}
			}
			// EURO cup
			else if (cup.CompetitionID == (int)CUPID.EURO_CUP) {

				List<int> N = new List<int> ();
				int ix, numclubs = 0;
					
				//num rounds
				Season s = Game.instance.g_season;
				List<League> L = s.Leagues;
                int cllgesCount = s.Leagues.Count;
				//Num clubs and num rounds
                DateTime firstDate = DateTime.MinValue;
				for (int i = 0; i < cllgesCount; i++) {
					if (s.Leagues [i].AssocID == associd) {

						if (firstDate == DateTime.MinValue)
						{
							// The Euro cup's first round starts 28 days after the association's
							// first scheduled match.
							firstDate=s.Schedule.GetFirstMatchDateForCountry(associd).AddDays (28);
						}


                        // For this association, clubs in division 5 leagues are left out of the
                        // entrant list and the club count.
                        if (associd == (int)AssociationID.SPAIN_FOOTBALL_ASSOCIATION && s.Leagues[i].Division == 5)
                        {
                            continue;
                        }

						for (int j = 0; j < s.Leagues[i].NumClubs; j++) {
							N.Add (s.Leagues [i].ClubID [j]);														
							numclubs++;
						}
					}
				}
				if (numclubs == 0) {
					return false;
				}

				// The bracket is sized the same way as the main cup: byes fill the gap to the next
				// power of two and go to the first clubs collected.
				int r = (int)Math.Ceiling (Math.Log ((double)numclubs) / Math.Log (2));
				var numslots = Math.Pow (2, r);
				var unsseeded = (int)numslots - numclubs;	//num unseeded teams = num byes
				cup.NumRounds = r;
				cup.InCup = new List<int> (N);
					
				ix = 0;
				cup.Turn.Add (new Turn ());
                cup.Turn[ix].Date = firstDate;

				// First-round kick-off is four days after the truncated start date, at 20:00; the
				// Turn keeps the untruncated start date.
				DateTime d = Helpers.TruncateDate(firstDate).AddDays (4).AddHours (20);
					
				tie = (int)(numslots / 2 - unsseeded);
				N.RemoveRange (0, unsseeded);
				var num = Helpers.CreateRangedList (N.Count);
				num.Shuffle ();
				int p = 0;
				cup.Turn [ix].Fixture = new List<Fixture> ();
				for (int i = 0; i < tie; i++) {							
					cup.Turn [ix].Fixture.Add (new Fixture ());
					cup.Turn [ix].Fixture[i].countryid = associd;
					cup.Turn [ix].Fixture [i].competitiontype = Constants.CONST_COMPETITION_TYPE_CUP;					
					cup.Turn[ix].Fixture [i].competitionid = cup.CompetitionID;					
					cup.Turn [ix].Fixture [i].stadiumid = Club.GetStadiumDataID(N[num [p]]);
					cup.Turn [ix].Fixture [i].clubid [0] = N [num [p++]]; 
					cup.Turn [ix].Fixture [i].clubid [1] = N [num [p++]]; 
					cup.Turn [ix].Fixture[i].Time = d; 
					sched.AddFixture (cup.Turn [ix].Fixture[i], d);
				}
				ix++;				
				tie = (int)(numslots / 2);
				for (; ix < r; ix++) {
					// Each later round falls on the third Wednesday of the following month, moving
					// forward one month per round.
					firstDate = firstDate.AddMonths (1);
                    firstDate = Helpers.GetNthDayOfMonth(3, DayOfWeek.Wednesday, firstDate.Month, firstDate.Year);

					cup.Turn.Add (new Turn ());
					cup.Turn [ix].Date = firstDate;

					tie /= 2;
					p = 0;
					cup.Turn [ix].Fixture = new List<Fixture> ();
					for (int i = 0; i < tie; i++) {
						cup.Turn [ix].Fixture.Add (new Fixture ());
						cup.Turn[ix].Fixture [i].countryid = associd;
						cup.Turn [ix].Fixture [i].competitiontype = Constants.CONST_COMPETITION_TYPE_CUP;	
						cup.Turn [ix].Fixture [i].competitionid = cup.CompetitionID;						    
                    
						if (tie == 1) {
                            cup.Turn [ix].Fixture [i].stadiumid=GetCupFinalStadiumID(associd);
                        }
                          
						cup.Turn [ix].Fixture [i].dateoffset=0; //To be set in TimeAdvance
					}
				}
			}
			break;

		case 1:
		{

			var C = new List<int> ();
			Season s = Game.instance.g_season;
			List<League> L = s.Leagues;
            // A super cup is always a single match between two clubs.
            int numRounds = 1;
			DateTime firstDate = DateTime.MinValue;

			// SuperCups
			if (cup.CompetitionID == (int)CUPID.SCOTTISH_SUPERCUP) {                
				for (int i = 0; i < L.Count; i++) {

					var FirstLeagueDate = s.Schedule.GetFirstLeagueMatchDateForCountry(associd);
					firstDate = FirstLeagueDate;
					// The Scottish super cup is played on the Sunday on or before the first league
					// match date; the loop over leagues computes the same value each time.
					while (firstDate.DayOfWeek != DayOfWeek.Sunday)
						   firstDate = firstDate.AddDays (-1);
				}
                var league_winner = leagueWinner;

				
				var last_cup_winner = Game.instance.g_association_seasonlog[associd].List.Last().CupWinners;

				// When one club won both the league and the cup, the second promoted club from
				// last season's first league log takes the cup winner's place, so two different
				// clubs still meet.
				if (league_winner == last_cup_winner)
				{
					last_cup_winner = Game.instance.g_association_seasonlog[associd].List.Last().Leagues.First().PromotedClubs[1];
				}
				C.Add (league_winner);
				C.Add (last_cup_winner);
				
			} else if (cup.CompetitionID == (int)CUPID.SAUDIAN_SUPERCUP) {
				for (int i = 0; i < L.Count; i++) {

					var FirstLeagueDate = s.Schedule.GetFirstLeagueMatchDateForCountry(associd);
					firstDate = FirstLeagueDate;
					// Sets the hour to 20 while keeping minutes, then moves forward to the next
					// Tuesday, or stays on the day if it is already Tuesday.
					firstDate = firstDate.AddHours(-firstDate.Hour + 20);
					while (firstDate.DayOfWeek != DayOfWeek.Tuesday)
						   firstDate = firstDate.AddDays (1);

					
				}

                List<string> idList = Association.GetAllSeasonIDsForDate(associd, Game.instance.CurrentDate);
                // Uses the second-to-last season ID for the current date, which needs at least two
                // season IDs, to look up both continental winners in logs 0 and 1.
                string seasonID = idList[idList.Count - 2];

                var EURO_Cup_Winner = Game.instance.g_continental_seasonlog[0][seasonID];
				var CL_Cup_Winners = Game.instance.g_continental_seasonlog[1][seasonID];
				C.Add (EURO_Cup_Winner);
				C.Add (CL_Cup_Winners);
				
			}

			cup.NumRounds = numRounds;
			cup.InCup = new List<int> (C); 
			int ix = 0;
			cup.Turn.Add (new Turn ());
			var date = firstDate;
			cup.Turn [ix].Date = date;
			tie = 1;
			// The shuffled index list decides which of the two clubs is home and hosts the match.
			var nums = Helpers.CreateRangedList (C.Count);
			nums.Shuffle ();
			int z = 0;
			cup.Turn [ix].Fixture = new List<Fixture> ();
			for (int i = 0; i < tie; i++) {
				cup.Turn [ix].Fixture.Add (new Fixture ());
				cup.Turn [ix].Fixture [i].countryid = associd;
				cup.Turn [ix].Fixture [i].competitiontype = Constants.CONST_COMPETITION_TYPE_CUP; 
				cup.Turn [ix].Fixture [i].competitionid = cup.CompetitionID; 
				cup.Turn [ix].Fixture [i].stadiumid = Club.GetStadiumDataID (C [nums [z]]); 
				cup.Turn [ix].Fixture [i].dateoffset = 0; 
				cup.Turn [ix].Fixture [i].clubid [0] = C [nums [z++]]; 
				cup.Turn [ix].Fixture [i].clubid [1] = C [nums [z++]]; 
				cup.Turn [ix].Fixture[i].Time = date;
				sched.AddFixture (cup.Turn [ix].Fixture[i], date);
			}
			ix++;

			break;
		}
		}
		Game.instance.Random.SetSeed (oldSeed);
		return true;
	}

    public static DateTime GetMainCupFirstRoundDate(int associd, int numRounds)
    {
        var d = Association.GetSeasonStartDate(associd, Game.instance.g_season.SeasonID);
        // The first round moves four weeks later for each round below seven; for example 5 rounds
        // gives (18 + 2 * 4) * 7 = 182 days after season start, at 15:00.
        d = d.AddDays((18 + (7 - numRounds) * 4) * 7);
        d = d.AddHours(15);
        return d;
    }

    public static DateTime GetMainCupNextRoundDate(DateTime previousRound)
    {
        var d = previousRound.AddMonths(1);
        d = Helpers.GetNthDayOfMonth(2, DayOfWeek.Saturday, d.Month, d.Year);
        return d;
    }

    /// <summary>
    /// Picks the association's stadium with the largest size by comparing each candidate with the
    /// current choice; 0 as the index means nothing found yet.
    /// </summary>
    public static int GetCupFinalStadiumID(int associd){
        int ix = 0, bigsize = 0;
        foreach (var stad in Game.instance.g_StadiumData.Keys)
        {
            if (StadiumData.GetCountryDataID(stad) == associd)
            {                
                if (ix == 0 || StadiumData.GetSize(ix) < StadiumData.GetSize(stad))
                {
                    ix = stad;
                    bigsize = StadiumData.GetSize(stad);
                }
            }
        }
        // Falls back to a stadium found by fixed name, and returns 0 when neither search finds
        // one.
        if (ix != 0) return ix;
        //backup
        foreach (var stad in Game.instance.g_StadiumData.Keys)
        {
            if (StadiumData.GetName(stad) == "Wembley Stadium")
            {                
                return stad;                
            }            
        }
         return 0;
    }

    public static string GetRoundName(int currentRound, int numRounds)
    {
        string roundName;

        // The switch value is the number of rounds left after this one; for example currentRound 2
        // of 5 gives 2, a quarter-final, while earlier rounds get a one-based ordinal label.
        switch (numRounds - currentRound - 1)
        {
            case 0:
                roundName = Translation.GetText("string-cup-final");
                break;
            case 1:
                roundName = Translation.GetText("string-cup-semi-final");
                break;
            case 2:
                roundName = Translation.GetText("string-cup-quarter-final");
                break;
            default:
                roundName = (Helpers.GetOrdinalString(currentRound+1)).FirstLetterToUpperCaseOrConvertNullToEmptyString() + ' ' + Translation.GetText("string-cup-round");
                break;
        }

        return roundName;
    }

    //Called at end of timeAdvance() to see if a cup fixture needs posting
    public static void PostFixture(Fixture fix, DateTime fixturetime, bool replay) {
		// Winner is decided by goals and then penalties; 2 means still level after both checks.
		int winner = 0; // 0 for clubid[0] and 1 for clubid[1]
		if (fix.competitiontype == Constants.CONST_COMPETITION_TYPE_CUP) {//cup game
			if (fix.score [0] > fix.score [1])
				winner = 0;
			else if (fix.score [1] > fix.score [0])
				winner = 1;
			else if (fix.pen [0] > fix.pen [1])
				winner = 0;
			else if (fix.pen [1] > fix.pen [0])
				winner = 1;
			else
				winner = 2;
			// A level cup result is forced to a 5-4 shootout: the managed club in slot 0 goes
			// through, then one in slot 1, otherwise a random side.
			if (winner == 2) {
				Debug.LogError ("CUP_postfixure() - cup game ended as draw. Something is wrong");
				int id = Game.instance.ManagedClub [0].ClubID;
				if (fix.clubid [0] == id) {
					fix.pen [0] = 5;
					fix.pen [1] = 4;
					winner = 0;
					Debug.LogError ("CUP_postfixure() - managed club were involved (ix 1). Putting them through");
				} else if (fix.clubid [1] == id) {
					fix.pen [0] = 4;
					fix.pen [1] = 5;
					winner = 1;
					Debug.LogError ("CUP_postfixure() - managed club were involved (ix 1). Putting them through");
				} else {
					int rr = Game.instance.Random.GetRand (0, 1);
					fix.pen [0] = (rr == 0 ? 5 : 4);
					fix.pen [1] = (rr == 1 ? 5 : 4);
					winner = (rr == 0 ? 0 : 1);
					Debug.LogError ("CUP_postfixure() - managed club were not involved. Putting random team through");
				}
			}
			// The cup is looked up by the fixture's country and competition, and the loser is then
			// removed by its first matching InCup entry.
			Cup cup = Game.instance.g_season.GetCup (fix.countryid, fix.competitionid);
			int ix, numclubs = cup.InCup.Count;
			if (winner == 0) {						
				//remove loser
				for (ix = 0; ix < numclubs; ix++) {
					if (cup.InCup [ix] == fix.clubid [1]) {
						cup.InCup.RemoveAt (ix);						
						break;
					}
				}
			} else if (winner == 1) {			
				//remove loser
				for (ix = 0; ix < numclubs; ix++) {
					if (cup.InCup [ix] == fix.clubid [0]) {
						cup.InCup.RemoveAt (ix);
						break;
					}
				}
			} else {
				Debug.LogError ("ERROR - Cup game was drawn - this is not yet handled");
			}

			if (!replay) {
				// Result messages are only sent for non-replay games posted within three hours of
				// kick-off that involve the current user's club, and only while the cup is not yet
				// won.
				if (Game.instance.CurrentDate.Subtract(fixturetime).TotalHours<3) {
					if (fix.clubid [0] == Game.instance.ManagedClub [Game.instance.g_currUser].ClubID || fix.clubid [1] == Game.instance.ManagedClub [Game.instance.g_currUser].ClubID) {
						if (cup.InCup.Count > 1) {
							switch (winner) {								
								case 0:
								if (fix.clubid [0] == Game.instance.ManagedClub [Game.instance.g_currUser].ClubID) {
										//Managed club won
										Messages.Add (501, new object[]{ fix.clubid [0], (int)fix.countryid, (int)fix.competitionid, (int)(cup.CurrentRound + 2), (int)cup.NumRounds, fix.clubid [1] });                                  														
									} else {
										//Other game, managed opponents won
										Messages.Add (502, new object[]{ fix.clubid [1], (int)fix.countryid, (int)fix.competitionid, fix.clubid [0] });
									}
									break;
								case 1:
								if (fix.clubid [1] == Game.instance.ManagedClub [Game.instance.g_currUser].ClubID) {
										//Managed club won
										Messages.Add (501, new object[]{ fix.clubid [1], (int)fix.countryid, (int)fix.competitionid, (int)(cup.CurrentRound + 2), (int)cup.NumRounds, fix.clubid [0] });
									} else {
										//Other game, managed opponents won
										Messages.Add (502, new object[]{ fix.clubid [0], (int)fix.countryid, (int)fix.competitionid, fix.clubid [1] });                                    
									}
									break;
							}
						}
					}
				}
			}

			//Now check if cup is finished and give prize to winner if it is
			if (cup.InCup.Count == 1) {
				//Message for final cup game + prize money + end of cup ceremony message
				
				if (!replay) {
					if (Game.instance.CurrentDate.Subtract(fixturetime).TotalHours<3 && (int)fix.countryid == Club.GetAssociationID(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID)) {
						if (fix.clubid [0] == Game.instance.ManagedClub [Game.instance.g_currUser].ClubID ||
						    fix.clubid [1] == Game.instance.ManagedClub [Game.instance.g_currUser].ClubID) {							
                            

							int monayWon;
                            string trophyName = Helpers.getCompetitionName(fix.competitiontype, fix.competitionid, fix.countryid);


							if (winner == 0) {								
								if (fix.clubid [0] == Game.instance.ManagedClub [Game.instance.g_currUser].ClubID) {
									// Prize money is paid and the trophy recorded only when the
									// managed club wins the final; a lost final just posts a
									// message.
									monayWon = Economy.AwardPrizeMoney4Cup (Game.instance.ManagedClub [Game.instance.g_currUser].ClubID, fixturetime);
									Messages.Add (503, new object[]{ fix.clubid [0], (int)fix.countryid, (int)fix.competitionid, fix.clubid [1], monayWon });
									Trophy.AddToTrophyWinList(fix.clubid[0], Game.instance.CurrentDate.Year, trophyName, (int)fix.competitionid);
									Helpers.NotFullyPorted (); 								
								} else {
									//Managed opponents won
									Messages.Add (504, new object[]{ fix.clubid [1], (int)fix.countryid, (int)fix.competitionid, fix.clubid [0] });
								}
							} else {
								if (fix.clubid [1] == Game.instance.ManagedClub [Game.instance.g_currUser].ClubID) {
									monayWon = Economy.AwardPrizeMoney4Cup (Game.instance.ManagedClub [Game.instance.g_currUser].ClubID, fixturetime);
									Messages.Add (503, new object[]{ fix.clubid [1], (int)fix.countryid, (int)fix.competitionid, fix.clubid [0], monayWon });
									Trophy.AddToTrophyWinList(fix.clubid[1], Game.instance.CurrentDate.Year, trophyName, (int)fix.competitionid);
									Helpers.NotFullyPorted ();		
								} else {
									//Managed opponents won
									Messages.Add (504, new object[]{ fix.clubid [0], (int)fix.countryid, (int)fix.competitionid, fix.clubid [1] });
								}
							}
							
						}
						else {
							//comp end message: 'Cup Final'
							if (winner == 0) {
								// When the managed club was not in the final, the message lists
								// the winner first with the scores reordered to match.
								Messages.Add (506, new object[]{ fix.clubid [0], fix.clubid [1], (int)fix.countryid, (int)fix.competitionid, (int)fix.stadiumid, (int)fix.score [0], (int)fix.score [1] });
								Trophy.AddToTrophyWinList(fix.clubid[0], Game.instance.CurrentDate.Year, Helpers.getCompetitionName(fix.competitiontype, fix.competitionid, fix.countryid), (int)fix.competitionid);
							} else {								
								Messages.Add (506, new object[]{ fix.clubid [1], fix.clubid [0], (int)fix.countryid, (int)fix.competitionid, (int)fix.stadiumid, (int)fix.score [1], (int)fix.score [0] });
								Trophy.AddToTrophyWinList(fix.clubid[1], Game.instance.CurrentDate.Year, Helpers.getCompetitionName(fix.competitiontype, fix.competitionid, fix.countryid), (int)fix.competitionid);
							}
						}
					}
				} //End of ceremony 
			//If cup still ongoing, then see if we need to draw the next round
			} else {
				bool newdraw = true;
				// A zero possession value is treated as unplayed, so the draw waits until every
				// fixture of the current round has one.
				List<Fixture> F = cup.Turn [cup.CurrentRound].Fixture;
				for (int i = 0, numf = cup.Turn [cup.CurrentRound].NumFixtures; i < numf; i++) {
					if (F [i].possession [0] == 0) {
						newdraw = false;
						break;
					}
				}
				cup.DrawIsDue = newdraw;
			}
		
		} else { //unknown fixture type
		}
	}


	public static DateTime DrawNextRound(int associd, Season season, Cup cup) {
        DateTime nextdraw = DateTime.MinValue;
		// A full next round needs two clubs per fixture; for example 4 next-round fixtures need 8
		// clubs in InCup.
		int numinround = cup.InCup.Count, expect = (cup.CurrentRound + 1 < cup.Turn.Count ? cup.Turn [cup.CurrentRound + 1].NumFixtures * 2 : 1); //0 fixtures left after final!
		if (numinround != expect) {
			// This should never happen now, it's just a idiot check. Pulls out the wrongdoers and sets the right number of winners
			Debug.LogError ("CUP_drawNextRound() - ERROR - An odd number of teams are left in the cup");
			// On a count mismatch InCup is rebuilt from the first expect fixtures of the current
			// round, which needs at least that many fixtures there, keeping the managed club and
			// otherwise the side ahead on goals, then penalties.
			cup.InCup = new List<int> ();
			for (int i = 0; i < expect; i++) {
				Fixture game = cup.Turn [cup.CurrentRound].Fixture [i]; 
				int club = 0;
				if (game.clubid [0] == Game.instance.ManagedClub [Game.instance.g_currUser].ClubID) {
					club = game.clubid [0];
				} else if (game.clubid [1] == Game.instance.ManagedClub [Game.instance.g_currUser].ClubID) {
					club = game.clubid [1];
				} else {
					club = (game.score [0] != game.score [1] ? (game.score [0] > game.score [1] ? game.clubid [0] : game.clubid [1]) :
					(game.pen [0] > game.pen [1] ? game.clubid [0] : game.clubid [1]));
				}
				cup.InCup.Add (club);
			}
			numinround = cup.InCup.Count;
		}
		//Create a list of all ClubIDs left in the Cup (for drawing next round)
		List<int> N = Helpers.CreateRangedList (numinround);
		N.Shuffle ();
		int ix = 0, clubID = Game.instance.ManagedClub [Game.instance.g_currUser].ClubID;
		bool flag = true;
		// Create new fixtures and update cup fixtures etc.
		// ASSUMPTION: Created fixtures are added to the vector in order starting from 0 (done in Cup.Init())
		cup.Turn [cup.CurrentRound + 1].Fixture.ForEach(delegate(Fixture fix)
	   	{
		// Wednesday night for intra-week Cup matches
		DateTime datetime;
		    
		// Saturday rounds kick off 15 hours after the round date, and any other day 20 hours after
		// it.
		if (cup.Turn[cup.CurrentRound+1].Date.DayOfWeek == DayOfWeek.Saturday) {
			datetime = cup.Turn[cup.CurrentRound+1].Date.AddHours (15);
		} else {
			datetime = cup.Turn[cup.CurrentRound+1].Date.AddHours (20);
		}

			try {
	            fix.clubid[0] = cup.InCup[N[ix++]];
	            fix.clubid[1] = cup.InCup[N[ix++]];
				// When the managed club is drawn, a random event check gets the next round's
				// number and the opponent's ID.
				if (fix.clubid[0] == clubID ) RandomEvent.isCupDrawEvent(fix, (int)associd, cup.CurrentRound + 1, (int)clubID, fix.clubid[1] );  	
					else if(fix.clubid[1] == clubID) RandomEvent.isCupDrawEvent(fix, (int)associd, cup.CurrentRound + 1, (int)clubID, fix.clubid[0] );  	
			} catch (Exception) {
				Debug.LogError ("DrawNextRound");
				// The exception is logged and thrown again, so a failed draw stops before
				// CurrentRound moves.
				throw;
			}

			// A one-fixture round is the final and goes to the cup-final stadium; in other rounds
			// the first club drawn is at home.
			if (cup.Turn[cup.CurrentRound + 1].NumFixtures == 1) {
				//Final - play at the cup final stadium
                fix.stadiumid = GetCupFinalStadiumID(associd);                
			} else {
				//play game at stadium of first team drawn
				fix.stadiumid = Club.GetStadiumDataID(fix.clubid[0]);
			}
						
			fix.Time = datetime;
			
			// Each drawn fixture is added to the season schedule here; Init only schedules the
			// first round.
			Game.instance.g_season.Schedule.AddFixture (fix, fix.Time);

		}); //End of ForEach Fixture
		
		
		if (flag) {
			// After the draw the new round becomes current and its Turn date is returned as the
			// next draw point.
			cup.CurrentRound++;
			cup.DrawIsDue = false; //reset
			nextdraw = cup.Turn [cup.CurrentRound].Date;
		} else {
			Debug.LogError ("CUP_drawNextRound() - ERROR - some games were not scheduled OK. For now - this breaks things badly");
            nextdraw = DateTime.MinValue;
		}
		return nextdraw;
	}

	public static List<CupBallNumberInfo> GetBallNumbers(Cup cup)
	{
		var cupBallNumberInfo = new List<CupBallNumberInfo>();
		// Ball numbers follow InCup order: the first club gets 1, the second 2, and so on.
		List<int> retArr = new List<int>(cup.InCup);
		Helpers.NotFullyPorted();
		for(int i = 0; i < retArr.Count; ++i)
		{
			CupBallNumberInfo cbi = new CupBallNumberInfo();
			cbi.clubid = retArr[i];
			cbi.ballnumber = (i+1);
			cupBallNumberInfo.Add(cbi);

		}

		return cupBallNumberInfo;
	}

	public static string GetImportantBallNumbersString(List<CupBallNumberInfo> ballNumbers, int clubid)
	{
		var retStr = string.Empty;
		var importantList = new List<CupBallNumberInfo>();
		// With eight or fewer clubs every ball except the club's own is listed; with more, only
		// rivals are listed.
		if(ballNumbers.Count <= 8)
		{
			for(int i = 0; i < ballNumbers.Count; ++i)
			{
				if(ballNumbers[i].clubid != clubid)
				{
					importantList.Add(ballNumbers[i]);
				}
			}
		}
		else
		{
			for (int i = 0; i < ballNumbers.Count; ++i)
			{
				if(ballNumbers[i].clubid != clubid)
				{
					if(Club.AreRivals(clubid, ballNumbers[i].clubid))
					{
						importantList.Add(ballNumbers[i]);
					}
				}
			}
			// ADD FIRST THREE
			if(importantList.Count == 0)
			{
				// With no rivals among more than eight clubs, the first three balls are checked
				// and the club's own ball is skipped, so two may be listed.
				for(int i = 0; i < 3; ++i)
				{
					if(ballNumbers[i].clubid != clubid)
					{
						importantList.Add(ballNumbers[i]);
					}
				}
			}
		}

		foreach(var b in importantList)
		{
			// Each chosen ball becomes one translated line with the club link and number filled
			// in, ending in a newline.
			retStr += Translation.TemplateReplace ( Translation.GetText("string-msg-cup-draw-ball-numbers-lookout-ball"),
				new Dictionary<string, string>() {
					{"Club Name", Club.GetLink(b.clubid)},
					{"Number", b.ballnumber.ToString()}
				}) + Environment.NewLine;
		}
		
		return retStr;
	}

    public static void AwardTrophy(Fixture fix, int pos) {
        Helpers.NotImplemented ();
    }
	public static bool Exists(int associd, int competitionID)
	{
		bool ret = false;
		// Returns false when the season has no cup list; otherwise it looks for a cup with both
		// the association and the competition ID.
		if(Game.instance.g_season.Cups!=null)
		{
			foreach(var existing in Game.instance.g_season.Cups)
			{
				if(existing.AssocID==associd && existing.CompetitionID==competitionID)
				{
					ret=true;
					break;
				}
			}
		}
		return ret;
	}
	public static void RefreshScheduleAfterGameLoad()
	{
		Schedule S = Game.instance.g_season.Schedule;
		foreach (Cup cup in Game.instance.g_season.Cups)
		{
			foreach(Turn t in cup.Turn)
			{
				foreach (Fixture f in t.Fixture)
				{
					// After a load, only fixtures that have clubs drawn and a zero possession
					// value are scheduled again; undrawn later rounds and played games are
					// skipped.
					if (f.possession[0] == 0 && f.clubid[0]!=0)
					{
						S.AddFixture(f, f.Time, true);
					}
				}
			}
		}
	}
}
