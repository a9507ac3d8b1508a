/*
 * Drives the career through the host's typed commands and checks the game's state in between.
 * PlayOn is the engine: each step it answers whatever is active (the live match's tactics or end
 * button, the match preview, the report, a refused lineup, a cup draw), otherwise presses
 * Continue, and stops when a predicate holds. Career.Ready calls PlayOn as well. Tests in this
 * class share one career, so each predicate is written to hold from wherever the earlier tests
 * left the season.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The career loop: a new career, Continue through the matchdays, the league table.
public class CoreTests
{
    /// <summary>
    /// Career.Start makes a new career only when the previous test class was a different one, so
    /// these tests share one career in whatever order xUnit runs them.
    /// </summary>
    public CoreTests() { Career.Start(); }

    /// <summary>
    /// GameObject.Find returns only active objects, so this checks that a path is both present and
    /// shown.
    /// </summary>
    static bool Active(string path) { return GameObject.Find(path) != null; }

    /// <summary>The active button under a screen that finishes what it shows (a draw).</summary>
    static GameObject Finish(string screen)
    {
        // Takes the first child button that has a click listener and a name containing Finish or
        // Complete. It returns null when there is none, and the pattern test in PlayOn then falls
        // through to Continue.
        return GameObject.Find(screen).GetComponentsInChildren<UnityEngine.UI.Button>()
            .Where(b => b.onClick.ListenerCount > 0 && (b.name.Contains("Finish") || b.name.Contains("Complete")))
            .Select(b => b.gameObject).FirstOrDefault();
    }

    /// <summary>Answers what the game asks (draws, previews, the live match, reports) and presses Continue, until done() holds.</summary>
    internal static void PlayOn(Func<bool> done, int steps = 400)
    {
        // done() is checked before every step, so nothing is clicked when it already holds. Each
        // iteration issues exactly one command, and steps caps the count (400 by default).
        for (int i = 0; i < steps && !done(); i++)
        {
            // A live match is checked before any GameCanvas screen, so its overlay is always
            // answered first.
            if (Active("/OverlayCanvasMatch"))
            {
                // The match's tactics screen is confirmed first. The end button is clicked only
                // once it has a listener, otherwise the host's wait 30 lets the match run on. When
                // the button is missing, the ?. chain gives null, and null > 0 is false.
                if (Active("/OverlayCanvasMatch/TacticsScreenMatch")) Career.Do("click OverlayCanvasMatch/TacticsScreenMatch/ConfirmBtn");
                else if (GameObject.Find("/OverlayCanvasMatch/MatchOverlay/EndContinueButton")?.GetComponent<UnityEngine.UI.Button>().onClick.ListenerCount > 0)
                    Career.Do("click OverlayCanvasMatch/MatchOverlay/EndContinueButton");
                else Career.Do("wait 30");
            }
            else if (Active("/GameCanvas/matchPreviewScreen/TopPanel/PlayMatch")) Career.Do("click GameCanvas/matchPreviewScreen/TopPanel/PlayMatch");
            else if (Active("/GameCanvas/matchReportScreen/TopPanel/ContinueBtn")) Career.Do("click GameCanvas/matchReportScreen/TopPanel/ContinueBtn");
            else if (Active("/GameCanvas/tacticsScreen") && Game.instance.g_matchday_flowpos == 3 && !Matchday.ValidateTactics().success)
            {
                // Reached only at flow position 3 with a lineup the check refuses. Auto-pick is
                // tried first, and the swap runs only if the check still fails afterwards.
                Career.Do("click GameCanvas/tacticsScreen/AutoPickButton");
                if (!Matchday.ValidateTactics().success) SwapOutUnavailable();
            }
            else if (Active("/GameCanvas/cupDrawScreen") && Finish("cupDrawScreen") is GameObject finish) Career.Do("click " + Host.PathOf(finish));
            else Career.Do("click OverlayCanvas/TopBar/ContinueBtn");
        }
        // When the step budget runs out first, this turns a stuck screen into a failed assertion
        // instead of an endless loop.
        Assert.True(done());
    }

    /// <summary>
    /// Auto-pick can leave in a player the match day check refuses (a continental ban, or an injured
    /// player put in for a goalkeeper); the user swaps each for a squad player who can play.
    /// </summary>
    static void SwapOutUnavailable()
    {
        ManagedClub club = Career.Mine;
        Fixture next = Game.instance.GetNextFixture(club.ClubID).fixture;
        // A player is available when he is not injured on the current date and not suspended for
        // the next fixture's competition type and id, looked up under his own association.
        Func<int, bool> available = p => !Player.IsInjured(p, Game.instance.CurrentDate)
            && !Player.IsSuspended(p, Player.GetAssociationID(p), next.competitiontype, next.competitionid);
        // Replaces only the refused entries, in place in the club's Lineup array, and leaves every
        // other slot as it was.
        for (int i = 0; i < club.Lineup.Length; i++)
        {
            if (available(club.Lineup[i])) continue;
            // Position 1 counts as a keeper. Candidates of the same kind sort first, so a refused
            // keeper gets an available keeper when the squad has one.
            bool keeper = Player.GetPosition(club.Lineup[i]) == 1;
            // Players already in the lineup, including ones just swapped in, are excluded, so no
            // player fills two slots. OrderBy is stable, so squad order breaks ties.
            int spare = Club.GetPlayers(club.ClubID).Where(p => !club.Lineup.Contains(p) && available(p))
                .OrderBy(p => (Player.GetPosition(p) == 1) == keeper ? 0 : 1).FirstOrDefault();
            // FirstOrDefault gives 0 when no squad player is free, and the slot is then left
            // unchanged.
            if (spare != 0) club.Lineup[i] = spare;
        }
    }

    [Fact]
    public void FirstLeagueMatchdayShowsInTheLeagueTable()
    {
        int club = Career.Mine.ClubID;
        // Rescans every schedule entry's fixtures on each call, so the predicate sees the club's
        // first played league fixture as soon as it exists.
        Func<Fixture> played = () => Game.instance.g_season.Schedule.schedule.List.SelectMany(s => s.Fixtures)
            .FirstOrDefault(f => Fixture.IsLeague(f) && Fixture.IsPlayed(f) && Fixture.IsFixtureForClub(f, club));
        PlayOn(() => played() != null);
        // Waits for the report to close and the top bar to return before the table is read.
        PlayOn(() => Active("/OverlayCanvas/TopBar") && !Active("/GameCanvas/matchReportScreen"));

        Fixture f = played();
        // clubid and score share indices, so us selects the user club's side. Example: with
        // clubid[1] == club and score 1:2, us is 1, 2 > 1, and points is 3.
        int us = f.clubid[0] == club ? 0 : 1;
        int points = f.score[us] > f.score[1 - us] ? 3 : f.score[us] == f.score[1 - us] ? 1 : 0;
        Career.Do("click OverlayCanvas/TopBar/Home");
        string table = Career.Screen("GameCanvas/overviewScreen/OverviewContainer2/LeagueTable");
        // Drops the lines before the first row and rejoins the rest. Splitting on LeagueTableRow
        // then gives one chunk per row, and the chunk quoting the club's name is its row.
        string row = table.Split('\n').SkipWhile(l => !l.Contains("LeagueTableRow")).Aggregate("", (a, l) => a + l + "\n");
        string mine = row.Split(new[] { "LeagueTableRow" }, StringSplitOptions.None).First(r => r.Contains("\"" + Club.GetName(club) + "\""));
        // Both expected values come from that single fixture: one game played, and the 3, 1 or 0
        // points computed above.
        Assert.Contains("games-played \"1\"", mine);
        Assert.Contains("points \"" + points + "\"", mine);
    }

    /// <summary>The season's fixtures with their results, the league tables and the injuries, as text.</summary>
    static string SeasonAndInjuries()
    {
        // Builds one line per fixture (both club ids, the time in round-trip format, the score),
        // then one per league with each club's won, drawn, for and against in table order, then
        // one per injured player sorted by id. Two snapshots are equal only if all of this
        // matches.
        Game g = Game.instance;
        InjuredPlayers injured = g.g_injuredPlayers;
        return string.Join("\n", g.g_season.Schedule.schedule.List.SelectMany(s => s.Fixtures)
            .Select(f => f.clubid[0] + "-" + f.clubid[1] + " " + f.Time.ToString("o") + " " + f.score[0] + ":" + f.score[1])
            .Concat(g.g_season.Leagues.Select(l => string.Join(",", l.ClubIX.Take(l.NumClubs).Select(i => l.ClubID[i] + ":" + l.GamesWon[i] + "/" + l.GamesDrawn[i] + "/" + l.GoalsFor[i] + "/" + l.GoalsAgainst[i]))))
            .Concat(injured.InjuryStart.Keys.OrderBy(p => p).Select(p => p + " " + string.Join(",", injured.InjuryStart[p].List)
                + " " + string.Join(",", injured.InjuryEnd[p].List) + " " + string.Join(",", injured.InjuryType[p].List))));
    }

    [Fact]
    public void SavedCareerLoadsBackWithTheSameClubDateAndBalance()
    {
        // Played league games and an injury give the season and the injuries something to keep.
        PlayOn(() => Game.instance.g_season.Schedule.schedule.List.SelectMany(s => s.Fixtures).Any(f => Fixture.IsLeague(f) && Fixture.IsPlayed(f))
            && Game.instance.g_injuredPlayers.InjuryStart.Count > 0);
        // The date and balance are read only once no match or report is open.
        PlayOn(() => Active("/OverlayCanvas/TopBar") && !Active("/OverlayCanvasMatch") && !Active("/GameCanvas/matchReportScreen"));
        ManagedClub club = Career.Mine;
        int clubId = club.ClubID;
        // Balance is compared as a long, so only its whole part is checked.
        long balance = (long)club.Balance;
        DateTime date = Game.instance.CurrentDate;
        string season = SeasonAndInjuries();
        // Staff are listed as id:type pairs. The NotEmpty check keeps the comparison from passing
        // on two empty lists.
        Func<string> staff = () => string.Join(",", Club.GetStaff(clubId).Select(s => s + ":" + Staff.GetType(s)));
        string staffBefore = staff();
        Assert.NotEmpty(staffBefore);
        const string settings = "OverlayCanvas/ModalPanel(Clone)/SettingsModal/BottomPanel/SettingsContents/";
        Career.Do("click OverlayCanvas/SideBar/Menu/Settings");
        Career.Do("click " + settings + "Save/Button");
        // The load further down picks slot 3, so this click is the save that is read back.
        Career.Do("click OverlayCanvas/ModalPanel(Clone)/SaveLoadModal(Clone)/BottomPanel/Slots/Slot3");
        // The career's first slot is used: saving over it asks, and the confirmation closes.
        Career.Do("click OverlayCanvas/ModalPanel(Clone)/SaveLoadModal(Clone)/BottomPanel/Slots/Slot0");
        Career.Do("click OverlayCanvas/ModalPanel(Clone)/ConfirmModal(Clone)/BottomPanel/ConfirmBtn");
        // The confirm modal being gone shows the overwrite was accepted.
        Assert.False(Active("/OverlayCanvas/ModalPanel(Clone)/ConfirmModal(Clone)"));
        Career.Exit();
        Assert.True(Active("/GameCanvas/SplashLoadingScreen/BackPanel/LoadGameButton"));
        Career.Do("click GameCanvas/SplashLoadingScreen/BackPanel/LoadGameButton");
        // PickSlot also confirms, in case the load asks first.
        Career.PickSlot(3);

        // Read again after loading, so every value compared below comes from the loaded game.
        club = Career.Mine;
        Assert.Equal(clubId, club.ClubID);
        Assert.Equal(balance, (long)club.Balance);
        Assert.Equal(date, Game.instance.CurrentDate);
        Assert.Equal(season, SeasonAndInjuries());
        Assert.Equal(staffBefore, staff());
        Assert.Contains(Club.GetName(clubId), Career.Screen("OverlayCanvas/TopBar/TeamName"));
    }

    [Fact]
    public void FacebookLoginDoublesTheSaveSlots()
    {
        const string slots = "OverlayCanvas/ModalPanel(Clone)/SaveLoadModal(Clone)/BottomPanel/Slots";
        const string settings = "OverlayCanvas/ModalPanel(Clone)/SettingsModal/BottomPanel/SettingsContents/";
        // Opens Settings > Save and counts the active Slot objects among indices 0 to
        // SAVE_GAME_NUM_SLOTS - 1. It then closes all modals, so it can be called again later.
        Func<int> offered = () =>
        {
            Career.Do("click OverlayCanvas/SideBar/Menu/Settings");
            Career.Do("click " + settings + "Save/Button");
            int n = Enumerable.Range(0, Constants.SAVE_GAME_NUM_SLOTS).Count(i => Active("/" + slots + "/Slot" + i));
            ModalController.Instance().CloseAllModals();
            return n;
        };
        // Four slots are expected before login and eight after.
        Assert.Equal(4, offered());

        Career.Exit();
        // The login button is on the start screen, so the career is exited first. Success shows as
        // the connect panel hidden and a stored id other than the "0" default.
        Career.Do("click GameCanvas/SplashLoadingScreen/FacebookConnect/FBButton");
        Assert.False(Active("/GameCanvas/SplashLoadingScreen/FacebookConnect"));
        Assert.NotEqual("0", PlayerPrefs.GetString("preffacebookid", "0"));

        // Continue reopens the career that was just exited.
        Career.Do("click GameCanvas/SplashLoadingScreen/BackPanel/ContinuePanel/ContinueGameButton");
        Assert.Equal(8, offered());
    }

    [Fact]
    public void MonthlyAwardsArriveOnAMonthsFirstDayAfterLeagueMatchesAndTheFirstFourWeeks()
    {
        MonthlyAwardsArrive();
    }

    /// <summary>Plays past the season's first league match of the club and four weeks into the career; the next month's first day brings the awards.</summary>
    static void MonthlyAwardsArrive()
    {
        int club = Career.Mine.ClubID;
        PlayOn(() => Game.instance.g_season.Schedule.schedule.List.SelectMany(s => s.Fixtures)
            .Any(f => Fixture.IsLeague(f) && Fixture.IsPlayed(f) && Fixture.IsFixtureForClub(f, club)));
        // Starts from the later of today and 28 days after the career's start. Example: start 1
        // July and today 10 August give from = 10 August and first = 1 September.
        DateTime from = new[] { Game.instance.CurrentDate, Game.instance.StartDate.AddDays(28) }.Max();
        DateTime first = new DateTime(from.Year, from.Month, 1).AddMonths(1);
        // Plays until at least an hour into that first day.
        PlayOn(() => Game.instance.CurrentDate >= first.AddHours(1));

        // Only messages dated exactly that day count, so awards from earlier months cannot satisfy
        // the check.
        var awards = Career.Mine.messages.Where(m => m.Date.Date == first).Select(m => m.Type).ToList();
        Assert.Contains(Constants.CONST_MESSAGE_TYPE_MANAGER_MONTH, awards);
        Assert.Contains(Constants.CONST_MESSAGE_TYPE_TEAM_MONTH, awards);
        Assert.Contains(Constants.CONST_MESSAGE_TYPE_PLAYER_MONTH, awards);
        // One manager a division (numbered from 0), each of a club in it.
        ManagerList managers = Game.instance.g_ManagersOfTheMonth[first.AddMonths(-1).Month];
        // Indexed by the month just ended (first = 1 September reads index 8). Exactly two entries
        // are expected, for divisions 0 and 1.
        Assert.Equal(new[] { 0, 1 }, managers.List.Select(m => m.division).OrderBy(d => d));
        Assert.All(managers.List, m => Assert.Equal(m.division, Club.GetDivision(m.clubID)));
    }

    /// <summary>
    /// Finds the league among the season's leagues by the user club's association and the division
    /// number.
    /// </summary>
    static League Division(int d)
    {
        int eng = Career.Mine.AssociationID;
        return Game.instance.g_season.Leagues.First(l => l.AssocID == eng && l.Division == d);
    }

    [Fact]
    public void SeasonEndPromotesTheTopTwoAndRelegatesTheBottomTwo()
    {
        string season = Game.instance.g_season.SeasonID;
        int[] top = null, second = null;
        // Collects (type, day) pairs of the monthly manager and player awards over the whole run.
        // The predicate reruns every step, and the set drops the repeats.
        var monthly = new HashSet<(int type, DateTime day)>();
        PlayOn(() =>
        {
            monthly.UnionWith(Career.Mine.messages.Where(m => m.Type == Constants.CONST_MESSAGE_TYPE_MANAGER_MONTH || m.Type == Constants.CONST_MESSAGE_TYPE_PLAYER_MONTH)
                .Select(m => (m.Type, m.Date.Date)));
            // A new SeasonID ends the loop before the table is read again, so top and second keep
            // the previous season's last snapshot.
            if (Game.instance.g_season.SeasonID != season) return true;
            League one = Division(1), two = Division(2);
            // A snapshot is taken only after a division 1 game is played, so a table with no games
            // played does not replace the final one.
            if (one.GamesPld.Take(one.NumClubs).Sum() > 0)
            {
                // The table as it stands; the last one taken before the new season is the final table.
                top = one.ClubIX.Take(one.NumClubs).Select(ix => one.ClubID[ix]).ToArray();
                second = two.ClubIX.Take(two.NumClubs).Select(ix => two.ClubID[ix]).ToArray();
            }
            return false;
        }, 20000);
        // Null means no division 1 game was ever seen before the season changed.
        Assert.NotNull(top);
        // The new divisions are compared as sets, so their order does not matter.
        var newTop = Division(1).ClubID.Take(Division(1).NumClubs).ToHashSet();
        var newSecond = Division(2).ClubID.Take(Division(2).NumClubs).ToHashSet();
        // Division 1 keeps all but its last two clubs and gains division 2's top two. With 20
        // clubs, that is old places 1 to 18 plus the other table's first two.
        Assert.Equal(top.Take(top.Length - 2).Concat(second.Take(2)).ToHashSet(), newTop);
        Assert.Equal(second.Skip(2).Concat(top.Skip(top.Length - 2)).ToHashSet(), newSecond);
        // The golden boot goes to the top outfield scorers, the golden glove to the goalkeepers with most clean sheets.
        Func<int, List<GoldenAwardsPlayer>> winners = type => ((Dictionary<int, List<GoldenAwardsPlayer>>)Career.Mine.messages
            .Last(m => m.Type == type).Params[0]).Values.SelectMany(w => w).ToList();
        // winners casts Params[0] of the latest message of that type to a dictionary of lists and
        // flattens it into one list.
        Assert.NotEmpty(winners(Constants.CONST_MESSAGE_TYPE_GOLDEN_BOOT));
        // An even position counts as outfield here, and the golden glove check below needs an odd
        // one.
        Assert.All(winners(Constants.CONST_MESSAGE_TYPE_GOLDEN_BOOT), w => Assert.True(w.totalGoals > 0 && (Player.GetPosition(w.playerID) & 1) == 0));
        Assert.All(winners(Constants.CONST_MESSAGE_TYPE_GOLDEN_GLOVE), w => Assert.True(w.totalCleanSheets > 0 && (Player.GetPosition(w.playerID) & 1) != 0));
        // Every month's manager award came with the players', and the new season has its own.
        Assert.Equal(monthly.Where(m => m.type == Constants.CONST_MESSAGE_TYPE_MANAGER_MONTH).Select(m => m.day).OrderBy(d => d),
            monthly.Where(m => m.type == Constants.CONST_MESSAGE_TYPE_PLAYER_MONTH).Select(m => m.day).OrderBy(d => d));
        // The new season's first awarded month must then bring all three awards again.
        MonthlyAwardsArrive();
    }
}
