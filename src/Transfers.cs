using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Player transfers and loans between clubs. The open bids and the deals agreed but not yet
/// completed live on the instance (Game.transferInstance, saved with the game); completed moves go
/// to Game.g_transferhistory, kept in date order because Player.GetClubID and Club.GetPlayers replay
/// it. History amounts below zero are markers: -1 loan out, -2 return from loan, -3 respawned
/// player given to a club, -4 retired.
///
/// A bid's processed field holds its state, the Constants.CONST_TRANSFER_PROCESSED_* codes: 0 new,
/// 1 fee agreed (the buyer now offers the player a contract), 3 deal agreed and waiting for the
/// window, 2 completed, 6 fee too low (the bidder may bid again or answer a counter offer), 13
/// contract turned down (can be offered again), the other codes close the bid. A deal agreed while
/// the buying club's window is open completes at the next Process; otherwise on the day the window
/// opens. Completion moves the player, his wages (the managed club's PlayerStatus) and the fee.
///
/// The windows come from the league data (fields 17 to 20: the pre-season window's first and last
/// month and day); the mid-season window opens six months after the pre-season one and lasts that
/// month.
///
/// Message parameters: 202 {player, selling club, reason, suggested fee}, 203 {bidding club,
/// player, fee}, 204 {player, selling club, fee}, 208 {player, selling club, fee}, 209 {player,
/// club, wages}, 211 {player, club, CONST_TRANSFER_CONTRACT_REJECT_REASON_*, demanded wages}, 214
/// {player, buying club}, 219 {player, club}, 223 {player, bidding club}, 224 {player, loan club},
/// 225 {association, opening date, closing date}, 226/227 {player, from, to, fee, date}, 228
/// {player, from, to, fee}, 229 {player, from, to}, 230 {player, from, fee}, 231/232 {player,
/// parent club}, 233 {player, bidding club, monthly fee, months}, 237/238 {association, date}, 239
/// {player, club, compensation}, 240 {player, parent club, monthly fee, months}.
/// </summary>
public class Transfers
{
	public List<TransferBid> transferBids = new List<TransferBid>();

	public List<LoanBid> loanBids = new List<LoanBid>();

	public PendingTransferList pendingTransfers = new PendingTransferList();

	/// <summary>
	/// Day the daily market last ran, so the extra Process on deadline day does not run it twice.
	/// </summary>
	public DateTime lastDailyRun = DateTime.MinValue;

	const int MAX_NEGOTIATIONS = 3;
	const int AI_DEALS_PER_DAY = 1;
	/// <summary>
	/// A computer club signs at most one player in this many days.
	/// </summary>
	const int AI_DAYS_BETWEEN_SIGNINGS = 30;
	const int MAX_LISTED_PER_CLUB = 5;
	const int LOAN_RECALL_MIN_DAYS = 28;
	const int RETURNED_FROM_LOAN_DAYS = 60;
	const int CLOSED_BID_KEEP_DAYS = 30;

	/// <summary>
	/// Pre-season window per association: { first month, first day, last month, last day }.
	/// </summary>
	static Dictionary<int, int[]> windowCache = new Dictionary<int, int[]>();

	public static Transfers instance
	{
		get { return GetInstance(); }
	}

	public static Transfers GetInstance()
	{
		if (Game.instance.transferInstance == null)
		{
			Game.instance.transferInstance = new Transfers();
		}
		return Game.instance.transferInstance;
	}

	/// <summary>
	/// Forgets what was read from the game data, for a new game loaded after this one.
	/// </summary>
	public static void ResetTransferData()
	{
		windowCache.Clear();
	}

	#region Helpers

	static DateTime Now
	{
		get { return Game.instance.CurrentDate; }
	}

	static int UserClubID
	{
		get { return Game.GetCurrentUserClubID(); }
	}

	static ManagedClub UserClub
	{
		get { return Game.GetCurrentUserClub(Game.instance.g_currUser); }
	}

	static List<Message> Inbox
	{
		get { return UserClub != null ? UserClub.messages : new List<Message>(); }
	}

	/// <summary>
	/// A bid waiting for the side that has to answer or act on it next. A bid turned down as too low
	/// is not: the bidder bids again (placeTransferBid) or answers the counter offer.
	/// </summary>
	static bool IsOpen(TransferBid bid)
	{
		return bid.processed == Constants.CONST_TRANSFER_UNPROCESSED || bid.processed == Constants.CONST_TRANSFER_PROCESSED_ACCEPTED || bid.processed == Constants.CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_CONTRACT || bid.processed == Constants.CONST_TRANSFER_PROCESSED_UNMANAGED_CONSIDERING;
	}

	/// <summary>
	/// Open, or turned down as too low and so still under negotiation.
	/// </summary>
	static bool InPlay(TransferBid bid)
	{
		return IsOpen(bid) || bid.processed == Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_BID_TOO_LOW;
	}

	/// <summary>
	/// 0 keeper, 1 defender, 2 midfielder, 3 forward.
	/// </summary>
	static int BasicPosition(int playerId)
	{
		int pos = Player.GetPosition(playerId, true);
		if ((pos & (int)Constants.PlayerPosition.PLAYER_POS_GK) != 0) return 0;
		if ((pos & (int)Constants.PlayerPosition.PLAYER_POS_D) != 0) return 1;
		if ((pos & (int)Constants.PlayerPosition.PLAYER_POS_ANY_MID) != 0) return 2;
		return 3;
	}

	static int Rating(int playerId)
	{
		return Player.GetRatingQuick(playerId, Now);
	}

	static int ClubRating(int clubId)
	{
		return Club.GetNumPlayers(clubId) > 0 ? Club.GetAverageRating(clubId) : 0;
	}

	/// <summary>
	/// The club's players best first.
	/// </summary>
	static List<int> RankedPlayers(int clubId)
	{
		return Club.GetPlayers(clubId).OrderByDescending(p => Rating(p)).ToList();
	}

	static bool IsTopPlayer(int playerId, int clubId, int top)
	{
		return RankedPlayers(clubId).Take(top).Contains(playerId);
	}

	static int RoundFee(double amount)
	{
		return Math.Max(1000, (int)(Math.Round(amount / 1000d) * 1000));
	}

	static void AddMoney(ManagedClub club, double amount, bool transfer)
	{
		club.Balance += amount;
		if (club.BalanceSheet.Count <= club.CurrentBalanceSheet)
			return;
		BalanceSheet sheet = club.BalanceSheet[club.CurrentBalanceSheet];
		if (transfer && amount >= 0) sheet.TransfersIn += amount;
		else if (transfer) sheet.TransfersOut -= amount;
		else if (amount >= 0) sheet.OtherIncome += amount;
		else sheet.OtherOutgoings -= amount;
	}

	/// <summary>
	/// Removes the user's inbox messages of a type whose parameter paramIndex is the player.
	/// </summary>
	static void DeleteMessages(int type, int playerId, int paramIndex)
	{
		List<Message> inbox = Inbox;
		for (int i = inbox.Count - 1; i >= 0; i--)
		{
			object[] p = inbox[i].Params;
			if (inbox[i].Type == type && p != null && p.Length > paramIndex && p[paramIndex] is int && (int)p[paramIndex] == playerId)
				Messages.DeleteAtIndex(i);
		}
	}

	/// <summary>
	/// Runs f with the random generator seeded for this player and club, so the same question gets
	/// the same answer, and restores the game's sequence afterwards.
	/// </summary>
	static T Seeded<T>(int playerId, int clubId, Func<T> f)
	{
		int seed = Game.instance.Random.GetSeed();
		Game.instance.Random.SetSeed((Game.instance.Seed + playerId * 7 + clubId) % 32768);
		T result = f();
		Game.instance.Random.SetSeed(seed);
		return result;
	}

	#endregion

	#region Transfer windows

	static int[] GetWindow(int associationId)
	{
		int[] window;
		if (!windowCache.TryGetValue(associationId, out window))
		{
			LeagueData league = Game.instance.g_LeagueData.Values.Where(l => l.AssociationID == associationId && l.BeginTransferMonth > 0)
				.OrderBy(l => l.Division).FirstOrDefault();
			window = league != null ? new[] { league.BeginTransferMonth, league.BeginTransferDay, league.EndTransferMonth, league.EndTransferDay } : null;
			windowCache[associationId] = window;
		}
		return window ?? new[] { 7, 1, 8, 31 };
	}

	static DateTime MakeDate(int year, int month, int day)
	{
		year += (month - 1) / 12;
		month = (month - 1) % 12 + 1;
		return new DateTime(year, month, Math.Max(1, Math.Min(day, DateTime.DaysInMonth(year, month))));
	}

	/// <summary>
	/// The window open on the date, or else the next one: { first day, last day }.
	/// </summary>
	static DateTime[] GetCurrentOrNextWindow(int associationId, DateTime date)
	{
		int[] w = GetWindow(associationId);
		DateTime day = date.Date;
		DateTime[] best = null;
		for (int year = day.Year - 1; year <= day.Year + 1; year++)
		{
			DateTime start = MakeDate(year, w[0], w[1]);
			DateTime end = MakeDate(year, w[2], w[3]);
			if (end < start) end = MakeDate(year + 1, w[2], w[3]);
			DateTime midStart = MakeDate(year, w[0] + 6, w[1]);
			DateTime midEnd = new DateTime(midStart.Year, midStart.Month, DateTime.DaysInMonth(midStart.Year, midStart.Month));
			foreach (DateTime[] window in new[] { new[] { start, end }, new[] { midStart, midEnd } })
			{
				if (window[1] >= day && (best == null || window[0] < best[0]))
					best = window;
			}
		}
		return best;
	}

	public static bool IsInsideTransferWindow(int associationId, DateTime date)
	{
		return date.Date >= GetCurrentOrNextWindow(associationId, date)[0];
	}

	/// <summary>
	/// True when the association's transfer window is shut today.
	/// </summary>
	public static bool outsideTransferWindow(int associationId)
	{
		return !IsInsideTransferWindow(associationId, Now);
	}

	public static bool TransferWindowClosesToday(int associationId)
	{
		DateTime[] window = GetCurrentOrNextWindow(associationId, Now);
		return window[0] <= Now.Date && window[1] == Now.Date;
	}

	/// <summary>
	/// Opening day of the mid-season window in the year of date; DateTime.MinValue when the
	/// association has no league data.
	/// </summary>
	public static DateTime GetMidSeasonTransferWindowDate(DateTime date, int associationId)
	{
		if (!Game.instance.g_LeagueData.Values.Any(l => l.AssociationID == associationId))
			return DateTime.MinValue;
		int[] w = GetWindow(associationId);
		return MakeDate(date.Year, w[0] + 6, w[1]);
	}

	/// <summary>
	/// When a deal agreed now with this club as buyer completes: today inside the window, else the
	/// day the next window opens.
	/// </summary>
	static DateTime GetCompletionDate(int buyingClubId)
	{
		int assoc = Club.GetAssociationID(buyingClubId);
		return IsInsideTransferWindow(assoc, Now) ? Now.Date : GetCurrentOrNextWindow(assoc, Now)[0];
	}

	/// <summary>
	/// Tells the manager when the next window opens and closes, and schedules the reminders a week
	/// before it opens and three days before it closes.
	/// </summary>
	public static void SendTransferWindowInfoMessages(int associationId)
	{
		DateTime[] window = GetCurrentOrNextWindow(associationId, Now.AddDays(1));
		Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_WINDOW_INFO, new object[] { associationId, window[0], window[1] });
		if (window[0].AddDays(-7) > Now)
			Game.instance.ScheduleMessage(new object[] { Constants.CONST_MESSAGE_TYPE_TRANSFER_WINDOW_OPEN_SOON, associationId, window[0] }, window[0].AddDays(-7));
		if (window[1].AddDays(-3) > Now)
			Game.instance.ScheduleMessage(new object[] { Constants.CONST_MESSAGE_TYPE_TRANSFER_WINDOW_CLOSED_SOON, associationId, window[1] }, window[1].AddDays(-3));
	}

	#endregion

	#region History

	public static void addTransferToHistory(int playerId, int clubIdNew, int clubIdOld, int amount, DateTime date)
	{
		AddHistory(playerId, clubIdNew, clubIdOld, amount, date);
	}

	/// <summary>
	/// Inserts after every entry of the same or an earlier date, keeping the history in date order.
	/// </summary>
	static Transfer AddHistory(int playerId, int clubIdNew, int clubIdOld, int amount, DateTime date)
	{
		Transfer transfer = new Transfer() { ClubIDNew = clubIdNew, ClubIDOld = clubIdOld, Amount = amount, Date = date, PlayersIn = new int[] { playerId } };
		List<Transfer> history = Game.instance.g_transferhistory;
		int i = history.Count;
		while (i > 0 && history[i - 1].Date > date)
			i--;
		history.Insert(i, transfer);
		return transfer;
	}

	public static List<Transfer> getPlayerTransfers(int playerId)
	{
		return Game.instance.g_transferhistory.Where(t => t.PlayersIn[0] == playerId).ToList();
	}

	/// <summary>
	/// The club's moves in history order; with currentSeasonOnly only those since its season began.
	/// </summary>
	public static List<Transfer> getClubTransfersCompleted(int clubId, bool currentSeasonOnly)
	{
		DateTime from = DateTime.MinValue;
		if (currentSeasonOnly)
		{
			int assoc = Club.GetAssociationID(clubId);
			from = Association.GetSeasonStartDate(assoc, Association.GetCurrentSeasonID(assoc));
		}
		return Game.instance.g_transferhistory.Where(t => (t.ClubIDOld == clubId || t.ClubIDNew == clubId) && t.Date >= from).ToList();
	}

	/// <summary>
	/// The clubs the player has belonged to this season, earliest first, for his season stats.
	/// </summary>
	public static List<int> getPlayerClubIds(int playerId)
	{
		int clubId = Player.GetClubID(playerId);
		int assoc = Club.GetAssociationID(clubId);
		if (clubId == 0 || !Game.instance.g_association.ContainsKey(assoc))
			return new List<int>() { clubId };
		DateTime seasonStart = Association.GetSeasonStartDate(assoc, Association.GetCurrentSeasonID(assoc));
		List<int> clubs = new List<int>();
		int startClub = Player.GetClubID(playerId, seasonStart < Game.instance.StartDate ? Game.instance.StartDate : seasonStart);
		if (startClub != 0)
			clubs.Add(startClub);
		foreach (Transfer t in Game.instance.g_transferhistory)
		{
			if (t.PlayersIn[0] == playerId && t.Date >= seasonStart && t.ClubIDNew != 0 && !clubs.Contains(t.ClubIDNew))
				clubs.Add(t.ClubIDNew);
		}
		if (clubs.Count == 0)
			clubs.Add(clubId);
		return clubs;
	}

	/// <summary>
	/// Index in Game.g_transferhistory of the player's loan running on the date, or -1.
	/// </summary>
	public static int getPlayersLoanIndex(int playerId, DateTime date)
	{
		if (date == DateTime.MinValue)
			date = Now;
		List<Transfer> history = Game.instance.g_transferhistory;
		for (int i = history.Count - 1; i >= 0; i--)
		{
			Transfer t = history[i];
			if (t.PlayersIn[0] != playerId || t.Date > date)
				continue;
			return t.Amount == Constants.CONST_TRANSFER_LOAN_AMOUNT && (t.LoanEndDate == DateTime.MinValue || t.LoanEndDate > date) ? i : -1;
		}
		return -1;
	}

	public static int GetLoanPlayerParentClubID(int playerId)
	{
		int index = getPlayersLoanIndex(playerId, Now);
		return index != -1 ? Game.instance.g_transferhistory[index].ClubIDOld : Player.GetClubID(playerId);
	}

	/// <summary>
	/// The club's players who came back from loan in the two months up to date (MinValue: today),
	/// as player links.
	/// </summary>
	public static ListString GetLoanedOutPlayerList(int clubId, DateTime date)
	{
		if (date == DateTime.MinValue)
			date = Now;
		ListString result = new ListString();
		result.List = Game.instance.g_transferhistory
			.Where(t => t.Amount == Constants.CONST_TRANSFER_LOAN_RETURN_AMOUNT && t.ClubIDNew == clubId && t.Date <= date && t.Date > date.AddDays(-RETURNED_FROM_LOAN_DAYS))
			.Select(t => t.PlayersIn[0]).Distinct().Where(p => Player.GetClubID(p) == clubId).Select(p => Player.GetLink(p)).ToList();
		return result;
	}

	public static int GetClubNumberOfLoanedInPlayers(int clubId)
	{
		return Club.GetPlayers(clubId).Count(p => PlayerData.GetOnLoan(p));
	}

	#endregion

	#region Moving players

	/// <summary>
	/// Moves the player between squads (0 is no club) and keeps the managed club's status and
	/// line-up in step: a departing player leaves the line-up and the wage bill, an arriving one
	/// gets a status with wages.
	/// </summary>
	static void MovePlayer(int playerId, int fromClubId, int toClubId)
	{
		Game game = Game.instance;
		ManagedClub user = UserClub;
		// He leaves the squad first, so that the line-up's replacements are picked among those who stay.
		if (fromClubId != 0)
			ClubPlayer.RemovePlayer(fromClubId, playerId);
		if (user != null && user.ClubID != 0 && fromClubId == user.ClubID)
		{
			Player.SwapDepartingPlayerFromLineup(playerId, true);
			user.PlayerStatus.Remove(playerId);
		}
		game.g_playerclub[playerId] = toClubId;
		if (toClubId != 0)
		{
			if (!game.g_ClubPlayer.ContainsKey(toClubId))
				game.g_ClubPlayer[toClubId] = new ClubPlayer();
			ClubPlayer.AddPlayer(toClubId, playerId, game.CurrentDate);
			if (user != null && user.ClubID == toClubId && !user.PlayerStatus.ContainsKey(playerId))
				PlayerStatusInfo.Init(user.PlayerStatus, playerId, 0);
		}
		RemoveFromTransferList(playerId);
		removePlayerFromLoanList(playerId);
	}

	/// <summary>
	/// Completes a move now: the player changes club, the fee passes between the clubs (only the
	/// managed club keeps accounts), and the move goes into the history. immediate is for moves that
	/// do not wait for a window (a signing bought with credits): the player's agreed deal with
	/// another club, if any, falls through.
	/// </summary>
	public static void transferPlayer(int playerId, int clubIdOld, int clubIdNew, int amount, bool immediate)
	{
		Transfers t = GetInstance();
		if (immediate)
		{
			foreach (PendingTransfer p in t.pendingTransfers.List.Where(p => p.PlayersIn.Contains(playerId)).ToList())
				t.pendingTransfers.List.Remove(p);
		}
		PlayerData.SetPendingTransferExists(playerId, false);
		PlayerData.SetOnLoan(playerId, false);
		if (clubIdNew != 0)
		{
			Game.instance.g_PlayerData[playerId].LastTransferDate = Now;
			if (Game.instance.g_ClubData.ContainsKey(clubIdNew))
				Game.instance.g_ClubData[clubIdNew].LastTransferDate = Now;
		}

		MovePlayer(playerId, clubIdOld, clubIdNew);
		AddHistory(playerId, clubIdNew, clubIdOld, amount, Now);
		YouthAcademy.RemovePlayerFromYouthPlayersList(playerId);

		ManagedClub user = UserClub;
		if (user != null && user.ClubID != 0 && amount > 0)
		{
			if (user.ClubID == clubIdNew)
				AddMoney(user, -amount, true);
			else if (user.ClubID == clubIdOld)
				AddMoney(user, amount, true);
		}
		if (user != null && user.ClubID == clubIdNew)
			Player.RemoveFromShortList(playerId, false);
	}

	static void StartLoan(int playerId, int parentClubId, int loanClubId, int months)
	{
		DateTime end = Now.AddMonths(months);
		// Loans run at most to the end of the season, when the next pre-season window opens.
		DateTime seasonEnd = GetSeasonEnd(Club.GetAssociationID(parentClubId), Now);
		if (end > seasonEnd)
			end = seasonEnd;

		// A player loaned out by the managed club keeps his status (contract, wages) for his return;
		// while away his wages are the borrowing club's.
		ManagedClub user = UserClub;
		PlayerStatusInfo status = user != null && user.ClubID == parentClubId && user.PlayerStatus.ContainsKey(playerId) ? user.PlayerStatus[playerId] : null;
		MovePlayer(playerId, parentClubId, loanClubId);
		if (status != null)
			user.PlayerStatus[playerId] = status;
		AddHistory(playerId, loanClubId, parentClubId, Constants.CONST_TRANSFER_LOAN_AMOUNT, Now).LoanEndDate = end;
		PlayerData.SetOnLoan(playerId, true);
		Game.instance.g_clubdata_lastloandate[loanClubId] = Now;
	}

	/// <summary>
	/// The day the next pre-season window opens after the date.
	/// </summary>
	static DateTime GetSeasonEnd(int associationId, DateTime date)
	{
		int[] window = GetWindow(associationId);
		DateTime end = MakeDate(date.Year, window[0], window[1]);
		return end > date ? end : MakeDate(date.Year + 1, window[0], window[1]);
	}

	/// <summary>
	/// The player goes back to his club; the return is dated when it happens (a recall, or the end
	/// of the loan).
	/// </summary>
	static void EndLoan(Transfer loan, DateTime date)
	{
		int playerId = loan.PlayersIn[0];
		MovePlayer(playerId, loan.ClubIDNew, loan.ClubIDOld);
		AddHistory(playerId, loan.ClubIDOld, loan.ClubIDNew, Constants.CONST_TRANSFER_LOAN_RETURN_AMOUNT, date);
		PlayerData.SetOnLoan(playerId, false);
		foreach (LoanBid bid in GetInstance().loanBids.Where(b => b.playerid == playerId && b.processed == Constants.CONST_TRANSFER_PROCESSED_ACCEPTED))
			bid.processed = Constants.CONST_TRANSFER_PROCESSED_ACCEPTED_FINALISED;
	}

	/// <summary>
	/// Marks the loans in the game data (loaded into the history before the career started) as
	/// running to the end of the season.
	/// </summary>
	public static void SetupPreGameLoans()
	{
		foreach (Transfer t in Game.instance.g_transferhistory.Where(t => t.Amount == Constants.CONST_TRANSFER_LOAN_AMOUNT && t.LoanEndDate == DateTime.MinValue))
		{
			int playerId = t.PlayersIn[0];
			if (!PlayerData.PlayerExists(playerId))
				continue;
			PlayerData.SetOnLoan(playerId, true);
			t.LoanEndDate = GetSeasonEnd(Club.GetAssociationID(t.ClubIDOld), Game.instance.StartDate);
		}
	}

	#endregion

	#region Transfer and loan lists

	/// <summary>
	/// The club's transfer list (Game.g_clubdata_transferlist); with create it is made when missing,
	/// otherwise a missing list reads as empty.
	/// </summary>
	static List<int> TransferList(int clubId, bool create)
	{
		Dictionary<int, ListInt> lists = Game.instance.g_clubdata_transferlist;
		if (lists.ContainsKey(clubId) && lists[clubId] != null && lists[clubId].List != null)
			return lists[clubId].List;
		if (!create)
			return new List<int>();
		if (!lists.ContainsKey(clubId) || lists[clubId] == null)
			lists[clubId] = new ListInt();
		lists[clubId].List = new List<int>();
		return lists[clubId].List;
	}

	public static bool IsOnTransferList(int playerId)
	{
		return TransferList(Player.GetClubID(playerId), false).Contains(playerId);
	}

	/// <summary>
	/// Lists one of the managed club's players for sale; false when he cannot be sold now (banned
	/// after a recent move, on loan, or with a deal agreed).
	/// </summary>
	public static bool AddToTransferList(int playerId)
	{
		int clubId = Player.GetClubID(playerId);
		if (clubId == 0 || playerIsTransferBanned(playerId) || PlayerData.GetOnLoan(playerId) || getPendingTransfer(playerId, Now) != null)
			return false;
		List<int> list = TransferList(clubId, true);
		if (!list.Contains(playerId))
			list.Add(playerId);
		return true;
	}

	/// <summary>
	/// Takes the player off any club's transfer list; false when he was not on one.
	/// </summary>
	public static bool RemoveFromTransferList(int playerId)
	{
		bool removed = false;
		foreach (ListInt list in Game.instance.g_clubdata_transferlist.Values)
		{
			if (list != null && list.List != null)
				removed |= list.List.Remove(playerId);
		}
		return removed;
	}

	public static void removePlayerFromClubTransferList(int clubId, int playerId)
	{
		TransferList(clubId, false).Remove(playerId);
	}

	static TransferProfile GetProfile(int clubId)
	{
		if (!Game.instance.g_clubdata_transferprofile.ContainsKey(clubId))
			Game.instance.g_clubdata_transferprofile[clubId] = new TransferProfile();
		return Game.instance.g_clubdata_transferprofile[clubId];
	}

	/// <summary>
	/// A club's loan list is its transfer profile's loan candidates.
	/// </summary>
	public static bool IsOnLoanList(int playerId)
	{
		int clubId = Player.GetClubID(playerId);
		return Game.instance.g_clubdata_transferprofile.ContainsKey(clubId) && Game.instance.g_clubdata_transferprofile[clubId].loanCandidates.Contains(playerId);
	}

	public static bool AddToLoanList(int playerId)
	{
		int clubId = Player.GetClubID(playerId);
		if (clubId == 0 || PlayerData.GetOnLoan(playerId) || getPendingTransfer(playerId, Now) != null)
			return false;
		TransferProfile profile = GetProfile(clubId);
		if (!profile.loanCandidates.Contains(playerId))
			profile.loanCandidates.Add(playerId);
		return true;
	}

	public static bool RemoveFromLoanList(int playerId)
	{
		int clubId = Player.GetClubID(playerId);
		return Game.instance.g_clubdata_transferprofile.ContainsKey(clubId) && Game.instance.g_clubdata_transferprofile[clubId].loanCandidates.Remove(playerId);
	}

	public static void removePlayerFromLoanList(int playerId)
	{
		foreach (TransferProfile profile in Game.instance.g_clubdata_transferprofile.Values)
			profile.loanCandidates.Remove(playerId);
	}

	/// <summary>
	/// Clubs the computer runs in the chosen countries, which take part in the market.
	/// </summary>
	static List<int> MarketClubs()
	{
		int user = UserClubID;
		return Game.instance.g_ClubData.Keys.Where(c => c != user && Club.GetNumPlayers(c) > 0
			&& Game.instance.ChosenCountries.Contains(Club.GetAssociationID(c))).ToList();
	}

	/// <summary>
	/// Rebuilds the computer clubs' squad profiles, loan lists and transfer lists. Of the players
	/// outside a club's best (CONST_TRANSFERS_NUMBER_OF_TOP_PLAYERS), the young ones clearly below
	/// the best at their position are offered on loan to develop, and the rest that are not too
	/// good to let go are listed for sale (up to five). The managed club's lists are the user's and are only given a
	/// profile.
	/// </summary>
	static void RefreshClubLists()
	{
		int user = UserClubID;
		List<int> clubs = MarketClubs();
		if (user != 0)
			clubs.Add(user);
		int[] loanDifference = {
			Constants.CONST_TRANSFERS_RATING_DIFFERENCE_FOR_LOANS_KEEPERS, Constants.CONST_TRANSFERS_RATING_DIFFERENCE_FOR_LOANS_DEFENDERS,
			Constants.CONST_TRANSFERS_RATING_DIFFERENCE_FOR_LOANS_MIDFIELDERS, Constants.CONST_TRANSFERS_RATING_DIFFERENCE_FOR_LOANS_FORWARDS };

		foreach (int clubId in clubs)
		{
			List<int> ranked = RankedPlayers(clubId);
			TransferProfile profile = GetProfile(clubId);
			FillProfile(profile, ranked);
			if (clubId == user)
				continue;

			List<int> top = ranked.Take(Constants.CONST_TRANSFERS_NUMBER_OF_TOP_PLAYERS).ToList();
			int[] topAverage = { profile.topKeeperRatingAverage, profile.topDefenderRatingAverage, profile.topMidfielderRatingAverage, profile.topForwardRatingAverage };
			profile.loanCandidates = ranked.Where(p => !top.Contains(p) && !PlayerData.GetOnLoan(p)
				&& Player.GetAge(p) < Constants.CONST_TRANSFERS_BANDINGS_PLAYER_YOUNG_AGE
				&& Rating(p) <= topAverage[BasicPosition(p)] - loanDifference[BasicPosition(p)]).ToList();

			List<int> listed = ranked.Where(p => !top.Contains(p) && !profile.loanCandidates.Contains(p) && !PlayerData.GetOnLoan(p) && !playerIsTransferBanned(p)
				&& Rating(p) < (Player.GetAge(p) < Constants.CONST_TRANSFERS_BANDINGS_PLAYER_YOUNG_AGE ? Constants.CONST_TRANSFERS_TRANSFER_LIST_MAX_RATING_FOR_YOUNG_PLAYERS : Constants.CONST_TRANSFERS_TRANSFER_LIST_MAX_RATING))
				.Take(MAX_LISTED_PER_CLUB).ToList();
			List<int> list = TransferList(clubId, true);
			list.Clear();
			list.AddRange(listed);
		}
	}

	static void FillProfile(TransferProfile profile, List<int> ranked)
	{
		bool first = profile.originalNumPlayers == 0;
		profile.numPlayers = ranked.Count;
		profile.averageAge = ranked.Count > 0 ? (int)ranked.Average(p => Player.GetAge(p)) : 0;
		profile.nationalities = ranked.GroupBy(p => PlayerData.GetCountryDataID(p)).ToDictionary(g => g.Key, g => g.Count());
		profile.ratingBandings = new Dictionary<int, RatingBanding>();
		foreach (IGrouping<int, int> band in ranked.GroupBy(p => Player.GetRatingBanding(Rating(p))))
		{
			RatingBanding b = new RatingBanding();
			b.numKeepers = band.Count(p => BasicPosition(p) == 0);
			b.numDefenders = band.Count(p => BasicPosition(p) == 1);
			b.numMidfielders = band.Count(p => BasicPosition(p) == 2);
			b.numForwards = band.Count(p => BasicPosition(p) == 3);
			b.averageAge = (int)band.Average(p => Player.GetAge(p));
			b.nationalities = band.GroupBy(p => PlayerData.GetCountryDataID(p)).ToDictionary(g => g.Key, g => g.Count());
			profile.ratingBandings[band.Key] = b;
		}

		List<int> top = ranked.Take(Constants.CONST_TRANSFERS_NUMBER_OF_TOP_PLAYERS).ToList();
		Func<int, int> count = pos => top.Count(p => BasicPosition(p) == pos);
		Func<int, int> average = pos => count(pos) > 0 ? (int)top.Where(p => BasicPosition(p) == pos).Average(p => Rating(p)) : 0;
		profile.numTopKeepers = count(0);
		profile.numTopDefenders = count(1);
		profile.numTopMidfielders = count(2);
		profile.numTopForwards = count(3);
		profile.topKeeperRatingAverage = average(0);
		profile.topDefenderRatingAverage = average(1);
		profile.topMidfielderRatingAverage = average(2);
		profile.topForwardRatingAverage = average(3);
		profile.topPlayersRatingAverage = top.Count > 0 ? (int)top.Average(p => Rating(p)) : 0;

		if (first)
		{
			profile.originalNumPlayers = profile.numPlayers;
			profile.originalAverageAge = profile.averageAge;
			profile.originalNationalities = new Dictionary<int, int>(profile.nationalities);
			profile.originalRatingBandings = new Dictionary<int, RatingBanding>(profile.ratingBandings);
		}
	}

	#endregion

	#region Status checks

	/// <summary>
	/// A player who joined a club less than nine months ago cannot move again yet.
	/// </summary>
	public static bool playerIsTransferBanned(int playerId)
	{
		DateTime last = PlayerData.GetLastTransferDate(playerId);
		return last != DateTime.MinValue && Now < last.AddDays(Constants.CONST_TRANSFERS_PLAYER_TRANSFER_BAN_DAYS);
	}

	public static bool clubSquadCapReached(int clubId)
	{
		int incoming = GetInstance().pendingTransfers.List.Count(p => p.ClubIdNew == clubId);
		return Club.GetNumPlayers(clubId) + incoming >= Constants.CONST_SQUAD_CAP;
	}

	/// <summary>
	/// The player's deal agreed with another club and not completed by date.
	/// </summary>
	public static PendingTransfer getPendingTransfer(int playerId, DateTime date)
	{
		return GetInstance().pendingTransfers.List.FirstOrDefault(p => p.PlayersIn.Contains(playerId) && p.Date.Date >= date.Date);
	}

	/// <summary>
	/// Index of an open bid for the player from the club (-1 for any club), or -1.
	/// </summary>
	public static int getUnprocessedBidIndex(int playerId, int clubIdFrom)
	{
		return GetInstance().transferBids.FindIndex(b => b.playerid == playerId && (clubIdFrom == -1 || b.clubidfrom == clubIdFrom) && IsOpen(b));
	}

	/// <summary>
	/// Index of the bid with which the player has agreed to leave, or -1.
	/// </summary>
	public static int getImminentTransferBidIndex(int playerId)
	{
		return GetInstance().transferBids.FindIndex(b => b.playerid == playerId && (b.processed == Constants.CONST_TRANSFER_PROCESSED_ACCEPTED_TRANSFER_SOON || b.processed == Constants.CONST_TRANSFER_PROCESSED_ACCEPTED_TRANSFER_NOW));
	}

	public static TransferBid GetTransferBid(int clubIdFrom, int playerId)
	{
		int index = getUnprocessedBidIndex(playerId, clubIdFrom);
		return index != -1 ? GetInstance().transferBids[index] : null;
	}

	public static int getUnprocessedLoanBidIndex(int playerId, int clubIdFrom)
	{
		return GetInstance().loanBids.FindIndex(b => b.playerid == playerId && (clubIdFrom == -1 || b.clubidfrom == clubIdFrom) && b.processed == Constants.CONST_TRANSFER_UNPROCESSED);
	}

	public static LoanBid GetLoanBid(int clubIdFrom, int playerId)
	{
		int index = getUnprocessedLoanBidIndex(playerId, clubIdFrom);
		return index != -1 ? GetInstance().loanBids[index] : null;
	}

	public static bool HasMadeLoanBid(int clubId, int playerId)
	{
		return getUnprocessedLoanBidIndex(playerId, clubId) != -1;
	}

	public static int GetNumberActiveLoanInBids(int clubId)
	{
		return GetInstance().loanBids.Count(b => b.clubidfrom == clubId && b.processed == Constants.CONST_TRANSFER_UNPROCESSED);
	}

	#endregion

	#region Valuations

	/// <summary>
	/// Fee the selling club wants: the player's value, more for young players and great potential,
	/// less with a contract running out or when listed, double from a rival.
	/// </summary>
	static int RequiredFee(int playerId, int sellingClubId, int buyingClubId)
	{
		double fee = Player.GetValue(playerId, false, Now);
		int age = Player.GetAge(playerId);
		if (age < Constants.CONST_TRANSFERS_BANDINGS_PLAYER_YOUNG_AGE)
			fee *= Constants.CONST_TRANSFERS_YOUNG_PLAYER_MULTIPLIER;
		if (PlayerData.GetPotential(playerId) - Rating(playerId) >= Constants.CONST_TRANSFERS_GREAT_POTENTIAL_DIFFERENCE)
			fee *= Constants.CONST_TRANSFERS_GREAT_POTENTIAL_MULTIPLIER;
		if (Player.GetContract(playerId, Now) <= Constants.CONST_TRANSFERS_SHORT_CONTRACT_YEARS)
			fee *= 1 - Constants.CONST_TRANSFERS_SHORT_CONTRACT_MULTIPLIER;
		if (IsOnTransferList(playerId))
			fee *= Constants.CONST_TRANSFERS_REQUIRED_BID_TRANSFER_LISTED_ADJUSTMENT;
		if (Club.AreRivals(sellingClubId, buyingClubId))
			fee *= 1 + Constants.CONST_TRANSFERS_REQUIRED_BID_RIVALS_ADJUSTMENT;
		return RoundFee(fee);
	}

	/// <summary>
	/// How keen the player is to join the club; he talks at CONST_TRANSFERS_PLAYER_TALK_TO_CLUB_REQUIRED_SCORE
	/// and goes on loan at CONST_TRANSFERS_PLAYER_ACCEPT_LOAN_BID_SCORE. A stronger club draws him, a
	/// sideways or weaker one puts him off unless he is listed, unattached, past his best or near
	/// the end of his career.
	/// </summary>
	static int WillingnessScore(int playerId, int clubId)
	{
		int score = Constants.CONST_TRANSFERS_PLAYER_TALK_TO_CLUB_INITIAL_SCORE;
		int currentClub = Player.GetClubID(playerId);
		if (currentClub == 0)
		{
			score += Constants.CONST_TRANSFERS_FREE_AGENT_SCORE_ADJUSTMENT;
		}
		else
		{
			int diff = ClubRating(clubId) - ClubRating(currentClub);
			if (diff > 1)
				score += Constants.CONST_TRANSFERS_NEW_CLUB_AVERAGE_HIGHER_SCORE_ADJUSTMENT;
			else if (diff >= -1)
				score -= Constants.CONST_TRANSFERS_NEW_CLUB_AVERAGE_EQUAL_SCORE_ADJUSTMENT;
			else
				score -= Constants.CONST_TRANSFERS_NEW_CLUB_AVERAGE_LOWER_SCORE_ADJUSTMENT * (1 - diff / 2);
		}
		int age = Player.GetAge(playerId);
		int pastPeak = age - Player.GetDeclineAge(playerId);
		if (pastPeak >= Constants.CONST_TRANSFERS_PLAYER_WELL_PAST_PEAK_NUM_YEARS)
			score += Constants.CONST_TRANSFERS_PLAYER_WELL_PAST_PEAK_SCORE_ADJUSTMENT;
		else if (pastPeak >= 0 && pastPeak <= Constants.CONST_TRANSFERS_PLAYER_JUST_PAST_PEAK_NUM_YEARS)
			score += Constants.CONST_TRANSFERS_PLAYER_JUST_PAST_PEAK_SCORE_ADJUSTMENT;
		if (Player.GetRetirementAge(playerId) - age <= Constants.CONST_TRANSFERS_PLAYER_CLOSE_TO_RETIREMENT_YEARS)
			score += Constants.CONST_TRANSFERS_PLAYER_CLOSE_TO_RETIREMENT_SCORE_ADJUSTMENT;
		if (IsOnTransferList(playerId) || IsOnLoanList(playerId))
			score += Constants.CONST_TRANSFERS_PLAYER_LISTED_SCORE_ADJUSTMENT;
		if (currentClub != 0 && Club.GetDivision(clubId) == 0 && Club.GetDivision(currentClub) != 0)
			score += Constants.CONST_TRANSFERS_TOP_DIVISION_TOP_COUNTRY_ADJUSTMENT;
		return score;
	}

	/// <summary>
	/// Weekly wage the player asks of the club: what that club would pay a player of his level, or
	/// a tenth more than he earns now, plus up to a quarter for his own ambition.
	/// </summary>
	public static double getPlayerWageDemands(int playerId, int clubId)
	{
		double demand = Player.CalcWages(playerId, clubId, Now);
		if (Player.GetClubID(playerId) != 0)
			demand = Math.Max(demand, Player.GetWages(playerId, 0, Now) * 1.1);
		double ambition = Seeded(playerId, clubId, () => Game.instance.Random.GetRand(0, 25));
		return Math.Max(100, Math.Round(demand * (1 + ambition / 100d) / 10) * 10);
	}

	/// <summary>
	/// Most the club will pay the player a week: the demand and twice the squad's average, with a
	/// quarter on top to negotiate with.
	/// </summary>
	public static double getWageBudget(double expectedWage, int clubAverageWage)
	{
		return Math.Round(Math.Max(expectedWage, clubAverageWage * 2d) * 1.25 / 10) * 10;
	}

	/// <summary>
	/// The assistant's view of the bid on one of the managed club's players: the offer against his
	/// value, his place in the squad, and his age and prospects. Keys run from 0.
	/// </summary>
	public static Dictionary<int, List<string>> getAssistantManagerReport(int playerId)
	{
		Dictionary<int, List<string>> report = new Dictionary<int, List<string>>();
		Dictionary<string, string> values = new Dictionary<string, string>() { { "Player Name", Player.GetName(playerId) } };
		int clubId = Player.GetClubID(playerId);
		float value = Player.GetValue(playerId, false, Now);
		int bidIndex = getUnprocessedBidIndex(playerId, -1);
		int loanIndex = getUnprocessedLoanBidIndex(playerId, -1);
		string key;

		if (bidIndex != -1)
		{
			int amount = GetInstance().transferBids[bidIndex].amount;
			values["Amount"] = Helpers.GetValueText(amount, true);
			key = amount >= value * 1.2f ? "assistant-bid-above-value" : amount >= value * 0.9f ? "assistant-bid-fair" : "assistant-bid-below-value";
		}
		else
		{
			values["Amount"] = loanIndex != -1 ? Helpers.GetValueText(GetInstance().loanBids[loanIndex].monthlyfee, true) : string.Empty;
			key = "assistant-loan-fee";
		}
		report[0] = new List<string>() { Translation.TemplateReplace(Translation.GetText(key), values) };

		key = IsTopPlayer(playerId, clubId, 11) ? "assistant-key-player"
			: IsTopPlayer(playerId, clubId, Constants.CONST_TRANSFERS_NUMBER_OF_TOP_PLAYERS) ? "assistant-squad-player" : "assistant-fringe-player";
		report[1] = new List<string>() { Translation.TemplateReplace(Translation.GetText(key), values) };

		int age = Player.GetAge(playerId);
		if (age < Constants.CONST_TRANSFERS_BANDINGS_PLAYER_YOUNG_AGE && PlayerData.GetPotential(playerId) - Rating(playerId) >= Constants.CONST_TRANSFERS_GREAT_POTENTIAL_DIFFERENCE)
			report[2] = new List<string>() { Translation.TemplateReplace(Translation.GetText("assistant-hot-prospect"), values) };
		else if (age > Player.GetDeclineAge(playerId))
			report[2] = new List<string>() { Translation.TemplateReplace(Translation.GetText("assistant-past-peak"), values) };
		return report;
	}

	#endregion

	#region The managed club's bids

	/// <summary>
	/// Bids for another club's player; the club answers the next day. A bid after a "too low" answer
	/// replaces the earlier one.
	/// </summary>
	public static bool placeTransferBid(int clubIdFrom, int playerId, int amount)
	{
		int clubIdTo = Player.GetClubID(playerId);
		if (clubIdTo == 0 || clubIdTo == clubIdFrom || amount <= 0 || clubSquadCapReached(clubIdFrom))
			return false;

		TransferBid bid = GetInstance().transferBids.FirstOrDefault(b => b.playerid == playerId && b.clubidfrom == clubIdFrom && InPlay(b));
		if (bid == null)
		{
			bid = new TransferBid() { clubidfrom = clubIdFrom, playerid = playerId, previousOffer = 0 };
			GetInstance().transferBids.Add(bid);
		}
		else
		{
			bid.previousOffer = bid.amount;
			bid.negotiationcount++;
		}
		bid.clubidto = clubIdTo;
		bid.amount = amount;
		bid.date = Now;
		bid.processed = Constants.CONST_TRANSFER_UNPROCESSED;
		Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_SENT, new object[] { playerId, clubIdTo, amount });
		return true;
	}

	public static void withdrawTransferBid(int playerId)
	{
		GetInstance().transferBids.RemoveAll(b => b.playerid == playerId && b.clubidfrom == UserClubID && InPlay(b));
	}

	public static void placeLoanBid(int clubIdFrom, int playerId, int monthlyFee, int duration)
	{
		int clubIdTo = Player.GetClubID(playerId);
		if (clubIdTo == 0 || clubIdTo == clubIdFrom || HasMadeLoanBid(clubIdFrom, playerId))
			return;
		GetInstance().loanBids.Add(new LoanBid() { clubidfrom = clubIdFrom, clubidto = clubIdTo, playerid = playerId, date = Now, monthlyfee = monthlyFee, duration = duration, processed = Constants.CONST_TRANSFER_UNPROCESSED });
		Messages.Add(Constants.CONST_MESSAGE_TYPE_LOAN_BID_SENT, new object[] { playerId, clubIdTo, monthlyFee, duration });
	}

	public static void withdrawLoanBid(int playerId)
	{
		GetInstance().loanBids.RemoveAll(b => b.playerid == playerId && b.clubidfrom == UserClubID && b.processed == Constants.CONST_TRANSFER_UNPROCESSED);
	}

	/// <summary>
	/// Offers the player a contract once his club has accepted the fee (or straight away for a free
	/// agent). He answers the next day; an accepted contract makes the deal.
	/// </summary>
	public static void confirmContractOffer(int playerId, int transferValue, int wages, int signOnFee, int signOnFeeInstallments, int sellOnPercentage, int contractDuration)
	{
		int clubId = UserClubID;
		TransferBid bid = GetTransferBid(clubId, playerId);
		if (bid == null)
			return;
		if (bid.contract == null)
			bid.contract = new ContractInfo();
		if (bid.contract.wagespw > 0)
			bid.contract.previeousOffer = bid.contract.wagespw;
		bid.contract.wagespw = wages;
		bid.contract.signingFee = signOnFee;
		bid.contract.negotiationCount++;
		if (transferValue > 0)
			bid.amount = transferValue;
		bid.sellonpercentage = sellOnPercentage;
		bid.processed = Constants.CONST_TRANSFER_PROCESSED_ACCEPTED;
		bid.date = Now;
		DeleteMessages(Constants.CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_REJECTED, playerId, 0);
	}

	/// <summary>
	/// The selling club's answer to the managed club's bid.
	/// </summary>
	static void AnswerBid(TransferBid bid)
	{
		int playerId = bid.playerid, seller = bid.clubidto;
		bool listed = IsOnTransferList(playerId);
		int required = RequiredFee(playerId, seller, bid.clubidfrom);

		if (Player.GetClubID(playerId) != seller || PlayerData.GetOnLoan(playerId) || playerIsTransferBanned(playerId) || getPendingTransfer(playerId, Now) != null)
			bid.processed = Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_NO_REASON_GIVEN;
		else if (Club.AreRivals(seller, bid.clubidfrom) && !listed)
			bid.processed = Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_SELL_TO_RIVALS;
		else if (!listed && IsTopPlayer(playerId, seller, 11) && bid.amount < required * 2)
			bid.processed = Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_IMPORTANT_PLAYER;
		else if (bid.amount >= required)
			bid.processed = Constants.CONST_TRANSFER_PROCESSED_ACCEPTED;
		else if (bid.negotiationcount >= MAX_NEGOTIATIONS)
			bid.processed = Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_NO_MORE_NEGOTIATIONS;
		else
		{
			bid.processed = Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_BID_TOO_LOW;
			bid.suggestedAmount = required;
		}

		if (bid.processed == Constants.CONST_TRANSFER_PROCESSED_ACCEPTED && WillingnessScore(playerId, bid.clubidfrom) < Constants.CONST_TRANSFERS_PLAYER_TALK_TO_CLUB_REQUIRED_SCORE)
		{
			// The clubs agree but the player will not talk to the managed club.
			bid.processed = Constants.CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_CLUB_RATING;
			Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_ACCEPTED_PLAYER_REJECT, new object[] { playerId, bid.clubidfrom });
		}
		else if (bid.processed == Constants.CONST_TRANSFER_PROCESSED_ACCEPTED)
			Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_NEGOTIATIONS, new object[] { playerId, seller, bid.amount });
		else
			Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_REJECTED, new object[] { playerId, seller, bid.processed, bid.processed == Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_BID_TOO_LOW ? bid.suggestedAmount : 0 });
	}

	/// <summary>
	/// The player's answer to the managed club's contract offer.
	/// </summary>
	static void AnswerContract(TransferBid bid)
	{
		int playerId = bid.playerid, clubId = bid.clubidfrom;
		ContractInfo contract = bid.contract;
		if (contract.demandedWages <= 0)
			contract.demandedWages = (int)getPlayerWageDemands(playerId, clubId);
		int reason = -1;

		// A free agent is asked for the first time here; a player with a club agreed to talk when
		// his club accepted the fee.
		if (bid.clubidto == 0 && WillingnessScore(playerId, clubId) < Constants.CONST_TRANSFERS_PLAYER_TALK_TO_CLUB_REQUIRED_SCORE)
		{
			bid.processed = Constants.CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_CLUB_RATING;
			reason = Constants.CONST_TRANSFER_CONTRACT_REJECT_REASON_NEGOTIATIONS;
		}
		else if (contract.wagespw >= contract.demandedWages * 0.95)
		{
			bid.processed = Constants.CONST_TRANSFER_PROCESSED_ACCEPTED_TRANSFER_SOON;
			CreatePending(playerId, bid.clubidto, clubId, bid.clubidto == 0 ? 0 : bid.amount, contract);
			Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_ACCEPTED, new object[] { playerId, clubId, contract.wagespw });
		}
		else if (contract.negotiationCount >= MAX_NEGOTIATIONS)
		{
			bid.processed = Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_NO_MORE_NEGOTIATIONS;
			reason = Constants.CONST_TRANSFER_CONTRACT_REJECT_REASON_NEGOTIATIONS;
		}
		else
		{
			bid.processed = Constants.CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_CONTRACT;
			reason = contract.wagespw < contract.demandedWages / 2 ? Constants.CONST_TRANSFER_CONTRACT_REJECT_REASON_INSULTED : Constants.CONST_TRANSFER_CONTRACT_REJECT_REASON_WAGES;
		}

		if (reason != -1)
			Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_REJECTED, new object[] { playerId, clubId, reason, reason == Constants.CONST_TRANSFER_CONTRACT_REJECT_REASON_WAGES ? contract.demandedWages : 0 });
	}

	/// <summary>
	/// The club's answer to the managed club's loan bid: a player it does not rely on goes for a
	/// fee of at least half his wages, if he is willing.
	/// </summary>
	static void AnswerLoanBid(LoanBid bid)
	{
		int playerId = bid.playerid, parent = bid.clubidto;
		bool available = IsOnLoanList(playerId) || !IsTopPlayer(playerId, parent, Constants.CONST_TRANSFERS_NUMBER_OF_TOP_PLAYERS);
		bool feeOk = bid.monthlyfee * 12 >= Player.GetWages(playerId, parent, Now) * 26;
		bool ok = Player.GetClubID(playerId) == parent && !PlayerData.GetOnLoan(playerId) && available && feeOk
			&& IsInsideTransferWindow(Club.GetAssociationID(bid.clubidfrom), Now)
			&& WillingnessScore(playerId, bid.clubidfrom) >= Constants.CONST_TRANSFERS_PLAYER_ACCEPT_LOAN_BID_SCORE;

		if (ok)
		{
			bid.processed = Constants.CONST_TRANSFER_PROCESSED_ACCEPTED;
			StartLoan(playerId, parent, bid.clubidfrom, bid.duration);
			Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFERS_LOAN_BID_ACCEPTED, new object[] { playerId, parent });
		}
		else
		{
			bid.processed = available ? Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_BID_TOO_LOW : Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_IMPORTANT_PLAYER;
			Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFERS_LOAN_BID_REJECTED, new object[] { playerId, parent });
		}
	}

	#endregion

	#region Bids for the managed club's players

	/// <summary>
	/// The managed club accepts a bid for one of its players. The buying club, which only bids for
	/// players willing to join it, gives him the wages he asks; the move completes at once with completeNow, otherwise when the buyer's window is
	/// open.
	/// </summary>
	public static void acceptTransferBid(TransferBid bid, bool completeNow)
	{
		if (bid == null)
			return;
		int playerId = bid.playerid;
		ContractInfo contract = new ContractInfo() { wagespw = (int)getPlayerWageDemands(playerId, bid.clubidfrom) };
		contract.demandedWages = contract.wagespw;
		bid.contract = contract;
		if (completeNow)
		{
			bid.processed = Constants.CONST_TRANSFER_PROCESSED_ACCEPTED_FINALISED;
			transferPlayer(playerId, bid.clubidto, bid.clubidfrom, bid.amount, true);
		}
		else
		{
			bid.processed = Constants.CONST_TRANSFER_PROCESSED_ACCEPTED_TRANSFER_SOON;
			CreatePending(playerId, bid.clubidto, bid.clubidfrom, bid.amount, contract);
		}

		// Other clubs' bids for him lapse.
		foreach (TransferBid other in GetInstance().transferBids.Where(b => b != bid && b.playerid == playerId && InPlay(b)))
			other.processed = Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_HAD_BETTER_OFFER;
	}

	/// <summary>
	/// The managed club turns a bid down. reason is a ContractSearch.RejectReasons value; with
	/// BidTooLow and a counter offer the bidding club may come back with that fee.
	/// </summary>
	public static void rejectTransferBid(TransferBid bid, int reason, float counterBid)
	{
		if (bid == null)
			return;
		bid.processed = reason;
		bid.previousOffer = bid.amount;
		bid.suggestedAmount = reason == Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_BID_TOO_LOW && counterBid > 0 ? (int)counterBid : 0;
		bid.date = Now;
	}

	public static void acceptLoanBid(LoanBid bid)
	{
		if (bid == null || Player.GetClubID(bid.playerid) != bid.clubidto)
			return;
		bid.processed = Constants.CONST_TRANSFER_PROCESSED_ACCEPTED;
		StartLoan(bid.playerid, bid.clubidto, bid.clubidfrom, bid.duration);
	}

	public static void rejectLoanBid(LoanBid bid)
	{
		if (bid != null)
			bid.processed = Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_NO_REASON_GIVEN;
	}

	/// <summary>
	/// Drops the open bids for the player (from one club, or every club with 0).
	/// </summary>
	public static void removeUnprocessedTransferBids(int playerId, int clubIdFrom)
	{
		GetInstance().transferBids.RemoveAll(b => b.playerid == playerId && (clubIdFrom == 0 || b.clubidfrom == clubIdFrom) && InPlay(b));
	}

	/// <summary>
	/// Called when the manager leaves the club: its agreed deals fall through.
	/// </summary>
	public static void RemovePendingTransfersForClub(int clubId, bool sendMessages)
	{
		Transfers t = GetInstance();
		foreach (PendingTransfer p in t.pendingTransfers.List.Where(p => p.ClubIdOld == clubId || p.ClubIdNew == clubId).ToList())
		{
			t.pendingTransfers.List.Remove(p);
			foreach (int playerId in p.PlayersIn)
			{
				PlayerData.SetPendingTransferExists(playerId, false);
				foreach (TransferBid bid in t.transferBids.Where(b => b.playerid == playerId && b.processed == Constants.CONST_TRANSFER_PROCESSED_ACCEPTED_TRANSFER_SOON))
					bid.processed = Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_NO_REASON_GIVEN;
				if (sendMessages)
					Messages.Add(Constants.CONST_MESSAGE_TYPE_PENDING_TRANSFER_FALLEN_THROUGH, new object[] { playerId, p.ClubIdOld, p.ClubIdNew });
			}
		}
	}

	/// <summary>
	/// Releases one of the managed club's players. Players rated above
	/// CONST_TRANSFERS_RELEASE_FREE_MAX_RATING are paid half of what is left of their contract.
	/// </summary>
	public static bool ReleasePlayer(int playerId)
	{
		int clubId = Player.GetClubID(playerId);
		ManagedClub user = UserClub;
		if (clubId == 0 || PlayerData.GetOnLoan(playerId) || getPendingTransfer(playerId, Now) != null)
			return false;
		int compensation = Rating(playerId) > Constants.CONST_TRANSFERS_RELEASE_FREE_MAX_RATING
			? Player.GetWages(playerId, clubId, Now) * 52 * Player.GetContract(playerId, Now) / 2 : 0;
		if (user != null && user.ClubID == clubId && user.Balance < compensation)
			return false;

		removeUnprocessedTransferBids(playerId, 0);
		GetInstance().loanBids.RemoveAll(b => b.playerid == playerId && b.processed == Constants.CONST_TRANSFER_UNPROCESSED);
		if (user != null && user.ClubID == clubId && compensation > 0)
			AddMoney(user, -compensation, false);
		transferPlayer(playerId, clubId, 0, 0, true);
		Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFERS_PLAYER_RELEASED, new object[] { playerId, clubId, compensation });
		return true;
	}

	/// <summary>
	/// Brings one of the managed club's loaned-out players back; not in the first four weeks.
	/// </summary>
	public static bool RecallPlayerFromLoan(int playerId)
	{
		int index = getPlayersLoanIndex(playerId, Now);
		if (index == -1)
			return false;
		Transfer loan = Game.instance.g_transferhistory[index];
		DateTime start = loan.Date == DateTime.MinValue ? Game.instance.StartDate : loan.Date;
		if (loan.ClubIDOld != UserClubID || (Now - start).TotalDays < LOAN_RECALL_MIN_DAYS)
			return false;
		EndLoan(loan, Now);
		Messages.Add(Constants.CONST_MESSAGE_TYPE_PLAYER_RECALLED_FROM_LOAN, new object[] { playerId, loan.ClubIDNew });
		return true;
	}

	#endregion

	#region Pending transfers

	static void CreatePending(int playerId, int clubIdOld, int clubIdNew, int amount, ContractInfo contract)
	{
		PendingTransfer p = new PendingTransfer() { ClubIdOld = clubIdOld, ClubIdNew = clubIdNew, Amount = amount, Date = GetCompletionDate(clubIdNew), Contract = contract ?? new ContractInfo() };
		p.PlayersIn.Add(playerId);
		GetInstance().pendingTransfers.List.Add(p);
		PlayerData.SetPendingTransferExists(playerId, true);
		int user = UserClubID;
		if (user != 0 && (user == clubIdNew || user == clubIdOld))
		{
			int type = user == clubIdNew ? Constants.CONST_MESSAGE_TYPE_INCOMING_PENDING_TRANSFER_CREATED : Constants.CONST_MESSAGE_TYPE_OUTGOING_PENDING_TRANSFER_CREATED;
			Messages.Add(type, new object[] { playerId, clubIdOld, clubIdNew, amount, p.Date });
		}
	}

	/// <summary>
	/// Completes the deals due today. A deal falls through when the player has moved meanwhile, or
	/// when the managed club cannot pay the fee and signing-on fee.
	/// </summary>
	static void CompletePendingTransfers()
	{
		Transfers t = GetInstance();
		ManagedClub user = UserClub;
		int userClub = UserClubID;
		foreach (PendingTransfer p in t.pendingTransfers.List.Where(p => p.Date <= Now).ToList())
		{
			t.pendingTransfers.List.Remove(p);
			int playerId = p.PlayersIn[0];
			PlayerData.SetPendingTransferExists(playerId, false);
			TransferBid bid = t.transferBids.FirstOrDefault(b => b.playerid == playerId && b.clubidfrom == p.ClubIdNew && b.processed == Constants.CONST_TRANSFER_PROCESSED_ACCEPTED_TRANSFER_SOON);
			bool involved = userClub != 0 && (userClub == p.ClubIdNew || userClub == p.ClubIdOld);

			if (Player.GetClubID(playerId) != p.ClubIdOld || PlayerData.GetOnLoan(playerId))
			{
				if (bid != null) bid.processed = Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_NO_REASON_GIVEN;
				if (involved)
					Messages.Add(Constants.CONST_MESSAGE_TYPE_PENDING_TRANSFER_FALLEN_THROUGH, new object[] { playerId, p.ClubIdOld, p.ClubIdNew });
				continue;
			}
			if (userClub != 0 && userClub == p.ClubIdNew && user.Balance < p.Amount + p.Contract.signingFee)
			{
				if (bid != null) bid.processed = Constants.CONST_TRANSFER_PROCESSED_INSUFFICIENT_FUNDS;
				Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_FAILED_LACK_OF_FUNDS, new object[] { playerId, p.ClubIdOld, p.Amount });
				continue;
			}

			transferPlayer(playerId, p.ClubIdOld, p.ClubIdNew, p.Amount, false);
			if (bid != null) bid.processed = Constants.CONST_TRANSFER_PROCESSED_ACCEPTED_FINALISED;
			if (userClub != 0 && userClub == p.ClubIdNew)
			{
				if (p.Contract.wagespw > 0)
					user.PlayerStatus[playerId].wages = p.Contract.wagespw;
				if (p.Contract.signingFee > 0)
					AddMoney(user, -p.Contract.signingFee, false);
			}
			if (involved)
				Messages.Add(Constants.CONST_MESSAGE_TYPE_PENDING_TRANSFER_COMPLETED, new object[] { playerId, p.ClubIdOld, p.ClubIdNew, p.Amount });
			foreach (TransferBid other in t.transferBids.Where(b => b != bid && b.playerid == playerId && InPlay(b)))
				other.processed = Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_HAD_BETTER_OFFER;
		}
	}

	#endregion

	#region Respawned players

	/// <summary>
	/// Creates a young player for the position (a position mask) from a player of that position
	/// (and one that fits, when given) and gives him to the club; rating 0 keeps the rating the
	/// respawn gets. Returns his id, or 0.
	/// </summary>
	public static int giveRespawnToClub(int clubId, int positionMask, int rating, Func<int, bool> fits = null)
	{
		Game game = Game.instance;
		if (!Club.Exists(clubId) || Club.GetNumPlayers(clubId) >= Constants.CONST_MAX_SQUADSIZE)
			return 0;
		List<int> templates = game.g_PlayerData.Keys.Where(p => (PlayerData.GetPosition(p) & positionMask) != 0 && !PlayerData.IsRespawn(p) && (fits == null || fits(p))).ToList();
		if (templates.Count == 0)
			return 0;

		int template = templates[game.Random.GetRand(templates.Count - 1)];
		bool templateRespawned = game.g_PlayerData[template].IsRespawned;
		int age = 18 + game.Random.GetRand(3);
		int playerId = Generator.RespawnPlayer(template, game.CurrentDate, age, Club.GetCountryDataID(clubId), -1);
		// The copy is not a retirement respawn, so the template stays free to be respawned.
		game.g_PlayerData[template].IsRespawned = templateRespawned;
		if (playerId == 0)
			return 0;
		if (rating > 0)
		{
			game.g_PlayerData[playerId].Rating = rating;
			game.g_PlayerData[playerId].Potential = Math.Max(rating, game.g_PlayerData[playerId].Potential);
		}

		MovePlayer(playerId, 0, clubId);
		AddHistory(playerId, clubId, 0, Constants.CONST_TRANSFER_RESPAWN_AMOUNT, game.CurrentDate);
		return playerId;
	}

	public static int giveRespawnToManagedClub(int clubId, int positionMask)
	{
		return giveRespawnToClub(clubId, positionMask, 0);
	}

	/// <summary>
	/// Tops up a squad short of players; false when the club is already full.
	/// </summary>
	public static bool RespawnPlayerForClub(int clubId, Constants.PlayerPosition position)
	{
		if (Club.GetNumPlayers(clubId) >= Constants.CONST_SQUAD_CAP)
			return false;
		return giveRespawnToClub(clubId, (int)position, 0) != 0;
	}

	#endregion

	#region Daily processing

	/// <summary>
	/// Tells the manager about his players nearing retirement, once per player.
	/// </summary>
	public static void SendPlayerRetirementWarningMessages()
	{
		ManagedClub user = UserClub;
		if (user == null || user.ClubID == 0)
			return;
		foreach (int playerId in Club.GetPlayers(user.ClubID))
		{
			PlayerStatusInfo status = Player.GetStatus(playerId);
			if (status != null && !status.retirementWarned && Player.GetRetirementAge(playerId) - Player.GetAge(playerId) <= 1)
			{
				status.retirementWarned = true;
				Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFERS_PLAYER_RETIRING_SOON, new object[] { playerId, user.ClubID });
			}
		}
	}

	/// <summary>
	/// Runs the transfer market: completes the deals due, gives the answers to the managed club's
	/// bids, offers and loan bids of the day before, lets the computer clubs answer counter offers,
	/// ends loans, and once a day (inside the windows) has the computer clubs bid for the managed
	/// club's players and trade among themselves. True when the manager got news.
	/// </summary>
	public static bool Process()
	{
		Transfers t = GetInstance();
		int messages = Inbox.Count;
		int user = UserClubID;
		DateTime today = Now.Date;

		CompletePendingTransfers();

		foreach (TransferBid bid in t.transferBids.Where(b => b.date.Date < today).ToList())
		{
			if (bid.clubidfrom == user && user != 0)
			{
				if (bid.processed == Constants.CONST_TRANSFER_UNPROCESSED)
					AnswerBid(bid);
				else if (bid.processed == Constants.CONST_TRANSFER_PROCESSED_ACCEPTED && bid.contract != null && bid.contract.wagespw > 0)
					AnswerContract(bid);
				else if (bid.processed == Constants.CONST_TRANSFER_PROCESSED_ACCEPTED && (Now - bid.date).TotalSeconds > Constants.CONST_TRANSFERS_BID_RESPONSE_DEADLINE_SECS)
				{
					// No contract offered in time: the selling club calls the deal off.
					bid.processed = Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_DEADLINE_PASSED;
					DeleteMessages(Constants.CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_NEGOTIATIONS, bid.playerid, 0);
				}
			}
			else if (bid.clubidto == user && user != 0)
			{
				if (bid.processed == Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_BID_TOO_LOW && bid.suggestedAmount > 0)
					AnswerCounterOffer(bid);
				else if (bid.processed == Constants.CONST_TRANSFER_UNPROCESSED && (Now - bid.date).TotalSeconds > Constants.CONST_TRANSFERS_BID_RESPONSE_DEADLINE_SECS)
				{
					bid.processed = Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_DEADLINE_PASSED;
					DeleteMessages(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_RECEIVED, bid.playerid, 1);
				}
			}
		}
		foreach (LoanBid bid in t.loanBids.Where(b => b.processed == Constants.CONST_TRANSFER_UNPROCESSED && b.clubidfrom == user && b.date.Date < today).ToList())
			AnswerLoanBid(bid);

		// Loans that have run their time.
		List<Transfer> history = Game.instance.g_transferhistory;
		foreach (Transfer loan in history.Where(l => l.Amount == Constants.CONST_TRANSFER_LOAN_AMOUNT && l.LoanEndDate != DateTime.MinValue && l.LoanEndDate <= Now
			&& PlayerData.GetOnLoan(l.PlayersIn[0])).ToList())
		{
			if (getPlayersLoanIndex(loan.PlayersIn[0], loan.LoanEndDate.AddSeconds(-1)) == history.IndexOf(loan))
				EndLoan(loan, loan.LoanEndDate);
		}

		if (t.lastDailyRun.Date != today)
		{
			bool first = t.lastDailyRun == DateTime.MinValue;
			t.lastDailyRun = Now;
			if (first || Now.DayOfWeek == DayOfWeek.Monday)
				RefreshClubLists();
			if (Now.Day == 1)
			{
				ChargeLoanFees();
				SendPlayerRetirementWarningMessages();
			}
			if (user != 0 && TransferWindowClosesToday(Club.GetAssociationID(user)))
				SendTransferWindowInfoMessages(Club.GetAssociationID(user));
			RunMarket();
			// Closed bids are kept a while for the screens, then dropped; so are the bids of a club
			// the manager has left.
			t.transferBids.RemoveAll(b => b.processed != Constants.CONST_TRANSFER_PROCESSED_ACCEPTED_TRANSFER_SOON && ((!IsOpen(b) && b.date < Now.AddDays(-CLOSED_BID_KEEP_DAYS)) || (b.clubidfrom != user && b.clubidto != user)));
			t.loanBids.RemoveAll(b => b.processed != Constants.CONST_TRANSFER_PROCESSED_ACCEPTED && ((b.processed != Constants.CONST_TRANSFER_UNPROCESSED && b.date < Now.AddDays(-CLOSED_BID_KEEP_DAYS)) || (b.clubidfrom != user && b.clubidto != user)));
		}

		return Inbox.Count != messages;
	}

	/// <summary>
	/// Monthly loan fees between the managed club and the clubs it has loans with.
	/// </summary>
	static void ChargeLoanFees()
	{
		ManagedClub user = UserClub;
		if (user == null || user.ClubID == 0)
			return;
		foreach (LoanBid bid in GetInstance().loanBids.Where(b => b.processed == Constants.CONST_TRANSFER_PROCESSED_ACCEPTED && PlayerData.GetOnLoan(b.playerid)))
		{
			if (bid.clubidfrom == user.ClubID)
				AddMoney(user, -bid.monthlyfee, false);
			else if (bid.clubidto == user.ClubID)
				AddMoney(user, bid.monthlyfee, false);
		}
	}

	/// <summary>
	/// The bidding club's answer to the managed club's counter offer: it pays up to what it thinks
	/// the player is worth to it, otherwise it walks away.
	/// </summary>
	static void AnswerCounterOffer(TransferBid bid)
	{
		double limit = Player.GetValue(bid.playerid, false, Now) * (Club.GetRichOwners(bid.clubidfrom) ? 1.6 : 1.3);
		if (bid.suggestedAmount <= limit && bid.negotiationcount < MAX_NEGOTIATIONS && Player.GetClubID(bid.playerid) == bid.clubidto)
		{
			bid.previousOffer = bid.amount;
			bid.amount = bid.suggestedAmount;
			bid.suggestedAmount = 0;
			bid.negotiationcount++;
			bid.processed = Constants.CONST_TRANSFER_UNPROCESSED;
			bid.date = Now;
			Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_RECEIVED, new object[] { bid.clubidfrom, bid.playerid, bid.amount });
		}
		else
		{
			bid.processed = Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_NO_MORE_NEGOTIATIONS;
			Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_WITHDRAWN, new object[] { bid.playerid, bid.clubidfrom });
		}
	}

	static void RunMarket()
	{
		Game game = Game.instance;
		List<int> clubs = MarketClubs().Where(c => IsInsideTransferWindow(Club.GetAssociationID(c), Now)).ToList();
		if (clubs.Count == 0)
			return;
		int user = UserClubID;
		if (user != 0 && IsInsideTransferWindow(Club.GetAssociationID(user), Now))
		{
			BidForUserPlayer(clubs);
			LoanBidForUserPlayer(clubs);
		}
		for (int i = 0; i < AI_DEALS_PER_DAY && clubs.Count > 1; i++)
			ComputerDeal(clubs);
	}

	/// <summary>
	/// A computer club bids for one of the managed club's listed players, or for one of its stars;
	/// at most CONST_TRANSFERS_MANAGED_CLUB_MAX_BIDS_RECEIEVED a week, and one bid for a player at a
	/// time (the manager answers "the" bid for a player: the inbox and profile find it by player).
	/// </summary>
	static void BidForUserPlayer(List<int> clubs)
	{
		Game game = Game.instance;
		int user = UserClubID;
		Transfers t = GetInstance();
		if (t.transferBids.Count(b => b.clubidto == user && b.date > Now.AddDays(-7 * Constants.CONST_TRANSFERS_MANAGED_CLUB_MAX_BIDS_RECEIVED_WEEKS)) >= Constants.CONST_TRANSFERS_MANAGED_CLUB_MAX_BIDS_RECEIEVED)
			return;

		List<int> candidates = Club.GetPlayers(user).Where(p => !PlayerData.GetOnLoan(p) && !playerIsTransferBanned(p) && getPendingTransfer(p, Now) == null
			&& !t.transferBids.Any(b => b.playerid == p && InPlay(b))
			&& (IsOnTransferList(p) ? game.Random.GetRand(3) == 0 : Rating(p) >= Constants.CONST_TRANSFER_UNMANAGED_BID_RATING_THRESHOLD && game.Random.GetRand(19) == 0)).ToList();
		for (int n = 0; n < Constants.CONST_TRANSFERS_MANAGED_CLUB_MAX_BIDS_PER_RUN && candidates.Count > 0; n++)
		{
			int playerId = candidates[game.Random.GetRand(candidates.Count - 1)];
			candidates.Remove(playerId);
			int rating = Rating(playerId);
			List<int> buyers = clubs.Where(c => ClubRating(c) >= rating - 8 && !clubSquadCapReached(c)
				&& WillingnessScore(playerId, c) >= Constants.CONST_TRANSFERS_PLAYER_TALK_TO_CLUB_REQUIRED_SCORE).ToList();
			if (buyers.Count == 0)
				continue;
			int buyer = buyers[game.Random.GetRand(buyers.Count - 1)];
			double fee = Player.GetValue(playerId, false, Now) * (IsOnTransferList(playerId) ? Constants.CONST_TRANSFERS_REQUIRED_BID_TRANSFER_LISTED_ADJUSTMENT : 1.0) * game.Random.GetRand(0.9, 1.2);
			TransferBid bid = new TransferBid() { clubidfrom = buyer, clubidto = user, playerid = playerId, date = Now, amount = RoundFee(fee), processed = Constants.CONST_TRANSFER_UNPROCESSED };
			t.transferBids.Add(bid);
			Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_RECEIVED, new object[] { buyer, playerId, bid.amount });
		}
	}

	/// <summary>
	/// A weaker computer club asks to borrow one of the managed club's loan-listed players.
	/// </summary>
	static void LoanBidForUserPlayer(List<int> clubs)
	{
		Game game = Game.instance;
		int user = UserClubID;
		Transfers t = GetInstance();
		if (t.loanBids.Count(b => b.clubidto == user && b.date > Now.AddDays(-7 * Constants.CONST_TRANSFERS_MANAGED_CLUB_MAX_BIDS_RECEIVED_WEEKS)) >= Constants.CONST_TRANSFERS_MANAGED_CLUB_MAX_LOAN_BIDS_RECEIVED
			|| !game.g_clubdata_transferprofile.ContainsKey(user) || game.Random.GetRand(3) != 0)
			return;
		List<int> listed = game.g_clubdata_transferprofile[user].loanCandidates.Where(p => Player.GetClubID(p) == user && !PlayerData.GetOnLoan(p) && getUnprocessedLoanBidIndex(p, -1) == -1).ToList();
		if (listed.Count == 0)
			return;
		int playerId = listed[game.Random.GetRand(listed.Count - 1)];
		List<int> borrowers = clubs.Where(c => ClubRating(c) <= Rating(playerId) + 5 && GetClubNumberOfLoanedInPlayers(c) < Constants.CONST_MAX_NUM_LOANED_IN_PLAYERS).ToList();
		if (borrowers.Count == 0)
			return;
		int borrower = borrowers[game.Random.GetRand(borrowers.Count - 1)];
		int fee = Math.Max(100, (int)(Math.Round(Player.GetWages(playerId, user, Now) * 26 / 12d / 100) * 100));
		t.loanBids.Add(new LoanBid() { clubidfrom = borrower, clubidto = user, playerid = playerId, date = Now, monthlyfee = fee, duration = 6, processed = Constants.CONST_TRANSFER_UNPROCESSED });
		Messages.Add(Constants.CONST_MESSAGE_TYPE_LOAN_BID_RECEIVED, new object[] { playerId, borrower, fee, 6 });
	}

	/// <summary>
	/// A computer club buys from another: first to fill a position below its minimum numbers,
	/// otherwise now and then to strengthen one. It picks the best listed player around its level
	/// who beats one of its own at that position; rich clubs may go for a star. The deal completes
	/// at once for the fee the seller asks, as long as the seller keeps a side of
	/// CONST_MIN_NUM_FIRST_TEAM_PLAYERS and its minimum at the position.
	/// </summary>
	static void ComputerDeal(List<int> clubs)
	{
		Game game = Game.instance;
		int buyer = clubs[game.Random.GetRand(clubs.Count - 1)];
		DateTime lastSigning = game.g_ClubData[buyer].LastTransferDate;
		if (clubSquadCapReached(buyer) || (lastSigning != DateTime.MinValue && lastSigning > Now.AddDays(-AI_DAYS_BETWEEN_SIGNINGS)))
			return;
		List<int> squad = Club.GetPlayers(buyer);
		int[] minimum = { Constants.CONST_TRANSFERS_MIN_NUM_GOALKEEPERS, Constants.CONST_TRANSFERS_MIN_NUM_DEFENDERS, Constants.CONST_TRANSFERS_MIN_NUM_MIDFIELDERS, Constants.CONST_TRANSFERS_MIN_NUM_FORWARDS };
		int position = Enumerable.Range(0, 4).FirstOrDefault(p => squad.Count(s => BasicPosition(s) == p) < minimum[p], -1);
		if (position == -1)
		{
			if (game.Random.GetRand(2) != 0)
				return;
			position = game.Random.GetRand(3);
		}

		int level = ClubRating(buyer);
		int weakest = squad.Where(p => BasicPosition(p) == position).Select(p => Rating(p)).DefaultIfEmpty(0).Min();
		bool star = Club.GetRichOwners(buyer) && game.Random.GetRand(9) == 0;
		List<int> candidates = new List<int>();
		foreach (int seller in clubs.Where(c => c != buyer && Club.GetNumPlayers(c) > Constants.CONST_MIN_NUM_FIRST_TEAM_PLAYERS))
		{
			IEnumerable<int> pool = star ? Club.GetPlayers(seller).Where(p => Rating(p) >= Constants.CONST_TRANSFER_UNMANAGED_BID_RATING_THRESHOLD && Rating(p) <= level + 8)
				: TransferList(seller, false).Where(p => Rating(p) >= level - 6 && Rating(p) <= level + 6 && Rating(p) > weakest);
			candidates.AddRange(pool.Where(p => Player.GetClubID(p) == seller && BasicPosition(p) == position && !PlayerData.GetOnLoan(p)
				&& !playerIsTransferBanned(p) && getPendingTransfer(p, Now) == null && getUnprocessedBidIndex(p, UserClubID) == -1));
		}
		if (candidates.Count == 0)
			return;

		int playerId = candidates.OrderByDescending(p => Rating(p)).First();
		int from = Player.GetClubID(playerId);
		if (squad.Count >= Constants.CONST_MAX_SQUADSIZE || Club.GetPlayers(from).Count(p => BasicPosition(p) == position) <= minimum[position]
			|| WillingnessScore(playerId, buyer) < Constants.CONST_TRANSFERS_PLAYER_TALK_TO_CLUB_REQUIRED_SCORE)
			return;
		transferPlayer(playerId, from, buyer, RequiredFee(playerId, from, buyer), false);
	}

	#endregion
}
