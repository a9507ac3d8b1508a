/*
 * Plays the managed club's matches live through the Match scene and also runs the engine directly
 * on fixtures between other clubs. Shared steps start from home, wait for the match preview, kick
 * off, and then play in 30-unit waits, pressing Confirm whenever the in-match tactics screen
 * opens, until the controller has saved the result; the report is then left to return to the
 * career. Aside loads some other fixture into the engine with a given seed beside the scene
 * objects it looks up by name. Its finally block puts back the team slots, the next fixture and
 * the match bans and destroys those objects, so engine tests leave the career as they found it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The live match: the Match scene that SeController runs on cSoccerEngine, its overlay, the
// in-match tactics screen, and the return to the match report.
public class MatchTests
{
    /// <summary>
    /// Root paths of the live match overlay and of the in-match tactics screen.
    /// </summary>
    const string Overlay = "OverlayCanvasMatch/MatchOverlay", Tactics = "OverlayCanvasMatch/TacticsScreenMatch";

    /// <summary>
    /// Each test begins from a started career.
    /// </summary>
    public MatchTests() { Career.Start(); }

    /// <summary>
    /// GameObject.Find only finds active objects, so this is true only while the object exists and
    /// is active.
    /// </summary>
    static bool Active(string path) { return GameObject.Find("/" + path) != null; }

    /// <summary>Continues to the managed club's next match preview and starts the match.</summary>
    static SeController KickOff()
    {
        Career.Do("click OverlayCanvas/TopBar/Home");
        CoreTests.PlayOn(() => Active("GameCanvas/matchPreviewScreen/TopPanel/PlayMatch"));
        Career.Do("click GameCanvas/matchPreviewScreen/TopPanel/PlayMatch");
        // The match controller is the SeController on the scene's PitchHolder object.
        return GameObject.Find("PitchHolder").GetComponent<SeController>();
    }

    /// <summary>Plays on (the tactics screen's Continue at each break) to full time.</summary>
    static void PlayToFullTime(SeController se)
    {
        // Up to 40 steps: confirm the tactics screen if it is open, otherwise wait 30, until the
        // controller has saved the result.
        for (int i = 0; i < 40 && !se.resultSaved; i++)
            Career.Do(Active(Tactics) ? "click " + Tactics + "/ConfirmBtn" : "wait 30");
        Assert.True(se.resultSaved);
    }

    /// <summary>Plays to full time and goes back through the report.</summary>
    static Fixture FinishMatch(SeController se)
    {
        PlayToFullTime(se);
        // The fixture is taken before the report is left and is returned as the match just played.
        Fixture fix = Game.instance.g_matchday_nextfix;
        Career.Do("click " + Overlay + "/EndContinueButton");
        Career.Do("click GameCanvas/matchReportScreen/TopPanel/ContinueBtn");
        return fix;
    }

    /// <summary>Plays on until the managed side's tactics screen opens (at half time at the latest).</summary>
    static TacticsMatchScreen OpenTactics()
    {
        // Up to 20 waits of 30 for the tactics screen to open.
        for (int i = 0; i < 20 && !Active(Tactics); i++) Career.Do("wait 30");
        return GameObject.Find("/" + Tactics).GetComponent<TacticsMatchScreen>();
    }


    /// <summary>The outfield shirts on the pitch (last slot first) or on the bench.</summary>
    static DragDropElement[] Outfield(TacticsMatchScreen screen, bool bench)
    {
        // Keeps only shirts whose position value has its low bit clear and leaves out sent-off
        // players; ordering by descending lineup index puts the highest slot first.
        return GameObject.Find("/" + Tactics + (bench ? "/SquadContainer/SubBench" : "/TacticPitch/Formation")).GetComponentsInChildren<DragDropElement>()
            .Where(d => (Player.GetPosition(d.playerID) & 1) == 0 && !screen.sentOffPlayers.Contains(d.playerID)).OrderByDescending(d => d.lineupIndex).ToArray();
    }

    /// <summary>
    /// The string currently shown by the UI Text component at the path.
    /// </summary>
    static string Text(string path) { return GameObject.Find("/" + path).GetComponent<UnityEngine.UI.Text>().text; }

    [Fact]
    public void LiveMatchPlaysToFullTimeAndTheReportShowsItsResult()
    {
        SeController se = KickOff();
        Fixture fix = Game.instance.g_matchday_nextfix;
        string home = Club.GetName(fix.clubid[0]), away = Club.GetName(fix.clubid[1]);
        // During play the score reads "Home n - m Away" and the clock two digits, a colon and two
        // digits.
        Assert.Matches("^" + home + " \\d+ - \\d+ " + away + "$", Text(Overlay + "/Score/Text"));
        Assert.Matches("^\\d\\d:\\d\\d$", Text(Overlay + "/Clock/Text"));
        // The end-of-match continue control is not yet a button while the match runs.
        Assert.DoesNotContain("[button]", Career.Screen(Overlay + "/EndContinueButton"));

        PlayToFullTime(se);
        Assert.True(Fixture.IsPlayed(fix));
        Assert.Equal(home + " " + fix.score[0] + " - " + fix.score[1] + " " + away, Text(Overlay + "/Score/Text"));
        Assert.NotEmpty(Text(Overlay + "/CommentryBox/Text"));
        // Both possession shares add up to 100, each side has at least as many shots on goal as on
        // target, and there is one goal record for each goal scored.
        Assert.Equal(100, fix.possession[0] + fix.possession[1]);
        Assert.True(fix.shotsongoal[0] >= fix.shotsontarget[0] && fix.shotsongoal[1] >= fix.shotsontarget[1]);
        Assert.Equal(fix.score.Sum(), fix.goal.Count);

        Career.Do("click " + Overlay + "/EndContinueButton");
        string report = Career.Screen("GameCanvas/matchReportScreen/TopPanel");
        Assert.Contains("hometeamscore \"" + fix.score[0] + "\"", report);
        Assert.Contains("awayteamscore \"" + fix.score[1] + "\"", report);
        Career.Do("click GameCanvas/matchReportScreen/TopPanel/ContinueBtn");
        Assert.NotEqual(4, Game.instance.g_matchday_flowpos);
    }

    [Fact]
    public void SubstitutionAndTacticChangeAtABreakGoIntoTheMatch()
    {
        SeController se = KickOff();
        TacticsMatchScreen screen = OpenTactics();
        // The pitch's highest-slot outfielder goes off, and the first outfielder on the bench
        // comes on.
        DragDropElement off = Outfield(screen, false)[0], on = Outfield(screen, true)[0];
        int offId = off.playerID, onId = on.playerID, slot = off.lineupIndex;
        // Dropping the bench shirt on the pitch shirt puts the new player into that slot and lists
        // the one taken off as a pending substitution.
        Career.Drag(on.gameObject, off.gameObject);
        Assert.Equal(onId, screen.lineup[slot]);
        Assert.Contains(offId, screen.subsPending);
        Career.Do("click " + Tactics + "/TeamInstructions/Content/TeamInstrPanel/Mentality/RightBtn");
        // The mentality is read after the button press, so the check follows whatever step the
        // button made.
        int mentality = screen.tacticsMatch.inst.mentality;
        Assert.Contains("\"" + Translation.GetText("confirm") + "\"", Career.Screen(Tactics + "/ConfirmBtn"));
        Career.Do("click " + Tactics + "/ConfirmBtn");

        cMatch match = se.soccerEngine.match;
        Fixture fix = FinishMatch(se);
        // After full time the engine's squad carries the new mentality, and the fixture records
        // the substitution.
        Assert.Equal(mentality, match.teams[match.managedTeam].squad.currentInst.mentality);
        Assert.Contains(fix.sub, s => s.playeronid == onId && s.playeroffid == offId);
    }

    [Fact]
    public void AFourthSubstitutionIsRefusedAndCancelPutsTheSideBack()
    {
        SeController se = KickOff();
        TacticsMatchScreen screen = OpenTactics();
        // Copies of both lineups and of the drawn text are taken so Cancel can be checked against
        // them.
        int[] lineup = (int[])screen.lineup.Clone(), slots = (int[])screen.tacticsMatch.lineUp.Clone();
        string shown = Career.Screen(Tactics + "/TacticPitch") + Career.Screen(Tactics + "/SquadContainer");
        DragDropElement[] pitch = Outfield(screen, false), bench = Outfield(screen, true);
        // Three substitutions use up all those allowed.
        for (int i = 0; i < 3; i++) Career.Drag(bench[i].gameObject, pitch[i].gameObject);
        Assert.Equal(3, screen.subsPending.Count);
        int fourth = pitch[3].lineupIndex, kept = screen.lineup[fourth];
        // A fourth drop is refused with a toast message and leaves the slot and pending list as
        // they were.
        Assert.Contains("toast: \"" + Translation.GetText("swaperr-used-subs") + "\"", Career.Drag(bench[3].gameObject, pitch[3].gameObject));
        Assert.Equal(kept, screen.lineup[fourth]);
        Assert.Equal(3, screen.subsPending.Count);

        // Cancel restores both lineups, clears the pending substitutions and redraws the screen as
        // it was at first.
        Career.Do("click " + Tactics + "/CancelBtn");
        Assert.Equal(lineup, screen.lineup);
        Assert.Equal(slots, screen.tacticsMatch.lineUp);
        Assert.Empty(screen.subsPending);
        Assert.Equal(shown, Career.Screen(Tactics + "/TacticPitch") + Career.Screen(Tactics + "/SquadContainer"));
        cMatch match = se.soccerEngine.match;
        Career.Do("click " + Tactics + "/ConfirmBtn");
        FinishMatch(se);
        // With the changes cancelled and then confirmed, the engine made no substitutions.
        Assert.Equal(0, match.teams[match.managedTeam].squad.numSubsMade);
    }

    /// <summary>
    /// Loads a fixture between two other clubs for the engine with the seed, as Matchday does for
    /// the Match scene (Game.PreFixture, Game.LoadFixtureToSE), beside the objects the engine finds
    /// there by name, and hands play the PitchHolder; the career's own match state, and the match
    /// bans that PreFixture counts down, are put back.
    /// </summary>
    static T Aside<T>(int seed, Func<GameObject, Fixture, T> play)
    {
        Game g = Game.instance;
        int club = g.ManagedClub[g.g_currUser].ClubID;
        // The first fixture set holding an unplayed fixture without the managed club, and within
        // it the first such fixture.
        FixtureSet set = g.g_season.Schedule.schedule.List.First(s => s.Fixtures.Any(f => !Fixture.IsPlayed(f) && !Fixture.IsFixtureForClub(f, club)));
        Fixture fixture = set.Fixtures.First(f => !Fixture.IsPlayed(f) && !Fixture.IsFixtureForClub(f, club));
        Team[] teams = g.g_tm;
        Fixture next = g.g_matchday_nextfix;
        GameObject[] scene = { new GameObject("Last5Possesion"), new GameObject("MatchOverlay"), new GameObject("PitchHolder") };
        // Copies of every ban table, made because PreFixture counts bans down, are put back by
        // reassignment afterwards.
        var bans = g.g_association.Values.ToDictionary(a => a, a => new System.Collections.Generic.Dictionary<int, int>(a.MatchBan));
        var cupBans = g.g_continentalCompetitions.Values.ToDictionary(c => c, c => new System.Collections.Generic.Dictionary<int, int>(c.matchban));
        try
        {
            // Two fresh team slots are used while this fixture is loaded, so the career's own
            // teams stay untouched.
            g.g_tm = new[] { new Team(), new Team() };
            Game.PreFixture(fixture, set.Date);
            Game.LoadFixtureToSE(fixture, set.Date, seed);
            return play(scene[2], fixture);
        }
        finally
        {
            g.g_tm = teams;
            g.g_matchday_nextfix = next;
            foreach (var b in bans) b.Key.MatchBan = b.Value;
            foreach (var b in cupBans) b.Key.matchban = b.Value;
            foreach (GameObject o in scene) UnityEngine.Object.Destroy(o);
        }
    }

    /// <summary>
    /// Plays the fixture loaded once for the engine twice through SeController, each time into a
    /// copy of the fixture; the schedule's stays unplayed.
    /// </summary>
    static Fixture[] PlayAsideTwice(int seed)
    {
        return Aside(seed, (pitch, fixture) => new[] { 0, 1 }.Select(_ =>
        {
            // Each run plays into a fresh fixture with the same clubs and competition type, so the
            // two results can be compared.
            Game.instance.g_matchday_nextfix = new Fixture { clubid = (int[])fixture.clubid.Clone(), competitiontype = fixture.competitiontype };
            // A new controller runs each match on the same pitch object and is destroyed
            // afterwards.
            SeController se = pitch.AddComponent<SeController>();
            PlayToFullTime(se);
            UnityEngine.Object.Destroy(se);
            // Playing into the copy leaves the schedule's fixture unplayed.
            Assert.False(Fixture.IsPlayed(fixture));
            return Game.instance.g_matchday_nextfix;
        }).ToArray());
    }

    static string Events(Fixture f)
    {
        // Every goal, card, injury and substitution as kind, time and player ids, for example
        // "g23/512;y40/88", so two runs can be compared as one string.
        return string.Join(";", f.goal.Select(g => "g" + g.time + "/" + g.playerid).Concat(f.yellow.Select(y => "y" + y.time + "/" + y.playerid))
            .Concat(f.red.Select(r => "r" + r.time + "/" + r.playerid)).Concat(f.injury.Select(i => "i" + i.time + "/" + i.playerid))
            .Concat(f.sub.Select(s => "s" + s.time + "/" + s.playeronid + "/" + s.playeroffid)));
    }

    [Fact]
    public void SameFixtureAndSeedPlayTheSameMatchWithBothSidesStatsFilled()
    {
        // The same fixture and seed must give the same score, events, possession and shots.
        Fixture[] played = PlayAsideTwice(1234);
        Fixture a = played[0], b = played[1];
        Assert.Equal(a.score, b.score);
        Assert.Equal(Events(a), Events(b));
        Assert.Equal(a.possession, b.possession);
        Assert.Equal(a.shotsongoal, b.shotsongoal);
        for (int side = 0; side < 2; side++)
        {
            Assert.InRange(a.possession[side], 1, 99);
            // On both sides every listed player has an id, and the first 11 started at time 0 with
            // ratings from 1 to 10.
            int[] players = side == 0 ? a.tm1_playerid : a.tm2_playerid, started = side == 0 ? a.tm1_timestarted : a.tm2_timestarted;
            int[] rating = side == 0 ? a.tm1_performance : a.tm2_performance;
            Assert.All(players, id => Assert.NotEqual(0, id));
            Assert.All(Enumerable.Range(0, 11), i => { Assert.Equal(0, started[i]); Assert.InRange(rating[i], 1, 10); });
        }
        Assert.NotEqual(0, a.manofmatch);
    }

    [Fact]
    public void KickedBallFollowsItsFlightAcrossStatesAndComesToRest()
    {
        Aside(99, (pitch, fixture) =>
        {
            // The pitch is made inactive so the added controller's Unity callbacks do not run; the
            // engine is built directly with seed 99.
            pitch.SetActive(false);
            cBall ball = new cSoccerEngine(99, pitch.AddComponent<SeController>()).match.ball;
            ball.kick(new p3d(new v3d(0f, 0f, 0f), new v3d(14f, 3f, 6f)));
            // Position 1.5 into the kick's flight; after moving on to the next state by 1, the
            // position 0.5 into that state must match it within 0.01.
            v3d expected = ball.movement.position(1.5f);
            ball.prepareNextState(1f);
            Assert.True(v3d.dist(expected, ball.getPosition(0.5f)) < 0.01f, "the next state goes on along the same flight");
            Assert.True(expected.vx > 10f && expected.vz >= 0f);
            // By 40 the ball has come to rest: it stays put up to 60, has no speed, sits at height
            // 0 and has rolled on past the earlier point.
            v3d rest = ball.getPosition(40f);
            Assert.True(v3d.dist(rest, ball.getPosition(60f)) < 0.001f);
            Assert.True(v3d.length(ball.getVelocity(60f)) < 0.001f);
            Assert.Equal(0f, rest.vz, 2);
            Assert.True(rest.vx > expected.vx);
            return 0;
        });
    }

    // Urgency is the tempo's 0.25 to 0.75, up a quarter when behind and down 0.15 when ahead; the
    // step only grows past 80 minutes, so half an hour in with one side leading both stay within 0 to 1.
    [Fact]
    public void UrgencyOfALeadingAndATrailingSideStaysWithinItsRange()
    {
        Aside(7, (pitch, fixture) =>
        {
            pitch.SetActive(false);
            cMatch match = new cSoccerEngine(7, pitch.AddComponent<SeController>()).match;
            // Half an hour in seconds, with home leading 1-0, so home is the side ahead and away
            // the side behind.
            match.time = 1800f;
            match.homeScore = 1;
            Assert.InRange(match.teams["home"].getUrgency(), 0f, 1f);
            Assert.InRange(match.teams["away"].getUrgency(), 0f, 1f);
            return 0;
        });
    }
}
