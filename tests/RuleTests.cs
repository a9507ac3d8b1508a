using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Career;

// Rules the seasons rest on: the static data load, team picking, round-robin pairing, the
// season schedule and league tables.
public class RuleTests
{
    static List<Fixture> All { get { return G.g_season.Schedule.schedule.List.SelectMany(s => s.Fixtures).ToList(); } }

    public RuleTests() { Career.Start(); }

    /// <summary>Continues through the game's own flow until a league fixture has been played, back to the top bar.</summary>
    static void LeagueGamesPlayed()
    {
        CoreTests.PlayOn(() => All.Any(f => Fixture.IsLeague(f) && Fixture.IsPlayed(f)));
        CoreTests.PlayOn(() => UnityEngine.GameObject.Find("/OverlayCanvas/TopBar") != null && UnityEngine.GameObject.Find("/GameCanvas/matchReportScreen") == null);
    }

    [Fact]
    public void DataFileLoadsItsRowsAndEveryClubPicksAFullTeam()
    {
        // The data file holds 38 country rows (2 special), 36 leagues, 294 clubs, 6468 players.
        Assert.Equal(38, G.g_CountryData.Count);
        Assert.Equal(36, G.g_LeagueData.Count);
        Assert.Equal(294, G.g_ClubData.Count);
        // Players made later (youth, regens) take ids from g_PlayerData_NextPlayerID, one past the file's highest.
        Assert.Equal(Enumerable.Range(1, 6468), G.g_PlayerData.Keys.Where(id => id <= 6468).OrderBy(id => id));
        Assert.True(G.g_PlayerData_NextPlayerID > 6468);
        // Every country the picker offers has a league of clubs (all picked below) and a named first cup, which
        // a career there lists as a trophy and looks up by name when the final is played.
        foreach (string code in Constants.g_countrydata_playable_list)
        {
            Assert.Contains(G.g_LeagueData.Values, l => CountryData.GetCode(l.AssociationID) == code && l.ClubIDs.Count >= l.NumTeams && l.NumTeams > 0
                                                        && l.ClubIDs.All(G.g_ClubData.ContainsKey));
            Assert.False(string.IsNullOrEmpty(G.g_CupData[code][0].Name), code + " has no cup name");
        }

        foreach (int club in G.g_ClubData.Keys)
        {
            var tm = new Team { clubid = club };
            Team.PickTeam(tm, Team.PickFormation(club), G.CurrentDate, 0);
            Assert.Equal(18, tm.lineup.Where(p => p != 0).Distinct().Count());
            Assert.All(tm.lineup, p => Assert.Contains(p, Club.GetPlayers(club)));
            Assert.All(tm.lineup, p => Assert.False(Player.IsInjured(p, G.CurrentDate)));
            Assert.True(PlayerData.IsGoalKeeper(tm.lineup[0]), "club " + club + " has no keeper in goal");
            Assert.DoesNotContain(tm.lineup.Skip(1).Take(10), PlayerData.IsGoalKeeper);
        }
    }

    [Fact]
    public void GeneratedNamesOfACountrysNewPlayersVary()
    {
        // The youth intake, regens and staff take a forename and a surname of the data file's players of
        // their country; GetPlayerName seeds from the id and date, so these twenty names are the same every run.
        int country = Club.GetCountryDataID(Mine.ClubID);
        List<string[]> names = Enumerable.Range(0, 20)
            .Select(i => Generator.GetPlayerName(10000 + i, new DateTime(2000, 1, 1).AddDays(37 * i), country).Split(',')).ToList();
        string all = string.Join("; ", names.Select(n => n[0] + " " + n[1]));
        Assert.True(names.Select(n => n[0]).Distinct().Count() >= 5, all);
        Assert.True(names.Select(n => n[1]).Distinct().Count() >= 5, all);
    }

    [Fact]
    public void FixtureArrayPairsEveryClubOncePerRoundSetWithHomeAndAwayBalanced()
    {
        // The league sizes and passes League.Init asks for, a continental group's, and an odd count.
        var cases = G.g_LeagueData.Values.Select(l => (l.NumTeams, l.NumRounds)).Append((4, 2)).Append((5, 2)).Distinct();
        foreach ((int n, int passes) in cases)
        {
            int[][][] rounds = Fixture.GetFixtureArray(n, passes);
            int perPass = n % 2 == 0 ? n - 1 : n;
            Assert.Equal(perPass * passes, rounds.Length);
            for (int pass = 0; pass < passes; pass++)
            {
                int[][] games = rounds.Skip(pass * perPass).Take(perPass).SelectMany(r => r).ToArray();
                foreach (int[][] round in rounds.Skip(pass * perPass).Take(perPass))
                    Assert.Equal(round.Length * 2, round.SelectMany(g => g).Distinct().Count());
                Assert.Equal(n * (n - 1) / 2, games.Length);
                Assert.Equal(games.Length, games.Select(g => Math.Min(g[0], g[1]) * 100 + Math.Max(g[0], g[1])).Distinct().Count());
                for (int club = 0; club < n; club++)
                    Assert.InRange(games.Count(g => g[0] == club) - games.Count(g => g[1] == club), -1, 1);
                // The second pass of a pair plays the first one's games with the venues swapped.
                if (pass % 2 == 1)
                {
                    int[][] first = rounds.Skip((pass - 1) * perPass).Take(perPass).SelectMany(r => r).ToArray();
                    Assert.Equal(first.Select(g => g[1] * 100 + g[0]).OrderBy(x => x), games.Select(g => g[0] * 100 + g[1]).OrderBy(x => x));
                }
            }
        }
    }

    [Fact]
    public void ScheduleHoldsEachLeagueFixtureOnceOnItsDate()
    {
        List<FixtureSet> sets = G.g_season.Schedule.schedule.List;
        Assert.Equal(sets.Select(s => s.Date).OrderBy(d => d), sets.Select(s => s.Date));
        Assert.Equal(sets.Count, sets.Select(s => s.Date).Distinct().Count());
        Assert.All(sets, s => Assert.All(s.Fixtures, f => Assert.Equal(s.Date, f.Time)));
        Assert.Equal(All.Count, All.Distinct().Count());

        foreach (League league in G.g_season.Leagues)
        {
            int n = league.NumClubs, passes = G.g_LeagueData[league.LeagueDataID].NumRounds;
            List<Fixture> games = All.Where(f => Fixture.IsLeague(f) && f.competitionid == league.LeagueDataID).ToList();
            Assert.Equal(n * (n - 1) / 2 * passes, games.Count);
            int[] clubs = league.ClubID.Take(n).ToArray();
            foreach (int home in clubs)
                foreach (int away in clubs.Where(c => c != home))
                    Assert.Equal(passes / 2, games.Count(f => f.clubid[0] == home && f.clubid[1] == away));
            // No club has two league games on one day.
            Assert.All(clubs, c => Assert.Equal(passes * (n - 1), games.Where(f => Fixture.IsFixtureForClub(f, c)).Select(f => f.Time.Date).Distinct().Count()));
        }
    }

    [Fact]
    public void LeagueTablesCountThePlayedGamesAndRankByPointsGoalDifferenceAndGoals()
    {
        LeagueGamesPlayed();
        Helpers.calculateTableEntries();
        foreach (League league in G.g_season.Leagues)
        {
            List<Fixture> played = All.Where(f => Fixture.IsLeague(f) && Fixture.IsPlayed(f) && f.competitionid == league.LeagueDataID).ToList();
            for (int i = 0; i < league.NumClubs; i++)
            {
                int club = league.ClubID[i];
                var mine = played.Where(f => Fixture.IsFixtureForClub(f, club)).Select(f => f.clubid[0] == club ? (f: f.score[0], a: f.score[1]) : (f: f.score[1], a: f.score[0])).ToList();
                Assert.Equal(mine.Count, league.GamesPld[i]);
                Assert.Equal(mine.Count(g => g.f > g.a) * 3 + mine.Count(g => g.f == g.a), league.GamesWon[i] * 3 + league.GamesDrawn[i]);
                Assert.Equal((mine.Sum(g => g.f), mine.Sum(g => g.a)), (league.GoalsFor[i], league.GoalsAgainst[i]));
            }
            Func<int, (int, int, int)> rank = i => (league.GamesWon[i] * 3 + league.GamesDrawn[i], league.GoalsFor[i] - league.GoalsAgainst[i], league.GoalsFor[i]);
            Assert.Equal(league.NumClubs, league.ClubIX.Take(league.NumClubs).Distinct().Count());
            for (int p = 1; p < league.NumClubs; p++)
                Assert.True(rank(league.ClubIX[p - 1]).CompareTo(rank(league.ClubIX[p])) >= 0, "table position " + p);
        }
    }

    [Fact]
    public void PlayerRatingMovesMonthByMonthTowardsTheYearEndRating()
    {
        // In the first year a player's rating moves from his data rating towards his year-end rating a step
        // each month: halfway through the rest of the year it lies strictly between the two.
        DateTime start = G.StartDate, mid = new DateTime(start.Year, start.Month + (12 - start.Month) / 2, 15);
        Assert.True(mid.Month > start.Month, "start " + start);
        int p = G.g_PlayerData.Keys.Where(id => PlayerData.GetPlayerRespawnDate(id) == DateTime.MinValue)
            .First(id => Math.Abs(Player.GetRating(id, new DateTime(start.Year, 12, 31)) - Player.GetRating(id, start)) >= 3);
        int from = Player.GetRating(p, start), to = Player.GetRating(p, new DateTime(start.Year, 12, 31));
        Assert.InRange(Player.GetRating(p, mid), Math.Min(from, to) + 1, Math.Max(from, to) - 1);
    }
}
