/*
 * Checks the competition screens against the game's own season data. Each test drives the shared
 * career through the host's commands or calls the game's screen and fixture code directly, then
 * reads the shown rows back with Column and compares them with the league, cup, continental and
 * schedule objects. Play advances fixtures the way the schedule does, and ContinentalCompsSetUp
 * runs the first Continue when any continental competition is still uninitialised. Tests in the
 * class share one career, so each one tolerates what an earlier test played or drew.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Career;

// The competition views: league tables, domestic cups and their draws, the continental
// competitions with their group draw, the club schedule and the matchday fixtures/results.
public class CompetitionTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each one; Career.Start only
    /// starts a new career when the previous test belonged to another class, and otherwise just
    /// returns to the main screens.
    /// </summary>
    public CompetitionTests() { Career.Start(); }

    /// <summary>
    /// Hides Career.Mine, which returns the managed club object; here it is the current user's club
    /// ID, used to compare with IDs in fixtures and tables.
    /// </summary>
    static int Mine { get { return G.ManagedClub[G.g_currUser].ClubID; } }

    /// <summary>The child at a path under an object, without making it (the stand-in's Find makes missing children).</summary>
    static Transform Child(Transform t, string path)
    {
        // Each segment is matched by name among direct children only; once a segment is missing, t
        // stays null for the remaining segments, so a missing "Header" in "Header/LeagueName"
        // gives null rather than a made-up object.
        foreach (string part in path.Split('/')) t = t == null ? null : t.Cast<Transform>().FirstOrDefault(c => c.name == part);
        return t;
    }

    /// <summary>The texts of the named child of each active row under a panel that has it, in row order.</summary>
    static List<string> Column(string panel, string child)
    {
        // Inactive rows are skipped, and so are rows that lack the child or have it inactive, so
        // the list can be shorter than the number of rows; the panel itself must exist and each
        // kept child must carry a Text.
        return GameObject.Find("/" + panel).transform.Cast<Transform>().Where(r => r.gameObject.activeSelf).Select(r => Child(r, child))
            .Where(c => c != null && c.gameObject.activeSelf).Select(c => c.GetComponent<Text>().text).ToList();
    }

    /// <summary>Shows a screen the way the game's flow does, and lets the frame end (old rows go).</summary>
    static void Show(int screen, object opts)
    {
        // Career.Do fails the test if the wait command reports an error, so a broken screen change
        // shows up here rather than in a later assertion.
        UI.GetInstance().ChangeScreen(screen, opts);
        Career.Do("wait 0");
    }

    /// <summary>Plays the unplayed fixtures as the schedule plays any fixture whose time has come.</summary>
    static void Play(IEnumerable<Fixture> fixtures)
    {
        // The unplayed set is copied before any fixture is played, so playing does not disturb the
        // enumeration, and calling Play again on the same fixtures plays nothing twice.
        foreach (Fixture f in fixtures.Where(f => !Fixture.IsPlayed(f)).ToList())
        {
            Game.PreFixture(f, f.Time);
            EngineQuick.PlayFixture(f, f.Time);
            Game.PostFixture(f, f.Time);
        }
    }

    /// <summary>The continental competitions are set up on the first Continue (which stops for the draw).</summary>
    static void ContinentalCompsSetUp()
    {
        // Returns only when every competition is past NotInitialised; if at least one is still
        // uninitialised, Continue is pressed once.
        if (G.g_continentalCompetitions.Values.All(c => c.Status != ContinentalCompStatus.NotInitialised)) return;
        Career.Do("click OverlayCanvas/TopBar/Home");
        Career.Do("click OverlayCanvas/TopBar/ContinueBtn");
        // Continue may stop at the draw screen; finishing the draw leaves the career back on the
        // normal screens for the caller.
        if (UI.GetInstance().g_currentscreen == Constants.CUP_DRAW_SCREEN) Career.Do("click GameCanvas/cupDrawScreen/Container/CupDraw/FinishDrawButton");
    }

    [Fact]
    public void LeagueTablesShowTheTableFixturesAndOtherLeagues()
    {
        Career.Do("click OverlayCanvas/TopBar/Home");
        Career.Do("click OverlayCanvas/SideBar/Menu/Panel/Competitions");
        League league = LeagueTablesScreen.FindCurrentLeague(G.g_season.Leagues);
        const string tables = "GameCanvas/leagueTablesScreen/Container/Division /";
        // The table is listed in ClubIX order, limited to the first NumClubs entries, and is
        // compared with the ClubName texts row by row.
        Assert.Equal(league.ClubIX.Take(league.NumClubs).Select(i => Club.GetName(league.ClubID[i])),
            Column(tables + "LeagueTableContainer/LeagueContainer/ScrollView/LeaguePanel", "ClubName"));
        Assert.Contains("\"" + Club.GetName(Mine) + "\"", Career.Screen(tables + "LeagueTableContainer/LeagueContainer/ScrollView/LeaguePanel"));
        // A row's More shows the club's next fixture, with the default badge for a club without a
        // logo; a club that has played all its fixtures shows the last one.
        const string panel = tables + "LeagueTableContainer/LeagueContainer/ScrollView/LeaguePanel/";
        Career.Do("click " + panel + "Club " + Mine + "/More");
        Assert.NotNull(GameObject.Find("/" + panel + "Details " + Mine + "/NextFixture/HomeTeamImage").GetComponent<Image>().sprite);
        // The first club in table order that is not the managed club.
        int done = league.ClubID[league.ClubIX.First(i => league.ClubID[i] != Mine)];
        List<Fixture> unplayed = Club.GetSchedule(done).Select(s => s.Fixture).Where(f => !Fixture.IsPlayed(f)).ToList();
        // Its unplayed fixtures get a possession value only while More is clicked and are set back
        // to 0 right after, so the details are drawn as for a club with no fixtures left, and the
        // date shown must be that of the last schedule entry.
        unplayed.ForEach(f => f.possession[0] = 50);
        Career.Do("click " + panel + "Club " + done + "/More");
        unplayed.ForEach(f => f.possession[0] = 0);
        Assert.Equal(Club.GetSchedule(done).Last().Date.ToString("dddd d MMMM yyyy"), GameObject.Find("/" + panel + "Details " + done + "/LastFixture/Date").GetComponent<Text>().text);

        Career.Do("click GameCanvas/leagueTablesScreen/Headings/Headers/FixturesTab");
        // The first fixture set that still holds an unplayed league fixture of this league; the
        // Fixtures tab must list that set's home clubs in order.
        FixtureSet next = G.g_season.Schedule.schedule.List.First(s => s.Fixtures.Any(f => Fixture.IsLeague(f) && f.competitionid == league.LeagueDataID && !Fixture.IsPlayed(f)));
        Assert.Equal(next.Fixtures.Where(f => f.competitionid == league.LeagueDataID && Fixture.IsLeague(f)).Select(f => Club.GetName(f.clubid[0])),
            Column(tables + "FixtureContainer/FixtureRowContainer/ScrollView/FixturePanel", "HomeName"));
        Career.Do("click GameCanvas/leagueTablesScreen/Headings/Headers/HistoryTab");
        Assert.NotEmpty(Column(tables + "HistoryContainer/HistoryRowContainer/ScrollView/HistoryPanel", "ClubName"));

        // The header opens the league picker; the other division replaces the table.
        Career.Do("click GameCanvas/leagueTablesScreen/Country");
        // Another league of the same association; the test needs at least one.
        League other = G.g_season.Leagues.First(l => l.AssocID == league.AssocID && l != league);
        string picker = "OverlayCanvas/ModalPanel(Clone)/LeagueSelectModal(Clone)/BottomPanel/ScrollView/Container/ChosenCountry(Clone)/Leagues/";
        // Picker buttons all share the name LeagueBtn(Clone), so the position of the other
        // league's name among the buttons' texts becomes the [index] selector in the click
        // command.
        int index = Column(picker.TrimEnd('/'), "Text").IndexOf(LeagueData.GetName(other.LeagueDataID));
        Career.Do("click " + picker + "LeagueBtn(Clone)[" + index + "]");
        Assert.Equal(LeagueData.GetName(other.LeagueDataID), GameObject.Find("/GameCanvas/leagueTablesScreen/Country/LeagueText").GetComponent<Text>().text);
        Assert.Equal(other.ClubIX.Take(other.NumClubs).Select(i => Club.GetName(other.ClubID[i])),
            Column(tables + "LeagueTableContainer/LeagueContainer/ScrollView/LeaguePanel", "ClubName"));
    }

    [Fact]
    public void CupDrawRevealsTheNextRoundTieByTieAndTheCupScreenShowsIt()
    {
        Career.Do("click OverlayCanvas/TopBar/Home");
        Cup cup = G.g_season.GetCup(G.ManagedCountry, 0);
        int round = cup.CurrentRound;
        // Playing the current round must make the next draw due, with exactly two remaining clubs
        // for each tie of the next round.
        Play(cup.Turn[cup.CurrentRound].Fixture);
        Assert.True(cup.DrawIsDue);
        Assert.Equal(cup.Turn[round + 1].Fixture.Count * 2, cup.InCup.Count);

        // What Continue does on the cup's draw day: draw the round and show the draw.
        Cup.DrawNextRound(cup.AssocID, G.g_season, cup);
        // Read after the draw, so these are the ties of the newly drawn round, and together they
        // must hold every club still in the cup.
        List<Fixture> ties = cup.Turn[cup.CurrentRound].Fixture;
        Assert.Equal(cup.InCup.OrderBy(c => c), ties.SelectMany(f => f.clubid.Take(2)).OrderBy(c => c));
        const string panel = "GameCanvas/cupDrawScreen/Container/Contents/ScrollView/Panel", buttons = "GameCanvas/cupDrawScreen/Container/Headers/Buttons/";
        const string rows = "GameCanvas/cupScreen/Container/ScrollContainer/ScrollView/Panel";
        // The draw screen is drawn again on a second visit (e.g. back to it): it starts over.
        for (int visit = 0; visit < 2; visit++)
        {
            Show(36, cup);
            Assert.Empty(Column(panel, "HomeTeam"));
            Career.Do("click " + buttons + "NextTeamBtn");
            // The first NextTeam reveals the last tie's home club, so ties are revealed from the
            // end of the list, while Complete lists them all in tie order.
            Assert.Equal(new[] { Club.GetName(ties.Last().clubid[0]) }, Column(panel, "HomeTeam"));
            Career.Do("click " + buttons + "CompleteBtn");
            Assert.Equal(ties.Select(f => Club.GetName(f.clubid[0])), Column(panel, "HomeTeam"));
            Career.Do("click " + buttons + "FinishDrawBtn");
            // Finishing the draw moves to screen 48, whose rows must show each tie's away club.
            Assert.Equal(48, UI.GetInstance().g_currentscreen);
            Assert.Equal(ties.Select(f => Club.GetName(f.clubid[1])), Column(rows, "AwayTeam"));
        }
        Career.Do("click GameCanvas/cupScreen/Container/Title/PrevBtn");
        // PrevBtn steps back to the round played at the start of the test, whose home scores are
        // compared as text.
        Assert.Equal(cup.Turn[round].Fixture.Select(f => f.score[0] + ""), Column(rows, "Score/HomeScore"));
        // Rounds are named from the end of the cup: the last is the final, the one before it the semi-final.
        Assert.Equal(Translation.GetText("string-cup-final"), Cup.GetRoundName(cup.NumRounds - 1, cup.NumRounds));
        Assert.Equal(Translation.GetText("string-cup-semi-final"), Cup.GetRoundName(cup.NumRounds - 2, cup.NumRounds));
    }

    [Fact]
    public void ContinentalGroupDrawRevealsTheGroupsClubByClub()
    {
        Career.Do("click OverlayCanvas/TopBar/Home");
        ContinentalComp comp;
        // The first Continue of a new career stops on the draw itself; in a career where the
        // competitions already exist, the draw screen is opened for the managed club's competition
        // instead.
        if (G.g_continentalCompetitions.Values.All(c => c.Status == ContinentalCompStatus.NotInitialised))
        {
            // A new career's first Continue sets the competitions up and stops for the managed club's draw.
            Career.Do("click OverlayCanvas/TopBar/ContinueBtn");
            Assert.Equal(36, UI.GetInstance().g_currentscreen);
            comp = G.competition;
        }
        else
        {
            comp = G.g_continentalCompetitions.Values.First(c => c.clubs.Contains(Mine));
            Show(36, comp);
        }
        Assert.Contains(Mine, comp.clubs);
        Assert.Equal(comp.name + " - Draw", GameObject.Find("/GameCanvas/cupDrawScreen/Container/Headers/Row/CupDetails").GetComponent<Text>().text);
        const string table = "GameCanvas/cupDrawScreen/Container/CupDraw/GroupTable";
        CupGroup last = comp.groups.Last();
        // One NextTeam click per club reveals the whole draw, so the table ends on the last group;
        // with eight groups, 'A' + 8 - 1 gives "Group H".
        for (int i = 0; i < comp.numclubs; i++) Career.Do("click GameCanvas/cupDrawScreen/Container/CupDraw/NextTeam");
        Assert.Equal("Group " + (char)('A' + comp.groups.Count - 1), GameObject.Find("/" + table + "/HeaderRow/Title").GetComponent<Text>().text);
        Assert.Equal(last.clubix.Select(i => Club.GetName(last.clubid[i])), Column(table, "Name"));

        Career.Do("click GameCanvas/cupDrawScreen/Container/CupDraw/FinishDrawButton");
        Assert.Equal(17, UI.GetInstance().g_currentscreen);
        const string groups = "GameCanvas/continentalCompScreen/GroupStages/GroupPanel/ScrollView/GroupStageContent";
        Assert.Equal(comp.groups.Count, Column(groups, "GroupHeader/GroupName").Count);
        string screen = Career.Screen(groups);
        Assert.All(comp.clubs, c => Assert.Contains("ClubName \"" + Club.GetName(c) + "\"", screen));

        // A later group draw on the screen starts over at the first club of group A.
        Show(36, comp);
        Career.Do("click GameCanvas/cupDrawScreen/Container/CupDraw/NextTeam");
        Assert.Equal("Group A", GameObject.Find("/" + table + "/HeaderRow/Title").GetComponent<Text>().text);
        Assert.Equal(new[] { Club.GetName(comp.groups[0].clubid[comp.groups[0].clubix[0]]) }, Column(table, "Name"));
    }

    [Fact]
    public void ScheduleListsTheClubsFixturesAndLeadsToTheirCompetitions()
    {
        ContinentalCompsSetUp();
        Career.Do("click OverlayCanvas/TopBar/Home");
        Career.Do("click OverlayCanvas/TopBar/GameCalendar");
        const string panel = "GameCanvas/scheduleScreen/Schedule/ScheduleContainer/ScrollView/SchedulePanel";
        List<ClubScheduleInfo> schedule = Club.GetSchedule(Mine);
        Assert.Equal(schedule.Select(s => Club.GetName(s.OpponentID)), Column(panel, "ClubName"));
        // The test needs at least one continental fixture in the managed club's schedule; the row
        // index in the schedule list is also the row's number in its path.
        Assert.Contains(schedule, s => s.CompetitionType == Constants.CONST_COMPETITION_TYPE_CONTINENTAL);

        int continental = schedule.FindIndex(s => s.CompetitionType == Constants.CONST_COMPETITION_TYPE_CONTINENTAL);
        Career.Do("click " + panel + "/Fixture " + continental + "/LeagueName");
        Assert.Equal(17, UI.GetInstance().g_currentscreen);
        Assert.Equal(ContinentalComp.GetName(schedule[continental].CompetitionID),
            GameObject.Find("/GameCanvas/continentalCompScreen/GroupStages/CompHeadings/CompName").GetComponent<Text>().text);
        Career.Do("click OverlayCanvas/TopBar/GameCalendar");
        int league = schedule.FindIndex(s => s.CompetitionType == Constants.CONST_COMPETITION_TYPE_LEAGUE);
        Career.Do("click " + panel + "/Fixture " + league + "/LeagueName");
        // A league row's competition name leads to screen 12, and a continental one to screen 17.
        Assert.Equal(12, UI.GetInstance().g_currentscreen);
    }

    [Fact]
    public void MatchdayScreenListsTheDaysFixturesWithKickOffTimesOrScores()
    {
        ContinentalCompsSetUp();
        Career.Do("click OverlayCanvas/TopBar/Home");
        // A competition in its group stage that the managed club is not in, so playing its
        // fixtures leaves the managed club's own games untouched.
        ContinentalComp comp = G.g_continentalCompetitions.Values.First(c => !c.clubs.Contains(Mine) && c.Status == ContinentalCompStatus.GroupStage);
        List<FixtureSet> sets = G.g_season.Schedule.schedule.List;
        // The fixture set holding the first fixture of the last group's first turn; only this
        // competition's continental fixtures of that set are expected in its block.
        int index = sets.FindIndex(s => s.Fixtures.Contains(comp.groups.Last().turn[0].Fixture[0]));
        List<Fixture> shown = sets[index].Fixtures.Where(f => f.competitiontype == Constants.CONST_COMPETITION_TYPE_CONTINENTAL && f.competitionid == comp.competitionid).ToList();
        // What the matchday flow shows before the games and after them: a block per competition,
        // headed by its name, with each fixture's kick-off time or score.
        Action check = () =>
        {
            Show(19, new MatchdayResultsFixturesScreenStackOpts() { scheduleIndex = index });
            // Single throws unless exactly one active block is headed by the competition's name.
            string block = Host.PathOf(GameObject.Find("/GameCanvas/matchdayResultsFixturesScreen/OverviewContainer/Container/Contents/ScrollView/FixturePanel")
                .transform.Cast<Transform>().Single(c => c.gameObject.activeSelf && Child(c, "Header/LeagueName").GetComponent<Text>().text == comp.name).gameObject);
            Assert.Equal(shown.Select(f => Club.GetName(f.clubid[0])), Column(block, "HomeName"));
            // Unplayed fixtures show their kick-off as HH:mm, so a fixture at 20:45 shows "20:45";
            // played ones show the two scores, and 2 and 1 are joined as "2-1".
            Assert.Equal(shown.Where(f => !Fixture.IsPlayed(f)).Select(f => f.Time.ToString("HH:mm")), Column(block, "Panel/Time"));
            Assert.Equal(shown.Where(Fixture.IsPlayed).Select(f => f.score[0] + "-" + f.score[1]),
                Column(block, "Score/HomeScore").Zip(Column(block, "Score/AwayScore"), (h, a) => h + "-" + a));
        };
        // Checked once before the fixtures are played, when all show times, and once after, when
        // all show scores.
        check();
        Play(shown);
        check();
    }

    [Fact]
    public void GroupTablesCountEachPlayedTurnAndStayInRankOrder()
    {
        ContinentalCompsSetUp();
        ContinentalComp comp = G.g_continentalCompetitions.Values.First(c => !c.clubs.Contains(Mine) && c.Status == ContinentalCompStatus.GroupStage);
        CupGroup group = comp.groups[0];
        Play(group.turn[0].Fixture);
        for (int i = 0; i < group.clubid.Count; i++)
        {
            int club = group.clubid[i];
            // Played fixtures of this club across every turn that has fixtures; gamespld and
            // goalsfor are indexed by the club's position in clubid.
            List<Fixture> played = group.turn.Where(t => t.Fixture != null).SelectMany(t => t.Fixture).Where(f => Fixture.IsPlayed(f) && Fixture.IsFixtureForClub(f, club)).ToList();
            Assert.Equal(played.Count, group.gamespld[i]);
            // A club's goals are score[0] when it is at home and score[1] away, so losing 3-1 away
            // counts 1.
            Assert.Equal(played.Sum(f => f.score[f.clubid[0] == club ? 0 : 1]), group.goalsfor[i]);
        }
        // Three points a win and one a draw: 2 wins and 1 draw give 7.
        Func<int, int> points = i => group.gameswon[i] * 3 + group.gamesdrawn[i];
        // clubix lists positions in rank order, so points never rise from one entry to the next.
        for (int p = 1; p < group.clubix.Count; p++) Assert.True(points(group.clubix[p - 1]) >= points(group.clubix[p]));

        Show(17, new ContinentalCompScreenStackOpts() { CompID = comp.competitionid });
        const string groups = "GameCanvas/continentalCompScreen/GroupStages/GroupPanel/ScrollView/GroupStageContent";
        Assert.Equal(Club.GetName(group.clubid[group.clubix[0]]), Column(groups, "Row1/ClubName")[0]);
        Assert.Equal(points(group.clubix[0]) + "", Column(groups, "Row1/Points")[0]);
    }

    [Fact]
    public void ContinentalTiesKeepTheirClubsLeagueMatchesOffTheSameAndNeighbouringDays()
    {
        ContinentalCompsSetUp();
        List<Fixture> all = G.g_season.Schedule.schedule.List.SelectMany(s => s.Fixtures).ToList();
        // Ties with clubid[0] equal to 0 are skipped; each remaining tie is checked for both of
        // its clubs.
        foreach (Fixture tie in all.Where(f => f.competitiontype == Constants.CONST_COMPETITION_TYPE_CONTINENTAL && f.clubid[0] != 0))
            foreach (int club in tie.clubid.Take(2))
                Assert.DoesNotContain(all, f => Fixture.IsLeague(f) && Fixture.IsFixtureForClub(f, club) && Math.Abs((f.Time.Date - tie.Time.Date).TotalDays) <= 1);
    }

    [Fact]
    public void NextSeasonsContinentalFieldIsFullWhicheverClubWonItLast()
    {
        // The winner's own association gets no extra places: the others must be able to fill the field.
        foreach (ContinentalComp comp in G.g_continentalCompetitions.Values.Where(c => c.associations.Count > 0))
        {
            // The list is kept so that it can be assigned back once every possible winner has been
            // tried.
            List<int> clubs = comp.clubs;
            // Every club of every association in the competition is tried as last season's winner
            // in turn.
            foreach (int winner in comp.associations.SelectMany(a => G.g_ClubData.Keys.Where(c => Club.GetAssociationID(c) == a.associd)).ToList())
            {
                ContinentalComp.PopulateClubList(comp, winner);
                // Each time, the field must hold numclubs distinct clubs, so a repeated club or a
                // short field fails.
                Assert.Equal(comp.numclubs, comp.clubs.Distinct().Count());
            }
            comp.clubs = clubs;
        }
    }
}
