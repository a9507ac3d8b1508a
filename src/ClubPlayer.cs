using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class ClubPlayer
{
    public int[] players = new int[150];
    public int[] matchdayratings = new int[150];

    public ClubPlayer() { }

    /// <summary>
    /// Counts players up to the first zero. The players array is kept packed, with no gaps before
    /// the end.
    /// </summary>
    public int NumPlys
    {
        get
        {
            int count = 0;
            foreach (int ply in players) {
                if (ply != 0)
                    count++;
                else
                    break;
            }
            return count;
        }
    }

    public static List<int> GetPlayers(int clubid)
    {
        List<int> players = new List<int>();
        if (Game.instance.g_ClubPlayer.ContainsKey(clubid))
        {
            // Returns a copy of the IDs, so changes to the list do not affect the stored array. An
            // unknown club gives an empty list.
            players = new List<int>(Game.instance.g_ClubPlayer[clubid].players.Take(Game.instance.g_ClubPlayer[clubid].NumPlys));
        }
        return players;
    }

    /// <summary>
    /// Adds a player to the first free slot. Nothing happens if the player is already there or the
    /// club is unknown.
    /// </summary>
    public static void AddPlayer(int clubid, int playerid, DateTime thedate)
    {
        if (Game.instance.g_ClubPlayer.ContainsKey(clubid))
        {
            ClubPlayer cubplyr = Game.instance.g_ClubPlayer[clubid];
            int i = 0;
            foreach (int id in cubplyr.players) {
                if (id == playerid)
                    return;
                else
                if (id == 0)
                    break;
                i++;
            }
            // If all 150 slots are full, i ends at 150 and this write throws.
            cubplyr.players[i] = playerid;
            // This restricts daily calculations to the ChosenCountries.
            if (thedate != DateTime.MinValue && Game.instance.ChosenCountries.Contains(Club.GetAssociationID(clubid)))
            {
                cubplyr.matchdayratings[i] = Player.GetMatchDayRating(playerid, thedate);
            }
            Helpers.NotFullyPorted();
            Association.ClubPlayerSort.Sort(cubplyr);
        }
        return;
    }

    public static void RemovePlayer(int clubid, int playerid)
    {
        if (Game.instance.g_ClubPlayer.ContainsKey(clubid))
        {
            ClubPlayer cubplyr = Game.instance.g_ClubPlayer[clubid];
            int num = cubplyr.NumPlys;
            for (int i = 0; i < num; i++)
            {
                if (cubplyr.players[i] == playerid)
                {
                    // The last player is moved into the gap, which keeps the array packed. The
                    // ratings move with their players.
                    if (i != num - 1)
                    {
                        cubplyr.players[i] = cubplyr.players[num - 1];
                        cubplyr.matchdayratings[i] = cubplyr.matchdayratings[num - 1];
                        cubplyr.players[num - 1] = 0;
                        cubplyr.matchdayratings[num - 1] = 0;
                    }
                    else
                    {
                        cubplyr.players[i] = 0;
                        cubplyr.matchdayratings[i] = 0;
                    }
                    // After the re-sort the loop carries on, so if the ID appears more than once,
                    // later copies are also removed.
                    Association.ClubPlayerSort.Sort(cubplyr);
                }
            }
        }
    }

    /// <summary>
    /// Refresh Data betweena League Games and on game startup?
    /// </summary>
    public static void Refresh()
    {
        // Rebuilds the squad lists from scratch from g_playerclub. Any previous g_ClubPlayer data
        // is dropped.
        Game.instance.g_ClubPlayer = new Dictionary<int, ClubPlayer>();
        Dictionary<int, int> playerClub = Game.instance.g_playerclub;
        // This avoids having to look 300 times for the matchdayrating to add when refreshing the clubplayer -strings
        DateTime thedate = Game.instance.CurrentDate;
        // all players without clubid 0 (free agents) are assigned to a clubid
        foreach (KeyValuePair<int, int> i in playerClub)
        {
            int playerId = (int)i.Key;
            int clubId = (int)i.Value;
            if (clubId != 0)
            {
                // clubid has not been added to g_ClubPlayer so add it.
                if (!Game.instance.g_ClubPlayer.ContainsKey(clubId))
                {
                    Game.instance.g_ClubPlayer.Add(clubId, new ClubPlayer());
                }
                AddPlayer(clubId, playerId, thedate); 
            }
        }
    }

    /// <summary>
    /// Refresh Data betweena League Games
    /// </summary>
    public static void RefreshRatings()
    {
        // This is faster then counting through playerclub all the time
        // This function is called on a daily basis and is very time consuming, therefore we only want to call
        // this function once a day to calculate the game correctly.
        DateTime thedate = Game.instance.CurrentDate;
        if (thedate != DateTime.MinValue)
        {
            Dictionary<int, ClubPlayer> TempClubPlayer = Game.instance.g_ClubPlayer;
            foreach (KeyValuePair<int, ClubPlayer> clubPlayer in TempClubPlayer)
            {
                bool cupsContainsClubId = false;
                foreach (ContinentalComp continentalComp in Game.instance.g_continentalCompetitions.Values)
                {
                    if (continentalComp.clubs.Contains(clubPlayer.Key))
                    {
                        cupsContainsClubId = true;
                    }
                }

                // Ratings are refreshed only for clubs in the chosen countries or in a continental
                // competition. Other clubs keep their old ratings.
                if (Game.instance.ChosenCountries.Contains(Club.GetAssociationID(clubPlayer.Key)) || cupsContainsClubId == true)
                {
                    ClubPlayer cp = clubPlayer.Value;
                    // there are empty spaces so we stop at the first one.
                    for (int i = 0; i < cp.players.Length; i++)
                    {
                        if (cp.players[i] == 0) break;
                        cp.matchdayratings[i] = Player.GetMatchDayRating(cp.players[i], thedate);
                    }
                }
            }
        }
    }
}
