/*
 * Drives the managed club's squad screens through Career.Do clicks and Career.Screen reads, then
 * checks the game's static state (Mine, G, Transfers, Player) against what the UI shows. Each test
 * gets a new instance, so the constructor starts a career and lands on the home screen before
 * every test. Small helpers open the squad, tactics and youth screens, close the profile modal,
 * and append injuries to G.g_injuredPlayers. Tests that change shared data (player positions, the
 * injury table, the promoted youth list) restore it in finally blocks, so a failing assertion does
 * not leave the change in place.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Career;

// The squad: list, player profile and compare, own players' moves, tactics and line-up, youth academy, injuries.
public class SquadTests
{
    /// <summary>
    /// Hierarchy paths that Career.Do and Career.Screen take; Rows is the squad list, whose rows
    /// are named "Player" + id.
    /// </summary>
    const string Squad = "GameCanvas/squadScreen/";
    const string Rows = Squad + "SquadContainer/ScrollView/SquadPanel/";
    /// <summary>
    /// Profile is the player modal opened from a row; Actions holds its buttons, named after the
    /// action (AddToTransferList, MoveToReserve and so on).
    /// </summary>
    const string Profile = "OverlayCanvas/ModalPanel(Clone)/PlayerProfileModal(Clone)/";
    const string Actions = Profile + "BottomPanel/Container/ActionButtons/";
    const string Tactics_ = "GameCanvas/tacticsScreen/";
    /// <summary>
    /// The confirm button of the modal that release, heal and youth release open before acting.
    /// </summary>
    const string Confirm = "OverlayCanvas/ModalPanel(Clone)/ConfirmModal(Clone)/BottomPanel/ConfirmBtn";

    /// <summary>
    /// Own players flagged first team, in the order Club.GetPlayers returns them.
    /// </summary>
    static int[] FirstTeam { get { return Club.GetPlayers(Mine.ClubID).Where(Player.GetFirstTeam).ToArray(); } }
    /// <summary>
    /// The first club, other than the managed one, with more than 11 players; club id 0 is left out
    /// because a released player gets club 0 (see the youth release check).
    /// </summary>
    static int OtherClub { get { return G.g_ClubPlayer.Keys.First(c => c != 0 && c != Mine.ClubID && Club.GetPlayers(c).Count > 11); } }
    /// <summary>
    /// A first-team player outside Mine.Lineup whose position value is not 1, the value this file
    /// gives players it makes keepers; skip lets a test take a later candidate, and First throws if
    /// there is none.
    /// </summary>
    static int NotInLineup(int skip = 0) { return FirstTeam.Where(p => !Mine.Lineup.Contains(p) && Player.GetPosition(p) != 1).Skip(skip).First(); }

    /// <summary>
    /// xUnit builds a new instance for every test, so each test begins from a freshly started
    /// career on the home screen.
    /// </summary>
    public SquadTests()
    {
        Career.Start();
        Career.Do("click OverlayCanvas/TopBar/Home");
    }

    /// <summary>
    /// Transform.Find returns null for a missing path, so a wrong path fails here with a
    /// NullReferenceException rather than a failed assertion.
    /// </summary>
    static string TextAt(Transform t, string path) { return t.Find(path).GetComponent<Text>().text; }

    /// <summary>
    /// The Club menu entry first, then the Squad tab.
    /// </summary>
    static void OpenSquad()
    {
        Career.Do("click OverlayCanvas/SideBar/Menu/Panel/Club");
        Career.Do("click OverlayCanvas/SideBar/ClubTabs/SquadTab");
    }

    /// <summary>
    /// After opening the tab, each tutorial stage still showing is passed with its NextBtn, so the
    /// tactics controls are clickable when this returns.
    /// </summary>
    static void OpenTactics()
    {
        Career.Do("click OverlayCanvas/SideBar/Menu/Panel/Club");
        Career.Do("click OverlayCanvas/SideBar/ClubTabs/TacticsTab");
        while (G.tutorial.IsTutorialActive()) Career.Do("click OverlayCanvas/Tutorial/" + Tutorial.currentStage + "/NextBtn");
    }

    /// <summary>
    /// Closes the profile modal and runs a one-step wait before the test reads or clicks the screen
    /// underneath.
    /// </summary>
    static void CloseProfile()
    {
        Career.Do("click " + Profile + "TopPanel/CloseBtn");
        Career.Do("wait 1");
    }


    // The squad list shows the first team; a row opens the profile; compare sets two players side by side.
    [Fact]
    public void SquadRowOpensTheProfileAndComparesTwoPlayers()
    {
        OpenSquad();
        string rows = Career.Screen(Rows);
        // Row texts appear quoted in the screen dump, so each name must match GetName(p, false)
        // exactly.
        foreach (int p in FirstTeam) Assert.Contains("\"" + Player.GetName(p, false) + "\"", rows);
        // Positions are bit masks, and a non-zero AND means two players share a position; for
        // example masks 6 and 4 give 6 & 4 = 4. a is the first non-keeper with such a partner, and
        // b is that partner.
        int a = FirstTeam.First(p => Player.GetPosition(p) != 1 && FirstTeam.Any(q => q != p && (Player.GetPosition(q) & Player.GetPosition(p)) != 0));
        int b = FirstTeam.First(q => q != a && (Player.GetPosition(q) & Player.GetPosition(a)) != 0);

        // Clicking a row opens the profile modal for that player.
        Career.Do("click " + Rows + "Player" + a);
        Assert.Contains("\"" + Player.GetName(a, false) + "\"", Career.Screen(Profile + "TopPanel"));
        // Compare lists the squad inside the modal, and clicking b's CompareBtn puts him beside a.
        Career.Do("click " + Actions + "ComparePlayer");
        Career.Do("click " + Profile + "BottomPanel/Container/SquadContent/SquadContainer/ScrollView/SquadPanel/Player" + b + "/PlayerContent/CompareBtn");

        // Each compared value is the one the player's card shows under the same name.
        Transform compare = Host.Resolve(Profile + "BottomPanel/Container/ComparePlayer").transform;
        Assert.Equal(Player.GetName(a, false), TextAt(compare, "Player1/PlayerName"));
        Assert.Equal(Player.GetName(b, false), TextAt(compare, "Player2/PlayerName"));
        // Each comparison row Stat<n> is paired with the card attribute it must mirror; the
        // pairing is not in numeric order (Stat2 goes with ATT5).
        foreach (var (stat, att) in new[] { (3, "ATT1"), (4, "ATT2"), (5, "ATT3"), (6, "ATT4"), (2, "ATT5"), (7, "ATT6") })
        {
            // The stat label is taken from player 1's card; the values are checked for both
            // players.
            Assert.Equal(TextAt(compare, "Player1/OutfieldAttrs/" + att), TextAt(compare, "ComparisonContent/Stat" + stat + "/StatName"));
            Assert.Equal(TextAt(compare, "Player1/OutfieldAttrs/" + att + "/Num"), TextAt(compare, "ComparisonContent/Stat" + stat + "/P1StatVal"));
            Assert.Equal(TextAt(compare, "Player2/OutfieldAttrs/" + att + "/Num"), TextAt(compare, "ComparisonContent/Stat" + stat + "/P2StatVal"));
        }
        CloseProfile();
    }

    // List and unlist an own player, send him to the reserves and back to the first team.
    [Fact]
    public void OwnPlayerIsListedAndMovedBetweenFirstTeamAndReserves()
    {
        // A non-keeper outside the line-up, so no line-up place depends on him while he moves
        // between lists.
        int p = NotInLineup();
        OpenSquad();
        Career.Do("click " + Rows + "Player" + p);
        Career.Do("click " + Actions + "AddToTransferList");
        Assert.True(Transfers.IsOnTransferList(p));
        // Once he is listed, the action bar offers RemoveFromTransferList in place of the add
        // button.
        Assert.Contains("RemoveFromTransferList", Career.Screen(Actions));
        Career.Do("click " + Actions + "RemoveFromTransferList");
        Assert.False(Transfers.IsOnTransferList(p));
        Career.Do("click " + Actions + "AddToLoanList");
        Assert.True(Transfers.IsOnLoanList(p));
        Career.Do("click " + Actions + "RemoveFromLoanList");
        Assert.False(Transfers.IsOnLoanList(p));

        // MoveToReserve clears the first-team flag, and after the modal closes his row is gone
        // from the first-team list.
        Career.Do("click " + Actions + "MoveToReserve");
        Assert.False(Player.GetFirstTeam(p));
        CloseProfile();
        Assert.DoesNotContain("Player" + p + " [button]", Career.Screen(Rows));
        // He now appears in the reserve list, so his profile is reopened from there to move him
        // back.
        Career.Do("click " + Squad + "SquadButtons/ReserveTeamButton");
        Career.Do("click " + Rows + "Player" + p);
        Career.Do("click " + Actions + "MoveToFirstTeam");
        Assert.True(Player.GetFirstTeam(p));
        CloseProfile();
    }

    // A player out on loan shows under "Loaned out"; the recall is refused in the loan's first four weeks.
    // Releasing a player (the squad kept above the chairman's 22) goes through the confirmation.
    [Fact]
    public void LoanedOutPlayerIsRecalledAndAnExtraPlayerReleased()
    {
        // Skips the first candidate so this test lends a different player from the one
        // NotInLineup() gives.
        int p = NotInLineup(1);
        int borrower = OtherClub;
        // The loan is set up directly through the Transfers calls rather than the UI; the 1000 and
        // 3 are passed as they stand.
        Transfers.placeLoanBid(borrower, p, 1000, 3);
        Transfers.acceptLoanBid(Transfers.GetLoanBid(borrower, p));
        OpenSquad();
        Career.Do("click " + Squad + "SquadButtons/LoanedOutButton");
        Career.Do("click " + Rows + "Player" + p);
        // The first recall comes straight after the loan starts, so the player must still be at
        // the borrower.
        Career.Do("click " + Actions + "RecallFromLoan");
        Assert.Equal(borrower, Player.GetClubID(p));
        // Backdates the loan's history record by 30 days so the second recall falls after the
        // first four weeks.
        Transfer loan = G.g_transferhistory[Transfers.getPlayersLoanIndex(p, G.CurrentDate)];
        loan.Date = G.CurrentDate.AddDays(-30);
        Career.Do("click " + Actions + "RecallFromLoan");
        Assert.Equal(Mine.ClubID, Player.GetClubID(p));
        // Back home, the action bar offers a MoveTo… button again; the check only needs the common
        // prefix.
        Assert.Contains("MoveTo", Career.Screen(Actions));
        CloseProfile();

        // Adds an extra player to the club (14 and 60 are passed as they stand) and flags him
        // first team so he is listed in the squad.
        int extra = Transfers.giveRespawnToClub(Mine.ClubID, 14, 60);
        Player.SetFirstTeam(extra, true);
        OpenSquad();
        Career.Do("click " + Rows + "Player" + extra);
        Career.Do("click " + Actions + "ReleasePlayer");
        // Release acts only after the confirmation; he then leaves the club and the first-team
        // list.
        Career.Do("click " + Confirm);
        Assert.NotEqual(Mine.ClubID, Player.GetClubID(extra));
        Assert.DoesNotContain("Player" + extra + " [button]", Career.Screen(Rows));
    }

    // A formation places the line-up on its positions; team instructions step round their choices.
    [Fact]
    public void FormationAndTeamInstructionsChangeTheClubsTactics()
    {
        OpenTactics();
        // Picks formation 3 unless it is already set, in which case 4, so the toggle always
        // changes it.
        int f = Mine.FormationID == 3 ? 4 : 3;
        Career.Do("toggle " + Tactics_ + "FormationOptions/FormationContent/ScrollView/FormationPanel/Formation " + f);
        Assert.Equal(f, Mine.FormationID);
        Transform pitch = Host.Resolve(Tactics_ + "TacticPitch/Formation").transform;
        // Pitch child i shows lineup[i]; its position label comes from formationPositionNames
        // indexed with the cell's second entry first.
        for (int i = 0; i < 11; i++)
        {
            int[] cell = FormationData.g_formations[f][i];
            Assert.Equal(Tactics.formationPositionNames[cell[1], cell[0]], TextAt(pitch.GetChild(i), "PlayerShirt/Pos"));
            Assert.Equal(Player.GetShortName(Mine.Lineup[i]), TextAt(pitch.GetChild(i), "PlayerShirt/PlayerNameBox/Text"));
        }

        string tackling = Tactics_ + "TeamInstructions/Content/TeamInstrPanel/TacklingStyle/";
        // The tackling style is 1-based, and each RightBtn click steps it forward with
        // wrap-around. With n = 3 and start = 3, the clicks give (2+1)%3+1 = 1, then 2, then 3, so
        // n clicks return to start.
        int start = Mine.TacklingStyle, n = Tactics.tacklingStyles.Count;
        for (int k = 1; k <= n; k++)
        {
            Career.Do("click " + tackling + "RightBtn");
            int expected = (start - 1 + k) % n + 1;
            Assert.Equal(expected, Mine.TacklingStyle);
            Assert.Equal(Translation.GetText(Tactics.tacklingStyles[expected]), Career.TextAt(tackling + "Options/OptionsText"));
        }
        Assert.Equal(start, Mine.TacklingStyle);
    }

    // Dragging a pitch shirt onto a bench shirt swaps the two in the line-up; a keeper can't take an outfield place.
    [Fact]
    public void DraggingAShirtOntoAnotherSwapsThemInTheLineup()
    {
        OpenTactics();
        // Auto-pick first, so every pitch and bench place holds a player before the drags.
        Career.Do("click " + Tactics_ + "AutoPickButton");
        // The assertions below read this array after each drag.
        int[] lineup = Mine.Lineup;
        Transform pitch = Host.Resolve(Tactics_ + "TacticPitch/Formation").transform;
        Transform bench = Host.Resolve(Tactics_ + "SquadContainer/SubBench").transform;
        // Slot 5 is an outfield place. sub is the first bench index (12 to 17) whose position
        // lacks bit 1, the value this file gives keepers. Bench child k - 11 shows lineup[k], so
        // index 12 is bench child 1.
        int slot = 5, sub = Enumerable.Range(12, 6).First(k => (Player.GetPosition(lineup[k]) & 1) == 0);
        int starter = lineup[slot], substitute = lineup[sub];
        // Makes the starter captain of that slot, so the handover can be checked after the swap.
        Mine.Captain = slot;
        Mine.CaptainID = starter;

        // Dropping the pitch shirt on the bench shirt swaps the two line-up entries.
        Drag(pitch.GetChild(slot).Find("PlayerShirt").gameObject, bench.GetChild(sub - 11).Find("PlayerShirt").gameObject);
        Assert.Equal(substitute, lineup[slot]);
        Assert.Equal(starter, lineup[sub]);
        // The captaincy stays with the pitch slot and passes to the player coming on there.
        Assert.Equal(slot, Mine.Captain);
        Assert.Equal(substitute, Mine.CaptainID);
        Assert.Equal(Player.GetShortName(substitute), TextAt(pitch.GetChild(slot), "PlayerShirt/PlayerNameBox/Text"));
        Assert.Equal(Player.GetShortName(starter), TextAt(bench.GetChild(sub - 11), "PlayerShirt/PlayerNameBox/Text"));

        int keeper = lineup[0];
        // The keeper dropped on an outfield shirt is refused, and both places keep their players.
        Drag(pitch.GetChild(0).Find("PlayerShirt").gameObject, pitch.GetChild(slot).Find("PlayerShirt").gameObject);
        Assert.Equal(keeper, lineup[0]);
        Assert.Equal(substitute, lineup[slot]);
    }

    // Fitness on a date is the kept status for own players and a seeded estimate for others;
    // an injury on the match date keeps a player out of the picked team, and not once it has ended.
    [Fact]
    public void FitnessAndInjuryOnTheMatchDateDriveTheLineup()
    {
        // A match three days ahead, so fitness and injuries are judged on a date other than today.
        DateTime matchDate = G.CurrentDate.AddDays(3);
        int own = Mine.Lineup[2];
        // For an own player, the estimate on any date is the stored status fitness.
        Assert.Equal(Player.GetStatus(own).fitness, Player.GetFitness(own, matchDate));
        int other = Club.GetPlayers(OtherClub).First();
        // RngTests show the seed advancing by one per draw, so an unchanged seed means the
        // estimate took no draw from G.Random; the repeated call must also give the same value.
        int seed = G.Random.GetSeed(), fitness = Player.GetFitness(other, matchDate);
        Assert.InRange(fitness, 90, 100);
        Assert.Equal(fitness, Player.GetFitness(other, matchDate));
        Assert.Equal(seed, G.Random.GetSeed());

        var plain = new Team { clubid = Mine.ClubID };
        // The trailing -1, -1, true are passed as they stand; the same call is used for each of
        // the three picks.
        Team.PickTeam(plain, Mine.FormationID, matchDate, 0, -1, -1, true);
        // The injury runs from yesterday to day 10, which covers the match on day 3 but not day
        // 11.
        int p = plain.lineup[3];
        Injure(p, G.CurrentDate.AddDays(-1), G.CurrentDate.AddDays(10));
        var injured = new Team { clubid = Mine.ClubID };
        Team.PickTeam(injured, Mine.FormationID, matchDate, 0, -1, -1, true);
        Assert.DoesNotContain(p, injured.lineup);
        var healed = new Team { clubid = Mine.ClubID };
        Team.PickTeam(healed, Mine.FormationID, G.CurrentDate.AddDays(11), 0, -1, -1, true);
        Assert.Contains(p, healed.lineup);
        // Moves the end of the injury just added to today, so it no longer covers the coming days.
        G.g_injuredPlayers.InjuryEnd[p].List[G.g_injuredPlayers.InjuryEnd[p].Count() - 1] = G.CurrentDate;

        // No injured player is picked, nor a place left without its rating, when every keeper is
        // injured (an outfielder keeps goal) or only nine outfielders are fit (a keeper plays outfield).
        int[] squad = ClubPlayer.GetPlayers(Mine.ClubID).ToArray(), keepers = squad.Where(PlayerData.IsGoalKeeper).ToArray();
        // Every keeper injured, so an outfielder must take goal.
        PickWithInjured(keepers);
        // fit holds the first nine non-keepers. asKeepers holds nine of the rest, real keepers
        // first, because OrderBy puts false (a keeper) ahead of true.
        int[] fit = squad.Except(keepers).Take(9).ToArray(), asKeepers = squad.Except(fit).OrderBy(q => !keepers.Contains(q)).Take(9).ToArray();
        // Positions are saved so the finally block can undo the change to the shared player data.
        var positions = asKeepers.ToDictionary(q => q, q => G.g_PlayerData[q].Position);
        try
        {
            // Setting Position to 1 makes these count as keepers; everyone else outside fit is
            // injured, which leaves only nine outfielders fit, so one of them must play outfield.
            foreach (int q in asKeepers) G.g_PlayerData[q].Position = 1;
            PickWithInjured(squad.Except(fit).Except(asKeepers).ToArray());
        }
        finally { foreach (var kv in positions) G.g_PlayerData[kv.Key].Position = kv.Value; }
    }

    /// <summary>Picks the club's team for a friendly with only these players injured: none of them plays and every place has a rating.</summary>
    static void PickWithInjured(int[] injured)
    {
        // Swaps in an empty injury table so only the given players are injured, and puts the real
        // one back in finally even if PickTeam throws.
        InjuredPlayers kept = G.g_injuredPlayers;
        var tm = new Team { clubid = Mine.ClubID };
        try
        {
            G.g_injuredPlayers = new InjuredPlayers();
            // The injury spans yesterday to tomorrow, so it covers the pick date.
            foreach (int q in injured) Injure(q, G.CurrentDate.AddDays(-1), G.CurrentDate.AddDays(1));
            // The 0, 5, -1, false arguments are passed as they stand.
            Team.PickTeam(tm, Mine.FormationID, G.CurrentDate, 0, 5, -1, false);
        }
        finally { G.g_injuredPlayers = kept; }
        // Checked after the real injury table is back in place.
        Assert.All(tm.lineup, q => Assert.DoesNotContain(q, injured));
        // A zero rating would mean a place was filled without its rating.
        Assert.All(tm.plyrating, r => Assert.NotEqual(0, r));
    }

    static void Injure(int p, DateTime from, DateTime to)
    {
        InjuredPlayers injuries = G.g_injuredPlayers;
        // InjuryStart, InjuryEnd and InjuryType are parallel lists per player, where entry i of
        // each describes one injury; all three are created together, so checking InjuryStart's key
        // is enough.
        if (!injuries.InjuryStart.ContainsKey(p)) { injuries.InjuryStart[p] = new ListDate(); injuries.InjuryEnd[p] = new ListDate(); injuries.InjuryType[p] = new ListInt(); }
        injuries.InjuryStart[p].List.Add(from);
        injuries.InjuryEnd[p].List.Add(to);
        // Type 142 is the one the heal test reads its name for, from
        // InjuriesData.g_newInjuries[142][0].
        injuries.InjuryType[p].List.Add(142);
    }

    // An injured player is marked in the squad and on his profile; healing him costs 200 credits
    // (bought in the shop when short) and ends the injury today.
    [Fact]
    public void InjuredPlayerIsHealedForCredits()
    {
        int p = NotInLineup();
        Injure(p, G.CurrentDate.AddDays(-1), G.CurrentDate.AddDays(20));
        OpenSquad();
        // The squad row shows the translated injured acronym as a quoted text.
        Assert.Contains("\"" + Translation.GetText("string-playerinfo-injured-acronym") + "\"", Career.Screen(Rows + "Player" + p));
        Career.Do("click " + Rows + "Player" + p);
        string heal = Profile + "BottomPanel/Container/ProfileContent/PlayerBio/BoostPanel/HealPlayer";
        Assert.Contains("\"" + Translation.GetText(InjuriesData.g_newInjuries[142][0]) + "\"", Career.Screen(Profile + "BottomPanel/Container/ProfileContent/PlayerStatus/Injury"));
        // When short of 200 credits, the heal click's confirmation leads to the shop;
        // PayNextPurchaseForTest makes the next purchase go through. The squad and profile are
        // then reopened, because the shop replaced them.
        if (G.SMCredits < 200)
        {
            Career.Do("click " + heal);
            Career.Do("click " + Confirm);
            UnityEngine.Purchasing.UnityPurchasing.PayNextPurchaseForTest();
            Career.Do("click GameCanvas/shopScreen/ShopContainer/SMCreditsContainer/Left/Bundle1/BuyNowButton");
            OpenSquad();
            Career.Do("click " + Rows + "Player" + p);
        }
        // Read after any purchase, so the 200 drop is measured from the balance actually held.
        int credits = G.SMCredits;
        Career.Do("click " + heal);
        Assert.Equal(credits - 200, G.SMCredits);
        Assert.False(Player.IsInjured(p, G.CurrentDate));
        Assert.DoesNotContain("\"" + Translation.GetText("string-playerinfo-injured-acronym") + "\"", Career.Screen(Rows + "Player" + p));
        CloseProfile();
    }

    static void OpenYouthList()
    {
        Career.Do("click OverlayCanvas/SideBar/Menu/Panel/Facilities");
        Career.Do("click OverlayCanvas/SideBar/FacilitiesTabs/Youth");
        // The list is toggled only when it is hidden, so calling this twice still ends on the list
        // and not on the other view.
        if (!Host.Resolve("GameCanvas/youthScreen").transform.Find("YouthContainer").gameObject.activeSelf)
            Career.Do("click GameCanvas/youthScreen/ToggleButton");
    }

    // Played past the 15th, the intake brings young players into the academy, each
    // announced, listed with a card that opens his profile; one moved to the first team and one
    // released leave the list.
    [Fact]
    public void YouthIntakeJoinsTheAcademyAndPlayersLeaveIt()
    {
        // Sets the academy network facility to level 2 before the intake.
        G.FacilityLevels[Constants.CONST_FACILITY_YOUTH_ACADEMY_ACADEMY_NETWORK] = 2;
        var before = G.g_PromotedYouthPlayers.ToList();
        // The intake moment is the 15th of this month at 10:00, or of next month if that has
        // passed; for example, a current date of the 20th gives the 15th of the next month.
        DateTime intake = new DateTime(G.CurrentDate.Year, G.CurrentDate.Month, 15, 10, 0, 0);
        if (intake < G.CurrentDate) intake = intake.AddMonths(1);
        // Plays on until the intake is past and no match overlay or report is open, so the top bar
        // and side menu can be clicked.
        CoreTests.PlayOn(() => G.CurrentDate > intake && GameObject.Find("/OverlayCanvas/TopBar") != null
                               && GameObject.Find("/OverlayCanvasMatch") == null && GameObject.Find("/GameCanvas/matchReportScreen") == null);
        // Only ids that were not in the list before count as joined.
        int[] joined = G.g_PromotedYouthPlayers.Except(before).ToArray();
        Assert.Equal(2, joined.Length);
        // Each joined player has a youth promotion message whose first parameter is his id.
        Assert.All(joined, p => Assert.Contains(Mine.messages, m => m.Type == Constants.CONST_MESSAGE_TYPE_PLAYER_YOUTH_PROMOTION && (int)m.Params[0] == p));

        OpenYouthList();
        string cards = "GameCanvas/youthScreen/YouthContainer/YouthResults/ScrollView/Cards/";
        Assert.Equal(Player.GetName(joined[0], false), Career.TextAt(cards + joined[0] + "/PlayerName"));
        // The title shows "(promoted count/academy capacity)".
        Assert.Contains("(" + G.g_PromotedYouthPlayers.Count + "/" + YouthAcademy.GetInstance().GetYouthAcademyCapacity() + ")", Career.TextAt("GameCanvas/youthScreen/YouthContainer/titlebox/Text"));
        // Opening the list marks every youth player viewed.
        Assert.Equal(0, YouthAcademy.GetNumUnviewedYouthPlayers());
        Career.Do("click " + cards + joined[0]);
        Career.Do("click " + Actions + "MoveToFirstTeam");
        Assert.True(Player.GetFirstTeam(joined[0]));
        CloseProfile();
        // Release from the card goes through the confirmation; a released player ends with club id
        // 0.
        Career.Do("click " + cards + joined[1] + "/ReleaseBtn");
        Career.Do("click " + Confirm);
        Assert.Equal(0, Player.GetClubID(joined[1]));
        OpenYouthList();
        string list = Career.Screen("GameCanvas/youthScreen");
        // Neither player is left as a button row in the refreshed list.
        Assert.All(joined, p => Assert.DoesNotContain(" " + p + " [button]", list));
    }

    // An intake asks for no more players than the academy has room for, meets each request
    // with a player of its position and potential band at the managed club, and drops it; the
    // bands run from their own minimum up to the next band's.
    [Fact]
    public void YouthIntakeStaysWithinTheAcademysRoom()
    {
        YouthAcademy academy = YouthAcademy.GetInstance();
        var promoted = G.g_PromotedYouthPlayers;
        G.g_RequiredYouthPlayer.Clear();
        G.FacilityLevels[Constants.CONST_FACILITY_YOUTH_ACADEMY_ACADEMY_NETWORK] = 2;
        try
        {
            // Fills the academy to one below capacity with any own players, so exactly one request
            // can arise; the real list comes back in finally.
            G.g_PromotedYouthPlayers = Club.GetPlayers(Mine.ClubID).Take(academy.GetYouthAcademyCapacity() - 1).ToList();
            academy.CalculateYouthPlayerRequirements();
            RequiredYouthPlayer required = Assert.Single(G.g_RequiredYouthPlayer);
            // The bands are set before their minimum and maximum potentials are read.
            academy.SetPotentialRatingBands();
            int low = academy.GetPotentialBandingMinPotential(required.potential), high = academy.GetPotentialBandingMaxPotential(required.potential);
            academy.ProcessRequiredYouthPlayers();
            // Processing meets the single request and empties the request list.
            Assert.Empty(G.g_RequiredYouthPlayer);
            int p = G.g_PromotedYouthPlayers.Last();
            Assert.Equal(Mine.ClubID, Player.GetClubID(p));
            Assert.Equal(required.position, Helpers.GetPlayerBasicPosition(Player.GetPosition(p, true)));
            // The band includes its own minimum and excludes the next band's, hence high - 1.
            Assert.InRange(PlayerData.GetPotential(p), low, high - 1);
            // With the academy now full, a new calculation makes no request.
            academy.CalculateYouthPlayerRequirements();
            Assert.Empty(G.g_RequiredYouthPlayer);
        }
        finally { G.g_PromotedYouthPlayers = promoted; }

        // The good band's minimum meets it, one below does not, and the next lower band's minimum
        // does not either.
        int good = YouthAcademy.GOOD_LEAGUE_ACADEMY_PLAYER, min = academy.GetPotentialBandingMinPotential(good);
        Assert.True(academy.DoesPlayerPotentialMeetRequirement(min, good));
        Assert.False(academy.DoesPlayerPotentialMeetRequirement(min - 1, good));
        Assert.False(academy.DoesPlayerPotentialMeetRequirement(academy.GetPotentialBandingMinPotential(good - 1), good));
    }
}
