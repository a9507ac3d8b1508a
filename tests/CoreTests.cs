using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The career loop: a new career, Continue through the matchdays, the league table.
public class CoreTests
{
    public CoreTests() { Career.Start(); }

    static bool Active(string path) { return GameObject.Find(path) != null; }

    /// <summary>Answers what the game asks (draws, previews, the live match, reports) and presses Continue, until done() holds.</summary>
    public static void PlayOn(Func<bool> done, int steps = 400)
    {
        for (int i = 0; i < steps && !done(); i++)
        {
            if (Active("/OverlayCanvasMatch"))
            {
                if (Active("/OverlayCanvasMatch/TacticsScreenMatch")) Career.Do("click OverlayCanvasMatch/TacticsScreenMatch/ConfirmBtn");
                else if (GameObject.Find("/OverlayCanvasMatch/MatchOverlay/EndContinueButton")?.GetComponent<UnityEngine.UI.Button>().onClick.ListenerCount > 0)
                    Career.Do("click OverlayCanvasMatch/MatchOverlay/EndContinueButton");
                else Career.Do("wait 30");
            }
            else if (Active("/GameCanvas/matchPreviewScreen/TopPanel/PlayMatch")) Career.Do("click GameCanvas/matchPreviewScreen/TopPanel/PlayMatch");
            else if (Active("/GameCanvas/matchReportScreen/TopPanel/ContinueBtn")) Career.Do("click GameCanvas/matchReportScreen/TopPanel/ContinueBtn");
            else if (Active("/GameCanvas/cupDrawScreen/Container/CupDraw/FinishDrawButton")) Career.Do("click GameCanvas/cupDrawScreen/Container/CupDraw/FinishDrawButton");
            else Career.Do("click OverlayCanvas/TopBar/ContinueBtn");
        }
        Assert.True(done());
    }

    [Fact]
    public void FirstLeagueMatchdayShowsInTheLeagueTable()
    {
        int club = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
        Func<Fixture> played = () => Game.instance.g_season.Schedule.schedule.List.SelectMany(s => s.Fixtures)
            .FirstOrDefault(f => Fixture.IsLeague(f) && Fixture.IsPlayed(f) && Fixture.IsFixtureForClub(f, club));
        PlayOn(() => played() != null);
        PlayOn(() => Active("/OverlayCanvas/TopBar") && !Active("/GameCanvas/matchReportScreen"));

        Fixture f = played();
        int us = f.clubid[0] == club ? 0 : 1;
        int points = f.score[us] > f.score[1 - us] ? 3 : f.score[us] == f.score[1 - us] ? 1 : 0;
        Career.Do("click OverlayCanvas/TopBar/Home");
        string table = Career.Screen("GameCanvas/overviewScreen/OverviewContainer2/LeagueTable");
        string row = table.Split('\n').SkipWhile(l => !l.Contains("LeagueTableRow")).Aggregate("", (a, l) => a + l + "\n");
        string mine = row.Split(new[] { "LeagueTableRow" }, StringSplitOptions.None).First(r => r.Contains("\"" + Club.GetName(club) + "\""));
        Assert.Contains("games-played \"1\"", mine);
        Assert.Contains("points \"" + points + "\"", mine);
    }
}
