/*
 * Keeps one league's table state in fixed 24-slot arrays and builds that league's season fixtures.
 * ClubID holds club IDs by slot, and ClubIX lists slots in table order. SortLeagueTables reorders
 * ClubIX, and GetCurrentTopClub reads position 0 through it. Init finds or inserts the League in
 * the shared season list, shuffles the slot order, and turns a round-robin pattern into Fixture
 * objects week by week. Along the way it moves matches off Saturday by country, rivalry or a
 * rotating club, steps around cup dates, a winter break and midweek rounds, and hands each fixture
 * to the season schedule.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

public class League
{
    public int Round = 1;
    /// <summary>
    /// Club IDs by slot; only the first NumClubs of the 24 entries are filled by Init.
    /// </summary>
    public int[] ClubID = new int[24];
    /// <summary>
    /// ClubIX[p] is the ClubID slot of the club at table position p, so ClubID[ClubIX[0]] is the
    /// leader. Init seeds it with a shuffled list.
    /// </summary>
    public int[] ClubIX = new int[24];
    public int NumClubs;
    public int AssocID;
    public int[] GamesPld = new int[24];
    public int[] GamesWon = new int[24];
    public int[] GamesDrawn = new int[24];
    public int[] GoalsFor = new int[24];
    public int[] GoalsAgainst = new int[24];
    public string[] Form = new string[24];
    public int LeagueDataID;
    public int Division;

    public League()
    {
        // Every Form entry starts as an empty string rather than null.
        for (int i = 0; i < 24; i++)
            Form[i] = string.Empty;
    }
    /// <summary>
    /// Bubble sort over positions: NumClubs passes, each swapping neighbours whenever
    /// Helpers.SortLeagueTables(league, d + 1, d) returns true, which moves the entry at d + 1
    /// ahead. Only ClubIX changes; the slot-indexed arrays stay in place. With fewer than two
    /// clubs, nothing runs.
    /// </summary>
    public static void SortLeagueTables(League league)
    {
        int count = league.NumClubs;

        for (int c = 0; c < count; c++)
        {
            for (int d = 0; d < (count - 1); d++)
            {
                if (Helpers.SortLeagueTables(league, d + 1, d))
                {
                    int swap = league.ClubIX[d + 1];
                    league.ClubIX[d + 1] = league.ClubIX[d];
                    league.ClubIX[d] = swap;
                }
            }
        }
    }
    /// <summary>
    /// Reuses or creates the League for g_LeagueData[leagueIndex] and schedules all of its league
    /// fixtures. The weeks run from 3 to numberOfWeeks minus 1. Example: 20 teams over 2 rounds
    /// gives 19 * 2 + 3 = 41, so weeks 3 to 40 hold 38 rounds of 10 matches.
    /// </summary>
    public static void Init(int leagueIndex, DateTime startdate, bool useInitialClubIDs)
    {
        System.Globalization.DateTimeFormatInfo dtfi = System.Globalization.DateTimeFormatInfo.CurrentInfo;
        System.Globalization.Calendar cal = dtfi.Calendar;
        Dictionary<int, LeagueData> leagueData = Game.instance.g_LeagueData;
        int numberOfHomeAwayGames = leagueData[leagueIndex].NumRounds;
        int numberOfTeamsInLeague = leagueData[leagueIndex].NumTeams;

        int j;
        League league = null;
        int nCorrListIndex = -1;
        List<League> Leagues = Game.instance.g_season.Leagues;
        // Leagues of one association stay together. A matching division is reused; otherwise
        // nCorrListIndex ends just after the last League of the same association, and the new
        // League is inserted there, or appended if none exists.
        for (j = 0; j < Leagues.Count; j++)
        {
            if (Leagues[j].AssocID == leagueData[leagueIndex].AssociationID)
            {
                if (Leagues[j].Division == leagueData[leagueIndex].Division)
                {
                    league = Leagues[j];
                    break;
                }
                nCorrListIndex = j + 1;
            }
        }
        if (league == null)
        {
            league = new League();
            if (nCorrListIndex != -1)
                Leagues.Insert(nCorrListIndex, league);
            else
                Leagues.Add(league);
        }
        league.Division = leagueData[leagueIndex].Division;
        league.AssocID = leagueData[leagueIndex].AssociationID;

        // The break is capped at 8 weeks, and a length of 0 or less means no break. SeasonOneBreak
        // is compared below with the calendar week number of fixtureDate.
        var seasonOneBotherLength = Math.Min(leagueData[leagueIndex].SeasonOneBreakLength, 8);
        var seasonOneBotherWeek = leagueData[leagueIndex].SeasonOneBreak;
        var breakNeeded = false;
        var breakPerformed = false;
        if (seasonOneBotherLength > 0)
            breakNeeded = true;

        // An odd team count is only logged; scheduling carries on.
        if (numberOfTeamsInLeague % 2 != 0)
            UnityEngine.Debug.LogError("LEAGUE_init() - ERROR - League :" + leagueIndex + " has " + numberOfTeamsInLeague + " teams!!");

        // ClubIX gets the shuffled list, which serves both as the first table order and as the
        // random draw; its values index the 24-entry local map below.
        List<int> testClubs = Helpers.CreateRangedList(numberOfTeamsInLeague);
        testClubs.Shuffle();
        testClubs.CopyTo(league.ClubIX);

        //Change Order of Clubs
        if (useInitialClubIDs)
        {
            for (int r = 0; r < numberOfTeamsInLeague; r++)
            {
                league.ClubID[r] = leagueData[leagueIndex].ClubIDs[r];
            }
        }
        league.NumClubs = numberOfTeamsInLeague;

        // Maps fixture team number to club ID. The club in slot i plays as team ClubIX[i] in the
        // pattern, so the shuffle decides who meets whom in which week.
        int[] ClubID = new int[league.ClubID.Length];
        for (int i = 0; i < numberOfTeamsInLeague; i++)
        {
            ClubID[league.ClubIX[i]] = league.ClubID[i];
        }

        var fixtures = Fixture.GetFixtureArray(numberOfTeamsInLeague, numberOfHomeAwayGames);
        int numberOfWeeks = ((numberOfTeamsInLeague - 1) * numberOfHomeAwayGames) + 3;
        int matchesInWeek = numberOfTeamsInLeague / 2;
        var fixtureDate = startdate.AddHours(15);
        int it1 = 0;
        int it2 = 1;
        int matchesSaturday = 0;
        int matchesSunday = 0;
        int matchesMonday = 0;
        bool skipDay = false;
        int criticalWeeingFix = 0;

        // The first round falls 21 days after startdate, at 15:00.
        fixtureDate = fixtureDate.AddDays(21);
        bool isLastWeek = false;
    
        // Calculate how many rounds of cup are needed
        int numberOfCupRounds = 0;
        // The cup size counts the clubs of every league in the same association. The round count
        // is ceil(log2(teams)); for example, 92 clubs gives log2 ≈ 6.52, so 7 rounds.
        int teamsInCup = 0;
        foreach (var data in Game.instance.g_LeagueData)
        {
            var leagueDataCup = data.Value;
            if (leagueDataCup.AssociationID == leagueData[leagueIndex].AssociationID)
            {
                teamsInCup += leagueDataCup.ClubIDs.Count;
            }
        }

        numberOfCupRounds = (int)Math.Ceiling(Math.Log(teamsInCup) / Math.Log(2));

        //Get when the first cup round occur
        DateTime firstCupRoundDate = Cup.GetMainCupFirstRoundDate(leagueData[leagueIndex].AssociationID, numberOfCupRounds);
        //Get all the dates needed
        List<DateTime> cupRoundDates = new List<DateTime>() { firstCupRoundDate.Date };
        // Each round date is derived from the previous one.
        for (int i = cupRoundDates.Count; i < numberOfCupRounds; i++)
        {
            cupRoundDates.Add(Cup.GetMainCupNextRoundDate(cupRoundDates[i - 1]).Date);
        }

        //Fixture Creation
        var nWeeks = numberOfWeeks;

        for (int nWeek = 3; nWeek < nWeeks; nWeek++)
        {
            if (nWeek == nWeeks - 1)
            {
                isLastWeek = true;
            }

            // A week that lands on a cup-round date is pushed back by whole weeks, which also
            // shifts every later week.
            while (cupRoundDates.Contains(fixtureDate.Date))
                fixtureDate = fixtureDate.AddDays(7);

            // Resets the kick-off to 15:00, undoing the 20:00 set for a midweek round.
            fixtureDate = new DateTime(fixtureDate.Year, fixtureDate.Month, fixtureDate.Day, 15, 0, 0);

            matchesSaturday = 0;
            matchesSunday = 0;
            matchesMonday = 0;

            for (int nMatch = 0; nMatch < matchesInWeek; nMatch++)
            {
                Fixture newFix = new Fixture();
                newFix.countryid = league.AssocID;
                newFix.possession[0] = 0;
                newFix.possession[1] = 0;
                newFix.dateoffset = nWeek + 1;
                newFix.competitiontype = Constants.CONST_COMPETITION_TYPE_LEAGUE;
                newFix.competitionid = leagueIndex;
                // The pattern's row is nWeek minus 3, because the weeks start at 3.
                newFix.clubid[0] = ClubID[fixtures[nWeek - 3][nMatch][0]];
                newFix.clubid[1] = ClubID[fixtures[nWeek - 3][nMatch][1]];
                newFix.injury = new List<Injury>();
                newFix.red = new List<GameEvent>();
                newFix.yellow = new List<GameEvent>();
                newFix.sub = new List<Sub>();
                newFix.assist = new List<Assist>();
                newFix.goal = new List<Goal>();
                newFix.Time = fixtureDate;

                // In the final week, every match moves one day later, together, and skips the
                // Saturday rules.
                if (isLastWeek)
                {
                    newFix.Time = fixtureDate.AddDays(1);
                }
                else if(fixtureDate.DayOfWeek == DayOfWeek.Saturday)
                {
                    var offsetInfo = ChangeFixtureDay(Game.instance.g_CountryData[league.AssocID].Code, matchesSaturday, matchesSunday, matchesMonday);     

                    if(offsetInfo.NeedDiffDay)
                    {
                        // Kick-off is fixtureDate at 15:00 plus Offset days plus (KickOffHour −
                        // 15) hours; for example, Offset 2 with hour 20 gives Monday 20:00. The
                        // counters feed the next call.
                        newFix.Time = fixtureDate.AddDays(offsetInfo.Offset).AddHours(offsetInfo.KickOffHour - 15);

                        switch (offsetInfo.Offset)
                        {
                            case 0:
                                matchesSaturday++;
                                break;
                            case 1:
                                matchesSunday++;
                                break;
                            case 2:
                                matchesMonday++;
                                break;
                            default:
                                break;
                        }
                    }
                    else if (fixtureDate.DayOfWeek == DayOfWeek.Saturday)
                    {
                        // Without country rules, a match involving the club in slot it1, or any
                        // rivals' match, goes to Sunday 16:00. Otherwise, one involving slot it2
                        // goes to Monday 20:00, and the rest stay on Saturday at 15:00.
                        if (newFix.clubid[0] == league.ClubID[it1] || newFix.clubid[1] == league.ClubID[it1] || 
                            (Club.AreRivals(newFix.clubid[0], newFix.clubid[1]) && fixtureDate.DayOfWeek == DayOfWeek.Saturday))
                        {
                            newFix.Time = fixtureDate.AddDays(1).AddHours(1);
                        }
                        else if (newFix.clubid[0] == league.ClubID[it2] || newFix.clubid[1] == league.ClubID[it2])
                        {
                            newFix.Time = fixtureDate.AddDays(2).AddHours(5);
                        }
                    }

                }
                else if (fixtureDate.DayOfWeek == DayOfWeek.Wednesday)
                {
                    // A midweek round was reset to 15:00 at the top of the week, so 5 hours gives
                    // 20:00.
                    newFix.Time = newFix.Time.AddHours(5);
                }

                // The stadium is the home club's (clubid[0]).
                newFix.stadiumid = Club.GetStadiumDataID(newFix.clubid[0]);

                // Christmas Day fixtures move to a neighbouring day and take that day's national
                // kick-off hour. Saturday goes to Sunday, Sunday goes back to Saturday, Monday
                // goes back two days, and Wednesday goes to Thursday at the same time. Example:
                // Saturday at 15:00 with a Sunday hour of 16 becomes the 26th at 16:00.
                if (newFix.Time.Month == 12 && newFix.Time.Day == 25)
                {
                    int oldTime = 0;
                    int newTime = 0;
                    if (newFix.Time.DayOfWeek == DayOfWeek.Saturday)
                    {
                        oldTime = newFix.Time.Hour;
                        newTime = Game.instance.g_season.Schedule.getCountryKickOffTime(newFix.countryid, DayOfWeek.Sunday);
                        newFix.Time = newFix.Time.AddDays(1).AddHours(newTime - oldTime);
                    }
                    else if (newFix.Time.DayOfWeek == DayOfWeek.Sunday)
                    {
                        oldTime = newFix.Time.Hour;
                        newTime = Game.instance.g_season.Schedule.getCountryKickOffTime(newFix.countryid, DayOfWeek.Saturday);
                        newFix.Time = newFix.Time.AddDays(-1).AddHours(newTime - oldTime);
                    }
                    else if (newFix.Time.DayOfWeek == DayOfWeek.Monday)
                    {
                        oldTime = newFix.Time.Hour;
                        newTime = Game.instance.g_season.Schedule.getCountryKickOffTime(newFix.countryid, DayOfWeek.Saturday);
                        newFix.Time = newFix.Time.AddDays(-2).AddHours(newTime - oldTime);
                    }
                    else if (newFix.Time.DayOfWeek == DayOfWeek.Wednesday)
                    {
                        newFix.Time = newFix.Time.AddDays(1);
                    }
                }

                Game.instance.g_season.Schedule.AddFixture(newFix, newFix.Time, true);
            }
            // it1 and it2 step through the slots one apart, so a different club gets the Sunday or
            // Monday move each week.
            if (++it1 == numberOfTeamsInLeague) it1 = 0;
            if (++it2 == numberOfTeamsInLeague) it2 = 0;

            int LeagueCalendarWeek = cal.GetWeekOfYear(fixtureDate, dtfi.CalendarWeekRule, dtfi.FirstDayOfWeek);
            // The break happens at most once, when fixtureDate's week number, which depends on the
            // current culture's calendar rules, equals SeasonOneBreak. It adds its weeks on top of
            // the normal advance below.
            if (breakNeeded && !breakPerformed && cal.GetWeekOfYear(fixtureDate, dtfi.CalendarWeekRule, dtfi.FirstDayOfWeek) == seasonOneBotherWeek)
            {
                fixtureDate = fixtureDate.AddDays(seasonOneBotherLength * 7);
                breakPerformed = true;
            }

            // Division 0 always advances a plain week.
            if (league.Division > 0)
            {
                // The week after a Wednesday round, adding 3 days returns to Saturday.
                if (skipDay)
                {
                    skipDay = false;
                    fixtureDate = fixtureDate.AddDays(3);
                }
                else
                {
                    // step sets where midweek rounds may start: only when nWeek is above nWeeks /
                    // step. With 20 clubs over 2 rounds, that is week 21 onward (41 / 2 = 20).
                    // With 16 clubs, nWeeks is 33, the bound is never passed, and no midweek round
                    // occurs.
                    int step = 2; // 2 steps: begin + finish
                    if (league.NumClubs > 20)
                        step = 3; // EXTRA STEP
                    else if (league.NumClubs < 18)
                        step = 1; // FEWER STEP

                    if (nWeek > nWeeks / step)
                    {
                        int weekNum = fixtureDate.GetWeekOfMonth();
                        // Search Wednesday in week
                        DateTime dateSearchWedd = fixtureDate;
                        while (dateSearchWedd.DayOfWeek != DayOfWeek.Wednesday)
                            dateSearchWedd = dateSearchWedd.AddDays(1);

                        // A midweek round is taken when the Wednesday on or after fixtureDate is
                        // its month's first Wednesday, or its fourth when there are more than 20
                        // clubs and Division is not 1.
                        DateTime dtFirstWedd = Helpers.GetNthDayOfMonth(1, DayOfWeek.Wednesday, dateSearchWedd.Month, dateSearchWedd.Year);
                        DateTime dtFourthWedd = Helpers.GetNthDayOfMonth(4, DayOfWeek.Wednesday, dateSearchWedd.Month, dateSearchWedd.Year);

                        // Select Wednesday weeks
                        if (dtFirstWedd.Date == dateSearchWedd.Date || (dtFourthWedd.Date == dateSearchWedd.Date && league.Division != 1 && step == 3))
                        {
                            if (nWeek == (nWeeks - 2)) // Penultimate week -> last is + 7 always
                                fixtureDate = fixtureDate.AddDays(7);
                            else
                            {
                                // The move to Wednesday 20:00 assumes a Saturday start, so
                                // skipDay's 3 days land back on Saturday.
                                while (fixtureDate.DayOfWeek != DayOfWeek.Wednesday)
                                {
                                    fixtureDate = fixtureDate.AddDays(1);
                                }
                                fixtureDate = new DateTime(fixtureDate.Year, fixtureDate.Month, fixtureDate.Day, 20, 0, 0);
                                skipDay = true;
                                criticalWeeingFix++;
                            }
                        }
                        else
                            fixtureDate = fixtureDate.AddDays(7);
                    }
                    else
                        fixtureDate = fixtureDate.AddDays(7);
                }
            }
            else
                fixtureDate = fixtureDate.AddDays(7);
        }

        // This ID is set last; GetCurrentTopClub matches on it.
        league.LeagueDataID = leagueIndex;
    }

    public struct ChangeFixtureDayInfo
    {
        public int Offset;
        public bool NeedDiffDay;
        public int KickOffHour;
    }

    /// <summary>
    /// For "ITA", the first two matches play Saturday at 17:00 and the rest Sunday at 15:00. For
    /// "ESP", ten matches become Monday 20, 20; Saturday 16, 20, 16, 20; Sunday 12, 20, 12, 20. Any
    /// other code returns NeedDiffDay false with KickOffHour 0. The counts come from the caller,
    /// which must increment them.
    /// </summary>
    public static ChangeFixtureDayInfo ChangeFixtureDay(string countryCode, int numSatFix, int numSunFix, int numMonFix)
    {
        ChangeFixtureDayInfo offsetInfo = new ChangeFixtureDayInfo();
        offsetInfo.Offset = 0;
        offsetInfo.NeedDiffDay = false;

        switch (countryCode)
        {
            case "ITA":
                if (numSatFix < 2)
                {
                    offsetInfo.Offset = 0;
                    offsetInfo.KickOffHour = 17;
                }
                else
                {
                    offsetInfo.Offset = 1;
                    offsetInfo.KickOffHour = 15;
                }
                offsetInfo.NeedDiffDay = true;
                break;
            case "ESP":
                if (numMonFix < 2)
                {
                    offsetInfo.Offset = 2;
                    offsetInfo.KickOffHour = 20;
                }
                else if (numSatFix < 4)
                {
                    offsetInfo.Offset = 0;
                    offsetInfo.KickOffHour = numSatFix % 2 == 0 ? 16 : 20;
                }
                else
                {
                    offsetInfo.Offset = 1;
                    offsetInfo.KickOffHour = numSunFix % 2 == 0 ? 12 : 20;
                }
                offsetInfo.NeedDiffDay = true;
                break;
        }

        return offsetInfo;
    }

    public static int GetCurrentTopClub(int leagueID)
    {
        // Returns the position-0 club of the last League whose LeagueDataID matches, or 0 if none
        // does. The result reflects standings only after SortLeagueTables has run.
        int topClubId = 0;
        foreach (League league in Game.instance.g_season.Leagues)
        {
            if (league.LeagueDataID == leagueID)
            {
                topClubId = league.ClubID[league.ClubIX[0]];
            }
        }

        return topClubId;
    }

    public struct ClubValue
    {
        public int ClubID;
        public int Value;
    }

    /// <summary>
    ///  Get only first division clubs sorted by squad value descending
    /// </summary>
    public static List<int> GetClubsByValue(int leagueID)
    {
        // Takes the association's clubs whose division on the current date equals the league's
        // Division minus 1. Each club's value is its players' values summed after truncating each
        // to int, and the clubs are ordered by CustomSort.ClubSortByValue.
        List<ClubValue> clubValues = new List<ClubValue>();
        var assocClubs = Association.GetClubList(Game.instance.g_LeagueData[leagueID].AssociationID);
        var firstDivisonClubs = new List<int>();
        foreach (var club in assocClubs)
        {
            if (Club.GetDivision(club, Game.instance.CurrentDate) == Game.instance.g_LeagueData[leagueID].Division - 1)
            {                
                firstDivisonClubs.Add(club);
            }
        }
        for (int i = 0; i < firstDivisonClubs.Count; i++)
        {
            int clubValue = 0;
            var clubPlayers = Club.GetPlayers(firstDivisonClubs[i]);
            foreach (var player in clubPlayers)
            {
                clubValue += (int)Player.GetValue(player, false, Game.instance.CurrentDate);
            }
            clubValues.Add(new ClubValue() { ClubID = firstDivisonClubs[i], Value = clubValue });
        }

        clubValues.Sort(CustomSort.ClubSortByValue);

        List<int> result = new List<int>();
        foreach (var item in clubValues)
        {
            result.Add(item.ClubID);
        }
        return result;
    }

    //Get Average club rep on a certain League
    public static int GetAverageClubReputation(int leagueId)
    {
        var leagueData = Game.instance.g_LeagueData;
        int averageReputation = 0;
        
        if (leagueData.ContainsKey(leagueId))
        {
            foreach (int clubID in leagueData[leagueId].ClubIDs)
            {
                averageReputation += Club.GetReputation(clubID);
            }
            
            // The mean uses Math.Round's default to-even rounding, so 72.5 becomes 72. An unknown
            // leagueId returns 0.
            return (int)Math.Round((double)averageReputation / leagueData[leagueId].ClubIDs.Count);            
        }

        return 0;
    }
}
