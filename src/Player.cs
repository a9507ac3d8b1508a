using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Static helpers over player data in Game.instance. Many methods reseed Game.instance.Random for
/// repeatable per-player values and restore the caller's seed before returning.
/// </summary>
public class Player {

    //==========================

    //
    //  Constants
    //

    public const int CONST_POTENTIAL_AGE_RATING_60_TO_93 = 0;
    public const int CONST_POTENTIAL_AGE_RATING_94_TO_99 = 1;

    /// <summary>
    /// PickBestRatingPath writes into existing entries, so each player needs an entry before it
    /// runs.
    /// </summary>
    public static Dictionary<int, PlayerRatingPath> playerRatingPath = new Dictionary<int, PlayerRatingPath>();
    /// <summary>
    /// 51 values indexed by age + ageOffset (0..50). They peak at 99 for indices 28 to 31.
    /// </summary>
    public static int[] ratingPathOptions =
    {
        75, 75, 75, 75, 75, 75, 75, 75, 75, 75, 75, 75, 75, 75, 75, 75,
        76, 79, 83, 86, 88, 90, 92, 94, 95, 96, 97, 98, 99, 99, 99,
        99, 98, 98, 97, 97, 96, 96, 95, 94, 93, 92, 91, 90, 89, 88,
        87, 86, 85, 84, 83
    };

    /// <summary>
    /// Each row holds {change to potential, weight} pairs. Rows 1-5 each sum to 100 and row n spans
    /// -n..+n. GetPlayerPotentialRandomness only returns 1 to 5, so row 0 is not reached from
    /// GeneratePlayerPotential.
    /// </summary>
    public static int[][][] potentialAlterationChance =
    {
        new int[][] { new int[] {0, 10}},
        new int[][] { new int[] {-1, 15}, new int[] {0, 70}, new int[] {1, 15} },
        new int[][] { new int[] {-2, 10}, new int[] {-1, 15}, new int[] {0, 50}, new int[] {1, 15}, new int[] {2, 10} },
        new int[][] { new int[] {-3, 6}, new int[] {-2, 10}, new int[] {-1, 15}, new int[] {0, 38}, new int[] {1, 15}, new int[] {2, 10}, new int[] {3, 6} },
        new int[][] { new int[] {-4, 4}, new int[] {-3, 6}, new int[] {-2, 10}, new int[] {-1, 15}, new int[] {0, 30}, new int[] {1, 15}, new int[] {2, 10}, new int[] {3, 6}, new int[] {4, 4} },
        new int[][] { new int[] {-5, 2}, new int[] {-4, 4}, new int[] {-3, 6}, new int[] {-2, 10}, new int[] {-1, 15}, new int[] {0, 26}, new int[] {1, 15}, new int[] {2, 10}, new int[] {3, 6}, new int[] {4, 4}, new int[] {5, 2} }
    };

    private const int CONST_RETIREMENT_RATING_60_TO_89 = 0;
    private const int CONST_RETIREMENT_RATING_90_TO_99 = 1;
    /// <summary>
    /// Keyed by description. Each entry holds two {age, weight} tables: [0] for potential below 94
    /// and [1] for 94 and up.
    /// </summary>
    public static Dictionary<int, int[][,]> _potentialAgeData = new Dictionary<int, int[][,]>
    {
        {
            // SS
            1,
            new int[][,] {
                new int[,] {
                    {24,1},{25,2},{26,5},{27,10},{28,20},{29,40},{30,10},{31,5},{32,2}
                },
                new int[,] {
                    {24,1},{25,1},{26,2},{27,5},{28,20},{29,40},{30,10},{31,5},{32,2}
                }
            }
        },
        {
            // AM,RM,RW,LM,LW
            10,
            new int[][,] {
                new int[,] {
                    {23,1},{24,1},{25,5},{26,10},{27,20},{28,40},{29,20},{30,10},{31,5},{32,2}
                },
                new int[,] {
                    {23,1},{24,1},{25,2},{26,5},{27,10},{28,40},{29,20},{30,10},{31,5},{32,2}
                }
            }
        },
        {
            // AM/ST,ST/AM
            11,
            new int[][,] {
                new int[,] {
                    {23,1},{24,1},{25,5},{26,10},{27,20},{28,40},{29,20},{30,10},{31,5},{32,2}
                },
                new int[,] {
                    {23,1},{24,1},{25,2},{26,5},{27,10},{28,40},{29,20},{30,10},{31,5},{32,2}
                }
            }
        },
        {
            // ST
            12,
            new int[][,] {
                new int[,] {
                    {23,1},{24,1},{25,5},{26,10},{27,20},{28,40},{29,20},{30,10},{31,5},{32,2}
                },
                new int[,] {
                    {23,1},{24,1},{25,2},{26,5},{27,10},{28,40},{29,20},{30,10},{31,5},{32,2}
                }
            }
        },
        {

            // M/AM,AM/M,MC,MC/M,DM/M
            13,
            new int[][,] {
                new int[,] {
                    {23,1},{24,1},{25,10},{26,20},{27,40},{28,20},{29,10},{30,5},{31,2}
                },
                new int[,] {
                    {23,1},{24,1},{25,5},{26,10},{27,20},{28,20},{29,10},{30,5},{31,2}
                }
            }
        },
        {
            // M
            14,
            new int[][,] {
                new int[,] {
                    {23,1},{24,1},{25,10},{26,20},{27,40},{28,20},{29,10},{30,5},{31,2}
                },
                new int[,] {
                    {23,1},{24,1},{25,10},{26,20},{27,40},{28,20},{29,10},{30,5},{31,2}
                }
            }
        },
        {
            // DM,WB/M,DM/WB
            20,
            new int[][,] {
                new int[,] {
                    {23,1},{24,1},{25,10},{26,20},{27,40},{28,20},{29,10},{30,5},{31,2}
                },
                new int[,] {
                    {23,1},{24,1},{25,5},{26,10},{27,20},{28,20},{29,10},{30,5},{31,2}
                }
            }
        },
        {
            // M/AM,M/DM,AM/M,DM/M
            21,
            new int[][,] {
                new int[,] {
                    {24,1},{25,1},{26,5},{27,10},{28,20},{29,40},{30,20},{31,10},{32,5},{33,2}
                },
                new int[,] {
                    {24,1},{25,1},{26,2},{27,5},{28,20},{29,40},{30,20},{31,10},{32,5},{33,2}
                }
            }
        },
        {
            // CD,CD/WB,CD/GK,CD/DM,GK/CD,DM/CD,WB/CD,CD/M,CD/ST
            22,
            new int[][,] {
                new int[,] {
                    {23,1},{24,1},{25,10},{26,20},{27,40},{28,20},{29,10},{30,5},{31,2}
                },
                new int[,] {
                    {23,1},{24,1},{25,5},{26,10},{27,20},{28,20},{29,10},{30,5},{31,2}
                }
            }
        },
        {
            // CD/DM,DM/CD
            23,
            new int[][,] {
                new int[,] {
                    {23,1},{24,1},{25,5},{26,10},{27,20},{28,40},{29,20},{30,10},{31,5},{32,2}
                },
                new int[,] {
                    {23,1},{24,1},{25,2},{26,5},{27,10},{28,40},{29,20},{30,10},{31,5},{32,2}
                }
            }
        },
        {
            // CD/M,M/CD
            24,
            new int[][,] {
                new int[,] {
                    {23,1},{24,1},{25,5},{26,10},{27,20},{28,40},{29,20},{30,10},{31,5},{32,2}
                },
                new int[,] {
                    {23,1},{24,1},{25,2},{26,5},{27,10},{28,40},{29,20},{30,10},{31,5},{32,2}
                }
            }
        },
        {
            // GK/CD,QC,CD
            25,
            new int[][,] {
                new int[,] {
                    {23,1},{24,1},{25,10},{26,20},{27,40},{28,20},{29,10},{30,5},{31,2}
                },
                new int[,] {
                    {23,1},{24,1},{25,5},{26,10},{27,20},{28,20},{29,10},{30,5},{31,2}
                }
            }
        },
        {
            // CD/ST,ST/CD
            27,
            new int[][,] {
                new int[,] {
                    {23,1},{24,1},{25,10},{26,20},{27,40},{28,20},{29,10},{30,5},{31,2}
                },
                new int[,] {
                    {23,1},{24,1},{25,5},{26,10},{27,20},{28,20},{29,10},{30,5},{31,2}
                }
            }
        },
        {
            // WB,GK/WB,WB/DM
            28,
            new int[][,] {
                new int[,] {
                    {23,1},{24,1},{25,5},{26,10},{27,20},{28,40},{29,20},{30,10},{31,5},{32,2}
                },
                new int[,] {
                    {23,1},{24,1},{25,2},{26,5},{27,10},{28,40},{29,20},{30,10},{31,5},{32,2}
                }
            }
        },
        {
            // ST/WB,ST/M
            40,
            new int[][,] {
                new int[,] {
                    {23,1},{24,1},{25,5},{26,10},{27,20},{28,40},{29,20},{30,10},{31,5},{32,2}
                },
                new int[,] {
                    {23,1},{24,1},{25,2},{26,5},{27,10},{28,40},{29,20},{30,10},{31,5},{32,2}
                }
            }
        },
        {
            // ST/CD,ST/M,ST/AM,GK/ST
            41,
            new int[][,] {
                new int[,] {
                    {23,1},{24,1},{25,5},{26,10},{27,20},{28,40},{29,20},{30,10},{31,5},{32,2}
                },
                new int[,] {
                    {23,1},{24,1},{25,2},{26,5},{27,10},{28,40},{29,20},{30,10},{31,5},{32,2}
                }
            }
        },
        {
            // ST/AM,ST/WM,WM/ST
            42,
            new int[][,] {
                new int[,] {
                    {23,1},{24,1},{25,10},{26,20},{27,40},{28,20},{29,10},{30,5},{31,2}
                },
                new int[,] {
                    {23,1},{24,1},{25,5},{26,10},{27,20},{28,20},{29,10},{30,5},{31,2}
                }
            }
        },
        {
            43,
            new int[][,] {
                new int[,] {
                    {23,1},{24,1},{25,5},{26,10},{27,20},{28,40},{29,20},{30,10},{31,5},{32,2}
                },
                new int[,] {
                    {23,1},{24,1},{25,2},{26,5},{27,10},{28,40},{29,20},{30,10},{31,5},{32,2}
                }
            }
        },
        {
            // GK,GK/CD
            44,
            new int[][,] {
                new int[,] {
                    {23,1},{24,1},{25,5},{26,10},{27,20},{28,40},{29,20},{30,10},{31,5},{32,2}
                },
                new int[,] {
                    {23,1},{24,1},{25,2},{26,5},{27,10},{28,40},{29,20},{30,10},{31,5},{32,2}
                }
            }
        }
    };

    // Details of the player signing currently waiting for the server
    public static string signPlayerType = string.Empty;
    public static int signPlayerPlayerID = 0;
    public static int signPlayerClubID = 0;
    public static int signPlayerCost = 0;

    // Retirement age chances, indexed by [goalkeeper (0) or outfield (1), good (0) or poor (1) longevity, rating bracket]
    public static int[,,][,] _averageRetirementAge = new int[,,][,]
    {
        {
            {
                new int[,] { {32,20},{33,40},{34,80},{35,150},{36,400},{37,150},{38,80},{39,40},{40,20},{41,10} },
                new int[,] { {33,10},{34,20},{35,40},{36,80},{37,150},{38,400},{39,150},{40,80},{41,40},{42,20},{43,10} }
            },
            {
                new int[,] { {32,20},{33,40},{34,80},{35,150},{36,400},{37,150},{38,80},{39,40},{40,20},{41,10} },
                new int[,] { {33,10},{34,20},{35,40},{36,80},{37,150},{38,400},{39,150},{40,80},{41,40},{42,20},{43,10} }
            }
        },
        {
            {
                new int[,] { {32,20},{33,40},{34,80},{35,150},{36,400},{37,150},{38,80},{39,40},{40,20},{41,10},{42,5},{43,4},{44,3} },
                new int[,] { {33,20},{34,40},{35,80},{36,150},{37,400},{38,150},{39,80},{40,40},{41,20},{42,10},{43,5},{44,4},{45,3} }
            },
            {
                new int[,] { {32,80},{33,150},{34,400},{35,150},{36,80},{37,40},{38,20},{39,10},{40,5},{41,4},{42,3} },
                new int[,] { {32,40},{33,80},{34,150},{35,400},{36,150},{37,80},{38,40},{39,20},{40,10},{41,5},{42,4},{43,3} }
            }
        }
    };

    //==========================
    //
    //  Convert stats to simulation format
    //

    public static List<PlayerStats> GetStats(int playerID) 
    {
        List<PlayerStats> player = new List<PlayerStats>();

        //
        //  Get Association ID
        //

        int assocID = GetAssociationID(playerID, DateTime.MinValue);

        // This unmanaged player has no association to bring up to date
        if (assocID == 0)
        {
            return player;
        }

        DateTime currentDate = Game.instance.CurrentDate;
        Association.BringUpToDate(assocID, currentDate);

        //
        //  Get Clubs player has played for this season
        //
        
        List<int> clubList = new List<int>();
        int playerClubID = Player.GetClubID(playerID);

        if (playerClubID <= 0)
        {
            // This unmanaged player has no club to base current season on
            return player;
        }

        int playerClubAssoc = Club.GetAssociationID(playerClubID);
        string currentSeasonID = Association.GetCurrentSeasonID(playerClubAssoc);
        DateTime currentSeasonStartDate = Extensions.Floor(
            Association.GetSeasonStartDate(playerClubAssoc, currentSeasonID), 
            new TimeSpan(30, 0, 0, 0));
        // clubJoinDate is the first day of the month of the floored season start.
        DateTime clubJoinDate = new DateTime(currentSeasonStartDate.Year, currentSeasonStartDate.Month, 1);

        // if player transferred in, was new club before transfer
        if (clubJoinDate <= Game.instance.StartDate &&
            Game.instance.g_playerclub_int.ContainsKey(playerID))
        {
            int prevClubID = Game.instance.g_playerclub_int[playerID];

            if (prevClubID != 0)
            {
                clubList.Add(prevClubID);
            }
        }

        // Every club the player was transferred into is added once, in history order.
        for (int i = 0; i < Game.instance.g_transferhistory.Count; i++)
        {
            Transfer mt = Game.instance.g_transferhistory[i];

            if (
                mt.PlayersIn.Contains(playerID)
				&& mt.ClubIDNew != 0
				&& !clubList.Contains(mt.ClubIDNew)
            )
            {
                clubList.Add(mt.ClubIDNew);
            }
        }

        // If player hasnt transferred to new club or played for old one, just use current one
        if (clubList.Count == 0)
        {
            clubList.Add(playerClubID);
        }

        Dictionary<float, PlayerStats> curStats = Player.GetCurrentSeasonStats(playerID, clubList.ToArray());

        if (curStats.Count > 0)
        {
            player.AddRange(curStats.Values.ToArray<PlayerStats>());
        }

		// If player didnt play in this season, just create a blank player stats for the current club
		if (player.Count == 0)
		{
			// If no stats were found, one blank entry per club is returned, so the list is empty
			// only after the early returns.
			for (int i = 0, size = clubList.Count; i < size; i++)
			{
				player.Add(new PlayerStats());
				player[i].ClubID = clubList[i];
			}
		}

        return player;
    }

    public static PlayerStatusInfo GetStatus(int playerID) 
    {
		// Returns null for non-managed players missing from PlayerStatus. A managed player without
		// an entry gets one created first.
		ManagedClub currUser = Game.GetCurrentUserClub(Game.instance.g_currUser);
        int currUserClubID = currUser.ClubID;
        int playerClubID = Player.GetClubID(playerID, DateTime.MinValue);
		PlayerStatusInfo playerStatus = null;

		// if player is in managed users club, we should be able to get their status
		if (playerClubID == currUserClubID)
		{
			// if playerstatus doesnt exists, we need to init it with some basic stats
			if (!currUser.PlayerStatus.ContainsKey(playerID))
			{
				Debug.LogError("Player::GetStatus() - PlayerStatus was not found for playerid " + playerID);

                // we dont know if the user was block transferred or on loan, so set it to 0
                PlayerStatusInfo.Init(
                    currUser.PlayerStatus,
                    playerID,
                    0);
            }

            playerStatus = currUser.PlayerStatus[playerID];
        }
        // otherwise, maybe the other ai club has the player in playerstatus
        else 
        {
			if (currUser.PlayerStatus.ContainsKey(playerID)) 
            {
				playerStatus = currUser.PlayerStatus[playerID];
			}
        }

		return playerStatus;
    }

    public static Color GetPositionColour(int playerID) 
    {
        return Game.instance.g_PlayerData[playerID].positionColour;
    }

    //================================

    static public int GetGenericPositionMask(int position)
    {
        // 14 = 2|4|8, 8176 covers bits 16 to 4096 and 57344 = 8192|16384|32768. The goalkeeper is
        // tested first, so 1|16 gives 1; anything else, including 0, maps to attacker.
        int mask = 0;

        // goalkeeper, show only their native mask
        if ((position & 1) != 0)
        {
            mask = 1;
        }
        // defender
        else if ((position & 14) != 0)
        {
            mask = 14;
        }
        // midfielder
        else if ((position & 8176) != 0)
        {
            mask = 8176;
        }
        // attacker
        else
        {
            mask = 57344;
        }

        return mask;
    }

    public static int GetSeasonPotentialNumGamesSoFar(int playerID, int clubID)
    {
		// The season always comes from the current user's association, whatever clubID is passed.
		int assocID = Game.instance.ManagedClub[Game.instance.g_currUser].AssociationID; 
		string seasonID = Game.instance.g_association[assocID].CurrentSeason;
		DateTime seasonStartDate = Association.GetSeasonStartDate(assocID, seasonID);

        // if player has transferred, count fixtures from their join date, otherwise the start of the season
        DateTime playersSeasonDate;
        DateTime playerTransferInDate = Game.instance.g_PlayerData[playerID].LastTransferDate;
        if (playerTransferInDate != DateTime.MinValue)
        {
            playersSeasonDate = playerTransferInDate;
        }
        else
        {
            playersSeasonDate = seasonStartDate;
        }

        int numGames = 0;
        List<Club.PlayedFixtureDetails> playedFixtures = Club.GetPlayedFixtures(
            clubID, 
            playersSeasonDate, 
            Game.instance.CurrentDate);

        for (int i = 0, size = playedFixtures.Count; i < size; i++)
        {
            if (playedFixtures.Contains(playedFixtures[i]))
            {
                Fixture fixture = playedFixtures[i].fixture;
                int competitionType = fixture.competitiontype;
                DateTime fixtureDate = playedFixtures[i].fixturetime;

                // Fixtures count only when strictly after the transfer date and only if the player
                // was not injured on that day; competitiontype 5 is skipped.
                if (playerTransferInDate == DateTime.MinValue || fixtureDate > playerTransferInDate)
                {
                    if (!Player.IsInjured(playerID, fixtureDate) && competitionType != 5)
                    {
                        numGames++;
                    }
                }
            }
        }
        
        return numGames;
    }

    public static float GetCurrentSeasonNumGamesPlayed(int playerID, int clubID)
    {
        //return sum of GetPlayerShareOfMatch(fixture) for all fixtures up to today
        List<ClubScheduleInfo> schedule = Club.GetSchedule(clubID);
        float numGamesPlayed = 0f;
        
        for (int i = 0; i < schedule.Count; i++)
        {
            Fixture fixture = schedule[i].Fixture;
            if (fixture.possession[0] != 0 && fixture.competitiontype != 5)
            {
                if (fixture.clubid[0] == clubID || fixture.clubid[1] == clubID)
                {
                    numGamesPlayed += Player.GetPlayerShareOfMatch(fixture, playerID, clubID);
                }
            }
        }

        return numGamesPlayed;
    }

    //return sum of GetPlayerShareOfMatch(fixture) for fixtures starting at most recent, stopping at the numGames limit
    public static float GetRecentNumGamesPlayed(int playerID, int clubID, int numGames = 10)
    {
        List<ClubScheduleInfo> schedule = Club.GetSchedule(clubID);
        float numGamesPlayed = 0f;
        // numGames counts the club's played fixtures, not the player's appearances: 10 means the
        // last 10 played club fixtures, whatever share the player had.
        for (int i = schedule.Count - 1, numGamesCounted = 0; i >= 0 && numGamesCounted < numGames; i--)
        {
            Fixture fixture = schedule[i].Fixture;
            if (fixture.possession[0] != 0 && fixture.competitiontype != 5)
            {
                if (fixture.clubid[0] == clubID || fixture.clubid[1] == clubID)
                {
                    numGamesPlayed += Player.GetPlayerShareOfMatch(fixture, playerID, clubID);
                    numGamesCounted++;
                }
            }
        }
        return numGamesPlayed;
    }

    public static float GetPlayerShareOfMatch(Fixture fixture, int playerID, int clubID)
    {
        // The side is chosen by clubid[0]; any other clubID is treated as team 2.
        bool tm1 = fixture.clubid[0] == clubID;

        int playerIndex = tm1 ? Array.IndexOf<int>(fixture.tm1_playerid, playerID) : Array.IndexOf<int>(fixture.tm2_playerid, playerID);

        float playerShare = 0f;

        // Slots 0-10 give a full game when the finish minute is 45 or later, else half. Other
        // slots give half when their start minute is 0-75, else nothing. Example: slot 13 coming
        // on at 80 gives 0.
        if (playerIndex > -1 && playerIndex <= 10)
        {
            int timeFinished = tm1 ? fixture.tm1_timefinished[playerIndex] : fixture.tm2_timefinished[playerIndex];
            //if the player played all game, it's one game. If they get taken off and come back on, 2nd time on is a half game
            playerShare = timeFinished >= 45 ? 1 : 0.5f;
        }
        else if (playerIndex != -1)
        {
            int timeStarted = tm1 ? fixture.tm1_timestarted[playerIndex] : fixture.tm2_timestarted[playerIndex];
            playerShare = timeStarted >= 0 && timeStarted <= 75 ? 0.5f : 0f;
        }

        return playerShare;
    }

    // Current Season - Update this (add stats from the current game)
    public static Dictionary<float, PlayerStats> GetCurrentSeasonStats(int playerID, int[] clubIDs) {
		Dictionary<float, PlayerStats> playerStats = new Dictionary<float, PlayerStats>();

		int APP = 0,
		    choices = 0;

		for (int i = 0, size = Game.instance.g_season.Leagues.Count; i < size; i++) {
			League league = Game.instance.g_season.Leagues[i];
			int clubsInLeague = league.NumClubs;

			foreach (int clubID in clubIDs) {
				if (league.ClubID.Contains(clubID)) {
					List<ClubScheduleInfo> schedule = Club.GetSchedule(clubID);
					int scheduleCount = schedule.Count;
					bool playedAllGames = false;

					for (int j = 0; j < scheduleCount; j++) {
						Fixture fixture = schedule[j].Fixture;

						// Only competitiontype 2 fixtures are counted. Every other fixture just
						// marks the schedule as not wholly unplayed.
						if (fixture.competitiontype == 2) {
							if (fixture.possession[0] != 0) {
								playedAllGames = true;

								if (fixture.clubid[0] == clubID || fixture.clubid[1] == clubID) {
									int indexInTeam1 = -1;
									int indexInTeam2 = -1;

									// Check if the player is in team 1
									for (int k = 0; k < 18; k++) {
										if (fixture.tm1_playerid[k] == playerID && fixture.tm1_performance[k] != 0) {
											indexInTeam1 = k;
											break;
										}
									}

									// Check if the player is in team 2
									if (indexInTeam1 == -1) {
										for (int k = 0; k < 18; k++) {
											if (fixture.tm2_playerid[k] == playerID) {
												if (fixture.tm2_performance[k] != 0) {
													indexInTeam2 = k;

													break;
												}
											}
										}
									}

									// if we found the player
									if (indexInTeam1 != -1 || indexInTeam2 != -1) {
										int _choice = 0;

										if (indexInTeam1 != -1) {
											_choice = fixture.clubid[0];
										} else {
											_choice = fixture.clubid[1];
										}

										int playerStatsIndex = -1;

										// playerStats is keyed by float but used like a list. New
										// entries always get key playerStats.Count, so the keys
										// stay 0..Count-1 and this index scan finds each club's
										// entry.
										for (int k = 0; k < playerStats.Count; k++) {
											if (playerStats[k].ClubID == _choice) {
												playerStatsIndex = k;
												break;
											}
										}

                                        // first time seeing the player in this club, setup player stats base object
										if (playerStatsIndex == -1) {
                                            // Using Count as the key keeps the keys dense. Any
                                            // other key would make the scan above miss entries or
                                            // throw on lookup.
                                            playerStatsIndex = playerStats.Count;

											// APP sums performances for the entry being filled and
											// is reset whenever a new club entry starts, so AvP
											// below is APP divided by that entry's App + SubApp.
											APP = 0;
											choices = 0;

											playerStats.Add(playerStatsIndex, new PlayerStats());
											playerStats[playerStatsIndex].associationid = Club.GetAssociationID(_choice);
											playerStats[playerStatsIndex].Season = Game.instance.g_season.SeasonID;
											playerStats[playerStatsIndex].ClubID = _choice;
											playerStats[playerStatsIndex].Comp = Game.instance.g_LeagueData[league.LeagueDataID].Name;
										}

										if (indexInTeam1 != -1) {
											// A start minute of 0 counts as a full appearance and
											// a later minute as a substitute appearance. A
											// negative minute counts as neither, though goals,
											// cards and clean sheets below still count.
											if (fixture.tm1_timestarted[indexInTeam1] == 0) {
												playerStats[playerStatsIndex].App = playerStats[playerStatsIndex].App + 1;
												APP += fixture.tm1_performance[indexInTeam1];
												playerStats[playerStatsIndex].form.Add(fixture.tm1_performance[indexInTeam1]);
												choices++;
											} else if (fixture.tm1_timestarted[indexInTeam1] > 0) {
												playerStats[playerStatsIndex].SubApp++;
												APP += fixture.tm1_performance[indexInTeam1];
												playerStats[playerStatsIndex].form.Add(fixture.tm1_performance[indexInTeam1]);
												choices++;
											}

											// clean sheet
											if ((PlayerData.GetPosition(playerID) & 1) != 0) {
												if (fixture.score[1] == 0) {
													playerStats[playerStatsIndex].CS += 1;
												}
											}
										} else {
											if (fixture.tm2_timestarted[indexInTeam2] == 0) {
												playerStats[playerStatsIndex].App++;
												APP += fixture.tm2_performance[indexInTeam2];
												playerStats[playerStatsIndex].form.Add(fixture.tm2_performance[indexInTeam2]);
												choices++;
											} else if (fixture.tm2_timestarted[indexInTeam2] > 0) {
												playerStats[playerStatsIndex].SubApp++;
												APP += fixture.tm2_performance[indexInTeam2];
												playerStats[playerStatsIndex].form.Add(fixture.tm2_performance[indexInTeam2]);
												choices++;
											}

											// clean sheet
											if ((PlayerData.GetPosition(playerID) & 1) != 0) {
												if (fixture.score[0] == 0) {
													playerStats[playerStatsIndex].CS += 1;
												}
											}
										}

										// goals, goal type 4 counts as own goal
										for (int k = 0; k < fixture.goal.Count; k++) {
											if (fixture.goal[k].playerid == playerID) {
												if (fixture.goal[k].type == 4) {
													playerStats[playerStatsIndex].OG++;
												} else {
													playerStats[playerStatsIndex].GS++;
												}
											}
										}
										
										// Assists
										for (int k = 0; k < fixture.assist.Count; k++) {
											if (fixture.assist[k].playerid == playerID) {
												playerStats[playerStatsIndex].Ass++;
											}
										}

										if (fixture.manofmatch == playerID) {
											playerStats[playerStatsIndex].MoM++;
										}

										if (playerStats[playerStatsIndex].App > 0 || playerStats[playerStatsIndex].SubApp > 0) {
											// Example: App 3, SubApp 1 and performances summing to
											// 28 give AvP 7.
											playerStats[playerStatsIndex].AvP = (float)APP / (float)(playerStats[playerStatsIndex].App + playerStats[playerStatsIndex].SubApp);
										}

										// Yellow cards
										for (int k = 0; k < fixture.yellow.Count; k++) {
											if (fixture.yellow[k].playerid == playerID) {
												playerStats[playerStatsIndex].YC++;
											}
										}
										
										// Red cards
										for (int k = 0; k < fixture.red.Count; k++) {
											if (fixture.red[k].playerid == playerID) {
												playerStats[playerStatsIndex].RC++;
											}
										}
                                    }
								}
							}
						} else {
							playedAllGames = true;
						}
					}

					// playedAllGames stays false only when every fixture in the schedule is an
					// unplayed competitiontype 2 fixture. The break then skips the remaining
					// clubIDs for this league.
					if (!playedAllGames && scheduleCount != 0) {
						break;
					}
				} // league.clubID uses clubID
			} // foreach in clubIDs
		} // for each league

		return playerStats;
	}

	/// <summary>
	/// Retrieves the Player Stats for a specific player ID for all clubIDs during the current season.
	/// If the Player didn't play any game this season, it will return an empty dictionary.
	/// </summary>
	/// <returns>The current league stats.</returns>
	/// <param name="playerID">Player ID</param>
	/// <param name="clubIDs">Club I ds</param>
	public static Dictionary<float, PlayerStats> GetCurrentLeagueStats(int playerID, int[] clubIDs)
	{
        Helpers.NotFullyPorted();
        return GetCurrentSeasonStats(playerID, clubIDs);
	}

    // This returns the link text for linking players
    public static string GetLink (int playerID, bool longName = false) {
		// The fallback is the literal UNKNOWN, and longName is not used.
		string name = "UNKNOWN";

        if (PlayerData.PlayerExists(playerID)) {
			name = Helpers.GetLinkText(Player.GetName(playerID, false), Helpers.LinkTextType.Player, playerID);
        }
		
		return name;
    }

    public static bool IsChineseBuildPlayer(int playerID)
    {
        return Translation.chineseBuildPlayerNames.ContainsKey(PlayerData.GetPlayerDataID(playerID));
    }

    /// <summary>
    /// Returns the player's name, the full name when longName is set
    /// </summary>
    /// <param name="playerID"></param>
    /// <returns></returns>
    public static string GetName(int playerID, bool longName = false)
    {
        return GetName(playerID, 0, longName);
    }

    /// <summary>
    /// Returns the player's name, the full name when longName is set
    /// </summary>
    /// <param name="playerID"></param>
    /// <returns></returns>
    public static string GetName(int playerID, int maxLength, bool longName = false)
    {
        // detect if the player id is part of the player data array
        // if it is, load their info
        if (PlayerData.PlayerExists(playerID))
        {
            if (longName)
            {
                // default to using original names
                string theirFirstName = PlayerData.GetForename(playerID);
                string theirSurname = PlayerData.GetSurname(playerID);

                // if player came from respawn, they will have special generated names 
                if (PlayerData.GetPlayerRespawnDate(playerID) != DateTime.MinValue)
                {
                    string[] respawnName = GetRespawnName(playerID);
                    theirFirstName = respawnName[0];
                    theirSurname = respawnName[1];
                }

                if (Game.instance.IsChinaBuild)
                {
                    // With IsChinaBuild set only the surname is returned, before the empty-name
                    // check.
                    return theirSurname;
                }

                if (theirFirstName == null || theirSurname == null ||
                    theirFirstName.Length == 0 || theirSurname.Length == 0)
                {
                    // A missing forename or surname shows the player id instead.
                    return string.Empty + playerID;
                }
                else
                {
                    string playerName = string.Empty;

                    // if needed, create a short version of the name to display
                    if (maxLength != 0)
                    {
                        // Example: maxLength 8 and "J. Smithson" gives "J. Smith..", so the result
                        // can be up to maxLength + 2 characters.
                        playerName = theirFirstName.Substring(0, 1) + ". " + theirSurname;
                        if (playerName.Length > maxLength)
                        {
                            playerName = playerName.Substring(0, maxLength) + "..";
                        }
                    }
                    // otherwise just use the full name, like in the inbox msgs
                    else
                    {
                        playerName = theirFirstName + " " + theirSurname;
                    }

                    return playerName;
                }
            } 
            else
            {
                return GetShortName(playerID);
            }

        }
        return Translation.GetText("string-Unknown");
    }

    /// <summary>
    /// Returns the player's name used for a profile link
    /// </summary>
    /// <param name="playerID"></param>
    /// <returns></returns>
    public static string GetProfileLink(int playerID) 
    {
        return Player.GetName(playerID, false);
    }

    public static string GetSurname(int playerID) {
		string theirSurname = PlayerData.GetSurname(playerID);

        // if player came from respawn, they will have special generated names 
        if (PlayerData.GetPlayerRespawnDate(playerID) != DateTime.MinValue)
        {
            string[] respawnName = GetRespawnName(playerID);
            theirSurname = respawnName[1];
        }

		if (theirSurname == null ||
			theirSurname.Length == 0) {
            return string.Empty + playerID;
		} else {
			return theirSurname;
		}
    }

    /// <summary>
    /// Returns the first letter of the first name and the surname
    /// </summary>
    /// <param name="PlayerID"></param>
    /// <returns></returns>
    public static string GetShortName(int PlayerID) 
    {
        string playerName = string.Empty;
        string theirFirstName = PlayerData.GetForename(PlayerID);
        string theirSurname = PlayerData.GetSurname(PlayerID);

        // if player came from respawn, they will have special generated names 
        if (PlayerData.GetPlayerRespawnDate(PlayerID) != DateTime.MinValue)
        {
            string[] respawnName = GetRespawnName(PlayerID);
            theirFirstName = respawnName[0];
            theirSurname = respawnName[1];
        }

        // A null forename leaves an empty result; an empty forename gives the surname alone.
        if (theirFirstName != null)
        {
            if (theirFirstName.Length >= 1)
            {
                playerName = theirFirstName.Substring(0, 1) + ". " + theirSurname;
            }
            else
            {
                playerName = theirSurname;
            }
        }

        if (Game.instance.IsChinaBuild)
        {
            return theirSurname;
        }

        return playerName;
    }

    /// <summary>
    /// This is used to replace player names from the original data set
    /// with player names more suited for the current time span
    /// </summary>
    /// <param name="playerID"></param>
    /// <returns></returns>
    public static string[] GetRespawnName(int playerID)
    {
        int countryDataID = PlayerData.GetCountryDataID(playerID);
        DateTime birthDate = PlayerData.GetDateOfBirth(playerID);
        // Callers read [0] and [1], so the generated name must contain a comma.
        string[] playerName = Generator.GetPlayerName(playerID, birthDate, countryDataID).Split(',');

        return playerName;
    }

    //
    //  Get estimated contract length left in years (1-5)
    //

    public static int GetContract(int playerID, DateTime theDate)
    {
        // Managed players use the stored contract; others get a generated 1-5.
        if (Player.GetClubID(playerID, theDate) ==
            Game.instance.ManagedClub[Game.instance.g_currUser].ClubID)
        {
            return Player.GetStatus(playerID).contract;
        }
        else
        {
            return Player.CalcContract(playerID, theDate);
        }
    }

    //
    //  Get association a player currently plays in
    //  returns 0 for unmanaged players
    //

    public static int GetAssociationID(int playerID)
    {
        return GetAssociationID(playerID, DateTime.MinValue);
    }

    public static int GetAssociationID(int playerID, DateTime theDate)
    {
        int finalAssociationId = 0;

        if (theDate == DateTime.MinValue)
        {
            theDate = Game.instance.CurrentDate;
        }

        if (theDate == Game.instance.CurrentDate)
        {
            if (Game.instance.g_playerclub.ContainsKey(playerID))
            {
                finalAssociationId = Club.GetAssociationID(Game.instance.g_playerclub[playerID]);
            }
        }

        // We are asking for the player's clubid in the past
        //    We always store the original club for each player at the start of the game = g_playerclub_int
        //    From here we can process the transfer history to work out if we need to move them on
        else if (theDate == Game.instance.StartDate) 
        {
            if (Game.instance.g_playerclub_int.ContainsKey(playerID))
            {
                finalAssociationId = Club.GetAssociationID(Game.instance.g_playerclub_int[playerID]);
            }
        }
        else
        {
            // Get the club id player had at StartDate
            int playerClubId = 0;
            if (Game.instance.g_playerclub_int.ContainsKey(playerID))
            {
                playerClubId = Game.instance.g_playerclub_int[playerID];
            }

            List<Transfer> transfers = Game.instance.g_transferhistory;
            for (int i = 0, size = transfers.Count; i < size; i++)
            {
                Transfer trans = transfers[i];

                // Transfers are replayed in list order, stopping at the first on or after theDate,
                // so g_transferhistory must be in date order. Only PlayersIn[0] is checked.
                if (trans.Date >= theDate)
                {
                    break;
                }

                if (trans.PlayersIn[0] == playerID)
                {
                    playerClubId = trans.ClubIDNew;
                }
            }

            if (playerClubId != 0)
            {
                finalAssociationId = Club.GetAssociationID(playerClubId);
            }
        }
        
        return finalAssociationId;
    }

    public static bool IsHighestRatedPlayer()
    {
        return false;
    }

    //==============================
    //
    //  Generate Random Player Position - for new player
    //

	public static int GetRandomPosition() {
		switch (Game.instance.Random.GetRand(3)) {
			case 0:
				return 1;
			case 1:
				return 14;
			case 2:
				return 896;
			case 3:
				return 57344;
		}
        return 0;
	}

    //
    //  Get Current In Decline Status
    //  Returns true / false
    //

    public static bool GetInDecline(int playerID, DateTime theDate) 
    {
        // this is set to true when player is descending into lower quality leagues due to age
        if (PlayerData.GetIndecline(playerID))
        {
            return true;
        }

        if (theDate == DateTime.MinValue)
        {
            theDate = Game.instance.CurrentDate;
        }

        // player is already past their peak and has not or will not reach top ability rating 
        // then disregard avg rating increase calculations
        return
            GetApproxAge(playerID, theDate) >= GetPotentialAge(playerID)
            &&
            GetRating(playerID, theDate) < GetPotential(playerID);
    }

    public static int GetRatingBanding(int rating)
    {
        if (rating >= 95)
        {
            return 5;
        }
        else if (rating >= 90)
        {
            return 4;
        }
        else if (rating >= 85)
        {
            return 3;
        }
        else if (rating >= 80)
        {
            return 2;
        }
        else if (rating >= 70)
        {
            return 1;
        }
        else if (rating >= 60)
        {
            return 0;
        }
        // rating < 60 
        else
        {
            return 0;
        }
    }

    //  Works out approx age player will go into rapid decline
    //  Returns the age (age = year + month)

    public static int GetDeclineAge(int playerID)
    {
        if (!PlayerData.PlayerExists(playerID))
        {
            return 0;
        }

        // Seeded with Seed + playerID so the decline age is the same on every call.
        int oldSeed = Game.instance.Seed + playerID;
        int originalSeed = Game.instance.Random.GetSeed();
        Game.instance.Random.SetSeed(oldSeed);

        int declineAge = 30;

        int description = GetDescription(playerID);
        int potential = GetPotential(playerID);

        // This is used to store a variation in the determining age
        // that a player declines at their weight (difficulty to maintain attributes due to their playing style)
        if ((Constants.CONST_PLAYER_DECLINE_AGE_DATA.ContainsKey(description)))
        {
            var ratingBandingKey = GetRatingBanding(potential);      
            if (Constants.CONST_PLAYER_DECLINE_AGE_DATA[description].Contains(Constants.CONST_PLAYER_DECLINE_AGE_DATA[description][ratingBandingKey]))
            {
                declineAge = Helpers.WeightedRand(Constants.CONST_PLAYER_DECLINE_AGE_DATA[description][ratingBandingKey]);
            }
        }

        // This is used to protect against a player's potential age being earlier than their decline age
        // this should never occur unless via a bug
        int potentialAge = GetPotentialAge(playerID);
        // The decline age is always at least potential age + 1.
        if (declineAge <= potentialAge)
        {
            declineAge = potentialAge + 1;
        }

        Game.instance.Random.SetSeed(originalSeed);

        return declineAge;
    }

    public static void GenerateAllPlayersPotential()
    {
        // Find the min and max ratings of the players potential rating generation presets
        int[] potentialKeys = Constants.CONST_POTENTIAL_RATING_ALLOCATION_GUIDE.Keys.ToArray();
        int minPotential = potentialKeys.Min();
        int maxPotential = potentialKeys.Max();

        // Create a dictionary key for each player age 14-27 and dictionary key for each potential rating possible,
        //  the value is a count of how many players are of each potential rating diveded my their age
        var playerAgePotentialAlloc = new Dictionary<int, Dictionary<int,int>>();
        for (int age = 14; age <= 27; age++)
        {
            playerAgePotentialAlloc.Add(age,new Dictionary<int, int>());
            for (int rating = 0; rating < potentialKeys.Length; rating++)
            {
                playerAgePotentialAlloc[age].Add(potentialKeys[rating],0);
            }
        }

        var playerData = Game.instance.g_PlayerData;
        List<int> highPotentialPlayers = new List<int>();

        // Calculate Potential for all players based on their position, rating and age
        for (int i = 1; i < Game.instance.g_PlayerData_NextPlayerID; i++)
        {
            if (playerData.ContainsKey(i))
            {
                int newPotential = GeneratePlayerPotential(i);
                playerData[i].OldPotential = playerData[i].Potential;
                playerData[i].NewPotential = newPotential;  
                // any potential rating above ready like 86 needs to be evenly distributed across all young ages
                if (playerData[i].Potential > 85)
                {
                    // record all high potential player ids here for easy processing later
                    highPotentialPlayers.Add(i);
                }
            }
        }

        // Order by age then by potential rating to process
        var sortedPlayersForProcessing = highPotentialPlayers.OrderBy(GetAge).ThenByDescending(playerID => playerData[playerID].Potential).ToList();

        for (int i = 0; i < highPotentialPlayers.Count; i++)
        {
            int playerID = sortedPlayersForProcessing[i];
            int age = GetAge(playerID);
            int rating = playerData[playerID].Rating;
            int newPotential = playerData[playerID].NewPotential;

            // we can only alter start of game players
            // we need to keep this level spread out across age
            // retain count - track how many in each potential level per age

            if (age <= 27 && age >= 14)
            {
                // While the bucket for this age and potential is full, the potential drops one
                // step. It stops when a bucket has room, which it takes, or when the value leaves
                // the key range, in which case it is kept uncounted. Example: a fourth 16-year-old
                // at a full 92 bucket moves to 91 if that has room.
                bool finalisePotential = false;
                while (!finalisePotential)
                {
                    if (newPotential <= maxPotential && newPotential >= minPotential)
                    {
                        // check if number of players of this potential grading and age is less than the constant stored value for this age/potential
                        if (playerAgePotentialAlloc[age][newPotential] < Constants.CONST_POTENTIAL_RATING_ALLOCATION_GUIDE[newPotential])
                        {
                            playerAgePotentialAlloc[age][newPotential]++;
                            finalisePotential = true;
                        }
                        // if the total in this age year, potential rating key has exceeded the constant number stored, then try again with one less potential rating then
                        else
                        {
                            newPotential = newPotential - 1;
                        }
                    }
                    else
                    {
                        finalisePotential = true;
                    }
                }

                // not allowed to be less than rating
                if (newPotential > rating)
                {
                    playerData[playerID].NewPotential = newPotential;
                }
                else
                {
                    playerData[playerID].NewPotential = rating;
                }
            }
        }

        // finally update the altered potential values to the players potential rating
        for (int i = 0; i < Game.instance.g_PlayerData_NextPlayerID; i++)
        {
            if (playerData.ContainsKey(i))
            {
                playerData[i].Potential = playerData[i].NewPotential;
            }
        }
    }

    //  Generate a Player's Potential Rating
    //  Returns the calculated potential
    public static int GeneratePlayerPotential(int playerId)
    {
        int originalPotential = PlayerData.GetPotential(playerId); 
        bool isRespawn = PlayerData.IsRespawn(playerId);
        // Respawned players use start age 0. That gives the widest range (5), the rating + 4
        // minimum and no age-based maximum.
        int startAge = !isRespawn ? GetAge(playerId, Game.instance.StartDate) : 0; //are they still at respawn stage
        int startRating = PlayerData.GetRating(playerId);
        int preferredPosition = PlayerData.GetPreferredPosition(playerId);
        
        if (preferredPosition == 0)
        {
            preferredPosition = PlayerData.GetPosition(playerId);
        }

        int randomPlayerRange = GetPlayerPotentialRandomness(startAge);

        int potentialFloor = originalPotential - randomPlayerRange; //what's the lower limit
        
        int minimumPlayerPotential = GetMinimumPlayerPotential(startAge, startRating); //minimum my rating would allow
        if (potentialFloor < minimumPlayerPotential) 
        {
            potentialFloor = minimumPlayerPotential;
        }

        int potentialCeiling = originalPotential + randomPlayerRange; //what's the upper limit
        
        int maximumPlayerPotential = GetMaximumPlayerPotential(startAge, preferredPosition, startRating); //maximum my rating would allow
        // The maximum is raised to the original potential so the original value always lies within
        // the ceiling.
        if (maximumPlayerPotential < originalPotential)
        {
            maximumPlayerPotential = originalPotential;
        }

        if (potentialCeiling > maximumPlayerPotential)
        {
            potentialCeiling = maximumPlayerPotential;
        }

        // The range selects the row, so the drawn change never exceeds ±range before clamping.
        int potentialChange = Helpers.WeightedRand(potentialAlterationChance[randomPlayerRange]); //how am i varying their potential
        
        int newPotential = originalPotential + potentialChange;

        // The ceiling is applied first, so if the floor ends above the ceiling the ceiling wins.
        // Example: original 85, age 19, rating 70: range 5, floor max(80, 72) = 80, ceiling
        // min(90, 98 for an attacker) = 90, so the result lies in 80..90.
        if (newPotential > potentialCeiling) //fit in the level restrictions
        {
            newPotential = potentialCeiling;
        }
        else if (newPotential < potentialFloor)
        {
            newPotential = potentialFloor;
        }

        return newPotential;
    }

    public static int GetPotential(int playerId)
    {
        return PlayerData.GetPotential(playerId);
    }

    /// <summary>
    /// Potential is unrealistic - this is basically how far we can tamper with it
    /// </summary>
    public static int GetPlayerPotentialRandomness(int startAge)
    {
        // Age 19 or under gives 5, 20 gives 4, 21 gives 3, 22-26 gives 2, and 27 or over gives 1.
        int playerRandomness = 5;

        if (startAge > 26)
        {
            playerRandomness = 1;
        }
        else if (startAge > 21)
        {
            playerRandomness = 2;
        }
        else if (startAge > 20)
        {
            playerRandomness = 3;
        }
        else if (startAge > 19)
        {
            playerRandomness = 4;
        }

        return playerRandomness;
    }

    /// <summary>
    /// Example: age 17 with rating 70 gives a minimum potential of 73; from 22 the minimum is the
    /// rating itself.
    /// </summary>
    public static int GetMinimumPlayerPotential(int startAge, int startRating)
    {
        // This makes sure players who haven't developed as fast, don't enter with that real busted potential
        if (startAge <= 15)
        {
            return startRating + 4;
        }
        else if (startAge <= 18)
        {
            return startRating + 3;
        }
        else if (startAge <= 20)
        {
            return startRating + 2;
        }
        else if (startAge <= 21)
        {
            return startRating + 1;
        }
        else
        {
            return startRating;
        }
    }

    //
    //  This is a list of all the playing positions a player can have
    //  We need it so we can generate the players theoretical maximum potential based on position too
    //  KEEPER, SWEEPER, BALL_CWBL, BALL_CWBR, CENTRE_BACK, RIGHT_BACK, LEFT_BACK, 
    //  MIDFIELD_DEFENCE, MIDFIELD_CENTRE, MIDFIELD_ATTACK, RIGHT_MIDFIELD, LEFT_MIDFIELD, 
    //  WINGER_RIGHT, WINGER_LEFT, FORWARD, STRIKER
    //
    //  We can kind of form a binary mask from this (1,2,4,8,16,32, etc. for each index)

    public static int GetMaximumPlayerPotential(int startAge, int position, int startRating)
    {
        // Under 22 age sets no limit (99). From 22 to 32 the allowance above the start rating
        // shrinks, with goalkeepers allowed more; past 32 the limit is the start rating. Example:
        // an outfield 23-year-old rated 80 gets 86.
        int finalMaximum = 99;
        int hardMaximum = 0;

        // isGoalie needs the mask to be exactly 1, while the other tests only need one bit set.
        bool isGoalie = position == 1;
        bool isDefender =                           (position & 14) > 0;
        bool isMidfielder =                         (position & 7168) > 0;
        bool isAttacker =                           (position & 57344) > 0;

        switch (startAge)
        {
            case 22:
                finalMaximum = isGoalie ? startRating + 18 : startRating + 10;
                break;
            case 23:
                finalMaximum = isGoalie ? startRating + 10 : startRating + 6;
                break;
            case 24:
                finalMaximum = isGoalie ? startRating + 6 : startRating + 4;
                break;
            case 25:
                finalMaximum = isGoalie ? startRating + 3 : startRating + 2;
                break;
            case 26:
                finalMaximum = isGoalie ? startRating + 3 : startRating + 2;
                break;
            case 27:
                finalMaximum = isGoalie ? startRating + 2 : startRating + 1;
                break;
            case 28:
                finalMaximum = isGoalie ? startRating + 2 : startRating + 1;
                break;
            case 29:
                finalMaximum = isGoalie ? startRating + 2 : startRating + 1;
                break;
            case 30:
                finalMaximum = isGoalie ? startRating + 2 : startRating + 1;
                break;
            case 31:
                finalMaximum = isGoalie ? startRating + 1 : startRating + 1;
                break;
            case 32:
                finalMaximum = isGoalie ? startRating + 1 : startRating;
                break;
            default:
                if (startAge < 22)
                {
                    finalMaximum = 99;
                }
                else
                {
                    finalMaximum = startRating;
                }
                break;
        }

        // The hard cap is 96 when the goalkeeper or 14 bits apply, 98 for masks hitting 7168 or
        // 57344, and 97 otherwise.
        if (isGoalie || isDefender)
        {
            hardMaximum = 96;
        }
        else if (isMidfielder || isAttacker)
        {
            hardMaximum = 98;
        }
        else
        {
            hardMaximum = 97;
        }

        return finalMaximum <= hardMaximum ? finalMaximum : hardMaximum;
    }

    //
    //  Find a description value that will help us figure out their
    //  future attributes, mapped from their position when
    //  no description is stored for the player
    //

    public static int GetDescription(int playerID) {
        int description = PlayerData.GetDescription(playerID);
        // 0 means no description is stored; the preferred position is used, then the plain
        // position.
        if (description == 0) {
            int position = PlayerData.GetPreferredPosition(playerID);
            if (position == 0) {
                position = PlayerData.GetPosition(playerID);
            }
            description = GetPlayerDescriptionFromPosition(position);
        }
        return description;
    }

    /// <summary>
    /// Groups are tried in this order, so a mask spanning several groups takes the first match. The
    /// six group masks cover bits 1 to 32768, so only a mask with none of them gives 0.
    /// </summary>
    public static int GetPlayerDescriptionFromPosition(int position) {
        int description = 0;

        // goalkeeper
        if ((position & 1) != 0)
        {
            description = 1;
        }
        // defender
        else if ((position & 14) != 0)
        {
            // && binds tighter than ||, so this reads (4 and 2) or 8. Bits 16 and 64 lie outside
            // 14 and only matter alongside a defender bit.
            if ((position & 4) != 0 && (position & 2) != 0 || (position & 8) != 0)
            {
                description = 11;
            }
            else if ((position & 4) != 0 && (position & 16) != 0 || (position & 64) != 0)
            {
                description = 11;
            }
            else if ((position & 4) != 0)
            {
                description = 10;
            }
            else if ((position & 16) != 0 || (position & 64) != 0)
            {
                description = 14;
            }
            else if ((position & 2) != 0 || (position & 8) != 0)
            {
                description = 13;
            }
            else
            {
                description = 11;
            }
        }
        else if ((position & 112) != 0)
        {
            if ((position & 32) != 0)
            {
                description = 20;
            }
            else if ((position & 16) != 0 || (position & 64) != 0)
            {
                description = 14;
            }
            else
            {
                description = 20;
            }
        }
        else if ((position & 7168) != 0)
        {
            if ((position & 2048) != 0 && (position & 57344) != 0)
            {
                description = 43;
            }
            else if ((position & 2048) != 0)
            {
                description = 28;
            }
            else if ((position & 1024) != 0 || (position & 4096) != 0)
            {
                description = 27;
            }
            else
            {
                description = 28;
            }
        }
        else if ((position & 896) != 0)
        {
            if ((position & 256) != 0)
            {
                description = 23;
            }
            else if ((position & 128) != 0 || (position & 512) != 0)
            {
                description = 25;
            }
            else
            {
                description = 23;
            }
        }
        else if ((position & 57344) != 0)
        {
            if ((position & 8192) != 0 && (position & 16384) != 0)
            {
                description = 44;
            }
            else if ((position & 8192) != 0 || (position & 32768) != 0)
            {
                description = 42;
            }
            else if ((position & 16384) != 0)
            {
                description = 40;
            }
            else
            {
                description = 44;
            }
        }

        return description;
    }

    //==========================
    //
    //   Get Player Status Info String
    //

    public static void GetPlayerInfoString(int playerID, int clubID, GameObject playerClone)
    {
        // These stay -1 when the club has no next fixture.
        int compType = -1;
        int compID = -1;
        Game.NextFixtureInfo nextFixture = Game.instance.GetNextFixture(clubID);

        if (nextFixture != null)
        {
            compType = nextFixture.fixture.competitiontype;
            compID = nextFixture.fixture.competitionid;
        }

        // Default to no color - this tells us to report their 
        // player rating instead
        playerClone.transform.Find("PlayerContent/PlayerInfoBox").GetComponent<Image>().color = Helpers.HexToColour("FFFFFF00");

        if (Player.IsInjured(playerID, Game.instance.CurrentDate))
        {
            playerClone.transform.Find("PlayerContent/PlayerInfoBox/PlayerInfo").GetComponent<Text>().text = Translation.GetText("string-playerinfo-injured-acronym");
            playerClone.transform.Find("PlayerContent/PlayerInfoBox").GetComponent<Image>().color = Helpers.HexToColour("FF0000FF");
        }
        else if (Player.IsSuspended(playerID, Player.GetAssociationID(playerID), compType, compID))
        {
            playerClone.transform.Find("PlayerContent/PlayerInfoBox").GetComponent<Image>().color = Helpers.HexToColour("FF0000FF");
            playerClone.transform.Find("PlayerContent/PlayerInfoBox/PlayerInfo").GetComponent<Text>().text = Translation.GetText("string-playerinfo-suspended-acronym");
        }
        else if (PlayerData.GetOnLoan(playerID))
        {
            playerClone.transform.Find("PlayerContent/PlayerInfoBox").GetComponent<Image>().color = Helpers.HexToColour("048704FF");
            playerClone.transform.Find("PlayerContent/PlayerInfoBox/PlayerInfo").GetComponent<Text>().text = Translation.GetText("string-playerinfo-on-loan-acronym");
        }
        else if (Transfers.IsOnTransferList(playerID))
        {
            if (clubID == Game.instance.ManagedClub[Game.instance.g_currUser].ClubID)
            {
                playerClone.transform.Find("PlayerContent/PlayerInfoBox").GetComponent<Image>().color = Helpers.HexToColour("5271E3FF");
                playerClone.transform.Find("PlayerContent/PlayerInfoBox/PlayerInfo").GetComponent<Text>().text = Translation.GetText("string-playerinfo-transfer-listed-acronym");
            }
            // Players rated 90 or above only show as transfer listed on the managed team
            else if (PlayerData.GetRating(playerID) < 90)
            {
                playerClone.transform.Find("PlayerContent/PlayerInfoBox").GetComponent<Image>().color = Helpers.HexToColour("5271E3FF");
                playerClone.transform.Find("PlayerContent/PlayerInfoBox/PlayerInfo").GetComponent<Text>().text = Translation.GetText("string-playerinfo-transfer-listed-acronym");
            }
        }
        else if (Transfers.IsOnLoanList(playerID))
        {
            playerClone.transform.Find("PlayerContent/PlayerInfoBox").GetComponent<Image>().color = Helpers.HexToColour("5271E3FF");
            playerClone.transform.Find("PlayerContent/PlayerInfoBox/PlayerInfo").GetComponent<Text>().text = Translation.GetText("string-playerinfo-loan-listed-acronym");
        }
    }

    //============================
    //
    //  Process a Players Age
    //
    //  Returns the player's age in years
    //

    public static int GetAge(int playerID)
    {
        return GetAge(playerID, Game.instance.CurrentDate);
    }

    public static int GetAge(int playerID, DateTime theDate) {
        if (theDate == DateTime.MinValue) {
            theDate = Game.instance.CurrentDate;
        }

        DateTime birthDate = PlayerData.GetDateOfBirth(playerID);

        // get player age
        int age = theDate.Year - birthDate.Year;

        // check if not their birthday, then subtract 1 year
        int monthDiff = theDate.Month - birthDate.Month;
        if (monthDiff < 0 ||
            (monthDiff == 0 && theDate.Day < birthDate.Day)) {
            age--;
        }

        return age;
    }

	#region GetApproxAge
	/// <summary>
	/// Return approximate age in years.
	/// </summary>
	/// <returns>Approx age in years.</returns>
	/// <param name="playerID">Player ID</param>
	public static int GetApproxAge(int playerID) {
		return GetApproxAge(playerID, DateTime.MinValue);
	}

	/// <summary>
	/// Return approximate age in years at a certain date.
	/// </summary>
	/// <returns>Approx age in years.</returns>
	/// <param name="playerID">Player ID</param>
	/// <param name="theDate">Comparison date</param>
	public static int GetApproxAge(int playerID, DateTime theDate) {
        int approxAge = 0;

        if (!Game.instance.g_PlayerData.ContainsKey(playerID))
        {
            approxAge = 7;
        }

        DateTime playerBirthDate = PlayerData.GetDateOfBirth(playerID);

        // if date is min value, there is no comparison date, so use current date
        if (theDate == DateTime.MinValue) {
            theDate = Game.instance.CurrentDate;
        }

        Helpers.NotFullyPorted();
        double totalSeconds = Extensions.GetEpochSeconds(theDate) - Extensions.GetEpochSeconds(playerBirthDate); //this is the total seconds the player has been alive
        // 31536000 seconds is 365 days. The result is rounded, so 19 years 7 months gives 20 where
        // GetAge gives 19.
        approxAge = (int)Math.Round(totalSeconds / 31536000d);

		return approxAge;
	}
	#endregion

    //===========================

    // Used to estimate how much a particular players attributes will increase
    // based on their age

    public static float GetAverageRatingIncreaseByAge(int startAge, int endAge)
    {
        if (startAge < PlayerAverageRatingIncrease.minAge)
        {
            startAge = PlayerAverageRatingIncrease.minAge;
        }
        else if (startAge > PlayerAverageRatingIncrease.maxAge)
        {
            startAge = PlayerAverageRatingIncrease.maxAge;
        }

        if (endAge != 0)
        {
            if (endAge < PlayerAverageRatingIncrease.minAge)
            {
                endAge = PlayerAverageRatingIncrease.minAge;
            }
            else if (endAge > PlayerAverageRatingIncrease.minAge)
            {
                endAge = PlayerAverageRatingIncrease.maxAge;
            }
            else if (endAge < startAge)
            {
                return 0f;
            }

            return PlayerAverageRatingIncrease.averageRatingIncrease[startAge];
        }
        else
        {
            return PlayerAverageRatingIncrease.averageRatingIncrease[startAge];
        }
    }

    /// <summary>
    /// Return the generic age for player potential based on rating
    /// Either up to 93 and over 94
    /// </summary>
    /// <param name="rating">Rating.</param>
    public static int GetPotentialAgeRatingBracket(int rating) {
        if (rating < 94) {
            return CONST_POTENTIAL_AGE_RATING_60_TO_93;
        } else {
            return CONST_POTENTIAL_AGE_RATING_94_TO_99;
        }
    }
    //
    //  Get Player's Potential Age
    //

    public static int GetPotentialAge(int playerID)
    {
        if (!PlayerData.PlayerExists(playerID))
        {
            return 0;
        }

        int originalSeed = Game.instance.Random.GetSeed();
        // Example seed: Seed 5 and playerID 3 give 8 × 1234 % 32768 = 9872.
        Game.instance.Random.SetSeed((Game.instance.Seed + playerID) * 1234 % 32768);

        int description = GetDescription(playerID);
        int potential = GetPotential(playerID);
        int individualPotentialCalc = GetPotentialAgeRatingBracket(potential);
        // The description must be a key of _potentialAgeData. A description of 0, which a position
        // mask of 0 produces, would throw.
        int potentialAge = Helpers.WeightedRand(_potentialAgeData[description][individualPotentialCalc]);
        // Force a minimum potential age for description 1 players with very high potential
        if (description == 1)
        {
            if (potential >= 95)
            {
                if (potentialAge < 25)
                {
                    potentialAge = 25;
                }
            }
            else if (potential >= 94)
            {
                if (potentialAge < 24)
                {
                    potentialAge = 24;
                }
            }
        }

        Game.instance.Random.SetSeed(originalSeed);

        return potentialAge;
    }
    //=============================
    //
    //  Return the age of the player in months
    //

    public static int GetAgeInMonths(int playerID, DateTime theDate)
    {
        if (theDate == DateTime.MinValue)
        {
            theDate = Game.instance.CurrentDate;
        }

        DateTime birthDate = PlayerData.GetDateOfBirth(playerID);
        // Days are ignored: the 31st of one month to the 1st of the next counts as 1 month.
        int sinceBirthDate = (theDate.Month - birthDate.Month) + (12 * (theDate.Year - birthDate.Year));

        return sinceBirthDate;
    }

    //=======================================
    //
    //  Return an integer value of the various playing attributes
    //  that a player has (not used yet)
    //

    public static int GetAttributes(int playerID) {
        Helpers.NotImplemented();

        return 1;
    }

    //
    //  Get the club ID a player currently is at
    //

    public static int GetClubID(int playerID) {
        return GetClubID(playerID, DateTime.MinValue);
    }

    public static int GetClubID(int playerID, DateTime theDate) {
        int finalClubId = 0;

        // Player id 0 always has club 0.
        if (playerID == 0) {
            return finalClubId;
        }

        if (theDate == DateTime.MinValue) {
            theDate = Game.instance.CurrentDate;
        }

        // We are checking the current datetime for the player's clubid
        if (theDate == Game.instance.CurrentDate) {
            finalClubId = Game.instance.g_playerclub.ContainsKey(playerID) ? Game.instance.g_playerclub[playerID] : 0;
        }
        // We are asking for the player's clubid in the past
        //    We always store the original club for each player at the start of the game = g_playerclub_int
        //    From here we can process the transfer history to work out if we need to move them on
        else if (theDate <= Game.instance.StartDate) {
            // Dates on or before StartDate use the club held at start.
            finalClubId = Game.instance.g_playerclub_int.ContainsKey(playerID) ? Game.instance.g_playerclub_int[playerID] : 0;
        } else if (Game.instance.g_playerclub_int.ContainsKey(playerID)) {
            finalClubId = Game.instance.g_playerclub_int[playerID];

            List<Transfer> transfers = Game.instance.g_transferhistory;
		    for (int i = 0, size = transfers.Count; i < size; i++) 
            {
			    Transfer trans = transfers[i];

                // If this transfer has happened already relative to the theDate we are checking
                // change their club id to the players new one in this transfer
                if (trans.Date <= theDate)
                {
                    if (trans.PlayersIn[0] == playerID)
                    {
                        finalClubId = trans.ClubIDNew;
                    }
                }
                else
                {
                    // done checking
                    break;
                }
		    }
        }

        return finalClubId;
    }

    //
    //  Get Current Overall Rating for Players
    //

    public static int GetRating(int playerID) {
        return GetRating(playerID, DateTime.MinValue);
    }

    public static int GetRating(int playerID, DateTime theDate) {
        return GetRating(playerID, theDate, false, false);
    }

    public static int GetRating(int playerID, DateTime theDate, bool forcePredeterminedRating, bool doNotCapAtPotential) {
        // Save the origina value of the seed
        // so we can restore it once we're done with our calculations
        int originalSeed = Game.instance.Random.GetSeed();

        // the seed value, used to generate a random value, seeded off the playerID + the global playerID iD
        int seed = Game.instance.Seed + playerID;

        // The global generator is reseeded with Seed + playerID so any draw made here repeats for
        // the same player. It is restored before returning so the caller's random sequence is not
        // disturbed.
        Game.instance.Random.SetSeed(seed);
      
        // calculated output
        int rating = 0;

        theDate = theDate == DateTime.MinValue ? Game.instance.CurrentDate : theDate;

        // we base the age of the player on their respawn date or the start of the game
        DateTime respawnDate;
        if (PlayerData.GetPlayerRespawnDate(playerID) != DateTime.MinValue)
        {
            respawnDate = PlayerData.GetPlayerRespawnDate(playerID);
        }
        else
        {
            respawnDate = Game.instance.StartDate;
        }

        // Before the respawn (or start) date the stored rating is returned as is. After it the
        // rating comes from the yearly cache, which is filled on first use; 0 in slot 0 means "not
        // filled yet".
        if (theDate > respawnDate)
        {
            if (!Game.instance.playerRatingCache[0].ContainsKey(playerID))
            {
                Game.instance.playerRatingCache[0].Add(playerID, 0);
            }
            if (Game.instance.playerRatingCache[0][playerID] == 0)
            {
                FillPlayerRatingCache(playerID);
            }

            // Cache years are counted from the StartDate year here: slot 0 is the start year, slot
            // n is n years later, and 25 or more years on uses slot 24.
            int currentYear = Game.instance.StartDate.Year;
            int currentMonth = Game.instance.StartDate.Month;
            int diffYear = theDate.Year - currentYear;
            int theMonth = theDate.Month;

            // this prevents a potential bug
            if (diffYear < 0)
            {
                // world doesnt exist yet
            }
            // starting point
            else if (diffYear == 0)
            {
                // In the start year the rating moves from the stored rating towards slot 0 over
                // the months left after the start month. Example: start month 7, stored 80, slot 0
                // 85; month 9 gives 80 + round(5 × 2/5) = 82.
                int currentPlayerRating = PlayerData.GetRating(playerID);
                int cachedPlayerRating = Game.instance.playerRatingCache[diffYear][playerID];
                int ratingOne = currentPlayerRating;
                int ratingTwo = 0;

                // A game starting in month 12 has no months left, so the cached year-end value is
                // used directly.
                int additionalMonths = 12 - currentMonth;

                if (additionalMonths != 0)
                {
                    if (theMonth > currentMonth)
                    {
                        ratingOne = (int)(currentPlayerRating + Math.Round((double)((cachedPlayerRating - currentPlayerRating) * ((double)(theMonth - currentMonth) / additionalMonths))));
                    }

                    ratingTwo = (int)(currentPlayerRating + Math.Round((double)((cachedPlayerRating - currentPlayerRating) * ((double)(theMonth - currentMonth) / additionalMonths))));

                    if (ratingOne != ratingTwo)
                    {

                        int ratingChangeDate = GetRatingChangeDate(playerID, (diffYear + currentYear), theMonth);

                        if (theDate.Day >= ratingChangeDate)
                        {
                            rating = ratingTwo;
                        }
                        else
                        {
                            rating = ratingOne;
                        }

                    }
                    else
                    {
                        rating = ratingTwo;
                    }


                }
                else
                {
                    rating = cachedPlayerRating;
                }

            }
            else if (diffYear < 25)
            {
                // Later years move linearly in twelfths from last year's cached value to this
                // year's. ratingOne is the value at the end of the previous month and ratingTwo
                // the value at the end of this month.
                int currentPlayerRating = Game.instance.playerRatingCache[diffYear - 1][playerID];
                int cachedPlayerRating = Game.instance.playerRatingCache[diffYear][playerID];
                int ratingOne = currentPlayerRating;
                int ratingTwo = 0;

                if (theMonth > 1)
                {
                    ratingOne = (int)(currentPlayerRating + Math.Round((double)(cachedPlayerRating - currentPlayerRating) * ((double)(theMonth - 1) / 12)));
                }

                // Example: cached 80 then 92, month 5: ratingOne 84, ratingTwo 85. The player
                // shows 84 until the change day of month 5 and 85 from that day on.
                ratingTwo = (int)(currentPlayerRating + Math.Round((double)(cachedPlayerRating - currentPlayerRating) * ((double)theMonth / 12)));

                if (ratingOne != ratingTwo)
                {

                    // The change day is fixed per player, year and month, so repeated calls for
                    // the same date agree.
                    int ratingChangeDate = GetRatingChangeDate(playerID, (diffYear + currentYear), theMonth);
                    if (theDate.Day >= ratingChangeDate)
                    {
                        rating = ratingTwo;
                    }
                    else
                    {
                        rating = ratingOne;
                    }

                }
                else
                {
                    rating = ratingTwo;
                }
               
            }
            else
            {
                rating = Game.instance.playerRatingCache[24][playerID];
            }
        }
        else
        {
            rating = PlayerData.GetRating(playerID);
        }

        // Reset Original Seed now we're done..
        Game.instance.Random.SetSeed(originalSeed);

        // ratings will use the pre-cached calculations for each year, to figure out the rating
        // movement for each day

        Helpers.NotFullyPorted();

        return rating;
    }

    //=============================
    //  This is for faster evaluation of a player's rating in matches
	public static int GetRatingQuick(int playerID, DateTime theDate) {
        int rating = 0;

		theDate = theDate != DateTime.MinValue ? theDate : Game.instance.CurrentDate;

        // future dates use the pre-calculated ratings
        if (theDate > Game.instance.CurrentDate) {
            if (!Game.instance.playerRatingCache[0].ContainsKey(playerID))
            {
                Game.instance.playerRatingCache[0].Add(playerID, 0);
            }
            if (Game.instance.playerRatingCache[0][playerID] == 0)
            {
                FillPlayerRatingCache(playerID);
            }
            
            // Years here are counted from the respawn year when there is one. No month
            // interpolation is done: the whole year takes that slot's value.
            int diffYear = theDate.Year;
            int currentYear;

            if (PlayerData.GetPlayerRespawnDate(playerID) !=
                DateTime.MinValue) {
                currentYear = PlayerData.GetPlayerRespawnDate(playerID).Year;
            } else {
                currentYear = Game.instance.StartDate.Year;
            }

            diffYear -= currentYear;

            // this prevents a potential bug
            if (diffYear <= 0) {
                rating = Game.instance.playerRatingCache[0][playerID];
            } else if (diffYear < 25) {
                // Pre calculated ratings
                rating = Game.instance.playerRatingCache[diffYear][playerID];
            } else {
                rating = Game.instance.playerRatingCache[24][playerID];
            }
        } else {
            rating = PlayerData.GetRating(playerID);
        }

        // Results are floored at 60, the same floor the cache builder applies.
        if (rating < 60) {
            rating = 60;
        }

        return rating;
	}

    //
    //  Works out how a player's rating will evolve in each year of their life
    //

    public static int GetRatingsByAge(int playerID, int maxAge)
    {
        if (maxAge == 0)
        {
            maxAge = Player.GetApproxAge(playerID, Game.instance.CurrentDate);
        }

        // break out of loop if we go over this
        if (maxAge > 50) {
            maxAge = 50;
        }

        // increment 1 so we can break at this max age
        maxAge++;

        DateTime respawnDate;
        int realSeed = Game.instance.Seed + playerID;
        int originalSeed = Game.instance.Random.GetSeed();
        Game.instance.Random.SetSeed(playerID);
        int potential = GetPotential(playerID);
        bool isInDecline = GetInDecline(playerID, DateTime.MinValue);
        int potentialAge = GetPotentialAge(playerID);
        int declineAge = GetDeclineAge(playerID);
        string longevity = GetLongevity(playerID);

        if (PlayerData.GetPlayerRespawnDate(playerID) != DateTime.MinValue)
        {
            respawnDate = PlayerData.GetPlayerRespawnDate(playerID);
        }
        else
        {
            respawnDate = Game.instance.StartDate;
        }

        int age = Player.GetApproxAge(playerID);
        int playerRating = PlayerData.GetRating(playerID);

        int startingAge = age;
        int currentRating = playerRating;
        int proposedRating = 0;

        List<int> ratingAtAge = new List<int>();
        int recordMaxPotential = potential;

        if (startingAge < potentialAge)
        {
            // go through each year from current age to the players potential age
            for (int i = potentialAge; i > age; i--)
            {
                // if this seasons year on year rating is more than last year's
                if (recordMaxPotential > playerRating)
                {
                    // add this year's rating to our tracked ratings by age array
                    ratingAtAge.Add(recordMaxPotential);

                    if (recordMaxPotential >= 91)
                    {
                        recordMaxPotential -= 2;
                    }
                    else if (recordMaxPotential >= 88)
                    {
                        recordMaxPotential -= 3;
                    }
                    else
                    {
                        recordMaxPotential -= 5;
                    }
                }
                else
                {
                    break;
                }
            }
        }

        int diffPotential = potential - playerRating;
        int averageRatingIncrease = (int)GetAverageRatingIncreaseByAge(age, potentialAge);

        Game.instance.Random.SetSeed(originalSeed);

        Helpers.NotImplemented();

        return 1;
    }

    //
    //  Get Player's Rating Status (checks their overall rating against their potential rating)
    //

    public static int GetRatingStatus(int playerID) {
        // Do a look up and see if the player's rating is disproportionately lower than their
        // calculated rating from the season attribute distribution
        if (!PlayerData.GetIndecline(playerID)) {
            // This reads playerRatingCache[0][playerID] directly, so the player must already have
            // an entry in slot 0.
            if (Game.instance.playerRatingCache[0][playerID] == 0) {
                FillPlayerRatingCache(playerID);
            }

            int ratingInt = PlayerData.GetRating(playerID);
            int rating = GetRating(playerID, DateTime.MinValue, false, false);
            int currentRating = rating;

            if (rating < ratingInt) {
                currentRating = ratingInt;
            }

            // Walks the cache forward while it rises and stops at the first drop or empty slot.
            // currentRating ends as the peak and highestRatingYear as its slot, or -1 if no slot
            // beats the starting value.
            int highestRatingYear = -1;
            for (int i = 0; i < 25; i++) {
                if (Game.instance.playerRatingCache[i][playerID] != 0) {
                    if (Game.instance.playerRatingCache[i][playerID] > currentRating) {
                        currentRating = Game.instance.playerRatingCache[i][playerID];
                        highestRatingYear = i;
                    } else if (Game.instance.playerRatingCache[i][playerID] < currentRating) {
                        break;
                    }
                } else {
                    break;
                }
            }

            // Returns 2 when today's rating already equals that peak. Otherwise it returns 3 when
            // the years since start or respawn exceed the peak slot, else 1. Players flagged in
            // decline always get 3.
            if (rating == currentRating) {
                return 2;
            } else {
                DateTime respawnYear;
                DateTime now = Game.instance.CurrentDate;
                int yearDiff = 0;
                int currentYear = now.Year;
                if (PlayerData.GetPlayerRespawnDate(playerID) != DateTime.MinValue) {
                    respawnYear = PlayerData.GetPlayerRespawnDate(playerID);
                    yearDiff = respawnYear.Year;
                } else {
                    yearDiff = Game.instance.StartDate.Year;
                }

                yearDiff = currentYear - yearDiff;

                // player is in decline
                if (yearDiff > highestRatingYear) {
                    return 3;
                }

                // player is not in decline, but rating still goes down again
                return 1;
            }
        }

        return 3;
    }
    public static string GetRatingStatusImg(int playerRatingStatus, int rating, int potential)
    {
        string ratingStatusRos = string.Empty;

        switch (playerRatingStatus)
        {
            // REPEATING
            case 1:
                ratingStatusRos = "morale-1.png";
                break;
            // EXCEPTIONAL
            case 2:
                if (rating < potential)
                {
                    ratingStatusRos = "moral-1.png";
                }
                else
                {
                    ratingStatusRos = "morale-3.png";
                }
                break;
            // DECLINING
            case 3:
                ratingStatusRos = "morale-5.png";
                break;
        }

        return ratingStatusRos;
    }

    //============================
    //
    //  Work out the day of the month players rating changes
    //

    public static int GetRatingChangeDate(int playerID, int year, int month)
    {
        // The seed depends only on Seed, playerID, year and month, so the change day is fixed for
        // a given month.
        int seedValue = (Game.instance.Seed * (playerID * 10) + year * 100 + month * 1000) % 32768;
        int originalSeed = Game.instance.Random.GetSeed();
        Game.instance.Random.SetSeed(seedValue);
        int randomChangeDate = Game.instance.Random.GetRand(1, 28);
        Game.instance.Random.SetSeed(originalSeed);
        return randomChangeDate;
    }

    //===========================
    //
    //  Use to return a player who has a rating change soon
    //

    public static PlayerData GetPlayerWithUpComingRatingChange()
    {
        Helpers.NotImplemented();

        return Game.instance.g_PlayerData[0];
    }
    //=========================

    //
    //  Get Player's Favourite Playing Position
    //

    public static int GetPosition(int playerID) {
        return GetPosition(playerID, false);
    }

    public static int GetPosition(int playerID, bool preferred) {
    	if (PlayerData.PlayerExists(playerID)) 
        {
            // A preferred position of 0 means none is stored, so the plain position is used.
            if (preferred && PlayerData.GetPreferredPosition(playerID) != 0) 
            {
                return PlayerData.GetPreferredPosition(playerID);
            } 
            else 
            {
                return PlayerData.GetPosition(playerID);
            }
        } 

        return 0;
    }

    //
    //  Get Player's Fitness
    //

    public static int GetFitness(int playerID, DateTime theDate) {
        if (Player.GetClubID(playerID, theDate) ==
        Game.instance.ManagedClub[Game.instance.g_currUser].ClubID) {
            PlayerStatusInfo statusInfo = Player.GetStatus(playerID);

            // 0 is returned when no status exists.
            if (statusInfo != null) {
                return Player.GetStatus(playerID).fitness;
            } else {
                return 0;
            }
        } else {
            return Player.CalcFitness(playerID, theDate);
        }
    }

    //==========================

    public static DateTime GetFacilityAidedInjuryEndDate(DateTime injuryStartDate, DateTime injuryEndDate) {
        Helpers.NotImplemented();

        return System.DateTime.Now;
    }

    public static void GetAllPlayerPerformanceAverage() {
        Dictionary<int, PlayerStats> playerStatsDict = new Dictionary<int, PlayerStats>();
        Dictionary<int, SeasonHistory> playerSeasonHistoryDict = new Dictionary<int, SeasonHistory>();

        List<float> playersAppAverage = new List<float>();

        foreach (KeyValuePair<int, PlayerData> kvp in Game.instance.g_PlayerData) {
            PlayerStats playerStats = playerStatsDict.ContainsKey(kvp.Key) ? playerStatsDict[kvp.Key] : null;

            if (playerStats != null) {
                playersAppAverage.Add(playerStats.AvP);
            }
        }

        float allplayersAverage = playersAppAverage.Count > 0 ? playersAppAverage.Average() : 0f;

        int a = 0;

        Helpers.NotFullyPorted("");
    }

    public static List<int> GetUnderPerformingPlayer () {
        Dictionary<int, PlayerStats> curSeasonStats = new Dictionary<int, PlayerStats>();

        List<int> squadPlayers = Club.GetPlayers(Game.instance.ManagedClub[0].ClubID);

        List<int> underPerformingPlayers = new List<int>();
        Dictionary<int, float> underPerformingRatings = new Dictionary<int, float>();

        int[] lineup = Game.instance.ManagedClub[0].Lineup;

        int clubID = Game.instance.ManagedClub[0].ClubID;

        float lastGameRating = 0f;
        
        curSeasonStats = Club.GetCurrentScheduleStats(clubID);
        int numGameLimit = 0;
        float percentLimit = 8f;

        for (int i = 0; i < lineup.Length; i++) {
            string name = Player.GetName(lineup[i]);
            int playerID = lineup[i];

            if (curSeasonStats.ContainsKey(playerID)) {
                PlayerStats ps = curSeasonStats[playerID];

                if (ps != null) {
                    lastGameRating = ps.AvP;
                    int apps = ps.App;

                    // More than 2 starts with an average performance under 8 qualifies; null is
                    // returned when none qualify.
                    if (apps > 2 && lastGameRating < percentLimit) {
                        underPerformingPlayers.Add(playerID);
                        underPerformingRatings.Add(playerID, lastGameRating);
                    }
                }
            }
        }

        underPerformingPlayers.Sort(delegate(int b, int a) {
            return underPerformingRatings[a].CompareTo(underPerformingRatings[b]);
        }); 

        if (underPerformingPlayers.Count > 0) {
            Helpers.NotFullyPorted("Edit to return player ID and the rating offset");
            return underPerformingPlayers.Take(4).ToList();
        } else {
            return null;
        }
    }

	// Work out the best forward players in the team
	public static Player[] GetBestForwardLineup() {
        Helpers.NotImplemented();

		// array of 3 forwards
		Player[] bestForwardLineup = new Player[0];

		return bestForwardLineup;
	}

    //
    //  Work out whether the player should be the club's key player
    //

    public static int GetKeyPlayer() {
        int[] lineup = Game.instance.ManagedClub[0].Lineup;

        int len = lineup.Length;

        // Find the best player in the first team for the club as the key player
        int clubID = Game.instance.ManagedClub[0].ClubID;
        int playerCount = 0;
        int highestRating = 0;
        int keyPlayer = 0;

        // Only the first 11 lineup slots are checked; on equal ratings the earlier slot keeps the
        // role.
        for (int i = 0; i < 11; i++) {
            int playerID = lineup[i];
            int playerRating = GetRatingQuick(playerID, Game.instance.CurrentDate);

            UnityEngine.Debug.Log("" + Player.GetName(playerID) + " rating is " + playerRating);

            if (playerRating > highestRating) {
                highestRating = playerRating;
                keyPlayer = playerID;
            }
        }

        return keyPlayer;
    }

    //
    //  Get Whether a Player is in First Team or not
    //
    public static bool GetFirstTeam(int playerID)
    {
        bool firstTeam = false;

        int clubID = Player.GetClubID(playerID, DateTime.MinValue);

        if (clubID == Game.instance.ManagedClub[Game.instance.g_currUser].ClubID)
        {
            PlayerStatusInfo status = Player.GetStatus(playerID);

            if (status != null)
            {
                firstTeam = Player.GetStatus(playerID).firstTeam;
            }
        }
        else
        {
            // Get the Players on the club
            List<int> players = ClubPlayer.GetPlayers(clubID);
            // Create a copy
            List<int> sortedPlayers = new List<int>();
            sortedPlayers.AddRange(players);
            // Sort the copy of the player list by rating desc
            sortedPlayers.Sort(CustomSort.SortByRatingDesc);
            // Get the index of the player
            int index = sortedPlayers.IndexOf(playerID);
            // See if the player would be inside the first team
            if (index < 25)
            {
                firstTeam = true;
            }
        }

        return firstTeam;
    }

    //
    //  Get Longevity as a Straightforward String
    //

    public static string GetLongevityFromDesc(int description) {
        string longevity = string.Empty;

        switch (description) {
            case 10:
            case 12:
            case 21:
            case 22:
            case 24:
            case 28:
            case 40:
            case 41:
            case 43:
                longevity = "good";
                break;
            case 11:
            case 13:
            case 14:
            case 20:
            case 23:
            case 25:
            case 27:
            case 42:
            case 44:
                longevity = "poor";
                break;
            // Descriptions not listed, including 0 and 1, give an empty string.
            default: 
                break;
        }

        return longevity;
    }

    //
    //  Work out whether a Player has good/poor Longevity
    //  Takes into account their potential if it's SS type
    // 

    public static string GetLongevity(int playerID) {
        if (!PlayerData.PlayerExists(playerID)) {
            return string.Empty;
        }

        string longevity = string.Empty;
        int description = GetDescription(playerID);

        // Description 1 is good only from potential 90; other descriptions use the table.
        if (description == 1) {
            if (GetPotential(playerID) >= 90) {
                longevity = "good";
            } else {
                longevity = "poor";
            }
        } else {
            longevity = GetLongevityFromDesc(description);
        }

        return longevity;
    }

    //
    //  Get Match Day Rating for Player
    //

    public static int GetMatchDayRating(int playerID) {
        return GetMatchDayRating(playerID, Game.instance.CurrentDate);
    }

    public static int GetMatchDayRating(int playerID, DateTime theDate) {
        if (theDate == DateTime.MinValue) {
            theDate = Game.instance.CurrentDate;
        }

        int rat = 0;

        int nextMonthRating = GetRatingQuick(playerID, theDate.AddYears(1));
        int thisMonthRating = GetRatingQuick(playerID, theDate);

        // Averages today's rating with the one a year ahead. Math.Round sends halves to even: 80
        // and 83 → 81.5 → 82, but 80 and 81 → 80.5 → 80.
        rat = (int)Math.Round((thisMonthRating + nextMonthRating) / 2d);

        return rat;
    }

    public static int GetMatchDayRatingSlow(int playerID, DateTime theDate) {
        if (theDate == DateTime.MinValue) {
            theDate = Game.instance.CurrentDate;
        }

        int rat = 0;

        int nextMonthRating = GetRating(playerID, theDate.AddYears(1));
        int thisMonthRating = GetRating(playerID, theDate);

        rat = (int)Math.Round((thisMonthRating + nextMonthRating) / 2d);

        return rat;
    }

    //
    //  Get a random player based on their rating
    //

    public static PlayerData GetRandomBasedOnRating(int maxAge) {
        Helpers.NotFullyPorted();

        List<int> squadPlayers = Club.GetPlayers(Game.instance.ManagedClub[0].ClubID);

        int playerIndex = Game.instance.Random.GetRand(squadPlayers.Count - 1);

        return Game.instance.g_PlayerData[squadPlayers[playerIndex]];
    }

    public static List<int> GetRandomBasedOnLowMorale () {
        List<int> squadPlayers = Club.GetPlayers(Game.instance.ManagedClub[0].ClubID);

        List<int> unhappyPlayers = new List<int>();
        Dictionary<int, int> unhappyPlayersScores = new Dictionary<int, int>();

        DateTime currDate = Game.instance.CurrentDate;

        int moral = 0;

        for (int i = 0; i < squadPlayers.Count; i++) {
            string name = Player.GetName(squadPlayers[i]);
            moral = Player.GetMorale(squadPlayers[i], currDate);

            // Morale below 4 qualifies. The lowest morale comes first, up to 4 players are
            // returned, and null when none qualify.
            if (moral < 4) {
                unhappyPlayers.Add(squadPlayers[i]);
                unhappyPlayersScores.Add(squadPlayers[i], moral);
            }
        }

        unhappyPlayers.Sort(delegate(int a, int b) {
            return unhappyPlayersScores[a].CompareTo(unhappyPlayersScores[b]);
        }); 

        if (unhappyPlayers.Count > 0) {
            return unhappyPlayers.Take(4).ToList();
        } else {
            return null;
        }
    }

    //
    //  Calculate a player's transfer status
    //

    public static string GetTransferStatus(int playerID, int clubID, DateTime theDate) {
        if (theDate == DateTime.MinValue) {
            theDate = Game.instance.CurrentDate;
        }

        int realSeed = Game.instance.Seed + playerID + theDate.GetEpochSeconds();
        int originalSeed = Game.instance.Random.GetSeed();

        Helpers.NotImplemented();

        return string.Empty;
    }

    //
    //  Get a player's wages, stored for the managed club and estimated for the others
    //

    public static int GetWages(int playerID, int clubID, DateTime theDate) {
        if (clubID == 0) {
            clubID = Player.GetClubID(playerID, theDate);
        }

        ManagedClub managedClub = Game.instance.ManagedClub[Game.instance.g_currUser];

        if (managedClub != null && clubID == managedClub.ClubID) {
            // Managed players use stored wages when they have a status entry, otherwise the
            // estimate.
            if (managedClub.PlayerStatus.ContainsKey(playerID)) {
                return managedClub.PlayerStatus[playerID].wages;
            }

            return Player.CalcWages(playerID, clubID, theDate);
        }

        return Player.CalcWages(playerID, clubID, theDate);
    }

    //
    //  Get a player's transfer value
    //

    public static float GetValue(int playerID, bool unused, DateTime theDate) {
        int rating = GetRating(playerID, theDate, false, false);
        int ageInMonths = GetAgeInMonths(playerID, theDate);
        int preferredPosition = PlayerData.GetPreferredPosition(playerID);
        int position = PlayerData.GetPosition(playerID);
        int positionIndex = 0;

        if (preferredPosition != 0) {
            position = preferredPosition;
        }

        if ((position & 57344 | 7168) != 0) {
            positionIndex = 3;
        }
        if ((position & 896) != 0) {
            positionIndex = 2;
        }
        if ((position & 126) != 0) {
            positionIndex = 1;
        }
        // Later tests override earlier ones, so the goalkeeper bit wins, then 126, then 896.
        if ((position & 1) != 0) {
            positionIndex = 0;
        }

        float value = 0f;
        float[] positionModifiers = new float[] { 0.8f, 0.9f, 0.9f, 1.1f };
        float[] ageModifiers = new float[] { 0.001f, 0.002f, 0.002f, 0.003f };
        int peakAgeInMonths = 264;

        // Exact ratings 70, 80 and 87-90 take fixed values instead of the band formula.
        if (rating == 70) {
            value = 75f;
        } else if (rating == 80) {
            value = 750f;
        } else if (rating == 87) {
            value = 5000f;
        } else if (rating == 88) {
            value = 7500f;
        } else if (rating == 89) {
            value = 10000f;
        } else if (rating == 90) {
            value = 15000f;
        } else {
            // Values are in thousands. Examples: rating 85 → level 26 → (26 - 20) × 500 = 3000;
            // rating 65 → level 6 → 30. Ratings under 59 go negative and end at the 1000 minimum.
            int ratingLevel = rating - 59;

            if (ratingLevel > 34) {
                ratingLevel -= 30;
                value = ratingLevel * 10000;
            } else if (ratingLevel > 30) {
                ratingLevel -= 30;
                value = ratingLevel * 10000;
            } else if (ratingLevel > 28) {
                ratingLevel -= 20;
                value = ratingLevel * 1000;
            } else if (ratingLevel > 20) {
                ratingLevel -= 20;
                value = ratingLevel * 500;
            } else if (ratingLevel > 10) {
                ratingLevel -= 10;
                value = ratingLevel * 50;
            } else {
                value = ratingLevel * 5;
            }
        }

        value *= positionModifiers[positionIndex];

        int monthsOver = ageInMonths - peakAgeInMonths;
        if (monthsOver < 0) {
            monthsOver = 0;
        }

        // After 264 months (22 years) the value loses 0.1% per month for index 0, 0.2% for 1-2 and
        // 0.3% for 3.
        value *= 1f - ageModifiers[positionIndex] * monthsOver;

        // goalkeepers keep their value for longer
        if (positionIndex == 0) {
            monthsOver = ageInMonths - 360;
        } else {
            monthsOver = ageInMonths - 336;
        }

        // Past 360 months for goalkeepers or 336 for others, the value halves for each full 24
        // months beyond the first 24, then loses 2% per leftover month. Examples: 30 months over
        // gives one halving then × 0.88; exactly 48 gives one halving and no leftover.
        if (monthsOver > 0) {
            int remainingMonths = monthsOver % 24;

            // halve the value for every two years past
            for (; monthsOver > 24; monthsOver -= 24) {
                value /= 2f;
            }

            value = (float)(value * (1d - 0.02 * remainingMonths));
        }

        // Example: an attacker rated 85 at 288 months: 3000 × 1.1 = 3300, × (1 - 0.003 × 24) =
        // 3062.4, floored and scaled to 3,062,000.
        value = Mathf.Floor(value * 1f);
        value *= 1000f;

        if (value < 1000f) {
            value = 1000f;
        }

        return value;
    }

    public static float GetNewValue(int playerID, DateTime theDate) {
        int rating = GetRating(playerID, theDate, false, false);
        int potential = PlayerData.GetPotential(playerID);
        int age = GetAge(playerID, theDate);

        // ageFactor = (37³ - age³) / 18 / 1.4e8, so age 25 gives (50653 - 15625) / 18 / 1.4e8 ≈
        // 1.39e-5. The factor is 0 at 37 and negative above it.
        double ageFactor = (Math.Pow(37d, 3d) - Math.Pow((double)age, 3d)) / 18d / 1.4e+08;

        // improving players also get part of their potential valued
        if (GetRatingStatus(playerID) == 1) {
            // Rating 85 gives 28⁸ ≈ 3.78e11, × 1.39e-5 ≈ 5.25e6. Status 1 players add a third of
            // the same term computed on potential.
            return (float)(Math.Pow((double)(rating - 57), 8d) * ageFactor + Math.Pow((double)(potential - 57), 8d) * ageFactor / 2d / 1.5);
        }

        return (float)(Math.Pow((double)(rating - 57), 8d) * ageFactor);
    }

    //
    //  Sign a player straight away with credits
    //

    public static void SignPlayer(int playerID, int clubID, bool discount = false) {
        int cost = GetCreditPlayerValue(GetValueForShop(playerID, Game.instance.CurrentDate));
        string productName = "signplayer";

        if (discount) {
            // Integer halving, e.g. 300 → 150.
            cost /= 2;
            productName = "playerspotlight";
        }

        if (Game.instance.SMCredits >= cost) {
            // this build only allows a few shop players a day
            if (Application.identifier == "com.jallevik.sm2018") {
                // The count is kept per local date in PlayerPrefs. A new date resets it to 1, and
                // the sixth purchase on one date is refused.
                string today = DateTime.Now.ToString("yyyy/MM/dd");
                string lastShopDate = PlayerPrefs.HasKey("ChinaShopPlayerDate") ? PlayerPrefs.GetString("ChinaShopPlayerDate") : string.Empty;

                if (lastShopDate == string.Empty || lastShopDate != today) {
                    PlayerPrefs.SetString("ChinaShopPlayerDate", today);
                    PlayerPrefs.SetInt("ChinaShopPlayerCount", 1);
                } else if (PlayerPrefs.GetInt("ChinaShopPlayerCount") < 5) {
                    PlayerPrefs.SetInt("ChinaShopPlayerCount", PlayerPrefs.GetInt("ChinaShopPlayerCount") + 1);
                } else {
                    ShowNotEnoughCreditsModal();
                    return;
                }
            }

            // The pending purchase sits in static fields because SignPlayerCallback reads them. A
            // second request before the reply overwrites them.
            signPlayerType = productName;
            signPlayerCost = cost;
            signPlayerPlayerID = playerID;
            signPlayerClubID = clubID;

            UI.GetInstance().ShowGenericLoading();

            AjaxRequest request = new AjaxRequest();
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("action", "sync");
            postData.Add("productname", productName);
            postData.Add("credits", cost.ToString());
            postData.Add("playerid", playerID.ToString());
            postData.Add("clubid", clubID.ToString());
            postData.Add("clubdataid", Club.GetClubDataID(Game.instance.ManagedClub[0].ClubID).ToString());
            postData.Add("playerdataid", PlayerData.GetPlayerDataID(playerID).ToString());
            request.Post(postData, SignPlayerCallback);

            Dictionary<string, string> trackingValues = new Dictionary<string, string>() {
                { "Type", signPlayerType },
                { "Amount", cost.ToString() }
            };
            Dictionary<string, object> analyticsValues = new Dictionary<string, object>() {
                { "Type", signPlayerType },
                { "Amount", cost }
            };

            if (productName == "signplayer") {
                trackingValues.Add("PlayerDataID", PlayerData.GetPlayerDataID(playerID).ToString());
                analyticsValues.Add("PlayerDataID", PlayerData.GetPlayerDataID(playerID));
            }

            // Tracking is sent when the request goes out, before the server answers.
            AppsFlyerPluginWrapper.TrackRichEvent("InGamePurchase", trackingValues);
            UnityEngine.Analytics.Analytics.CustomEvent("InGamePurchase", analyticsValues);
        } else {
            ShowNotEnoughCreditsModal();
        }
    }

    public static void SignPlayerCallback(WWW response) {
        UI.GetInstance().HideGenericLoading();

        SimpleJSON.JSONNode result = SimpleJSON.JSON.Parse(response.text);
        bool success = result["success"].AsBool;

        if (Application.identifier == "com.jallevik.sm2018") {
            success = true;
        }

        if (success) {
            int balance = result["balance"].AsInt;
            int signedPlayerID = result["posted"]["playerid"].AsInt;
            int oldClubID = Player.GetClubID(signedPlayerID);

            if (Application.identifier == "com.jallevik.sm2018") {
                balance = Game.instance.smCredits - signPlayerCost;
                signedPlayerID = signPlayerPlayerID;
                oldClubID = signPlayerClubID;
            }

            Game.instance.SaveSMCreditValue(balance);
            UI.GetInstance().UpdateTopBar();

            AppsFlyerPluginWrapper.TrackRichEvent("InGamePurchase", new Dictionary<string, string>() {
                { "Type", signPlayerType },
                { "Amount", signPlayerCost.ToString() },
                { "PlayerDataID", PlayerData.GetPlayerDataID(signedPlayerID).ToString() },
                { "ClubDataID", Club.GetClubDataID(oldClubID).ToString() }
            });
            UnityEngine.Analytics.Analytics.CustomEvent("InGamePurchase", new Dictionary<string, object>() {
                { "Type", signPlayerType },
                { "Amount", signPlayerCost },
                { "PlayerDataID", PlayerData.GetPlayerDataID(signedPlayerID) },
                { "ClubDataID", Club.GetClubDataID(oldClubID) }
            });

            int userClubID = Game.GetCurrentUserClubID();
            Transfers.transferPlayer(signedPlayerID, oldClubID, userClubID, 0, true);

            // the player no longer needs any bids
            TransferBid userBid = Transfers.GetTransferBid(Game.GetCurrentUserClubID(), signedPlayerID);
            if (userBid != null) {
                Transfers.GetInstance().transferBids.Remove(userBid);
            }

            // The index is re-queried on each pass. The loop ends only once rejectTransferBid
            // leaves no unprocessed bid for this player.
            while (Transfers.getUnprocessedBidIndex(signedPlayerID, -1) != -1) {
                int bidIndex = Transfers.getUnprocessedBidIndex(signedPlayerID, -1);
                Transfers.rejectTransferBid(Transfers.GetInstance().transferBids[bidIndex], 17, 0f);
            }

            // remove the messages about this player
            List<Message> messages = Game.instance.ManagedClub[0].messages;
            // Iterating backwards stops RemoveAt from skipping the element after each removal.
            for (int i = messages.Count - 1; i >= 0; i--) {
                if (messages[i].Type == 208 && (int)messages[i].Params[0] == signedPlayerID ||
                    messages[i].Type == 211 && (int)messages[i].Params[0] == signedPlayerID) {
                    messages.RemoveAt(i);
                }
            }

            RemoveFromShortList(signedPlayerID, false);

            Helpers.ShowToast(Translation.GetText("cheat-sign-player-message-title"));
            Messages.Add(22, new object[] { 10, signedPlayerID, userClubID });

            ModalController.Instance().CloseModal();
            UI.GetInstance().ChangeScreen(4);
            // The save comes last so it includes every change above.
            Save.SaveData(Save.currentSlot, true);
        } else {
            ShowNotEnoughCreditsModal();
        }
    }

    private static void ShowNotEnoughCreditsModal() {
        ModalController.Instance().ShowConfirmModal(Translation.GetText("not-enough-credits"), Translation.GetText("not-enough-credits"),
            () => {
                UI.GetInstance().ChangeScreen(8, ShopScreen.ScreenTypes.Credits);
                ModalController.Instance().CloseAllModals();
            }, Translation.GetText("go-to-shop"));
    }

    //
    //  Convert a player value into credits
    //

    public static int GetCreditPlayerValue(float passedValue) {
        // Example: 3,062,000 → 3062 → × 0.075 = 229.65 → rounded up to 300. Values up to 2,666,000
        // scale below 200 and cost the minimum 200.
        double credits = Math.Ceiling((double)(passedValue / 1000f));
        int creditValue = 200;

        credits = credits * 0.75 / 10d;

        if (credits < 200d) {
            creditValue = 200;
        } else {
            creditValue = (int)Math.Ceiling(credits / 100d) * 100;
        }

        return creditValue;
    }

    public static int GetNewCreditPlayerValue(float passedValue) {
        int clubID = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;

        return (int)Math.Round((double)(passedValue * (99f / Club.GetAverageTeamRatingForShopPrices(clubID) / 50000f)));
    }

    //
    //  Get a player's value for the shop, young players are valued closer to their potential
    //

    public static float GetValueForShop(int playerID, DateTime theDate) {
        float rating = GetRating(playerID, theDate, false, false);
        int potential = GetPotential(playerID);
        int potentialAge = GetPotentialAge(playerID);
        int ageInMonths = GetAgeInMonths(playerID, theDate);
        int preferredPosition = PlayerData.GetPreferredPosition(playerID);
        int position = PlayerData.GetPosition(playerID);

        // Players below potential and before potential age are valued nearer potential: the
        // midpoint rounded up under 22, potential itself from 22. Example: rating 78, potential
        // 88, age 19 → 83.
        if (potential > rating && potentialAge * 12 > ageInMonths) {
            if (ageInMonths / 12 < 22) {
                rating = Mathf.Ceil((potential + rating) / 2f);
            } else {
                rating = potential;
            }
        }

        int positionIndex = 0;

        if (preferredPosition != 0) {
            position = preferredPosition;
        }

        // Later tests override earlier ones, so the goalkeeper bit wins, then 126, then 896, then
        // 57344.
        if ((position & 57344) != 0) {
            positionIndex = 3;
        }
        if ((position & 896) != 0) {
            positionIndex = 2;
        }
        if ((position & 126) != 0) {
            positionIndex = 1;
        }
        if ((position & 1) != 0) {
            positionIndex = 0;
        }

        float value = 0f;
        float[] positionModifiers = new float[] { 0.8f, 0.9f, 0.9f, 1.1f };
        float[] ageModifiers = new float[] { 0.001f, 0.002f, 0.002f, 0.003f };
        int peakAgeInMonths = 264;

        if (rating == 70f) {
            value = 75f;
        } else if (rating == 80f) {
            value = 750f;
        } else if (rating == 87f) {
            value = 5000f;
        } else if (rating == 88f) {
            value = 7500f;
        } else if (rating == 89f) {
            value = 10000f;
        } else if (rating == 90f) {
            value = 15000f;
        } else {
            float ratingLevel = rating - 59f;

            if (ratingLevel > 34f) {
                ratingLevel -= 30f;
                value = ratingLevel * 10000f;
            } else if (ratingLevel > 30f) {
                ratingLevel -= 30f;
                value = ratingLevel * 10000f;
            } else if (ratingLevel > 28f) {
                ratingLevel -= 20f;
                value = ratingLevel * 1000f;
            } else if (ratingLevel > 20f) {
                ratingLevel -= 20f;
                value = ratingLevel * 500f;
            } else if (ratingLevel > 10f) {
                ratingLevel -= 10f;
                value = ratingLevel * 50f;
            } else {
                value = ratingLevel * 5f;
            }
        }

        value *= positionModifiers[positionIndex];

        int monthsOver = ageInMonths - peakAgeInMonths;
        if (monthsOver < 0) {
            monthsOver = 0;
        }

        value *= 1f - ageModifiers[positionIndex] * monthsOver;

        // goalkeepers keep their value for longer
        if (positionIndex == 0) {
            monthsOver = ageInMonths - 360;
        } else {
            monthsOver = ageInMonths - 336;
        }

        // This old-age cut is gentler than in GetValue (÷1.5 per 24 months, 1% per leftover month)
        // and is skipped above rating 92.
        if (rating <= 92f && monthsOver > 0) {
            int remainingMonths = monthsOver % 24;

            for (; monthsOver > 24; monthsOver -= 24) {
                value /= 1.5f;
            }

            value = (float)(value * (1d - 0.01 * remainingMonths));
        }

        value = Mathf.Floor(value * 1f);
        value *= 1000f;

        if (value < 1000f) {
            value = 1000f;
        }

        return value;
    }

    //
    //  Check if player is injured
    //

    public static bool IsInjured(int playerID, DateTime theDate) {
        bool isInjured = false;

        if (theDate == DateTime.MinValue) {
            theDate = Game.instance.CurrentDate;
        }

        if (Game.instance.g_injuredPlayers.InjuryStart.ContainsKey(playerID)) {
            int numInjuries = Game.instance.g_injuredPlayers.InjuryStart[playerID].Count();

            // if todays date
            if (theDate == Game.instance.CurrentDate) {
                for (int i = 0; i < numInjuries; i++) {
                    DateTime startDate = Game.instance.g_injuredPlayers.InjuryStart[playerID][i];
                    DateTime endDate = Game.instance.g_injuredPlayers.InjuryEnd[playerID][i];

                    if (startDate <= theDate &&
                        endDate > theDate) {
                        int userClub = Game.GetCurrentUserClubID();
                        int playerClub = Player.GetClubID(playerID, Game.instance.CurrentDate);

                        // if managed club, and injury is past the current date
						if (userClub == playerClub)
						{
							// player is injured
						    if (endDate > theDate) {
						        isInjured = true;
						        break;
						    }
						}
						else
						{
							isInjured = true;
                            break;
						}
                    }
                }
            }
            // otherwise just check if they have an injury on this date
            else
            {
                for (int i = 0; i < numInjuries; i++) 
                {
                    if (
                        Game.instance.g_injuredPlayers.InjuryStart[playerID][i] < theDate &&
                        Game.instance.g_injuredPlayers.InjuryEnd[playerID][i] > theDate
                    ) {
                        isInjured = true;
                        break;
                    }
                }
            }
        }

        return isInjured;
    }

    public static string getInjuryName(int playerID) {
        InjuredPlayers injPlayer = Game.instance.g_injuredPlayers;
        DateTime currDate = Game.instance.CurrentDate;

        string injuryName = "UNKNOWN";

        // InjuryStart must contain playerID. InjuryStart, InjuryEnd and InjuryType are parallel
        // lists, and the last active injury wins.
        for (int i = 0, size = Game.instance.g_injuredPlayers.InjuryStart[playerID].Count(); i < size; i++) {

            DateTime startDate = Game.instance.g_injuredPlayers.InjuryStart[playerID][i];
            DateTime endDate = Game.instance.g_injuredPlayers.InjuryEnd[playerID][i];
            int injuryType = Game.instance.g_injuredPlayers.InjuryType[playerID][i];


            if (startDate <= currDate &&
                endDate > currDate) {
                injuryName = Translation.GetText(InjuriesData.g_newInjuries[injuryType][0]);
            }
        }

        return injuryName;
    }

    public static DateTime getInjuryReturnDate(int playerID)
    {
        InjuredPlayers injPlayer = Game.instance.g_injuredPlayers;

        DateTime injuryReturn = DateTime.MinValue;

        DateTime currDate = Game.instance.CurrentDate;

        // The first active injury's end date is returned, or MinValue when none is active.
        for (int i = 0, size = Game.instance.g_injuredPlayers.InjuryStart[playerID].Count(); i < size; i++)
        {
            DateTime startDate = Game.instance.g_injuredPlayers.InjuryStart[playerID][i];
            DateTime endDate = Game.instance.g_injuredPlayers.InjuryEnd[playerID][i];

            if (startDate <= currDate &&
                endDate > currDate)
            {
                int userClub = Game.GetCurrentUserClubID();
                int playerClub = Player.GetClubID(playerID, Game.instance.CurrentDate);

                if (userClub == playerClub)
                {
                    injuryReturn = endDate;
                    break;
                }
                else
                {
                    injuryReturn = endDate;
                    break;
                }
            }
        }

        return injuryReturn;
    }

    public static bool IsSuspended(int playerID, int assocID, int competitionType, int competitionID) 
    {
        bool isSuspended = false;
        bool isContinentalCup = false;

        if (competitionType == 4) {
            isContinentalCup = true;
        }

        // Continental bans are keyed by competitionID and others by association. Associations 2
        // and 3 and unknown associations never suspend, and a player with no club is never
        // suspended.
        if (isContinentalCup) {
            if (
                Game.instance.g_continentalCompetitions[competitionID] != null &&
                Game.instance.g_continentalCompetitions[competitionID].matchban.ContainsKey(playerID) &&
                Game.instance.g_continentalCompetitions[competitionID].matchban[playerID] > 0 &&
                Player.GetClubID(playerID, Game.instance.CurrentDate) != 0
            ) {
                isSuspended = true;
            } else {
                isSuspended = false;
            }
        }
        // If Friendly
        else if (competitionType == 5)
        {
            isSuspended = false;
        }
        else if (assocID == 2 || assocID == 3) { // In europe, CC or WC have no individual association, it's all one
            isSuspended = false;
        } else if (!Game.instance.g_association.ContainsKey(assocID)) {
            isSuspended = false;
        } else {
			Dictionary<int, int> assocMatchBans = Game.instance.g_association[assocID].MatchBan;

            if (
            assocMatchBans.ContainsKey(playerID) &&
            assocMatchBans[playerID] > 0 &&
            Player.GetClubID(playerID, Game.instance.CurrentDate) != 0
            ) {
                isSuspended = true;
            } else {
                isSuspended = false;
            }
        }

        return isSuspended;
    }

    public static int getSuspendedNumGames(int playerID, int assocID, int competitionType, int competitionID) {
        bool isContinentalCup = false;

        // -1 means not suspended.
        int status = -1;

        if (competitionType == 4) {
            isContinentalCup = true;
        }

        if (isContinentalCup) {
            if (
                Game.instance.g_continentalCompetitions[competitionID] != null &&
                Game.instance.g_continentalCompetitions[competitionID].matchban.ContainsKey(playerID) &&
                Game.instance.g_continentalCompetitions[competitionID].matchban[playerID] > 0 &&
                Player.GetClubID(playerID, Game.instance.CurrentDate) != 0
            ) {
                status = Game.instance.g_continentalCompetitions[competitionID].matchban[playerID];
            }
        } else if (assocID != 2 && assocID != 3 && Game.instance.g_association.ContainsKey(assocID)) { // In europe, CC or WC have no individual association, it's all one
            Dictionary<int, int> assocMatchBans = Game.instance.g_association[assocID].MatchBan;

            if (
                assocMatchBans.ContainsKey(playerID) &&
                assocMatchBans[playerID] > 0 &&
                Player.GetClubID(playerID, Game.instance.CurrentDate) != 0
            ) {
                status = assocMatchBans[playerID];
            }
        }

        return status;
    }

    //
    //  Initiate Player Profiles
    //
    public static void InitPlayerProfiles()
    {
        Game.instance.g_player_respawnprofile.Init();
    }

    //==========================
    //
    //  Initialise Player Rating Paths
    //  For all unmanaged players
    //

    public static void InitPlayerRatingPaths()
    {
        int currMax = Game.instance.g_PlayerData_NextPlayerID;
        // skip player as player id 0 player is expected to be empty
        for (int id = 1; id < currMax; id++)
        {
            if (PlayerData.PlayerExists(id))
            {
                PickBestRatingPath(id);
            }
        }
    }

    public static void RemoveInvalidPlayersFromLineup(int playerID, bool createMsg = true) {
        ManagedClub managedClub = Game.instance.ManagedClub[Game.instance.g_currUser];

        int index = Array.IndexOf<int>(managedClub.Lineup, playerID);

        if (index != -1) {

            managedClub.Lineup[index] = 0;

            if (createMsg)
            {
                Messages.Add(236, new object[] { playerID });
            }

            // get the status of the player we are trying to find a replacement for
            bool defender = (Player.GetPosition(playerID) & 1) != 0;

            // get all players
            List<int> players = Club.GetPlayers(managedClub.ClubID);
            int numPlayers = players.Count;
            bool bestReplacementFound = false;

            // The loop does not stop at the first match, so the last eligible squad player ends up
            // in the slot. If none is found the whole team is re-picked.
            for (int i = 0; i < numPlayers; i++) {
                int tPlayerId = players[i];

                // do they play in the same part of the pitch?
                bool defender2 = (Player.GetPosition(tPlayerId) & 1) != 0;

                // they want to check if the current player id we are checking in the lineup isn't the same as the actual player being replaced
                if (defender == defender2 && tPlayerId != playerID && !managedClub.Lineup.Contains(tPlayerId)) {
                    managedClub.Lineup[index] = tPlayerId;
                    bestReplacementFound = true;
                }
            }

            if (!bestReplacementFound) {
                // pick a whole new team
                Game.instance.g_tm[0].clubid = managedClub.ClubID;
                Game.instance.g_tm[0].aim = 1; // home match - redundant
                Team.PickTeam(Game.instance.g_tm[0], managedClub.FormationID, Game.instance.CurrentDate, 0);
                Team.PickTactics(Game.instance.g_tm[0], 0, false, Game.instance.CurrentDate);
            }
        }
    }

    //
    //  Retire a Player
    //

    public static bool Retire(int playerID, int associationID) {
        if (associationID == -1) {
            associationID = Player.GetAssociationID(playerID, DateTime.MinValue);
        }

        bool lineupContainedRetiredPlayer = false;

        // Returns true only when the player was at the managed club.
        if (PlayerData.PlayerExists(playerID)) {
            int playerClubID = Player.GetClubID(playerID, DateTime.MinValue);

            if (playerClubID != 0) {
                if (playerClubID ==
                    Game.instance.ManagedClub[Game.instance.g_currUser].ClubID) {

                    // With IsChinaBuild set the method returns before any change, so the player
                    // stays unretired.
                    if (Game.instance.IsChinaBuild)
                    {
                        return false;
                    }

                    Messages.Add(215, new object[] { playerID, playerClubID, "new stats function coming soon", "new stats function coming soon" });

                    lineupContainedRetiredPlayer = true;

                    List<int> squad = Club.GetPlayers(playerClubID);
                    int numPlayers = squad.Count;
                    int numGoalies = squad.ToArray().Where(PlayerData.IsGoalKeeper).ToArray().Length;

                    // if it's a goalkeeper we need to have one in the new squad add 1 goalkeeper
                    if (PlayerData.IsGoalKeeper(playerID) && numGoalies <= 1) {
                        Transfers.giveRespawnToManagedClub(playerClubID, 1);
                    }
                    // add 1 totally random player
                    else if (numPlayers < 22) {
                        Transfers.giveRespawnToManagedClub(playerClubID, Helpers.GetPlayerBasicPositionMask(Player.GetPosition(playerID, true)));
                    }

					#region story 770189: Universal: After simulating to end of season, player numbers and AI ratings get messed up (fix 2 of 2 - swap retiring players)
					// swap out players on the lineup
					Player.SwapDepartingPlayerFromLineup(playerID, true);
					#endregion

                    if (UI.GetInstance().tacticsScreen) {
                        UI.GetInstance().tacticsScreen.redraw = true;
                    }
                }

				
                // remove from the transfer list
                Transfers.removePlayerFromClubTransferList(playerClubID, playerID);
            }

            //remove from squad
            Game.instance.g_playerclub[playerID] = 0;

            // retire the player
            Game.instance.g_PlayerData[playerID].Status = 1;

			Helpers.NotFullyPorted();

            if (Player.IsOnShortList(playerID)) {
                Player.RemoveFromShortList(playerID, true);
            }
        }
    	
        return lineupContainedRetiredPlayer;
    }

	#region story 770189: Universal: After simulating to end of season, player numbers and AI ratings get messed up (fix 2 of 2 - swap retiring players)
	///<summary>
	/// Auto-pick a player to replace the departing one in the player's lineup if the user doesnt have that option to (saved lineup or game state)
	///</summary>
	public static void SwapDepartingPlayerFromLineup (int playerID, bool createMsg = true)
	{
		ManagedClub managedClub = Game.instance.ManagedClub[Game.instance.g_currUser];

        int index = Array.IndexOf<int>(managedClub.Lineup, playerID);

		if (index != -1) 
		{
            // With no replacement found, ReplaceDuplicate fills the slot.
            int replacementPlayerID = Team.PickBestReplacementPlayer (playerID);

            if (replacementPlayerID > 0)
            {
                if (createMsg)
                {
                    Messages.Add(236, new object[] { playerID });
                }

                // swap them out
                managedClub.Lineup[index] = replacementPlayerID;

                // mark this player as in 1st team if they aren't
                Player.SetFirstTeam(replacementPlayerID, false);

                // swap in the substitutes
                Team.replaceSubstitutePlayer(replacementPlayerID);
            }
            else
            {
                managedClub.Lineup[index] = Team.ReplaceDuplicate(playerID);
            }
		}
	}
	#endregion
        
    /// <summary>
    /// This function will respawn the players based on precalculated respawn profiles.
    /// </summary>
    /// <param name="playersToRespawn">Associated respawn id used to calculate the required playerdata for respawn.</param>

    public static void Respawn(List<int> playersToRespawn) {
        // A fixed seed derived from the game seed makes a respawn run repeatable. The caller's
        // seed is restored at the end.
        int originalSeed = Game.instance.Random.GetSeed();
        Game.instance.Random.SetSeed(Game.instance.Seed * 1234 % 32768);

        // dateTime use to respawn
        DateTime theDate = Game.instance.CurrentDate;

        // the extra details of countries that can respawn for certain association
        // as some countries might not be appropriate base on laws
        PlayerRespawnProfile playerRespawnProfile = Game.instance.g_player_respawnprofile;

        // store the profile type in index
        // 0: self (home continent)
        // 1: friend (same continent as home continent)
        // 2: random (random continent)
        int[] profileTypeInOrder = new int[] { 0, 1, 2 };

        // determine whether need to respawn yet
        bool require_respawn = true;

        // call required to determine the min respawn for all types in each category
        playerRespawnProfile.FillSummaryForRequiredRespawns();
        // respawnSummary[ratingBrand, category] counts the respawns still needed per rating band
        // and category.
        int[,] respawnSummary = playerRespawnProfile.diffsummary;

        // indicate approximate target ages for respawning a new player
        int[] requiredNextAgeLevel = new int[] { 30, 26 };
        int ageTargetIndex = 0; 

        // keep track which association is skipped from respawn check
        int loopCounter = 0;

        int orderedAssociationsCount = playerRespawnProfile.orderedAssociationIds.Count;

        while (require_respawn)
        {
            // make sure we don't have to many players in respawn pool
			for (int i = 0; i<playersToRespawn.Count; i++) 
            {
				int playerId = playersToRespawn[i];
				int potential = PlayerData.GetPotential(playerId);
				int ratingBrand = PlayerRespawnProfile.GetRespawnProfileRatingBrand(potential);
				int positionMask = Player.GetPosition(playerId, true);
				int positionBasicMask = Helpers.GetPlayerBasicPosition (positionMask);

                // indicate the country to choose from and the age the player should respawn as
                int countryDataId = 0;
                int preferedProfileType = 0;
                int age = 0;

                // try to follow play respawn diversity choices criteria for selection
                int targetCandidatePriorityProfileType = -1;
                // If home or neighbour respawns are still owed, only that profile type is
                // searched, because the loop breaks at the first other type. Otherwise types 0, 1
                // and 2 are tried in order.
                if (respawnSummary[ratingBrand, 0] > 0)
                {
                    targetCandidatePriorityProfileType = 0;
                }
                else if (respawnSummary[ratingBrand, 1] > 0)
                {
                    targetCandidatePriorityProfileType = 1;
                }

                for (int j = 0; j < 3; j++)
                {
                    int profileType = profileTypeInOrder[j];

                    // to follow the player respawn diversity profile choices
                    // we need to restrict selection to a specific profile and
                    // wait for a respawn to take the other required spot
                    if (targetCandidatePriorityProfileType > -1 && profileType!= targetCandidatePriorityProfileType)
                    {
                        break;
                    }

                    // get the current loaded number counts of incomming respawn nationality
                    PlayerNationalityProfile pCountriesOrig = playerRespawnProfile.origprofile[positionBasicMask, profileType, ratingBrand];
                    PlayerNationalityProfile pCountriesCurr = playerRespawnProfile.currprofile[positionBasicMask, profileType, ratingBrand];

                    int nationalitiesListCount = pCountriesOrig.nationalityList.Count;
                    for (int k = 0; k < nationalitiesListCount; k++)
                    {
                        // get a potential respawn country data id and see if it has reached its quota yet
                        int tCountryDataId = pCountriesOrig.nationalityList[k];
                        // A country already used is taken while under its quota. A country not yet
                        // used for this group is taken at once with a count of 1 and appended to
                        // the current list.
                        if (pCountriesCurr.nationalityCount.ContainsKey(tCountryDataId))
                        {

                            // if country has not reached its quota then use it
                            if ((pCountriesCurr.nationalityCount[tCountryDataId] / pCountriesOrig.nationalityCount[tCountryDataId]) < 0.9)
                            {
                                countryDataId = tCountryDataId;
                                preferedProfileType = profileType;
                                pCountriesCurr.nationalityCount[tCountryDataId]++;

                                // we need to break out of the countries-traversal-loop because we found our source country id
                                break;
                            }
                        }
                        else
                        {
                            // maybe a country not had to respawn for this group as of yet, this will fix that problem, but will not outweight the older countries beeing used right away
                            countryDataId = tCountryDataId;
                            preferedProfileType = profileType;
                            pCountriesCurr.nationalityCount[tCountryDataId] = 1;

                            // need to add this new country to the nationality listing
                            // note: will create a new country sort order, not funded in the original data set
                            pCountriesCurr.nationalityList.Add(tCountryDataId);
                            break;
                        }
                    }

                    // we found our respawn candidate in the current respawn profile
                    if (countryDataId > 0)
                    {
                        break;
                    }
                }

                // we need to update the counter of our new cached respawn
                // profiles, for the profile that we finally choose with a
                // fallback natioanlity because we could not find any valid
                // nationalities in the given time span
                if (countryDataId == 0)
                {
                    // if we could not find a suitable nationality in our selected
                    // origin countries, then just pick one from a complete random
                    // draw based on apperances / number of spawn in original data
                    // records
                    countryDataId = Helpers.WeightedRand(playerRespawnProfile.nationalitychance[positionBasicMask, ratingBrand].Get());

                    preferedProfileType = targetCandidatePriorityProfileType > -1 ? targetCandidatePriorityProfileType : 2;
                }

                // determine a suitable age for the respawned player
                switch (preferedProfileType)
                {
                    // Age weights by profile type: type 0 draws 16-18 (mostly 17), type 1 draws 19
                    // or 20, and others 16-21.
                    case 0:
                        age = Helpers.WeightedRand(new int[,] { { 16, 10 }, { 17, 40 }, { 18, 20 } });
                        break;
                    case 1:
                        age = Helpers.WeightedRand(new int[,] { { 19, 75 }, { 20, 25 } });
                        break;
                    default:
                        age = Helpers.WeightedRand(new int[,] { { 16, 10 }, { 17, 40 }, { 18, 20 }, { 19, 5 }, { 20, 5 }, { 21, 5 } });
                        break;
                }

                // we can now respawn the player at the new destination
                int playerIdOut = Generator.RespawnPlayer(playerId, theDate, age, countryDataId, -1);

                // need to re-cache the summary to not draw an additional spawn when we don't need it
                preferedProfileType = PlayerRespawnProfile.GetRespawnProfileAgeCategory(age);
                // The summary is decremented by the category GetRespawnProfileAgeCategory gives
                // for the drawn age, not by the profile type used to pick the country.
                respawnSummary[ratingBrand, preferedProfileType]--;
            }



            require_respawn = playerRespawnProfile.CheckSummaryForRequiredRespawns();

            // save state of respawn summary, to see if we are making progress (avoiding skilling to less player)
            int[,] respawnSummaryOldResult = new int[respawnSummary.GetLength(0), respawnSummary.GetLength(1)];
            // Array.Copy on same-shaped 2D arrays copies every element in row-major order. The
            // copy budgets the next batch so the live summary changes only through actual
            // respawns.
            Array.Copy(respawnSummary, respawnSummaryOldResult, respawnSummary.Length);

            // Each pass scans the association after lastassocrespawn, round robin. Players must be
            // at least 30 during the first full round and at least 26 during the second. After
            // that the loop gives up, logging an error if respawns are still owed.
            if (require_respawn && ageTargetIndex < requiredNextAgeLevel.Length)
            {
                // we need to find new ids for respawn
                int nextLoopCounter = (playerRespawnProfile.lastassocrespawn + 1) % orderedAssociationsCount;

                // get next association as candidate to scan for respawn
                int associationId = playerRespawnProfile.orderedAssociationIds[nextLoopCounter];
                List<int> playerIds = Association.GetPlayerList(associationId);

                // save current loop counter for the next iteration
                playersToRespawn = new List<int>();
                playerRespawnProfile.lastassocrespawn = nextLoopCounter;

                for (int i = 0; i < playerIds.Count; i++)
                {
                    int playerId = playerIds[i];
                    int ratingBrand = -1;
                    int potential = -1;

                    // check if we should do respawn based on target age
                    if (PlayerData.PlayerExists(playerId) && 
                        !PlayerData.HasRespawnedAnotherPlayer(playerId) &&
                        (GetApproxAge(playerId) >= requiredNextAgeLevel[ageTargetIndex])
                    )
                    {
                        potential = PlayerData.GetPotential(playerId);
                        ratingBrand = PlayerRespawnProfile.GetRespawnProfileRatingBrand(potential);

                        // Candidates are only queued against home or neighbour places still owed,
                        // each using up one place.
                        if (respawnSummaryOldResult[ratingBrand, 0] > 0)
                        {
                            // home respawn
                            playersToRespawn.Add(playerId);
                            respawnSummaryOldResult[ratingBrand, 0]--;
                        }
                        else if (respawnSummaryOldResult[ratingBrand, 1] > 0)
                        {
                            // neighbour respawn
                            playersToRespawn.Add(playerId);
                            respawnSummaryOldResult[ratingBrand, 1]--;
                        }
                    }
                }

                // determine if we need to change age lookup
                if ((loopCounter = ++loopCounter) >= orderedAssociationsCount)
                {
                    loopCounter = 0;
                    ageTargetIndex++;
                }
            }
            else {
                // failed to finish respawning all the players, because no more suitable players where found
                if (require_respawn)
                {
                    Debug.LogError("Player::Respawn() - Had to stop looking for respawns when more were needed");
                }

                // force exit loop, we did not find more suitable players to respawn
                require_respawn = false;
            }
        }
        
        // reset rollback: we lost one association for whatever reason, make=sure to also restore loop backup
        if (playerRespawnProfile.lastassocrespawn > -1)
        {
            // Stepping back one means the next call's (lastassocrespawn + 1) rescans the
            // association scanned last.
            playerRespawnProfile.lastassocrespawn--;
        }
        
        Game.instance.Random.SetSeed(originalSeed);
    }

    public static void CreateVotesConfig()
    {
        Helpers.NotImplemented();
    }

	public static int IsInTop18ForClub(int playerID, int clubID) {
        List<int> players = Club.GetPlayers(clubID);

		CustomSort.SortByRatingDesc(1, 2);

        Helpers.NotImplemented();

        return 1;
	}
        
    /*
    *  As we run through our player associations
    *  we need to check if players should be retired
    *  This means taking them off the screen, but still
    *  having the ability to respawn them. 
    */
    public static void RetireAssoc(int associationID, List<int> playersToRespawn) {
        // store original seed of players
        int originalSeed = Game.instance.Random.GetSeed();
        Game.instance.Random.SetSeed((Game.instance.Seed * 1234) % 32768);

        // retire & move around key players  
        List<int> playerIds = Association.GetPlayerList(associationID);
        Dictionary<int, ClubPlayer> clubPlayers = Game.instance.g_ClubPlayer;

        int numAssociationPlayers = playerIds.Count;

        for (int i = 0; i < numAssociationPlayers; i++) {
            int playerId = playerIds[i];

            if (
                PlayerData.PlayerExists(playerId) &&
                !PlayerData.GetRetired(playerId)
            ) {
                int approxAge = GetApproxAge(playerId);
                int retireAge = GetRetirementAge(playerId);
                bool onLoan = PlayerData.GetOnLoan(playerId);

                // On-loan players are never retired here, even past retirement age.
                if (approxAge >= retireAge && !onLoan) {
                    int playerClub = Player.GetClubID(playerId, Game.instance.CurrentDate);

                    // REMOVE FROM CLUB
                    if (playerClub != 0) {
                        ClubPlayer.RemovePlayer(playerClub, playerId);
                    }

                    Player.Retire(playerId, associationID);

                    // Only players that have not yet respawned another player are queued.
                    if (!PlayerData.HasRespawnedAnotherPlayer(playerId)) {
                        playersToRespawn.Add(playerId);
                    }
                }
            }
        }

        // restore backup of seed
        Game.instance.Random.SetSeed(originalSeed);
    }

    /// <summary>
    /// Searches for all players and sets their status as inactive if they have actualy changed (clubplayer only has the current players so a retired player never gets the inactive flag).
    /// </summary>
    public static void RefreshAllPlayerDataStatus()
    {
        // The loop also visits g_PlayerData_NextPlayerID itself.
        for (int playerId = 0; playerId <= Game.instance.g_PlayerData_NextPlayerID; playerId++)
        {
            // we only want to update values that have not been retired yet
            if (Game.instance.g_PlayerData.ContainsKey(playerId) &&
                Game.instance.g_PlayerData[playerId].Status == 2 && // StatusActive
                Player.GetClubID(playerId, DateTime.MinValue) != 0
            ) {
                Game.instance.g_PlayerData[playerId].Status = 0; // idle (unhired mode)
            }
        }
    }

    //=========================
    //
    //  Choose a player's rating path
    //

    public static void PickBestRatingPath(int playerID)
    {
        int age = GetApproxAge(playerID, DateTime.MinValue);

        int currentRating = PlayerData.GetRating(playerID);
        int potentialRating = PlayerData.GetPotential(playerID);
        bool inDecline = PlayerData.GetIndecline(playerID);

        int pathID = 0;

        // ratingOffset is 0 or negative for potentials up to 99. newRating adds the gap to the
        // current rating, e.g. 80 with potential 90 gives 89.
        int ratingOffset = potentialRating - 99;
        int ageOffset = 0;

        if (!inDecline)
        {

            int newRating = currentRating + Math.Abs(ratingOffset);

            // Over 30, the lookup starts at index 31.
            if (age > 30)
            {
                ageOffset = 31 - age;
            }

            // Example: age 20, newRating 89: index 20 holds 88, so the offset steps up to 1, where
            // index 21 holds 90.
            if (newRating < ratingPathOptions[(age + ageOffset)])
            {
                while (age + ageOffset > 0 && newRating < ratingPathOptions[(age + ageOffset)])
                {
                    ageOffset--;
                }
            }
            else if (newRating > ratingPathOptions[(age + ageOffset)])
            {
                while (newRating > ratingPathOptions[(age + ageOffset)])
                {
                    ageOffset++;
                }
            }
        }
        else
        {
            // In decline, the index is moved to 31, or left at the age if the age is over 31.
            ageOffset = 31 - age;

            if (ageOffset < 0)
            {
                ageOffset = 0;
            }
        }

        playerRatingPath[playerID].pathID = pathID;
        playerRatingPath[playerID].ageOffset = ageOffset;
        playerRatingPath[playerID].ratingOffset = ratingOffset;

        Helpers.NotFullyPorted();
    }

    //==========================
    //
    //  Check if player has recent or imminent rating change
    //

    public static bool HasRecentOrImminentRatingChange(int playerID)
    {
        DateTime currentDate = Game.instance.CurrentDate;
        PlayerRatingHistory lastPlayerRatingChange = Player.GetLastRatingChange(playerID, currentDate);

        // 2592000 seconds is 30 days; the imminent check compares today with 30 days ahead.
        int oneMonthOfSeconds = 2592000;

        if (lastPlayerRatingChange != null)
        {
            if (currentDate - lastPlayerRatingChange.date < TimeSpan.FromSeconds(oneMonthOfSeconds))
            {
                return true;
            }
        }

        // guess we don't have a recent change
        // check if we have an imminent rating change?
        int lastMonthRating = Player.GetRating(playerID);
        int nextMonthRating = Player.GetRating(playerID, currentDate.AddSeconds(oneMonthOfSeconds));

        // if the rating between last month and next month are different
        // then we have a rating change in last month
        if (lastMonthRating != nextMonthRating)
        {
            return true;
        }

        return false;
    }

    public static bool HasRecentManagedRatingChange(int playerID)
    {
        DateTime currDate = Game.instance.CurrentDate;
        // 13132800 seconds is 152 days.
        DateTime sixWeeksAgo = currDate.AddSeconds(-13132800);

        ManagedRatingList thisPlayerRatingList = Game.instance.g_PlayerData_ManagedRating[playerID];
        int totalRatingChange = 0;

        if (thisPlayerRatingList != null)
        {
            int numRatingsForThisPlayer = thisPlayerRatingList.Count();

            // Walks newest to oldest and stops at the first older entry, so the list must be
            // oldest-first. Changes are summed, so a +1 and a -1 in the window cancel.
            for (int i = numRatingsForThisPlayer - 1; i >= 0; i--)
            {
                if (thisPlayerRatingList[i].timestamp >= sixWeeksAgo)
                {
                    totalRatingChange += thisPlayerRatingList[i].rating;
                }
                else
                {
                    break;
                }
            }
        }

        if (Math.Abs(totalRatingChange) > 0)
        {
            return true;
        }

        return false;
    }

    //==========================
    //
    //  Get the last change to a player's overall rating
    //

    public static PlayerRatingHistory GetLastRatingChange(int playerID, DateTime theDate) {
        if (theDate == DateTime.MinValue) {
            theDate = Game.instance.CurrentDate;
        }

        List<PlayerRatingHistory> playerRatingHistory = Helpers.getPlayerRatingHistory(playerID, theDate);

        if (playerRatingHistory != null &&
            playerRatingHistory.Count > 0) {

            // this array  was created from oldest date to newest, so last in the array is the latest registered 
            // attribute change to this player
            return playerRatingHistory[playerRatingHistory.Count - 1];
        }

        return null;

    }
    //============================
    //
    //   Generate a player's rating for each year of their career
    //   this gives us a detailed rating within each year
    //

    public static void FillPlayerRatingCache(int playerID) {
        // get sure we don't want this to overwrite our game seed
        int originalSeed = Game.instance.Random.GetSeed();
        int realSeed = Game.instance.Seed + playerID;
        // Seeding with Seed + playerID makes the curve identical every time it is rebuilt for the
        // same player.
        Game.instance.Random.SetSeed(realSeed);

        DateTime respawnDate;
        float ratingChangeMonth;

        // if we are playing catchup to their actual rating
        // then subtract our new StartDate
        if (PlayerData.GetPlayerRespawnDate(playerID) !=
            DateTime.MinValue) {
            respawnDate = PlayerData.GetPlayerRespawnDate(playerID);
            int a = respawnDate.Year;
            ratingChangeMonth = (Mathf.Ceil(Mathf.Ceil(a) - a)) * 12;
        } else {
            respawnDate = Game.instance.StartDate;
            ratingChangeMonth = respawnDate.Month;
        }

        // start at their current age
        int currAge = Player.GetAge(playerID, respawnDate);
        int overallRating = PlayerData.GetRating(playerID);
        int currYearRating = overallRating;

        // these are for month by month continuity checks for sudden rating changes
        float monthAdjustment = 0f;
        float fractionalAdjustment = 0f;
        float monthAdjustmentCumu = 0f;

        int previousMonthRating = 0;
        int playerPotential = Player.GetPotential(playerID);
        int playerPotentialAge;
        bool inDecline = PlayerData.GetIndecline(playerID);

        int ageUpTo = currAge;
        int i = 0;

        bool playerLongevity = Player.GetLongevity(playerID) == "good";
        playerPotentialAge = Player.GetPotentialAge(playerID);

        if (playerID != 0) {
            // From age 40 the current rating is kept for every year.
            if (currAge >= 40) {
                Game.instance.playerRatingCache[i++][playerID] = currYearRating;
            } else {
                // we need to figure out avg rating increase up to point of
                // their potential into decline
                // values in decline are beeing calculated via a different function
                if (!inDecline) {

                    // A player already at or past potential age uses the current age as potential
                    // age, one year later if still below potential, so there is at least one year
                    // to grow in. The age is capped at 40.
                    if (currAge >= playerPotentialAge) {
                        playerPotentialAge = currAge;

                        if (overallRating < playerPotential) {
                            playerPotentialAge += 1;
                        }
                    }

                    if (playerPotentialAge > 40) {
                        playerPotentialAge = 40;
                    }

                    // ratio is the fraction of the first year left after the change month, e.g.
                    // month 3 gives 0.75.
                    float ratio = ((12f - (float)ratingChangeMonth) / 12f);
                    int min = currAge < PlayerAverageRatingIncrease.minAge ? PlayerAverageRatingIncrease.minAge : currAge;
                    // The gap to potential is shared across the years up to potential age in
                    // proportion to each age's average increase. Example: an age holding 2 of 8
                    // average points, with a 12-point gap, gets a 3-point step.
                    float avgTotalRatingIncrease = PlayerAverageRatingIncrease.cumTotal[playerPotentialAge] - PlayerAverageRatingIncrease.cumTotal[min];
                    float diffPotential = playerPotential - overallRating;

                    if (ratio != 0) {
                        avgTotalRatingIncrease += ratio * PlayerAverageRatingIncrease.averageRatingIncrease[ageUpTo];

                        monthAdjustment = ratio * (PlayerAverageRatingIncrease.averageRatingIncrease[ageUpTo] / avgTotalRatingIncrease * diffPotential);
                        monthAdjustmentCumu += monthAdjustment;

						// making sure ratings don't increase by a crazy size,
						// it's partially based on probability (if we are lucky, jump to the next number but not for example 3-4)
						if (monthAdjustment < 1) {
							fractionalAdjustment = Game.instance.Random.GetRand () % 2;
						} else {
							fractionalAdjustment = (monthAdjustment - 1) + (Game.instance.Random.GetRand () % 3);
						}

                        overallRating += (int)Mathf.Round(fractionalAdjustment);

                        // The growth phase never goes above potential.
                        if (overallRating > playerPotential) {
                            overallRating = playerPotential;
                        }

                        // make sure rating doesn't dip below the previous month
                        previousMonthRating = (int)(currYearRating + Mathf.FloorToInt(monthAdjustmentCumu));
                    }

                    // Only 25 yearly slots exist; later years are computed but not stored.
                    if (i < 25) {
                        Game.instance.playerRatingCache[i++][playerID] = overallRating;
                    }

                    ageUpTo = currAge + 1;
                    while (ageUpTo <= playerPotentialAge) {
                        monthAdjustment = PlayerAverageRatingIncrease.averageRatingIncrease[ageUpTo] / avgTotalRatingIncrease * diffPotential;
                        monthAdjustmentCumu += monthAdjustment;

						// making sure ratings don't increase by a crazy size,
						// it's partially based on probability (if we are lucky, jump to the next number but not for example 3-4)
						if (monthAdjustment < 1) {
							fractionalAdjustment = Game.instance.Random.GetRand () % 2;
						} else {
							fractionalAdjustment = (monthAdjustment - 1) + (Game.instance.Random.GetRand () % 3);
						}

						overallRating += (int)Mathf.Round(fractionalAdjustment);

                        if (overallRating > playerPotential) {
                            overallRating = playerPotential;
                        } else if (overallRating < previousMonthRating && previousMonthRating != 0) {
                            overallRating = previousMonthRating;
                        }

                        if (i < 25) {
                            Game.instance.playerRatingCache[i++][playerID] = overallRating;
                        }

                        previousMonthRating = (int)(currYearRating + Mathf.FloorToInt(monthAdjustmentCumu));

                        ageUpTo++;
                    }

                    // If growth ended short of potential, the first year after potential age jumps
                    // straight to potential.
                    bool overallDeviation = overallRating < playerPotential;

                    // repeatRating is 2 - GetRand() % 2: the peak is held for that many years
                    // before declines can start.
                    int repeatRating = 2 - (Game.instance.Random.GetRand() % 2);

                    for (; ageUpTo < 40; ageUpTo++) {
                        // this determines the possibility that a player's attribute will go down
                        if (overallDeviation) {
                            overallRating = playerPotential;
                            overallDeviation = false;
                        } else {
                            // first round, we take the rating after potential year and keep it for the next years
                            int outVal = 0;

                            if (repeatRating != 0) {
                                repeatRating--;
                                outVal = 0;
                            } else {
                                // during the decline years, this is a possiblilty they will decline on a given year
                                int simulateWeightVal = (ageUpTo - 10) * 3;

                                if (playerLongevity) {
                                    simulateWeightVal -= 20;
                                }

                                outVal = (Game.instance.Random.GetRand(100) + Game.instance.Random.GetRand(100)) / 2 < simulateWeightVal ? 1 : 0;
                            }

                            overallRating -= outVal;

                            // Ratings never drop below 60 in either branch.
                            if (overallRating < 60) {
                                overallRating = 60;
                            }
                        }

                        if (i < 25) {
                            Game.instance.playerRatingCache[i++][playerID] = overallRating;
                        }

                    }


                } else {

                    // Players already flagged in decline skip growth and only roll the yearly
                    // decline, from the next age on.
                    for (ageUpTo = currAge + 1; ageUpTo < 40; ageUpTo++) {
                        // this determines the possibility that a player's attribute will go down
                        int simulateWeightVal = (ageUpTo - 10) * 3;

                        if (playerLongevity) {
                            simulateWeightVal -= 20;
                        }

                        int outVal = (Game.instance.Random.GetRand(100) + Game.instance.Random.GetRand(100)) / 2 < simulateWeightVal ? 1 : 0;

                        overallRating -= outVal;

                        if (overallRating < 60) {
                            overallRating = 60;
                        }

                        if (i < 25) {
                            Game.instance.playerRatingCache[i++][playerID] = overallRating;
                        }
                    }
                }
            }
        } else {
            // Player id 0 gets a flat 60.
            overallRating = 60;
        }

        // Unreached slots take the last rating, so every call writes all 25 slots.
        for (; i < 25; i++) {
            Game.instance.playerRatingCache[i][playerID] = overallRating;
        }

        Game.instance.Random.SetSeed(originalSeed);
    }
	//=======================

    public static bool PlayerBidAllowed(int playerID, bool ignoreTransferBan) {
        int userClubId = Game.GetCurrentUserClubID();
		bool allowed = true;

        // Can't Bid if unemployed
        if (userClubId == 0) {
            Helpers.ShowToast(Translation.GetText("transfer-bid-not-allowed") + " " + Translation.GetText("you-are-currently-unemployed"));
            allowed = false;
        } else {
            // Check whether user has already bid for this player (and it is still being considered)
            int transferBidIndex = Transfers.getUnprocessedBidIndex(playerID, userClubId);

            // Every check runs, so several toasts can appear; any failure returns false. An
            // unemployed user skips the rest.
            if (transferBidIndex != -1 &&
                Transfers.instance.transferBids[transferBidIndex].processed != 6) {
                Helpers.ShowToast(Translation.GetText("transfer-bid-not-allowed") + " " + Translation.GetText("transfer-bid-already-being-considered"));
                allowed = false;
            }

            // Player is transfer banned
            if (!ignoreTransferBan) {
                if (Transfers.playerIsTransferBanned(playerID)) {
                    Helpers.ShowToast(Translation.GetText("transfer-bid-not-allowed") + " " + Translation.GetText("transfer-unmanaged-player-transfer-banned"));
                    allowed = false;
                }
            }

            // Player has already signed for a new club, and is in process of leaving
            if (Transfers.getImminentTransferBidIndex(playerID) != -1) {
                Helpers.ShowToast(Translation.GetText("transfer-bid-not-allowed") + " " + Translation.GetText("player-in-talks-with-other-club"));
                allowed = false;
            }

            // club squad is too big player squad cap reached
            if (Transfers.clubSquadCapReached(userClubId)) {
                Helpers.ShowToast(Translation.GetText("transfer-bid-not-allowed") + " " + Translation.GetText("squad-cap-reached"));
                allowed = false;
            }
        }

        return allowed;
    }

    public static void ReleasePlayer(int playerID) {
        if (PlayerData.GetOnLoan(playerID)) {
            Helpers.ShowToast(Translation.GetText("chairman-blocks-release"));
            return;
        }

        List<int> squad = Club.GetPlayers(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);
        int numGKs = 0;

        if (Player.GetPosition(playerID) == 1) {
            foreach (int pID in squad) {
                if (Player.GetPosition(pID) == 1) {
                    numGKs++;
                }
            }
        } else {
            // Non-goalkeepers are given 10 here so only the squad-size rule applies to them.
            numGKs = 10;
        }

        // A release needs more than 22 players and, for a goalkeeper, at least 3 keepers counting
        // himself.
        if (squad.Count <= 22 || numGKs < 3) {
            // Chairman blocks sale of this player (can't have less than 3 gks or 22 players in the squad)
            Helpers.ShowToast(Translation.GetText("chairman-blocks-release"));
        } else {
            // Confirm Release Player
            string confirmReleaseMsg = Translation.TemplateReplace(
                    Translation.GetText("string-msg-player-release-text"),
                    new Dictionary<string, string>() {
                        { "player full name", Player.GetSurname(playerID) }
                    });

            ModalController.Instance().ShowConfirmModal(Translation.GetText("msg-player-release-title"), confirmReleaseMsg,
                () => {
                    ReleasePlayerConfirmed(playerID);
                }, string.Empty);
        }
    }

    static void ReleasePlayerConfirmed(int playerID) {
        string confirmReleaseMsgTitle = Translation.TemplateReplace(
                    Translation.GetText("msg-player-released-title"),
                    new Dictionary<string, string>() {
                        { "Player Name", Player.GetSurname(playerID) },
                        { "Club Name", Club.GetName(Game.GetCurrentUserClubID()) }
                    });

		// Read before the release, because afterwards the player is no longer at the club.
		bool firstTeam = Player.GetFirstTeam(playerID);

        if (Transfers.ReleasePlayer(playerID)) {
            Helpers.ShowToast(confirmReleaseMsgTitle);
            ModalController.Instance().CloseAllModals();

            if (UI.GetInstance().g_currentscreen == 9) {
                UI.GetInstance().CheckForAndCreateScreenIfNeeded(9);
                UI.GetInstance().squadScreen.DrawSquad(Game.GetCurrentUserClubID());

                if (firstTeam) {
                    UI.GetInstance().squadScreen.setSquadTab("FirstTeamButton");
                } else {
                    UI.GetInstance().squadScreen.setSquadTab("ReserveTeamButton");
                }
            } else if (UI.GetInstance().g_currentscreen == 41) {
                UI.GetInstance().CheckForAndCreateScreenIfNeeded(41);
                UI.GetInstance().youthScreen.YouthScreenRefresh();
            }
        } else {
            Helpers.ShowToast(Translation.GetText("chairman-blocks-release"));
        }
    }
    /// <summary>
    /// Moves the player to first team if they haven't a spot in the team it tries to move another player out to make one.
    /// </summary>
    /// <param name="playerID">Player ID.</param>
    public static void MoveToFirstTeamNewPlayer(int playerID) {
        // if they're already marked as first team, just make sure the screen updates
        if (Player.GetStatus(playerID).firstTeam) {
            Helpers.ShowToast(Translation.GetText("sent-to-firstteam"));

        } else {
            // Try and automatically set new player to first team
            bool successFirstTeamSet = Player.SetFirstTeam(playerID, false);

            if (successFirstTeamSet) {
                Helpers.ShowToast(Translation.GetText("sent-to-firstteam"));

                if (UI.GetInstance().tacticsScreen) {
                    UI.GetInstance().tacticsScreen.firstDraw = true;
                }

                ModalController.Instance().CloseAllModals();

            } else {
                // Ask User to Pick someone to subtitute out from the first team
                Helpers.ShowToast(Translation.TemplateReplace(
                            Translation.GetText("first-team-max"),
                            new Dictionary<string, string>() {
                        { "Num Players", 25.ToString() }
                    }));

                int newlyPromotedPlayerClubID = Player.GetClubID(playerID);

                ModalController.Instance().ShowSquadModal(newlyPromotedPlayerClubID, playerID);
            }
        }
    }

    /// <summary>
    /// Moves the player to the reserve team, if enough players stay in the first team.
    /// </summary>
    /// <param name="playerID">Player ID.</param>
    public static bool MoveToReserveTeamNewPlayer(int playerID, bool showToast = true)
    {
        if (!Player.GetStatus(playerID).firstTeam)
        {
            Helpers.ShowToast(Translation.GetText("sent-to-reserveteam"));
            return true;
        }

        // Try and automatically set new player to reserve team
        bool success = Player.SetReserveTeam(playerID, false);
        if (success)
        {
			if (showToast)
			{
	            Helpers.ShowToast(Translation.GetText("sent-to-reserveteam"));
			}

            // check if the player being set to reserve team, was part of the lineup
            int[] currentLineupPicks = Game.instance.ManagedClub[Game.instance.g_currUser].Lineup;
            bool foundPlayerInLineup = false;
            // Only the first 18 lineup slots are checked.
            for (int i = 0; i < 18; i++)
            {
                if (currentLineupPicks[i] == playerID)
                {
                    foundPlayerInLineup = true;
                }
            }

            // if we found the player in our lineup (which was just swapped out) then pick another one of the same type to 
            // replace them to make the lineup valid
            if (foundPlayerInLineup)
            {
                Player.SwapDepartingPlayerFromLineup(playerID, false);
            }

            if (UI.GetInstance().tacticsScreen)
            {
                UI.GetInstance().tacticsScreen.redraw = true;
            }

            ModalController.Instance().CloseAllModals();
        }

        return success;
    }

    /// <summary>
    /// Sets the player as first team, and returns true on succes otherwise false.
    /// </summary>
    /// <returns><c>true</c>, if first team was set, <c>false</c> otherwise.</returns>
    /// <param name="playerID">Player ID.</param>
    /// <param name="replayed">For checking whether the function is called from rerun or forward processing</param>
    public static bool SetFirstTeam(int playerID, bool replayed) {
        int clubID = Game.GetCurrentUserClubID();

        // Make sure player actually belongs to managed club
        if (Player.GetClubID(playerID, DateTime.MinValue) == clubID) {
            // Make sure we're not at the max of first team players
            if (checkMaxFirstTeam(clubID)) {
                Player.GetStatus(playerID).firstTeam = true;
                YouthAcademy.RemovePlayerFromYouthPlayersList(playerID);
                return true;
            }

            return false;
        }

        return false;
    }

    /// <summary>
    /// Sets the player as reserve team, and returns true on success otherwise false.
    /// </summary>
    /// <returns><c>true</c>, if reserve team was seted, <c>false</c> otherwise.</returns>
    /// <param name="playerID">Player ID.</param>
    /// <param name="replayed">For checking whether the function is called from rerun or forward processing</param>
    public static bool SetReserveTeam(int playerID, bool replayed)
    {
        int clubID = Game.GetCurrentUserClubID();

        // Make sure player actually belongs to managed club
        if (Player.GetClubID(playerID, DateTime.MinValue) == clubID)
        {
            // Make sure we're not at the min of first team players
            if (checkMinFirstTeam(clubID))
            {
                if (Game.GetCurrentUserClub(Game.instance.g_currUser).Lineup.Contains(playerID))
                {
                    // We're not allowed to put our goalkeeper down to the reservers.. at least we can't create an invalid lineup
                    if (PlayerData.IsGoalKeeper(playerID))
                    {
                        Helpers.ShowToast(Translation.GetText("unable-to-move-player"));
                        return false;
                    }
                    else
                    {
                        Player.GetStatus(playerID).firstTeam = false;
                    }
                }
                else
                {
                    Player.GetStatus(playerID).firstTeam = false;
                }

                return true;
            }
            else
            {
                Helpers.ShowToast(Translation.TemplateReplace(
                            Translation.GetText("first-team-min"),
                            new Dictionary<string, string>() {
                        { "Num Players", 20.ToString() }
                    }));

                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// Check whether max number of first team players has been reached at current club
    /// </summary>
    /// <returns><c>true</c>, if there is space in the first team, <c>false</c> otherwise.</returns>
    private static bool checkMaxFirstTeam(int clubID) {
        bool spaceInFirstTeam = true;
        int firstTeamCount = 0;

        // Count number of players marked as first team
        List<int> squad = Club.GetPlayers(clubID);

        foreach (int player in squad) {
            if (Player.GetStatus(player).firstTeam) {
                firstTeamCount++;
            }
        }

        // If Spaces Available
        if (firstTeamCount >= 25) {
            spaceInFirstTeam = false;
        }

        return spaceInFirstTeam;

    }

    /// <summary>
    /// Check whether min number of first team players has been reached at current club
    /// </summary>
    /// <returns><c>true</c>, if a player can leave the first team, <c>false</c> otherwise.</returns>
    public static bool checkMinFirstTeam(int clubID)
    {
        bool spaceInReserveTeam = true;
        int firstTeamCount = 0;

        // Count number of players marked as first team
        List<int> squad = Club.GetPlayers(clubID);

        foreach (int player in squad)
        {
            if (Player.GetStatus(player).firstTeam)
            {
                firstTeamCount++;
            }
        }

        // If Spaces Available
        if (firstTeamCount <= 20)
        {
            spaceInReserveTeam = false;
        }

        return spaceInReserveTeam;

    }

    /// <summary>
    /// Calculates simple contract
    /// </summary>
    /// <returns>The number of years left in contract (from 1-5).</returns>
    public static int CalcContract(int playerID, DateTime theDate)
    {
        if (theDate == DateTime.MinValue)
        {
            theDate = Game.instance.CurrentDate;
        }

        int seedValue = Game.instance.Seed + playerID;
        int originalSeed = Game.instance.Random.GetSeed();
        // Seeded with playerID alone, so the result depends only on playerID.
        Game.instance.Random.SetSeed(playerID);
        int years = 1 + Game.instance.Random.GetRand() % 5;
        Game.instance.Random.SetSeed(originalSeed);

        return years;
    }

    /// <summary>
    /// Gets the estimated / calculated fitness of the player.
    /// </summary>
    /// <returns>Fitness amount as integer from 90-100</returns>
    public static int CalcFitness(int playerID, DateTime theDate)
    {
        if (theDate == DateTime.MinValue)
        {
            theDate = Game.instance.CurrentDate;
        }

        int seedValue = Game.instance.Seed + playerID + theDate.GetEpochSeconds();
        int originalSeed = Game.instance.Random.GetSeed();
        // The seed includes the date, so the estimate changes from day to day.
        Game.instance.Random.SetSeed(seedValue);
        int playerFitness = 90 + Game.instance.Random.GetRand() % 11;
        Game.instance.Random.SetSeed(originalSeed);

        return playerFitness;
    }

    /// <summary>
    /// Calculates the estimated player morale, which is not tracked for the AI teams.
    /// </summary>
    /// <returns>Returns integer for morale from 1-10.</returns>
    public static int CalcMorale(int playerID, DateTime theDate) {
        if (theDate == DateTime.MinValue) {
            theDate = Game.instance.CurrentDate;
        }

        int seedValue = Game.instance.Seed + playerID;
        int originalSeed = Game.instance.Random.GetSeed();
        // The seed does not include the date, so the estimate is the same on every date.
        Game.instance.Random.SetSeed(seedValue);
        int playerMorale = 7 + Game.instance.Random.GetRand() % 4;
        Game.instance.Random.SetSeed(originalSeed);

        return playerMorale;
    }

    public static int CalcTransferStatus(int playerID, DateTime theDate) {
        Helpers.NotImplemented();

        return 1;
    }

    //
    //  Production values (wages) give guestimates for player wages of AI clubs
    //

    public static int CalcWages(int playerID, int clubID, DateTime theDate) {
        // economy indexes assocModifiers as economy - 1 (1..5); division indexes divisionModifiers
        // (0..4).
        float[] assocModifiers = new float[] { 0.1f, 0.2f, 0.4f, 0.8f, 1 };
        float[] divisionModifiers = new float[] { 1f, 0.5f, 0.3f, 0.2f, 0.1f };

        if (theDate == DateTime.MinValue) {
            theDate = Game.instance.CurrentDate;
        }

        int seedValue = Game.instance.Seed + playerID + theDate.GetEpochSeconds();
        int originalSeed = Game.instance.Random.GetSeed();
        Game.instance.Random.SetSeed(seedValue);

        float wages;

        int rating = GetRating(playerID, theDate);

        if (rating < 65) {
            wages = (rating - Game.instance.Random.GetRand() % 5) * 10;
        } else if (rating < 70) {
            wages = (rating - Game.instance.Random.GetRand() % 5) * 20;
        } else if (rating < 75) {
            wages = (rating - Game.instance.Random.GetRand() % 5) * 25;
        } else if (rating < 80) {
            wages = (rating - Game.instance.Random.GetRand() % 5) * 50;
        } else if (rating < 84) {
            wages = (rating - Game.instance.Random.GetRand() % 5) * 150;
        } else if (rating < 90) {
            // Example: rating 85 gives superstarAdjust 4, adding 6000 to a base of 12150-12750
            // before the economy and division factors.
            float superstarAdjust = (rating - 83) * 2;
            wages = (rating - Game.instance.Random.GetRand() % 5) * 150;
            float temp = superstarAdjust * 1500;
            wages += temp;
        } else if (rating < 94) {
            float superstarAdjust = (rating - 83) * 4;
            wages = (rating - Game.instance.Random.GetRand() % 5) * 150;
            float temp = superstarAdjust * 1500;
            wages += temp;
        } else {
            float superstarAdjust = (rating - 83) * 8;
            wages = (rating - Game.instance.Random.GetRand() % 5) * 150;
            float temp = superstarAdjust * 1500;
            wages += temp;
        }

        if (clubID == 0) {
            clubID = Player.GetClubID(playerID, theDate);
        }

        // Clubs that do not exist get no economy or division factor.
        if (Club.Exists(clubID)) {
            int assocID = Club.GetAssociationID(clubID);
            int economy = CountryData.GetEconomy(assocID);

            int division = Club.GetDivision(clubID);

            if (division == -1) {
                Debug.LogError("ERROR - Player.cs::CalcWages() division not found");
                // An unknown division falls back to 0, which has factor 1.
                division = 0;
            }

            wages *= assocModifiers[economy - 1];
            wages *= divisionModifiers[division];
        }

        wages = Mathf.Floor(wages * 1);

        Game.instance.Random.SetSeed(originalSeed);

        return (int)wages;
    }

    /// <summary>
    /// Process a player's morale change (+/-).
    /// </summary>
    /// <returns>returns 1 if the player's morale was changed, otherwise 0</returns>
    /// <param name="playerID">Player ID.</param>
    /// <param name="change">Change in morale (positive or negative)</param>
    public static int ChangeMorale(int playerID, int change, bool replayed) {
        if (Player.GetClubID(playerID, DateTime.MinValue) ==
            Game.instance.ManagedClub[Game.instance.g_currUser].ClubID) {

            PlayerStatusInfo pStatInfo = Player.GetStatus(playerID);

            // Morale is kept within 1..10. Players outside the managed club are not changed and
            // the method returns 0.
            pStatInfo.morale = (int)Math.Max(1, Math.Min(10, pStatInfo.morale + change));

            return 1;
        }

        return 0;
    }

    public static int SetMorale(int playerID, int newMorale) {
        if (Player.GetClubID(playerID, DateTime.MinValue) ==
            Game.instance.ManagedClub[Game.instance.g_currUser].ClubID) {

            PlayerStatusInfo pStatInfo = Player.GetStatus(playerID);

            pStatInfo.morale = (int)Math.Max(1, Math.Min(10, newMorale));

            return 1;
        }

        return 0;
    }

    public static int ChangeHappiness(int playerID, int change) {
        if (Player.GetClubID(playerID, DateTime.MinValue) ==
            Game.instance.ManagedClub[Game.instance.g_currUser].ClubID) {

            PlayerStatusInfo pStatInfo = Player.GetStatus(playerID);

            pStatInfo.happiness = (int)Math.Max(1, Math.Min(10, pStatInfo.happiness + change));

            return 1;
        }

        return 0;
    }

    /// <summary>
    /// This function used when new club decides to reject a loan/transfer listed player
    /// We assume all clubs always reject player offers
    /// </summary>
    /// <param name="playerID">Player ID.</param>
    /// <param name="rejectReason">Reject reason: only used specifically for the "rest of players in club" or "rest of clubs in division" - pass in 'moraleChangeMsgType' if not needed for those conditions!</param>
    public static void RejectTransferOffer(int playerID, int rejectReason) {
        int moraleChange = 0;
        int playerClubId = Player.GetClubID(playerID);

        // test whether played games to date implies sufficient games played
        double numGamesExpectation = GetExpectedNumberOfGames(playerID);
        int potentialNumGames = GetSeasonPotentialNumGamesSoFar(playerID, playerClubId);
        // Example: 20 possible games at an expectation of 0.4 gives a threshold of 8.
        int numGamesThreshold = (int)(Mathf.Floor(potentialNumGames * (float)numGamesExpectation));
        float numGamesPlayed = GetCurrentSeasonNumGamesPlayed(playerID, playerClubId);
        // Under 10 possible games, the player always counts as having enough games.
        bool expectedGames = (potentialNumGames < 10 || numGamesPlayed >= numGamesThreshold);
		bool topHalfGames = (potentialNumGames < 10 || numGamesPlayed >= (int)(Mathf.Floor(potentialNumGames * 0.55f)));
        bool leagueRankingCanKeepInsideTopClass = (Club.GetNumberOfLeagueGamesPlayed(playerClubId) < 10 || !(Club.GetClubPerformanceInLeague(playerClubId) < 0));

        if (rejectReason == 19) {
            // too late
            if (!expectedGames || !leagueRankingCanKeepInsideTopClass) {
                moraleChange = -1;
            }
        } else if (rejectReason == 5 || rejectReason == 8) {
            // undermining team as not available for first team
            if (!expectedGames || !topHalfGames) {
                moraleChange = -1;
            }
        } else if (rejectReason == 6 || rejectReason == 9) {
            // too much squad competition
            if (!expectedGames && !leagueRankingCanKeepInsideTopClass) {
                moraleChange = -1;
            }
        } else if (rejectReason == 7) {
            if (!expectedGames || GetAge(playerID) > 22 || numGamesExpectation >= 0.55f) {
                moraleChange = -1;
            }
        }

        if (moraleChange != 0) {
            Player.ChangeMorale(playerID, moraleChange, true);
        }
    }

    /// <summary>
    /// Estimate player's number of games expected for the current season (given club feasibility of first team, and playing opportunity).
    /// </summary>
    /// <returns>The %.</returns>
    /// <param name="playerId"></param>
    public static double GetExpectedNumberOfGames(int playerId) {
        Dictionary<int, double> playersExpectedGames = new Dictionary<int, double>();

        // (if it's a user-managed club) use the stored expectations when there are any
        int clubID = GetClubID(playerId);

        if (clubID == Game.instance.ManagedClub[0].ClubID) {
            // The managed club uses the cached g_playersExpectedGames when set; other clubs are
            // recalculated on each call.
            playersExpectedGames = (Game.instance.g_playersExpectedGames == null) ? Club.CalculateExpectedNumGames(clubID) : Game.instance.g_playersExpectedGames;
        }
        //
        //  (if it's an AI club) generate full club feasibility check
        else {
            playersExpectedGames = Club.CalculateExpectedNumGames(clubID);
        }

        if (playersExpectedGames.ContainsKey(playerId)) {
            return playersExpectedGames[playerId];
        }

        return 0;
    }

    /// <summary>
    /// Generates number 2 if player has played in more games this season than the fraction given by GetExpectedNumberOfGames() at the time, 1 if there are fewer games than expected but the player has
    /// been picked for recent games, -1 if they haven't and the propensity to pick them for future games is low
    /// </summary>
    /// <param name="playerId"></param>
    /// <returns></returns>
    public static int GetGameInvolvementHappiness(int playerId) {
		int clubID = GetClubID(playerId);
        int numGames = GetSeasonPotentialNumGamesSoFar(playerId, clubID);
        // Under 10 possible games this returns 0. Example: 20 games at 0.5 expected needs 10 for
        // 1, and 0.7 needs 14 for 2.
        if (numGames >= 10) {
            double expectedPercent = GetExpectedNumberOfGames(playerId);
            double expectedPercent2 = expectedPercent + 0.20; // this much better than expectation is consider happy

            float actualGames = GetCurrentSeasonNumGamesPlayed(playerId, clubID);

            int numGamesExpected = (int)Mathf.Floor(numGames * (float)expectedPercent);
            int numGamesExpected2 = (int)Mathf.Floor(numGames * (float)expectedPercent2);

            // give 1 happiness if the player has got games in/if they are likely to get games in the future
            if (actualGames >= numGamesExpected) {
                return actualGames >= numGamesExpected2 ? 2 : 1;
            }

            int recentGamesWindow = 10;
            float recentGames = GetRecentNumGamesPlayed(playerId, clubID, recentGamesWindow);
            // Falling short overall, the player still gets 1 if the last 10 club fixtures meet the
            // same percentage.
            int recentGamesExpected = (int)Mathf.Floor(recentGamesWindow * (float)expectedPercent);

            return recentGames >= recentGamesExpected ? 1 : -1;
        }

        return 0;
    }

    /// <summary>
    /// Finds players in the user's team where the current player is the best individual matchup (age, nationality and overall rating are the three mattering factors)
    /// </summary>
    /// <param name="playerId"></param>
    /// <returns></returns>
    public static List<int> GetFavouriteTeamMates(int playerId) {
		int originalSeed = Game.instance.Random.GetSeed();

		int clubId = GetClubID(playerId);
		int clubAssociationId = Club.GetAssociationID(clubId);
		int countryDataId = PlayerData.GetCountryDataID(playerId);
		int playerPotential = GetPotential(playerId);
		DateTime playerBirthDate = PlayerData.GetDateOfBirth(playerId);
		bool firstTeam = GetStatus(playerId).firstTeam;

		// estimate how likely players are to be friends
		Dictionary<int, int> friendScores = new Dictionary<int, int>();

		List<int> assocPlayerIds = Club.GetPlayers(clubId);
		foreach (int assocPlayerId in assocPlayerIds) {
			Game.instance.Random.SetSeed(playerId + assocPlayerId);

			// Same nationality scores 4. Otherwise 2 when neither country id equals
			// clubAssociationId. Birth dates under 10 years apart add 10 - gap, and potentials
			// under 10 apart add 10 - difference.
			int score = 0;
			if (assocPlayerId != playerId) {
				int playerCountryDataId = PlayerData.GetCountryDataID(assocPlayerId);

				if (playerCountryDataId == countryDataId) {
                    score += 4;
				} else {
					if (playerCountryDataId != clubAssociationId && countryDataId != clubAssociationId) {
                        score += 2;
					}
				}

				int playerAge = (int)Math.Abs((playerBirthDate - PlayerData.GetDateOfBirth(assocPlayerId)).TotalDays / 365.0);
                score += playerAge < 10 ? 10 - playerAge : 0;

				int potentialDiff = Math.Abs(playerPotential - GetPotential(assocPlayerId));
                score += potentialDiff < 10 ? 10 - potentialDiff : 0;

                // Players on a different side of the first team / reserve split score 0. The
                // player scores 0 too but stays in the list.
                if (GetStatus(assocPlayerId).firstTeam != firstTeam) {
					score = 0;
				}
			}
			friendScores.Add(assocPlayerId, score);
		}

		// sort the players in the the map above
		assocPlayerIds.Sort(delegate(int a, int b) {
			return friendScores[b].CompareTo(friendScores[a]);
		});

        Game.instance.Random.SetSeed(originalSeed);
        
		// returns up to top 5 players
		return assocPlayerIds.Take(5).ToList();
    }

    public static void AddToShortList(int playerID, bool replayed) {
        int userId = Game.instance.g_currUser;
        PlayerShortlist entry = new PlayerShortlist();
        entry.date = Game.instance.CurrentDate;
        entry.notes = "Blah blah blah";

        if (!Game.instance.ManagedClub[userId].PlayerShortlist.ContainsKey(playerID)) {
            Game.instance.ManagedClub[userId].PlayerShortlist.Add(playerID, entry);
        }
    }

    public static void RemoveFromShortList(int playerID, bool replayed) {
        Game.instance.ManagedClub[Game.instance.g_currUser].PlayerShortlist.Remove(playerID);
    }

    public static bool IsOnShortList(int playerID) {
        return Game.instance.ManagedClub[Game.instance.g_currUser].PlayerShortlist.ContainsKey(playerID);
    }

    /// <summary>
    /// Determines whether the user is due a player rating review on a given day
    /// This is an aggregated random value from a list of random days within a month
    /// </summary>
    /// <param name="playerID">The player ID.</param>
    /// <returns>True - has a review Date, otherwise false</returns>
    public static bool IsPlayerRatingReviewDate (int playerID) {
        DateTime currDate = Game.instance.CurrentDate;
        int currMonth = currDate.Month;
        int currYear = currDate.Year;

        bool isPlayerReviewDate = false;

        DateTime potentialRatingChangeDate = DateTime.MinValue;

        // This uses the global generator without reseeding, so results vary between calls.
        int ratingChangeMonth = Game.instance.Random.GetRand() % 4;

        // Example: current month 6 and a first draw giving month 2: month 2 is passed, so month 6
        // is tried and a day drawn in it.
        for (int i = 0; i < 3; i++) {
            // try a random day in a month, and the current month
            potentialRatingChangeDate = new DateTime(currYear, ratingChangeMonth + 1,
                Game.instance.Random.GetRand() % DateTime.DaysInMonth(currYear, ratingChangeMonth + 1) + 1);

            // if for example we don't have a rating change this quarter we'll try again on the next quarter
            if (currMonth > ratingChangeMonth + 1) {
                ratingChangeMonth += 4;
            } else {
                break;
            }
        }

        // The drawn date has no time part, so it is compared with currDate.Date.
        if (currDate.Date == potentialRatingChangeDate &&
            currMonth == ratingChangeMonth + 1) {
            isPlayerReviewDate = true;
        }

        return isPlayerReviewDate;
    }

    /// <summary>
    /// Gets a string of a players morale (calculated in CalcMorale()).
    /// </summary>
    /// <returns>The morale name.</returns>
    /// <param name="morale">Morale.</param>
    public static string GetMoraleName(int morale) {
        // 1-2 very poor, 3-4 poor, 5-6 okay, 7-8 good, 9 and up very good.
        if (morale <= 2) {
            return Translation.GetText("verypoor");
        } else if (morale > 2 && morale <= 4) {
            return Translation.GetText("poor");
        } else if (morale > 4 && morale <= 6) {
            return Translation.GetText("okay");
        } else if (morale > 6 && morale <= 8) {
            return Translation.GetText("good");
        } else {
            return Translation.GetText("verygood");
        }
    }

    /// <summary>
    /// Get a player's morale.
    /// </summary>
    /// <returns>Morale as integer 1-10.</returns>
    /// <param name="playerID">Player ID.</param>
    /// <param name="theDate">The date of comparison.</param>
    public static int GetMorale(int playerID, DateTime theDate) {
        if (Player.GetClubID(playerID, theDate) ==
            Game.instance.ManagedClub[Game.instance.g_currUser].ClubID) {
            PlayerStatusInfo status = Player.GetStatus(playerID);
            if (status != null) {
                return Player.GetStatus(playerID).morale;
            } else {
                return 0;
            }
        } else {
            return Player.CalcMorale(playerID, theDate);
        }
    }

    public static int GetHappiness(int playerID) {
        DateTime currDate = Game.instance.CurrentDate;

        if (Player.GetClubID(playerID, currDate) ==
            Game.instance.ManagedClub[Game.instance.g_currUser].ClubID) {
            PlayerStatusInfo status = Player.GetStatus(playerID);

            if (status != null) {
                return Player.GetStatus(playerID).happiness;
            } else {
                return 0;
            }
        } else {
            return 0;
        }
    }

    public static int GetRetirementRatingBracket(int rating) {
        if (rating < 89) {
            return CONST_RETIREMENT_RATING_60_TO_89;
        } else {
            return CONST_RETIREMENT_RATING_90_TO_99;
        }
    }

    //
    //  Get Player's Retirement Age
    //

    public static int GetRetirementAge(int playerID) {
        if (!PlayerData.PlayerExists(playerID)) {
            return 0;
        }

        int originalSeed = Game.instance.Random.GetSeed();
        int seedValue = Game.instance.Seed + playerID;
        Game.instance.Random.SetSeed(seedValue);

        int retirementAge = 36;

        // Index 0 means goalkeeper (preferred position exactly 1). Longevity 0 means good; an
        // empty longevity counts as poor.
        int isGk = GetPosition(playerID, true) == 1 ? 0 : 1;
        int longevity = GetLongevity(playerID) == "good" ? 0 : 1;
        int potentialRatingBracket = GetRetirementRatingBracket(GetPotential(playerID));

        retirementAge = Helpers.WeightedRand(_averageRetirementAge[isGk, longevity, potentialRatingBracket]);

        Game.instance.Random.SetSeed(originalSeed);

        return retirementAge;
    }

    //
    //  Work out whether a players rating changes
    //

    public static void ProcessRatingChanges() {
    }

    public static void ProcessMorale() {
		Helpers.NotImplemented();
    }

    //========================

    /// <summary>
    /// Process the players of the managed club during forward simulation, players who are not injured recover some fitness.
    /// </summary>
    public static bool Process()
    {
        List<int> players = Club.GetPlayers(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);
        DateTime currentDate = Game.instance.CurrentDate;
        
        for (int i = 0; i < players.Count; i++)
        {
            int playerId = players[i];
            PlayerStatusInfo status = Player.GetStatus(playerId);

            // injured players don't recover fitness
            if (!Player.IsInjured(players[i], currentDate))
            {
                Helpers.NotFullyPorted();

                int playerAge = Player.GetAge(playerId);
                // Players over 30 recover GetRand() % 3 + 1 per call and others one more. The 100
                // cap also applies to injured players.
                if (playerAge > 30)
                {
                    status.fitness += Game.instance.Random.GetRand() % 3 + 1;
                }
                else
                {
                    status.fitness += Game.instance.Random.GetRand() % 3 + 2;
                }
            }

            if (status.fitness > 100)
            {
                status.fitness = 100;
            }
        }

        return false;
    }
    //=========================

    /// <summary>
    /// Sets the transfer date.
    /// </summary>
    /// <returns>The transfer date.</returns>
    /// <param name="playerID">Player ID.</param>
    /// <param name="theDate">The date.</param>
    public static bool SetTransferDate(int playerID, DateTime theDate)
    {

        Helpers.NotImplemented();

        return true;
    }

}
