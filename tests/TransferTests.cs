/*
 * Drives transfers, search and scouting through Career.Do clicks and Career.Screen reads, checking
 * the results against Transfers, Mine, the balance sheet and the season data. Helpers read row ids
 * and row labels from the screen text dump, type amounts on a number pad, place a bid from the
 * transfer list and open inbox messages by their index in Mine.messages. Time-dependent steps
 * (answers to bids, completed deals, scout reports, matches) go through CoreTests.PlayOn, which
 * advances the game until a condition holds; ToNextWindow gives it more steps where a deal waits
 * for the next window. Money moved is checked as the change in the summed balance sheet around
 * such a wait.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Career;

// Transfers (bids, contracts, loans, answers to bids), player/club/world search, scouting.
public class TransferTests
{
    /// <summary>
    /// Modal is the overlay that profiles, inbox messages and pickers open in; Rows is the transfer
    /// list, whose rows are named "Transfers" + id.
    /// </summary>
    const string Modal = "OverlayCanvas/ModalPanel(Clone)/";
    const string Profile = Modal + "PlayerProfileModal(Clone)/BottomPanel/Container/";
    const string Message = Modal + "InboxMessageModal(Clone)/BottomPanel/MessageContainer/MessageContent/Panel/";
    const string Rows = "GameCanvas/transferScreen/Container/ScrollContainer/ScrollView/TransPanel/";

    /// <summary>
    /// Totals over every balance sheet entry; tests compare these totals before and after a deal.
    /// </summary>
    static double TransfersOut { get { return Mine.BalanceSheet.Sum(s => s.TransfersOut); } }
    static double TransfersIn { get { return Mine.BalanceSheet.Sum(s => s.TransfersIn); } }

    /// <summary>
    /// Each test gets a new instance, so every test starts a fresh career on the home screen.
    /// </summary>
    public TransferTests()
    {
        Career.Start();
        Career.Do("click OverlayCanvas/TopBar/Home");
    }

    /// <summary>The ids of the rows a list shows, named Prefix + id, in screen order.</summary>
    static List<int> RowIds(string path, string prefix)
    {
        // Matches lines of the screen dump that begin with whitespace, the prefix and digits, then
        // a space. For example, "    Transfers812 [button]" with prefix "Transfers" gives 812. A
        // prefix ending in a space, such as "Player ", matches rows named "Player 12".
        return Regex.Matches(Career.Screen(path), "^\\s*" + prefix + "(\\d+) ", RegexOptions.Multiline).Select(m => int.Parse(m.Groups[1].Value)).ToList();
    }

    /// <summary>The label of the row under a list whose text (a child's) is the given one.</summary>
    static string Row(string list, string text)
    {
        // Lines indented by exactly two spaces are the list's direct children, and their first
        // word is kept as the current row. A deeper line holding the quoted text returns that row,
        // which is null if the match comes before any row; a missing text throws
        // ArgumentException.
        string row = null;
        foreach (string line in Career.Screen(list).Split('\n').Skip(1))
        {
            if (line.StartsWith(new string(' ', 2)) && !line.StartsWith(new string(' ', 4))) row = line.Trim().Split(' ')[0];
            else if (line.Contains("\"" + text + "\"")) return row;
        }
        throw new ArgumentException(text + " not in " + list);
    }

    static void Type(string numPad, long amount)
    {
        // One pad click per decimal digit; 4500 clicks Num4, Num5, Num0 and Num0.
        foreach (char digit in amount.ToString()) Career.Do("click " + numPad + "NumPad/Num" + digit);
    }

    /// <summary>Opens the newest inbox message of a type about the player, from the overview inbox.</summary>
    static void OpenMessage(int type, int playerParam, int player)
    {
        Career.Do("click OverlayCanvas/TopBar/Home");
        // FindLastIndex takes the newest message, and inbox rows are named "Message " + that
        // index. playerParam says which parameter holds the player: 0 for negotiation and
        // rejection messages, 1 for a received bid, whose parameters are buyer, player and amount.
        int index = Mine.messages.FindLastIndex(m => m.Type == type && (int)m.Params[playerParam] == player);
        Assert.True(index >= 0, "no message " + type);
        Career.Do("click GameCanvas/overviewScreen/OverviewInbox/InboxContainer/ScrollView/InboxPanel/Message " + index);
    }

    /// <summary>Bids for a transfer-listed player of another club from the transfer list.</summary>
    static void Bid(int player, long amount)
    {
        // Opens the row's profile, chooses a transfer bid, types the amount, confirms and closes
        // the modal, in that order.
        Career.Do("click OverlayCanvas/SideBar/Menu/Panel/Transfers");
        Career.Do("click " + Rows + "Transfers" + player);
        Career.Do("click " + Profile + "ActionButtons/MakeTransferBid");
        Type(Profile + "ContractContent/", amount);
        Career.Do("click " + Profile + "ContractContent/TransferBid/TransferOptions/ConfirmBtn");
        Career.Do("click " + Modal + "PlayerProfileModal(Clone)/TopPanel/CloseBtn");
    }

    /// <summary>PlayOn's steps for what waits for the next transfer window: a computer club's bid, or a deal agreed after the window closed.</summary>
    const int ToNextWindow = 20000;

    static List<int> Listed()
    {
        Career.Do("click OverlayCanvas/SideBar/Menu/Panel/Transfers");
        // Transfer-list rows without a bid from the managed club and without a pending transfer
        // today, so a new bid can be placed.
        return RowIds(Rows, "Transfers").Where(p => Transfers.GetTransferBid(Mine.ClubID, p) == null && Transfers.getPendingTransfer(p, G.CurrentDate) == null).ToList();
    }

    // The selling club accepts the bid, the player accepts the contract, and on
    // completion the player, his wages and the fee move.
    [Fact]
    public void AcceptedBidMovesPlayerWagesAndFee()
    {
        // A player whose fee of four times value is below the balance; the fee is computed the
        // same way below.
        int player = Listed().First(p => Player.GetValue(p, false, G.CurrentDate) * 4 < Mine.Balance);
        int seller = Player.GetClubID(player);
        long fee = (long)Player.GetValue(player, false, G.CurrentDate) * 4;
        Bid(player, fee);
        // The stored bid carries exactly the typed amount.
        Assert.Equal(fee, Transfers.GetTransferBid(Mine.ClubID, player).amount);

        CoreTests.PlayOn(() => Mine.messages.Any(m => m.Type == Constants.CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_NEGOTIATIONS && (int)m.Params[0] == player));
        OpenMessage(Constants.CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_NEGOTIATIONS, 0, player);
        // The message's action button opens contract talks, with its own number pad.
        Career.Do("click " + Message + "SinglePanel/SingleButton/actionButton");
        // The player answers on a later day, when his demand may have moved with that day's wage
        // (CalcWages draws from the date), so the offer has a tenth on top.
        int wage = (int)Math.Ceiling(Transfers.getPlayerWageDemands(player, Mine.ClubID) * 1.1);
        Type(Profile + "ContractContent/", wage);
        Career.Do("click " + Profile + "ContractContent/NegotiateContract/TransferOptions/ConfirmBtn");

        double spent = TransfersOut;
        // The move can wait for the next window, hence ToNextWindow steps. The agreed wage, the
        // fee taken from the balance sheet and the last transfer record are then checked.
        CoreTests.PlayOn(() => Player.GetClubID(player) == Mine.ClubID, ToNextWindow);
        Assert.Equal(wage, Mine.PlayerStatus[player].wages);
        Assert.Equal(fee, TransfersOut - spent);
        Transfer move = Transfers.getPlayerTransfers(player).Last();
        Assert.Equal((seller, Mine.ClubID, (int)fee), (move.ClubIDOld, move.ClubIDNew, move.Amount));
        Assert.DoesNotContain(player, Club.GetPlayers(seller));
    }

    // A bid the selling club turns down moves nothing, and the manager may bid again.
    [Fact]
    public void RejectedBidMovesNothing()
    {
        // Fees asked are at least 80% of the value unless the contract is short; 60% is the lowest bid.
        int player = Listed().First(p => Player.GetContract(p, G.CurrentDate) > Constants.CONST_TRANSFERS_SHORT_CONTRACT_YEARS);
        int seller = Player.GetClubID(player);
        Bid(player, (long)Math.Ceiling(Player.GetValue(player, false, G.CurrentDate) * 0.6f));
        double spent = TransfersOut;

        CoreTests.PlayOn(() => Mine.messages.Any(m => m.Type == Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_REJECTED && (int)m.Params[0] == player));
        // He stays at his club (the squad may grow meanwhile: the youth intake).
        Assert.Equal(seller, Player.GetClubID(player));
        Assert.Equal(spent, TransfersOut);
        // The rejection leaves no pending transfer for him.
        Assert.Null(Transfers.getPendingTransfer(player, G.CurrentDate));
        OpenMessage(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_REJECTED, 0, player);
        // The message's player card opens his profile, which offers a new bid.
        Career.Do("click " + Message + "PlayerCard");
        Assert.Contains("MakeTransferBid [button]", Career.Screen(Profile + "ActionButtons"));
    }

    // A computer club bids for a listed player of ours; accepting in the inbox sells him.
    [Fact]
    public void AcceptingABidInTheInboxSellsThePlayer()
    {
        Career.Do("click OverlayCanvas/SideBar/Menu/Panel/Club");
        // The lowest-rated own player who is not listed, not banned and has no unprocessed bid
        // (the -1 is passed as it stands).
        int player = RowIds("GameCanvas/squadScreen/SquadContainer/ScrollView/SquadPanel", "Player")
            .Where(p => !Transfers.IsOnTransferList(p) && !Transfers.playerIsTransferBanned(p) && Transfers.getUnprocessedBidIndex(p, -1) == -1)
            .OrderBy(p => Player.GetRatingQuick(p, G.CurrentDate)).First();
        Career.Do("click GameCanvas/squadScreen/SquadContainer/ScrollView/SquadPanel/Player" + player);
        Career.Do("click " + Profile + "ActionButtons/AddToTransferList");
        Assert.True(Transfers.IsOnTransferList(player));
        Career.Do("click " + Modal + "PlayerProfileModal(Clone)/TopPanel/CloseBtn");
        // Re-evaluated on every PlayOn step; processed == 0 marks a bid not yet answered.
        Func<TransferBid> bid = () => Transfers.GetInstance().transferBids.FirstOrDefault(b => b.playerid == player && b.clubidto == Mine.ClubID && b.processed == 0);
        CoreTests.PlayOn(() => bid() != null, ToNextWindow);
        TransferBid offer = bid();

        OpenMessage(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_RECEIVED, 1, player);
        // The answer screen shows the amount in the form GetLongValueText gives it.
        Assert.Contains(Helpers.GetLongValueText(offer.amount), Career.Screen(Message + "ContractContent/RespondToBid/TransferOptions/Summary"));
        Career.Do("click " + Message + "ContractContent/RespondToBid/TransferOptions/AcceptBtn");
        double earned = TransfersIn;
        // The sale completes when he reaches the bidding club; the fee then shows in TransfersIn,
        // and his status entry is gone.
        CoreTests.PlayOn(() => Player.GetClubID(player) == offer.clubidfrom, ToNextWindow);
        Assert.Equal(offer.amount, TransfersIn - earned);
        Assert.False(Mine.PlayerStatus.ContainsKey(player));
    }

    // A loan bid from the loan list; the club lends the player at once.
    [Fact]
    public void LoanBidBringsThePlayerOnLoan()
    {
        Career.Do("click OverlayCanvas/SideBar/Menu/Panel/Transfers");
        Career.Do("click OverlayCanvas/SideBar/TransfersTabs/LoanList");
        // The first loan-list player the club has not already bid for.
        int player = RowIds(Rows, "Transfers").First(p => !Transfers.HasMadeLoanBid(Mine.ClubID, p));
        int parent = Player.GetClubID(player);
        Career.Do("click " + Rows + "Transfers" + player);
        Career.Do("click " + Profile + "ActionButtons/MakeLoanBid");
        Career.Do("click " + Profile + "ContractContent/TransferBid/LoanOptions/ConfirmBtn");
        Career.Do("click " + Modal + "PlayerProfileModal(Clone)/TopPanel/CloseBtn");
        // Outside the window the bid is not recorded, and the test ends there.
        if (Transfers.outsideTransferWindow(Mine.AssociationID)) { Assert.False(Transfers.HasMadeLoanBid(Mine.ClubID, player)); return; }

        CoreTests.PlayOn(() => Player.GetClubID(player) == Mine.ClubID);
        Assert.True(PlayerData.GetOnLoan(player));
        Assert.Equal(parent, Transfers.GetLoanPlayerParentClubID(player));
    }

    // Player search with filters picked in the modals lists only matching players.
    [Fact]
    public void PlayerSearchFiltersByPositionAndClub()
    {
        const string Form = "GameCanvas/searchScreen/Container/Panel/";
        Career.Do("click OverlayCanvas/SideBar/Menu/Panel/Search");
        Career.Do("click GameCanvas/searchScreen/ResetBtn");
        Career.Do("click " + Form + "PositionSearch/Button");
        // The third position button is checked below against the third mask from
        // GetAllPlayerPositions.
        Career.Do("click " + Modal + "PlayerPosModal(Clone)/BottomPanel/ScrollView/Content/PosBtn(Clone)[2]");
        Career.Do("click " + Form + "CountrySearch/Button");
        // The country row is found by its visible text, because Row returns the row's label for
        // Career.Do.
        Career.Do("click " + Modal + "CountryModal(Clone)/BottomPanel/ScrollView/Content/" + Row(Modal + "CountryModal(Clone)/BottomPanel/ScrollView/Content", "England"));
        Career.Do("click " + Form + "LeagueSearch/Button");
        Career.Do("click " + Modal + "LeaguesModal(Clone)/BottomPanel/ScrollView/Content/LeagueBtn(Clone)[0]");
        Career.Do("click " + Form + "ClubSearch/Button");
        string clubs = Modal + "ClubsModal(Clone)/BottomPanel/ScrollView/Content";
        // The first club name in the picker other than the managed club's own.
        string other = Regex.Matches(Career.Screen(clubs), "Text \"([^\"]+)\"").Select(m => m.Groups[1].Value).First(n => n != Club.GetName(Mine.ClubID));
        Career.Do("click " + clubs + "/" + Row(clubs, other));
        Career.Do("click GameCanvas/searchScreen/SearchBtn");

        // Results must all come from one club and carry the position bit, and they must number
        // exactly that club's players with it.
        List<int> found = RowIds("GameCanvas/searchScreen/SearchResults/ResultsContainer/ScrollView/Panel", "Player ");
        Assert.NotEmpty(found);
        int club = Player.GetClubID(found[0]);
        Assert.All(found, p => Assert.Equal(club, Player.GetClubID(p)));
        Assert.All(found, p => Assert.NotEqual(0, Player.GetPosition(p) & Constants.GetAllPlayerPositions()[2]));
        Assert.Equal(Club.GetPlayers(club).Count(p => (Player.GetPosition(p) & Constants.GetAllPlayerPositions()[2]) != 0), found.Count);
    }

    // Club search and world search lead to another club's squad, schedule and transfers.
    [Fact]
    public void ClubAndWorldSearchOpenAnotherClub()
    {
        Career.Do("click OverlayCanvas/SideBar/Menu/Panel/Search");
        Career.Do("click OverlayCanvas/SideBar/SearchTabs/SearchClub");
        Career.Do("type GameCanvas/searchClubScreen/Container/InputField ford");
        string found = Career.Screen("GameCanvas/searchClubScreen/SearchResults");
        MatchCollection names = Regex.Matches(found, "ClubRow\\(Clone\\)\\S* \\[button\\]\\s+ClubName \"([^\"]+)\"");
        // Names are compared lowercased, so any case of "ford" counts.
        Assert.Equal(G.g_ClubData.Values.Count(c => c.Name.ToLower().Contains("ford")), names.Count);
        Assert.All(names, m => Assert.Contains("ford", m.Groups[1].Value.ToLower()));

        Career.Do("click OverlayCanvas/SideBar/SearchTabs/SearchWorld");
        Career.Do("click GameCanvas/clubWorldScreen/ContinentsContainer/ScrollView/ContinentPanel/Continent 1");
        Career.Do("click " + Modal + "WorldSearchlModal(Clone)/BottomPanel/CountryContainer/Content/CountryPanel/ScrollView/CountryContent/Country ENG");
        int league = Club.GetLeagueDataId(Mine.ClubID);
        Career.Do("click " + Modal + "WorldSearchlModal(Clone)/BottomPanel/LeagueContainer/Content/LeagueContent/League" + league);
        // World-search rows are named "Club" + ClubDataID, a field of the club data, while
        // g_ClubData is keyed by club id; the lookup below maps one to the other.
        List<int> clubs = RowIds(Modal + "WorldSearchlModalResults(Clone)/BottomPanel/SearchResults/ResultsContainer/ScrollView/Panel", "Club");
        int club = G.g_ClubData.Keys.First(c => c != Mine.ClubID && Club.GetLeagueDataId(c) == league && clubs.Contains(G.g_ClubData[c].ClubDataID));
        // The league's result list holds every club of that league.
        Assert.Equal(G.g_ClubData.Keys.Count(c => Club.GetLeagueDataId(c) == league), clubs.Count);

        Career.Do("click " + Modal + "WorldSearchlModalResults(Clone)/BottomPanel/SearchResults/ResultsContainer/ScrollView/Panel/Club" + G.g_ClubData[club].ClubDataID);
        // The unmanaged squad screen lists the same player ids as Club.GetPlayers, in any order.
        Assert.Equal(Club.GetPlayers(club).OrderBy(p => p), RowIds("GameCanvas/unmanagedSquadScreen", "Player").OrderBy(p => p));
        Career.Do("click OverlayCanvas/SideBar/OppClubTabs/ScheduleTab");
        Assert.Contains("LeagueName \"" + LeagueData.GetName(league) + "\"", Career.Screen("GameCanvas/unmanagedScheduleScreen"));
        Career.Do("click OverlayCanvas/SideBar/OppClubTabs/ClubTransfersTab");
        Assert.Contains("Transfers in", Career.Screen("GameCanvas/unmanagedTransfersScreen/ClubTransferButtons"));
    }

    // A scout sent to a country reports, after the days pass, on players at the position.
    [Fact]
    public void ScoutReportsOnTheAssignedCountry()
    {
        const string Screen = "GameCanvas/scoutScreen/ScoutAssignments/";
        const string Assign = Modal + "AssignScoutModal(Clone)/BottomPanel/";
        Career.Do("click OverlayCanvas/SideBar/Menu/Panel/Facilities");
        Career.Do("click OverlayCanvas/SideBar/FacilitiesTabs/Scouting");
        Career.Do("click GameCanvas/scoutScreen/ToggleButton");
        // A scout whose current assignment index is -1 has no assignment.
        int scout = G.g_Scouts.Keys.First(s => G.g_Scouts[s].GetCurrentAssignmentIndex() == -1);
        Career.Do("click " + Screen + "Scouts/ScoutList/Scout " + scout + "/AssignBtn");
        Career.Do("toggle " + Assign + "Countries/ScrollView/Content/Spain");
        Career.Do("toggle " + Assign + "Positions/ScrollView/Content/FC");
        Career.Do("click " + Assign + "ConfirmBtn");
        // The search record is taken right after assigning, so its end date can stop PlayOn.
        ScoutSearch search = G.g_ScoutingSearch[G.g_Scouts[scout].GetCurrentAssignmentIndex()];
        Assert.Contains("Scouting assignment: Spain", Career.Screen(Screen + "Scouts/ScoutList/Scout " + scout));

        CoreTests.PlayOn(() => search.dateend <= G.CurrentDate);
        Career.Do("click OverlayCanvas/SideBar/Menu/Panel/Facilities");
        Career.Do("click OverlayCanvas/SideBar/FacilitiesTabs/Scouting");
        Career.Do("click GameCanvas/scoutScreen/ToggleButton");
        // Reports are named "Report " + the search's id.
        Career.Do("click " + Screen + "Reports/ReportList/Report " + search.searchid + "/ViewBtn");
        List<int> players = RowIds(Modal + "ScoutAssignmentsModal(Clone)/BottomPanel/ScrollView/Content", "Player ");
        Assert.NotEmpty(players);
        // The FC mask is the position whose display string is "FC".
        int fc = Constants.GetAllPlayerPositions().First(p => Helpers.GetPlayerPositionString(p) == "FC");
        Assert.All(players, p => Assert.Equal("ESP", CountryData.GetCode(Club.GetCountryDataID(Player.GetClubID(p)))));
        Assert.All(players, p => Assert.NotEqual(0, Player.GetPosition(p) & fc));
    }

    // A free scout sent from a player's profile goes to watch him; the inbox says whom.
    [Fact]
    public void ScoutSentFromAProfileWatchesThePlayer()
    {
        // A listed player of the managed club's association who is not already being scouted;
        // IsPlayerBeingScouted gives -1 for that, and otherwise an index into G.g_ScoutingSearch.
        int player = Listed().First(p => Club.GetAssociationID(Player.GetClubID(p)) == Mine.AssociationID && Scouting.IsPlayerBeingScouted(p) == -1);
        Career.Do("click " + Rows + "Transfers" + player);
        Career.Do("click " + Profile + "ActionButtons/ScoutPlayer");
        Career.Do("click " + Modal + "PlayerProfileModal(Clone)/TopPanel/CloseBtn");
        Assert.True(Scouting.IsPlayerBeingScouted(player) > -1);
        Career.Do("click OverlayCanvas/TopBar/Home");
        // Opens the newest scouting-begun message.
        Career.Do("click GameCanvas/overviewScreen/OverviewInbox/InboxContainer/ScrollView/InboxPanel/Message " + Mine.messages.FindLastIndex(m => m.Type == Constants.CONST_MESSAGE_TYPE_PLAYER_SCOUT_SEARCH_BEGUN));
        string shown = Career.Screen(Modal + "InboxMessageModal(Clone)");
        int scout = G.g_ScoutingSearch[Scouting.IsPlayerBeingScouted(player)].staffid;
        Assert.Contains(G.g_Scouts[scout].GetName() + " has gone to watch " + Player.GetLink(player) + ".", shown);
        Assert.Contains("PlayerName \"" + Player.GetShortName(player) + "\"", shown);

        // Recalled from the scouting screen, he stops watching him, and the inbox says so.
        Career.Do("click OverlayCanvas/SideBar/Menu/Panel/Facilities");
        Career.Do("click OverlayCanvas/SideBar/FacilitiesTabs/Scouting");
        Career.Do("click GameCanvas/scoutScreen/ToggleButton");
        // Recall ends the watch, and the newest message reports it.
        Career.Do("click GameCanvas/scoutScreen/ScoutAssignments/Scouts/ScoutList/Scout " + scout + "/RecallBtn");
        Assert.Equal(-1, Scouting.IsPlayerBeingScouted(player));
        Assert.Equal(G.g_Scouts[scout].GetName() + " has stopped watching " + Player.GetLink(player) + ".", Mine.messages.Last().FullText);
    }

    // Both first-team forwards sold, no departed player stays in the line-up and the
    // next match day is played.
    [Fact]
    public void SellingBothForwardsLeavesALineupThatPlays()
    {
        int buyer = G.g_ClubData.Keys.First(c => c != Mine.ClubID && Club.GetNumPlayers(c) > 0);
        // Line-up starters whose basic position is 3.
        int[] forwards = Mine.Lineup.Take(11).Where(p => Helpers.GetPlayerBasicPosition(Player.GetPosition(p)) == 3).ToArray();
        // The first one's best replacement sits on the bench: he steps up, and the bench takes another.
        int spare = Team.PickBestReplacementPlayer(forwards[0]);
        // If the replacement is not in the line-up, he is put in its last bench place, index 17.
        if (!Mine.Lineup.Contains(spare)) Mine.Lineup[17] = spare;
        // A computer club bids for each, and the manager accepts in the inbox.
        foreach (int player in forwards)
        {
            // Each bid and its inbox message are added directly at the player's value, so the test
            // does not wait for a computer club to bid.
            TransferBid bid = new TransferBid() { clubidfrom = buyer, clubidto = Mine.ClubID, playerid = player, date = G.CurrentDate, amount = (int)Player.GetValue(player, false, G.CurrentDate) };
            Transfers.GetInstance().transferBids.Add(bid);
            Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_RECEIVED, new object[] { buyer, player, bid.amount });
            OpenMessage(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_RECEIVED, 1, player);
            Career.Do("click " + Message + "ContractContent/RespondToBid/TransferOptions/AcceptBtn");
        }
        // Both moves may wait for the next window; afterwards neither player is left in the
        // line-up.
        CoreTests.PlayOn(() => forwards.All(p => Player.GetClubID(p) == buyer), ToNextWindow);
        Assert.Empty(Mine.Lineup.Intersect(forwards));

        // Counts the managed club's played fixtures; the test ends once one more has been played.
        Func<int> played = () => G.g_season.Schedule.schedule.List.SelectMany(s => s.Fixtures).Count(f => Fixture.IsPlayed(f) && Fixture.IsFixtureForClub(f, Mine.ClubID));
        int before = played();
        CoreTests.PlayOn(() => played() > before);
    }

    // A bid turned down with a counter offer: the bidding club pays up to 1.3 times the value
    // (1.6 with rich owners), otherwise it walks away.
    [Fact]
    public void CounterOfferIsMetUpToWhatTheBuyerThinksThePlayerIsWorth()
    {
        // A buyer without rich owners, so the 1.3 limit applies.
        int buyer = G.g_ClubData.Keys.First(c => c != Mine.ClubID && Club.GetNumPlayers(c) > 0 && !Club.GetRichOwners(c));
        List<int> players = Club.GetPlayers(Mine.ClubID).Where(p => Transfers.getUnprocessedBidIndex(p, -1) == -1).OrderByDescending(p => Player.GetRatingQuick(p, G.CurrentDate)).Take(2).ToList();
        // Each bid is placed at 90% of value and rejected as too low with a counter of value ×
        // times, then backdated a day before Process runs. For a value of 1,000,000, the counter
        // is 1,200,000 at 1.2 and 2,000,000 at 2.
        Func<int, double, TransferBid> counter = (player, times) =>
        {
            double value = Player.GetValue(player, false, G.CurrentDate);
            TransferBid bid = new TransferBid() { clubidfrom = buyer, clubidto = Mine.ClubID, playerid = player, amount = (int)(value * 0.9), date = G.CurrentDate };
            Transfers.GetInstance().transferBids.Add(bid);
            Transfers.rejectTransferBid(bid, (int)ContractSearch.RejectReasons.BidTooLow, (int)(value * times));
            bid.date = G.CurrentDate.AddDays(-1);
            return bid;
        };
        TransferBid met = counter(players[0], 1.2), refused = counter(players[1], 2);
        // The counter that rejectTransferBid stored on the bid, expected back as the new amount.
        int expected = met.suggestedAmount;
        Transfers.Process();

        // The met bid is open again at the counter amount and announced in a new received-bid
        // message; the one over 1.3 is closed and withdrawn.
        Assert.Equal((Constants.CONST_TRANSFER_UNPROCESSED, expected), (met.processed, met.amount));
        Assert.Contains(Mine.messages, m => m.Type == Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_RECEIVED && (int)m.Params[1] == players[0] && (int)m.Params[2] == expected);
        Assert.Equal(Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_NO_MORE_NEGOTIATIONS, refused.processed);
        Assert.Contains(Mine.messages, m => m.Type == Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_WITHDRAWN && (int)m.Params[0] == players[1]);
        // Removes the reopened bid and its message, so neither is left for that player.
        Transfers.removeUnprocessedTransferBids(players[0], buyer);
        Mine.messages.RemoveAll(m => m.Type == Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_RECEIVED && (int)m.Params[1] == players[0]);
    }

    // The windows come from the league data: the pre-season one, and the month six months on;
    // the manager is reminded before one opens and before it closes.
    [Fact]
    public void TransferWindowsFollowTheLeagueData()
    {
        int england = Mine.AssociationID;
        // The top division of the managed club's association that has a transfer window in its
        // data.
        LeagueData league = G.g_LeagueData.Values.Where(l => l.AssociationID == england && l.BeginTransferMonth > 0).OrderBy(l => l.Division).First();
        DateTime open = new DateTime(2018, league.BeginTransferMonth, league.BeginTransferDay);
        DateTime close = new DateTime(2018, league.EndTransferMonth, league.EndTransferDay);
        // Both the opening and the closing day lie inside the window, and the days just outside do
        // not.
        Assert.True(Transfers.IsInsideTransferWindow(england, open));
        Assert.True(Transfers.IsInsideTransferWindow(england, close));
        Assert.False(Transfers.IsInsideTransferWindow(england, open.AddDays(-1)));
        Assert.False(Transfers.IsInsideTransferWindow(england, close.AddDays(1)));
        // The mid-season window starts six months after the opening and lasts to the end of that
        // month; the next month is outside.
        DateTime mid = open.AddMonths(6);
        Assert.Equal(mid, Transfers.GetMidSeasonTransferWindowDate(open, england));
        Assert.True(Transfers.IsInsideTransferWindow(england, mid));
        Assert.True(Transfers.IsInsideTransferWindow(england, new DateTime(mid.Year, mid.Month, DateTime.DaysInMonth(mid.Year, mid.Month))));
        Assert.False(Transfers.IsInsideTransferWindow(england, mid.AddMonths(1)));
        // A reminder dated after every one waiting is queued last, as the one before a window closes
        // comes after the one before it opens.
        DateTime soon = G.g_scheduledMessages.Select(m => m.date).DefaultIfEmpty(G.CurrentDate).Max().AddDays(1);
        G.ScheduleMessage(new object[] { Constants.CONST_MESSAGE_TYPE_TRANSFER_WINDOW_OPEN_SOON, england, soon }, soon);
        G.ScheduleMessage(new object[] { Constants.CONST_MESSAGE_TYPE_TRANSFER_WINDOW_CLOSED_SOON, england, soon.AddDays(30) }, soon.AddDays(30));
        // The close reminder, 30 days after the open one, is last in the queue.
        Assert.Equal(soon.AddDays(30), G.g_scheduledMessages.Last().date);
        // Removes the two added reminders, the only entries dated from soon on.
        G.g_scheduledMessages.RemoveAll(m => m.date >= soon);
    }
}
