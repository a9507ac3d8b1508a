using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A football association (one per country in play) and the rules for its seasons. A season
/// runs from its start month: it starts on the first Saturday after the 1st of that month (the
/// pre-season friendlies, with the league three weeks later) and counts as the current season
/// from the 1st of that month, which is when Game.BringSeasonsUpToDate sets up the next one. The
/// first season starts in Constants.CONST_GAME_START_YEAR; its id is "2017/2018" when the season
/// crosses the new year and "2017" when it does not.
/// </summary>
public class Association
{
    /// <summary>
    /// Association ids that screens compare club associations with.
    /// </summary>
    public static class AssociationID
    {
        /// <summary>The association of the league that the China build keeps (LeagueData.GetLeague(1, 42)).</summary>
        public const int CHINA = 42;
    }

    public class FirstSeasonDetails
    {
        public string SeasonID;
        public DateTime StartDate;
    }

    /// <summary>
    /// Orders a club's squad array by matchday rating, best first, keeping it packed.
    /// </summary>
    public static class ClubPlayerSort
    {
        public static void Sort(ClubPlayer clubPlayer)
        {
            int count = clubPlayer.NumPlys;
            int[] order = Enumerable.Range(0, count)
                .OrderByDescending(i => clubPlayer.matchdayratings[i]).ThenBy(i => clubPlayer.players[i]).ToArray();
            int[] players = order.Select(i => clubPlayer.players[i]).ToArray();
            int[] ratings = order.Select(i => clubPlayer.matchdayratings[i]).ToArray();
            Array.Copy(players, clubPlayer.players, count);
            Array.Copy(ratings, clubPlayer.matchdayratings, count);
        }
    }

    public int ID;
    public string CurrentSeason;
    /// <summary>
    /// Games each player still has to sit out in this association's competitions, by player id.
    /// </summary>
    public Dictionary<int, int> MatchBan = new Dictionary<int, int>();
    public Dictionary<int, MatchBanHistoryArray> MatchBanHistory = new Dictionary<int, MatchBanHistoryArray>();

    public Association()
    {
    }

    public Association(int id)
    {
        ID = id;
    }

    /// <summary>
    /// The association's top league, or null for a country without leagues.
    /// </summary>
    public static LeagueData GetTopDivision(int associd)
    {
        LeagueData top = null;
        foreach (LeagueData league in Game.instance.g_LeagueData.Values)
        {
            if (league.AssociationID == associd && (top == null || league.Division < top.Division))
            {
                top = league;
            }
        }
        return top;
    }

    /// <summary>
    /// The start and end months of the association's seasons: its top league's, or for a country
    /// without leagues the months LeagueData gives countries of its continent.
    /// </summary>
    static void GetSeasonMonths(int associd, out int startMonth, out int endMonth)
    {
        LeagueData top = GetTopDivision(associd);
        if (top != null && top.SeasonOneStart >= 1 && top.SeasonOneStart <= 12)
        {
            startMonth = top.SeasonOneStart;
            endMonth = top.SeasonOneEnd;
            return;
        }
        switch (CountryData.GetContinent(associd))
        {
            case 2:
            case 3:
                startMonth = 1;
                endMonth = 11;
                break;
            case 4:
            case 6:
                startMonth = 3;
                endMonth = 10;
                break;
            default:
                startMonth = 7;
                endMonth = 6;
                break;
        }
    }

    public static FirstSeasonDetails GetFirstSeasonDetails(int associd)
    {
        int startMonth, endMonth;
        GetSeasonMonths(associd, out startMonth, out endMonth);
        int year = Constants.CONST_GAME_START_YEAR;
        string seasonID = startMonth < endMonth ? year.ToString() : year + "/" + (year + 1);
        return new FirstSeasonDetails { SeasonID = seasonID, StartDate = GetSeasonStartDate(associd, seasonID) };
    }

    /// <summary>
    /// The first Saturday after the 1st of the start month in the season's start year, at
    /// midnight.
    /// </summary>
    public static DateTime GetSeasonStartDate(int associd, string seasonID)
    {
        int startMonth, endMonth;
        GetSeasonMonths(associd, out startMonth, out endMonth);
        int year = string.IsNullOrEmpty(seasonID) ? Constants.CONST_GAME_START_YEAR : Season.GetStartYear(seasonID);
        DateTime date = new DateTime(year, startMonth, 2);
        while (date.DayOfWeek != DayOfWeek.Saturday)
        {
            date = date.AddDays(1);
        }
        return date;
    }

    /// <summary>
    /// Every season id of the association from the first one up to the one current on the date;
    /// the first season is always listed.
    /// </summary>
    public static List<string> GetAllSeasonIDsForDate(int associd, DateTime date)
    {
        List<string> seasons = new List<string>();
        string seasonID = GetFirstSeasonDetails(associd).SeasonID;
        seasons.Add(seasonID);
        for (int i = 0; i < 500; i++)
        {
            string next = Season.GetNextSeasonID(seasonID);
            if (Helpers.GetFirstOfMonthDate(GetSeasonStartDate(associd, next)) > date)
            {
                break;
            }
            seasons.Add(next);
            seasonID = next;
        }
        return seasons;
    }

    public static string GetCurrentSeasonID(int associd)
    {
        return GetCurrentSeasonID(associd, Game.instance.CurrentDate);
    }

    public static string GetCurrentSeasonID(int associd, DateTime date)
    {
        return GetAllSeasonIDsForDate(associd, date).Last();
    }

    /// <summary>
    /// Every club of the association's leagues, top division first.
    /// </summary>
    public static List<int> GetClubList(int associd)
    {
        List<int> clubs = new List<int>();
        foreach (LeagueData league in Game.instance.g_LeagueData.Values.Where(l => l.AssociationID == associd).OrderBy(l => l.Division))
        {
            foreach (int clubID in league.ClubIDs)
            {
                if (!clubs.Contains(clubID))
                {
                    clubs.Add(clubID);
                }
            }
        }
        if (clubs.Count == 0)
        {
            clubs.AddRange(Game.instance.g_ClubData.Where(c => c.Value.AssociationID == associd).Select(c => c.Key));
        }
        return clubs;
    }

    /// <summary>
    /// Every player at a club of the association; association 2 (free agents) also gets the
    /// players without a club.
    /// </summary>
    public static List<int> GetPlayerList(int associd)
    {
        List<int> players = new List<int>();
        Dictionary<int, int> playerClub = Game.instance.g_playerclub;
        foreach (KeyValuePair<int, int> entry in playerClub)
        {
            if (Club.GetAssociationID(entry.Value) == associd)
            {
                players.Add(entry.Key);
            }
        }
        if (associd == 2)
        {
            players.AddRange(Game.instance.g_PlayerData.Keys.Where(id => !playerClub.ContainsKey(id)));
        }
        return players;
    }

    /// <summary>
    /// Moves the association's current season on to the one that is current on the date.
    /// </summary>
    public static void BringUpToDate(int associd, DateTime date)
    {
        Association association;
        if (Game.instance.g_association.TryGetValue(associd, out association))
        {
            association.CurrentSeason = GetCurrentSeasonID(associd, date);
        }
    }
}
