/*
 * Exercises facility upgrades, training, stadium building, finances and staff release on the
 * shared career, some through the host's clicks and some by calling game code directly. Many tests
 * first set game state (facility levels, club points, the last training date, the construction
 * finish) to force the case under test instead of waiting for it. The career carries over between
 * tests of the class, so those edits remain for later ones, and a test such as the refused upgrade
 * puts club points back afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Career;

// Facilities (club points tech trees), training, the stadium builder, finances and staff.
public class FacilityTests
{
    /// <summary>
    /// Prefixes ending in a slash are joined directly to child names. Builder has no slash and is
    /// joined with a leading "/".
    /// </summary>
    const string Overview = "GameCanvas/facilitiesOverviewScreen/Container/";
    const string Tree = "GameCanvas/trainingScreen/TrainingTreeContainer/Branch1/Container/";
    const string Upgrade = "OverlayCanvas/ModalPanel(Clone)/FacilityUpgradeModal(Clone)/";
    const string Drills = "GameCanvas/trainingScreen/TrainingDrillsContainer/";
    const string Builder = "GameCanvas/stadiumScreen/Stadiumbuilder";


    public FacilityTests()
    {
        Career.Start();
        // Each test starts from Home, so every test opens its own screen from the side bar.
        Career.Do("click OverlayCanvas/TopBar/Home");
    }

    static void OpenTrainingTree()
    {
        Career.Do("click OverlayCanvas/SideBar/Menu/Panel/Facilities");
        Career.Do("click " + Overview + "FacilitiesContainer/TrainingContainer/Button");
    }

    /// <summary>Continue, and finish a cup draw that the day stops for.</summary>
    static void Continue()
    {
        Career.Do("click OverlayCanvas/TopBar/ContinueBtn");
        // The check uses the UI's current screen id, not an object path, and finishes the draw so
        // a later Continue is not stuck on it.
        if (UI.GetInstance().g_currentscreen == Constants.CUP_DRAW_SCREEN)
            Career.Do("click GameCanvas/cupDrawScreen/Container/CupDraw/FinishDrawButton");
    }

    static void CloseModal(string modal)
    {
        // The host's wait 1 after the click lets the close take effect before the next command.
        Career.Do("click " + modal + "TopPanel/CloseBtn");
        Career.Do("wait 1");
    }

    // The trees and their point totals come from CONST_FACILITY_TECH_TREES.
    [Fact]
    public void OverviewTotalsComeFromTheFacilityTechTrees()
    {
        Career.Do("click OverlayCanvas/SideBar/Menu/Panel/Facilities");
        string cards = Career.Screen(Overview + "FacilitiesContainer");
        // Each total is matched together with its closing quote, so "/ 54" cannot match "/ 540".
        foreach (string total in new[] { "/ 54\"", "/ 33\"", "/ 43\"" })
            Assert.Contains(total, cards);
        Assert.Contains("/ 202\"", Career.Screen(Overview + "ManagerHeading/Pointsspent"));
    }

    // Spend a club point on the first training unlockable from its upgrade modal.
    [Fact]
    public void ClubPointUpgradesATrainingFacility()
    {
        int id = Constants.CONST_FACILITY_TRAINING_GROUND_SET_PIECES;
        // A facility at level 3 is full, so it is dropped to 2, and a point is added when fewer
        // than one is left. One upgrade is then always possible.
        if (Facilities.GetFacilityLevel(id) == 3) G.FacilityLevels[id] = 2;
        if (G.ClubPoints < 1) G.AddClubPoints(1);
        int level = Facilities.GetFacilityLevel(id), points = G.ClubPoints;
        OpenTrainingTree();
        // The tile shows "level/3" in quotes and is checked both before and after the upgrade.
        Assert.Contains("\"" + level + "/3\"", Career.Screen(Tree + "Tier 1/set-pieces"));
        Career.Do("click " + Tree + "Tier 1/set-pieces");
        Assert.Contains("1 club point", Career.Screen(Upgrade + "BottomPanel/UpgradeBtn"));
        Career.Do("click " + Upgrade + "BottomPanel/UpgradeBtn");
        // The level goes up by one and the points go down by one. Example: level 1 with 4 points
        // becomes level 2 with 3 points.
        Assert.Equal(level + 1, Facilities.GetFacilityLevel(id));
        Assert.Equal(points - 1, G.ClubPoints);
        Assert.Contains("\"" + (level + 1) + "/3\"", Career.Screen(Upgrade + "BottomPanel/Image (1)"));
        Assert.Contains("\"" + (level + 1) + "/3\"", Career.Screen(Tree + "Tier 1/set-pieces"));
        Assert.Contains("\"" + (points - 1) + "\"", Career.Screen("OverlayCanvas/TopBar/CurrencyBar/Clubpoints"));
        CloseModal(Upgrade);
    }

    // The "Number of scouts" upgrade on the scout screen's tree hires a scout, listed with the others and free to go out.
    [Fact]
    public void NumberOfScoutsUpgradeHiresAScout()
    {
        // The report-size level is set to 2 before the tier 2 number-of-scouts tile is clicked,
        // and the upgrade is expected to go through.
        G.FacilityLevels[Constants.CONST_FACILITY_SCOUTING_NETWORK_REPORT_SIZE] = 2;
        if (G.ClubPoints < 1) G.AddClubPoints(1);
        List<int> before = G.g_Scouts.Keys.ToList();
        Career.Do("click OverlayCanvas/SideBar/Menu/Panel/Facilities");
        Career.Do("click OverlayCanvas/SideBar/FacilitiesTabs/Scouting");
        Career.Do("click GameCanvas/scoutScreen/TrainingTreeContainer/Branch2/Container/Tier 2/scouting-number-scouts");
        Career.Do("click " + Upgrade + "BottomPanel/UpgradeBtn");
        CloseModal(Upgrade);
        Career.Do("click GameCanvas/scoutScreen/ToggleButton");
        // Single throws unless exactly one scout id is new after the upgrade.
        int hired = G.g_Scouts.Keys.Single(s => !before.Contains(s));
        string list = Career.Screen("GameCanvas/scoutScreen/ScoutAssignments/Scouts/ScoutList");
        // Every earlier scout and the new one must each appear as "Scout id" in the list.
        Assert.All(before.Append(hired), s => Assert.Contains("Scout " + s, list));
        Career.Do("click GameCanvas/scoutScreen/ScoutAssignments/Scouts/ScoutList/Scout " + hired + "/AssignBtn");
        // Assigning the new scout opens a modal that offers a confirm button.
        Assert.Contains("ConfirmBtn", Career.Screen("OverlayCanvas/ModalPanel(Clone)/AssignScoutModal(Clone)/BottomPanel"));
    }

    // A locked tier, a full facility and an empty purse spend nothing.
    [Fact]
    public void UpgradeIsRefusedWhenLockedFullOrUnaffordable()
    {
        int setPieces = Constants.CONST_FACILITY_TRAINING_GROUND_SET_PIECES, shooting = Constants.CONST_FACILITY_TRAINING_GROUND_SHOOTING;
        // Set pieces at 3 is full. Technical training's entry is removed before shooting in tier 3
        // is tried, and that tier is expected to be refused as locked. The 5 extra points rule out
        // a lack of points as the reason.
        G.FacilityLevels[setPieces] = 3;
        G.FacilityLevels.Remove(Constants.CONST_FACILITY_TRAINING_GROUND_TECHNICAL_TRAINING);
        G.AddClubPoints(5);
        int points = G.ClubPoints;
        OpenTrainingTree();
        foreach (string unlockable in new[] { "Tier 3/shooting", "Tier 1/set-pieces" })
        {
            Career.Do("click " + Tree + unlockable);
            Career.Do("click " + Upgrade + "BottomPanel/UpgradeBtn");
            CloseModal(Upgrade);
        }
        Assert.Equal(0, Facilities.GetFacilityLevel(shooting));
        Assert.Equal(3, Facilities.GetFacilityLevel(setPieces));
        // Neither refused click may spend a point.
        Assert.Equal(points, G.ClubPoints);

        int tech = Constants.CONST_FACILITY_TRAINING_GROUND_TECHNICAL_TRAINING;
        // With zero points, technical training in tier 2 is refused. The points are put back
        // afterwards so later tests still have them.
        G.SetClubPoints(0);
        Career.Do("click " + Tree + "Tier 2/technical-training");
        Career.Do("click " + Upgrade + "BottomPanel/UpgradeBtn");
        CloseModal(Upgrade);
        Assert.Equal(0, Facilities.GetFacilityLevel(tech));
        G.SetClubPoints(points);
    }

    /// <summary>Empties the four drill slots on the training ground and fills them with these drills.</summary>
    static void PickDrills(params int[] drills)
    {
        OpenTrainingTree();
        Career.Do("click GameCanvas/trainingScreen/ToggleButton");
        // Clicking each of the four slots empties it. The drills are then clicked in order, and
        // the test below expects the first one in Slot1.
        for (int s = 1; s <= 4; s++) Career.Do("click " + Drills + "Slots/Slot" + s);
        foreach (int d in drills) Career.Do("click " + Drills + "Drills/ScrollView/Content/Drill " + d);
    }

    /// <summary>Each squad player's attributes as shown (training gains included).</summary>
    static Dictionary<int, int[]> SquadAttributes()
    {
        // attrsDisplay is recomputed for each squad player and keyed by player id, so two calls
        // give comparable snapshots.
        return Club.GetPlayers(Game.GetCurrentUserClubID()).ToDictionary(p => p, p => Attributes.SetAttributesForPlayer(p).attrsDisplay);
    }

    /// <summary>The week since the last session has passed; the daily processing runs the session.</summary>
    static void RunTrainingWeek()
    {
        // Backdates the last session by exactly TRAINING_INTERVAL_DAYS so a session is due now,
        // then runs the processing once without moving the date.
        G.g_LastTrainingReport.lastTrainingRun = G.CurrentDate.AddDays(-Training.TRAINING_INTERVAL_DAYS);
        Training.Process();
    }

    // The picked drill is trained for a week; the trained attributes of the squad go up
    // by what the training report says, and the report opens from its inbox message.
    [Fact]
    public void AWeekOfTrainingRaisesTheTrainedAttributes()
    {
        PickDrills(TrainingDrills.BASIC_ATTACKING);
        Assert.Contains("Basic attacking drill", Career.Screen(Drills + "Slots/Slot1"));
        Dictionary<int, int[]> before = SquadAttributes();
        RunTrainingWeek();
        Dictionary<int, int[]> after = SquadAttributes();

        var changes = G.g_LastTrainingReport.lastAttributeChanges;
        Assert.NotEmpty(changes);
        foreach (int p in before.Keys)
        {
            bool keeper = PlayerData.GetPosition(p) == 1;
            for (int a = 0; a < before[p].Length; a++)
            {
                // Sums every recorded change on attribute a for this player, and players missing
                // from the report count 0. Example: 12 before with changes +1 and +1 must show 14
                // after.
                int gain = changes.ContainsKey(p) ? changes[p].list.Where(c => c.attributeId == a).Sum(c => c.fullAttributeChange) : 0;
                Assert.Equal(before[p][a] + gain, after[p][a]);
                // Any raised attribute must be one the drill trains for this player's kind, keeper
                // or not.
                if (gain > 0) Assert.Contains(a, TrainingDrills.GetDrillAttributes(TrainingDrills.BASIC_ATTACKING, keeper));
            }
        }

        Career.Do("click OverlayCanvas/TopBar/Home");
        string inbox = Career.Screen("GameCanvas/overviewScreen/OverviewInbox/InboxContainer/ScrollView/InboxPanel");
        string[] lines = inbox.Split('\n');
        // Finds the "Training report" text, then takes the nearest Message line above it as the
        // message's object name. The " [button]" tag is stripped to build the click path.
        int header = Array.FindIndex(lines, l => l.Contains("\"Training report\""));
        string message = lines.Take(header).Last(l => l.Trim().StartsWith("Message ")).Trim().Replace(" [button]", "");
        Career.Do("click GameCanvas/overviewScreen/OverviewInbox/InboxContainer/ScrollView/InboxPanel/" + message);
        Career.Do("click OverlayCanvas/ModalPanel(Clone)/InboxMessageModal(Clone)/BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton/actionButton");
        Career.Do("wait 1");
        string report = Career.Screen("OverlayCanvas/ModalPanel(Clone)/TrainingReportModal(Clone)/BottomPanel");
        Assert.Contains("Drills \"Basic attacking drill\"", report);
        // The first player in the change report must be named in the opened modal.
        int trained = changes.Keys.First();
        Assert.Contains("\"" + Player.GetName(trained) + "\"", report);
        CloseModal("OverlayCanvas/ModalPanel(Clone)/TrainingReportModal(Clone)/");
    }

    // A session runs once a week, not for injured players, and no attribute passes the training cap.
    [Fact]
    public void TrainingRunsWeeklyForFitPlayersUpToTheCap()
    {
        PickDrills(TrainingDrills.BASIC_FITNESS);
        List<int> squad = Club.GetPlayers(Game.GetCurrentUserClubID());
        // The first fit player gets the maximum alteration on every attribute the drill trains, so
        // the session must leave him out of the changes.
        int capped = squad.First(p => !Player.IsInjured(p, G.CurrentDate));
        Training.AddTrainingPlayer(capped);
        int[] alterations = G.g_TrainingPlayer[capped].attributeAlterations;
        foreach (int a in TrainingDrills.GetDrillAttributes(TrainingDrills.BASIC_FITNESS, PlayerData.GetPosition(capped) == 1))
            alterations[a] = Training.MAX_ATTRIBUTE_ALTERATION;

        RunTrainingWeek();
        LastTrainingReport week = G.g_LastTrainingReport;
        Assert.False(week.lastAttributeChanges.ContainsKey(capped));
        Assert.True(squad.Where(p => Player.IsInjured(p, G.CurrentDate)).All(p => !week.lastAttributeChanges.ContainsKey(p)));
        // No alteration may fall below 0 or pass MAX_ATTRIBUTE_ALTERATION.
        Assert.All(alterations, a => Assert.InRange(a, 0, Training.MAX_ATTRIBUTE_ALTERATION));

        // A second Process without backdating must not make a new report, and Assert.Same checks
        // that the report is the same object.
        Training.Process();
        Assert.Same(week, G.g_LastTrainingReport);

        // A knock in training: the inbox names the player and his injury.
        Func<bool> knocked = () => Mine.messages.Any(m => m.Type == Constants.CONST_MESSAGE_TYPE_PLAYER_INJURED_FROM_TRAINING);
        // Calls the random training injury up to 2000 times, stopping at the first injury message.
        for (int day = 0; day < 2000 && !knocked(); day++)
            Training.randomlyInjuryPlayerTraining();
        Message knock = Mine.messages.Last(m => m.Type == Constants.CONST_MESSAGE_TYPE_PLAYER_INJURED_FROM_TRAINING);
        // The text must start with the player's link followed by " picked up an injury (".
        Assert.StartsWith(Player.GetLink((int)knock.Params[0]) + " picked up an injury (", knock.FullText);
    }

    // Build a stand from the stadium builder; the cost is paid now and the seats come when the build ends.
    [Fact]
    public void StadiumStandIsBoughtThenBuilt()
    {
        Assert.False(G.g_StadiumUpgradeInProgress);
        Career.Do("click OverlayCanvas/SideBar/Menu/Panel/Facilities");
        Career.Do("click OverlayCanvas/SideBar/FacilitiesTabs/Stadium");
        Career.Do("click GameCanvas/stadiumScreen/ToggleButton");
        Career.Do("click " + Builder + "/EditPanel/EditButton");
        // Stands sit at the even indices 0, 2, 4 and 6 and map to N, E, S and W by index / 2. The
        // first stand below level 8 is chosen.
        int stand = Enumerable.Range(0, 4).Select(i => i * 2).First(i => Stadium.yourStadium[i].pieceLevel < 8);
        string box = new[] { "StandN", "StandE", "StandS", "StandW" }[stand / 2];
        int level = Stadium.yourStadium[stand].pieceLevel;
        // seats is the capacity that one more level adds.
        int seats = StadiumStaticData.GetStadiumPieceCapacity(level + 1, stand) - StadiumStaticData.GetStadiumPieceCapacity(level, stand);
        // cost is ticket price × 25 × seats. Example: a price of 20 with 500 seats gives 250000.
        double cost = Mine.TicketPrice * 25.0 * seats, balance = Mine.Balance;
        int capacity = StadiumData.GetSize(Club.GetStadiumDataID(Mine.ClubID));

        Career.Do("click " + Builder + "/EditBoxes/" + box);
        Assert.Contains(Helpers.GetValueText(cost, true), Career.Screen(Builder + "/UpgradeModal/BottomPanel/BuildButton"));
        Career.Do("click " + Builder + "/UpgradeModal/BottomPanel/BuildButton");
        // The cost is paid at once and compared to 3 decimal places, while the seats wait for the
        // build to finish.
        Assert.Equal(balance - cost, Mine.Balance, 3);
        Assert.Equal(level + 1, Stadium.yourStadium[stand].pieceLevel);
        Assert.True(Stadium.yourStadium[stand].underConstruction);
        Assert.Contains("Build time", Career.Screen(Builder + "/ConstructionPanel"));

        // Setting the finish date to today makes the next Continue complete the build.
        G.g_StadiumPieceConstructionFinish = G.CurrentDate;
        Continue();
        Assert.False(G.g_StadiumUpgradeInProgress);
        Assert.False(Stadium.yourStadium[stand].underConstruction);
        // Only after the build completes does the stadium size grow, by exactly the added seats.
        Assert.Equal(capacity + seats, StadiumData.GetSize(Club.GetStadiumDataID(Mine.ClubID)));
    }

    // The finance screen, reached from the cash in the top bar, shows the club's money.
    [Fact]
    public void FinanceScreenShowsTheClubsMoney()
    {
        Career.Do("click OverlayCanvas/TopBar/CurrencyBar/ClubCash");
        string summary = Career.Screen("GameCanvas/ClubFinancesScreen/FinancePanel/SummaryPanel");
        // Both amounts are formatted with GetValueText the way the screen shows them. The start
        // balance sits under a plain Value label.
        Assert.Contains("CurrentValue \"" + Helpers.GetValueText(Mine.Balance, true) + "\"", summary);
        Assert.Contains("Value \"" + Helpers.GetValueText(Mine.StartBalance, true) + "\"", summary);
    }

    /// <summary>What the club's accounts book over all weeks: income less outgoings.</summary>
    static double Booked()
    {
        // Sums each week's income less its outgoings over every booked week.
        return Mine.BalanceSheet.Sum(b => b.Merchandise + b.GateReceipts + b.SeasonTicketReceipts + b.Sponsor + b.TVRevenue + b.OtherIncome
            + b.CashInjection + b.PrizeMoney + b.TransfersIn - b.GroundMaintenance - b.PlayerWages - b.OtherOutgoings - b.StaffWages
            - b.TrainingGround - b.YouthAcademy - b.Administration - b.Overheads - b.TransfersOut);
    }

    // The weekly accounts move the club's cash by exactly what they book (wages and running costs out).
    [Fact]
    public void WeeklyAccountsMoveTheCashByWhatTheyBook()
    {
        int weeks = Mine.BalanceSheet.Count;
        double cash = Mine.Balance, booked = Booked();
        // Continues at most 8 times, stopping as soon as one new week is booked.
        for (int i = 0; i < 8 && Mine.BalanceSheet.Count == weeks; i++) Continue();
        Assert.Equal(weeks + 1, Mine.BalanceSheet.Count);
        Assert.True(Mine.BalanceSheet.Last().PlayerWages > 0);
        // The difference of the two totals is the new week's net, and it must equal the change in
        // cash to 2 decimal places.
        Assert.Equal(Booked() - booked, Mine.Balance - cash, 2);
    }

    // Staff are let go only while an assistant coach remains; the club pays the compensation.
    [Fact]
    public void ReleasingStaffKeepsOneAssistantAndPaysCompensation()
    {
        int club = Game.GetCurrentUserClubID();
        // Staff of type 1 are the assistant coaches checked here, and releasing any needs more
        // than one.
        List<int> assistants = Club.GetStaff(club, 1);
        Assert.True(assistants.Count > 1);
        double cash = Mine.Balance;
        int fee = Staff.CalculateCompensationFee(assistants[0]);
        Assert.True(fee > 0);
        Assert.True(Staff.ReleaseStaff(club, assistants[0]));
        // The balance drops by exactly the compensation fee computed before the release.
        Assert.Equal(cash - fee, Mine.Balance, 3);
        Assert.DoesNotContain(assistants[0], Club.GetStaff(club, 1));
        // Releases all but the first and the last, leaving one assistant. Releasing that one must
        // be refused.
        foreach (int s in assistants.Skip(1).Take(assistants.Count - 2)) Assert.True(Staff.ReleaseStaff(club, s));
        Assert.False(Staff.ReleaseStaff(club, assistants.Last()));
        Assert.Single(Club.GetStaff(club, 1));
    }
}
