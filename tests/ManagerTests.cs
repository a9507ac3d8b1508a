/*
 * Drives a started career through its screens and game calls to check what the manager sees and
 * decides: press and discipline questions answered through the inbox, the profile, trophy and
 * board tabs, traits and how they survive a save and load, levelling, achievements, sacking and
 * job offers, and the tutorial. Each test begins from a started career on the home screen. Actions
 * go through Career.Do commands that name scene object paths, and checks read either the game's
 * state or Career.Screen's text for a path. Tests that change shared state, such as rivals,
 * confidences, games played or the manager level, set it back so later checks and tests see the
 * career as it was.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Career;

// The manager: inbox questions and answers, profile, trophies, board, traits, levels, achievements,
// sacking and job offers, the tutorial.
public class ManagerTests
{
    /// <summary>
    /// Prefix of the overlay's modal panel; every modal the tests open appears under it as a clone.
    /// </summary>
    const string Modal = "OverlayCanvas/ModalPanel(Clone)/";
    /// <summary>
    /// The question panel of an open inbox message; its answer rows are addressed as
    /// "Answers/Answer: n" beneath it.
    /// </summary>
    const string Answers = Modal + "InboxMessageModal(Clone)/BottomPanel/MessageContainer/MessageContent/MessageQPanel(Clone)/";
    /// <summary>
    /// Container of the manager screen, whose tabs switch between the Manager, Trophies and Board
    /// panels.
    /// </summary>
    const string Manager = "GameCanvas/managerScreen/Container/";

    /// <summary>
    /// The managed club's record for the current season in the manager's career history, looked up
    /// again on every read so it follows the club after a sacking.
    /// </summary>
    static SeasonHistory Season { get { return G.ManagedProfile.CareerHistory[Mine.ClubID].seasonHistory[G.g_season.SeasonID]; } }

    /// <summary>
    /// Every test starts from a started career showing the home screen.
    /// </summary>
    public ManagerTests()
    {
        Career.Start();
        Career.Do("click OverlayCanvas/TopBar/Home");
    }

    [Fact]
    public void PressQuestionIsAnsweredInTheInboxOnce()
    {
        // Drawn against a rival, the press may ask about it.
        int rival = G.g_ClubData.Keys.First(c => c != Mine.ClubID && !Club.AreRivals(Mine.ClubID, c));
        // Counters taken before the draw so each can be checked for exactly one step up.
        int received = Season.mediaQuestionsReceived, answered = Season.mediaQuestionsAnswered;
        G.g_ClubData[Mine.ClubID].Rivals.Add(rival);
        // The event is left to chance, so it is retried up to 60 times until a cup-draw message
        // with open questions exists.
        for (int i = 0; i < 60 && !Mine.messages.Any(m => m.Type == Constants.CONST_MESSAGE_RANDEV_CUP_DRAW && m.questions != null); i++)
            RandomEvent.isCupDrawEvent(null, Mine.AssociationID, 2, Mine.ClubID, rival);
        // The temporary rival is taken out again right after the draws so other code sees the
        // club's own rivals.
        G.g_ClubData[Mine.ClubID].Rivals.Remove(rival);
        Message question = Mine.messages.Last(m => m.Type == Constants.CONST_MESSAGE_RANDEV_CUP_DRAW && m.questions != null);
        // Exactly one more question received, so retries that produced no question must not have
        // counted.
        Assert.Equal(received + 1, Season.mediaQuestionsReceived);

        Career.Do("click OverlayCanvas/TopBar/Home");
        // Inbox rows are named by the message's index in the list, so IndexOf picks the row to
        // open.
        Career.Do("click GameCanvas/overviewScreen/OverviewInbox/InboxContainer/ScrollView/InboxPanel/Message " + Mine.messages.IndexOf(question));
        // Each answer row shows its option text in quotes; row "Answer: 3" carries the fourth
        // question entry.
        Assert.Contains("\"" + question.questions[3].text + "\"", Career.Screen(Answers + "Answers/Answer: 3"));
        // Picking the first answer and then pressing the response button sends it.
        Career.Do("click " + Answers + "Answers/Answer: 0/MessageResponse");
        Career.Do("click " + Answers + "MessageRespButton");

        // Answering clears the message's questions, which is what stops it being answered a second
        // time.
        Assert.Null(question.questions);
        Message response = Mine.messages.Last();
        // The reply to the first answer arrives as the newest message, with its own type.
        Assert.Equal(Constants.CONST_MESSAGE_RANDEV_CUP_DRAW_0_4, response.Type);
        // Reopening home redraws the inbox so the reply's text can be found there.
        Career.Do("click OverlayCanvas/TopBar/Home");
        Assert.Contains("\"" + response.Text + "\"", Career.Screen("GameCanvas/overviewScreen/OverviewInbox"));
        Assert.Equal(answered + 1, Season.mediaQuestionsAnswered);
    }

    [Fact]
    public void TransferWindowNewsShowsItsDatesAndNoPlayerCard()
    {
        // A transfer-window notice carrying an opening and a closing date, which the modal must
        // print day first.
        Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_WINDOW_INFO, Mine.AssociationID, new DateTime(2017, 7, 1), new DateTime(2017, 8, 31));
        Career.Do("click OverlayCanvas/TopBar/Home");
        // The notice was added last, so its row index is Count - 1.
        Career.Do("click GameCanvas/overviewScreen/OverviewInbox/InboxContainer/ScrollView/InboxPanel/Message " + (Mine.messages.Count - 1));
        string shown = Career.Screen(Modal + "InboxMessageModal(Clone)");
        Assert.Contains("01/07/2017 and closes on 31/08/2017", shown);
        // The notice is about no player, so no player card may be drawn in it.
        Assert.DoesNotContain("PlayerCard", shown);
        // Closing the modal leaves the career on the overview for later steps.
        Career.Do("click " + Modal + "InboxMessageModal(Clone)/TopPanel/CloseBtn");
    }

    [Fact]
    public void DisciplineFineIsTakenOnceAndFollowUpsArriveOnTheirDates()
    {
        // Finds the newest discipline question, of either the training or the nightclub kind, that
        // still has unanswered questions.
        Func<Message> open = () => Mine.messages.LastOrDefault(m => (m.Type == Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING || m.Type == Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB) && m.questions != null);
        // The event fires only by chance, so it is retried up to 5000 times.
        for (int i = 0; i < 5000 && open() == null; i++) RandomEvent.isDisciplineEvent();
        Message question = open();
        // The test takes the first parameter of the question as the player's id.
        int player = (int)question.Params[0];
        // The queue length before answering marks where the follow-ups of this answer begin.
        int morale = Player.GetMorale(player, DateTime.MinValue), queued = G.g_futureRespQueue.Count;
        // The expected fine is two weeks' wages of that player, paid into the club's balance.
        double balance = Mine.Balance, fine = 2 * Player.GetWages(player, Mine.ClubID, DateTime.MinValue);

        QuestionDetails fineHim = question.questions[0];
        RandomEvent.AnswerQuestion("0", fineHim.msgID, question.Type, fineHim.qType);
        // The same answer is sent twice; the checks below expect the fine and morale drop to
        // happen once.
        RandomEvent.AnswerQuestion("0", fineHim.msgID, question.Type, fineHim.qType);
        Assert.Equal(balance + fine, Mine.Balance);
        // Morale drops by 2 but not below 1: from 5 it becomes 3, from 2 it becomes 1, not 0.
        Assert.Equal(Math.Max(1, morale - 2), Player.GetMorale(player, DateTime.MinValue));
        // The reply message matches the kind of question asked.
        Assert.Equal(question.Type == Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING ? Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING_RESP_0 : Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB_RESP_0, Mine.messages.Last().Type);

        // Only entries appended after the answer are this answer's follow-ups.
        RandEvReaction[] followUps = G.g_futureRespQueue.Skip(queued).ToArray();
        Assert.Equal(new[] { Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_RESP_0, Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_RESP_0_F1, Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_RESP_0_F2 }, followUps.Select(r => r.msgType));
        // The three follow-ups fall due 7, 14 and 21 days after today.
        Assert.Equal(new[] { 7, 14, 21 }, followUps.Select(r => (int)(r.date - G.CurrentDate).TotalDays));
        // Running the event again today must not deliver the first follow-up, which is still a
        // week away.
        RandomEvent.isDisciplineEvent();
        Assert.DoesNotContain(Mine.messages, m => m.Type == Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_RESP_0 && m.Date == G.CurrentDate);
        // Bringing its date forward to today makes the next run deliver it and drop it from the
        // queue.
        followUps[0].date = G.CurrentDate;
        RandomEvent.isDisciplineEvent();
        Assert.Contains(Mine.messages, m => m.Type == Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_RESP_0 && m.Date == G.CurrentDate);
        Assert.DoesNotContain(followUps[0], G.g_futureRespQueue);
    }

    [Fact]
    public void ProfileTrophiesAndBoardShowTheManagersRecord()
    {
        // The profile is opened twice in a row, and the second visit's drawing is what gets
        // checked.
        for (int visit = 0; visit < 2; visit++) Career.Do("click OverlayCanvas/TopBar/ClubPoints/managerName");
        string history = Career.Screen(Manager + "Manager/CurrentContainer/ScrollView/ManagerPanel");
        // One SeasonName line is expected per season in the career history, summed across every
        // club managed.
        Assert.Equal(G.ManagedProfile.CareerHistory.Values.Sum(c => c.seasonHistory.Count), history.Split('\n').Count(l => l.Contains("SeasonName")));
        // The win count shown is the current season's.
        Assert.Contains("WinDetails \"" + Season.wins + "\"", history);

        Career.Do("click " + Manager + "ManagerTabs/TrophiesTab");
        string cabinet = Career.Screen(Manager + "Trophies/CurrentContainer/TrophiesViewport/TrophiesContainer");
        // Every trophy the game knows is listed in the cabinet by name, whether won or not.
        foreach (Trophy t in G.g_trophies.Values) Assert.Contains("TrophyName \"" + t.trophyName + "\"", cabinet);

        Career.Do("click " + Manager + "ManagerTabs/BoardTab");
        Assert.Contains("\"Board approval\"", Career.Screen(Manager + "Board/CurrentContainer/Panel/Board"));
    }

    [Fact]
    public void TraitsScreenShowsEachTraitsDescription()
    {
        Career.Do("click OverlayCanvas/TopBar/ClubPoints");
        // The trait in the second level's second slot is worked out from its drawn name; Single
        // fails if no trait name or more than one matches.
        string shown = Career.Screen("GameCanvas/managerTraitsScreen/Level2/Trait2");
        int trait = ManagerTraitData.AllManagerTraits.Single(t => shown.Contains("TraitName \"" + ManagerTraitData.getName(t) + "\""));
        Career.Do("click GameCanvas/managerTraitsScreen/Level2/Trait2");
        // Tapping the slot opens a modal that shows that trait's description.
        Assert.Contains("\"" + ManagerTraitData.getDescription(trait) + "\"", Career.Screen(Modal + "ManagerTraitModal(Clone)/BottomPanel"));
        Career.Do("click " + Modal + "ManagerTraitModal(Clone)/TopPanel/CloseBtn");
    }

    [Fact]
    public void LoadedCareerShowsItsOwnTraits()
    {
        const string Settings = Modal + "SettingsModal/BottomPanel/SettingsContents/";
        // Opens the traits screen afresh on each call and returns the second level's text, so
        // every comparison reads what the loaded career draws.
        Func<string> traits = () => { Career.Do("click OverlayCanvas/TopBar/ClubPoints"); return Career.Screen("GameCanvas/managerTraitsScreen/Level2"); };
        string saved = traits();
        Career.Do("click OverlayCanvas/SideBar/Menu/Settings");
        Career.Do("click " + Settings + "Save/Button");
        // The first career is saved into slot 3 and left.
        Career.PickSlot(3);
        Career.Exit();

        // A new career in between draws its own, and its first save holds them.
        Career.NewCareer(2);
        string drawn = traits();
        // The new career drew a different set of traits from the saved one.
        Assert.NotEqual(saved, drawn);
        Career.Exit();

        // Loading slot 3 from the splash screen must bring back the saved traits, not the ones
        // drawn last.
        Career.Do("click GameCanvas/SplashLoadingScreen/BackPanel/LoadGameButton");
        Career.PickSlot(3);
        Assert.Equal(saved, traits());
        Career.Exit();
        Career.Do("click GameCanvas/SplashLoadingScreen/BackPanel/LoadGameButton");
        // Slot 2 holds the second career, which keeps its own traits.
        Career.PickSlot(2);
        Assert.Equal(drawn, traits());
    }

    [Fact]
    public void LevelUpPaysItsRewardAndIsAnnouncedOnContinue()
    {
        int level = G.ManagerLevel, clubPoints = G.ClubPoints;
        double balance = Mine.Balance;
        // Awards just enough points to pass the current level's threshold plus 20 more: with a
        // threshold of 100 and 70 points held, the award is 50, so after levelling 20 points carry
        // over.
        G.AddManagerPoints(new ManagerPointAward { ReasonTextKey = "won-game", ManagerPoints = Constants.CONST_MANAGER_LEVEL_POINTS[level] - G.ManagerPoints + 20 });
        // Waiting lets the award be handled before the level, points and rewards are read.
        Career.Do("wait 3");
        Assert.Equal((level + 1, 20), (G.ManagerLevel, G.ManagerPoints));
        // Club points go up by exactly the reward of the level just reached.
        Assert.Equal(clubPoints + Constants.CONST_MANAGER_LEVEL_REWARDS[level + 1].ClubPoints, G.ClubPoints);
        Assert.True(Mine.Balance > balance);
        // The top bar shows progress as "carried points / next level's threshold".
        Assert.Contains("\"20 / " + Constants.CONST_MANAGER_LEVEL_POINTS[level + 1] + "\"", Career.Screen("OverlayCanvas/TopBar/ClubPoints"));

        // The level-up is announced only once Continue is pressed.
        Career.Do("click OverlayCanvas/TopBar/ContinueBtn");
        Assert.Contains("\"Manager level " + (level + 1) + " reached!\"", Career.Screen(Modal + "LevelupModal(Clone)"));
        Career.Do("click " + Modal + "LevelupModal(Clone)/TopPanel/CloseBtn");
        // Continue set the game's flow moving, so play goes on until the top bar is back and no
        // match report is open.
        CoreTests.PlayOn(() => GameObject.Find("/OverlayCanvas/TopBar") != null && GameObject.Find("/GameCanvas/matchReportScreen") == null);
    }

    [Fact]
    public void AchievementUnlocksOnceWhenItsTargetIsFirstReached()
    {
        // The first clean sheet target is a competitive match won to nil: matches played before
        // it, friendlies included, leave it locked.
        PlayerPrefs.DeleteKey("achievement_" + AchievementType.MATCH_CLEAN_SHEET_1);
        // At each match report of the managed club's next fixture, the unlock state must match
        // whether that match met the target; the first match that meets it ends the run.
        CoreTests.PlayOn(() =>
        {
            Fixture f = G.g_matchday_nextfix;
            if (GameObject.Find("/GameCanvas/matchReportScreen") == null || f == null) return false;
            // Index of the managed club's side in the fixture: 0 when it is listed first,
            // otherwise 1.
            int us = f.clubid[0] == Mine.ClubID ? 0 : 1;
            // For example, winning a league match 2-0 meets the target, while 0-0 or a friendly
            // won 1-0 does not.
            bool reached = f.score[1 - us] == 0 && f.score[us] > 0 && f.competitiontype != Constants.CONST_COMPETITION_TYPE_FRIENDLY;
            Assert.Equal(reached, Achievements.IsUnlocked(AchievementType.MATCH_CLEAN_SHEET_1));
            return reached;
        }, 4000);
    }

    [Fact]
    public void SackedManagerTakesOneOfTheWeakerClubsOffered()
    {
        ManagerProfile profile = G.ManagedProfile;
        int oldClub = Mine.ClubID, games = Season.gamesPlayed;
        // The three confidences are saved so they can be put back after the sacking checks.
        double[] confidence = { profile.resultsConfidence, profile.financialConfidence, profile.mediaConfidence };
        profile.resultsConfidence = profile.financialConfidence = profile.mediaConfidence = 0;
        // Sets this season's games so that, as the test counts them, the manager has 8 games at
        // the club; with all confidences at zero that is still too few for a sacking.
        Season.gamesPlayed = 8 - profile.GetGamesPlayedCurrentClub() + games;
        Assert.False(G.checkedManagerSackng());
        // One more game makes a sacking possible, but results confidence of 20 still holds it off.
        Season.gamesPlayed++;
        profile.resultsConfidence = 20;
        Assert.False(G.checkedManagerSackng());
        profile.resultsConfidence = 0;
        Assert.True(G.checkedManagerSackng());
        // Games played and the confidences are put back, now that the sacking has happened.
        Season.gamesPlayed = games;
        profile.resultsConfidence = confidence[0]; profile.financialConfidence = confidence[1]; profile.mediaConfidence = confidence[2];

        // The sacking has opened the job offers modal, which names the club that sacked the
        // manager.
        string offers = Career.Screen(Modal + "JobOffersModal(Clone)");
        Assert.Contains("\"You have been sacked by " + Club.GetName(oldClub) + "\"", offers);
        // Offered clubs are found by which club names appear as offer titles.
        int[] offered = G.g_ClubData.Keys.Where(c => offers.Contains("Title \"" + Club.GetName(c) + "\"")).ToArray();
        Assert.NotEmpty(offered);
        // Every offer comes from a club rated below the one that sacked the manager.
        Assert.All(offered, c => Assert.True(Club.GetAverageRating(c) < Club.GetAverageRating(oldClub)));

        int weakest = offered.OrderBy(c => Club.GetAverageRating(c)).First();
        // Finds which of the three offer slots holds the weakest offered club, so its button can
        // be pressed.
        string job = Modal + "JobOffersModal(Clone)/BottomPanel/JobOffer" + Enumerable.Range(1, 3).First(n => Career.Screen(Modal + "JobOffersModal(Clone)/BottomPanel/JobOffer" + n + "/TitleBox").Contains("\"" + Club.GetName(weakest) + "\""));
        Career.Do("click " + job + "/Button");
        Assert.Equal(weakest, Mine.ClubID);
        Assert.False(Mine.sacked);
        // The old club's career history entry ends on today's date.
        Assert.Equal(G.CurrentDate, profile.CareerHistory[oldClub].EndDate);
        Assert.Contains("TeamName \"" + Club.GetName(Mine.ClubID) + "\"", Career.Screen("OverlayCanvas/TopBar"));

        // An offer comes from a club rated above this one by less than the manager's level.
        int level = G.ManagerLevel;
        // A level of 9 is set only while the offers are drawn; it allows clubs rated 1 to 8 above
        // the current one, so a club rated 60 draws bidders rated 61 to 68.
        G.ManagerLevel = 9;
        ModalController.Instance().showJobOffersModal();
        G.ManagerLevel = level;
        string offer = Career.Screen(Modal + "JobOffersModal(Clone)/BottomPanel/JobOffer1/TitleBox");
        int bidder = G.g_ClubData.Keys.Single(c => offer.Contains("\"" + Club.GetName(c) + "\""));
        Assert.InRange(Club.GetAverageRating(bidder), Club.GetAverageRating(Mine.ClubID) + 1, Club.GetAverageRating(Mine.ClubID) + 8);
        // Leaving the modal without accepting records the declined offer in the inbox.
        Career.Do("click " + Modal + "JobOffersModal(Clone)/BottomPanel/ExitButton");
        Assert.Contains("\"Job offer declined\"", Career.Screen("GameCanvas/overviewScreen/OverviewInbox"));
    }

    [Fact]
    public void TutorialLeadsThroughSquadTacticsAndTheFirstMatch()
    {
        // Other tests may have moved the tutorial on (the tactics screen is locked while a stage
        // waits for a tap): each stage from the one reached is answered the way it asks.
        const string Panel = "OverlayCanvas/Tutorial/";
        const string Formations = "GameCanvas/tacticsScreen/FormationOptions/FormationContent/ScrollView/FormationPanel/Formation ";
        // Each pass handles the current stage and must move the tutorial on by exactly one stage.
        while (Tutorial.currentStage != Tutorial.Stage.Finished)
        {
            Tutorial.Stage stage = Tutorial.currentStage;
            switch (stage)
            {
                // The first stage moves on when the home screen is opened.
                case Tutorial.Stage.None: Career.Do("click OverlayCanvas/TopBar/Home"); break;
                case Tutorial.Stage.Squad: Career.Do("click OverlayCanvas/SideBar/Menu/Panel/Club"); break;
                case Tutorial.Stage.Tactics:
                    Career.Do("click OverlayCanvas/SideBar/Menu/Panel/Club");
                    Career.Do("click OverlayCanvas/SideBar/ClubTabs/TacticsTab");
                    break;
                case Tutorial.Stage.Formation:
                    // The tactics screen may already be open from the previous stage; it is only
                    // opened when missing.
                    if (GameObject.Find("/GameCanvas/tacticsScreen") == null)
                    {
                        Career.Do("click OverlayCanvas/SideBar/Menu/Panel/Club");
                        Career.Do("click OverlayCanvas/SideBar/ClubTabs/TacticsTab");
                    }
                    int formation = Mine.FormationID;
                    // Switches to the first other formation that has positions, then back, so the
                    // stage sees a change while the side keeps its own formation.
                    Career.Do("toggle " + Formations + Enumerable.Range(0, FormationData.g_formations.Length).First(i => i != formation && FormationData.g_formations[i].Length > 0));
                    Career.Do("toggle " + Formations + formation);
                    break;
                case Tutorial.Stage.PreMatch:
                    // This stage waits for a match, so play goes on until its Next button is
                    // shown.
                    Assert.True(G.tutorial.getWaitForMatch());
                    CoreTests.PlayOn(() => GameObject.Find("/OverlayCanvas/Tutorial/PreMatch/NextBtn") != null);
                    Career.Do("click " + Panel + "PreMatch/NextBtn");
                    break;
                // Every other stage is moved on by the Next button of the panel named after it.
                default: Career.Do("click " + Panel + stage + "/NextBtn"); break;
            }
            // Relies on the stages being declared in the order the tutorial walks them.
            Assert.Equal(stage + 1, Tutorial.currentStage);
        }
        Assert.False(G.tutorial.getEnableTutorial());
        // Once finished, the tutorial overlay draws nothing but its own path.
        Assert.Equal("OverlayCanvas/Tutorial", Career.Screen("OverlayCanvas/Tutorial"));
    }
}
