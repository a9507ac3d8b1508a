/*
 * Drives a player-profile panel for transfer bids, loan bids, contract offers and replies to
 * incoming bids on one player. Init looks up the child screens and wires their buttons;
 * DrawContent then chooses which screen to fill from the player's stored bids and owning club. A
 * shared number pad edits the offer text chosen by currentOfferType, and SetTransferAmount or
 * SetContractAmount checks each typed value and enables or disables the confirm button. Draft
 * values go into the local transferBid and loanBid objects until a submit, accept, reject or
 * withdraw handler passes them to Transfers and refreshes the modal and overview screens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerProfileContractScreen : MonoBehaviour {

    /// <summary>
    /// Maps each ContractScreens value to its child GameObject. It is filled by InitOwnPlayer or
    /// InitOtherPlayer, so any draw or ChangeOfferType call that reads it must come after Init.
    /// </summary>
    private Dictionary<ContractScreens, GameObject> contractScreens;
    /// <summary>
    /// Decides which text field the number pad buttons edit and which validation runs. The Draw
    /// methods and ChangeOfferType set it; Loan has no number pad branch.
    /// </summary>
    public OfferTypes currentOfferType;

    private List<GameObject> numPadButtons = new List<GameObject>();

    private GameObject transferOptions;
    private GameObject loanOptions;
    private Text transfersTitle;

    private GameObject numPad;

    private Text playerValueText;
    private Text offerValueText;
    private Text balanceValueText;

    private Button submitTransferBtn;
    private Button withdrawTransferBtn;
    /// <summary>
    /// Draft bid edited on this screen. It is separate from the bids stored in Transfers, and only
    /// its amount is sent when a transfer bid is submitted.
    /// </summary>
    private TransferBid transferBid = new TransferBid();

    /// <summary>
    /// Lowest offer that enables the transfer submit button: 60% of the player's value when
    /// InitTransferBidScreen ran.
    /// </summary>
    private float minTransferOffer;

    private Button loanMonthlyFeeBtn;
    private Button incMonthlyFeeBtn;
    private Button decMonthlyFeeBtn;

    /// <summary>
    /// Draft loan bid holding the monthly fee and duration that SubmitLoanBid sends.
    /// </summary>
    private LoanBid loanBid = new LoanBid();
    /// <summary>
    /// Loan lengths picked by loan-duration dropdown index; index 0 gives 3 and index 1 gives 6.
    /// </summary>
    private int[] loanDurationAmounts;
    private Dropdown loanDurationDropDown;

    private Button submitLoanBtn;
    private Button withdrawLoanBtn;

    private Button ConfirmContractBtn;
    private Text wageValueText;
    /// <summary>
    /// Weekly wage last accepted by SetContractValue, read by ConfirmContract.
    /// </summary>
    private int wageValue;
    /// <summary>
    /// Highest wage that keeps the confirm-contract button enabled, worked out in
    /// DrawContractNegotiationsContent.
    /// </summary>
    private int wagebudget;

    private Text respondPlayerValueText;
    private Text respondOfferValueText;
    private Text respondOfferValueTitle;

    private Button acceptTransferBtn;
    private Button rejectTransferBtn;
    private GameObject rejectReasons;
    private Dropdown rejectReasonsDropdown;
    private GameObject counterOffer;
    private Text counterOfferText;

    private GameObject assistantManComments;

    private int playerID;
    private bool isOwnPlayer;
    private bool hasActiveTransfer;
    private bool hasActiveLoan;
    public GameObject signPlayerBtn;
    public GameObject cashInjectionBtn;
    List<int> WagesValues = new List<int>();
    /// <summary>
    /// Upper limit for a transfer offer before it turns red, set to the club balance in
    /// DrawTransferContent.
    /// </summary>
    private double maxTransferBid;

    /// <summary>
    /// playerID is set before the screen setup runs, because InitTransferBidScreen and
    /// InitRespondToBidScreen use it to look up the player's value and bids.
    /// </summary>
    public void Init(bool ownPlayer, int playerid)
    {
        isOwnPlayer = ownPlayer;
        playerID = playerid;

        if (isOwnPlayer)
        {
            InitOwnPlayer();
        }
        else
        {
            InitOtherPlayer();
        }
    }

    public void InitOwnPlayer()
    {
        // Both init paths find the same three child screens and run the same setup steps. The
        // number pad has to be set up before the respond screen, whose reject listeners capture
        // numPad.
        contractScreens = new Dictionary<ContractScreens, GameObject>();

        contractScreens[ContractScreens.TransferBid] = this.transform.Find("TransferBid").gameObject;
        contractScreens[ContractScreens.ContractNegotiation] = this.transform.Find("NegotiateContract").gameObject;
        contractScreens[ContractScreens.Respond] = this.transform.Find("RespondToBid").gameObject;

        InitNumPad(transform.Find("NumPad"));
        InitTransferBidScreen();
        InitContractNegotiationsScreen(contractScreens[ContractScreens.ContractNegotiation].transform);
        InitRespondToBidScreen(contractScreens[ContractScreens.Respond].transform);
        
    }

    public void InitOtherPlayer()
    {
        // Same lookup and setup order as InitOwnPlayer; the screens differ only in which Draw
        // branch DrawContent takes afterwards.
        contractScreens = new Dictionary<ContractScreens, GameObject>();

        contractScreens[ContractScreens.TransferBid] = this.transform.Find("TransferBid").gameObject;
        contractScreens[ContractScreens.ContractNegotiation] = this.transform.Find("NegotiateContract").gameObject;
        contractScreens[ContractScreens.Respond] = this.transform.Find("RespondToBid").gameObject;

        InitNumPad(transform.Find("NumPad"));
        InitTransferBidScreen();
        InitContractNegotiationsScreen(contractScreens[ContractScreens.ContractNegotiation].transform);
        InitRespondToBidScreen(contractScreens[ContractScreens.Respond].transform);
    }

    public void InitTransferBidScreen()
    {
        Transform containerTrans = contractScreens[ContractScreens.TransferBid].transform;

        // transfer options
        transfersTitle = containerTrans.Find("Panel/title").GetComponent<Text>();

        transferOptions = containerTrans.Find("TransferOptions").gameObject;
        submitTransferBtn = transferOptions.transform.Find("ConfirmBtn").GetComponent<Button>();
        submitTransferBtn.onClick.AddListener(() => { SubmitTransferBid(); });
        submitTransferBtn.interactable = false;
        withdrawTransferBtn = transferOptions.transform.Find("WithdrawBtn").GetComponent<Button>();
        withdrawTransferBtn.onClick.AddListener(() => { WithdrawTransferBid(); });
        playerValueText = transferOptions.transform.Find("Summary/PlayerValue").GetComponent<Text>();
        offerValueText = transferOptions.transform.Find("Summary/OfferValue").GetComponent<Text>();
        balanceValueText = transferOptions.transform.Find("Summary/BalanceValue").GetComponent<Text>();
        // Worked example: a player valued at 1,000,000 gives a minimum offer of 600,000, so typing
        // 500,000 keeps submit disabled in SetTransferAmount.
        minTransferOffer = Player.GetValue(playerID, false, Game.instance.CurrentDate) * 0.6f;

        loanOptions = containerTrans.Find("LoanOptions").gameObject;
        submitLoanBtn = loanOptions.transform.Find("ConfirmBtn").GetComponent<Button>();
        submitLoanBtn.onClick.AddListener(() => { SubmitLoanBid(); });
        withdrawLoanBtn = loanOptions.transform.Find("WithdrawBtn").GetComponent<Button>();
        withdrawLoanBtn.onClick.AddListener(() => { WithdrawLoanBid(); });
        loanOptions.transform.Find("Message").GetComponent<Text>().text = Translation.GetText("season-loan-length");
        // ChangeLoanDuration indexes this array with the dropdown value, so the dropdown must not
        // have more than two options.
        loanDurationAmounts = new int[2] { 3, 6 };
        
    }

    public void InitNumPad(Transform containerTrans)
    {
        numPad = containerTrans.gameObject;

        for (int i = 0; i < 10; i++)
        {
            // Copies the loop counter, because C# for-loop variables are shared across iterations;
            // without the copy every button's lambda would read the final value 10.
            int num = i;
            // Expects children named Num0 to Num9 under the pad; a missing one throws when
            // .gameObject is read.
            GameObject numBtn = numPad.transform.Find("Num" + num).gameObject;
            numBtn.GetComponent<Button>().onClick.AddListener(() => { NumPadButtonClick(num); });
            numPadButtons.Add(numBtn);
        }

        numPad.transform.Find("Delete").GetComponent<Button>().onClick.AddListener(() => { NumPadDeleteClick(); });
        numPad.transform.Find("Clear").GetComponent<Button>().onClick.AddListener(() => { NumPadClearClick(); });
    }
    public void InitContractNegotiationsScreen(Transform containerTrans)
    {
        ConfirmContractBtn = containerTrans.Find("TransferOptions/ConfirmBtn").GetComponent<Button>();
        wageValueText = containerTrans.Find("TransferOptions/OfferValue").GetComponent<Text>();
        wageValueText.text = Game.CurrencySymbol + "0"; ;
    }

    public void InitRespondToBidScreen(Transform containerTrans)
    {
        // Passing -1 as the club looks for an unprocessed bid from any club. A transfer bid wins
        // over a loan bid, so only one set of accept and reject listeners gets attached.
        int transferBidIndex = Transfers.getUnprocessedBidIndex(playerID, -1);
        int loanBidIndex = Transfers.getUnprocessedLoanBidIndex(playerID, -1);
        respondOfferValueText = containerTrans.Find("TransferOptions/Summary/OfferValue").GetComponent<Text>();
        respondPlayerValueText = containerTrans.Find("TransferOptions/Summary/PlayerValue").GetComponent<Text>();
        respondOfferValueTitle = containerTrans.Find("TransferOptions/Summary/OfferValueTitle").GetComponent<Text>();
        acceptTransferBtn = containerTrans.Find("TransferOptions/AcceptBtn").GetComponent<Button>();
        rejectTransferBtn = containerTrans.Find("TransferOptions/RejectBtn").GetComponent<Button>();

        assistantManComments = containerTrans.transform.Find("TransferOptions/AssistManagerPoints").gameObject;

        counterOffer = containerTrans.Find("TransferOptions/CounterOffer").gameObject;
        counterOfferText = counterOffer.transform.Find("CounterValue").GetComponent<Text>();

        if(transferBidIndex != -1)
        {
            acceptTransferBtn.onClick.AddListener(() => { AcceptOffer(); });
            // Reject does not act at once: it opens the reason picker, and RejectOffer only runs
            // from the RejectBtn inside that picker.
            rejectTransferBtn.onClick.AddListener(() => { ShowRejectionReasons(true, numPad); });

            rejectReasons = containerTrans.Find("TransferOptions/RejectReasons").gameObject;
            rejectReasonsDropdown = rejectReasons.transform.Find("Dropdown").GetComponent<Dropdown>();
            // Options are appended in the order that SwitchToRealRejectReason expects, so dropdown
            // index 0 maps to NoReason and index 6 to ClubRivals.
            rejectReasonsDropdown.options.Add(new Dropdown.OptionData() { text = Translation.GetText("reject-no-reason") });
            rejectReasonsDropdown.options.Add(new Dropdown.OptionData() { text = Translation.GetText("reject-important-player") });
            rejectReasonsDropdown.options.Add(new Dropdown.OptionData() { text = Translation.GetText("reject-bid-too-low") });
            rejectReasonsDropdown.options.Add(new Dropdown.OptionData() { text = Translation.GetText("reject-hot-prospect") });
            rejectReasonsDropdown.options.Add(new Dropdown.OptionData() { text = Translation.GetText("reject-fan-favourite") });
            rejectReasonsDropdown.options.Add(new Dropdown.OptionData() { text = Translation.GetText("reject-insulted") });
            rejectReasonsDropdown.options.Add(new Dropdown.OptionData() { text = Translation.GetText("reject-rivals") });
            rejectReasonsDropdown.RefreshShownValue();
            // Every reason change re-runs ShowCounterOffer, which shows the counter-offer field
            // and number pad only for index 2.
            rejectReasonsDropdown.onValueChanged.AddListener(delegate
            {
                ShowCounterOffer(numPad);
            });

            rejectReasons.transform.Find("RejectBtn").GetComponent<Button>().onClick.AddListener(() => { RejectOffer(false); });
            rejectReasons.transform.Find("Cancel").GetComponent<Button>().onClick.AddListener(() => { ShowRejectionReasons(false, numPad); });
        }
        else if(loanBidIndex != -1)
        {
            // The bid is read once here, and the lambdas capture its clubidfrom. A loan bid stored
            // later does not change these listeners.
            LoanBid loanBid = Transfers.GetInstance().loanBids[loanBidIndex];
            acceptTransferBtn.onClick.AddListener(() => { AcceptLoanBid(loanBid.clubidfrom, this.playerID); });
            rejectTransferBtn.onClick.AddListener(() => { RejectLoanBid(loanBid.clubidfrom, this.playerID); });
        }
        
    }

    public void DrawContent(int playerID)
    {
        // Replaces the player id given to Init, so the lookups below follow the player passed in
        // now.
        this.playerID = playerID;
        if (isOwnPlayer)
        {
            // own player so return players inbound bid/contract
            int transferBidIndex = Transfers.getUnprocessedBidIndex(playerID, -1);
            if (transferBidIndex != -1)
            {
                TransferBid bid = Transfers.GetInstance().transferBids[transferBidIndex];
                // A bid marked processed 1 gets no reply screen, so the reply screen is only drawn
                // for incoming bids in other states.
                if(bid.processed != 1)
                {
                    DrawRespondToBidContent();
                }
            }

            int loanBidIndex = Transfers.getUnprocessedLoanBidIndex(playerID, -1);
            // The loan check is independent of the transfer check, so when both kinds of bid exist
            // the loan draw runs second and changes the title and summary fields.
            if(loanBidIndex != -1)
            {
                DrawRespondToLoanContent();
            }
        }
        else
        {
            // not own player so return managers bid/contract

            // check which club controls player
            int managedClubid = Game.GetCurrentUserClubID();
            int transferBidIndex = Transfers.getUnprocessedBidIndex(playerID, managedClubid);
            int clubIDControllingPlayer = Player.GetClubID(playerID, Game.instance.CurrentDate);
            if (transferBidIndex != -1)
            {
                TransferBid bid = Transfers.GetInstance().transferBids[transferBidIndex];
                PendingTransfer pendingtransfer = Transfers.getPendingTransfer(playerID, Game.instance.CurrentDate);

                // An agreed pending transfer draws nothing, so the panels keep whatever state they
                // already had.
                if (pendingtransfer != null)
                {
                    return;
                }
                else if (clubIDControllingPlayer == 0 ||
                        (bid.processed == 1 && bid.clubidfrom == managedClubid) ||
                        bid.processed == 13
                        )
                {
                    DrawContractNegotiationsContent(managedClubid, contractScreens[ContractScreens.ContractNegotiation].transform, bid);
                }
            }
            else
            {
                // transfer bid isn't in progress
                if (clubIDControllingPlayer != 0)
                {
                    
                    DrawTransferContent();
                }
                else
                {
                    // A free agent has no club to pay, so the bid screen is hidden and the
                    // contract screen is shown with no bid.
                    contractScreens[ContractScreens.TransferBid].SetActive(false);
                    DrawContractNegotiationsContent(managedClubid, contractScreens[ContractScreens.ContractNegotiation].transform, null);
                    contractScreens[ContractScreens.ContractNegotiation].SetActive(true);
                }

            }
        }
    }

    public void DrawTransferContent()
    {
        currentOfferType = OfferTypes.Transfer;

        ManagedClub currClub = Game.instance.ManagedClub[Game.instance.g_currUser];
        TransferBid bid = Transfers.GetTransferBid(currClub.ClubID, playerID);
        LoanBid loanBid = Transfers.GetLoanBid(currClub.ClubID, playerID);

        // Balance and player value are read once here. A balance change after drawing is not
        // reflected until DrawTransferContent runs again.
        double clubBalance = currClub.Balance;
        double playerValue = Player.GetValue(playerID, false, System.DateTime.MinValue);

        double amount = 0;
        int percentage = 0;
        int exchangePlayerOne = 0;

        // Defaults for a new loan draft: a fee of 100000 and a duration of 3. A stored loan bid
        // from this club overrides both.
        int loanMonthlyFee = 100000;
        int loanDuration = 3;
        balanceValueText.text = Helpers.GetLongValueText(clubBalance);
        maxTransferBid = clubBalance;

        // An existing transfer bid switches the view to the transfer panel and restores its
        // sell-on percentage. The offer text is still reset to 0 below.
        if(bid != null)
        {
            ChangeOfferType(OfferTypes.Transfer);

            amount = bid.amount;
            percentage = bid.sellonpercentage;
            exchangePlayerOne = bid.exchangeplayerone;
        }
        else if(loanBid != null)
        {
            loanMonthlyFee = loanBid.monthlyfee;
            loanDuration = loanBid.duration;
        }

        playerValueText.text = Helpers.GetLongValueText(playerValue);
        offerValueText.text = Helpers.GetLongValueText(0);
        SetSellOnPercentage(percentage);
        // Pushes the defaults or stored values into the draft loanBid, which is what SubmitLoanBid
        // later reads.
        SetLoanFeeAmount(loanMonthlyFee);
        SetLoanDuration(loanDuration);
    }

    public void DrawContractNegotiationsContent(int managedClubID, Transform containerTrans, TransferBid bid = null)
    {
        currentOfferType = OfferTypes.Contract;

        // WAGES //
        // Original start of negotiation
        double expectedWage = 0;
        // A demanded wage stored on the bid's contract wins; a missing contract or a demand of 0
        // falls back to the wage worked out by Transfers.
        if (bid != null && bid.contract != null && bid.contract.demandedWages != 0)
        {
            expectedWage = System.Convert.ToDouble(bid.contract.demandedWages);
        }
        else
        {
            expectedWage = Transfers.getPlayerWageDemands(playerID, managedClubID);
        }

        // Calculate Wage Budget
        int clubAVGWage = Club.GetAverageWages(managedClubID);
        // The budget is derived from the expected wage and the club's average wage, then truncated
        // to int. SetContractAmount compares typed wages against it.
        wagebudget = (int)Transfers.getWageBudget(expectedWage, clubAVGWage);

        int playerClubID = Player.GetClubID(playerID, Game.instance.CurrentDate);
        // Free agents cost a sign-on fee of half their current value. Worked example: value
        // 2,000,000 gives 1,000,000, shown here and charged in ConfirmContract.
        if(playerClubID == 0)
        {
            float signOnFee = Player.GetValue(playerID, false, Game.instance.CurrentDate) * 0.5f;

            containerTrans.Find("TransferOptions/FreeAgentInfo").gameObject.SetActive(true);
            containerTrans.Find("TransferOptions/FreeAgentInfo").GetComponent<Text>().text =
                            Translation.TemplateReplace(Translation.GetText("msg-free-agent-signing-on-fee"),
                            new Dictionary<string, string>() {
                                        { "Free Agent", Translation.GetText("free-agent") },
                                        { "Percentage", 50 + "%" },
                                        { "Amount", Helpers.GetValueText(signOnFee)}
                            });
        }
        else
        {
            containerTrans.Find("TransferOptions/FreeAgentInfo").gameObject.SetActive(false);
        }

        containerTrans.Find("TransferOptions/CurrWageInfo").GetComponent<Text>().text = Translation.TemplateReplace(
            Translation.GetText("transfer-contract-expectedwage"),
            new Dictionary<string, string>() {
                                        { "Player Name", Player.GetName(playerID) },
                                        { "Wage", Helpers.GetValueText(expectedWage) }
            });

        containerTrans.Find("TransferOptions/AvgWageInfo").GetComponent<Text>().text = Translation.TemplateReplace(
            Translation.GetText("transfer-contract-averagewage"),
            new Dictionary<string, string>() {
                                        {"Wage", Helpers.GetValueText(clubAVGWage) }
            });

        containerTrans.Find("TransferOptions/MaxWageInfo").GetComponent<Text>().text = Translation.TemplateReplace(
            Translation.GetText("transfer-contract-wagebudget"),
            new Dictionary<string, string>() {
                                        { "Club Name", Club.GetName(managedClubID) },
                                        { "Wage", Helpers.GetValueText(wagebudget) }
            });

        // Clearing listeners first stops repeated draws from stacking handlers, which would fire
        // ConfirmContract more than once per click.
        ConfirmContractBtn.onClick.RemoveAllListeners();
        ConfirmContractBtn.onClick.AddListener(() => { ConfirmContract(); });
        // Starts disabled; SetContractAmount enables it once a positive wage within the budget is
        // typed.
        ConfirmContractBtn.interactable = false;
    }

    public void DrawRespondToBidContent()
    {
        currentOfferType = OfferTypes.Respond;

        // Assumes an unprocessed incoming bid exists. DrawContent only calls this after finding
        // one, and an index of -1 would throw here.
        int bidIndex = Transfers.getUnprocessedBidIndex(playerID, -1);
        TransferBid bid = Transfers.GetInstance().transferBids[bidIndex];

        double bidAmount = bid.amount;
        double playerValue = Player.GetValue(playerID, false, System.DateTime.MinValue);

        respondPlayerValueText.text = Helpers.GetLongValueText(playerValue);
        respondOfferValueText.text = Helpers.GetLongValueText(bidAmount);
        counterOfferText.text = Helpers.GetLongValueText(0);

        assistantManComments.transform.Find("Title").GetComponent<Text>().text = Translation.GetText("transfer-contract-assisant-comments");
        Dictionary<int, List<string>> reportpoints = Transfers.getAssistantManagerReport(playerID);
        int rowcount = 0;
        // Assumes the report's keys run from 0 to Count-1. Points are written in order into rows
        // PointsRow0, PointsRow1 and so on, and a missing row throws.
        for (int x = 0; x < reportpoints.Count; x++)
        {
            foreach(string point in reportpoints[x])
            {
                assistantManComments.transform.Find("PointsRow" + rowcount).GetComponent<Text>().text = point;
                rowcount++;
            }
        }
    }

    public void DrawRespondToLoanContent()
    {
        currentOfferType = OfferTypes.Respond;

        int bidIndex = Transfers.getUnprocessedLoanBidIndex(playerID, -1);
        LoanBid bid = Transfers.GetInstance().loanBids[bidIndex];

        // This writes to the bid screen's title, not the reply screen; the offer amount fields are
        // hidden because a loan bid has no single amount.
        transfersTitle.transform.GetComponent<Text>().text = Translation.GetText("loan-bid");

        double playerValue = Player.GetValue(playerID, false, System.DateTime.MinValue);

        respondPlayerValueText.text = Helpers.GetLongValueText(playerValue);

        respondOfferValueText.gameObject.SetActive(false);
        respondOfferValueTitle.gameObject.SetActive(false);
        assistantManComments.gameObject.SetActive(true);

        assistantManComments.transform.Find("Title").GetComponent<Text>().text = Translation.GetText("transfer-contract-assisant-comments");
        Dictionary<int, List<string>> reportpoints = Transfers.getAssistantManagerReport(playerID);
        int rowcount = 0;
        for (int x = 0; x < reportpoints.Count; x++)
        {
            foreach (string point in reportpoints[x])
            {
                assistantManComments.transform.Find("PointsRow" + rowcount).GetComponent<Text>().text = point;
                rowcount++;
            }
        }
    }

    public void SetContractInProgressStatus(bool isContractNegotiated)
    {
        hasActiveTransfer = isContractNegotiated;
        // The button is enabled only while no contract is being negotiated, the reverse of the
        // flag.
        ConfirmContractBtn.interactable = isContractNegotiated ? false : true;
    }

    /// <summary>
    /// Each branch toggles the panels for one mode. Showing a contract or reply screen here never
    /// hides the others, so callers handle that themselves.
    /// </summary>
    public void ChangeOfferType(OfferTypes offerType)
    {
        if(offerType == OfferTypes.Transfer)
        {
            transferOptions.SetActive(true);
            loanOptions.SetActive(false);
            numPad.SetActive(true);

            transfersTitle.text = Translation.GetText("transfer-bid");
            signPlayerBtn.SetActive(true);
            cashInjectionBtn.SetActive(true);
        }
        else if(offerType == OfferTypes.Loan)
        {
            transferOptions.SetActive(false);
            loanOptions.SetActive(true);
            numPad.SetActive(false);

            transfersTitle.text = Translation.GetText("loan-bid");

            signPlayerBtn.SetActive(false);
            cashInjectionBtn.SetActive(false);
        }
        else if(offerType == OfferTypes.Contract)
        {
            transferOptions.SetActive(false);
            loanOptions.SetActive(false);
            numPad.SetActive(true);

            contractScreens[ContractScreens.ContractNegotiation].SetActive(true);
            signPlayerBtn.SetActive(true);
            cashInjectionBtn.SetActive(true);
        }
        else if(offerType == OfferTypes.Respond)
        {
            transferOptions.SetActive(false);
            loanOptions.SetActive(false);
            numPad.SetActive(false);
            contractScreens[ContractScreens.Respond].SetActive(true);
            signPlayerBtn.SetActive(false);
            cashInjectionBtn.SetActive(false);
        }
        
        currentOfferType = offerType;
        // The parent profile screen rebuilds its tab buttons so they match the new mode.
        ModalController.Instance().playerProfileScreen.RefreshActionTabButtons();
    }

    public void SetTransferAmount(double transferOffer, bool overrideMax)
    {
        // Negative input is treated as 0 before any check, so the offer can never be stored below
        // zero.
        if (transferOffer < 0d) { transferOffer = 0; }

        // Offers above the club balance turn red and disable submit unless overrideMax is set.
        // Offers within it enable submit only at or above minTransferOffer.
        if (!overrideMax && transferOffer > maxTransferBid)
        {
            offerValueText.color = Helpers.HexToColour("FF0000FF");
            submitTransferBtn.interactable = false;
        }
        else
        {
            offerValueText.color = Helpers.HexToColour("FFFFFFFF");
            if (transferOffer >= minTransferOffer)
            {
                submitTransferBtn.interactable = true;
            }
            else
            {
                submitTransferBtn.interactable = false;
            }
        }

        // Only values under 1e9 are stored and shown; larger ones leave the previous draft amount
        // and text unchanged. The double is truncated to int when stored.
        if (transferOffer > -1 && transferOffer < 1e9)
        {
            transferBid.amount = (int)transferOffer;
            offerValueText.text = Helpers.GetLongValueText(transferOffer);
        }
    }

    public void SetContractAmount(double contractOffer)
    {
        if (contractOffer < 0d) { contractOffer = 0; }

        // Worked example: with a wage budget of 50,000, typing 60,000 turns the text red and
        // disables confirm; 40,000 is white and enabled, and 0 is white but disabled.
        if (contractOffer > wagebudget)
        {
            wageValueText.color = Helpers.HexToColour("FF0000FF");
            ConfirmContractBtn.interactable = false;
        }
        else
        {
            wageValueText.color = Helpers.HexToColour("FFFFFFFF");
            if (contractOffer > 0)
            {
                ConfirmContractBtn.interactable = true;
            }
            else
            {
                ConfirmContractBtn.interactable = false;
            }
        }

        // As with transfers, values of 1e9 or more are never written to wageValue or the text.
        if (contractOffer > -1 && contractOffer < 1e9)
        {
            SetContractValue(contractOffer);
        }
    }

    public void ChangeSellOnPercentage(Dropdown sellOnDropdown)
    {
        int dropdownValue = sellOnDropdown.value;
        // The percentage set here is always 0, whatever the dropdown value is.
        int sellOnNumber = 0;

        SetSellOnPercentage(sellOnNumber);
    }

    public void SetSellOnPercentage(int percentage)
    {
        // Values outside 0 to 50 are ignored, so the draft keeps its previous percentage.
        if(percentage >= 0 && percentage <= 50)
        {
            transferBid.sellonpercentage = percentage;
        }
    }

    public void SetOfferValue(TransferBid transferBid)
    {
        int transferBidAmount = transferBid.amount;

        // An exchange player's value is added to the cash amount shown. Worked example: 500,000
        // cash plus a player valued at 300,000 shows 800,000.
        if(transferBid.exchangeplayerone != 0)
        {
            transferBidAmount += (int)Player.GetValue(transferBid.exchangeplayerone, false, System.DateTime.MinValue);
        }

        offerValueText.text = Helpers.GetLongValueText(transferBidAmount);
    }

    public void SetContractValue(double value)
    {
        // Stores the truncated wage that ConfirmContract sends, while the text keeps the formatted
        // value followed by the per-week label.
        wageValue = (int)value;
        wageValueText.text = Helpers.GetLongValueText(value) + " " + Translation.GetText("p/w");
    }

    public void SetLoanFeeAmount(double transferOffer)
    {
        if (transferOffer < 0d) { transferOffer = 0; }

        // The monthly fee is capped at 1e7. Worked example: 12,000,000 becomes 10,000,000, and
        // negative values become 0.
        if(transferOffer >= 1e+7)
        {
            transferOffer = 1e+7;
        }

        if(transferOffer > -1 && transferOffer < 1e9)
        {
            loanBid.monthlyfee = (int)transferOffer;

            double clubBalance = Game.instance.ManagedClub[Game.instance.g_currUser].Balance;
        }
    }

    public void ChangeLoanDuration(Dropdown loanDurationDropdown)
    {
        int dropdownValue = loanDurationDropdown.value;
        // An index outside the two-entry array throws IndexOutOfRangeException.
        int loanDuration = loanDurationAmounts[dropdownValue];
        SetLoanDuration(loanDuration);
    }

    public void SetLoanDuration(int duration)
    {
        loanBid.duration = duration;
    }

    public void ConfirmContract()
    {
        int managedClubID = Game.GetCurrentUserClubID();

        //Check that club doesn't have big squad
        bool squadCapReached = Transfers.clubSquadCapReached(managedClubID);
        
        // A club at its squad cap gets a toast and no bid or offer is created.
        if (squadCapReached)
        {
            Helpers.ShowToast(Translation.GetText("approach-not-allowed") + " " + Translation.GetText("squad-cap-reached"));
            return;
        }

        // For a free agent the club must hold at least half the player's value, the same fee
        // charged below.
        if (Player.GetClubID(playerID, Game.instance.CurrentDate) == 0 && 
            Game.GetCurrentUserClub(Game.instance.g_currUser).Balance < Player.GetValue(playerID, false, Game.instance.CurrentDate) * 0.5f)
        {
            Helpers.ShowToast(Translation.GetText("approach-not-allowed") + " " + Translation.GetText("not-enough-money"));
            return;
        }

        // create a duummy bid if it doesnt already exist
        int bidIndex = Transfers.getUnprocessedBidIndex(playerID, managedClubID);
        // Creates a placeholder bid from the managed club, marked processed 1, when none exists.
        // That same state lets DrawContent reopen contract talks for this player.
        if (bidIndex == -1)
        {
            TransferBid bid = new TransferBid();
            bid.clubidfrom = managedClubID;
            bid.clubidto = 0;
            bid.playerid = playerID;
            bid.date = Game.instance.CurrentDate;
            bid.amount = 0;
            bid.processed = 1;
            Transfers.instance.transferBids.Add(bid);
        }

        // confirm offer
        int transferValue = 0;
        int wageAmount = wageValue;
        int signOnFee = 0;
        int signOnFeeInstallments = 3;

        if (Player.GetClubID(playerID, Game.instance.CurrentDate) == 0)
        {
            signOnFee = (int)(Player.GetValue(playerID, false, Game.instance.CurrentDate) * 0.5f);
        }

        int sellOnPercentage = 0;
        int contractDuration = 0;
        Transfers.confirmContractOffer(playerID, transferValue, wageAmount, signOnFee, signOnFeeInstallments, sellOnPercentage, contractDuration);

        Helpers.ShowToast(Translation.GetText("transfer-contract-offered"));
        // The first CloseModal shuts this profile. A second runs only if an inbox message modal,
        // named with the _Desktop suffix on desktop builds, is still found.
        ModalController.Instance().CloseModal();

        string desktop = "";
        if (Game.isDesktop)
        {
            desktop = "_Desktop";
        }
        // close inbox message modal
        if (GameObject.Find("OverlayCanvas/ModalPanel(Clone)/InboxMessageModal" + desktop + "(Clone)"))
        {
            ModalController.Instance().CloseModal();
        }

        // reload the screen
        if (UI.GetInstance().g_currentscreen == Constants.CLUB_OVERVIEW_SCREEN)
        {
            UI.GetInstance().overviewScreen.DrawOverviewScreen(0);
        }
    }

    public void NumPadButtonClick(int num)
    {
        string newValueText = null;
        // Picks the text field for the current mode; in Loan mode newValueText stays null and the
        // Replace call below throws.
        if(currentOfferType == OfferTypes.Transfer)
        {
            newValueText = offerValueText.text;
        }
        else if(currentOfferType == OfferTypes.Contract)
        {
            newValueText = wageValueText.text;
        }
        else if(currentOfferType == OfferTypes.Respond)
        {
            newValueText = counterOfferText.text;
        }

        // The currency symbol is stripped except on builds where IsChinaBuild is true; commas, the
        // per-week label and spaces are always stripped, leaving only digits to parse.
        if (!Game.instance.IsChinaBuild)
        {
            newValueText = newValueText.Replace(Game.CurrencySymbol, string.Empty);
        }
        
        newValueText = newValueText.Replace(",", string.Empty);
        newValueText = newValueText.Replace(Translation.GetText("p/w"), string.Empty);
        newValueText = newValueText.Replace(" ", string.Empty);

        double newValue = 0;
        // Input longer than 12 digits is ignored, which keeps the parsed value within range for
        // the later checks.
        if (newValueText.Length <= 12)
        {
            // A starting value of 0 is replaced rather than appended to, so pressing 3 gives 3,
            // not 03. Pressing 0 keeps the value at 0.
            if(newValueText == "0")
            {
                if(num > 0)
                {
                    newValue = num;
                    newValueText = Game.CurrencySymbol + num.ToString();
                }

                if(currentOfferType == OfferTypes.Transfer)
                {
                    offerValueText.text = newValueText;
                    // SetTransferAmount then writes its own formatted text over the text set on
                    // the line above, for values under 1e9.
                    SetTransferAmount(num, false);
                }
                else if(currentOfferType == OfferTypes.Contract)
                {
                    wageValueText.text = newValueText + " " + Translation.GetText("p/w");
                    SetContractAmount(num);
                }
                else if(currentOfferType == OfferTypes.Respond)
                {
                    counterOfferText.text = newValueText;
                }
            }
            else
            {
                // Worked example: stripped text 12 plus key 5 gives 125, which is parsed and
                // reformatted by GetLongValueText before being validated.
                newValueText += num.ToString();
                newValue = double.Parse(newValueText);
                newValueText = Helpers.GetLongValueText(newValue, false);

                if (currentOfferType == OfferTypes.Transfer)
                {
                    offerValueText.text = newValueText;
                    SetTransferAmount(newValue, false);
                }
                else if (currentOfferType == OfferTypes.Contract)
                {
                    wageValueText.text = newValueText + " " + Translation.GetText("p/w");
                    SetContractAmount(newValue);
                }
                else if (currentOfferType == OfferTypes.Respond)
                {
                    counterOfferText.text = newValueText;
                }
            }

            SetButtonInteractableFromValue(newValue);
        }
    }
    public void NumPadDeleteClick()
    {
        string newValueText = null;
        if (currentOfferType == OfferTypes.Transfer)
        {
            newValueText = offerValueText.text;
        }
        else if (currentOfferType == OfferTypes.Contract)
        {
            newValueText = wageValueText.text;
        }
        else if (currentOfferType == OfferTypes.Respond)
        {
            newValueText = counterOfferText.text;
        }

        newValueText = newValueText.Replace(Game.CurrencySymbol, string.Empty);
        newValueText = newValueText.Replace(",", string.Empty);
        newValueText = newValueText.Replace(Translation.GetText("p/w"), string.Empty);
        newValueText = newValueText.Replace(" ", string.Empty);

        double newValue = 0;
        // A value of 0 has nothing to delete, so only the button check runs, with 0.
        if (newValueText != "0")
        {
            // Removes the last digit. Worked example: 125 becomes 12, and a single 7 becomes empty
            // and then 0.
            newValueText = newValueText.Remove(newValueText.Length-1);
            if(newValueText.Length == 0)
            {
                newValueText = "0";
            }
            newValue = double.Parse(newValueText);
            newValueText = Helpers.GetLongValueText(newValue, false);

            // Falls back to the currency symbol and 0 when the formatter returns an empty string.
            if (newValueText.Length == 0)
            {
                newValueText = Game.CurrencySymbol + "0";
            }

            if (currentOfferType == OfferTypes.Transfer)
            {
                offerValueText.text = newValueText;
                SetTransferAmount(newValue, false);
            }
            else if (currentOfferType == OfferTypes.Contract)
            {
                wageValueText.text = newValueText + " " + Translation.GetText("p/w");
                SetContractAmount(newValue);
            }
            else if (currentOfferType == OfferTypes.Respond)
            {
                counterOfferText.text = newValueText;
            }
        }

        SetButtonInteractableFromValue(newValue);
    }

    public void NumPadClearClick()
    {
        string newValueText = null;
        if (currentOfferType == OfferTypes.Transfer)
        {
            newValueText = offerValueText.text;
        }
        else if (currentOfferType == OfferTypes.Contract)
        {
            newValueText = wageValueText.text;
        }
        else if (currentOfferType == OfferTypes.Respond)
        {
            newValueText = counterOfferText.text;
        }

        newValueText = newValueText.Replace(Game.CurrencySymbol, string.Empty);
        newValueText = newValueText.Replace(",", string.Empty);
        newValueText = newValueText.Replace(Translation.GetText("p/w"), string.Empty);
        newValueText = newValueText.Replace(" ", string.Empty);
        // Resetting only happens when the value is not already 0, but the reject button is always
        // disabled afterwards.
        if (newValueText != "0")
        {
            newValueText = "0";
            double newValue = double.Parse(newValueText);
            newValueText = Helpers.GetLongValueText(newValue, false);
            if (newValueText.Length == 0)
            {
                newValueText = Game.CurrencySymbol + "0";
            }

            if (currentOfferType == OfferTypes.Transfer)
            {
                offerValueText.text = newValueText;
                SetTransferAmount(newValue, false);
            }
            else if (currentOfferType == OfferTypes.Contract)
            {
                wageValueText.text = newValueText + " " + Translation.GetText("p/w");
                SetContractAmount(newValue);
            }
            else if (currentOfferType == OfferTypes.Respond)
            {
                counterOfferText.text = newValueText;
            }
        }

        SetButtonInteractableFromValue(0);
    }

    private void SetButtonInteractableFromValue(double value)
    {
        // Only the reply screen has a state to update: its reject button is enabled only for a
        // positive counter-offer. Other modes are left alone.
        if (value > 0)
        {
            if(currentOfferType == OfferTypes.Respond)
            {
                rejectReasons.transform.Find("RejectBtn").GetComponent<Button>().interactable = true;
            }
        }
        else
        {
            if (currentOfferType == OfferTypes.Respond)
            {
                rejectReasons.transform.Find("RejectBtn").GetComponent<Button>().interactable = false;
            }
        }
    }

    private void SubmitTransferBid()
    {
        // get current club
        ManagedClub currClub = Game.instance.ManagedClub[Game.instance.g_currUser];

        // Passes DateTime.MinValue here where other lookups use the current game date; the result
        // is not used below.
        int playerClubID = Player.GetClubID(playerID, System.DateTime.MinValue);

        int transferBidAmount = (int)GetTransferAmount();
        int sellOnPercentage = GetSellOnPercentage();
        int exchangePlayerOne = GetExhangePlayerOne();

        // The bid is checked against the club's current balance again, separately from the
        // red-text check done while typing.
        if (transferBidAmount <= currClub.Balance)
        {
            bool success = Transfers.placeTransferBid(currClub.ClubID, playerID, transferBidAmount);

            // On failure no toast is shown and the buttons stay as they were.
            if (success)
            {
                Helpers.ShowToast(Translation.GetText("transfer-bid-placed"));
                // After a bid is placed, submit and the two action buttons are hidden and withdraw
                // is shown until WithdrawTransferBid reverses it.
                signPlayerBtn.gameObject.SetActive(false);
                cashInjectionBtn.gameObject.SetActive(false);
                submitTransferBtn.gameObject.SetActive(false);
                withdrawTransferBtn.gameObject.SetActive(true);
                ModalController.Instance().playerProfileScreen.RefreshActionTabButtons();
                ModalController.Instance().playerProfileScreen.ShowOtherPlayerActionTabs();

                // reload the screen
                if (UI.GetInstance().g_currentscreen == Constants.CLUB_OVERVIEW_SCREEN)
                {
                    UI.GetInstance().overviewScreen.DrawOverviewScreen(0);
                }   
            }
        }
        else
        {
            Helpers.ShowToast(Translation.GetText("transfer-bid-not-allowed") + " " + Translation.GetText("not-enough-money"));
        }
    }
    private void SubmitLoanBid()
    {
        int newLoanMonthlyFee = GetMonthlyLoanFee();
        int newLoanDuration = GetLoanDuration();

        int clubid = Game.GetCurrentUserClubID();

        // When Transfers reports the club's association is outside its transfer window, a blocking
        // toast is shown and nothing is placed.
        bool transfersAllowed = Transfers.outsideTransferWindow(Club.GetAssociationID(clubid));
        if (transfersAllowed)
        {
            Helpers.ShowToast(Translation.GetText("loan-bid-outside-window-blocked"));
            return;
        }

        // Returns with no toast when the player cannot be bid on.
        if (!Player.PlayerBidAllowed(playerID, false))
        {
            return;
        }

        // Loaned-in players and active outgoing loan bids count together. Worked example: 3 loaned
        // in plus 1 bid is 4, so a bid is allowed; 4 plus 1 is 5, which shows the rejection toast.
        int numerOfLoanedInPlayers = Transfers.GetClubNumberOfLoanedInPlayers(clubid) + Transfers.GetNumberActiveLoanInBids(clubid);
        if (numerOfLoanedInPlayers < 5)
        {
            Transfers.placeLoanBid(clubid, playerID, newLoanMonthlyFee, newLoanDuration);

            Helpers.ShowToast(Translation.GetText("loan-bid-placed"));

            submitLoanBtn.gameObject.SetActive(false);
            withdrawLoanBtn.gameObject.SetActive(true);
            ModalController.Instance().playerProfileScreen.RefreshActionTabButtons();

            // reload the screen
            if (UI.GetInstance().g_currentscreen == Constants.CLUB_OVERVIEW_SCREEN)
            {
                UI.GetInstance().overviewScreen.DrawOverviewScreen(0);
            }
        }
        else
        {
            Helpers.ShowToast(Helpers.TemplateReplace(
                Translation.GetText("msg-transfer-contract-rejected-title"),
                new Dictionary<string, string>
                {
                        {"Player Name", Player.GetName(playerID, false)},
                        {"Club Name", Club.GetName(clubid)}
                }
                ));
        }
    }

    public void WithdrawTransferBid()
    {
        // Withdrawal goes by player id only; no club id is passed.
        Transfers.withdrawTransferBid(playerID);

        Helpers.ShowToast(Translation.GetText("offer-withdrawn"));
        submitTransferBtn.gameObject.SetActive(true);
        signPlayerBtn.gameObject.SetActive(true);
        cashInjectionBtn.gameObject.SetActive(true);
        withdrawTransferBtn.gameObject.SetActive(false);
        ModalController.Instance().playerProfileScreen.RefreshActionTabButtons();
        ModalController.Instance().playerProfileScreen.HideOfferContractBtn();

        // reload the screen
        if (UI.GetInstance().g_currentscreen == Constants.CLUB_OVERVIEW_SCREEN)
        {
            UI.GetInstance().overviewScreen.DrawOverviewScreen(0);
            
            ModalController.Instance().CloseInboxMessageModal();
        }

        // Redraws the bid screen so the offer, balance and loan defaults are reset.
        DrawTransferContent();
    }

    private void WithdrawLoanBid()
    {
        Transfers.withdrawLoanBid(playerID);
        // A loan withdrawal also withdraws any transfer bid on the same player.
        Transfers.withdrawTransferBid(playerID);

        Helpers.ShowToast(Translation.GetText("loan-bid-withdrawn"));
        submitLoanBtn.gameObject.SetActive(true);
        withdrawLoanBtn.gameObject.SetActive(false);
        ModalController.Instance().playerProfileScreen.RefreshActionTabButtons();

        // reload the screen
        if (UI.GetInstance().g_currentscreen == Constants.CLUB_OVERVIEW_SCREEN)
        {
            UI.GetInstance().overviewScreen.DrawOverviewScreen(0);
        }
    }

    public void AcceptOffer()
    {
        // Looks up an unprocessed bid from any club, the same lookup the reply screen was drawn
        // from; if none is found, the index of -1 throws.
        int bidIndex = Transfers.getUnprocessedBidIndex(playerID, -1);
        TransferBid bid = Transfers.GetInstance().transferBids[bidIndex];

        Transfers.acceptTransferBid(bid, false);

        Helpers.ShowToast(Translation.GetText("bid-accepted"));
        ModalController.Instance().CloseModal();

        // Deletes the inbox message for this player's bid, so the bid email goes away once the bid
        // is answered.
        InboxScreen inbox = new InboxScreen();
        inbox.DeleteTransferBidEmail(playerID);
        string desktop = "";
        if (Game.isDesktop)
        {
            desktop = "_Desktop";
        }
        // close inbox message modal
        if (GameObject.Find("OverlayCanvas/ModalPanel(Clone)/InboxMessageModal" + desktop + "(Clone)"))
        {
            ModalController.Instance().CloseModal();
        }

        // reload the screen
        UI.GetInstance().overviewScreen.DrawOverviewScreen(0);
    }

    public void AcceptLoanBid(int clubID, int playerid)
    {
        // Re-reads the bid by club and player at click time, using the club id captured when the
        // reply screen was set up.
        LoanBid bid = Transfers.GetLoanBid(clubID, playerid);
        Transfers.acceptLoanBid(bid);

        Helpers.ShowToast(Translation.GetText("bid-accepted"));
        ModalController.Instance().CloseModal();

        string desktop = "";
        if (Game.isDesktop)
        {
            desktop = "_Desktop";
        }
        // close inbox message modal
        if (GameObject.Find("OverlayCanvas/ModalPanel(Clone)/InboxMessageModal" + desktop + "(Clone)"))
        {
            ModalController.Instance().CloseModal();
        }

        // reload the screen
        UI.GetInstance().overviewScreen.DrawOverviewScreen(0);
    }

    public void RejectLoanBid(int clubID, int playerid)
    {
        LoanBid bid = Transfers.GetLoanBid(clubID, playerid);
        Transfers.rejectLoanBid(bid);

        Helpers.ShowToast(Translation.GetText("bid-rejected"));
        // Unlike acceptance, a rejected loan does not redraw the overview screen.
        ModalController.Instance().CloseModal();
        string desktop = "";
        if (Game.isDesktop)
        {
            desktop = "_Desktop";
        }
        // close inbox message modal
        if (GameObject.Find("OverlayCanvas/ModalPanel(Clone)/InboxMessageModal" + desktop + "(Clone)"))
        {
            ModalController.Instance().CloseModal();
        }
    }

    public void ShowRejectionReasons(bool showReject, GameObject numPad)
    {
        // Showing the reasons hides accept and reject. Hiding them also hides the counter-offer
        // field and number pad, since ShowCounterOffer may have just shown them.
        rejectReasons.SetActive(showReject);
        ShowCounterOffer(numPad);

        acceptTransferBtn.gameObject.SetActive(!showReject);
        rejectTransferBtn.gameObject.SetActive(!showReject);
        if (!showReject)
        {
            counterOffer.SetActive(false);
            numPad.SetActive(false);
        }
    }

    public void ShowCounterOffer(GameObject numPad)
    {
        int dropdownValue = rejectReasonsDropdown.value;
        // Dropdown index 2, which SwitchToRealRejectReason maps to BidTooLow, is the only choice
        // that opens the counter-offer field and number pad.
        counterOffer.SetActive(dropdownValue == 2);
        numPad.SetActive(dropdownValue == 2);

        //Don't allow to reject with reason if no counter bid has been given (otherwise 0€)
        rejectReasons.transform.Find("RejectBtn").GetComponent<Button>().interactable = !(dropdownValue == 2);
    }

    public void RejectOffer(bool inbox)
    {
        int bidIndex = Transfers.getUnprocessedBidIndex(playerID, -1);
        TransferBid bid = Transfers.GetInstance().transferBids[bidIndex];

        // The dropdown index is turned into a RejectReasons value before the comparison below, so
        // that check uses the enum's number, not the dropdown position.
        int rejectionReason = SwitchToRealRejectReason(rejectReasonsDropdown.value);
        int counterBid = 0;
        if(rejectionReason == 6)
        {
            //counter bid rejection
            string counterOfferAmountText = counterOfferText.text.Replace(Game.CurrencySymbol, string.Empty);
            counterOfferAmountText = counterOfferAmountText.Replace(",", string.Empty);
            counterBid = int.Parse(counterOfferAmountText);
        }

        Transfers.rejectTransferBid(bid, rejectionReason, counterBid);
        Player.RejectTransferOffer(playerID, rejectionReason);

        InboxScreen inboxScreen = new InboxScreen();
        inboxScreen.DeleteTransferBidEmail(playerID);

        Helpers.ShowToast(Translation.GetText("bid-rejected"));
        ModalController.Instance().CloseModal();

        string desktop = "";
        if (Game.isDesktop)
        {
            desktop = "_Desktop";
        }
        // close inbox message modal
        if (GameObject.Find("OverlayCanvas/ModalPanel(Clone)/InboxMessageModal" + desktop + "(Clone)"))
        {
            ModalController.Instance().CloseModal();
        }
        // When the rejection did not start from the inbox, the player profile modal is opened
        // again after the closes above.
        if (inbox == false)
        {
            ModalController.Instance().ShowPlayerProfileModal(playerID);
        }

        // reload the screen
        UI.GetInstance().overviewScreen.DrawOverviewScreen(0);
    }

    private int SwitchToRealRejectReason(int value)
    {
        int reason = 0;
        // Keeps the dropdown order set up in InitRespondToBidScreen; any index outside 0 to 6
        // returns 0.
        switch (value)
        {
            case 0:
                reason = (int)ContractSearch.RejectReasons.NoReason;
                break;
            case 1:
                reason = (int)ContractSearch.RejectReasons.ImportantPlayer;
                break;
            case 2:
                reason = (int)ContractSearch.RejectReasons.BidTooLow;
                break;
            case 3:
                reason = (int)ContractSearch.RejectReasons.HotProspect;
                break;
            case 4:
                reason = (int)ContractSearch.RejectReasons.FanFavourite;
                break;
            case 5:
                reason = (int)ContractSearch.RejectReasons.Insulted;
                break;
            case 6:
                reason = (int)ContractSearch.RejectReasons.ClubRivals;
                break;
        }

        return reason;
    }

    // GETTER METHODS
    public double GetTransferAmount()
    {
        // Returns the draft amount stored by SetTransferAmount, not any amount stored in
        // Transfers.
        return transferBid.amount;
    }

    public int GetExhangePlayerOne()
    {
        return transferBid.exchangeplayerone;
    }

    public int GetSellOnPercentage()
    {
        return transferBid.sellonpercentage;
    }

    public int GetMonthlyLoanFee()
    {
        return loanBid.monthlyfee;
    }

    public int GetLoanDuration()
    {
        return loanBid.duration;
    }

    public void setPlayerID(int id)
    {
        // Changes only the id; labels, minTransferOffer and listeners keep the values from the
        // earlier player until redrawn.
        playerID = id;
    }

    /// <summary>
    /// Keys for contractScreens, one per child screen found by name during Init.
    /// </summary>
    public enum ContractScreens
    {
        TransferBid,
        ContractNegotiation,
        Respond
    }

    /// <summary>
    /// Modes of the panel. ChangeOfferType switches the visible panels for each one, and the number
    /// pad handlers use the current mode to choose which text they edit.
    /// </summary>
    public enum OfferTypes
    {
        Transfer,
        Loan,
        Contract,
        Respond
    }
}
