/*
 * Runs the managed club's matchday as a resumable state machine keyed by
 * Game.instance.g_matchday_flowpos. Each Process call runs one stage: it either opens a UI screen
 * and returns so the player can act, or moves the position on and falls into a later stage with
 * goto or a recursive call. A match is either simulated at once with EngineQuick, which leads
 * straight into ProcessAfterMatchDay, or loaded into the Match scene with the seed captured before
 * kickoff. ProcessAfterMatchDay then checks achievements, updates the manager's career record and
 * sends the flow to the match report stage. The other helpers build live score entries, check the
 * lineup before kickoff, refill a short squad under a date-derived seed and pack streak counters
 * into one int. Shared state lives on Game.instance, mainly g_matchday_nextfix for the fixture in
 * play and g_matchday_saveseed for the seed put back after the match.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Facebook.Unity;

/// <summary>
/// Every member is static and keeps no state of its own. All progress is read from and written to
/// Game.instance, so callers must have that singleton set up first.
/// </summary>
public class Matchday
{
    /// <summary>
    /// Sorts goals by ascending minute. It is used to sort fixture.goal in place, so later loops
    /// see the goals in match order. List.Sort is not stable, so two goals in the same minute may
    /// swap.
    /// </summary>
    static Comparison<Goal> cg = delegate(Goal a, Goal b)
    {
        return a.time.CompareTo(b.time);
    };
    
    /// <summary>
    /// Returns true only when the current user's club has an unplayed fixture today and RandomEvent
    /// flags that fixture. With no fixture today it returns false without asking RandomEvent.
    /// </summary>
    public static bool BuildUpProcess()
    {
        Fixture f = Game.ClubHasUnplayedMatchToday(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);

        return f != null ? RandomEvent.IsNextFixtureEvent(f) : false;
    }
        
    /// <summary>
    /// Each call runs the stage at g_matchday_flowpos. It returns false only from stage 0 when no
    /// unplayed match is due, or from stage 5 when MatchdayType is 1; every other path returns
    /// true. The recursive calls inside ignore their own return value.
    /// </summary>
    public static bool Process()
    {
        bool actionTaken = false;
        Fixture nextManagedClubFixtureMatch = null;
        // Positions 7 to 10, 13 and any other value with no case skip the switch and return true
        // without doing anything.
        switch (Game.instance.g_matchday_flowpos)
        {
            case 0: //Checking for Fixture
                // When a match is due for display, the fixture is cached only if the club has a
                // match both today and at the current time. Time is then locked. flowpos is not
                // changed here.
                if (Game.instance.g_season.Schedule.UnplayedMatchExistsForDisplay())
                {
                    Fixture nf = Game.ClubHasUnplayedMatchToday(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);
                    nextManagedClubFixtureMatch = Game.ClubHasUnplayedMatchNow(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID, Game.instance.CurrentDate);

                    if (nf != null && nextManagedClubFixtureMatch != null)
                        Game.instance.g_matchday_nextfix = nf;

                    Game.instance.timeLocked = true;
                    return true;
                }
                // DateTime.MinValue means no unplayed date is pending. Otherwise an unplayed date
                // at least two hours old is caught up. Example: with CurrentDate at 15:00, a
                // pending date of 13:00 qualifies, but one of 13:30 does not.
                if (Game.instance.g_season.Schedule.UnplayedScheduleDate != DateTime.MinValue && Game.instance.g_season.Schedule.UnplayedScheduleDate <= Game.instance.CurrentDate.AddHours(-2))
                {
                    Game.instance.g_season.Schedule.BringUpToDate();
                }
                return false;

            case 1: //MatchDay Introduction Part 1
                // The first call only opens results screen 19 at the unplayed schedule index and
                // returns. The next call finds screen 19 current and goes on to pick the fixture.
                if (Game.instance.ui.g_currentscreen != 19)
                {
                    UI.GetInstance().ChangeScreen(19, new MatchdayResultsFixturesScreenStackOpts() { scheduleIndex = Game.instance.g_season.Schedule.GetUnplayedScheduleIndex() });
                    return true;
                }

                if(Game.instance.g_matchday_nextfix == null)
                {
                    Fixture nf = Game.ClubHasUnplayedMatchToday(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);
                    nextManagedClubFixtureMatch = Game.ClubHasUnplayedMatchNow(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID, Game.instance.CurrentDate);

                    if (nf != null && nextManagedClubFixtureMatch != null)
                        Game.instance.g_matchday_nextfix = nf;
                }

                // If the user's club has no match now, the flow jumps straight to the report
                // stage. Other clubs' fixtures are still brought up to date there, and the clock
                // is still moved on.
                if (Game.instance.g_matchday_nextfix == null)
                {
                    Game.instance.g_matchday_flowpos = 11;
                    Process();

                    return true;
                }

                if (Game.instance.g_matchday_nextfix.competitiontype == 5)
                { //if managed team playing international game then skip to squad selection
                    Game.instance.g_matchday_flowpos = 3;
                    Process();
                }
                else
                {
                    // Other competitions pass through stage 2, which only adds one more to
                    // flowpos. So one call goes 1 to 2 to 3 and reaches squad selection.
                    Game.instance.g_matchday_flowpos++;
                    goto case 2;
                }
                break;

            case 2: //MatchDay Introduction Part 2
                Game.instance.g_matchday_flowpos++;
                goto case 3;
        
            case 3: //Squad Selection
                // The cached fixture is refreshed by the same today-and-now test as stage 0. Then
                // squad screen 14 is opened, and the call returns until the player comes back with
                // that screen current.
                Fixture nfmt = Game.ClubHasUnplayedMatchToday(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);
                nextManagedClubFixtureMatch = Game.ClubHasUnplayedMatchNow(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID, Game.instance.CurrentDate);

                if (nfmt != null && nextManagedClubFixtureMatch != null)
                    Game.instance.g_matchday_nextfix = nfmt;

                if(Game.instance.ui.g_currentscreen != 14)
                {
                    UI.GetInstance().ChangeScreen(14, false);
                    return true;
                }

                // On a failed check, flowpos stays at 3, so the next call checks again. An empty
                // reason means ValidateTactics found an empty lineup slot and has already shown
                // its own toast and changed screens.
                TacticsValid tacticsValidation = ValidateTactics();
                if (!tacticsValidation.success && !Game.instance.DEBUG_TOOLS_PROCESSING)
                {
                    Helpers.ShowToast(Translation.GetText(tacticsValidation.reason));

                    break;
                }

                // MatchdayType 0 sets position 4, any other type sets 6, and both fall into the
                // preview code. With type 0, the next call goes straight to stage 4. With other
                // types, it comes back through stage 6 first.
                Game.instance.g_matchday_flowpos = 4;
                if (Game.instance.ManagedClub[Game.instance.g_currUser].MatchdayType != 0)
                {
                    Game.instance.g_matchday_flowpos = 6;
                }
                goto case 6;
            case 6: //Fixture Preview Screen
                // The fixture cache is refreshed again, because this stage can be entered fresh
                // from a later call.
                Fixture nextManageClubFixtureMatch = Game.ClubHasUnplayedMatchToday(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);
                nextManagedClubFixtureMatch = Game.ClubHasUnplayedMatchNow(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID, Game.instance.CurrentDate);

                if (nextManageClubFixtureMatch != null && nextManagedClubFixtureMatch != null)
                    Game.instance.g_matchday_nextfix = nextManageClubFixtureMatch;

                if(Game.instance.ui.g_currentscreen != 34)
                {
                    // PreFixture is skipped while a save game is loading. The preview screen then
                    // takes whatever lineups g_tm holds at that moment.
                    if (!Game.instance.g_loadingSaveGame)
                    {
                        Game.PreFixture(Game.instance.g_matchday_nextfix, Game.instance.CurrentDate);
                    }
                    
                    UI.GetInstance().ChangeScreen(34, new MatchPreviewScreenStackOpts() {
                        homeLineup = Game.instance.g_tm[0].lineup,
                        awayLineup = Game.instance.g_tm[1].lineup
                    });
                    
                    return true;
                }

                // This runs only once preview screen 34 is already current. It records the seed
                // and copies 18 lineup slots from each of the two g_tm teams, so each lineup must
                // hold at least 18 entries. Then it falls into play at position 4.
                Game.instance.g_matchday_saveseed = Game.instance.Random.GetSeed();

                int[][] lineUpTemp = new int[2][];
                for (int j = 0; j < 2; j++)
                {
                    lineUpTemp[j] = new int[18];
                    for (int k = 0; k < 18; k++)
                    {
                        lineUpTemp[j][k] = Game.instance.g_tm[j].lineup[k];
                    }
                }
                Game.instance.g_fixtureTime = Game.instance.CurrentDate;
                Fixture fix = Game.instance.g_matchday_nextfix;
                var game = Game.instance;
                var seed = game.Random.GetSeed();
                Game.instance.g_matchday_flowpos = 4;
                goto case 4;

            case 4://Play Match
                // Reached from stage 6, this is always 4. The seed is taken again here, right
                // before either match path uses it.
                if (Game.instance.g_matchday_flowpos == 4)
                {
                    Game.instance.g_matchday_saveseed = Game.instance.Random.GetSeed();

                    int[][] lineUpTemp2 = new int[2][];

                    for (int i = 0; i < 2; i++)
                    {
                        lineUpTemp2[i] = new int[18];
                        for (int j = 0; j < 18; j++)
                        {
                            lineUpTemp2[i][j] = Game.instance.g_tm[i].lineup[j];
                        }
                    }
                    Game.instance.g_fixtureTime = Game.instance.CurrentDate;
                    // The quick path plays the whole match at once and runs post-match processing,
                    // which moves flowpos to 11. The other path hands the fixture, time and seed
                    // to the match engine scene and leaves flowpos at 4.
                    if (Game.instance.DEBUG_TOOLS_PROCESSING || Game.instance.ManagedClub[Game.instance.g_currUser].MatchdayType == 0)
                    {
                        EngineQuick.PlayFixture(Game.instance.g_matchday_nextfix, Game.instance.CurrentDate);
                        ProcessAfterMatchDay();
                    }
                    else
                    {
                        Game.LoadFixtureToSE(Game.instance.g_matchday_nextfix, Game.instance.g_fixtureTime, Game.instance.g_matchday_saveseed);
                        Game.instance.ReturningFromMatchday = true;

                        string currentScene = SceneManager.GetActiveScene().name;

                        // The scene is loaded only when the Match scene is not already active.
                        // DontDestroyOnLoad keeps the Game object alive through the scene change.
                        if(currentScene != "Match")
                        {
                            UnityEngine.Object.DontDestroyOnLoad(Game.instance);
                            SceneManager.LoadScene("Scenes/Match");
                        }
                    }

                }
            break;

            case 11: //match report
                // The report stage catches up the rest of the schedule. It moves the clock two
                // hours ahead, the same window stage 0 uses, shows the played results and sets
                // flowpos to 12.
                Game.instance.g_season.Schedule.BringUpToDate();

                Game.instance.CurrentDate = Game.instance.CurrentDate.AddHours(2);

                Game.instance.ui.ChangeScreen(19, new MatchdayResultsFixturesScreenStackOpts() { scheduleIndex = Game.instance.g_season.Schedule.GetPlayedScheduleIndex() });
                Game.instance.g_matchday_flowpos++;
                Helpers.calculateTableEntries();
                ScheduleNextMatchReminders();

                // The save and the squad check run only when a managed fixture was in play, and
                // clearing it stops them from running twice. A null next fixture limits the squad
                // check to injuries, with no suspension test.
                if(Game.instance.g_matchday_nextfix != null) 
                {
                    Game.instance.g_matchday_nextfix = null;

                    if (!Game.instance.DEBUG_TOOLS_PROCESSING)
                    {
                        Save.SaveData(Save.currentSlot, true);
                    }

                    CheckManagedPlayerAvailability(null);
                }

                return true;

            case 5: // Match End Action Taken (NONE)
                // Stage 5 clears the catch-up flag and leaves flowpos as it is. MatchdayType 1
                // returns false here, and other types return true.
                Game.instance.g_bringUpToDate = false;
                if (Game.instance.ManagedClub[Game.instance.g_currUser].MatchdayType == 1)
                {
                    return false;
                }
                if (Game.instance.ManagedClub[Game.instance.g_currUser].MatchdayType == 2)
                {
                    
                }
                break;

            case 12: //Continue on from end of Matchday
                // The matchday ends at position 13, which has no case. Later calls return true
                // with no action.
                Game.instance.g_bringUpToDate = false;
                Game.instance.timeLocked = false;
                Game.instance.g_matchday_flowpos = 13;
                return true;
        }

        return true;
    }

    // Copies a live score event into an output entry for the live score screen.
    public static LiveScoresOutput AddEvent(LiveScores Event)
    {
        // Red card entries copy cardTime and leave type unset; other entries copy type and leave
        // cardTime unset. Readers should pick the field that matches redCard. Both scores are the
        // running totals at the moment of the event.
        LiveScoresOutput temp = new LiveScoresOutput();

        // Assign Data
        temp.homeScore = Event.homeScore;
        temp.awayScore = Event.awayScore;
        temp.awayClubID = Event.awayClubID;
        temp.awayClubName = Event.awayClubName;
        temp.homeClubID = Event.homeClubID;
        temp.homeClubName = Event.homeClubName;
        temp.competitionID = Event.competitionID;
        temp.HomeEvent = Event.isAtHome;
        temp.redCard = Event.redCard;
        temp.goalEvent = Event.goalEvent;

        if (!temp.redCard)
        {
            temp.playerID = Event.playerID;
            temp.playerName = Event.playerName;
            temp.eventTime = Event.eventTime;
            temp.type = Event.type;
        }
        else
        {
            temp.playerID = Event.playerID;
            temp.playerName = Event.playerName;
            temp.eventTime = Event.eventTime;

            temp.cardTime = Event.cardTime;
        }

        return temp;
    }

    // Fetches the match events for one matchday fixture. Includes goals and red cards.
    public static LiveScores SetTodaysFixturesLiveScores(Fixture fixture, DateTime fixturetime)
    {
        // One LiveScores object is changed for every event, and AddEvent copies it before each
        // add, so each list entry is a snapshot. Only fixtures in the same competition as
        // g_matchday_nextfix are read, so that fixture must not be null. Red cards are added
        // first, then goals in time order.
        LiveScores LiveScoreGameEvent = new LiveScores();
        Fixture nextfix = Game.instance.g_matchday_nextfix;

        if (fixture.competitionid == nextfix.competitionid)
        {
            LiveScoreGameEvent.homeClubID = fixture.clubid[0];
            LiveScoreGameEvent.awayClubID = fixture.clubid[1];
            LiveScoreGameEvent.homeClubName = Club.GetName(LiveScoreGameEvent.homeClubID);
            LiveScoreGameEvent.awayClubName = Club.GetName(LiveScoreGameEvent.awayClubID);
            LiveScoreGameEvent.competitionID = fixture.competitionid;

            // RED CARDS
            for (int i = 0; i < fixture.red.Count; i++)
            {
                LiveScoreGameEvent.redCard = true;
                LiveScoreGameEvent.eventTime = fixture.red[i].time;
                LiveScoreGameEvent.cardTime = fixture.red[i].time;
                LiveScoreGameEvent.playerID = fixture.red[i].playerid;
                LiveScoreGameEvent.playerName = Player.GetName(LiveScoreGameEvent.playerID);
                LiveScoreGameEvent.goalEvent = false;

                // The side is picked by comparing the player's current club with the home club.
                // Any other club id counts as away.
                if (LiveScoreGameEvent.homeClubID == Player.GetClubID(LiveScoreGameEvent.playerID))
                {
                    LiveScoreGameEvent.isAtHome = true;
                }
                else
                {
                    LiveScoreGameEvent.isAtHome = false;
                }

                Game.instance.g_LiveScores.Add(Matchday.AddEvent(LiveScoreGameEvent));
            }

            // GOALS
            fixture.goal.Sort(cg);

            // The sort above changes fixture.goal itself. The scores start at zero on the new
            // object and go up per goal. Example: home goals at 12 and 70 and an away goal at 40
            // give entries 1-0, 1-1 and 2-1. The returned object holds the final score and the
            // last event.
            for (int i = 0; i < fixture.goal.Count; i++)
            {
                LiveScoreGameEvent.eventTime = fixture.goal[i].time;
                LiveScoreGameEvent.playerID = fixture.goal[i].playerid;
                LiveScoreGameEvent.playerName = Player.GetName(LiveScoreGameEvent.playerID);
                LiveScoreGameEvent.goalEvent = true;
                LiveScoreGameEvent.redCard = false;

                if (LiveScoreGameEvent.homeClubID == Player.GetClubID(LiveScoreGameEvent.playerID))
                {
                    LiveScoreGameEvent.homeScore++;
                    LiveScoreGameEvent.isAtHome = true;
                }
                else
                {
                    LiveScoreGameEvent.awayScore++;
                    LiveScoreGameEvent.isAtHome = false;
                }

                LiveScoreGameEvent.type = fixture.goal[i].type;

                Game.instance.g_LiveScores.Add(Matchday.AddEvent(LiveScoreGameEvent));
            }
        }

        return LiveScoreGameEvent;
    }

    public static Dictionary<int, LiveScores> GetTodaysFixturesLiveScores()
    {
        return null;
    }

    static void ScheduleNextMatchReminders()
    {
        // The opponent is taken as the home club unless the user's club is at home, in which case
        // it is the away club. With no next fixture, no reminder is scheduled.
        int userClubId = Game.GetCurrentUserClubID();
        Game.NextFixtureInfo next = Game.instance.GetNextFixture(userClubId);

        if (next != null)
        {
            string userClubName = Game.instance.g_ClubData[userClubId].Name;
            string oppName = Game.instance.g_ClubData[next.fixture.clubid[0]].Name;
            
            if(next.fixture.clubid[0] == userClubId)
            {
                oppName = Game.instance.g_ClubData[next.fixture.clubid[1]].Name;
            }

            NotificationController.ScheduleNextMatchReminders(userClubName, oppName);
        }
    }

    public static void CheckMatchDayAchievements(Fixture fixture)
    {
        // The user's side is home when clubid[0] is the current user's club, and away otherwise.
        // Fixtures with competition type 5 skip every check, and only the two score arrays are
        // sized from the fixture.
        int currclubid = Game.GetCurrentUserClubID();
        int homescore = fixture.score[0];
        int awayscore = fixture.score[1];
        int totalscore = awayscore + homescore;
        int homepensscore = fixture.pen[0];
        int awaypensscore = fixture.pen[1];
        int homecorners = fixture.corners[0];
        int awaycorners = fixture.corners[1];

        // Get Data
        int yellowCardTally = 0;
        int redCardTally = 0;
        int penaltyScoreTally = 0;
        int managedScore = 0;
        int possessionFor = fixture.possession[0];
        int possessionAgainst = fixture.possession[1];
        int managerWasKnacked = 0;
        int pid = 0;
        int timeScored = 0;
        bool wonToNil = false;
        // Per-goal arrays are indexed by the goal's place after sorting. A slot holds the scorer
        // id only for a goal by the user's club and stays 0 for other goals. Example: at 3-1, with
        // the user's club scoring goals 1, 2 and 4, the array is [p, q, 0, r].
        int[] userTeamScorers = new int[totalscore];
        int[] oppTeamScorers = new int[totalscore];
        int numOfGoalsScoredByAway = 0;
        int numOfALOScoredByAway = 0;
        int[] timeScores = new int[totalscore];
        int[] tm1Pid = new int[fixture.tm1_playerid.Length];
        int[] tm2Pid = new int[fixture.tm1_playerid.Length];
        int[] tm1Performance = new int[fixture.tm1_playerid.Length];
        int[] tm2Performance = new int[fixture.tm1_playerid.Length];
        int performanceMan1 = 0;
        int performanceMan2 = 0;
        bool performancePerfect1 = false;
        bool performancePerfect2 = false;

        int manShotStats = fixture.shotsongoal[0];
        int oppShotStats = fixture.shotsongoal[1];
        int mssOt = fixture.shotsontarget[0];
        int ossOt = fixture.shotsontarget[1];

        int yellowCardPlayedBySoT = fixture.yellow.Count;
        int redCardPlayedBySoT = fixture.red.Count;
        int assistTally = fixture.assist.Count;

        int[] cardethic1 = new int[yellowCardPlayedBySoT];
        int[] cardethic2 = new int[redCardPlayedBySoT];
        int[] asster = new int[assistTally];

        if (fixture.competitiontype != 5) //WC players don't exist on clubs
        {
            // This counts players rated 10 on each side. Slot 0 of each performance array is read
            // as the goalkeeper for the perfect keeping check.
            for (var i = 0; i < tm1Pid.Length; i++)
            {
                tm1Pid[i] = fixture.tm1_playerid[i];
                tm1Performance[i] = fixture.tm1_performance[i];
                tm2Pid[i] = fixture.tm2_playerid[i];
                tm2Performance[i] = fixture.tm2_performance[i];

                if (tm1Performance[i] == 10)
                    performanceMan1++;
                else if (tm2Performance[i] == 10)
                    performanceMan2++;
            }

            if (tm1Performance[0] == 10) //Gk
                performancePerfect1 = true;
            if (tm2Performance[0] == 10) //Gk
                performancePerfect2 = true;

            // asster keeps the assist's list position. Entries for assists by other clubs stay 0.
            for (int i = 0; i < assistTally; i++)
            {
                if (currclubid == Player.GetClubID(fixture.assist[i].playerid))
                {
                    asster[i] = fixture.assist[i].playerid;
                }
            }

            for (int j = 0; j < yellowCardPlayedBySoT; j++)
            {
                if (currclubid == Player.GetClubID(fixture.yellow[j].playerid))
                {
                    cardethic1[j] = fixture.yellow[j].playerid;
                    yellowCardTally++;
                }
            }

            for (int j = 0; j < redCardPlayedBySoT; j++)
            {
                if (currclubid == Player.GetClubID(fixture.red[j].playerid))
                {
                    cardethic2[j] = fixture.red[j].playerid;
                    redCardTally++;
                }
            }

            // Sorting first puts timeScores in match order. The last-goal check below uses the
            // goal's place, so it depends on this order.
            fixture.goal.Sort(cg);

            for (int j = 0; j < fixture.goal.Count; j++)
            {
                // Goals with player id 0 are skipped, and their time slot stays 0.
                // numOfGoalsScoredByAway counts goals by the user's club players, and
                // numOfALOScoredByAway counts all other goals, whichever side is at home. A user
                // goal of type 1 also adds to the penalty tally.
                if (fixture.goal[j].playerid != 0)
                {
                    managerWasKnacked = fixture.goal[j].playerid;
                    if (timeScores[j] < 46)
                        timeScored = fixture.goal[j].time;
                    timeScores[j] = fixture.goal[j].time;
                    if (currclubid == Player.GetClubID(managerWasKnacked))
                    {
                        userTeamScorers[j] = fixture.goal[j].playerid;
                        if (fixture.goal[j].type == 1)
                            penaltyScoreTally++;

                        numOfGoalsScoredByAway++;
                    }
                    else
                    {
                        numOfALOScoredByAway++;
                    }
                }
            }

            int tally = 0;
            int tally2 = 0;

            // Per goal: tally counts other clubs' first-half goals and tally2 the user's. A user
            // goal before minute 6 counts as significant. So does a user goal after minute 84 that
            // is the last goal and leaves the user one ahead at full time.
            for (int i = 0; i < fixture.goal.Count; i++) //count first half goals per side
            {
                if (timeScores[i] < 46)
                {
                    if (currclubid == Player.GetClubID(fixture.goal[i].playerid))
                        tally2++;
                    else
                        tally++;
                }

                if (currclubid == Player.GetClubID(fixture.goal[i].playerid))
                {
                    if (timeScores[i] < 6)
                        Achievements.CheckSignificantGoal(timeScores[i]);
                    else
                    {
                        if ((timeScores[i] > 84) && (i == totalscore - 1) && (numOfGoalsScoredByAway == numOfALOScoredByAway + 1))
                            Achievements.CheckSignificantGoal(timeScores[i]);
                    }
                }

                // This uses full-match totals, so the comeback check fires on every pass from the
                // first goal at which the opponent leads the first-half count. Example: opponent
                // at 20 and user at 60 and 88 gives 1 to 0 before the break and 2 to 1 overall, so
                // it fires on all three passes.
                if (tally > tally2 && numOfGoalsScoredByAway > numOfALOScoredByAway)
                    Achievements.CheckComeBackKingAchievement();
            }

            if (fixture.clubid[0] == currclubid)
            {
                // managedScore is the goal difference from the user's side, so it is negative
                // after a loss. The thresholds are more than 2 players rated 10, at least 25
                // shots, at least 15 on target, 3 or more goals for scorer and assist checks, and
                // 5 or more for the dominance and scorer-count checks.
                managedScore = homescore - awayscore;
                if (performanceMan1 > 2)
                    Achievements.CheckManManagerAchievement(performanceMan1);

                if (performancePerfect1 == true && awayscore == 0)
                    Achievements.CheckPerfectKeepingAchievement();

                if (redCardTally == 0 && yellowCardTally == 0)
                    Achievements.CheckFairPlayAchievement();

                if (manShotStats >= 25)
                    Achievements.checkTotalShotsAchievement(manShotStats);

                if (mssOt >= 15)
                    Achievements.checkTotalShotsOnTargetAchievement(manShotStats);

                if (homescore > 2)
                {
                    Matchday.CheckHatTrick(homescore, userTeamScorers);
                    Matchday.CheckPlayerAssists(homescore, asster);
                }

                if (homescore > 4)
                {
                    if (awayscore == 0)
                        Achievements.SetGameDominatedAchievement(homescore);

                    Matchday.CheckNumOfScorers(homescore, userTeamScorers);
                }

                // The clean sheet tally goes up on a win to nil, is set to 1 on a 0-0 draw and is
                // set to 0 whenever the user's club concedes. Example: two 1-0 wins give 2, a
                // following 0-0 gives 1 and a 2-1 loss gives 0.
                if (awayscore == 0)
                {
                    if(homescore > 0)
                    {
                        Game.instance.g_ClubData[currclubid].cleanSheetsTally++;
                        wonToNil = true;
                    }
                    else
                    {
                        Game.instance.g_ClubData[currclubid].cleanSheetsTally = 1;
                        wonToNil = false;
                    }
                    Achievements.SetCleanSheetAchievement(Game.instance.g_ClubData[currclubid].cleanSheetsTally, currclubid, wonToNil);
                }
                else
                {
                    Game.instance.g_ClubData[currclubid].cleanSheetsTally = 0;
                }

                if (homepensscore > awaypensscore)
                    Achievements.SetPenaltyShootoutwinAchievement();

                if (possessionFor > possessionAgainst)
                    Achievements.SetPossesionAchievement(possessionFor);

                if (homecorners > 9)
                    Achievements.SetLotsOfCornersAcievement(homecorners);

                if (penaltyScoreTally > 0)
                    Achievements.SetScoredPenalty();
            }
            else
            {
                // This mirrors the home branch, using the away figures. The penalty shootout win
                // is tested as the away side scoring more penalties.
                managedScore = awayscore - homescore;
                if (performanceMan2 > 2)
                    Achievements.CheckManManagerAchievement(performanceMan2);

                if (performancePerfect2 == true && homescore == 0)
                    Achievements.CheckPerfectKeepingAchievement();

                if (redCardTally == 0 && yellowCardTally == 0)
                    Achievements.CheckFairPlayAchievement();

                if (oppShotStats >= 25)
                    Achievements.checkTotalShotsAchievement(oppShotStats);

                if (ossOt >= 15)
                    Achievements.checkTotalShotsOnTargetAchievement(ossOt);

                if (awayscore > 2)
                {
                    Matchday.CheckHatTrick(awayscore, userTeamScorers);
                    Matchday.CheckPlayerAssists(awayscore, asster);
                }

                if (awayscore > 4)
                {
                    if (homescore == 0)
                        Achievements.SetGameDominatedAchievement(awayscore);

                    Matchday.CheckNumOfScorers(awayscore, userTeamScorers);
                }

                if (homescore == 0)
                {
                    if (awayscore > 0)
                    {
                        Game.instance.g_ClubData[currclubid].cleanSheetsTally++;
                        wonToNil = true;
                    }
                    else
                    {
                        Game.instance.g_ClubData[currclubid].cleanSheetsTally = 1;
                        wonToNil = false;
                    }
                    Achievements.SetCleanSheetAchievement(Game.instance.g_ClubData[currclubid].cleanSheetsTally, currclubid, wonToNil);
                }
                else
                {
                    Game.instance.g_ClubData[currclubid].cleanSheetsTally = 0;
                }
                if (penaltyScoreTally > 0)
                    Achievements.SetScoredPenalty();

                if (homepensscore < awaypensscore)
                    Achievements.SetPenaltyShootoutwinAchievement();

                if (possessionAgainst > possessionFor)
                    Achievements.SetPossesionAchievement(possessionAgainst);

                if (awaycorners > 9)
                    Achievements.SetLotsOfCornersAcievement(awaycorners);

                Achievements.SetSteamProgressStatistic(Game.instance.g_ClubData[currclubid].cleanSheetsTally, AchievementType.MATCH_CLEAN_SHEET_2);
            }

            // A managedScore of 0 is a draw, so the home score equals each side's goals. The big
            // win check gets the signed difference for every fixture that reaches this point.
            if (managedScore == 0)
                Achievements.SetBigDrawAchievement(homescore);

            Achievements.SetBigWinAchievement(managedScore);
        }
    }

    public static void CheckNumOfScorers(int score, int[] playersScoredIDs)
    {
        // This counts distinct non-zero ids, using scorers as a seen-list whose zero entries mean
        // unused. Example: [4, 4, 7, 9, 0, 11, 12] with score 6 gives 5 distinct scorers, which
        // reaches the threshold of 5.
        int numOfScorers = 0;
        int count = 0;
        int[] scorers = new int[score];
        bool thisScorer = false;

        for (int i = 0; i < playersScoredIDs.Length; i++)
        {
            thisScorer = false;
            if (playersScoredIDs[i] == 0)
                continue;

            for (int j = 0; j < score; j++)
            {
                if (playersScoredIDs[i] == scorers[j])
                {
                    thisScorer = true;
                }
            }

            if (!thisScorer)
            {
                scorers[count] = playersScoredIDs[i];
                count++;
            }
        }

        if (count >= 5)
        {
            Achievements.SetDifferentScorers(count);
        }

        Debug.Log("Number of Scorers = " + count);
    }

    public static void CheckHatTrick(int score, int[] playersScoredIDs)
    {
        // For each slot, this counts how many slots hold the same id, the slot itself included. A
        // player with three goals reaches a tally of 3 at each of their three slots, so the
        // achievement call happens three times.
        int tally = 0;
        for (int i = 0; i < playersScoredIDs.Length; i++)
        {
            for (int j = 0; j < playersScoredIDs.Length; j++)
                if (playersScoredIDs[i] == playersScoredIDs[j])
                {
                    tally++;
                }
            if (tally >= 3)
            {
                Achievements.SetHatTrickScored(tally);
            }
            tally = 0;
        }
    }

    public static void CheckPlayerAssists(int score, int[] playersAssisted)
    {
        // This is the same slot-by-slot pairing count as CheckHatTrick, run over the assister ids.
        int tally = 0;

        for (int i = 0; i < playersAssisted.Length; i++) //have scored played assists to check
        {
            for (int j = 0; j < playersAssisted.Length; j++)
                if (playersAssisted[i] == playersAssisted[j])
                {
                    tally++;
                }
            if (tally >= 3)
                Achievements.SetLotsOfAssists(tally);

            tally = 0;
        }
    }

    /// <summary>
    /// Post-match work. PostFixture runs first and the match's achievements are checked, then the
    /// RNG seed saved before the match is restored, so later random draws do not depend on how the
    /// match played out.
    /// </summary>
    public static void ProcessAfterMatchDay()
    {
        // The save flag is cleared before post-match work begins. flowpos is set to 11 before the
        // report opens, so the next Process call runs the report stage.
        Save.saveInProgress = false;
        Game.PostFixture(Game.instance.g_matchday_nextfix, Game.instance.CurrentDate);
        CheckMatchDayAchievements(Game.instance.g_matchday_nextfix);
        Game.instance.Random.SetSeed(Game.instance.g_matchday_saveseed);
        Game.instance.g_matchday_flowpos = 11;

        // Open match report
        Game.instance.ui.ChangeScreen(35, new MatchReportScreenStackOpts() { fixture = (Fixture)Game.instance.g_matchday_nextfix } );
        
        // Clear screen stack
        UI.GetInstance().ClearStack();

        // Activate play match button on game match plan after match is done
        if (Game.instance.ManagedClub[Game.instance.g_currUser].MatchdayType == 0)
        {
            // On mobile with MatchdayType 0, the preview screen is created if needed and its
            // PlayMatch button is made usable again. On desktop, the screen is only made sure to
            // exist.
            if(Game.isDesktop)
            {
                UI.GetInstance().CheckForAndCreateScreenIfNeeded(34);
                GameObject cg = UI.screens[34];
            }
            else
            {
                UI.GetInstance().CheckForAndCreateScreenIfNeeded(34);
                GameObject cg = UI.screens[34];
                Button playMatch = cg.transform.Find("TopPanel/PlayMatch").GetComponent<Button>();
                playMatch.interactable = true;
            }
        }

        // Hide loading spinner
        GameObject loadingScreen = GameObject.Find("OverlayCanvas").transform.Find("LoadSpinner").gameObject;
        // This expects an OverlayCanvas with a LoadSpinner child in the scene, and turns the
        // spinner and its calendar panel off only when the spinner is showing.
        if(loadingScreen.activeSelf)
        {
            loadingScreen.transform.Find("LoadingPanel/GameCalendar").gameObject.SetActive(false);
            loadingScreen.SetActive(false);
        }

        // The PlayerPrefs key makes the first-match-completed event go out only once for each set
        // of stored preferences.
        if (!PlayerPrefs.HasKey("prefanalyticsmatchcomplete"))
        {
            AppsFlyerPluginWrapper.TrackEvent("MatchCompleted", "true");
            Analytics.CustomEvent("MatchCompleted");
            PlayerPrefs.SetInt("prefanalyticsmatchcomplete", 1);
        }

        // These use the current user's managed club to pick the user's side. If that club is in
        // neither slot, managedClubId falls to the away club.
        int managedClubId = Game.instance.g_matchday_nextfix.clubid[0] == Game.instance.ManagedClub[Game.instance.g_currUser].ClubID ? Game.instance.g_matchday_nextfix.clubid[0] : Game.instance.g_matchday_nextfix.clubid[1];
        int oppClubId = Game.instance.g_matchday_nextfix.clubid[0] != Game.instance.ManagedClub[Game.instance.g_currUser].ClubID ? Game.instance.g_matchday_nextfix.clubid[0] : Game.instance.g_matchday_nextfix.clubid[1];
        
        // Exactly one of the win, loss and draw blocks matches when the current user's club plays
        // in the fixture. Only a win adds manager points and can trigger the rate prompt, after
        // more than 5 games at the current club.
        if (Game.instance.g_matchday_nextfix.clubid[0] == Game.instance.ManagedClub[Game.instance.g_currUser].ClubID && Game.instance.g_matchday_nextfix.score[0] > Game.instance.g_matchday_nextfix.score[1] || Game.instance.g_matchday_nextfix.clubid[1] == Game.instance.ManagedClub[Game.instance.g_currUser].ClubID && Game.instance.g_matchday_nextfix.score[1] > Game.instance.g_matchday_nextfix.score[0])
        {//Congrats! Add manager matchday reward
            Game.instance.AddManagerPoints(Constants.CONST_MANAGER_REWARD_WIN_MATCH);

            //Update Career and History if not playing an international game
            if (Game.instance.g_matchday_nextfix.competitiontype != 5)
            {
                UpdateManagerProfile(managedClubId, oppClubId, MatchResult.Win);
            }

            // Manager has played enough game to rate app
            var gamesPlayed = Game.instance.ManagedProfile.GetGamesPlayedCurrentClub();
            if ( gamesPlayed > 5)
            {
                Game.instance.showRateAppModalOnContinue = true;
            }            
        }

        if (Game.instance.g_matchday_nextfix.clubid[0] == Game.instance.ManagedClub[Game.instance.g_currUser].ClubID && Game.instance.g_matchday_nextfix.score[0] < Game.instance.g_matchday_nextfix.score[1] || Game.instance.g_matchday_nextfix.clubid[1] == Game.instance.ManagedClub[Game.instance.g_currUser].ClubID && Game.instance.g_matchday_nextfix.score[1] < Game.instance.g_matchday_nextfix.score[0])
        {//Boooo! Your rubbish..
            //Update Career and History
            if (Game.instance.g_matchday_nextfix.competitiontype != 5)
            {
                UpdateManagerProfile(managedClubId, oppClubId, MatchResult.Lose);
            }
        }

        if (Game.instance.g_matchday_nextfix.clubid[0] == Game.instance.ManagedClub[Game.instance.g_currUser].ClubID && Game.instance.g_matchday_nextfix.score[0] == Game.instance.g_matchday_nextfix.score[1] || Game.instance.g_matchday_nextfix.clubid[1] == Game.instance.ManagedClub[Game.instance.g_currUser].ClubID && Game.instance.g_matchday_nextfix.score[1] == Game.instance.g_matchday_nextfix.score[0])
        {//Draw! Humdrum..
            //Update Career and History
            if (Game.instance.g_matchday_nextfix.competitiontype != 5)
            {
                UpdateManagerProfile(managedClubId, oppClubId, MatchResult.Draw);
            }
        }
    }
    
    // Packs the winning, unbeaten and clean sheet streaks into one int, a byte each.
    public static int EncodeWinningAndUnbeatenStreak(int winning, int unbeaten, int cleansheet)
    {
        // Each value keeps only its low 8 bits. Example: 3, 7 and 2 pack to 3 + 1792 + 131072 =
        // 132867, and 260 would be stored as 4.
        return (winning & 0xFF) | (unbeaten & 0xFF) << 8 | (cleansheet & 0xFF) << 16;
    }

    public static int[] DecodeWinningStreakAndUnbeatenStreak(int encodedUnbeatenWinStreak)
    {
        // This reverses the packing byte by byte and ignores the top byte. Example: 132867 gives
        // [3, 7, 2].
        int[] lStreaks = new int[3];
        lStreaks[0] = (encodedUnbeatenWinStreak & 0xFF);
        lStreaks[1] = (encodedUnbeatenWinStreak >> 8) & 0xFF;
        lStreaks[2] = (encodedUnbeatenWinStreak >> 16) & 0xFF;
        return lStreaks;
    }

    private enum MatchResult
    {
        Win, Lose, Draw
    }

    // Update the Career, History in ManagerProfile
    static void UpdateManagerProfile(int usersClubID, int oppClubID, MatchResult result)
    {
        // gamePoints grow by the opponent's average rating times a factor. The factor depends on
        // the result and on whether the user's club is rated strictly higher: win 1.13 or 1.45,
        // draw 0.95 or 1.15, loss 0.70 or 0.725. Example: against a 70-rated opponent, a 65-rated
        // club gains 101.5 for a win and a 75-rated club gains 79.1. Equal ratings take the larger
        // factor.
        string seasonId = Game.instance.g_season.SeasonID;

        var managedClubAverageRating = Club.GetAverageRating(usersClubID);
        var opponentClubAverageRating = Club.GetAverageRating(oppClubID);

        switch (result)
        {
            case MatchResult.Win:
                Game.instance.ManagedProfile.CareerHistory[usersClubID].seasonHistory[seasonId].gamePoints += managedClubAverageRating > opponentClubAverageRating ? 1.13 * opponentClubAverageRating : 1.45 * opponentClubAverageRating;
                Game.instance.ManagedProfile.CareerHistory[usersClubID].seasonHistory[seasonId].wins += 1;
                // A win raises both streak counters, a draw resets the win streak but keeps the
                // unbeaten one, and a loss resets both.
                Game.instance.g_ClubData[usersClubID].winTally += 1;
                Game.instance.g_ClubData[usersClubID].unbeatenTally += 1;

                break;
            case MatchResult.Draw:
                Game.instance.ManagedProfile.CareerHistory[usersClubID].seasonHistory[seasonId].gamePoints += managedClubAverageRating > opponentClubAverageRating ? (0.95 * opponentClubAverageRating) : (1.15*opponentClubAverageRating);
                Game.instance.ManagedProfile.CareerHistory[usersClubID].seasonHistory[seasonId].draws += 1;
                Game.instance.g_ClubData[usersClubID].winTally = 0;
                Game.instance.g_ClubData[usersClubID].unbeatenTally += 1;
                break;
            case MatchResult.Lose:
                Game.instance.ManagedProfile.CareerHistory[usersClubID].seasonHistory[seasonId].gamePoints += managedClubAverageRating > opponentClubAverageRating ? 0.70 * opponentClubAverageRating : 0.725 * opponentClubAverageRating;
                Game.instance.ManagedProfile.CareerHistory[usersClubID].seasonHistory[seasonId].loses += 1;
                Game.instance.g_ClubData[usersClubID].winTally = 0;
                Game.instance.g_ClubData[usersClubID].unbeatenTally = 0;
                break;
        }

        Game.instance.ManagedProfile.CareerHistory[usersClubID].seasonHistory[seasonId].gamesPlayed += 1;
    }

    public static void AddFixtureClubMessages(Fixture fixture)
    {
        // Passing DateTime.MinValue turns off the 14-day age check in the overload below.
        AddFixtureClubMessages(fixture, DateTime.MinValue);
    }

    public static void AddFixtureClubMessages(Fixture fixture, DateTime fixturetime)
    {
        if (fixture != null)
        {
            // Fixtures more than 14 whole days old are skipped. Example: a fixture on the 5th seen
            // on the 20th is 15 days old. A type 101 message with the same clubs and score blocks
            // a repeat, and penalties and competition are not compared. The (int) casts need those
            // params to be boxed ints.
            if((fixturetime == DateTime.MinValue) || ((Game.instance.CurrentDate - fixturetime).Days <= 14))
            {
                List<Message> mlist = Game.instance.ManagedClub[Game.instance.g_currUser].messages;
                int mcount = mlist.Count;
                for (int i = 0; i < mcount; i++)
                {
                    Message message = mlist[i];
                    if (message.Type == 101 && (int)message.Params[0] == fixture.clubid[0] && (int)message.Params[1] == fixture.clubid[1] && (int)message.Params[2] == fixture.score[0] && (int)message.Params[3] == fixture.score[1])
                    {// Message already exists
                        return;
                    }
                }

                Messages.Add(101, new object[]{ fixture.clubid[0], fixture.clubid[1], fixture.score[0], fixture.score[1], fixture.pen[0], fixture.pen[1], fixture.competitiontype, fixture.competitionid });

                // Large position differentials
                if (fixture.competitiontype == 2)
                {
                    // The indexes are turned so that homeAwayIdx points at the user's club when it
                    // plays away. If the user's club is not in the fixture, index 0 stays the home
                    // club.
                    int homeAwayIdx = 0;
                    int awayHomeIdx = 1;
                    if (fixture.clubid[1] == Game.instance.ManagedClub[Game.instance.g_currUser].ClubID)
                    {
                        homeAwayIdx = 1;
                        awayHomeIdx = 0;
                    }
                    int homeLeaguePosition = Club.GetLeaguePosition(fixture.clubid[homeAwayIdx]);
                    int awayLeaguePosition = Club.GetLeaguePosition(fixture.clubid[awayHomeIdx]);

                    // A lower position number means higher in the table, and only gaps of more
                    // than 7 places count. Example: a 3rd-placed side losing to a 15th-placed side
                    // adds message 104, and the reverse result adds 103. These messages are not
                    // checked for duplicates.
                    if (Math.Abs(homeLeaguePosition - awayLeaguePosition) > 7)
                    {
                        if (homeLeaguePosition < awayLeaguePosition && fixture.score[homeAwayIdx] < fixture.score[awayHomeIdx])
                        {// Higher postion lost to lower position
                            Messages.Add(104, new object[] { fixture.clubid[0], fixture.clubid[1] });
                        }
                        else if (homeLeaguePosition > awayLeaguePosition && fixture.score[homeAwayIdx] > fixture.score[awayHomeIdx])
                        {// Lower postion beat higher position
                            Messages.Add(103, new object[] { fixture.clubid[0], fixture.clubid[1] });
                        }
                    }
                }
            }
        }
    }

    public class TacticsValid
    {
        /// <summary>
        /// success is false when the lineup cannot play. reason is a translation key, and it is
        /// empty when ValidateTactics has already shown its own message.
        /// </summary>
        public bool success;
        public string reason;
    }

    public static TacticsValid ValidateTactics()
    {
        int pid = 0;
        bool cool = true;
        string failReason = string.Empty;

        // Validate players against suspension, injuries etc.
        int managedClubId = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
        // These stay -1 when there is no next fixture, and the suspension check then gets -1 for
        // both the competition type and id.
        int nextFixtureCompetitionType = -1;
        int nextFixtureCompetitionId = -1;
        Game.NextFixtureInfo nextFix = null;

        if (Game.instance.ManagedClub.Length > 0)
        {
            nextFix = Game.instance.GetNextFixture(managedClubId);
            if (nextFix != null)
            {
                nextFixtureCompetitionType = nextFix.fixture.competitiontype;
                nextFixtureCompetitionId = nextFix.fixture.competitionid;
            }
        }

        // The walk stops at the first empty slot, injured player or suspended player. An empty
        // slot also shows its own toast and sends the user to screen 9, and it returns an empty
        // reason so the caller does not show a second message.
        for (int i = 0; i < Game.instance.ManagedClub[Game.instance.g_currUser].Lineup.Length; i++)
        {
            pid = Game.instance.ManagedClub[Game.instance.g_currUser].Lineup[i];
            if (pid != 0)
            {
                if (Player.IsInjured(pid, Game.instance.CurrentDate))
                {
                    cool = false;
                    failReason = "tact-submit-inj-suspended-err";
                    break;
                }
                if (Player.IsSuspended(pid, Player.GetAssociationID(pid), nextFixtureCompetitionType, nextFixtureCompetitionId))
                {
                    cool = false;
                    failReason = "tact-submit-inj-suspended-err";
                    break;
                }
            }
            else
            {
                Helpers.ShowToast(Translation.GetText("invalid-lineup"));
                UI.GetInstance().ChangeScreen(9, false);
                cool = false;
                failReason = string.Empty;
                break;
            }
        }
        return new TacticsValid() { success = cool, reason = failReason };
    }
    
    public static void MultipleFixtureTimes(bool managedFixture)
    {
        // If the user's association still has a match due now, the flow goes back to 1 for a
        // managed fixture or 11 otherwise, and the catch-up flag is set. If not, flowpos just
        // moves on by one.
        if (Game.AssociationHasUnplayedMatch(Game.instance.ManagedClub[Game.instance.g_currUser].AssociationID, Game.instance.CurrentDate))
        {
            if (managedFixture)
            {
                Game.instance.g_matchday_flowpos = 1;
            }
            else
            {
                Game.instance.g_matchday_flowpos = 11;
            }
            Game.instance.g_bringUpToDate = true;
        }
        else
        {
            Game.instance.g_matchday_flowpos++;
        }
    }

    public static void CheckManagedPlayerAvailability(Game.NextFixtureInfo nextFix)
    {
        // This counts fit goalkeepers (position 1) and fit outfield players. Suspension is tested
        // only when a next fixture is given, and it uses the club's association id.
        List<int> currentSquad = Club.GetPlayers(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);
        int squadCount = currentSquad.Count;
        int tallyNonGK = 0;
        int tallyGK = 0;
        int pid = 0;
        int nextFixtureCompetitionType = -1;
        int nextFixtureCompetitionId = -1;

        if (nextFix != null)
        {
            nextFixtureCompetitionType = nextFix.fixture.competitiontype;
            nextFixtureCompetitionId = nextFix.fixture.competitionid;
        }

        for (int i = 0; i < squadCount; i++)
        {
            pid = currentSquad[i];

            bool playable = true;

            if (Player.IsInjured(pid, Game.instance.CurrentDate))
            {
                playable = false;
            }
            else if (nextFix != null && Player.IsSuspended(pid, Game.instance.ManagedClub[Game.instance.g_currUser].AssociationID, nextFixtureCompetitionType, nextFixtureCompetitionId))
            {
                playable = false;
            }
            if (playable)
            {
                if (Player.GetPosition(pid) == 1)
                {
                    tallyGK++;
                }
                else
                {
                    tallyNonGK++;
                }
            }
        }

        // The RNG is reseeded from Game.Seed plus the current date in epoch seconds, so respawns
        // repeat for the same save and date. The old seed is put back afterwards so the main
        // random stream does not move.
        var seed = Game.instance.Random.GetSeed();
        Game.instance.Random.SetSeed(Game.instance.Seed + Extensions.GetEpochSeconds(Game.instance.CurrentDate));

        bool notSlotToN = true;

        // One goalkeeper is respawned if none are fit. Then outfield players are respawned until
        // 18 are fit, and the loop stops early once RespawnPlayerForClub returns false. Example:
        // 15 fit outfield players and no keeper lead to one keeper and three outfield respawns.
        while(notSlotToN && tallyGK == 0)
        {
            notSlotToN = Transfers.RespawnPlayerForClub(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID, Constants.PlayerPosition.PLAYER_POS_GK);
            tallyGK++;
        }
        while (notSlotToN && tallyNonGK <18)
        {
            int randPos = -1;
            do
            {
                // Positions are drawn until one other than 1 comes up, so this loop adds only
                // outfield players.
                randPos = Player.GetRandomPosition();
            } while (randPos == 1);
            notSlotToN = Transfers.RespawnPlayerForClub(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID, (Constants.PlayerPosition)randPos);
            tallyNonGK++;
        }

        Game.instance.Random.SetSeed(seed);
    }

    public static string GetMatchOutcome(int homeScore, int awayScore, int homePenScore, int awayPenScore, int homeAway)
    {
        string outcome = string.Empty;
        // A homeAway of 0 reads the result as the home side, and any other value as the away side.
        // Level scores are settled on penalties only when either side scored one, and level
        // penalties, including 0-0, give "d". Example: 1-1 with penalties 4-3 and homeAway 1 gives
        // "lp".
        if (homeScore > awayScore)
        {
            if (homeAway == 0)
            {
                outcome = "w"; //winner
            }
            else
            {
                outcome = "l"; //loser
            }
        }
        else if (awayScore > homeScore)
        {
            if (homeAway == 0)
            {
                outcome = "l"; //loser
            }
            else
            {
                outcome = "w"; //winner
            }
        }
        else
        {
            if ((homePenScore > 0 || awayPenScore > 0) && (homePenScore > awayPenScore))
            {
                if (homeAway == 0)
                {
                    outcome = "wp"; //winner
                }
                else
                {
                    outcome = "lp"; //loser
                }
            }
            else if ((homePenScore > 0 || awayPenScore > 0) && (homePenScore < awayPenScore))
            {
                if (homeAway == 0)
                {
                    outcome = "lp"; //loser
                }
                else
                {
                    outcome = "wp"; //winner
                }
            }
            else
            {
                outcome = "d"; //draw
            }
        }
        return outcome;
    }
}
