using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;

/// <summary>
/// Shared helpers: value and date formatting, image URLs, links for TextMeshPro texts, league
/// table ordering and small game rules used across the screens and the season code.
/// </summary>
public static class Helpers
{
    /// <summary>
    /// The kinds of in-text links; TextLinkHandler reads the link id as "kind-value".
    /// </summary>
    public enum LinkTextType
    {
        Web,
        Player,
        Club,
        League,
        ContinentalComp
    }

    /// <summary>
    /// Values kept in Fixture.possession[0]: a fixture is unplayed while it is 0, because a played
    /// one always gets its possession split.
    /// </summary>
    public static class MatchResultClubIDs
    {
        public const int Unplayed = 0;
    }

    static readonly HashSet<string> reportedUnported = new HashSet<string>();

    #region Formatting

    /// <summary>
    /// Short money text, e.g. 1500000 gives "1.5M" and 250000 "250K"; the currency symbol is put
    /// in front when asked for.
    /// </summary>
    public static string GetValueText(double value, bool showCurrency = false)
    {
        double v = Math.Abs(value);
        string s;
        if (v >= 1000000000d) s = (v / 1000000000d).ToString("0.##", CultureInfo.InvariantCulture) + "B";
        else if (v >= 1000000d) s = (v / 1000000d).ToString("0.##", CultureInfo.InvariantCulture) + "M";
        else if (v >= 1000d) s = (v / 1000d).ToString("0.#", CultureInfo.InvariantCulture) + "K";
        else s = Math.Round(v).ToString("0", CultureInfo.InvariantCulture);
        return (value < 0 ? "-" : string.Empty) + (showCurrency ? Game.CurrencySymbol : string.Empty) + s;
    }

    /// <summary>
    /// Full money text with thousands separators and the currency symbol, e.g. "£1,250,000". With
    /// showZero false a zero gives an empty string, which the number pad turns back into its own
    /// zero text.
    /// </summary>
    public static string GetLongValueText(double value, bool showZero = true)
    {
        if (!showZero && Math.Round(value) == 0)
        {
            return string.Empty;
        }
        return (value < 0 ? "-" : string.Empty) + Game.CurrencySymbol + Math.Round(Math.Abs(value)).ToString("#,##0", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// 1 gives "1st", 2 "2nd", 11 "11th", 22 "22nd"; withNumber false returns only the suffix.
    /// </summary>
    public static string GetOrdinalString(int number, bool withNumber = true)
    {
        int lastTwo = Math.Abs(number) % 100;
        string suffix = "th";
        if (lastTwo < 11 || lastTwo > 13)
        {
            switch (lastTwo % 10)
            {
                case 1: suffix = "st"; break;
                case 2: suffix = "nd"; break;
                case 3: suffix = "rd"; break;
            }
        }
        return withNumber ? number + suffix : suffix;
    }

    public static string TemplateReplace(string template, Dictionary<string, string> replacements)
    {
        return Translation.TemplateReplace(template, replacements);
    }

    public static string GetCurrentDateString(DateTime date)
    {
        return date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The day's name in the chosen language, from the same culture the inbox dates use.
    /// </summary>
    public static string GetLongDayName(DayOfWeek day)
    {
        return GetLanguageCulture().DateTimeFormat.GetDayName(day);
    }

    static CultureInfo GetLanguageCulture()
    {
        string code = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
        if (code == "en-EN" || code == string.Empty)
        {
            code = "en-GB";
        }
        try
        {
            return CultureInfo.CreateSpecificCulture(code);
        }
        catch (CultureNotFoundException)
        {
            return CultureInfo.InvariantCulture;
        }
    }

    /// <summary>
    /// Strips accents so that searches match, e.g. "Málaga" becomes "Malaga".
    /// </summary>
    public static string RemoveDiacritics(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text ?? string.Empty;
        }
        StringBuilder sb = new StringBuilder(text.Length);
        foreach (char c in text.Normalize(NormalizationForm.FormD))
        {
            if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
            {
                sb.Append(c);
            }
        }
        return sb.ToString().Normalize(NormalizationForm.FormC);
    }

    /// <summary>
    /// Reads "RRGGBBAA" (or "RRGGBB", with or without '#'); anything unreadable gives white.
    /// </summary>
    public static Color HexToColour(string hex)
    {
        if (hex == null)
        {
            return Color.white;
        }
        hex = hex.Trim().TrimStart('#');
        if (hex.Length == 6)
        {
            hex += "FF";
        }
        uint rgba;
        if (hex.Length != 8 || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgba))
        {
            return Color.white;
        }
        return new Color32((byte)(rgba >> 24), (byte)(rgba >> 16), (byte)(rgba >> 8), (byte)rgba);
    }

    public static string GetLinkText(string text, LinkTextType type, int id)
    {
        return GetLinkText(text, type, id.ToString(CultureInfo.InvariantCulture));
    }

    public static string GetLinkText(string text, LinkTextType type, string value)
    {
        string kind;
        switch (type)
        {
            case LinkTextType.Player: kind = "player"; break;
            case LinkTextType.Club: kind = "club"; break;
            case LinkTextType.League: kind = "league"; break;
            case LinkTextType.ContinentalComp: kind = "continental"; break;
            default: kind = "web"; break;
        }
        return "<link=\"" + kind + "-" + value + "\">" + text + "</link>";
    }

    public static string ObjectStringify(List<int> list)
    {
        return list == null ? "null" : "[" + string.Join(",", list) + "]";
    }

    #endregion

    #region Image URLs

    public static string GetPlayerImageUrl(string filename) { return GetImageUrl(Constants.PLAYER_IMAGE_URL, filename); }
    public static string GetClubImageUrl(string filename) { return GetImageUrl(Constants.CLUB_IMAGE_URL, filename); }
    public static string GetLeagueImageUrl(string filename) { return GetImageUrl(Constants.LEAGUE_IMAGE_URL, filename); }
    public static string GetCupImageUrl(string filename) { return GetImageUrl(Constants.CUP_IMAGE_URL, filename); }

    /// <summary>
    /// Name-pack file names may already carry the pack's image base URL (absolute or
    /// protocol-relative); plain names are put under the game's base URL.
    /// </summary>
    static string GetImageUrl(string baseUrl, string filename)
    {
        if (string.IsNullOrEmpty(filename))
        {
            return baseUrl;
        }
        if (filename.StartsWith("http://") || filename.StartsWith("https://"))
        {
            return filename;
        }
        if (filename.StartsWith("//"))
        {
            return "https:" + filename;
        }
        return baseUrl + filename.TrimStart('/');
    }

    #endregion

    #region Dates

    public static DateTime TruncateDate(DateTime date)
    {
        return date.Date;
    }

    public static DateTime GetFirstOfMonthDate(DateTime date)
    {
        return new DateTime(date.Year, date.Month, 1);
    }

    /// <summary>
    /// The nth given weekday of a month at midnight, e.g. (2, Wednesday, 9, 2017) is 13/09/2017. A
    /// fifth weekday that the month lacks falls back to the last one.
    /// </summary>
    public static DateTime GetNthDayOfMonth(int n, DayOfWeek day, int month, int year)
    {
        DateTime date = new DateTime(year, month, 1);
        while (date.DayOfWeek != day)
        {
            date = date.AddDays(1);
        }
        date = date.AddDays(7 * (Math.Max(n, 1) - 1));
        while (date.Month != month)
        {
            date = date.AddDays(-7);
        }
        return date;
    }

    public static DateTime UnixTimeStampToDateTime(int timestamp)
    {
        return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(timestamp).ToLocalTime();
    }

    #endregion

    #region Game rules

    /// <summary>
    /// The mean current rating of the club's whole squad, 0 for a club without players.
    /// </summary>
    public static int getClubPlayersRating(int clubID)
    {
        List<int> players = Club.GetPlayers(clubID);
        if (players.Count == 0)
        {
            return 0;
        }
        double total = 0;
        foreach (int playerID in players)
        {
            total += Player.GetRatingQuick(playerID, DateTime.MinValue);
        }
        return (int)Math.Round(total / players.Count);
    }

    /// <summary>
    /// Adds the association of a chosen country and starts its first season: leagues, friendlies
    /// and cups go into the global season and its schedule.
    /// </summary>
    public static void CreateAndInitAssociation(int associd)
    {
        Dictionary<int, Association> associations = Game.instance.g_association;
        if (!associations.ContainsKey(associd))
        {
            associations.Add(associd, new Association(associd));
        }
        Association.FirstSeasonDetails first = Association.GetFirstSeasonDetails(associd);
        associations[associd].CurrentSeason = first.SeasonID;
        if (Association.GetTopDivision(associd) != null)
        {
            Season.Init(first.SeasonID, Game.instance.g_season, associd, first.StartDate, true);
        }
    }

    /// <summary>
    /// Rebuilds every league table of the current season from the played league fixtures in the
    /// schedule (in date order, so the form strings end with the latest result) and sorts it.
    /// </summary>
    public static void calculateTableEntries()
    {
        Season season = Game.instance.g_season;
        Dictionary<int, League> byLeagueData = new Dictionary<int, League>();
        foreach (League league in season.Leagues)
        {
            for (int i = 0; i < league.NumClubs; i++)
            {
                league.GamesPld[i] = 0;
                league.GamesWon[i] = 0;
                league.GamesDrawn[i] = 0;
                league.GoalsFor[i] = 0;
                league.GoalsAgainst[i] = 0;
                league.Form[i] = string.Empty;
            }
            byLeagueData[league.LeagueDataID] = league;
        }

        foreach (FixtureSet set in season.Schedule.schedule.List)
        {
            foreach (Fixture fixture in set.Fixtures)
            {
                League league;
                if (!Fixture.IsLeague(fixture) || !Fixture.IsPlayed(fixture) || !byLeagueData.TryGetValue(fixture.competitionid, out league))
                {
                    continue;
                }
                int home = Array.IndexOf(league.ClubID, fixture.clubid[0], 0, league.NumClubs);
                int away = Array.IndexOf(league.ClubID, fixture.clubid[1], 0, league.NumClubs);
                if (home < 0 || away < 0)
                {
                    continue;
                }
                AddTableResult(league, home, fixture.score[0], fixture.score[1]);
                AddTableResult(league, away, fixture.score[1], fixture.score[0]);
            }
        }

        foreach (League league in season.Leagues)
        {
            League.SortLeagueTables(league);
        }
    }

    static void AddTableResult(League league, int slot, int scored, int conceded)
    {
        league.GamesPld[slot]++;
        league.GoalsFor[slot] += scored;
        league.GoalsAgainst[slot] += conceded;
        if (scored > conceded)
        {
            league.GamesWon[slot]++;
            league.Form[slot] += "W";
        }
        else if (scored == conceded)
        {
            league.GamesDrawn[slot]++;
            league.Form[slot] += "D";
        }
        else
        {
            league.Form[slot] += "L";
        }
    }

    /// <summary>
    /// True when the club at table position a should stand above the one at position b: more
    /// points (3 a win, 1 a draw), then a better goal difference, then more goals scored.
    /// </summary>
    public static bool SortLeagueTables(League league, int a, int b)
    {
        int x = league.ClubIX[a], y = league.ClubIX[b];
        return RanksAbove(league.GamesWon[x] * 3 + league.GamesDrawn[x], league.GoalsFor[x] - league.GoalsAgainst[x], league.GoalsFor[x],
                          league.GamesWon[y] * 3 + league.GamesDrawn[y], league.GoalsFor[y] - league.GoalsAgainst[y], league.GoalsFor[y]);
    }

    /// <summary>
    /// Orders a cup group's table (clubix holds the table order) by the same rules as a league.
    /// </summary>
    public static void SortLeagueTables(CupGroup group)
    {
        int count = group.clubix.Count;
        for (int c = 0; c < count; c++)
        {
            for (int d = 0; d < count - 1; d++)
            {
                int x = group.clubix[d + 1], y = group.clubix[d];
                if (RanksAbove(GroupStat(group.gameswon, x) * 3 + GroupStat(group.gamesdrawn, x), GroupStat(group.goalsfor, x) - GroupStat(group.goalsagainst, x), GroupStat(group.goalsfor, x),
                               GroupStat(group.gameswon, y) * 3 + GroupStat(group.gamesdrawn, y), GroupStat(group.goalsfor, y) - GroupStat(group.goalsagainst, y), GroupStat(group.goalsfor, y)))
                {
                    group.clubix[d + 1] = y;
                    group.clubix[d] = x;
                }
            }
        }
    }

    static int GroupStat(List<int> stats, int index)
    {
        return stats != null && index < stats.Count ? stats[index] : 0;
    }

    static bool RanksAbove(int pointsA, int goalDiffA, int goalsA, int pointsB, int goalDiffB, int goalsB)
    {
        if (pointsA != pointsB) return pointsA > pointsB;
        if (goalDiffA != goalDiffB) return goalDiffA > goalDiffB;
        return goalsA > goalsB;
    }

    public static char GetCupGroupLetter(int groupIndex)
    {
        return (char)('A' + groupIndex);
    }

    /// <summary>
    /// A shoot-out score from a roll of 0-99; homeWins picks the side that goes through. Most
    /// shoot-outs end after five kicks, a few go to sudden death.
    /// </summary>
    public static int[] GetPenScore(int roll, bool homeWins)
    {
        int winner, loser;
        if (roll < 35) { winner = 5; loser = 4; }
        else if (roll < 60) { winner = 4; loser = 3; }
        else if (roll < 75) { winner = 5; loser = 3; }
        else if (roll < 85) { winner = 4; loser = 2; }
        else if (roll < 90) { winner = 3; loser = 1; }
        else if (roll < 96) { winner = 6; loser = 5; }
        else { winner = 7; loser = 6; }
        return homeWins ? new int[] { winner, loser } : new int[] { loser, winner };
    }

    /// <summary>
    /// Picks a value from {value, weight} pairs with a chance proportional to its weight, using the
    /// game's random generator.
    /// </summary>
    public static int WeightedRand(int[,] pairs)
    {
        List<int[]> list = new List<int[]>();
        for (int i = 0; i < pairs.GetLength(0); i++)
        {
            list.Add(new int[] { pairs[i, 0], pairs[i, 1] });
        }
        return WeightedRand(list);
    }

    public static int WeightedRand(int[][] pairs)
    {
        return WeightedRand(pairs.ToList());
    }

    public static int WeightedRand(List<int[]> pairs)
    {
        if (pairs == null || pairs.Count == 0)
        {
            return 0;
        }
        int total = 0;
        foreach (int[] pair in pairs)
        {
            total += Math.Max(pair[1], 0);
        }
        if (total <= 0)
        {
            return pairs[0][0];
        }
        int roll = Game.instance.Random.GetRand(0, total - 1);
        foreach (int[] pair in pairs)
        {
            roll -= Math.Max(pair[1], 0);
            if (roll < 0)
            {
                return pair[0];
            }
        }
        return pairs[pairs.Count - 1][0];
    }

    public static List<int> CreateRangedList(int count)
    {
        return Enumerable.Range(0, Math.Max(count, 0)).ToList();
    }

    public static T[,] Initialize2DArray<T>(int rows, int columns) where T : new()
    {
        T[,] array = new T[rows, columns];
        for (int i = 0; i < rows; i++)
        {
            for (int j = 0; j < columns; j++)
            {
                array[i, j] = new T();
            }
        }
        return array;
    }

    /// <summary>
    /// 0 goalkeeper, 1 defender, 2 midfielder (defensive, central and attacking rows), 3 forward,
    /// from the lowest position bit of the mask; a mask without a position counts as midfield.
    /// </summary>
    public static int GetPlayerBasicPosition(int positionMask)
    {
        if ((positionMask & (int)Constants.PlayerPosition.PLAYER_POS_GK) != 0) return 0;
        if ((positionMask & (int)Constants.PlayerPosition.PLAYER_POS_D) != 0) return 1;
        if ((positionMask & (int)Constants.PlayerPosition.PLAYER_POS_ANY_MID) != 0) return 2;
        if ((positionMask & (int)Constants.PlayerPosition.PLAYER_POS_F) != 0) return 3;
        return 2;
    }

    /// <summary>
    /// The mask of every position in the player's basic area, as the respawn and replacement code
    /// pass them: 1, 14, 8176 or 57344.
    /// </summary>
    public static int GetPlayerBasicPositionMask(int positionMask)
    {
        switch (GetPlayerBasicPosition(positionMask))
        {
            case 0: return (int)Constants.PlayerPosition.PLAYER_POS_GK;
            case 1: return (int)Constants.PlayerPosition.PLAYER_POS_D;
            case 3: return (int)Constants.PlayerPosition.PLAYER_POS_F;
            default: return (int)Constants.PlayerPosition.PLAYER_POS_ANY_MID;
        }
    }

    /// <summary>
    /// Short position name. A single position uses its own text ("position-short-" + bit number,
    /// 0 goalkeeper to 15 right forward); a mask covering more than one takes its area's text.
    /// </summary>
    public static string GetPlayerPositionString(int positionMask)
    {
        if (positionMask <= 0)
        {
            return "-";
        }
        if ((positionMask & (positionMask - 1)) == 0)
        {
            int bit = 0;
            while ((positionMask >> bit) != 1)
            {
                bit++;
            }
            return Translation.GetText("position-short-" + bit);
        }
        switch (GetPlayerBasicPosition(positionMask))
        {
            case 0: return Translation.GetText("position-short-0");
            case 1: return Translation.GetText("position-short-def");
            case 3: return Translation.GetText("position-short-fwd");
            default: return Translation.GetText("position-short-mid");
        }
    }

    public static string GetPlayerPositionString(GetPlayerPositionHistoryIndex position)
    {
        return GetPlayerPositionString(1 << (int)position);
    }

    /// <summary>
    /// The name of a player role code from Constants.GetAllPlayerDescriptions.
    /// </summary>
    public static string GetPlayerDescriptionString(int description)
    {
        return Translation.GetText("player-description-" + description);
    }

    public static string GetPreferredFootString(PreferredFoot foot)
    {
        switch (foot)
        {
            case PreferredFoot.Left: return Translation.GetText("foot-left");
            case PreferredFoot.Both: return Translation.GetText("foot-both");
            default: return Translation.GetText("foot-right");
        }
    }

    /// <summary>
    /// The months, from the start of the game (or the player's respawn) up to the given date, in
    /// which the player's projected overall rating changed, oldest first, each with its change day.
    /// </summary>
    public static List<PlayerRatingHistory> getPlayerRatingHistory(int playerID, DateTime date)
    {
        List<PlayerRatingHistory> history = new List<PlayerRatingHistory>();
        if (!PlayerData.PlayerExists(playerID))
        {
            return history;
        }
        DateTime from = PlayerData.GetPlayerRespawnDate(playerID);
        if (from == DateTime.MinValue || from < Game.instance.StartDate)
        {
            from = Game.instance.StartDate;
        }
        for (DateTime month = GetFirstOfMonthDate(from); month <= date; month = month.AddMonths(1))
        {
            int day = Math.Min(Math.Max(Player.GetRatingChangeDate(playerID, month.Year, month.Month), 1), DateTime.DaysInMonth(month.Year, month.Month));
            DateTime changeDate = new DateTime(month.Year, month.Month, day);
            if (changeDate <= from || changeDate > date)
            {
                continue;
            }
            int before = Player.GetRating(playerID, changeDate.AddDays(-1));
            int after = Player.GetRating(playerID, changeDate);
            if (before != after)
            {
                history.Add(new PlayerRatingHistory { date = changeDate, rating = after });
            }
        }
        return history;
    }

    /// <summary>
    /// Resets every year of the projected-rating cache to 0 for every player, so each player's
    /// projection is worked out again on its next use (after the daily rating changes).
    /// </summary>
    public static void ClearPlayerRatingCache()
    {
        Game game = Game.instance;
        for (int i = 0; i < game.playerRatingCache.Length; i++)
        {
            Dictionary<int, int> cache = new Dictionary<int, int>(game.g_PlayerData.Count);
            foreach (int playerID in game.g_PlayerData.Keys)
            {
                cache[playerID] = 0;
            }
            game.playerRatingCache[i] = cache;
        }
    }

    /// <summary>
    /// Cash for reaching a manager level: the level's listed cash (or 50,000 a level when none is
    /// listed), scaled by the reputation of the club's league (5,000 is average), to the nearest
    /// 10,000.
    /// </summary>
    public static int GetManagerLevelCashReward(int managerLevel, int leagueReputation)
    {
        ManagerLevelReward reward;
        int baseCash = 50000 * Math.Max(managerLevel, 1);
        if (Constants.CONST_MANAGER_LEVEL_REWARDS.TryGetValue(managerLevel, out reward) && reward.Cash > 0)
        {
            baseCash = reward.Cash;
        }
        double factor = Math.Min(Math.Max(leagueReputation / 5000d, 0.5d), 2d);
        return toNearest((int)(baseCash * factor), 10000);
    }

    public static string GetManagerLevelProgressText(int managerPoints, int managerLevel)
    {
        int[] levels = Constants.CONST_MANAGER_LEVEL_POINTS;
        if (managerLevel < 0 || managerLevel >= levels.Length)
        {
            return managerPoints.ToString();
        }
        return managerPoints + " / " + levels[managerLevel];
    }

    /// <summary>
    /// The league of the current season that was set up from this league data id, or null.
    /// </summary>
    public static League GetLeagueFromSeason(int leagueDataID)
    {
        return Game.instance.g_season.Leagues.FirstOrDefault(l => l.LeagueDataID == leagueDataID);
    }

    public static bool LeagueExistsInGameData(int leagueDataID)
    {
        return Game.instance.g_LeagueData.ContainsKey(leagueDataID);
    }

    /// <summary>
    /// The name of a fixture's competition: the league, the domestic cup of the country (the
    /// managed country when none is given), the continental competition, or the type's own name.
    /// </summary>
    public static string getCompetitionName(int competitionType, int competitionID, int countryID = -1)
    {
        switch (competitionType)
        {
            case Constants.CONST_COMPETITION_TYPE_LEAGUE:
                return LeagueData.GetName(competitionID);
            case Constants.CONST_COMPETITION_TYPE_CUP:
                if (countryID <= 0)
                {
                    countryID = Game.instance.ManagedCountry;
                }
                Cup cup = Game.instance.g_season.GetCup(countryID, competitionID);
                if (cup != null && !string.IsNullOrEmpty(cup.Name))
                {
                    return cup.Name;
                }
                CupData[] cups;
                if (Game.instance.g_CupData.TryGetValue(CountryData.GetCode(countryID), out cups) && competitionID >= 0 && competitionID < cups.Length
                    && cups[competitionID] != null && !string.IsNullOrEmpty(cups[competitionID].Name))
                {
                    return cups[competitionID].Name;
                }
                return CountryData.GetCupName(competitionID, CountryData.GetNationality(countryID));
            case Constants.CONST_COMPETITION_TYPE_CONTINENTAL:
                return ContinentalComp.GetName(competitionID);
            default:
                return GetCompetitionTypeName(competitionType);
        }
    }

    public static string GetCompetitionTypeName(int competitionType)
    {
        switch (competitionType)
        {
            case Constants.CONST_COMPETITION_TYPE_INTERNATIONAL: return Translation.GetText("world");
            case Constants.CONST_COMPETITION_TYPE_LEAGUE: return Translation.GetText("league");
            case Constants.CONST_COMPETITION_TYPE_CUP: return Translation.GetText("cup");
            case Constants.CONST_COMPETITION_TYPE_CONTINENTAL: return Translation.GetText("continental");
            default: return Translation.GetText("friendly");
        }
    }

    public static int toNearest(int value, int nearest)
    {
        if (nearest <= 0)
        {
            return value;
        }
        return (int)Math.Round(value / (double)nearest, MidpointRounding.AwayFromZero) * nearest;
    }

    #endregion

    #region Messages to the user and the developer

    public static void ShowToast(string text)
    {
        UI ui = UI.GetInstance();
        Toast toast = ui != null ? ui.getToast() : null;
        if (toast != null)
        {
            toast.ShowToast(text);
        }
        else
        {
            Debug.Log("Toast: " + text);
        }
    }

    public static void ShowSaveToastFailed()
    {
        UI ui = UI.GetInstance();
        Toast toast = ui != null ? ui.getSaveToast() : null;
        if (toast != null)
        {
            toast.ShowSaveToastFailed();
        }
    }

    public static void ShowSaveOutOfMemory()
    {
        ShowSaveToastFailed();
        ShowToast(Translation.GetText("msg-save-out-of-memory"));
    }

    public static bool WebRequestSuccessful(WWW www)
    {
        return www != null && www.isDone && string.IsNullOrEmpty(www.error);
    }

    /// <summary>
    /// Marks code whose original behaviour was not carried over; logged once per call site.
    /// </summary>
    public static void NotImplemented([CallerMemberName] string member = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
    {
        ReportUnported("not implemented", null, member, file, line);
    }

    public static void NotFullyPorted(string note = null, [CallerMemberName] string member = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
    {
        ReportUnported("not fully ported", note, member, file, line);
    }

    public static void Deprecated([CallerMemberName] string member = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
    {
        ReportUnported("deprecated", null, member, file, line);
    }

    static void ReportUnported(string what, string note, string member, string file, int line)
    {
        string where = System.IO.Path.GetFileName(file) + ":" + line + " " + member;
        lock (reportedUnported)
        {
            if (!reportedUnported.Add(where))
            {
                return;
            }
        }
        Debug.Log("Helpers: " + where + " is " + what + (string.IsNullOrEmpty(note) ? string.Empty : " (" + note + ")"));
    }

    #endregion
}
