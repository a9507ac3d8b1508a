/*
 * Drives a Unity player-profile panel. It finds child objects by hierarchy path, fills them with
 * translated labels and player data, and shows or hides tab panels and action buttons. Which
 * buttons appear depends on whether the player belongs to the user's club, to another club, or is
 * out on loan from or to the user's club. The expected order is InitPlayerProfileScreen (loan
 * lookup, nav bar, contract screen, action menu, bonus menu), then ShowPlayer, which draws the
 * card, profile, scout report and contract content and opens the Profile tab. SwitchTab redraws
 * stats or attributes on demand and always ends by recomputing the bid buttons. Fields such as
 * playerID, clubID, ownPlayer, isOutOnLoan and the tab and action dictionaries carry state between
 * these steps and the button listeners; credit purchases post a request whose callback stores the
 * returned balance, changes the player's status, redraws and saves the game.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PlayerProfileScreen : MonoBehaviour
{
	public GameObject playerCardPrefab;
	/// <summary>
	/// Found by hierarchy path in both init methods rather than taken from playerCardPrefab;
	/// SwitchTab and DrawPlayerCard use it, so one of the init methods must run first.
	/// </summary>
	private GameObject playerCard;

	private GameObject playerProfileNavBar;
	private GameObject playerProfileBottomBar;

	/// <summary>
	/// Both layouts add only Profile, Stats and Awards here. Contract, SquadSelect and
	/// ComparePlayer have content panels but no nav button, which is why SwitchTab skips the
	/// TabsBlue select and unselect calls for those three.
	/// </summary>
	private Dictionary<PlayerTabs, GameObject> tabButtons;
	/// <summary>
	/// Holds all six PlayerTabs panels under BottomPanel/Container. SwitchTab indexes it directly
	/// for the selected tab, so any tab that can be selected needs an entry here or the lookup
	/// throws KeyNotFoundException.
	/// </summary>
	private Dictionary<PlayerTabs, GameObject> tabContent;
	/// <summary>
	/// Filled in InitActionsMenu with one button for every PlayerActions value and then indexed
	/// directly by the action, refresh and list methods, so InitActionsMenu has to run before any
	/// of them.
	/// </summary>
	private Dictionary<PlayerActions, GameObject> playerActions;
	private PlayerTabs currentTab;
	GameObject actionsTabs;
	PlayerProfileContractScreen contractScreen;
	//BONUS
	GameObject bonusTab;
	/// <summary>
	/// Rebuilt as a new dictionary each time InitBonusActionsMenu runs, including after every
	/// successful heal, morale or fitness purchase.
	/// </summary>
	Dictionary<BonusActions, GameObject> bonusActions;
	SquadList squadList;
	/// <summary>
	/// Set only by InitPlayerProfileScreen; decides which action and bonus branch applies when the
	/// player is not out on loan.
	/// </summary>
	bool ownPlayer;
	/// <summary>
	/// These four loan fields come from the transfer-history record found for the current date.
	/// parentClubID is that record's ClubIDOld and loanClubID its ClubIDNew; comparing them with
	/// the user's club picks the loaned-in or loaned-out branch in InitActionsMenu,
	/// InitBonusActionsMenu and ShowPlayer.
	/// </summary>
	bool isOutOnLoan;
	int playerID;
	int clubID;
	int parentClubID = 0;
	int loanClubID = 0;
	DateTime loanEndDate;

	/// <summary>
	/// A lighter entry point that stores the ids, locates the card and draws it. It builds no tabs,
	/// actions or bonus menu, so methods that read tabContent, playerActions or contractScreen
	/// can't be used after this path alone.
	/// </summary>
	public void InitPlayerProfileScreenCard(bool isOwnPlayer, int playerid, int clubid)
	{
		playerID = playerid;
		clubID = clubid;
		int currentClubID = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
		// transform.Find returns null when the path doesn't exist, and reading .gameObject from
		// that null throws, so the prefab's child names are a hard dependency here and in every
		// lookup below.
		playerCard = transform.Find("BottomPanel/Container/PlayerCardContainer/PlayerCard").gameObject;
		// The attributes panel is initialised before DrawPlayerCard fills the mini attributes into
		// it.
		playerCard.GetComponent<PlayerCard>().InitAttributesPanel();

		DrawPlayerCard(playerid);
	}

	/// <summary>
	/// Step order matters. The loan fields must be set first because InitActionsMenu and
	/// InitBonusActionsMenu read them. InitNavBar builds tabContent, which InitScreens and the
	/// menus index. InitScreens creates contractScreen, which InitBonusActionsMenu writes buttons
	/// into. ShowPlayer is expected to follow this call.
	/// </summary>
	public void InitPlayerProfileScreen(bool isOwnPlayer, int playerid, int clubid)
	{
		ownPlayer = isOwnPlayer;
		playerID = playerid;
		clubID = clubid;

		// Cleared so a loan club from a previous call on a reused screen isn't matched against the
		// user's club when this player has no loan record.
		loanClubID = 0;

		isOutOnLoan = PlayerData.GetOnLoan(playerid);
		if (isOutOnLoan)
		{
			// A result of -1 means no loan transfer was found for the current date; isOutOnLoan
			// then stays true but the club ids and end date are not read from history.
			int index = Transfers.getPlayersLoanIndex(playerID, Game.instance.CurrentDate);
			if (index != -1)
			{
				Transfer transfer = Game.instance.g_transferhistory[index];
				parentClubID = transfer.ClubIDOld;
				loanClubID = transfer.ClubIDNew;
				loanEndDate = transfer.LoanEndDate;
			}
		}

		InitNavBar();
		InitScreens();
		InitActionsMenu();
		InitBonusActionsMenu();

		// The card is looked up after the menus are built; SwitchTab, which ShowPlayer calls,
		// toggles it, so it has to exist before ShowPlayer runs.
		playerCard = transform.Find("BottomPanel/Container/PlayerCardContainer/PlayerCard").gameObject;
		playerCard.GetComponent<PlayerCard>().InitAttributesPanel();
	}

	/// <summary>
	/// Builds the tab button and tab content maps, writes the static translated labels on the tab
	/// bar, contract, profile and squad panels, and wires the nav buttons to SwitchTab. The desktop
	/// and mobile branches differ only in how the Awards tab is exposed.
	/// </summary>
	void InitNavBar()
	{
		// On desktop the Awards button is hidden and gets no listener; SwitchTab instead shows the
		// Awards panel, filled with attributes, alongside the Profile tab.
		if (Game.isDesktop)
		{
			playerProfileNavBar = transform.Find("BottomPanel/ProfileNavBar").gameObject;
			GameObject playerProfileContentContainer = transform.Find("BottomPanel/Container").gameObject;
			//tabs
			GameObject profileTab = playerProfileNavBar.transform.Find("ProfileTab").gameObject;

			///CONTENT PANEL OBJECTS
			//player card positioned at root
			GameObject playerCardContainer = playerProfileContentContainer.transform.Find("PlayerCardContainer/PlayerCard").gameObject;
			GameObject playerProfileContent = playerProfileContentContainer.transform.Find("ProfileContent").gameObject;
			GameObject actionButtons = playerProfileContentContainer.transform.Find("ActionButtons").gameObject;
			GameObject attributesContent = playerProfileContentContainer.transform.Find("AwardsContent").gameObject;

			// The Awards button is still stored even though it is hidden, because SwitchTab calls
			// UnselectTab on it whenever another tab is chosen.
			tabButtons = new Dictionary<PlayerTabs, GameObject>();
			tabButtons[PlayerTabs.Profile] = playerProfileNavBar.transform.Find("ProfileTab").gameObject;
			tabButtons[PlayerTabs.Stats] = playerProfileNavBar.transform.Find("StatsTab").gameObject;
			tabButtons[PlayerTabs.Awards] = playerProfileNavBar.transform.Find("AwardsTab").gameObject;
			tabButtons[PlayerTabs.Awards].SetActive(false);

			playerProfileNavBar.transform.Find("ProfileTab/Text").GetComponentInChildren<Text>().text = Translation.GetText("profile");
			playerProfileNavBar.transform.Find("StatsTab/Text").GetComponentInChildren<Text>().text = Translation.GetText("stats");

			// Same six panels as the mobile branch; SwitchTab's selected branch indexes this map
			// without a ContainsKey check.
			tabContent = new Dictionary<PlayerTabs, GameObject>();
			tabContent[PlayerTabs.Profile] = transform.Find("BottomPanel/Container/ProfileContent").gameObject;
			tabContent[PlayerTabs.Stats] = transform.Find("BottomPanel/Container/StatsContent").gameObject;
			tabContent[PlayerTabs.Awards] = transform.Find("BottomPanel/Container/AwardsContent").gameObject;
			tabContent[PlayerTabs.Contract] = transform.Find("BottomPanel/Container/ContractContent").gameObject;
			tabContent[PlayerTabs.SquadSelect] = transform.Find("BottomPanel/Container/SquadContent").gameObject;
			tabContent[PlayerTabs.ComparePlayer] = transform.Find("BottomPanel/Container/ComparePlayer").gameObject;

			//controls
			tabContent[PlayerTabs.Contract].transform.Find("TransferBid/TransferOptions/Summary/PlayerValueTitle").GetComponentInChildren<Text>().text = Translation.GetText("incoming-bid-player-value");
			// These labels are static translations written once per init; DrawProfileContent and
			// the contract screen fill the values beside them later.
			tabContent[PlayerTabs.Contract].transform.Find("TransferBid/TransferOptions/Summary/OfferValueTitle").GetComponentInChildren<Text>().text = Translation.GetText("incoming-bid-offer-value");
			tabContent[PlayerTabs.Contract].transform.Find("TransferBid/TransferOptions/Summary/BalanceTitle").GetComponentInChildren<Text>().text = Translation.GetText("current-balance");
			tabContent[PlayerTabs.Contract].transform.Find("TransferBid/TransferOptions/ConfirmBtn/Text").GetComponentInChildren<Text>().text = Translation.GetText("submit-transfer-bid");
			tabContent[PlayerTabs.Contract].transform.Find("TransferBid/TransferOptions/WithdrawBtn/Text").GetComponentInChildren<Text>().text = Translation.GetText("withdraw-bid");
			tabContent[PlayerTabs.Contract].transform.Find("NegotiateContract/TransferOptions/ConfirmBtn/Text").GetComponentInChildren<Text>().text = Translation.GetText("confim-offer");
			tabContent[PlayerTabs.Contract].transform.Find("NegotiateContract/TransferOptions/OfferValueTitle").GetComponentInChildren<Text>().text = Translation.GetText("wages");
			tabContent[PlayerTabs.Contract].transform.Find("NegotiateContract/Panel/title").GetComponentInChildren<Text>().text = Translation.GetText("negotiate-contract");
			tabContent[PlayerTabs.Contract].transform.Find("TransferBid/LoanOptions/WithdrawBtn/Text").GetComponentInChildren<Text>().text = Translation.GetText("withdraw-bid");
			tabContent[PlayerTabs.Profile].transform.Find("LoanPanel/LoanHeading/Text").GetComponentInChildren<Text>().text = Translation.GetText("on-loan-from");
			tabContent[PlayerTabs.Contract].transform.Find("TransferBid/LoanOptions/ConfirmBtn/Text").GetComponentInChildren<Text>().text = Translation.GetText("submit-loan-bid");
			tabContent[PlayerTabs.Contract].transform.Find("SignPlayer/Text").GetComponentInChildren<Text>().text = Translation.GetText("cheat-buy-player-title");

			// Headers of the squad list used by the Compare Player flow; InitSelectSquad draws the
			// rows beneath them.
			tabContent[PlayerTabs.SquadSelect].transform.Find("SquadContainer/PlayerGeneralHeaders/Pos").GetComponentInChildren<Text>().text = Translation.GetText("Squad-Position");
			tabContent[PlayerTabs.SquadSelect].transform.Find("SquadContainer/PlayerGeneralHeaders/Name").GetComponentInChildren<Text>().text = Translation.GetText("Squad-Name");
			tabContent[PlayerTabs.SquadSelect].transform.Find("SquadContainer/PlayerGeneralHeaders/Rating").GetComponentInChildren<Text>().text = Translation.GetText("Squad-Rating");

			//handlers
			profileTab.GetComponent<Button>().onClick.AddListener(() =>
			{
				// Each listener only forwards to SwitchTab, which does all of the showing, hiding
				// and redrawing.
				SwitchTab(PlayerTabs.Profile);
			});
			tabButtons[PlayerTabs.Stats].GetComponent<Button>().onClick.AddListener(() =>
			{
				SwitchTab(PlayerTabs.Stats);
			});
		}
		else
		{
			//fixed nav tabs
			playerProfileNavBar = transform.Find("BottomPanel/ProfileNavBar").gameObject;
			// On mobile all three nav buttons stay visible and each gets a listener, so the
			// attributes view is reached through its own tab.
			tabButtons = new Dictionary<PlayerTabs, GameObject>();
			tabButtons[PlayerTabs.Profile] = playerProfileNavBar.transform.Find("ProfileTab").gameObject;
			tabButtons[PlayerTabs.Stats] = playerProfileNavBar.transform.Find("StatsTab").gameObject;
			tabButtons[PlayerTabs.Awards] = playerProfileNavBar.transform.Find("AwardsTab").gameObject;

			playerProfileNavBar.transform.Find("ProfileTab/Text").GetComponentInChildren<Text>().text = Translation.GetText("profile");
			playerProfileNavBar.transform.Find("StatsTab/Text").GetComponentInChildren<Text>().text = Translation.GetText("stats");
			// The Awards button carries the attributes label here; its panel is filled by
			// DrawAttributesContent when that tab is selected.
			playerProfileNavBar.transform.Find("AwardsTab/Text").GetComponentInChildren<Text>().text = Translation.GetText("attributes");

			tabContent = new Dictionary<PlayerTabs, GameObject>();
			tabContent[PlayerTabs.Profile] = transform.Find("BottomPanel/Container/ProfileContent").gameObject;
			tabContent[PlayerTabs.Stats] = transform.Find("BottomPanel/Container/StatsContent").gameObject;
			tabContent[PlayerTabs.Awards] = transform.Find("BottomPanel/Container/AwardsContent").gameObject;
			tabContent[PlayerTabs.Contract] = transform.Find("BottomPanel/Container/ContractContent").gameObject;
			tabContent[PlayerTabs.SquadSelect] = transform.Find("BottomPanel/Container/SquadContent").gameObject;
			tabContent[PlayerTabs.ComparePlayer] = transform.Find("BottomPanel/Container/ComparePlayer").gameObject;

			//controls
			tabContent[PlayerTabs.Contract].transform.Find("TransferBid/TransferOptions/Summary/PlayerValueTitle").GetComponentInChildren<Text>().text = Translation.GetText("incoming-bid-player-value");
			tabContent[PlayerTabs.Contract].transform.Find("TransferBid/TransferOptions/Summary/OfferValueTitle").GetComponentInChildren<Text>().text = Translation.GetText("incoming-bid-offer-value");
			tabContent[PlayerTabs.Contract].transform.Find("TransferBid/TransferOptions/Summary/BalanceTitle").GetComponentInChildren<Text>().text = Translation.GetText("current-balance");
			tabContent[PlayerTabs.Contract].transform.Find("TransferBid/TransferOptions/ConfirmBtn/Text").GetComponentInChildren<Text>().text = Translation.GetText("submit-transfer-bid");
			tabContent[PlayerTabs.Contract].transform.Find("TransferBid/TransferOptions/WithdrawBtn/Text").GetComponentInChildren<Text>().text = Translation.GetText("withdraw-bid");
			tabContent[PlayerTabs.Contract].transform.Find("NegotiateContract/TransferOptions/ConfirmBtn/Text").GetComponentInChildren<Text>().text = Translation.GetText("confim-offer");
			tabContent[PlayerTabs.Contract].transform.Find("NegotiateContract/TransferOptions/OfferValueTitle").GetComponentInChildren<Text>().text = Translation.GetText("wages");
			tabContent[PlayerTabs.Contract].transform.Find("NegotiateContract/Panel/title").GetComponentInChildren<Text>().text = Translation.GetText("negotiate-contract");
			tabContent[PlayerTabs.Contract].transform.Find("TransferBid/LoanOptions/WithdrawBtn/Text").GetComponentInChildren<Text>().text = Translation.GetText("withdraw-bid");
			tabContent[PlayerTabs.Profile].transform.Find("LoanPanel/LoanHeading/Text").GetComponentInChildren<Text>().text = Translation.GetText("on-loan-from");
			tabContent[PlayerTabs.Contract].transform.Find("TransferBid/LoanOptions/ConfirmBtn/Text").GetComponentInChildren<Text>().text = Translation.GetText("submit-loan-bid");
			tabContent[PlayerTabs.Contract].transform.Find("SignPlayer/Text").GetComponentInChildren<Text>().text = Translation.GetText("cheat-buy-player-title");

			tabContent[PlayerProfileScreen.PlayerTabs.SquadSelect].transform.Find("SquadContainer/PlayerGeneralHeaders/Pos").GetComponentInChildren<Text>().text = Translation.GetText("Squad-Position");
			tabContent[PlayerProfileScreen.PlayerTabs.SquadSelect].transform.Find("SquadContainer/PlayerGeneralHeaders/Name").GetComponentInChildren<Text>().text = Translation.GetText("Squad-Name");
			tabContent[PlayerProfileScreen.PlayerTabs.SquadSelect].transform.Find("SquadContainer/PlayerGeneralHeaders/Rating").GetComponentInChildren<Text>().text = Translation.GetText("Squad-Rating");

			//handlers
			tabButtons[PlayerTabs.Profile].GetComponent<Button>().onClick.AddListener(() =>
			{
				SwitchTab(PlayerTabs.Profile);
			});
			tabButtons[PlayerTabs.Stats].GetComponent<Button>().onClick.AddListener(() =>
			{
				SwitchTab(PlayerTabs.Stats);
			});
			tabButtons[PlayerTabs.Awards].GetComponent<Button>().onClick.AddListener(() =>
			{
				// Selecting Awards on mobile hides the player card and draws the attribute grids,
				// per SwitchTab.
				SwitchTab(PlayerTabs.Awards);
			});
		}
	}

	/// <summary>
	/// Gets the contract sub-screen from the Contract panel and initialises it with the ownership
	/// flag and player id. It needs tabContent from InitNavBar, and it must precede
	/// InitBonusActionsMenu and ShowPlayer, which both use contractScreen.
	/// </summary>
	void InitScreens()
	{
		contractScreen = tabContent[PlayerTabs.Contract].GetComponent<PlayerProfileContractScreen>();
		contractScreen.Init(ownPlayer, playerID);
	}

	/// <summary>
	/// Finds every action button, sets its label and listener, then picks a visibility set. Four
	/// cases are tried in order and the first match wins: loaned in to the user's club, loaned out
	/// by the user's club, own player, then a player of another club or a free agent. Buttons a
	/// branch doesn't touch keep whatever state the prefab or an earlier step left them in.
	/// </summary>
	void InitActionsMenu()
	{
		// Read once here; all four branches compare the loan club ids and bid owners against this
		// value.
		int userClubID = Game.GetCurrentUserClubID();
		actionsTabs = transform.Find("BottomPanel/Container/ActionButtons").gameObject;
		playerActions = new Dictionary<PlayerActions, GameObject>();
		// Every PlayerActions value gets an entry here because the rest of the class indexes
		// playerActions without checking for missing keys.
		playerActions[PlayerActions.AddToTransferList] = actionsTabs.transform.Find("AddToTransferList").gameObject;
		playerActions[PlayerActions.RemoveFromTransferList] = actionsTabs.transform.Find("RemoveFromTransferList").gameObject;
		playerActions[PlayerActions.AddToLoanList] = actionsTabs.transform.Find("AddToLoanList").gameObject;
		playerActions[PlayerActions.RemoveFromLoanList] = actionsTabs.transform.Find("RemoveFromLoanList").gameObject;
		playerActions[PlayerActions.AddToShortlist] = actionsTabs.transform.Find("AddToShortlist").gameObject;
		playerActions[PlayerActions.RemoveFromShortlist] = actionsTabs.transform.Find("RemoveFromShortlist").gameObject;
		playerActions[PlayerActions.ComparePlayer] = actionsTabs.transform.Find("ComparePlayer").gameObject;
		playerActions[PlayerActions.ReleasePlayer] = actionsTabs.transform.Find("ReleasePlayer").gameObject;
		playerActions[PlayerActions.ScoutPlayer] = actionsTabs.transform.Find("ScoutPlayer").gameObject;
		playerActions[PlayerActions.MakeContractOffer] = actionsTabs.transform.Find("OfferContract").gameObject;
		playerActions[PlayerActions.MakeTransferBid] = actionsTabs.transform.Find("MakeTransferBid").gameObject;
		playerActions[PlayerActions.WithdrawBid] = actionsTabs.transform.Find("WithdrawBid").gameObject;
		playerActions[PlayerActions.MakeLoanBid] = actionsTabs.transform.Find("MakeLoanBid").gameObject;
		playerActions[PlayerActions.MoveToReserve] = actionsTabs.transform.Find("MoveToReserve").gameObject;
		playerActions[PlayerActions.MoveToFirst] = actionsTabs.transform.Find("MoveToFirstTeam").gameObject;
		playerActions[PlayerActions.RespondToBid] = actionsTabs.transform.Find("RespondToBid").gameObject;
		playerActions[PlayerActions.RecallFromLoan] = actionsTabs.transform.Find("RecallFromLoan").gameObject;

		// Labels are set through GetComponentInChildren, so each button's first Text child in
		// hierarchy order receives the translation.
		actionsTabs.transform.Find("AddToTransferList").GetComponentInChildren<Text>().text = Translation.GetText("add-to-transfer-list");
		actionsTabs.transform.Find("RemoveFromTransferList").GetComponentInChildren<Text>().text = Translation.GetText("remove-from-transfer-list");
		actionsTabs.transform.Find("AddToLoanList").GetComponentInChildren<Text>().text = Translation.GetText("add-to-loan-list");
		actionsTabs.transform.Find("RemoveFromLoanList").GetComponentInChildren<Text>().text = Translation.GetText("remove-from-loan-list");
		actionsTabs.transform.Find("AddToShortlist").GetComponentInChildren<Text>().text = Translation.GetText("add-to-shortlist");
		actionsTabs.transform.Find("RemoveFromShortlist").GetComponentInChildren<Text>().text = Translation.GetText("remove-from-shortlist");
		actionsTabs.transform.Find("ComparePlayer").GetComponentInChildren<Text>().text = Translation.GetText("compare-player");
		actionsTabs.transform.Find("ReleasePlayer").GetComponentInChildren<Text>().text = Translation.GetText("msg-player-release-title");
		actionsTabs.transform.Find("ScoutPlayer").GetComponentInChildren<Text>().text = Translation.GetText("scout-player");
		actionsTabs.transform.Find("OfferContract").GetComponentInChildren<Text>().text = Translation.GetText("offer-contract");
		actionsTabs.transform.Find("MakeTransferBid").GetComponentInChildren<Text>().text = Translation.GetText("make-transfer-bid");
		actionsTabs.transform.Find("WithdrawBid").GetComponentInChildren<Text>().text = Translation.GetText("withdraw-bid");
		actionsTabs.transform.Find("MakeLoanBid").GetComponentInChildren<Text>().text = Translation.GetText("make-loan-bid");
		actionsTabs.transform.Find("MoveToReserve").GetComponentInChildren<Text>().text = Translation.GetText("move-to-reserve");
		actionsTabs.transform.Find("MoveToFirstTeam").GetComponentInChildren<Text>().text = Translation.GetText("move-to-first");
		actionsTabs.transform.Find("RespondToBid").GetComponentInChildren<Text>().text = Translation.GetText("respond-to-bid");
		actionsTabs.transform.Find("RecallFromLoan").GetComponentInChildren<Text>().text = Translation.GetText("recall-from-loan");

		// The listeners read playerID, clubID and contractScreen when clicked rather than when
		// added, so they act on whatever the fields hold at click time.
		Button scoutPlayerBtn = playerActions[PlayerActions.ScoutPlayer].GetComponent<Button>();
		scoutPlayerBtn.onClick.AddListener(() =>
		{
			ScoutPlayer();
		});

		Button addToTransferListButton = playerActions[PlayerActions.AddToTransferList].GetComponent<Button>();
		addToTransferListButton.onClick.AddListener(() =>
		{
			AddToTransferList();
		});

		Button removeToTransferListButton = playerActions[PlayerActions.RemoveFromTransferList].GetComponent<Button>();
		removeToTransferListButton.onClick.AddListener(() =>
		{
			RemoveFromTransferList();
		});

		Button addToLoanListButton = playerActions[PlayerActions.AddToLoanList].GetComponent<Button>();
		addToLoanListButton.onClick.AddListener(() =>
		{
			AddToLoanList();
		});

		Button removeToLoanListButton = playerActions[PlayerActions.RemoveFromLoanList].GetComponent<Button>();
		removeToLoanListButton.onClick.AddListener(() =>
		{
			RemoveFromLoanList();
		});

		Button addToShortlistButton = playerActions[PlayerActions.AddToShortlist].GetComponent<Button>();
		addToShortlistButton.onClick.AddListener(() =>
		{
			AddToShortlist();
		});

		Button removeFromShortlistButton = playerActions[PlayerActions.RemoveFromShortlist].GetComponent<Button>();
		removeFromShortlistButton.onClick.AddListener(() =>
		{
			RemoveFromShortlist();
		});

		Button makeTransferBidButton = playerActions[PlayerActions.MakeTransferBid].GetComponent<Button>();
		makeTransferBidButton.onClick.AddListener(() =>
		{
			// The Contract tab is opened before the offer type changes. A clubID of 0 switches the
			// contract screen to a plain contract offer instead of a transfer bid, the same path
			// used for free agents elsewhere.
			SwitchTab(PlayerTabs.Contract);
			if (clubID != 0)
			{
				contractScreen.ChangeOfferType(PlayerProfileContractScreen.OfferTypes.Transfer);
			}
			else
			{
				contractScreen.ChangeOfferType(PlayerProfileContractScreen.OfferTypes.Contract);
			}
		});

		Button withdrawBidBtn = playerActions[PlayerActions.WithdrawBid].GetComponent<Button>();
		withdrawBidBtn.onClick.AddListener(() =>
		{
			// Withdrawing is handed entirely to the contract screen; this class's buttons are
			// recomputed on the next SwitchTab through RefreshActionTabButtons.
			contractScreen.WithdrawTransferBid();
		});

		Button makeLoanBidBtn = playerActions[PlayerActions.MakeLoanBid].GetComponent<Button>();
		makeLoanBidBtn.onClick.AddListener(() =>
		{
			SwitchTab(PlayerTabs.Contract);
			contractScreen.ChangeOfferType(PlayerProfileContractScreen.OfferTypes.Loan);
		});

		Button makeContractOffer = playerActions[PlayerActions.MakeContractOffer].GetComponent<Button>();
		makeContractOffer.onClick.AddListener(() =>
		{
			ShowContractNegotiations();
		});

		Button releasePlayerBtn = playerActions[PlayerActions.ReleasePlayer].GetComponent<Button>();
		releasePlayerBtn.onClick.AddListener(() =>
		{
			// The release call runs directly from the click, with no confirmation step in this
			// class.
			Player.ReleasePlayer(playerID);
		});

		Button moveToReserveBtn = playerActions[PlayerActions.MoveToReserve].GetComponent<Button>();
		moveToReserveBtn.onClick.AddListener(() =>
		{
			MoveToReserveTeam();
		});

		Button moveToFirstBtn = playerActions[PlayerActions.MoveToFirst].GetComponent<Button>();
		moveToFirstBtn.onClick.AddListener(() =>
		{
			MoveToFirstTeam();
		});

		Button respondToBidBtn = playerActions[PlayerActions.RespondToBid].GetComponent<Button>();
		respondToBidBtn.onClick.AddListener(() =>
		{
			SwitchTab(PlayerTabs.Contract);
			contractScreen.ChangeOfferType(PlayerProfileContractScreen.OfferTypes.Respond);
		});

		Button compareBtn = playerActions[PlayerActions.ComparePlayer].GetComponent<Button>();
		compareBtn.onClick.AddListener(() =>
		{
			// Opens the squad selection tab filtered to this player's position; ComparePlayer
			// later fills the comparison tab with a second player id.
			InitSelectSquad();
		});

		Button recallFromLoanBtn = playerActions[PlayerActions.RecallFromLoan].GetComponent<Button>();
		recallFromLoanBtn.onClick.AddListener(() =>
		{
			RecallFromLoan();
		});

		// Baseline state before the branches: the contract offer and recall buttons start hidden,
		// and only the other-club branch and the loaned-out branch re-show them.
		playerActions[PlayerActions.MakeContractOffer].SetActive(false);
		playerActions[PlayerActions.RecallFromLoan].SetActive(false);

		// Loaned in to the user's club: every button is hidden except ComparePlayer and whichever
		// move button isn't hidden below.
		if (isOutOnLoan && loanClubID == userClubID)
		{
			playerActions[PlayerActions.RecallFromLoan].SetActive(false);
			playerActions[PlayerActions.AddToShortlist].SetActive(false);
			playerActions[PlayerActions.RemoveFromShortlist].SetActive(false);
			playerActions[PlayerActions.ScoutPlayer].SetActive(false);
			playerActions[PlayerActions.MakeTransferBid].SetActive(false);
			playerActions[PlayerActions.WithdrawBid].SetActive(false);
			playerActions[PlayerActions.MakeLoanBid].SetActive(false);
			// A first-team player keeps MoveToReserve and loses MoveToFirst; a reserve player
			// keeps MoveToFirst and loses MoveToReserve.
			if (Player.GetFirstTeam(playerID))
			{
				playerActions[PlayerActions.MoveToFirst].SetActive(false);
			}
			else
			{
				playerActions[PlayerActions.MoveToReserve].SetActive(false);
			}
			playerActions[PlayerActions.RespondToBid].SetActive(false);
			playerActions[PlayerActions.AddToTransferList].SetActive(false);
			playerActions[PlayerActions.RemoveFromTransferList].SetActive(false);
			playerActions[PlayerActions.AddToLoanList].SetActive(false);
			playerActions[PlayerActions.RemoveFromLoanList].SetActive(false);
			playerActions[PlayerActions.ReleasePlayer].SetActive(false);
		}
		else if (isOutOnLoan && parentClubID == userClubID)
		{
			//for loaning out club to see their player
			playerActions[PlayerActions.RecallFromLoan].SetActive(true);
			// Loaned out by the user's club: RecallFromLoan is shown and all other buttons except
			// ComparePlayer are hidden, including WithdrawBid further down.
			playerActions[PlayerActions.AddToShortlist].SetActive(false);
			playerActions[PlayerActions.RemoveFromShortlist].SetActive(false);
			playerActions[PlayerActions.ScoutPlayer].SetActive(false);
			playerActions[PlayerActions.MakeTransferBid].SetActive(false);
			playerActions[PlayerActions.MakeLoanBid].SetActive(false);
			playerActions[PlayerActions.MoveToFirst].SetActive(false);
			playerActions[PlayerActions.MoveToReserve].SetActive(false);
			playerActions[PlayerActions.RespondToBid].SetActive(false);
			playerActions[PlayerActions.AddToTransferList].SetActive(false);
			playerActions[PlayerActions.RemoveFromTransferList].SetActive(false);
			playerActions[PlayerActions.AddToLoanList].SetActive(false);
			playerActions[PlayerActions.RemoveFromLoanList].SetActive(false);
			playerActions[PlayerActions.ReleasePlayer].SetActive(false);
			playerActions[PlayerActions.WithdrawBid].SetActive(false);
		}
		else if (ownPlayer)
		{
			// Own player: buying and shortlist actions are hidden. Transfer and loan list buttons
			// are settled later by ShowOwnPlayerActionTabs, which ShowPlayer calls.
			playerActions[PlayerActions.AddToShortlist].SetActive(false);
			playerActions[PlayerActions.RemoveFromShortlist].SetActive(false);
			playerActions[PlayerActions.ScoutPlayer].SetActive(false);
			playerActions[PlayerActions.MakeTransferBid].SetActive(false);
			playerActions[PlayerActions.MakeLoanBid].SetActive(false);
			playerActions[PlayerActions.WithdrawBid].SetActive(false);
			if (Player.GetFirstTeam(playerID))
			{
				playerActions[PlayerActions.MoveToFirst].SetActive(false);
			}
			else
			{
				playerActions[PlayerActions.MoveToReserve].SetActive(false);
			}
			playerActions[PlayerActions.RespondToBid].SetActive(false);
			// Both lookups are called with -1 rather than the user's club id. RespondToBid is
			// shown when a transfer bid exists and is not processed with code 1, or, failing that,
			// when a loan bid exists.
			int idx = Transfers.getUnprocessedBidIndex(playerID, -1);
			int idx2 = Transfers.getUnprocessedLoanBidIndex(playerID, -1);
			if (idx != -1)
			{
				TransferBid bid = Transfers.GetInstance().transferBids[idx];
				if (bid.processed != 1)
				{
					playerActions[PlayerActions.RespondToBid].SetActive(true);
				}
			}
			else if (idx2 != -1)
			{ //LOAN BID
				playerActions[PlayerActions.RespondToBid].SetActive(true);
			}

			// A banned player, or one with a pending transfer at the current date, can't be added
			// to the transfer list.
			if (Transfers.playerIsTransferBanned(playerID) || Transfers.getPendingTransfer(playerID, Game.instance.CurrentDate) != null)
			{
				playerActions[PlayerActions.AddToTransferList].SetActive(false);
			}
		}
		else
		{ //OTHER CLUB
			// Another club's player or a free agent: every squad-management button is hidden,
			// leaving only buying, scouting, shortlist and compare actions to decide below.
			playerActions[PlayerActions.AddToTransferList].SetActive(false);
			playerActions[PlayerActions.RemoveFromTransferList].SetActive(false);
			playerActions[PlayerActions.AddToLoanList].SetActive(false);
			playerActions[PlayerActions.RemoveFromLoanList].SetActive(false);
			playerActions[PlayerActions.ReleasePlayer].SetActive(false);
			playerActions[PlayerActions.MoveToReserve].SetActive(false);
			playerActions[PlayerActions.MoveToFirst].SetActive(false);
			playerActions[PlayerActions.RespondToBid].SetActive(false);
			playerActions[PlayerActions.WithdrawBid].SetActive(false);

			// Looks up an unprocessed bid made by the user's own club; -1 means none and skips the
			// whole bid block.
			int indx = Transfers.getUnprocessedBidIndex(playerID, userClubID);
			if (indx != -1)
			{
				TransferBid item = Transfers.GetInstance().transferBids[indx];
				// && binds tighter than ||, so the inner test reads (processed is 1 and the bid is
				// from the user's club with no contract) or processed is 13. A free agent (clubID
				// 0) also passes, but the clubID != 0 guard below then does nothing for it.
				if (clubID == 0 || (item.processed == 1 && item.clubidfrom == userClubID && item.contract == null || item.processed == 13))
				{
					if (clubID != 0)
					{
						// A contract already attached with wagespw of 0 hides the contract offer;
						// any other case shows it. Either way an existing bid hides new transfer
						// and loan bids and shows WithdrawBid.
						if (item.contract != null && item.contract.wagespw == 0)
						{
							playerActions[PlayerActions.MakeContractOffer].SetActive(false);
						}
						else
						{
							playerActions[PlayerActions.MakeContractOffer].SetActive(true);
						}
						playerActions[PlayerActions.MakeTransferBid].SetActive(false);
						playerActions[PlayerActions.MakeLoanBid].SetActive(false);
						playerActions[PlayerActions.WithdrawBid].SetActive(true);
					}
				}
			}
			// A transfer pending at the current date hides both bid buttons, whatever the bid
			// block above set.
			if (Transfers.getPendingTransfer(playerID, Game.instance.CurrentDate) != null)
			{
				playerActions[PlayerActions.MakeTransferBid].SetActive(false);
				playerActions[PlayerActions.MakeLoanBid].SetActive(false);
			}

			if (isOutOnLoan)
			{
				playerActions[PlayerActions.MakeTransferBid].SetActive(false);
				playerActions[PlayerActions.MakeLoanBid].SetActive(false);
			}

			// A non-negative index means a scouting assignment for this player already exists, so
			// a second one can't be started from here.
			if (Scouting.IsPlayerBeingScouted(playerID) > -1)
			{
				playerActions[PlayerActions.ScoutPlayer].SetActive(false);
			}

			// Free agents can't receive transfer or loan bids; the contract offer is shown only
			// when the user has no outstanding bid, so the earlier bid handling isn't undone.
			if (clubID == 0)
			{
				playerActions[PlayerActions.MakeLoanBid].SetActive(false);
				playerActions[PlayerActions.MakeTransferBid].SetActive(false);
				if (indx == -1)
				{
					playerActions[PlayerActions.MakeContractOffer].SetActive(true);
				}
			}

			if (Transfers.playerIsTransferBanned(playerID) == false)
			{
				playerActions[PlayerActions.MakeTransferBid].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Turns rating, potential and age into a credit value. Young players with unmet potential get
	/// a rating bump, the rating maps to a banded base value, and position and age factors are
	/// applied before rounding to thousands with a floor of 1000. Example: rating 80, potential 84,
	/// potential age 24, age 240 months, position type 2: the rating becomes 82, the base is 1500,
	/// times 0.9 gives 1350, with no age cut this gives 1,350,000.
	/// </summary>
	private int getPlayerCreditValue(int playerid)
	{
		var rating = Player.GetRating(playerid);
		var potential = Player.GetPotential(playerid);
		var potentialAge = Player.GetPotentialAge(playerid);
		var ageM = Player.GetAgeInMonths (playerid, Game.instance.CurrentDate);
		var posn = Player.GetPosition(playerid);
		var trait = Player.GetPosition(playerid);
		// The bump applies only while potential exceeds rating and the player is younger than
		// potentialAge years. Under 22 years the rating becomes the average of potential and
		// rating rounded up by Ceiling; from 22 on it becomes the potential itself.
		if (potential > rating)
		{
			if ((potentialAge * 12) > ageM)
			{
				if (((ageM / 12) < 22))
				{
					float pot = (potential + rating) / 2;
					rating = (int)Math.Ceiling(pot);
				}
				else
				{
					rating = potential;
				}
			}
		}
		// postype starts at 2 and each mask test that matches overwrites it. Because the tests run
		// from high bits to low, the lowest matching group wins: a value with bit 1 set always
		// ends at 0, whatever other bits are set.
		int postype = 2;
		if ((trait & 57344) > 0)
		{
			postype = 3;
		}
		if ((trait & 7168) > 0)
		{
			postype = 3;
		}
		if ((trait & 896) > 0)
		{
			postype = 2;
		}
		if ((trait & 112) > 0)
		{
			postype = 2;
		}
		if ((trait & 14) > 0)
		{
			postype = 1;
		}
		if ((trait & 1) > 0)
		{
			postype = 0;
		}
		double credvalue;
		// Both arrays are indexed by postype 0 to 3: az scales the base value and value is the
		// fraction lost per month of age past agedecrinitiate.
		double[] az = new [] { 0.8, 0.9, 0.9, 1.1 }; //position value
		double[] value = new [] { 0.001, 0.002, 0.002, 0.003 };
		// 264 months is 22 years; each month beyond it costs value[postype] of the worth in the
		// age step below.
		int agedecrinitiate = 264;//Age in months

		// Ratings 70, 80 and 87 to 90 take fixed values instead of the banded formula. For example
		// 88 gives 7500, where the band rule would give (29 - 20) * 1000 = 9000.
		if (rating == 70)
		{
			credvalue = 75;
		}
		else if (rating == 80)
		{
			credvalue = 750;
		}
		else if (rating == 87)
		{ //guard value at 87
			credvalue = 5000;
		}
		else if (rating == 88)
		{ //give higher value than high rating value
			credvalue = 7500;
		}
		else if (rating == 89)
		{
			credvalue = 10000;
		}
		else if (rating == 90)
		{
			credvalue = 15000;
		}
		else
		{
			// Band examples: 65 gives 6 * 5 = 30; 75 gives 6 * 50 = 300; 84 gives 5 * 500 = 2500;
			// 93 gives 4 * 10000 = 40000; 95 gives 6 * 10000 = 60000. A rating below 59 makes
			// modrating negative, and the 1000 floor at the end then applies.
			int modrating = (int)rating - 59;
			if (modrating > 34)
			{ //94  95
				int modify = 30;
				modrating = modrating - modify;
				credvalue = modrating * (10000);
			}
			else if (modrating > 30)
			{ //90 - 93
				int modify = 30;
				modrating = modrating - modify;
				credvalue = modrating * (10000);
			}
			else if (modrating > 28)
			{
				int modify = 20;
				modrating = modrating - modify;
				credvalue = modrating * (1000);
			}
			else if (modrating > 20)
			{
				int modify = 20;
				modrating = modrating - modify;
				credvalue = modrating * (500);
			}
			else if (modrating > 10)
			{
				int modify = 10;
				modrating = modrating - modify;
				credvalue = modrating * (50);
			}
			else
			{
				credvalue = modrating * (5);
			}
		}
		//positionating
		credvalue = credvalue * az[postype];
		//age decriment
		int agdec;
		// Example with postype 2, base 300 and age 400 months: agdec is 136, the factor is 1 -
		// 0.002 * 136 = 0.728, so 270 after the position factor becomes 196.56. Ages up to 264
		// months leave agdec at 0 and the factor at 1.
		agdec = ageM - agedecrinitiate;
		if (agdec < 0)
		{
			agdec = 0;
		}

		credvalue = credvalue * (1 - value[postype] * (agdec));
		//potentialvalue
		if (postype == 0)
		{
			agdec = ageM - 360;
		}
		else
		{
			agdec = ageM - 336;
		}
		// A further late-age cut applies for ratings of 92 or less past 360 months (postype 0) or
		// 336 months (others). Continuing the example: agdec 64 gives s = 16, two divisions by 1.5
		// turn 196.56 into 87.36, and the final factor 0.84 gives 73.38.
		if (rating <= 92 && agdec > 0)
		{
			int s = agdec % 24;
			for (; agdec > 24; agdec = agdec - 24)
			{
				credvalue = credvalue / 1.5;
			}
			credvalue = credvalue * (1 - (0.01 * s));
		}
		// Flooring then multiplying gives whole thousands: 73.38 becomes 73000. Any result under
		// 1000, including negative values from low ratings or a large age factor, is raised to
		// 1000.
		credvalue = Math.Floor(credvalue);
		credvalue = credvalue * 1000;
		if (credvalue < 1000)
		{
			credvalue = 1000;
		}
		return (int)credvalue;
	}
	/// <summary>
	/// Builds the bonus buttons (sign, cash injection, heal, morale, fitness), labels them, wires
	/// them and shows each cost, then enables or hides them for the loaned-out, own-player and
	/// other-club cases. The purchase callbacks call it again, so it must stay safe to run more
	/// than once.
	/// </summary>
	void InitBonusActionsMenu()
	{
		int userClubID = Game.GetCurrentUserClubID();
		// bonusTab is the PlayerBio object under the Profile panel; DrawProfileContent also writes
		// its titles, so this method has to run before the first DrawProfileContent call.
		bonusTab = tabContent[PlayerTabs.Profile].transform.Find("PlayerBio").gameObject;
		bonusTab.transform.Find("BioPanel/Text").GetComponent<Text>().text = Translation.GetText("player-bio");

		bonusActions = new Dictionary<BonusActions, GameObject>();
		bonusActions[BonusActions.SignPlayer] = tabContent[PlayerTabs.Contract].transform.Find("SignPlayer").gameObject;
		bonusActions[BonusActions.CashInjection] = tabContent[PlayerTabs.Contract].transform.Find("CashInjection").gameObject;
		bonusActions[BonusActions.HealPlayer] = bonusTab.transform.Find("BoostPanel/HealPlayer").gameObject;
		bonusActions[BonusActions.BoostMoral] = bonusTab.transform.Find("BoostPanel/BoostMorale").gameObject;
		bonusActions[BonusActions.BoostFitness] = bonusTab.transform.Find("BoostPanel/BoostFitness").gameObject;

		bonusTab.transform.Find("BoostPanel/BoostFitness/Text").GetComponent<Text>().text = Translation.GetText("boost-fitness");
		bonusTab.transform.Find("BoostPanel/BoostMorale/Text").GetComponent<Text>().text = Translation.GetText("Boost-Morale-Title");
		bonusTab.transform.Find("BoostPanel/HealPlayer/Text").GetComponent<Text>().text = Translation.GetText("Heal-Player-Title");

		Button signPlayerBtn = bonusActions[BonusActions.SignPlayer].GetComponent<Button>();
		signPlayerBtn.onClick.AddListener(() =>
		{
			// Signing uses the clubID field at click time; ShowPlayer overwrites that field with
			// the player's current club.
			Player.SignPlayer(playerID, clubID);
		});

		Button cashInjectionBtn = bonusActions[BonusActions.CashInjection].GetComponent<Button>();
		bonusActions[BonusActions.CashInjection].transform.Find("Text").GetComponent<Text>().text = Translation.GetText("cash-injection");
		cashInjectionBtn.onClick.AddListener(() =>
		{
			// Cash injection switches to the shop screen and then closes the current modal.
			UI.GetInstance().ChangeScreen(Constants.SHOP_SCREEN);
			ModalController.Instance().CloseModal();
		});

		Button healPlayerBtn = bonusActions[BonusActions.HealPlayer].GetComponent<Button>();
		// Listeners are cleared before adding because this method reruns after each purchase;
		// without the clear, one click would fire the handler, and so the purchase request, once
		// per rerun.
		healPlayerBtn.onClick.RemoveAllListeners();
		healPlayerBtn.onClick.AddListener(() =>
		{
			HealPlayer();
		});
		// Displayed costs of 200, 100 and 100 credits match the amounts hard-coded in HealPlayer,
		// BoostFitness and BoostMoral; a price change has to be made in both places.
		bonusActions[BonusActions.HealPlayer].transform.Find("CreditsText").GetComponent<Text>().text = (200).ToString();

		Button boostFitBtn = bonusActions[BonusActions.BoostFitness].GetComponent<Button>();
		boostFitBtn.onClick.RemoveAllListeners();
		boostFitBtn.onClick.AddListener(() =>
		{
			BoostFitness();
		});
		bonusActions[BonusActions.BoostFitness].transform.Find("CreditsText").GetComponent<Text>().text = (100).ToString();

		Button boostMoralBtn = bonusActions[BonusActions.BoostMoral].GetComponent<Button>();
		boostMoralBtn.onClick.RemoveAllListeners();
		boostMoralBtn.onClick.AddListener(() =>
		{
			BoostMoral();
		});
		bonusActions[BonusActions.BoostMoral].transform.Find("CreditsText").GetComponent<Text>().text = (100).ToString();

		// The format groups thousands with the current culture's separator, so a credit value of
		// 12345 shows as 12,345 in an English culture.
		bonusActions[BonusActions.SignPlayer].transform.Find("CreditsText").GetComponent<Text>().text = String.Format("{0:#,###0}", Player.GetCreditPlayerValue(Player.GetValueForShop(playerID, Game.instance.CurrentDate)));
		// Loaned out by the user: the boost buttons stay visible but disabled and Sign Player is
		// hidden. Own player: Sign is hidden and boosts are limited by status. Anyone else: the
		// boosts are hidden and Sign is disabled while the player is on loan.
		if (isOutOnLoan && parentClubID == userClubID)
		{
			healPlayerBtn.interactable = false;
			boostFitBtn.interactable = false;
			boostMoralBtn.interactable = false;
			bonusActions[BonusActions.SignPlayer].SetActive(false);
		}
		else if (ownPlayer)
		{
			ManagedClub myClub = Game.GetCurrentUserClub(Game.instance.g_currUser);
			// Morale and fitness come from the managed club's status map; a player missing from
			// PlayerStatus would make this indexer fail before any button is set.
			PlayerStatusInfo psi = myClub.PlayerStatus[playerID];

			bonusActions[BonusActions.SignPlayer].SetActive(false);

			if (!Player.IsInjured(playerID, Game.instance.CurrentDate))
			{
				bonusActions[BonusActions.HealPlayer].SetActive(false);
			}

			// Fitness at exactly 100 disables the fitness boost. Morale of 9 or more disables the
			// morale boost, since BoostMoralCallback adds 2 and caps at 10.
			if (psi.fitness == 100)
			{
				boostFitBtn.interactable = false;
			}

			if (psi.morale >= 9)
			{
				boostMoralBtn.interactable = false;
			}

		}
		else
		{
			bonusActions[BonusActions.HealPlayer].SetActive(false);
			bonusActions[BonusActions.BoostMoral].SetActive(false);
			bonusActions[BonusActions.BoostFitness].SetActive(false);
			if (isOutOnLoan)
			{
				signPlayerBtn.interactable = false;
			}
		}

		// The contract screen receives the same sign and cash objects so it can show or hide them
		// during its own offer flows.
		contractScreen.signPlayerBtn = bonusActions[BonusActions.SignPlayer];
		contractScreen.cashInjectionBtn = bonusActions[BonusActions.CashInjection];
	}

	// main method that initializes playerprofile
	public void ShowPlayer(int id)
	{
		// Depends on ownPlayer, isOutOnLoan and loanClubID set earlier by InitPlayerProfileScreen;
		// this method only redraws content and chooses the action set for the given id.
		playerID = id;
		// clubID is replaced with the player's current club; wages, form, next fixture and squad
		// redraws below all read this field.
		clubID = Player.GetClubID(playerID);

		int clubid = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
		if (clubID == clubid)
		{
			// Favourite team-mates are fetched only when the player is at the user's managed club.
			Player.GetFavouriteTeamMates(id);
		}

		bool pendingTransferExists = PlayerData.GetPendingTransferExists(id);

		DrawPlayerCard(playerID);
		transform.Find("TopPanel/Player Name").GetComponent<Text>().text = Player.GetName(playerID, true);
		DrawProfileContent(playerID);
		DrawScoutReportContent(playerID);

		// Contract content is drawn after profile and scout content, and the Profile tab is opened
		// last in every branch, which also runs RefreshActionTabButtons.
		contractScreen.DrawContent(playerID);

		// A player loaned in to the user's club gets no list or shortlist adjustment, leaving the
		// InitActionsMenu state in place.
		if (isOutOnLoan && loanClubID == clubid)
		{
			SwitchTab(PlayerTabs.Profile);
		}
		else if (ownPlayer)
		{
			ShowOwnPlayerActionTabs(playerID);
			SwitchTab(PlayerTabs.Profile);
		}
		else
		{
			ShowOtherPlayerActionTabs();
			SwitchTab(PlayerTabs.Profile);
		}
	}

	/// <summary>
	/// Fills the main card with details, mini attributes and image for the given id, which may
	/// differ from the playerID field.
	/// </summary>
	private void DrawPlayerCard(int playerID)
	{
		playerCard.GetComponent<PlayerCard>().FillPlayerDetails(playerID);
		playerCard.GetComponent<PlayerCard>().DrawPlayerMiniAttributes(playerID);
		playerCard.GetComponent<PlayerCard>().GetPlayerImage(playerID);
	}

	/// <summary>
	/// Rewrites every profile field for the player: bio, contract wage, age, morale, fitness, form,
	/// position, injury, suspension, transfer status and loan panel. It is called again after list
	/// changes and purchases, so each field is overwritten on every call rather than appended to.
	/// </summary>
	private void DrawProfileContent(int playerID)
	{
		//bio
		tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/Nationality/Text").GetComponent<Text>().text = CountryData.GetNationality(PlayerData.GetCountryDataID(playerID));
		tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/Nationality/Flag").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(PlayerData.GetCountryDataID(playerID)));
		tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/Foot/Text").GetComponent<Text>().text = Helpers.GetPreferredFootString((PreferredFoot)PlayerData.GetFoot(playerID));
		// Only the icon that matches the stored foot value is activated; any other value activates
		// none of them.
		switch (PlayerData.GetFoot(playerID))
		{
			case (int)PreferredFoot.Right:
				tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/Foot/rightfoot").gameObject.SetActive(true);
				break;
			case (int)PreferredFoot.Left:
				tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/Foot/leftfoot").gameObject.SetActive(true);
				break;
			case (int)PreferredFoot.Both:
				tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/Foot/bothfeet").gameObject.SetActive(true);
				break;
		}
		tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/ContractBox/WageValue").GetComponent<Text>().text = Helpers.GetValueText(Player.GetWages(playerID, clubID, Game.instance.CurrentDate), true);
		tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/AgeBox/Value").GetComponent<Text>().text = Player.GetAge(playerID).ToString();
		tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/AgeBox/Dob").GetComponent<Text>().text = PlayerData.GetDateOfBirth(playerID).ToString("dd/MM/yyyy");
		tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/Weight/Value").GetComponent<Text>().text = PlayerData.GetWeight(playerID) + " " + Translation.GetText("stat-kg");
		tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/Height/Value").GetComponent<Text>().text = PlayerData.GetHeight(playerID) + " " + Translation.GetText("stat-cm");

		tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/Morale/Value").GetComponent<Text>().text = Player.GetMoraleName(Player.GetMorale(playerID, Game.instance.CurrentDate));
		tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/Morale/Image").GetComponent<Image>().sprite = UI.GetInstance().GetMoralSprite(Player.GetMorale(playerID, Game.instance.CurrentDate));
		tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/Fitness/Value").GetComponent<Text>().text = Player.GetFitness(playerID, Game.instance.CurrentDate) + "%";

		// These titles are written on bonusTab, which is the PlayerBio object, so this block
		// depends on InitBonusActionsMenu having run.
		bonusTab.transform.Find("Nationality/title").GetComponent<Text>().text = Translation.GetText("nationality");
		bonusTab.transform.Find("Foot/title").GetComponent<Text>().text = Translation.GetText("Squad-Foot");
		bonusTab.transform.Find("AgeBox/title").GetComponent<Text>().text = Translation.GetText("Squad-Age");
		bonusTab.transform.Find("Height/title").GetComponent<Text>().text = Translation.GetText("player-height");
		bonusTab.transform.Find("Weight/title").GetComponent<Text>().text = Translation.GetText("player-weight");
		bonusTab.transform.Find("Fitness/title").GetComponent<Text>().text = Translation.GetText("training-type-fitness");
		bonusTab.transform.Find("Morale/title").GetComponent<Text>().text = Translation.GetText("Squad-Morale");
		bonusTab.transform.Find("ContractBox/wagestitle").GetComponent<Text>().text = Translation.GetText("wages");

		bonusTab.transform.Find("FormBox/title").GetComponent<Text>().text = Translation.GetText("Squad-Form");
		//Player status
		tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/StatusPanel/Text").GetComponent<Text>().text = Translation.GetText("player-status");

		//current season stats are used for form as well
		var s = Player.GetCurrentSeasonStats(playerID, new int[] { clubID });
		// The form box has slots rating1 to rating4. i starts at 1 and the loop breaks once i
		// reaches 5, so at most four ratings are written, e.g. six form entries fill only the
		// first four slots. An empty stats list leaves the slots unchanged.
		if (s.Count > 0)
		{
			int i = 1;
			GameObject form = tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/FormBox").gameObject;
			foreach (int rating in s[0].form)
			{
				form.transform.Find("rating" + i).GetComponent<Text>().text = rating.ToString();
				i++;
				if (i >= 5)
				{
					break;
				}
			}
		}
		// The position is read with its second argument true here, unlike the plain call in the
		// compare and credit-value code.
		tabContent[PlayerTabs.Profile].transform.Find("Position/Value").GetComponent<Text>().text = Helpers.GetPlayerPositionString(Player.GetPosition(playerID, true));
		if (Player.IsInjured(playerID, Game.instance.CurrentDate))
		{
			DateTime returndate = Player.getInjuryReturnDate(playerID);
			TimeSpan nd = returndate - Game.instance.CurrentDate;
			// Over ten days the return is shown in weeks rounded up: 17 days gives 3 weeks. Ten
			// days or fewer goes through the number-of-days template, so 4.2 days gives 5.
			if (nd.TotalDays > 10)
			{
				tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/Injury/Injury/numberofweeks").GetComponent<Text>().text = Math.Ceiling(nd.TotalDays / 7).ToString() + " " + Translation.GetText("weeks");
			}
			else
			{
				string itxt = Translation.GetText("number-of-days");
				var replacements = new Dictionary<string, string>() { { "number", Math.Ceiling(nd.TotalDays).ToString() } };
				string txt = Translation.TemplateReplace(itxt, replacements);
				tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/Injury/Injury/numberofweeks").GetComponent<Text>().text = txt;
			}
			tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/Injury/Injury/returndate").GetComponent<Text>().text = returndate.ToString("dd/MM/yyyy");
			tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/Injury/Injury/InjuryName").GetComponent<Text>().text = Player.getInjuryName(playerID);
		}
		else
		{
			tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/Injury/Injury/returndate").GetComponent<Text>().text = string.Empty;
			tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/Injury/Injury/InjuryName").GetComponent<Text>().text = string.Empty;
			tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/Injury/Injury/numberofweeks").GetComponent<Text>().text = Translation.GetText("None");
		}

		// -1 for both values is passed on when GetNextFixture returns null, so the suspension
		// check runs even with no upcoming fixture.
		int competitiontype = -1;
		int competitionid = -1;
		var icompId = Game.instance.GetNextFixture(clubID);
		if (icompId != null)
		{
			competitiontype = icompId.fixture.competitiontype;
			competitionid = icompId.fixture.competitionid;
		}
		if (Player.IsSuspended(playerID, Player.GetAssociationID(playerID), competitiontype, competitionid))
		{
			int num = Player.getSuspendedNumGames(playerID, Player.GetAssociationID(playerID), competitiontype, competitionid);
			tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/Suspension/Suspension/numberofweeks").GetComponent<Text>().text = num + " " + Translation.GetText("games");
		}
		else
		{
			tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/Suspension/Suspension/numberofweeks").GetComponent<Text>().text = Translation.GetText("None");
		}

		// One status label is chosen in priority order: transfer listed, loan listed, transfer
		// banned, on loan, transfer pending, otherwise not listed. A player both loan listed and
		// banned therefore shows loan listed.
		if (Transfers.IsOnTransferList(playerID))
		{
			tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/Transferlisted/Transferlisted/text").GetComponent<Text>().text = Translation.GetText("transfer-listed");
		}
		else if (Transfers.IsOnLoanList(playerID))
		{
			tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/Transferlisted/Transferlisted/text").GetComponent<Text>().text = Translation.GetText("loan-listed");
		}
		else if (Transfers.playerIsTransferBanned(playerID))
		{
			tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/Transferlisted/Transferlisted/text").GetComponent<Text>().text = Translation.GetText("transfer-banned");
		}
		else if (isOutOnLoan)
		{
			tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/Transferlisted/Transferlisted/text").GetComponent<Text>().text = Translation.GetText("loan");
		}
		else if (Transfers.getPendingTransfer(playerID, Game.instance.CurrentDate) != null)
		{
			tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/Transferlisted/Transferlisted/text").GetComponent<Text>().text = Translation.GetText("transfer-pending");
		}
		else
		{
			tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/Transferlisted/Transferlisted/text").GetComponent<Text>().text = Translation.GetText("not-listed");
		}

		if (isOutOnLoan)
		{
			//loanclub
			GameObject loanPanel = tabContent[PlayerTabs.Profile].transform.Find("LoanPanel").gameObject;
			// The panel names the parent club, the one the player left, and the loan end date; the
			// crest loads through a coroutine started on this component, so the image arrives
			// after this method returns.
			loanPanel.SetActive(true);
			loanPanel.transform.Find("LoanClub").GetComponent<Text>().text = Club.GetName(parentClubID);
			loanPanel.transform.Find("Date").GetComponent<Text>().text = loanEndDate.ToString("dd/MM/yyyy");

			string lurl = Game.instance.g_ClubData[parentClubID].LogoFilename;
			StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(lurl), lurl, loanPanel.transform.Find("TeamImage").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
		}

	}

	/// <summary>
	/// Places markers on the Position pitch for each of the 11 slots of formation 20 that the
	/// player's position mask can cover. Slots with a best fit rating of 0 get the helper's default
	/// colour, ratings from 1 to 14 get a second colour, and 15 or more get no marker.
	/// </summary>
	private void DrawPitchPositions()
	{
		int formationid = 20;
		GameObject panel = tabContent[PlayerTabs.Profile].transform.Find("Position/Pitch").gameObject;
		GameObject posHelper = panel.transform.Find("posHelper").gameObject;

		int[][] gridpositions = FormationData.g_formations[formationid];
		int posmask = Player.GetPosition(playerID);

		// The pitch grid is 7 columns x 9 rows
		int gridcols = 7;
		int gridrows = 9;
		// sizeDelta gives the pitch panel's size; columnWidth and rowHeight are half a cell, used
		// below to centre each marker in its cell.
		Vector2 pitchRectSize = panel.GetComponent<RectTransform>().sizeDelta;
		float columnWidth = (pitchRectSize.x / gridcols) / 2;
		float rowHeight = (pitchRectSize.y / gridrows) / 2;


		for (int gridid = 0; gridid < 11; gridid++)
		{
			int gridx = gridpositions[gridid][0];
			int gridy = gridpositions[gridid][1];

			int posoutrating = 100;//100 is for not shown in grid
			int posget = 1;
			int[] formationAtPos = FormationData.g_formations[formationid][gridid];
			// Only slots whose grid cell shares a bit with the player's mask are scored; others
			// leave posoutrating at 100 and draw nothing.
			if ((posmask & (int)FormationData.g_black_gridpos[gridy, gridx]) != 0)
			{
				// posget starts at 1 and doubles from posid 1 onward, so on each pass it is bit
				// posid of the mask. For every bit the player has, the cell's rating for that
				// position is read and the lowest is kept.
				for (int posid = 0; posid < 16; posid++)
				{
					if (posid > 0)
					{
						posget <<= 1;
					}
					if ((posmask & posget) != 0)
					{
						int outpos = (int)FormationData.Grid_outtapos_multi[posid, gridy, gridx];
						if (outpos < posoutrating)
						{   // Keep best score for display colour
							posoutrating = outpos;
						}
					}
				}
				// Offset to center of grid square.
				// 2.0 * columnWidth = the width of the square.
				int FormationDataPosX = SwitchPosXFormationData(formationAtPos[0]);

				if (posoutrating == 0)
				{
					GameObject newobj = UnityEngine.GameObject.Instantiate(posHelper);
					newobj.transform.SetParent(panel.transform);
					newobj.transform.localScale = posHelper.transform.localScale;
					newobj.name = "Pos" + gridid;
					newobj.SetActive(true);
					// The x index is mirrored first. Example: a 350-wide pitch gives columnWidth
					// 25; a mirrored x of 2 places the marker at 2 * 25 * 2 + 25 = 125, the centre
					// of the third column.
					newobj.GetComponent<RectTransform>().anchoredPosition = new Vector2((columnWidth * 2) * FormationDataPosX + columnWidth, (rowHeight * 2) * formationAtPos[1] + rowHeight);
				}
				else if (posoutrating < 15)
				{
					GameObject newobj = UnityEngine.GameObject.Instantiate(posHelper);
					newobj.transform.SetParent(panel.transform);
					newobj.transform.localScale = posHelper.transform.localScale;
					newobj.name = "Pos" + gridid;
					newobj.SetActive(true);
					newobj.GetComponent<Image>().color = Helpers.HexToColour("FF6200FF");
					newobj.GetComponent<RectTransform>().anchoredPosition = new Vector2((columnWidth * 2) * FormationDataPosX + columnWidth, (rowHeight * 2) * formationAtPos[1] + rowHeight);
				}

			}
		}
	}

	/// <summary>
	/// Mirrors a column index across the 7-column grid: 0 becomes 6, 3 stays 3, 6 becomes 0. Any
	/// value outside 0 to 6 returns 0.
	/// </summary>
	private int SwitchPosXFormationData(int posX)
	{
		switch (posX)
		{
			case 6:
				return 0;
			case 5:
				return 1;
			case 4:
				return 2;
			case 3:
				return 3;
			case 2:
				return 4;
			case 1:
				return 5;
			case 0:
				return 6;
			default:
				return 0;
		}
	}

	/// <summary>
	/// Fills the current-season summary from stats[0], translates the headers, then rebuilds the
	/// career table with one row per stats entry, from the last entry to the first.
	/// </summary>
	private void DrawStatsContent(int playerID)
	{
		//stats for this season
		List<PlayerStats> stats = Player.GetStats(playerID);
		// With no stats every summary field shows the not-applicable text instead of indexing an
		// empty list.
		bool hasStats = stats.Count > 0;
		tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/Assists/Value").GetComponent<Text>().text = hasStats ? stats[0].Ass.ToString() : Translation.GetText("not-applicable");
		tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/Goals/Value").GetComponent<Text>().text = hasStats ? stats[0].GS.ToString() : Translation.GetText("not-applicable");
		tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/Apps/Value").GetComponent<Text>().text = hasStats ? stats[0].App.ToString() + " (" + stats[0].SubApp.ToString() + ")" : Translation.GetText("not-applicable");
		tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/Cards/yellowVal").GetComponent<Text>().text = hasStats ? stats[0].YC.ToString() : Translation.GetText("not-applicable");
		tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/Cards/redVal").GetComponent<Text>().text = hasStats ? stats[0].RC.ToString() : Translation.GetText("not-applicable");
		tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/AvgRating/Value").GetComponent<Text>().text = hasStats ? stats[0].AvP.ToString("N2") : Translation.GetText("not-applicable");
		tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/MOTM/Value").GetComponent<Text>().text = hasStats ? stats[0].MoM.ToString() : Translation.GetText("not-applicable");

		tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/Goals/Panel/title").GetComponentInChildren<Text>().text = Translation.GetText("playerinfo-goal");
		tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/Assists/Panel/title").GetComponentInChildren<Text>().text = Translation.GetText("playerinfo-assist");
		tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/Apps/Panel/title").GetComponentInChildren<Text>().text = Translation.GetText("appearance");
		tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/Cards/Panel/title").GetComponentInChildren<Text>().text = Translation.GetText("cards");
		tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/Goals/Panel/title").GetComponentInChildren<Text>().text = Translation.GetText("playerinfo-goal");
		tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/AvgRating/Panel/title").GetComponentInChildren<Text>().text = Translation.GetText("Squad-AvgPerformance");
		tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/MOTM/Panel/title").GetComponentInChildren<Text>().text = Translation.GetText("playerinfo-manofmatch");
		tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/Current Season Overview/Panel/title").GetComponentInChildren<Text>().text = Translation.GetText("current-season-overview");
		tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/Season").GetComponentInChildren<Text>().text = Translation.GetText("gn-Season");
		tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/Club").GetComponentInChildren<Text>().text = Translation.GetText("club");

		tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/Comp").GetComponentInChildren<Text>().text = Translation.GetText("player-fee");
		tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/App").GetComponentInChildren<Text>().text = Translation.GetText("Squad-Apps");
		tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/GS").GetComponentInChildren<Text>().text = Translation.GetText("Squad-GoalsScored");
		tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/Ass").GetComponentInChildren<Text>().text = Translation.GetText("player-assists");
		tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/MoM").GetComponentInChildren<Text>().text = Translation.GetText("MoM");
		tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/Ass").GetComponentInChildren<Text>().text = Translation.GetText("player-assists");
		tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/AvP").GetComponentInChildren<Text>().text = Translation.GetText("Squad-AvgPerformance");
		tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/Ass").GetComponentInChildren<Text>().text = Translation.GetText("player-assists");
		tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/YC").GetComponentInChildren<Text>().text = Translation.GetText("player-yellow-cards");
		tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/RC").GetComponentInChildren<Text>().text = Translation.GetText("player-red-cards");
		tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/OG").GetComponentInChildren<Text>().text = Translation.GetText("player-own-goals");
		tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/CS").GetComponentInChildren<Text>().text = Translation.GetText("player-clean-sheets");


		//player career stat
		GameObject helper = tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/ScrollView/PlayerStatsPanel").gameObject;
		GameObject row = helper.transform.Find("PlayerRow").gameObject;

		List<Transfer> playerTransfers = Transfers.getPlayerTransfers(playerID);
		// Child 0 is the PlayerRow template and is kept; every later child is destroyed. Unity
		// defers Destroy to the end of the frame, so the child count and indexes stay valid while
		// this loop runs.
		for (int i = 1, len = helper.transform.childCount; i < len; i++)
		{
			GameObject point = helper.transform.GetChild(i).gameObject;
			Destroy(point);
		}
		// Rows are instantiated from the last entry down to the first, so stats[0] ends up as the
		// bottom row.
		for (int i = stats.Count - 1; i >= 0; i--)
		{
			//parse stat's club ID to get current seasons start date
			int clubid = Player.GetClubID(playerID);
			int assid = Club.GetAssociationID(clubid);
			string seasonid = Association.GetCurrentSeasonID(assid);
			DateTime seasonDate = Association.GetSeasonStartDate(assid, seasonid);
			// The season start passes through Floor with a 30-day span and is then moved to day 1
			// of its month, giving the cutoff for transfers counted in this season.
			var seasonStart = seasonDate.Floor(new System.TimeSpan(30, 0, 0, 0));
			DateTime startDate = new DateTime(seasonStart.Year, seasonStart.Month, 1);

			PlayerStats stat = stats[i];
			// Only transfers into the row's club on or after the cutoff count; the first one found
			// supplies the fee cell.
			List<Transfer> sstat = playerTransfers.Where(x => x.ClubIDNew == stat.ClubID && x.Date >= startDate).ToList();
			GameObject point = UnityEngine.GameObject.Instantiate(row);
			point.transform.SetParent(helper.transform);
			point.transform.localScale = row.transform.localScale;
			point.SetActive(true);
			point.name = "Stat" + i;
			point.transform.Find("PlayerContent/Season").GetComponent<Text>().text = Game.instance.g_season.SeasonID;
			point.transform.Find("PlayerContent/Club").GetComponent<Text>().text = Club.GetName(stat.ClubID);
			// stat is declared inside the loop body, so each row's click handler captures its own
			// entry and opens that row's club screen.
			point.transform.Find("PlayerContent/Club").GetComponent<Button>().onClick.AddListener(() =>
			{
				UI.GetInstance().DrawClubScreen(stat.ClubID);
				ModalController.Instance().CloseAllModals();
			});
			if (sstat != null && sstat.Count > 0)
			{
				// Negative amounts are markers rather than fees: -1 and -2 show the loan text, -3
				// youth, -4 Retired; anything else is formatted as money.
				if (sstat[0].Amount == -1)
				{
					point.transform.Find("PlayerContent/Fee").GetComponent<Text>().text = Translation.GetText("loan");
				}
				else if (sstat[0].Amount == -2)
				{
					point.transform.Find("PlayerContent/Fee").GetComponent<Text>().text = Translation.GetText("loan");
				}
				else if (sstat[0].Amount == -3)
				{
					point.transform.Find("PlayerContent/Fee").GetComponent<Text>().text = Translation.GetText("youth");
				}
				else if (sstat[0].Amount == -4)
				{
					point.transform.Find("PlayerContent/Fee").GetComponent<Text>().text = "Retired";
				}
				else
				{
					point.transform.Find("PlayerContent/Fee").GetComponent<Text>().text = Helpers.GetValueText(sstat[0].Amount, true);
				}
			}
			else
			{
				point.transform.Find("PlayerContent/Fee").GetComponent<Text>().text = string.Empty;
			}
			point.transform.Find("PlayerContent/App").GetComponent<Text>().text = stat.App.ToString() + " (" + stat.SubApp.ToString() + ")";
			point.transform.Find("PlayerContent/GS").GetComponent<Text>().text = stat.GS.ToString();
			point.transform.Find("PlayerContent/Ass").GetComponent<Text>().text = stat.Ass.ToString();
			point.transform.Find("PlayerContent/MoM").GetComponent<Text>().text = stat.MoM.ToString();
			point.transform.Find("PlayerContent/AvP").GetComponent<Text>().text = stat.AvP.ToString("N2");
			point.transform.Find("PlayerContent/YC").GetComponent<Text>().text = stat.YC.ToString();
			point.transform.Find("PlayerContent/RC").GetComponent<Text>().text = stat.RC.ToString();
			point.transform.Find("PlayerContent/OG").GetComponent<Text>().text = stat.OG.ToString();
			point.transform.Find("PlayerContent/CS").GetComponent<Text>().text = stat.CS.ToString();
		}
	}

	/// <summary>
	/// Splits the display attributes into technical, physical and mental groups, keeper-specific
	/// when the player is a keeper, skips values of 0, and draws each group into its grid on the
	/// Awards panel.
	/// </summary>
	private void DrawAttributesContent(int playerID)
	{
		//get data of all 3 group of attributes
		PlayerAttributes attr = Attributes.GetAttributesForDisplay(playerID);
		int[] techAttrOrder = null;
		int[] physAttrOrder = null;
		int[] mentAttrOrder = null;

		Dictionary<int, KeyValuePair<string, int>> techAttr = new Dictionary<int, KeyValuePair<string, int>>();
		Dictionary<int, KeyValuePair<string, int>> physAttr = new Dictionary<int, KeyValuePair<string, int>>();
		Dictionary<int, KeyValuePair<string, int>> mentAttr = new Dictionary<int, KeyValuePair<string, int>>();

		techAttrOrder = AttributesFunctions.GetTechnicalAttributesDisplayOrder(attr.isKeeper);
		physAttrOrder = AttributesFunctions.GetPhysicalAttributesDisplayOrder(attr.isKeeper);
		mentAttrOrder = AttributesFunctions.GetMentalAttributesDisplayOrder(attr.isKeeper);

		foreach (int attrID in techAttrOrder)
		{
			// Attributes whose display value is 0 are left out of the grid. Dictionary.Add throws
			// if an order list repeats an id.
			if (attr.attrsDisplay[attrID] != 0)
			{
				techAttr.Add(attrID, new KeyValuePair<string, int>(Attributes.attributeIdToFullName(attrID, attr.isKeeper), attr.attrsDisplay[attrID]));
			}
		}
		foreach (int attrID in physAttrOrder)
		{
			if (attr.attrsDisplay[attrID] != 0)
			{
				physAttr.Add(attrID, new KeyValuePair<string, int>(Attributes.attributeIdToFullName(attrID, attr.isKeeper), attr.attrsDisplay[attrID]));
			}
		}
		foreach (int attrID in mentAttrOrder)
		{
			if (attr.attrsDisplay[attrID] != 0)
			{
				mentAttr.Add(attrID, new KeyValuePair<string, int>(Attributes.attributeIdToFullName(attrID, attr.isKeeper), attr.attrsDisplay[attrID]));
			}
		}

		//PROCESS TECH ATTRIBUTES

		GameObject technicalGrid = tabContent[PlayerTabs.Awards].transform.Find("Technical/AttributeGrid").gameObject;
		GameObject attributeHelper = technicalGrid.transform.Find("Attributepanel").gameObject;
		drawAttributeRows(attributeHelper, technicalGrid, techAttr);
		//PROCESS MENT ATTRIBUTES
		GameObject mentalGrid = tabContent[PlayerTabs.Awards].transform.Find("mental/attributegridmental").gameObject;
		GameObject mentalattributeHelper = mentalGrid.transform.Find("Panel").gameObject;
		drawAttributeRows(mentalattributeHelper, mentalGrid, mentAttr);

		//PROCESS PHY ATTRIBUTES
		GameObject physicalGrid = tabContent[PlayerTabs.Awards].transform.Find("physical/attributegridphysical").gameObject;
		GameObject physicalattributeHelper = physicalGrid.transform.Find("Panel").gameObject;
		drawAttributeRows(physicalattributeHelper, physicalGrid, physAttr);

		tabContent[PlayerTabs.Awards].transform.Find("Technical/Panel/title").GetComponent<Text>().text = Translation.GetText("attr-type-technical");
		tabContent[PlayerTabs.Awards].transform.Find("mental/Panel/title").GetComponent<Text>().text = Translation.GetText("attr-type-mental");
		tabContent[PlayerTabs.Awards].transform.Find("physical/Panel/title").GetComponent<Text>().text = Translation.GetText("attr-type-physical");
	}

	/// <summary>
	/// Clears everything in parent except the template at index 0, then instantiates one row per
	/// entry from the template. Destroy is deferred to the end of the frame, so indexing children
	/// during the loop stays valid.
	/// </summary>
	private void drawAttributeRows(GameObject helper, GameObject parent, Dictionary<int, KeyValuePair<string, int>> data)
	{
		for (int i = parent.transform.childCount, len = 1; len < i; len++)
		{
			GameObject point = parent.transform.GetChild(len).gameObject;
			Destroy(point);
		}

		foreach (KeyValuePair<string, int> attrFullName in data.Values)
		{
			GameObject point = UnityEngine.GameObject.Instantiate(helper);
			point.transform.SetParent(parent.transform);
			point.transform.localScale = helper.transform.localScale;
			point.SetActive(true);
			// Positive values are printed; 0 or below shows the hidden-attribute string. The
			// colour is always taken from the raw value.
			string attrValue = attrFullName.Value > 0 ?
				attrFullName.Value.ToString() :
				AttributesFunctions.GetHiddenAttributeDisplayString();
			point.transform.Find("Text").GetComponent<Text>().text = attrFullName.Key;
			point.transform.Find("Image/Text").GetComponent<Text>().text = attrValue;
			point.transform.Find("Image").GetComponent<Image>().color = Attributes.getAttributeValueColour(attrFullName.Value);
		}
	}

	/// <summary>
	/// Shows either a finished scout report or an in-progress notice with an instant-finish button.
	/// A player with no report and no running assignment leaves the panel as it is.
	/// </summary>
	private void DrawScoutReportContent(int playerId)
	{
		GameObject panel = transform.Find("BottomPanel/Container/ProfileContent/PlayerScoutReport").gameObject;
		if (Game.instance.g_PlayersScouted.ContainsKey(playerId))
		{// has scout report
			ScoutSearchPlayer report = Scouting.FindPlayerReportWithinScoutReports(playerId);
			// Listed as scouted but with no report found in the scout reports leaves the panel
			// unchanged.
			if (report != null)
			{
				string ovptxt = ScoutScreen.GetPlayerScoutResultString(report);
				panel.transform.Find("TopPanel/Text").GetComponent<Text>().text = Translation.GetText("scout-report");
				panel.transform.Find("ReportText").GetComponent<Text>().text = ovptxt;
				panel.transform.Find("ReportText").gameObject.SetActive(true);
				panel.transform.Find("InProgress").gameObject.SetActive(false);
				panel.SetActive(true);
			}
		}
		else
		{// scout report in progress
			int idx = Scouting.IsPlayerBeingScouted(playerId);
			if (idx > -1)
			{
				// The days template's {number} placeholder is replaced with the assignment's
				// duration.
				string strtxt = Translation.GetText("number-of-days").Replace("{number}", Scouting.GetScoutAssignmentDuration(idx).ToString());
				panel.transform.Find("InProgress/Duration").GetComponent<Text>().text = Translation.GetText("scout-report-in-progress") + " - " + strtxt;
				panel.transform.Find("InProgress/InstantScout/Text").GetComponent<Text>().text = Translation.GetText("finish");
				panel.transform.Find("InProgress/InstantScout/CreditsText").GetComponent<Text>().text = Scouting.GetInstantReportCost().ToString();
				// The handler reads the search id from g_ScoutingSearch[idx] at click time, so it
				// relies on idx still pointing at the same assignment then.
				panel.transform.Find("InProgress/InstantScout").GetComponent<Button>().onClick.AddListener(() =>
				{
					string searchid = Game.instance.g_ScoutingSearch[idx].searchid;
					Scouting.BuyFinishReport(searchid, playerId);
				});
				panel.transform.Find("ReportText").gameObject.SetActive(false);
				panel.transform.Find("InProgress").gameObject.SetActive(true);
				panel.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Hides the four transfer and loan list buttons for a loaned player.
	/// </summary>
	private void showLoanedPlayerActionTabs(int playerID)
	{   // Action buttons for loaned players, there are a very limited number of actions that can be done
		playerActions[PlayerActions.AddToTransferList].gameObject.SetActive(false);
		playerActions[PlayerActions.RemoveFromTransferList].gameObject.SetActive(false);
		playerActions[PlayerActions.AddToLoanList].gameObject.SetActive(false);
		playerActions[PlayerActions.RemoveFromLoanList].gameObject.SetActive(false);
	}

	/// <summary>
	/// Transfer list buttons: with no ban and no pending transfer, exactly one of Add and Remove is
	/// shown depending on the current listing; otherwise both are hidden. Loan list buttons follow
	/// the same rule but check only for a pending transfer.
	/// </summary>
	private void ShowOwnPlayerActionTabs(int playerID)
	{
		if (Transfers.playerIsTransferBanned(playerID) == false &&
			Transfers.getPendingTransfer(playerID, Game.instance.CurrentDate) == null)
		{
			if (Transfers.IsOnTransferList(playerID))
			{
				playerActions[PlayerActions.AddToTransferList].gameObject.SetActive(false);
				playerActions[PlayerActions.RemoveFromTransferList].gameObject.SetActive(true);
			}
			else
			{
				playerActions[PlayerActions.RemoveFromTransferList].gameObject.SetActive(false);
				playerActions[PlayerActions.AddToTransferList].gameObject.SetActive(true);
			}
		}
		else
		{
			playerActions[PlayerActions.RemoveFromTransferList].gameObject.SetActive(false);
			playerActions[PlayerActions.AddToTransferList].gameObject.SetActive(false);
		}

		if (Transfers.getPendingTransfer(playerID, Game.instance.CurrentDate) == null)
		{
			if (Transfers.IsOnLoanList(playerID))
			{
				playerActions[PlayerActions.AddToLoanList].gameObject.SetActive(false);
				playerActions[PlayerActions.RemoveFromLoanList].gameObject.SetActive(true);
			}
			else
			{
				playerActions[PlayerActions.AddToLoanList].gameObject.SetActive(true);
				playerActions[PlayerActions.RemoveFromLoanList].gameObject.SetActive(false);
			}
		}
		else
		{
			playerActions[PlayerActions.AddToLoanList].gameObject.SetActive(false);
			playerActions[PlayerActions.RemoveFromLoanList].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Sets the shortlist pair from the current shortlist state, except for a player the user's
	/// club has loaned out, whose shortlist buttons stay hidden from InitActionsMenu.
	/// </summary>
	public void ShowOtherPlayerActionTabs()
	{
		int clubid = Game.GetCurrentUserClubID();
		// Players this club has loaned out need no shortlist actions
		if (!(isOutOnLoan && parentClubID == clubid))
		{
			if (Player.IsOnShortList(playerID))
			{
				playerActions[PlayerActions.AddToShortlist].SetActive(false);
				playerActions[PlayerActions.RemoveFromShortlist].SetActive(true);
			}
			else
			{
				playerActions[PlayerActions.AddToShortlist].SetActive(true);
				playerActions[PlayerActions.RemoveFromShortlist].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Runs at the end of every SwitchTab and recomputes the bid buttons only for another club's
	/// player who isn't on loan, overriding what InitActionsMenu set. Example: with an unprocessed
	/// bid from the user's club, MakeTransferBid and MakeLoanBid are hidden and WithdrawBid is
	/// shown if the player has a club.
	/// </summary>
	public void RefreshActionTabButtons()
	{
		if (!ownPlayer && !isOutOnLoan)
		{
			int userClubID = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
			bool hasMadeBid = (Transfers.getUnprocessedBidIndex(playerID, userClubID) != -1);
			bool hasMadeLoanBid = Transfers.HasMadeLoanBid(userClubID, playerID);
			bool playerIsTransferBanned = Transfers.playerIsTransferBanned(playerID);
			bool PendingTransferExist = Transfers.getPendingTransfer(playerID, Game.instance.CurrentDate) != null;

			//transfer and loan bid
			playerActions[PlayerActions.MakeTransferBid].SetActive(!(hasMadeBid || hasMadeLoanBid || playerIsTransferBanned || PendingTransferExist));
			playerActions[PlayerActions.WithdrawBid].SetActive(hasMadeBid && Player.GetClubID(playerID) != 0);
			// For a free agent both bid buttons end hidden regardless of the flags above; contract
			// offers are handled by the MakeContractOffer button instead.
			if (clubID != 0)
			{
				playerActions[PlayerActions.MakeLoanBid].SetActive(!(hasMadeBid || hasMadeLoanBid || PendingTransferExist));
			}
			else
			{
				playerActions[PlayerActions.MakeLoanBid].SetActive(false);
				playerActions[PlayerActions.MakeTransferBid].SetActive(false);
			}
		}
	}

	public void HideOfferContractBtn()
	{
		playerActions[PlayerActions.MakeContractOffer].SetActive(false);
	}
	/// <summary>
	/// Opens the Contract tab before switching the contract screen to contract-offer mode; the same
	/// order is used by the other offer buttons.
	/// </summary>
	public void ShowContractNegotiations()
	{
		SwitchTab(PlayerTabs.Contract);
		contractScreen.ChangeOfferType(PlayerProfileContractScreen.OfferTypes.Contract);
	}

	/// <summary>
	/// Starts a scout report; when it starts, the scout button is hidden, the report panel redraws
	/// into its in-progress state, and the player is shortlisted with the shortlist buttons swapped
	/// to match.
	/// </summary>
	private void ScoutPlayer()
	{
		bool scouted = Scouting.CreateScoutPlayerReport(playerID);
		if (scouted)
		{
			playerActions[PlayerActions.ScoutPlayer].gameObject.SetActive(false);
			DrawScoutReportContent(playerID);

			//scouting adds a player to the short list
			Player.AddToShortList(playerID, false);
			playerActions[PlayerActions.AddToShortlist].gameObject.SetActive(false);
			playerActions[PlayerActions.RemoveFromShortlist].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// On success the player's morale drops: above 3 it is set to 3, otherwise it falls by 1, so 7
	/// becomes 3 and 3 becomes 2. A failure is reported with the transfer-banned message.
	/// </summary>
	private void AddToTransferList()
	{
		bool success = Transfers.AddToTransferList(playerID);
		if (success)
		{
			if (Player.GetMorale(playerID, Game.instance.CurrentDate) > 3)
			{
				Player.SetMorale(playerID, 3);
			}
			else
			{
				Player.ChangeMorale(playerID, -1, false);
			}

			Helpers.ShowToast(Translation.GetText("added-to-transfer-list"));
			playerActions[PlayerActions.AddToTransferList].gameObject.SetActive(false);
			playerActions[PlayerActions.RemoveFromTransferList].gameObject.SetActive(true);
			DrawProfileContent(playerID);
			// The squad screen is created if needed and redrawn, then its tab is chosen from the
			// player's first-team flag so the listing change is visible there.
			UI.GetInstance().CheckForAndCreateScreenIfNeeded(Constants.SQUAD_SCREEN); //check and create squadScreen
			UI.GetInstance().squadScreen.DrawSquad(clubID);
			if (Player.GetStatus(playerID).firstTeam)
			{
				UI.GetInstance().squadScreen.setSquadTab("FirstTeamButton");
			}
			else
			{
				UI.GetInstance().squadScreen.setSquadTab("ReserveTeamButton");
			}
		}
		else
		{
			Helpers.ShowToast(Translation.GetText("player-transfer-banned"));
		}
	}

	/// <summary>
	/// Removal changes no morale; it swaps the buttons, redraws the profile status and refreshes
	/// the squad screen the same way as adding.
	/// </summary>
	private void RemoveFromTransferList()
	{
		bool success = Transfers.RemoveFromTransferList(playerID);
		if (success)
		{
			Helpers.ShowToast(Translation.GetText("removed-from-transfer-list"));
			playerActions[PlayerActions.AddToTransferList].gameObject.SetActive(true);
			playerActions[PlayerActions.RemoveFromTransferList].gameObject.SetActive(false);
			DrawProfileContent(playerID);
			UI.GetInstance().CheckForAndCreateScreenIfNeeded(Constants.SQUAD_SCREEN); //check and create squadScreen
			UI.GetInstance().squadScreen.DrawSquad(clubID);
			if (Player.GetStatus(playerID).firstTeam)
			{
				UI.GetInstance().squadScreen.setSquadTab("FirstTeamButton");
			}
			else
			{
				UI.GetInstance().squadScreen.setSquadTab("ReserveTeamButton");
			}
		}
	}

	/// <summary>
	/// Players older than 21 lose 2 morale when loan listed; younger players keep theirs.
	/// </summary>
	private void AddToLoanList()
	{
		bool success = Transfers.AddToLoanList(playerID);
		if (success)
		{
			if (Player.GetAge(playerID) > 21)
			{
				Player.ChangeMorale(playerID, -2, false);
			}

			Helpers.ShowToast(Translation.GetText("added-to-loan-list"));
			playerActions[PlayerActions.AddToLoanList].gameObject.SetActive(false);
			playerActions[PlayerActions.RemoveFromLoanList].gameObject.SetActive(true);
			DrawProfileContent(playerID);
			UI.GetInstance().CheckForAndCreateScreenIfNeeded(Constants.SQUAD_SCREEN); //check and create squadScreen
			UI.GetInstance().squadScreen.DrawSquad(clubID);
			if (Player.GetStatus(playerID).firstTeam)
			{
				UI.GetInstance().squadScreen.setSquadTab("FirstTeamButton");
			}
			else
			{
				UI.GetInstance().squadScreen.setSquadTab("ReserveTeamButton");
			}
		}
	}

	private void RemoveFromLoanList()
	{
		bool success = Transfers.RemoveFromLoanList(playerID);
		if (success)
		{
			Helpers.ShowToast(Translation.GetText("removed-from-loan-list"));
			playerActions[PlayerActions.AddToLoanList].gameObject.SetActive(true);
			playerActions[PlayerActions.RemoveFromLoanList].gameObject.SetActive(false);
			DrawProfileContent(playerID);
			UI.GetInstance().CheckForAndCreateScreenIfNeeded(Constants.SQUAD_SCREEN); //check and create squadScreen
			UI.GetInstance().squadScreen.DrawSquad(clubID);
			if (Player.GetStatus(playerID).firstTeam)
			{
				UI.GetInstance().squadScreen.setSquadTab("FirstTeamButton");
			}
			else
			{
				UI.GetInstance().squadScreen.setSquadTab("ReserveTeamButton");
			}
		}
	}

	/// <summary>
	/// The shortlist calls return no result here, so the toast and button swap happen
	/// unconditionally.
	/// </summary>
	private void AddToShortlist()
	{
		Player.AddToShortList(playerID, false);
		Helpers.ShowToast(Translation.GetText("added-to-shortlist"));
		playerActions[PlayerActions.AddToShortlist].gameObject.SetActive(false);
		playerActions[PlayerActions.RemoveFromShortlist].gameObject.SetActive(true);
	}

	private void RemoveFromShortlist()
	{
		Player.RemoveFromShortList(playerID, false);
		Helpers.ShowToast(Translation.GetText("removed-from-shortlist"));
		playerActions[PlayerActions.AddToShortlist].gameObject.SetActive(true);
		playerActions[PlayerActions.RemoveFromShortlist].gameObject.SetActive(false);
	}

	/// <summary>
	/// Charges 200 credits through the same sync request used by the other purchases, after a local
	/// balance check; the server's reply decides the outcome in LifeContractCallback.
	/// </summary>
	private void LifeContract()
	{
		int amount = 200;
		if (Game.instance.SMCredits >= amount)
		{
			UI.GetInstance().ShowGenericLoading();

			AjaxRequest request = new AjaxRequest();
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("action", "sync");
			parameters.Add("productname", "lifecontract");
			parameters.Add("credits", amount.ToString());

			request.Post(parameters, LifeContractCallback);
		}
		else
		{
			Helpers.ShowToast(Translation.GetText("not-enough-credits"));
		}
	}

	private void LifeContractCallback(WWW response)
	{
		// The loading overlay is hidden first so it clears on both success and failure.
		UI.GetInstance().HideGenericLoading();

		var result = SimpleJSON.JSON.Parse(response.text);
		bool success = result["success"].AsBool;
		if (success)
		{
			int credits = result["balance"].AsInt;
			// The server's returned balance replaces the local credit value rather than
			// subtracting the amount locally.
			Game.instance.SaveSMCreditValue(credits);

			Helpers.ShowToast(Translation.GetText("cheat-life-contract-message-title"));

			int clubid = Game.GetCurrentUserClubID();
			// The message carries the player id and the user's club id.
			Messages.Add(22, new object[] { 14, playerID, clubid });
		}
		else
		{
			Helpers.ShowToast(Translation.GetText("not-enough-credits"));
		}
	}

	/// <summary>
	/// On success the move buttons swap, the tactics screen is flagged with firstDraw and the squad
	/// screen redraws, each only if it exists. On failure the first-team-max message is shown with
	/// its Num Players placeholder filled with 25, and the buttons stay as they are.
	/// </summary>
	private void MoveToFirstTeam()
	{
		bool success = Player.SetFirstTeam(playerID, false);
		if (success)
		{
			Helpers.ShowToast(Translation.GetText("sent-to-firstteam"));
			playerActions[PlayerActions.MoveToReserve].SetActive(true);
			playerActions[PlayerActions.MoveToFirst].SetActive(false);
			if (UI.GetInstance().tacticsScreen) UI.GetInstance().tacticsScreen.firstDraw = true;
			if (UI.GetInstance().squadScreen) UI.GetInstance().squadScreen.DrawSquad(clubID);
		}
		else
		{
			Helpers.ShowToast(Translation.TemplateReplace(Translation.GetText("first-team-max"), new Dictionary<string, string> { { "Num Players", 25.ToString() } }));
		}
	}

	/// <summary>
	/// On success the move buttons swap and the squad screen redraws; if the player is found in the
	/// current lineup he is swapped out, and the tactics screen is flagged to redraw.
	/// </summary>
	private void MoveToReserveTeam()
	{
		bool instartingEleven = false;
		bool success = Player.SetReserveTeam(playerID, false);
		if (success)
		{
			Helpers.ShowToast(Translation.GetText("sent-to-reserveteam"));
			playerActions[PlayerActions.MoveToReserve].SetActive(false);
			playerActions[PlayerActions.MoveToFirst].SetActive(true);
			if (UI.GetInstance().squadScreen) UI.GetInstance().squadScreen.DrawSquad(clubID);
			int[] lineup = Game.instance.ManagedClub[Game.instance.g_currUser].Lineup;
			// Scans the first 18 lineup entries, so the lineup array must hold at least 18 slots.
			for (int i = 0; i < 18; i++)
			{
				if (lineup[i] == playerID)
				{
					instartingEleven = true;
				}
			}
			if (instartingEleven)
			{
				Player.SwapDepartingPlayerFromLineup(playerID);
			}
			if (UI.GetInstance().tacticsScreen) UI.GetInstance().tacticsScreen.redraw = true;
		}
	}

	/// <summary>
	/// The local clubID, the user's club, hides the field for this method. The squad list is drawn
	/// for the user's club, filtered to players in this player's position, and the SquadSelect tab
	/// is then opened.
	/// </summary>
	private void InitSelectSquad()
	{
		int clubID = Game.GetCurrentUserClubID();
		squadList = new SquadList(tabContent[PlayerTabs.SquadSelect], tabContent[PlayerTabs.SquadSelect].transform.Find("SquadContainer/ScrollView/SquadPanel").gameObject, 21);

		// The compare label is written on the template row before DrawSquad runs.
		tabContent[PlayerTabs.SquadSelect].transform.Find("SquadContainer/ScrollView/SquadPanel/PlayerRow/PlayerContent/CompareBtn/Text").GetComponent<Text>().text = Translation.GetText("compare-player");

		squadList.DrawSquad(clubID);
		squadList.SquadShowPlayersInPos(Player.GetPosition(playerID), playerID);
		SwitchTab(PlayerTabs.SquadSelect);
	}

	/// <summary>
	/// Opens the comparison tab, which also hides the main card, then fills two cards: the
	/// profile's player on the left and player2 on the right, and draws the grouped stat bars.
	/// </summary>
	public void ComparePlayer(int player2)
	{
		SwitchTab(PlayerTabs.ComparePlayer);
		GameObject p1Card = tabContent[PlayerTabs.ComparePlayer].transform.Find("Player1").gameObject;
		GameObject p2Card = tabContent[PlayerTabs.ComparePlayer].transform.Find("Player2").gameObject;
		p1Card.GetComponent<PlayerCard>().InitAttributesPanel();
		p2Card.GetComponent<PlayerCard>().InitAttributesPanel();

		//player 1
		p1Card.GetComponent<PlayerCard>().FillPlayerDetails(playerID);
		p1Card.GetComponent<PlayerCard>().DrawPlayerMiniAttributes(playerID);
		p1Card.GetComponent<PlayerCard>().GetPlayerImage(playerID);

		//player 2
		p2Card.GetComponent<PlayerCard>().FillPlayerDetails(player2);
		p2Card.GetComponent<PlayerCard>().DrawPlayerMiniAttributes(player2);
		p2Card.GetComponent<PlayerCard>().GetPlayerImage(player2);

		DrawStatBars(playerID, player2);
	}

	/// <summary>
	/// Stat titles follow the first player's keeper flag. A grouped stat is hidden when either
	/// player's value is -1; otherwise its bars and both numbers are updated, provided the stat has
	/// a StatBars child.
	/// </summary>
	private void DrawStatBars(int playerID1, int playerID2)
	{
		GameObject panel = tabContent[PlayerTabs.ComparePlayer];
		PlayerAttributes attr1 = Attributes.GetAttributesForDisplay(playerID1);

		PlayerAttributes attr2 = Attributes.GetAttributesForDisplay(playerID2);
		SetupStatTitles(attr1.isKeeper);
		if (attr1.isKeeper || attr2.isKeeper)
		{
			panel.transform.Find("ComparisonContent/Stat" + 6).gameObject.SetActive(false);
			panel.transform.Find("ComparisonContent/Stat" + 7).gameObject.SetActive(false);
		}
		for (int i = 0; i < attr1.groupedAttrs.Length; i++)
		{
			if (attr1.groupedAttrs[i] == -1 || attr2.groupedAttrs[i] == -1)
			{
				panel.transform.Find("ComparisonContent/Stat" + i).gameObject.SetActive(false);
			}
			else
			{
				panel.transform.Find("ComparisonContent/Stat" + i).gameObject.SetActive(true);
				if (panel.transform.Find("ComparisonContent/Stat" + i + "/StatBars") != null)
				{
					GameObject statBar = panel.transform.Find("ComparisonContent/Stat" + i + "/StatBars").gameObject;
					updateStatsBarWidth(statBar, attr1.groupedAttrs[i], attr2.groupedAttrs[i]);

					panel.transform.Find("ComparisonContent/Stat" + i + "/P1StatVal").GetComponent<Text>().text = attr1.groupedAttrs[i].ToString();
					panel.transform.Find("ComparisonContent/Stat" + i + "/P2StatVal").GetComponent<Text>().text = attr2.groupedAttrs[i].ToString();
				}
			}
		}
	}

	/// <summary>
	/// Stats 0 and 1 share titles for both kinds of player; 2 to 5 switch between keeper and
	/// outfield names, and 6 and 7 are named only for outfield players.
	/// </summary>
	private void SetupStatTitles(bool isKeeper)
	{
		GameObject panel = tabContent[PlayerTabs.ComparePlayer];

		panel.transform.Find("ComparisonContent/Stat" + 0 + "/StatName").GetComponent<Text>().text = Translation.GetText("defending");
		panel.transform.Find("ComparisonContent/Stat" + 1 + "/StatName").GetComponent<Text>().text = Translation.GetText("attacking");
		if (isKeeper)
		{
			panel.transform.Find("ComparisonContent/Stat" + 2 + "/StatName").GetComponent<Text>().text = Translation.GetText("attr-shotStopping");
			panel.transform.Find("ComparisonContent/Stat" + 3 + "/StatName").GetComponent<Text>().text = Translation.GetText("attr-passing");
			panel.transform.Find("ComparisonContent/Stat" + 4 + "/StatName").GetComponent<Text>().text = Translation.GetText("attr-oneOnOnes");
			panel.transform.Find("ComparisonContent/Stat" + 5 + "/StatName").GetComponent<Text>().text = Translation.GetText("attr-aerialAbility");
		}
		else
		{
			panel.transform.Find("ComparisonContent/Stat" + 2 + "/StatName").GetComponent<Text>().text = Translation.GetText("attr-tackling");
			panel.transform.Find("ComparisonContent/Stat" + 3 + "/StatName").GetComponent<Text>().text = Translation.GetText("shooting");
			panel.transform.Find("ComparisonContent/Stat" + 4 + "/StatName").GetComponent<Text>().text = Translation.GetText("attr-passing");
			panel.transform.Find("ComparisonContent/Stat" + 5 + "/StatName").GetComponent<Text>().text = Translation.GetText("attr-dribbling");
			panel.transform.Find("ComparisonContent/Stat" + 6 + "/StatName").GetComponent<Text>().text = Translation.GetText("attr-strength");
			panel.transform.Find("ComparisonContent/Stat" + 7 + "/StatName").GetComponent<Text>().text = Translation.GetText("attr-pace");
		}
	}

	/// <summary>
	/// Maps two values to a split point around 0.5. Example: 80 and 60 give perDiff 25, then 0.5 -
	/// 0.125 = 0.375; 60 and 80 give perDiff -33.3, then 0.5 + 0.1667 = 0.667. A num1 of 0 divides
	/// by zero and yields infinity or NaN in float arithmetic.
	/// </summary>
	private float GetPercentageDiff(float num1, float num2)
	{
		float perDiff = (num1 - num2) / num1 * 100;
		float returnNum = Math.Abs(perDiff / 100) * (0.5f);
		if (perDiff < 0)
		{
			returnNum = 0.5f + returnNum;
		}
		else
		{
			returnNum = 0.5f - returnNum;
		}
		return returnNum;
	}

	/// <summary>
	/// Each bar gets its share of the parent width minus 5. Example: width 200 with values 60 and
	/// 40 gives 115 and 75. If either value is 0 both bars keep their previous sizes.
	/// </summary>
	private void updateStatsBarWidth(GameObject statBar, float player1Val, float player2Val)
	{
		RectTransform player1Bar = statBar.transform.Find("Player1").GetComponent<RectTransform>();
		RectTransform player2Bar = statBar.transform.Find("Player2").GetComponent<RectTransform>();
		float parentWidth = statBar.GetComponent<RectTransform>().rect.width;

		if (player1Val != 0 && player2Val != 0)
		{
			player1Bar.sizeDelta = new Vector2((parentWidth * (player1Val / (player1Val + player2Val))) - 5, player1Bar.sizeDelta.y);
			player2Bar.sizeDelta = new Vector2((parentWidth * (player2Val / (player1Val + player2Val))) - 5, player2Bar.sizeDelta.y);
		}
	}

	/// <summary>
	/// Checks the local balance against 200 and shows the loading overlay before posting; the
	/// server's reply in HealPlayerCallback decides the outcome and the new balance.
	/// </summary>
	void HealPlayer()
	{
		if (Game.instance.SMCredits >= 200)
		{
			UI.GetInstance().ShowGenericLoading();

			AjaxRequest request = new AjaxRequest();
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("action", "sync");
			parameters.Add("productname", "healplayer");
			parameters.Add("credits", (200).ToString());
			parameters.Add("clubdataid", Club.GetClubDataID(Game.instance.ManagedClub[0].ClubID).ToString());

			request.Post(parameters, HealPlayerCallback);
		}
		else
		{
			ShowNotEnoughCreditsModal();
		}
	}

	/// <summary>
	/// The overlay is cleared first so it disappears whatever the reply. On success the purchase is
	/// reported to analytics and the balance saved, even if the player has stopped being injured in
	/// the meantime.
	/// </summary>
	private void HealPlayerCallback(WWW response)
	{
		UI.GetInstance().HideGenericLoading();

		var result = SimpleJSON.JSON.Parse(response.text);
		bool success = result["success"].AsBool;
		if (success)
		{
			AppsFlyerPluginWrapper.TrackRichEvent("InGamePurchase", new Dictionary<string, string>() { { "Type", "healplayer" }, { "Amount", (200).ToString() } });
			UnityEngine.Analytics.Analytics.CustomEvent("InGamePurchase", new Dictionary<string, object> { { "Type", "healplayer" }, { "Amount", 200 } });

			int credits = result["balance"].AsInt;
			Game.instance.SaveSMCreditValue(credits);
			if (Player.IsInjured(playerID, Game.instance.CurrentDate))
			{
				// Every recorded injury end date for the player is set to the current date, which
				// ends each injury on the current date.
				for (int idx = Game.instance.g_injuredPlayers.InjuryEnd[playerID].Count(), i = 0; i < idx; i++)
				{
					Game.instance.g_injuredPlayers.InjuryEnd[playerID][i] = Game.instance.CurrentDate;
				}
				tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/Injury/Injury/HealParticles").GetComponent<ParticleSystem>().Play();

				DrawProfileContent(playerID);
				// Rerunning the bonus menu hides the heal button now that the player is no longer
				// injured; its listeners are cleared before being re-added, so they don't stack.
				InitBonusActionsMenu();
				UI.GetInstance().UpdateTopBar();
				if (UI.GetInstance().squadScreen) UI.GetInstance().squadScreen.DrawSquad(clubID);

				Messages.Add(22, new object[] { 2, playerID });
				// The game is saved right after the status change, so the heal persists.
				Save.SaveData(Save.currentSlot,true);
			}
		}
		else
		{
			ShowNotEnoughCreditsModal();
		}
	}

	/// <summary>
	/// Shows a confirm modal whose action opens the shop on its credits section and closes every
	/// modal.
	/// </summary>
	private void ShowNotEnoughCreditsModal()
	{
		if (Game.instance.IsChinaBuild)
		{
			ModalController.Instance().ShowConfirmModal(
				Translation.GetText("not-enough-credits"),
				Translation.GetText("not-enough-credits"),
				() =>
				{
					UI.GetInstance().ChangeScreen(Constants.SHOP_SCREEN, ShopScreen.ScreenTypes.Credits);
					ModalController.Instance().CloseAllModals();
				},
				Translation.GetText("go-to-shop")
			);
		}
		else
		{
			ModalController.Instance().ShowConfirmModal(
				Translation.GetText("not-enough-credits"),
				Translation.GetText("not-enough-credits"),
				() =>
				{
					UI.GetInstance().ChangeScreen(Constants.SHOP_SCREEN, ShopScreen.ScreenTypes.Credits);
					ModalController.Instance().CloseAllModals();
				},
				Translation.GetText("go-to-shop")
			);
		}
	}

	/// <summary>
	/// Same flow as HealPlayer with 100 credits; the morale change happens only in
	/// BoostMoralCallback.
	/// </summary>
	private void BoostMoral()
	{
		if (Game.instance.SMCredits >= 100)
		{
			UI.GetInstance().ShowGenericLoading();

			AjaxRequest request = new AjaxRequest();
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("action", "sync");
			parameters.Add("productname", "boostmorale");
			parameters.Add("credits", (100).ToString());
			parameters.Add("clubdataid", Club.GetClubDataID(Game.instance.ManagedClub[0].ClubID).ToString());

			request.Post(parameters, BoostMoralCallback);
		}
		else
		{
			ShowNotEnoughCreditsModal();
		}
	}

	private void BoostMoralCallback(WWW response)
	{
		UI.GetInstance().HideGenericLoading();

		var result = SimpleJSON.JSON.Parse(response.text);
		bool success = result["success"].AsBool;

		if (success)
		{
			AppsFlyerPluginWrapper.TrackRichEvent("InGamePurchase", new Dictionary<string, string>() { { "Type", "boostmorale" }, { "Amount", (100).ToString() } });
			UnityEngine.Analytics.Analytics.CustomEvent("InGamePurchase", new Dictionary<string, object> { { "Type", "boostmorale" }, { "Amount", 100 } });

			int credits = result["balance"].AsInt;
			Game.instance.SaveSMCreditValue(credits);
			UI.GetInstance().UpdateTopBar();

			ManagedClub myClub = Game.GetCurrentUserClub(Game.instance.g_currUser);
			// Morale rises by 2 and is capped at 10: 9 becomes 10, 7 becomes 9. The rerun bonus
			// menu then disables the button once morale reaches 9.
			myClub.PlayerStatus[playerID].morale += 2;
			if (myClub.PlayerStatus[playerID].morale > 10)
			{
				myClub.PlayerStatus[playerID].morale = 10;
			}
			bonusActions[BonusActions.BoostMoral].transform.Find("MoraleParticles").GetComponent<ParticleSystem>().Play();
			DrawProfileContent(playerID);
			InitBonusActionsMenu();
			if (UI.GetInstance().squadScreen) UI.GetInstance().squadScreen.DrawSquad(clubID);
			Save.SaveData(Save.currentSlot,true);
		}
		else
		{
			ShowNotEnoughCreditsModal();
		}
	}

	/// <summary>
	/// Same flow as HealPlayer with 100 credits; the fitness change happens only in
	/// BoostFitnessCallback.
	/// </summary>
	private void BoostFitness()
	{
		if (Game.instance.SMCredits >= 100)
		{
			UI.GetInstance().ShowGenericLoading();

			AjaxRequest request = new AjaxRequest();
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("action", "sync");
			parameters.Add("productname", "boostfitness");
			parameters.Add("credits", (100).ToString());
			parameters.Add("clubdataid", Club.GetClubDataID(Game.instance.ManagedClub[0].ClubID).ToString());

			request.Post(parameters, BoostFitnessCallback);
		}
		else
		{
			ShowNotEnoughCreditsModal();
		}
	}

	private void BoostFitnessCallback(WWW response)
	{
		UI.GetInstance().HideGenericLoading();

		var result = SimpleJSON.JSON.Parse(response.text);
		bool success = result["success"].AsBool;

		if (success)
		{
			AppsFlyerPluginWrapper.TrackRichEvent("InGamePurchase", new Dictionary<string, string>() { { "Type", "boostfitness" }, { "Amount", (100).ToString() } });
			UnityEngine.Analytics.Analytics.CustomEvent("InGamePurchase", new Dictionary<string, object> { { "Type", "boostfitness" }, { "Amount", 100 } });

			int credits = result["balance"].AsInt;
			Game.instance.SaveSMCreditValue(credits);
			UI.GetInstance().UpdateTopBar();
			ManagedClub myClub = Game.GetCurrentUserClub(Game.instance.g_currUser);
			// Fitness rises by 10 and is capped at 100, so 95 becomes 100 and the rerun bonus menu
			// disables the button.
			myClub.PlayerStatus[playerID].fitness += 10;
			if (myClub.PlayerStatus[playerID].fitness > 100)
			{
				myClub.PlayerStatus[playerID].fitness = 100;
			}
			bonusActions[BonusActions.BoostFitness].transform.Find("FitnessParticles").GetComponent<ParticleSystem>().Play();
			DrawProfileContent(playerID);
			InitBonusActionsMenu();
			if (UI.GetInstance().squadScreen) UI.GetInstance().squadScreen.DrawSquad(clubID);
			Save.SaveData(Save.currentSlot,true);
		}
		else
		{
			ShowNotEnoughCreditsModal();
		}
	}

	private void RecallFromLoan()
	{
		// A successful recall closes this modal and opens a new profile modal for the same player,
		// so the screen is rebuilt with the changed loan state.
		if (Transfers.RecallPlayerFromLoan(playerID))
		{   //refresh the player profile if recall successful
			ModalController.Instance().CloseModal();
			ModalController.Instance().ShowPlayerProfileModal(playerID);
		}
		else
		{
			Helpers.ShowToast(Translation.GetText("loan-recall-not-allowed"));
		}
	}
	//TabEvent
	// handles showing of tabs with action of buttons on tabs
	public void SwitchTab(PlayerTabs selectedTab)
	{
		//Go through the items and enable the selected tab while disabling the others
		foreach (PlayerTabs item in Enum.GetValues(typeof(PlayerTabs)))
		{
			// Every enum value is visited: the selected one is shown and recorded in currentTab,
			// every other one with a panel is hidden. Contract, SquadSelect and ComparePlayer have
			// no nav button, so TabsBlue is skipped for them; indexing tabButtons for them would
			// throw.
			if (selectedTab == item)
			{ //enable selected tab
				currentTab = item;
				if (item != PlayerTabs.Contract && item != PlayerTabs.SquadSelect && item != PlayerTabs.ComparePlayer)
				{
					playerProfileNavBar.GetComponent<TabsBlue>().SelectTab(tabButtons[item]);
				}
				tabContent[item].SetActive(true);
			}
			else
			{//disable the rest
				if (tabContent.ContainsKey(item))
				{
					if (item != PlayerTabs.Contract && item != PlayerTabs.SquadSelect && item != PlayerTabs.ComparePlayer)
					{
						playerProfileNavBar.GetComponent<TabsBlue>().UnselectTab(tabButtons[item]);
					}
					tabContent[item].SetActive(false);
				}
			}
		}
		//show player card
		playerCard.SetActive(true);
		// The card is shown by default, then hidden for Compare on both layouts, and for Stats and
		// Awards on mobile.
		switch (selectedTab)
		{
			case PlayerTabs.ComparePlayer:
				playerCard.SetActive(false);
				break;
			case PlayerTabs.Profile:
				playerCard.SetActive(true);
				if (Game.isDesktop)
				{
					// On desktop the Awards panel, hidden by the loop above, is switched back on
					// beside Profile and filled with attributes; this has to come after the loop.
					tabContent[PlayerTabs.Awards].gameObject.SetActive(true);
					DrawAttributesContent(playerID);
				}
				break;
			case PlayerTabs.Stats:
				if (Game.isDesktop)
				{
					playerCard.SetActive(true);
					DrawStatsContent(playerID);
				}
				else
				{
					playerCard.SetActive(false);
					DrawStatsContent(playerID);
				}
				break;
			case PlayerTabs.Awards:
				playerCard.SetActive(false);
				DrawAttributesContent(playerID);
				break;
		}

		// Runs after every switch, so the bid buttons for another club's player are recomputed on
		// each tab change.
		RefreshActionTabButtons();// refresh action functions
	}

	public void ToggleActionsTabs(bool? show)
	{
		// A null argument flips the current visibility of the action buttons; true or false sets
		// it directly.
		bool isShow = show == null ? !actionsTabs.activeSelf : show.Value;
		actionsTabs.SetActive(isShow);
	}

	/// <summary>
	/// Keys of bonusActions; every member is indexed directly in InitBonusActionsMenu and the
	/// purchase callbacks.
	/// </summary>
	public enum BonusActions
	{
		SignPlayer = 0,
		HealPlayer = 1,
		BoostMoral = 2,
		BoostFitness = 3,
		CashInjection = 4,
	}

	/// <summary>
	/// Keys of playerActions; a new member needs a button entry in InitActionsMenu before any code
	/// indexes it.
	/// </summary>
	public enum PlayerActions
	{
		AddToTransferList = 0,
		RemoveFromTransferList = 1,
		AddToLoanList = 2,
		RemoveFromLoanList = 3,
		ReleasePlayer = 4,
		ComparePlayer = 5,
		ScoutPlayer = 6,
		AddToShortlist = 7,
		RemoveFromShortlist = 8,
		MakeContractOffer = 9,
		MakeTransferBid = 10,
		MakeLoanBid = 11,
		MoveToReserve = 12,
		MoveToFirst = 13,
		RespondToBid = 14,
		RecallFromLoan = 15,
		WithdrawBid = 16
	}

	/// <summary>
	/// SwitchTab iterates every member, so a new tab needs a tabContent panel, and a tabButtons
	/// entry too unless it is added to the exclusions beside Contract, SquadSelect and
	/// ComparePlayer.
	/// </summary>
	public enum PlayerTabs
	{
		Profile = 0,
		Stats = 1,
		Awards = 2,
		Contract = 3,
		SquadSelect = 4,
		ComparePlayer = 5,
	}
}
