/*
 * Keeps a stack of modal dialogs over one shared backdrop and fills each dialog from game data.
 * Most Show methods load a prefab from Resources, with desktop variants at the root and mobile
 * ones under Modals/, pass it to DisplayModal and then fill the returned instance. DisplayModal
 * returns null while an earlier open animation is still running, so callers stop on null.
 * DisplayModal pushes onto activeModals and raises numModals, and the close methods pop from both
 * and destroy the backdrop at zero. A pending server request, a limited-time countdown driven by
 * Update, and scene reloads for language change and exit share state through this class's fields.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Facebook.Unity;
using System;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;
using UnityEngine.Purchasing;

/// <summary>
/// Scene component that other code reaches through Instance(); it owns the modal stack, the shared
/// backdrop and the coroutines for animations, server replies and scene reloads.
/// </summary>
public class ModalController : MonoBehaviour
{
    /// <summary>
    /// Cached result of Instance(); it stays null until the first lookup finds the component in the
    /// scene.
    /// </summary>
    private static ModalController modalController;
    /// <summary>
    /// Backdrop prefab. One copy is made under this object's parent when the first modal opens, and
    /// it then serves as the parent of every modal instance.
    /// </summary>
    public GameObject modalPanel;
    /// <summary>
    /// The live backdrop instance. It is destroyed when the open count drops to zero, and
    /// ToggleMusic and ToggleSFX search inside it for the settings modal by name.
    /// </summary>
    private GameObject activeModalPanel;
	/// <summary>
	/// Set by DisplayModal and cleared only at the end of OpenModalAnimation. For about half a
	/// second after a modal opens (0.3 s delay plus 0.2 s scale-in), any further DisplayModal call
	/// returns null.
	/// </summary>
	private bool loadingModal;
    /// <summary>
    /// Number of open modals, used as the stack top index (numModals - 1) by the close methods;
    /// DisplayModal raises it and each removal lowers it together with activeModals.
    /// </summary>
    private int numModals;

    // here we have an array list called being our actively loaded modals
    private List<GameObject> activeModals = new List<GameObject>();

    /// <summary>
    /// Set when the backdrop is created, and cleared by CloseModal and CloseInboxMessageModal when
    /// the last modal closes; some full-screen Show methods reset it to false right after opening.
    /// </summary>
    public bool modalPanelActive;
    /// <summary>
    /// Raised by the two settings modals and cleared by CloseModal when the stack empties.
    /// </summary>
    public bool settingsPanelActive;
    /// <summary>
    /// Screen component of the most recently opened player profile modal, set by both profile Show
    /// methods after their modal is built.
    /// </summary>
    public PlayerProfileScreen playerProfileScreen;
    /// <summary>
    /// While true, CloseModal does nothing, so neither the backdrop nor the close buttons can
    /// remove the free-pack modal while its server request is in flight. The callback clears it on
    /// success, and ForceAjaxFinished clears it after five seconds.
    /// </summary>
    public bool waitingForAjaxRequest;
    /// <summary>
    /// Handle to the running ForceAjaxFinished timer, kept so that a new pack request can stop the
    /// old timer before it starts its own.
    /// </summary>
    private Coroutine ajaxWaitOverride;

    /// <summary>
    /// True while the limited-time offer modal is open. It gates the countdown refresh in Update
    /// and is cleared by CloseModal or CloseAllModals when that modal is removed.
    /// </summary>
    private bool limitedTimeModalShown = false;
    /// <summary>
    /// Seconds accumulated since the last countdown refresh; Update adds frame time to it and
    /// resets it on each refresh.
    /// </summary>
    private float timeSinceLastTimerUpdate = 0;

    // Used for the shop limited time prompt
    private DateTime currentDateTime;
    /// <summary>
    /// Instance of the limited-time offer modal. The close methods compare against it by reference
    /// to know when to stop the countdown, and the countdown writes into its text.
    /// </summary>
    private GameObject limitedTimeModal;
    /// <summary>
    /// Start of the offer window passed to showLimitedTimeOffer; updateLimitedTimeCountdown
    /// measures a 24-hour span from it.
    /// </summary>
    private DateTime RegDate;

    private float pressTime;
    private GameObject objectToDrag;

    void Start()
    {
        
    }

    /// <summary>
    /// Refreshes the offer countdown about twice a second instead of every frame. Frame deltas
    /// accumulate until they pass 0.5 s, then the counter resets and the text is redrawn; at 60 fps
    /// that is roughly every 31 frames.
    /// </summary>
    void Update()
    {
        if (limitedTimeModalShown)
        {
            if (timeSinceLastTimerUpdate > 0.5f)
            {
                // The timestamp is refreshed here, and updateLimitedTimeCountdown also takes its
                // own fresh UtcNow before computing.
                currentDateTime = DateTime.UtcNow;
                timeSinceLastTimerUpdate = 0;

                updateLimitedTimeCountdown();
            }
            else
            {
                // Nothing runs while the offer modal is closed, because the outer flag check skips
                // the accumulation too.
                timeSinceLastTimerUpdate += Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Returns the scene's ModalController. On first use it asks UI to check the overlay element
    /// for this controller, then falls back to FindObjectOfType. The result is cached in the static
    /// field, so later calls skip both lookups.
    /// </summary>
    public static ModalController Instance()
    {
        if (modalController == null)
        {
            UI.GetInstance().CheckForOverlayElement(Constants.OverlayElement.MODAL_CONTROLLER);
        }
        // The implicit bool test uses Unity's object lifetime check, so a cached reference to a
        // destroyed controller is treated as missing and looked up again.
        if (!modalController)
        {
            modalController = FindObjectOfType(typeof(ModalController)) as ModalController;
        }

        return modalController;
    }

    /// <summary>
    /// Creates the shared backdrop under this object's parent, sized to the parent's full rect and
    /// centred. The backdrop's Button closes the top modal, so a tap outside the dialog dismisses
    /// it.
    /// </summary>
    void ShowModalPanel()
    {
        RectTransform parentPanel = (RectTransform)transform.parent;
        // Passing false keeps the prefab's local layout values instead of preserving world
        // position, so its RectTransform settings apply inside the parent.
        activeModalPanel = Instantiate(modalPanel, parentPanel, false) as GameObject;

        activeModalPanel.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(parentPanel.rect.width, parentPanel.rect.height);
        activeModalPanel.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

        // Routed through CloseModal, so this tap is ignored while waitingForAjaxRequest is set.
        activeModalPanel.GetComponent<Button>().onClick.AddListener(() =>
        {
            CloseModal();
        });

        // Set only when the backdrop is made, that is, on the first modal of a stack.
        modalPanelActive = true;
    }

    /// <summary>
    /// Central open routine used by the Show methods. It refuses while loadingModal is set, creates
    /// the backdrop for the first modal, puts the prefab inside the backdrop, starts the scale-in,
    /// writes the title, wires the close button and pushes the instance onto activeModals. The
    /// caller gets the instance to fill in, or null if the call was refused.
    /// </summary>
    GameObject DisplayModal(GameObject modalPrefab, string title)
    {
        if (loadingModal)
        {
            return null;
        }

        // here we have our modal set to loading true
        // if the modal was not open and not loading open panel
        loadingModal = true;

        // The post-increment compares the old count, so only the step from zero to one creates the
        // backdrop. With one modal already open the count goes from 1 to 2 and the existing
        // backdrop is reused.
        if (numModals++ == 0)
        {
            ShowModalPanel();
        }

        // here we have our instantiations of our different modal instantions
        GameObject newModal = Instantiate(modalPrefab, activeModalPanel.transform, false) as GameObject;
        // Centred in the backdrop regardless of the prefab's saved position.
        newModal.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

        // start the new modal by running the onpen animation - below
        StartCoroutine(OpenModalAnimation(newModal));

        // here we have our main string which is the title like Modal Controller e.g

        if (newModal.transform.Find("TopPanel").GetComponentInChildren<Text>() != null)
        {
            // The title goes into the first Text found under TopPanel, searched depth first, which
            // may be a nested child rather than a dedicated title field.
            newModal.transform.Find("TopPanel").GetComponentInChildren<Text>().text = title;
        }

        // here we have the close button for this individual modal if the transform has gameObject name

        if (newModal.transform.Find("TopPanel/CloseBtn") != null)
        {
            // here we have the close button gameobject
            newModal.transform.Find("TopPanel/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
            {
                // when the button gets clicked close the modal
                CloseModal();
            });
        }

        // add a modal to the modal list
        activeModals.Add(newModal);

        // A Button with no listener on the modal root catches clicks on the dialog body. They stop
        // there instead of bubbling up to the backdrop's Button, which would close the modal.
        Button button = newModal.AddComponent<Button>();
        // Transition None keeps the whole dialog from tinting on hover or press.
        button.transition = Selectable.Transition.None;

        // On very narrow screens the dialog is inset by the screen margin on both sides and its
        // vertical offsets are zeroed. The data pack chooser, matched by its translated title,
        // keeps its own layout.
        if (UI.GetInstance().isUltraThinScreen && title != Translation.GetText("choose-data-pack"))
        {
            // Example: a margin of 40 with horizontal offsets of 0 gives offsetMin.x 40 and
            // offsetMax.x -40, pulling each side in by 40 units.
            newModal.GetComponent<RectTransform>().offsetMin = new Vector2(UI.GetInstance().screenMargin + newModal.GetComponent<RectTransform>().offsetMin.x, 0);
            newModal.GetComponent<RectTransform>().offsetMax = new Vector2(-(UI.GetInstance().screenMargin - newModal.GetComponent<RectTransform>().offsetMax.x), 0);

            print("Ultra thin");
        }

        return newModal;
    }

    /// <summary>
    /// Hides the modal at scale zero for 0.3 s, then grows it from 90% to its prefab scale over
    /// about 0.2 s with a cubic ease-out. Finally it releases loadingModal so the next DisplayModal
    /// can run.
    /// </summary>
    IEnumerator OpenModalAnimation(GameObject modalOpening)
    {
        RectTransform modalRect = modalOpening.transform.GetComponent<RectTransform>();
        Vector3 currentScale = modalOpening.transform.localScale;
        // The start point is 90% of the original scale; the jump from zero to 0.9 happens on the
        // first animated frame.
        Vector3 startScale = currentScale * 0.9f;

		modalOpening.transform.localScale = new Vector3(0,0,0);

		// The delay keeps the modal invisible at scale zero while it sits in the hierarchy.
		yield return new WaitForSeconds(0.3f);

        float time = 0;
        float exTime = 0;
        while (time < 1)
        {
            // Dividing by 0.2 makes time reach 1 after 0.2 seconds' worth of frames.
            time += (Time.deltaTime / 0.2f);
            // Cubic ease-out: time 0.5 gives 1 - 0.5^3 = 0.875, so most of the growth happens
            // early. Time can overshoot 1 on the last frame, and Vector3.Lerp clamps its factor to
            // 1.
            exTime = (1 - Mathf.Pow(1 - time, 3));
            // The modal may have been destroyed by a close during the animation. In that case the
            // check skips the scaling, but the loop still runs to its end, so loadingModal is
            // still released.
            if (modalOpening != null)
            {
                modalOpening.transform.localScale = Vector3.Lerp(startScale, currentScale, exTime);
            }
            yield return new WaitForEndOfFrame();
        }

		// This is the only place that releases the open lock. Closing the modal early does not
		// stop this coroutine, because it runs on the controller and still reaches this line.
		loadingModal = false;
    }

    // FULLSCREEN MODAL
    public void ShowSquadModal(int clubID, int selectedPlayer)
    {
        // Opens the squad picker for clubID and lists its first-team players. Choosing a row moves
        // that player to the reserves and, if the move succeeds, promotes selectedPlayer into the
        // first team.
        GameObject modalPrefab = Resources.Load("Modals/SquadModal") as GameObject;
        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("move-to-first"));

        // The flag is cleared straight after DisplayModal set it, and before the null check, so it
        // ends false even when the open was refused.
        modalPanelActive = false;

        if (newModal == null)
            return;
        
        GameObject playerPanel = newModal.transform.Find("BottomPanel/SquadContainer/ScrollView/SquadPanel").gameObject;
        GameObject playerPanelHeaders = newModal.transform.Find("BottomPanel/SquadContainer/PlayerGeneralHeaders").gameObject;
        // PlayerRow is the template inside the panel. It is switched on while clones are made so
        // each clone starts active, and switched off again at the end.
        GameObject playerRow = playerPanel.transform.Find("PlayerRow").gameObject;

        SquadList squadList = newModal.GetComponent<SquadList>();
        // SquadList receives the club, the squad-modal mode and the row panel; the header sort
        // buttons wired below rely on these.
        squadList.SetClubID(clubID);
        squadList.SetSquadModalFlag(true);
        squadList.SetPanel(playerPanel);

        playerRow.SetActive(true);

        // GET SQUAD PLAYERS
        List<int> clubSquad;
        clubSquad = Club.GetPlayers(clubID);
        // Players come back grouped by position and ordered by rating; each pair's Key is a player
        // id.
        List<KeyValuePair<int, List<int>>> squadPositions = squadList.SortSquadByPosAndRating(clubSquad, true);

        // PREPARE PLAYER HEADER SORTING BUTTONS

        int nodes = playerPanelHeaders.transform.childCount;

        for (int i = 0; i < nodes; i++)
        {
            // Header children without a ToggleButton are skipped.
            GameObject headerButton = playerPanelHeaders.transform.GetChild(i).gameObject;

            if (headerButton.GetComponent<ToggleButton>() != null)
            {
                headerButton.GetComponent<ToggleButton>().onClick.AddListener((bool val) =>
                {
                    // The header's GameObject name selects the sort column, so renaming a header
                    // in the prefab changes which column it sorts.
                    squadList.SortPlayerRows(headerButton.GetComponent<ToggleButton>(), headerButton.transform.name);
                });

            }
        }

        // SQUADS BY POSITION
        for (int i = 0; i < squadPositions.Count; i++)
        {
            int playerID = squadPositions[i].Key;

            // Rows are named Player<id>, so an id that already has a row is skipped, and only
            // players flagged as first team get a row.
            if (playerPanel.transform.Find("Player" + playerID) == null && Player.GetFirstTeam(playerID))
            {
                GameObject newPlayerRow = Instantiate(playerRow, playerPanel.transform, false);
                // The scale is copied from the template so clones match its size in the layout.
                newPlayerRow.transform.localScale = playerRow.transform.localScale;
                // The game's current date, not the system clock, feeds fitness, morale, wage and
                // value.
                DateTime currentDate = Game.instance.CurrentDate;

                Color positionColour = Player.GetPositionColour(playerID);

                newPlayerRow.name = "Player" + playerID;

                // The row component keeps the loan flag, position and id so that SquadList can
                // sort and filter rows later.
                newPlayerRow.GetComponent<PlayerRow>().onLoan = PlayerData.GetOnLoan(playerID);
                newPlayerRow.GetComponent<PlayerRow>().playerPosition = Player.GetPosition(playerID);
                newPlayerRow.GetComponent<PlayerRow>().playerID = playerID;

                // The same position colour tints both the marker image and the position label.
                newPlayerRow.transform.Find("PlayerContent/POSImage").GetComponent<Image>().color = positionColour;
                newPlayerRow.transform.Find("PlayerContent/PlayerPos").GetComponent<Text>().color = positionColour;


                // Passing true asks GetPosition for the form used by the display string; the plain
                // call above is stored on the row.
                newPlayerRow.transform.Find("PlayerContent/PlayerPos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(Player.GetPosition(playerID, true));
                newPlayerRow.transform.Find("PlayerContent/PlayerName").GetComponent<Text>().text = Player.GetName(playerID);
                newPlayerRow.transform.Find("PlayerContent/PlayerCondition").GetComponent<Text>().text = Player.GetFitness(playerID, currentDate).ToString() + "%";
                // Flag chain: player to country data id, then to country code, then to sprite.
                newPlayerRow.transform.Find("PlayerContent/PlayerNation").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(PlayerData.GetCountryDataID(playerID)));
                newPlayerRow.transform.Find("PlayerContent/PlayerAge").GetComponent<Text>().text = Player.GetAge(playerID).ToString();
                newPlayerRow.transform.Find("PlayerContent/PlayerMoral").GetComponent<Image>().sprite = UI.GetInstance().GetMoralSprite(Player.GetMorale(playerID, currentDate));
                // Wages and value are formatted by GetValueText with its short format flag set.
                newPlayerRow.transform.Find("PlayerContent/PlayerWage").GetComponent<Text>().text = Helpers.GetValueText(Player.GetWages(playerID, clubID, currentDate), true);
                newPlayerRow.transform.Find("PlayerContent/PlayerValue").GetComponent<Text>().text = Helpers.GetValueText((int)Player.GetValue(playerID, false, currentDate), true);

                newPlayerRow.transform.Find("PlayerContent/Button/Text").GetComponent<Text>().text = Translation.GetText("select");
                newPlayerRow.transform.Find("PlayerContent/Button").GetComponent<Button>().onClick.AddListener(
                    delegate
                    {
                        // The listed player is moved to the reserves first. Only if that returns
                        // true is selectedPlayer moved up, so a refused move leaves both players
                        // where they were.
                        if (Player.MoveToReserveTeamNewPlayer(playerID, false))
                        {
                            Player.MoveToFirstTeamNewPlayer(selectedPlayer);
                        }
                    });

                // Extra per-player info is written by Player.GetPlayerInfoString straight into the
                // row object.
                Player.GetPlayerInfoString(playerID, clubID, newPlayerRow);

            }
        }


        // SCROLL TO BOTTOM OF SCREEN

        newModal.transform.Find("BottomPanel/SquadContainer/ScrollView").GetComponent<ScrollRect>().verticalNormalizedPosition = 0;
        // The template is hidden again after cloning. The scroll position of 0 set just above
        // shows the bottom of the list.
        playerRow.SetActive(false);
    }

    // FULLSCREEN MODAL
    public void ShowFreeBonusModal()
    {
        // Clears every modal first, then acts on the free pack state. Offline asks for the initial
        // data again, an available pack opens the bonus modal and claims pack 1 from the server,
        // and a pending pack shows a toast.
        CloseAllModals();
        if (Game.instance.freePackState == Game.PackState.Offline)
        {
            Game.instance.GetInitialData();
        }
        else if (Game.instance.freePackState == Game.PackState.PackAvailable)
        {
            GameObject modalPrefab = Resources.Load("Modals/BonusModal") as GameObject;
            GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("free-bonus"));

            // If the open was refused, no request is sent and the pack stays available.
            if (newModal == null)
                return;

            // The request starts right after the modal opens; openPackCallback takes the top of
            // the stack as this modal.
            openPack(1);
        }
        else if (Game.instance.freePackState == Game.PackState.WaitForNextPack)
        {
            string str = Translation.GetText("string-string-freepack-time");
            // The {n} placeholder is filled with a fixed 4.
            str = str.Replace("{n}", "4");
            Helpers.ShowToast(str);
        }
    }

    /// <summary>
    /// Posts a buypack request for packID through a new AjaxRequest component added to this object,
    /// and blocks CloseModal until a reply arrives or the 5 s fallback fires.
    /// </summary>
    public void openPack(int packID)
    {
        AjaxRequest ajaxMessage = gameObject.AddComponent<AjaxRequest>();

        Dictionary<string, string> postData = new Dictionary<string, string>();
        postData.Add("action", "buypack");
        postData.Add("packid", packID.ToString());

        // Raised before the request is sent so the modal cannot be closed while the reply is
        // pending.
        waitingForAjaxRequest = true;

        // An earlier fallback timer is stopped so it cannot clear the flag early for this new
        // request.
        if (ajaxWaitOverride != null)
        {
            StopCoroutine(ajaxWaitOverride);
        }
        ajaxWaitOverride = StartCoroutine(ForceAjaxFinished());

        // The callback runs when the request completes; on success it clears waitingForAjaxRequest
        // itself.
        ajaxMessage.Post(postData, openPackCallback);
    }

    /// <summary>
    /// Fallback that unblocks closing five seconds after a request starts. It covers a failed
    /// reply, after which the callback leaves the flag set.
    /// </summary>
    IEnumerator ForceAjaxFinished()
    {
        yield return new WaitForSeconds(5f);
        waitingForAjaxRequest = false;
    }

    /// <summary>
    /// Handles the server's reply to buypack. On success it schedules the next free-pack
    /// notification, stores the next pack date and the server clock offset, reveals the reward in
    /// the top modal, applies it and saves. Otherwise it shows a server error toast.
    /// </summary>
    public void openPackCallback(UnityEngine.WWW response)
    {
        // The reply is JSON with success, Reward, credits, st and a CustomerSPData object.
        JSONNode json = JSON.Parse(response.text);
        JSONNode customerData = json["CustomerSPData"];
        bool success = json["success"].AsBool;
        GameObject activeModal = null;

        if (success)
        {
            // The next free pack notification is scheduled only on success.
            NotificationController.ScheduleFreePack();
            // The next pack date comes from the server and is stored as an int.
            Game.instance.freePackDate = Convert.ToInt32(customerData["FreePackDate"].Value);

            // Local seconds since Game's epoch, truncated to int.
            int secondsSinceEpoch = (int)(DateTime.UtcNow - Game.instance.epochStart).TotalSeconds;
            // The offset is server seconds minus local seconds: a server stamp of 1,000,010
            // against a local 1,000,000 stores 10.
            Game.instance.serverTimeDifference = Convert.ToInt32(json["st"].Value) - secondsSinceEpoch;

            // The top of the stack is taken to be the bonus modal opened by ShowFreeBonusModal.
            // Its spinner is hidden and the ball animation starts.
            if (activeModals.Count > 0)
            {
                activeModal = activeModals[numModals - 1];
                activeModal.transform.Find("BottomPanel/Panel/LoadSpin").gameObject.SetActive(false);
                StartCoroutine(OpenBall(json["Reward"].AsInt));
            }

            // Reward 1 is credits, 2 a club point and 3 cash. Any other value changes nothing, but
            // the flag reset, screen change and save below still run.
            switch (json["Reward"].AsInt)
            {
                case 1:
                    if (activeModal != null)
                    {
                        activeModal.transform.Find("BottomPanel/Panel/Credits").gameObject.SetActive(true);
                        // The shown amount is the credits field from the reply.
                        activeModal.transform.Find("BottomPanel/Panel/Credits/Text").GetComponent<Text>().text = "+" + json["credits"].Value;
                        // The stored credit balance is set from the server's customer total, and
                        // only when the modal is present.
                        Game.instance.SaveSMCreditValue(Convert.ToInt32(customerData["Credits"].Value));
                    }
                    break;
                case 2:
                    // Club points are added locally, fixed at 1, whether or not the modal is open.
                    int clubPoints = 1;
                    Game.instance.AddClubPoints(clubPoints);
                    if (activeModal != null)
                    {
                        activeModal.transform.Find("BottomPanel/Panel/ClubPoints").gameObject.SetActive(true);
                        activeModal.transform.Find("BottomPanel/Panel/ClubPoints/Text").GetComponent<Text>().text = "+" + clubPoints.ToString();
                    }
                    break;
                case 3:
                    // Cash is one fiftieth of what GetCashAmount returns for 25,000,000. For
                    // example, a return of 25,000,000 gives 500,000.
                    float cash = Game.instance.GetCashAmount(25000000) / 50f;
                    if (activeModal != null)
                    {
                        // Cash reaches the club balance and the current balance sheet's other
                        // income only when the modal is present.
                        Game.instance.ManagedClub[Game.instance.g_currUser].Balance += cash;
                        Game.instance.ManagedClub[Game.instance.g_currUser].BalanceSheet[Game.instance.ManagedClub[Game.instance.g_currUser].CurrentBalanceSheet].OtherIncome += cash;
                        activeModal.transform.Find("BottomPanel/Panel/Cash").gameObject.SetActive(true);
                        activeModal.transform.Find("BottomPanel/Panel/Cash/Text").GetComponent<Text>().text = "+" + Helpers.GetValueText(cash, true);
                    }
                    break;
            }

            // The flag is cleared so the modal can be closed. Then the top bar is refreshed,
            // screen 4 is shown and the current slot is saved.
            waitingForAjaxRequest = false;
            UI.GetInstance().UpdateTopBar();
            UI.GetInstance().ChangeScreen(4, false);
            Save.SaveData(Save.currentSlot, true);
        }
        else
        {
            // On failure waitingForAjaxRequest stays set until ForceAjaxFinished clears it.
            Helpers.ShowToast(Translation.GetText("error-server"));
        }
    }

    /// <summary>
    /// Runs the reveal for the top modal. After 0.5 s it fires the Open trigger on BottomPanel's
    /// Animator, and 1.5 s later it starts the flying-icon effect for the reward type, from the
    /// reward element the callback switched on.
    /// </summary>
    IEnumerator OpenBall(int type)
    {
        yield return new WaitForSeconds(0.5f);

        // The modal is read once. The null checks after each wait catch it being destroyed in the
        // meantime, because Unity's equality treats destroyed objects as null.
        GameObject activeModal = activeModals[numModals - 1];

        if (activeModal != null)
        {
            activeModal.transform.Find("BottomPanel").GetComponent<Animator>().SetTrigger("Open");
        }

        yield return new WaitForSeconds(1.5f);

        if (activeModal != null)
        {
            // Types outside 1 to 3 get no flying effect.
            switch (type)
            {
                case 1:
                    UI.GetInstance().DrawCreditsFlying(activeModal.transform.Find("BottomPanel/Panel/Credits").gameObject);
                    break;
                case 2:
                    UI.GetInstance().DrawTokensFlying(activeModal.transform.Find("BottomPanel/Panel/ClubPoints").gameObject);
                    break;
                case 3:
                    UI.GetInstance().DrawCashFlying(activeModal.transform.Find("BottomPanel/Panel/Cash").gameObject);
                    break;
            }
        }
    }

    // FULLSCREEN MODAL
    public void ShowPlayerProfileModalCard(int playerID)
    {
        // Replaces all modals with a profile card for playerID. isUserTeam tells the card whether
        // the player belongs to the current user's club.
        CloseAllModals();

        int clubID = Player.GetClubID(playerID);
        bool isUserTeam = clubID == Game.GetCurrentUserClubID();

        GameObject modalPrefab = Resources.Load("Modals/PlayerProfileModalCard") as GameObject;
        GameObject newModal = DisplayModal(modalPrefab, Player.GetName(playerID));

        if (newModal == null)
            return;

        playerProfileScreen = newModal.GetComponent<PlayerProfileScreen>();
        // The card screen gets the same three values as the full profile but uses its own card
        // initialiser.
        playerProfileScreen.InitPlayerProfileScreenCard(isUserTeam, playerID, clubID);

        if (Game.isDesktop)
        {
            // The desktop layout is adjusted on the object found by its clone name, which is the
            // first active object with that name.
            GameObject test = GameObject.Find("PlayerProfileModalCard(Clone)");

            RectTransform myRectTransform = test.GetComponent<RectTransform>();

            // Top, Right
            myRectTransform.offsetMax = new Vector2(600, -300);
            // Bottom, Left
            myRectTransform.offsetMin = new Vector2(600, 300);
        }
    }

	// FULLSCREEN MODAL
    public void ShowPlayerProfileModal(int playerID)
    {
        // Opens the full profile for playerID on top of whatever is already open, unlike the card
        // version, and shows that player straight away.
        GameObject modalPrefab = null;
        int clubID = Player.GetClubID(playerID);
        bool isUserTeam = clubID == Game.GetCurrentUserClubID();

        if (Game.isDesktop)
        {
            // The desktop prefab sits at the Resources root and the mobile one under Modals/.
            modalPrefab = Resources.Load("PlayerProfileModal_Desktop") as GameObject;
        }
        else
        {
            modalPrefab = Resources.Load("Modals/PlayerProfileModal") as GameObject;
        }

        GameObject newModal = DisplayModal(modalPrefab, Player.GetName(playerID));

        if (newModal == null)
            return;

        playerProfileScreen = newModal.GetComponent<PlayerProfileScreen>();
        playerProfileScreen.InitPlayerProfileScreen(isUserTeam, playerID, clubID);
        // ShowPlayer runs after the init so the screen is set up before the player is drawn.
        playerProfileScreen.ShowPlayer(playerID);
    }

    public void ShowPlayOfflineModal()
    {
        // Offered after a failed login: one button starts the game offline, the other retries the
        // start; both then close this modal. The title is a fixed string, not a translation.
        GameObject modalPrefab = Resources.Load("Modals/PlayOfflineModal") as GameObject;
        GameObject newModal = DisplayModal(modalPrefab, "Login Failed");
        if (newModal == null)
            return;

        Transform infoPanel = newModal.transform.Find("BottomPanel/ScrollView/InfoPanel");

        // LISTENERS

        infoPanel.Find("PlayOfflineBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            // The game is started before the modal closes.
            Game.instance.InitGame();

            CloseModal();
        });

        infoPanel.Find("TryAgainBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            Game.instance.GameStart();
            CloseModal();
        });
    }

    public bool IsModalDisplayed()
    {
        // True while at least one modal is on the stack.
        return numModals > 0;
    }

	// CLOSE ALL FULLSCREEN MODALS
    public void CloseAllModals()
    {
        // Pops modals from the top until the list is empty, destroying each one and the backdrop
        // when the count reaches zero. Unlike CloseModal it does not check waitingForAjaxRequest,
        // and it leaves modalPanelActive and settingsPanelActive unchanged.
        while (activeModals.Count > 0)
        {
            GameObject modal = activeModals[numModals-1];
            activeModals.RemoveAt(numModals-1);
            Destroy(modal);
            numModals--;
            // A reference match with the offer modal stops the countdown in Update once that modal
            // is gone.
            if (modal == limitedTimeModal)
            {
                limitedTimeModalShown = false;
            }
            if (numModals == 0)
            {
                // The backdrop goes with the last modal, so the next DisplayModal builds a fresh
                // one.
                Destroy(activeModalPanel);
            }
        }
    }

    // CLOSE THE MODAL CURRENTLY DISPLAYED (LAST ACTIVE OR MISTAKENLY OPENED MODALS)
    public void CloseModal()
    {
        // Removes only the top modal, and only when no server request is pending; with an empty
        // stack it does nothing.
        if (activeModals.Count > 0 && !waitingForAjaxRequest)
        {
            GameObject modal = activeModals[numModals - 1];
            activeModals.RemoveAt(numModals - 1);
            Destroy(modal);
            numModals--;
            // The countdown stops only when the removed modal is the offer itself.
            if (modal == limitedTimeModal)
            {
                limitedTimeModalShown = false;
            }
            if (numModals == 0)
            {
                // Closing the last modal also removes the backdrop and resets both panel flags.
                Destroy(activeModalPanel);
                modalPanelActive = false;
                settingsPanelActive = false;
            }
        }
    }

    public void CloseInboxMessageModal()
    {
        // Removes the first inbox message modal wherever it sits in the stack, leaves the others,
        // and drops the backdrop if it was the last one.
        if (activeModals.Count > 0)
        {
            GameObject activeMModal = null;
            int index = -1;

            string desktopString = string.Empty;

            if (Game.isDesktop)
            {
                desktopString = "_Desktop";
            }

            for (int i = 0; i < numModals; i++)
            {
                // Matched by the clone name Unity gives the instance from showInboxMessageModal,
                // with the _Desktop suffix on desktop.
                if (activeModals[i].name == "InboxMessageModal" + desktopString + "(Clone)")
                {
                    activeMModal = activeModals[i];
                    index = i;
                    break;
                }
            }

            if (activeMModal != null)
            {
                // RemoveAt by index keeps the other modals in order, so the top of the stack is
                // unchanged unless the inbox modal was on top.
                activeModals.RemoveAt(index);
                Destroy(activeMModal);
                numModals--;
                if (numModals == 0)
                {
                    Destroy(activeModalPanel);
                    modalPanelActive = false;
                }
            }
        }
    }

    // FULLSCREEN MODAL
    public void ShowLanguageModal()
    {
        // Lists every entry of AVAILABLE_LANGUAGES as a button cloned from the LangBtn template.
        // Clicking one changes the language, which closes everything and reloads the scene.
        GameObject modalPrefab = null;

        if (Game.isDesktop)
        {
            modalPrefab = Resources.Load("LanguageModal_Desktop") as GameObject;
        }
        else
        {
            modalPrefab = Resources.Load("Modals/LanguageModal") as GameObject;
        }

        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("language"));

        if (newModal == null)
            return;

        // LangBtn is the template; it is cloned for each language and left as it is.
        GameObject langBtn = newModal.transform.Find("BottomPanel/ScrollView/Content/LangBtn").gameObject;

        // POPULATE LANGUAGES

        foreach (KeyValuePair<string, string> keyPair in Constants.AVAILABLE_LANGUAGES)
        {
            GameObject langButton = Instantiate(langBtn);
            // SetParent keeps world position by default, so the clone's local scale is copied from
            // the template afterwards.
            langButton.transform.SetParent(langBtn.transform.parent);
            langButton.transform.localScale = langBtn.transform.localScale;

            // The button shows the dictionary value, and the key is the code passed on click.
            langButton.GetComponentInChildren<Text>().text = keyPair.Value;

            // save these here so the closure can reference properly
            string langCode = keyPair.Key;

            langButton.GetComponent<Button>().onClick.AddListener(() =>
            {
                // Instance() resolves the controller when the button is clicked, not when it is
                // built.
                Instance().ChangeLanguage(langCode);
            });

            // Clones are activated explicitly so they show even if the template is inactive.
            langButton.SetActive(true);

            // The flag is chosen by language code. The three Chinese codes share one flag, and a
            // code not listed keeps the template's image.
            switch (langCode)
            {
                case "en_EN":
                    langButton.transform.Find("Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag("ENG");
                    break;
                case "es_ES":
                    langButton.transform.Find("Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag("ESP");
                    break;
                case "fr_FR":
                    langButton.transform.Find("Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag("FRA");
                    break;
                case "de_DE":
                    langButton.transform.Find("Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag("GER");
                    break;
                case "it_IT":
                    langButton.transform.Find("Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag("ITA");
                    break;
                case "nl_NL":
                    langButton.transform.Find("Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag("NED");
                    break;
                case "pt_PT":
                    langButton.transform.Find("Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag("POR");
                    break;
                case "tr_TR":
                    langButton.transform.Find("Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag("TUR");
                    break;
                case "zh_ZH":
                    langButton.transform.Find("Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag("CHN");
                    break;
                case "zh_TW":
                    langButton.transform.Find("Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag("CHN");
                    break;
                case "zh_CN":
                    langButton.transform.Find("Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag("CHN");
                    break;
            }
        }
    }

    public void ChangeLanguage(string langCode)
    {
        // Closes all modals, shows the loading spinner with a logo, stores langCode in PlayerPrefs
        // and then schedules the reload that applies it.
        CloseAllModals();

        // set the loading spinner and kick off coroutineS

        GameObject.Find("OverlayCanvas").transform.Find("LoadSpinner").gameObject.SetActive(true);

        // One specific application identifier shows the game name as a text logo; every other
        // build shows the image logo.
        if (Application.identifier == "com.jallevik.sm2018")
        {
            GameObject.Find("OverlayCanvas").transform.Find("LoadSpinner/LoadingPanel/ChinaLogo").GetComponent<Text>().text = Game.GameName;
            GameObject.Find("OverlayCanvas").transform.Find("LoadSpinner/LoadingPanel/ChinaLogo").gameObject.SetActive(true);
        }
        else
        {
            GameObject.Find("OverlayCanvas").transform.Find("LoadSpinner/LoadingPanel/Logo").gameObject.SetActive(true);
        }

        // ExecuteChangeLanguage takes no argument, so the new code reaches the reload only through
        // this stored preference.
        PlayerPrefs.SetString(Constants.PLAYER_PREFS_LANGUAGE, langCode);

        TranslateLoading();

        // The reload runs as a coroutine so the spinner can render before the teardown.
        StartCoroutine(ExecuteChangeLanguage());
    }

    /// <summary>
    /// Writes the translated loading caption into the spinner panel; used before both the language
    /// reload and the exit reload.
    /// </summary>
    public void TranslateLoading()
    {
        GameObject.Find("OverlayCanvas").transform.Find("LoadSpinner/LoadingPanel/Text").GetComponent<Text>().text = Translation.GetText("loading");
    }

    /// <summary>
    /// Waits one second so the spinner can show. Then it destroys the game container, clears static
    /// caches and state, reloads translations and loads the gameplay scene again. It uses no
    /// instance state, but it runs on this controller through StartCoroutine.
    /// </summary>
    static IEnumerator ExecuteChangeLanguage()
    {
        yield return new WaitForSeconds(1);

        GameObject gameContainer = GameObject.Find("GameContainer").gameObject;
        // Game.instance is nulled before the container is destroyed, so code reading the singleton
        // during teardown sees it as missing.
        Game.instance = null;
        Destroy(gameContainer);

        // Translations are reloaded before the scene loads, so the new scene builds its text in
        // the stored language.
        Translation.LoadTranslationFromFile();
        // Static screen lists, bottom bars and cached images are cleared because they would still
        // refer to objects from the old scene.
        UI.screens.Clear();
        UI.bottomBars.Clear();
        ImageController.Clear();
        // runOnce is set back to true and the save slot to -1 for the fresh scene.
        Constants.runOnce = true;
        Transfers.ResetTransferData();
        Save.currentSlot = -1;

        // The scene is unloaded and then loaded again by the same name.
        SceneManager.UnloadSceneAsync("SP_Generated_Scene");

        SceneManager.LoadScene("SP_Generated_Scene");
        yield return null;
    }

    // FULLSCREEN MODAL
    public void SelectContinent(int continentID1, int continentId2)
    {
        // World search for two continents: lists every popular country on either continent, and
        // each row opens that country's leagues below.
        GameObject modalPrefab = null;

        if (Game.isDesktop)
        {
            modalPrefab = Resources.Load("WorldSearchlModal_Desktop") as GameObject;
        }
        else
        {
            modalPrefab = Resources.Load("Modals/WorldSearchlModal") as GameObject;
        }

        // The same results prefab and title are used as in the one-continent overload.
        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("world-search"));

        if (newModal == null)
            return;

        GameObject topPanel = newModal.transform.Find("TopPanel").gameObject;
        GameObject bottomPanel = newModal.transform.Find("BottomPanel").gameObject;

        // Country and league data come from the Game singleton.
        Game game = Game.instance;

        GameObject countryContainer = bottomPanel.transform.Find("CountryContainer").gameObject;
        GameObject countryContent = countryContainer.transform.Find("Content").gameObject;
        GameObject compHeading = countryContent.transform.Find("CompHeading").gameObject;

        GameObject leagueContent = bottomPanel.transform.Find("LeagueContainer/Content/LeagueContent").gameObject;

        GameObject leagueHeading = bottomPanel.transform.Find("LeagueContainer/Content/LeagueHeading").gameObject;
        GameObject countryHeading = countryContent.transform.Find("CountryHeading").gameObject;
        GameObject countryPanel = countryContent.transform.Find("CountryPanel").gameObject;
        GameObject scrollView = countryPanel.transform.Find("ScrollView").gameObject;
        GameObject countryContent2 = scrollView.transform.Find("CountryContent").gameObject;
        GameObject countryRow = countryContent2.transform.Find("CountryRow").gameObject;

        topPanel.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("world-search");
        countryHeading.transform.Find("Title").GetComponent<Text>().text = Translation.GetText("scout-all-countries");
        leagueHeading.transform.Find("Title").GetComponent<Text>().text = Translation.GetText("AllLeagues");

        // The country list is forced visible whatever state the prefab was saved in.
        countryContainer.SetActive(true);

        // Competition rows are hidden, and with numCompRows fixed at 0 their heading is hidden
        // too.
        countryContent.transform.Find("CompRow1").gameObject.SetActive(false);
        countryContent.transform.Find("CompRow2").gameObject.SetActive(false);

        int numCompRows = 0;

        compHeading.SetActive(numCompRows > 0);

        // Rows from an earlier search are destroyed except the template. Destroy takes effect at
        // the end of the frame, so iterating the transform here is unaffected.
        foreach (Transform child in countryContent2.transform)
        {
            if (child.name != "CountryRow")
            {
                Destroy(child.gameObject);
            }
        }

        // Indexing starts at IDX_FIRST_COUNTRY, skipping any entries before it.
        for (int idx = Constants.IDX_FIRST_COUNTRY; idx < game.g_CountryData.Count; idx++)
        {
            CountryData country = game.g_CountryData[idx];

            // A country qualifies if it is popular and sits on either continent; passing the same
            // id twice gives the one-continent result.
            if (
                (country.Continent == continentID1 && country.Popular) ||
                (country.Continent == continentId2 && country.Popular)
            )
            {
                GameObject newRow = Instantiate(countryRow);
                newRow.transform.SetParent(countryContent2.transform);
                newRow.transform.localScale = countryRow.transform.localScale;

                // Rows are named Country <code>.
                newRow.name = "Country " + country.Code;

                newRow.transform.Find("RowContent/Name").GetComponent<Text>().text = CountryData.GetName(idx);
                newRow.transform.Find("RowContent/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(country.Code);

                // Copied into a local so each row's click keeps its own index.
                int countryID = idx;

                newRow.GetComponent<Button>().onClick.AddListener(delegate
                {
                    // The league list is filled first and then shown.
                    SelectCountry(countryID, newModal);
                    leagueContent.SetActive(true);
                });

                newRow.SetActive(true);
            }
        }
    }

    // This is the single function used to select the continent and load all the country's available.

    public void SelectContinent(int continentID)
    {
        // Same layout as the two-continent overload, but filtered to popular countries of one
        // continent.
        GameObject modalPrefab = null;

        if (Game.isDesktop)
        {
            modalPrefab = Resources.Load("WorldSearchlModal_Desktop") as GameObject;
        }
        else
        {
            modalPrefab = Resources.Load("Modals/WorldSearchlModal") as GameObject;
        }

        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("world-search"));

        if (newModal == null)
            return;

        GameObject topPanel = newModal.transform.Find("TopPanel").gameObject;
        GameObject bottomPanel = newModal.transform.Find("BottomPanel").gameObject;

        Game game = Game.instance;

        GameObject countryContainer = bottomPanel.transform.Find("CountryContainer").gameObject;
        GameObject countryContent = countryContainer.transform.Find("Content").gameObject;
        GameObject compHeading = countryContent.transform.Find("CompHeading").gameObject;

        GameObject leagueContent = bottomPanel.transform.Find("LeagueContainer/Content/LeagueContent").gameObject;

        GameObject leagueHeading = bottomPanel.transform.Find("LeagueContainer/Content/LeagueHeading").gameObject;
        GameObject countryHeading = countryContent.transform.Find("CountryHeading").gameObject;
        GameObject countryPanel = countryContent.transform.Find("CountryPanel").gameObject;
        GameObject scrollView = countryPanel.transform.Find("ScrollView").gameObject;
        GameObject countryContent2 = scrollView.transform.Find("CountryContent").gameObject;
        GameObject countryRow = countryContent2.transform.Find("CountryRow").gameObject;

        topPanel.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("world-search");
        countryHeading.transform.Find("Title").GetComponent<Text>().text = Translation.GetText("scout-all-countries");
        leagueHeading.transform.Find("Title").GetComponent<Text>().text = Translation.GetText("AllLeagues");

        countryContainer.SetActive(true);

        countryContent.transform.Find("CompRow1").gameObject.SetActive(false);
        countryContent.transform.Find("CompRow2").gameObject.SetActive(false);

        // With no competition rows the heading is hidden, as in the other overload.
        int numCompRows = 0;

        compHeading.SetActive(numCompRows > 0);

        // Old country rows are cleared except the template before the list is filled again.
        foreach (Transform child in countryContent2.transform)
        {
            if (child.name != "CountryRow")
            {
                Destroy(child.gameObject);
            }
        }

        // Walks country indices from IDX_FIRST_COUNTRY like the other overload.
        for (int idx = Constants.IDX_FIRST_COUNTRY; idx < game.g_CountryData.Count; idx++)
        {
            CountryData country = game.g_CountryData[idx];

            if (
                (country.Continent == continentID && country.Popular)
            )
            {
                GameObject newRow = Instantiate(countryRow);
                newRow.transform.SetParent(countryContent2.transform);
                newRow.transform.localScale = countryRow.transform.localScale;

                newRow.name = "Country " + country.Code;

                newRow.transform.Find("RowContent/Name").GetComponent<Text>().text = CountryData.GetName(idx);
                newRow.transform.Find("RowContent/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(country.Code);

                int countryID = idx;

                newRow.GetComponent<Button>().onClick.AddListener(delegate
                {
                    SelectCountry(countryID, newModal);
                    leagueContent.SetActive(true);
                });

                newRow.SetActive(true);
            }
        }
    }

    public void SelectCountry(int countryID, GameObject currentInstance)
    {
        // Fills the league list inside currentInstance with every league whose AssociationID
        // equals countryID, replacing the rows from a previous country; each row opens
        // selectLeague.
        Game game = Game.instance;
        Dictionary<int, LeagueData> leagues = game.g_LeagueData;

        GameObject topPanel = currentInstance.transform.Find("TopPanel").gameObject;
        GameObject bottomPanel = currentInstance.transform.Find("BottomPanel").gameObject;

        // Some gameobjects for reuse below
        GameObject leagueContainer = bottomPanel.transform.Find("LeagueContainer").gameObject;
        GameObject leagueContent = leagueContainer.transform.Find("Content").gameObject;
        GameObject leagueContent2 = leagueContent.transform.Find("LeagueContent").gameObject;

        bool anyPopularLeagues = false;

        // Old league rows are destroyed except the LeagueRow template.
        foreach (Transform child in leagueContent.transform.Find("LeagueContent"))
        {
            if (child.name != "LeagueRow")
            {
                Destroy(child.gameObject);
            }
        }

        GameObject leagueRow = leagueContent.transform.Find("LeagueContent/LeagueRow").gameObject;

        foreach (LeagueData league in game.g_LeagueData.Values)
        {
            // The country index from the world search is compared with the league's association
            // id.
            if (league.AssociationID == countryID)
            {
                GameObject newRow = Instantiate(leagueRow);
                newRow.transform.SetParent(leagueRow.transform.parent);
                newRow.transform.localScale = leagueRow.transform.localScale;

                // Rows are named League<id>.
                newRow.name = "League" + league.LeagueID;

                newRow.transform.Find("RowContent").transform.Find("Name").GetComponent<Text>().text = league.Name;
                // The badge loads asynchronously through Game's image cache, so rows appear before
                // their images.
                StartCoroutine(Game.instance.LoadImage(Helpers.GetLeagueImageUrl(league.PhotoFilename), league.PhotoFilename, newRow.transform.Find("RowContent/Image").GetComponent<Image>(), Game.instance.cachedLeagueImages, Constants.PLAYER_PREFS_LEAGUE_IMAGE_CACHE, Constants.LEAGUE_CACHE_PATH));

                newRow.GetComponent<Button>().onClick.AddListener(delegate
                {
                    // Opens a new results modal on top of the world search rather than replacing
                    // it.
                    selectLeague(league.LeagueID);
                });

                newRow.SetActive(true);
            }
        }
    }

    public void selectLeague(int leagueID)
    {
        // Opens a results modal on top of the world search that lists every club whose league is
        // leagueID. Picking a club draws its club screen and closes all modals.
        GameObject modalPrefab = null;

        Game game = Game.instance;
        Dictionary<int, LeagueData> leagues = game.g_LeagueData;
        Dictionary<int, Club> clubs = game.g_ClubData;

        if (Game.isDesktop)
        {
            modalPrefab = Resources.Load("WorldSearchlModalResults_Desktop") as GameObject;
        }
        else
        {
            modalPrefab = Resources.Load("Modals/WorldSearchlModalResults") as GameObject;
        }
        
        // The results modal stacks above the search modal, so CloseModal from here returns to the
        // search.
        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("results"));

        if (newModal == null)
            return;

        GameObject topPanel = newModal.transform.Find("TopPanel").gameObject;
        GameObject bottomPanel = newModal.transform.Find("BottomPanel").gameObject;

        GameObject searchResults = bottomPanel.transform.Find("SearchResults").gameObject;
        GameObject scrollView = searchResults.transform.Find("ResultsContainer/ScrollView/Panel").gameObject;
        GameObject header = searchResults.transform.Find("Header").gameObject;

        // TEXT

        topPanel.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("results");
        header.transform.Find("ClubNation").GetComponent<Text>().text = Translation.GetText("nation");
        header.transform.Find("ClubName").GetComponent<Text>().text = Translation.GetText("Squad-Name");
        header.transform.Find("ClubLeague").GetComponent<Text>().text = Translation.GetText("Squad-League");

        int nodes = scrollView.transform.childCount;

        // Children from index 2 on are removed and the first two are kept; the ClubRow template
        // found next is expected among them.
        for (int i = 2; i < nodes; i++)
        {
            GameObject clubRow = scrollView.transform.GetChild(i).gameObject;
            
            Destroy(clubRow);
        }

        GameObject clubRow2 = scrollView.transform.Find("ClubRow").gameObject;

        // loop through all the clubs in that league.
        foreach (KeyValuePair<int, Club> club in game.g_ClubData)
        {
            // Every club in the game is scanned, so the cost grows with the total club count
            // rather than the league size.
            if (Club.GetLeagueDataId(club.Key) == leagueID)
            {
                Club thisClub = club.Value;
                int clubID = club.Key;

                GameObject newRow = Instantiate(clubRow2);
                newRow.transform.SetParent(scrollView.transform);
                newRow.transform.localScale = clubRow2.transform.localScale;
                newRow.SetActive(true);


                // Rows are named Club<ClubDataID>.
                newRow.name = "Club" + club.Value.ClubDataID;

                newRow.transform.Find("ClubName").GetComponent<Text>().text = Club.GetName(clubID);
                newRow.transform.Find("ClubLeague").GetComponent<Text>().text = LeagueData.GetName(leagueID);
                // Flag chain: club to country data id, then to code, then to sprite.
                newRow.transform.Find("ClubNation").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(Club.GetCountryDataID(clubID)));

				string imageName = Game.instance.g_ClubData[clubID].LogoFilename;

                // The logo coroutine is started on Game rather than on this controller, so it
                // belongs to Game's object.
                Game.instance.StartCoroutine(
					Game.instance.LoadImage(Helpers.GetClubImageUrl(imageName), imageName, 
						newRow.transform.Find("ClubImage").GetComponent<Image>(), 
						Game.instance.cachedClubImages, 
						Constants.PLAYER_PREFS_CLUB_IMAGE_CACHE,
						Constants.CLUB_CACHE_PATH
					)
				);

                newRow.GetComponent<Button>().onClick.AddListener(() =>
                {
                    UI.GetInstance().DrawClubScreen(clubID);
                    // The club screen is drawn before the modals close.
                    CloseAllModals();
                });
            }
        }
    }

    IEnumerator ShowDifferentLeague(int leagueID)
    {
        // Shows the spinner with a loading-league caption, waits until every club logo of the
        // league is fetched into the cache, then switches to screen 33 for that league and hides
        // the spinner.
        GameObject overlayCanvas = GameObject.Find("OverlayCanvas");
        overlayCanvas.transform.Find("LoadSpinner").gameObject.SetActive(true);
        overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/Text").GetComponent<Text>().text = Translation.GetText("loading-league");

        // Yielding on the nested coroutine holds the screen change until every listed logo request
        // has finished.
        yield return StartCoroutine(Game.instance.GetClubImages(GetClubImageInfo(leagueID), Game.instance.cachedClubImages, Constants.PLAYER_PREFS_CLUB_IMAGE_CACHE));

        UI.GetInstance().ChangeScreen(33, leagueID);
        overlayCanvas.transform.Find("LoadSpinner").gameObject.SetActive(false);
    }

    Dictionary<string, string> GetClubImageInfo(int leagueID)
    {
        // Maps each club logo URL to its file name for the clubs in a league; clubs with an empty
        // file name are left out.
        Dictionary<string, string> clubImageInfo = new Dictionary<string, string>();

        foreach (int clubID in Game.instance.g_LeagueData[leagueID].ClubIDs)
        {
            string imageName = Game.instance.g_ClubData[clubID].LogoFilename;

            if (imageName.Length > 0)
            {
                clubImageInfo.Add(Helpers.GetClubImageUrl(imageName), imageName);
            }
        }

        return clubImageInfo;
    }

    public void ShowPlayerPosModal()
    {
        // Position filter for the search: an Any button plus one button per position, each setting
        // the search position and closing this modal.
        GameObject modalPrefab = null;

        if (Game.isDesktop)
        {
            modalPrefab = Resources.Load("PlayerPosModal_Desktop") as GameObject;
        }
        else
        {
            modalPrefab = Resources.Load("Modals/PlayerPosModal") as GameObject;
        }

        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("position"));
        if (newModal == null)
            return;

        GameObject posButton = newModal.transform.Find("BottomPanel/ScrollView/Content/PosBtn").gameObject;
        
        // ADD BUTTONS FOR POSITIONS.

        // First add an ANY option
        newModal.transform.Find("BottomPanel/ScrollView/Content/AnyBtn/Text").GetComponent<Text>().text = Translation.GetText("any");
        newModal.transform.Find("BottomPanel/ScrollView/Content/AnyBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Any is passed as position -1 with the label Any.
            ClubSearchScreen.SetPositionToSearch(-1, "Any");
            CloseModal();
        });

        int[] positions = Constants.GetAllPlayerPositions();
        for (int i = 0; i < positions.Length; i++)
        {
            string posText = Helpers.GetPlayerPositionString(positions[i]);
            // Copied to locals so each listener keeps its own position and label.
            int position = positions[i];

            GameObject newPosRow = Instantiate(posButton);
            newPosRow.transform.SetParent(posButton.transform.parent);
            newPosRow.transform.localScale = posButton.transform.localScale;
            
            newPosRow.GetComponentInChildren<Text>().text = posText;

            newPosRow.GetComponent<Button>().onClick.AddListener(() =>
            {
                ClubSearchScreen.SetPositionToSearch(position, posText);
                CloseModal();
            });

            newPosRow.SetActive(true);
        }
    }

    public void ShowPlayerRolesModal()
    {
        // Role filter for the search: one button per player description, each setting the role id
        // and its label and then closing.
        GameObject modalPrefab = Resources.Load("Modals/PlayerRolesModal") as GameObject;

        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("role"));
        if (newModal == null)
            return;

        GameObject roleButton = newModal.transform.Find("BottomPanel/ScrollView/Content/RoleBtn").gameObject;

        // ADD BUTTONS FOR ROLES.

        int[] descriptions = Constants.GetAllPlayerDescriptions();
        for (int i = 0; i < descriptions.Length; i++)
        {
            // Copied to locals so each listener keeps its own role.
            int roleID = descriptions[i];
            string roleText = Helpers.GetPlayerDescriptionString(descriptions[i]);

            GameObject newRoleRow = Instantiate(roleButton);
            newRoleRow.transform.SetParent(roleButton.transform.parent);
            newRoleRow.transform.localScale = roleButton.transform.localScale;

            newRoleRow.GetComponentInChildren<Text>().text = roleText;

            newRoleRow.GetComponent<Button>().onClick.AddListener(() =>
            {
                ClubSearchScreen.SetRoleToSearch(roleID, roleText);
                CloseModal();
            });

            newRoleRow.SetActive(true);
        }
    }

    public void ShowPlayerNatModal()
    {
        // Nationality filter that offers only countries with at least 25 players in the database,
        // listed alphabetically by nationality name.
        GameObject modalPrefab = null;

        if (Game.isDesktop)
        {
            modalPrefab = Resources.Load("PlayerNatModal_Desktop") as GameObject;
        }
        else
        {
            modalPrefab = Resources.Load("Modals/PlayerNatModal") as GameObject;
        }

        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("nationality"));
        if (newModal == null)
            return;

        GameObject nationsButton = newModal.transform.Find("BottomPanel/ScrollView/Content/NatBtn").gameObject;

        // ADD BUTTONS FOR NATIONALITIES

        Dictionary<int, PlayerData> dict = Game.instance.g_PlayerData;

        List<GameObject> natList = new List<GameObject>();

        var count = 0;
        string thisNat = string.Empty;
        string lastNat = string.Empty;

        // Country ids of all players, sorted so equal ids sit together, with a trailing null as a
        // sentinel. The null's empty code differs from the last real code, which forces one last
        // run to be closed inside the loop.
        foreach (int? countryID in dict.Values.Select(x => (int?)x.CountryDataID).OrderByDescending(i => i).Concat(new int?[] { null }).ToList())
        {
            // only if more than 25 players, add to search array.

            thisNat = countryID.HasValue ? CountryData.GetCode(countryID.Value) : string.Empty;

            // Run-length count: equal consecutive codes extend the run, and a new code closes the
            // previous run and decides whether it earns a button.
            if (thisNat == lastNat)
            {
                count++;
            }
            else
            {
                // Example: 30 players of one country followed by 10 of another gives a button for
                // the first (30 >= 25) when the second starts, and none for the second when the
                // sentinel closes its run at 10. The first iteration also lands here with count 0
                // and creates nothing.
                if (count >= 25)
                {
                    var countryData = CountryData.getCountryDataFromCode(lastNat);

                    // The id is looked up again from the code of the run that just ended, not from
                    // the current loop value.
                    int countryDataID = CountryData.GetCountryIDFromCode(countryData.Code);

                    GameObject newNatRow = Instantiate(nationsButton);
                    newNatRow.transform.SetParent(nationsButton.transform.parent);
                    newNatRow.transform.localScale = nationsButton.transform.localScale;

                    newNatRow.GetComponentInChildren<Text>().text = CountryData.GetNationality(countryDataID);
                    newNatRow.transform.Find("Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(countryDataID));

                    // Copies of the id and data in this block are captured, so each button sets
                    // its own nationality.
                    newNatRow.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        ClubSearchScreen.SetNatToSearch(countryDataID, countryData.Nationality);
                        CloseModal();
                    });

                    // Named after the nationality so the sort below orders the buttons by that
                    // text.
                    newNatRow.name = CountryData.GetNationality(countryDataID);

                    newNatRow.SetActive(true);

                    natList.Add(newNatRow);
                }

                // The new code starts its own run at 1.
                count = 1;
            }

            lastNat = thisNat;
        }

        // Sorted by name and written back as sibling indices 0 to n-1, which puts the buttons
        // first in the layout in A-Z order.
        natList = natList.OrderBy(i => i.name).ToList();

        for (int i = 0; i < natList.Count; i++)
        {
            natList[i].transform.SetSiblingIndex(i);
        }
    }

    public void ShowCountryModal()
    {
        // Country filter that lists popular countries only. A choice fills the league list for
        // that country and sets it as the search country.
        GameObject modalPrefab = null;

        if (Game.isDesktop)
        {
            modalPrefab = Resources.Load("CountryModal_Desktop") as GameObject;
        }
        else
        {
            modalPrefab = Resources.Load("Modals/CountryModal") as GameObject;
        }

        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("country"));
        if (newModal == null)
            return;

        GameObject countryButton = newModal.transform.Find("BottomPanel/ScrollView/Content/CountryBtn").gameObject;

        // ADD BUTTONS FOR COUNTRIES

        List<GameObject> gameObjectList = new List<GameObject>();

        foreach (CountryData country in Game.instance.g_CountryData.Values)
        {
            // only show popular countries
            if(!country.Popular) continue;

            // The id is looked up again from the country code rather than taken from the loop.
            int countryID = CountryData.GetCountryIDFromCode(country.Code);
            string countryName = CountryData.GetName(countryID);

            GameObject newCountryRow = Instantiate(countryButton);
            newCountryRow.transform.SetParent(countryButton.transform.parent);
            newCountryRow.transform.localScale = countryButton.transform.localScale;

            newCountryRow.GetComponentInChildren<Text>().text = countryName;
            newCountryRow.transform.Find("Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(countryID));

            newCountryRow.GetComponent<Button>().onClick.AddListener(() =>
            {
                // Leagues are filled for the country before the country itself is set as the
                // search value.
                ClubSearchScreen.PopulateLeagues(countryID);
                ClubSearchScreen.SetCountryToSearch(countryID, countryName);
                CloseModal();
            });

            newCountryRow.SetActive(true);

            gameObjectList.Add(newCountryRow);
        }

        // Sort list A-Z
        gameObjectList = gameObjectList.OrderBy(i => i.name).ToList();

        // Update Unity hierarchy
        for (int i=0; i<gameObjectList.Count; i++)
        {
            gameObjectList[i].transform.SetSiblingIndex(i);
        }
    }

    /// <summary>
    /// Opens an empty grid modal with the given title and returns it, or null if the open was
    /// refused, for the caller to fill.
    /// </summary>
    public GameObject ShowCustomDropdownGridModal(string title)
    {
        if (Game.isDesktop)
        {
            GameObject modalPrefab = Resources.Load("GenericGridModal_Desktop") as GameObject;

            return DisplayModal(modalPrefab, title);
        }
        else
        {
            GameObject modalPrefab = Resources.Load("Modals/GenericGridModal") as GameObject;

            return DisplayModal(modalPrefab, title);
        }
    }

    /// <summary>
    /// Opens an empty vertical list modal with the given title and returns it, or null if refused,
    /// for the caller to fill.
    /// </summary>
    public GameObject ShowCustomDropdownVerticalModal(string title)
    {
        if (Game.isDesktop)
        {
            GameObject modalPrefab = Resources.Load("GenericVerticalModal_Desktop") as GameObject;

            return DisplayModal(modalPrefab, title);
        }
        else
        {
            GameObject modalPrefab = Resources.Load("Modals/GenericVerticalModal") as GameObject;

            return DisplayModal(modalPrefab, title);
        }
    }

    /// <summary>
    /// Returns the scout position picker, or null if refused; the caller wires its buttons.
    /// </summary>
    public GameObject ShowSelectScoutPositionModal()
    {
        if (Game.isDesktop)
        {
            GameObject modalPrefab = Resources.Load("SelectScoutPositionModal_Desktop") as GameObject;

            return DisplayModal(modalPrefab, Translation.GetText("select-position"));
        }
        else
        {
            GameObject modalPrefab = Resources.Load("Modals/SelectScoutPositionModal") as GameObject;

            return DisplayModal(modalPrefab, Translation.GetText("select-position"));
        }
    }

    /// <summary>
    /// Returns the scout report modal, or null if refused, for the caller to fill.
    /// </summary>
    public GameObject ShowCountryScoutReportModal()
    {
        if (Game.isDesktop)
        {
            GameObject modalPrefab = Resources.Load("ScoutAssignmentsModal_Desktop") as GameObject;

            return DisplayModal(modalPrefab, Translation.GetText("scout-report"));
        }
        else
        {
            GameObject modalPrefab = Resources.Load("Modals/ScoutAssignmentsModal") as GameObject;

            return DisplayModal(modalPrefab, Translation.GetText("scout-report"));
        }
    }

    /// <summary>
    /// Returns the training report modal from the mobile path only, or null if refused.
    /// </summary>
    public GameObject ShowTrainingReportModal()
    {
        GameObject modalPrefab = Resources.Load("Modals/TrainingReportModal") as GameObject;

        return DisplayModal(modalPrefab, Translation.GetText("training-report"));
    }

    public void ShowLeaguesModal(Dictionary<int, LeagueData> leagues)
    {
        // Lists the given leagues with badges. Choosing one sets the league filter, fills the club
        // list from that league and closes this modal.
        GameObject modalPrefab = null;

        if (Game.isDesktop)
        {
            modalPrefab = Resources.Load("LeaguesModal_Desktop") as GameObject;
        }
        else
        {
            modalPrefab = Resources.Load("Modals/LeaguesModal") as GameObject;
        }

        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("search-tab-Leagues"));
        if (newModal == null)
            return;

        GameObject leagueButton = newModal.transform.Find("BottomPanel/ScrollView/Content/LeagueBtn").gameObject;

        // ADD BUTTONS FOR LEAGUES
        foreach (LeagueData league in leagues.Values)
        {
            // Copied to locals for the click handler.
            int leagueID = league.LeagueID;
            string leagueName = league.Name;

            GameObject newLeagueRow = Instantiate(leagueButton);
            newLeagueRow.transform.SetParent(leagueButton.transform.parent);
            newLeagueRow.transform.localScale = leagueButton.transform.localScale;

            newLeagueRow.GetComponentInChildren<Text>().text = leagueName;
            StartCoroutine(Game.instance.LoadImage(Helpers.GetLeagueImageUrl(league.PhotoFilename), league.PhotoFilename, newLeagueRow.transform.Find("Image").GetComponent<Image>(), Game.instance.cachedLeagueImages, Constants.PLAYER_PREFS_LEAGUE_IMAGE_CACHE, Constants.LEAGUE_CACHE_PATH));

            // Populate the respective clubs when the League has been selected.
            newLeagueRow.GetComponent<Button>().onClick.AddListener(() =>
            {
                ClubSearchScreen.SetLeagueIdToSearch(leagueID, leagueName);
                // The foreach variable is captured directly; in C# 5 and later each iteration has
                // its own copy, so each row keeps its league.
                ClubSearchScreen.PopulateClubs(league);
                CloseModal();
            });

            newLeagueRow.SetActive(true);
        }
    }


    public void ShowClubsModal(Dictionary<int, Club> clubs)
    {
        // Club filter built from the passed dictionary's keys and names; Any passes club id 0.
        GameObject modalPrefab = Resources.Load("Modals/ClubsModal") as GameObject;
        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("search-Clubs"));
        if (newModal == null)
            return;

        GameObject clubButton = newModal.transform.Find("BottomPanel/ScrollView/Content/ClubBtn").gameObject;

        // ADD BUTTONS FOR CLUBS

        newModal.transform.Find("BottomPanel/ScrollView/Content/AnyBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            ClubSearchScreen.SetClubIdToSearch(0, "Any");
            CloseModal();
        });

        foreach (int key in clubs.Keys)
        {
            // The key is copied into a local for the click handler.
            int clubID = key;
            string clubName = clubs[key].Name;

            GameObject newClubRow = Instantiate(clubButton);
            newClubRow.transform.SetParent(clubButton.transform.parent);
            newClubRow.transform.localScale = clubButton.transform.localScale;

            newClubRow.GetComponentInChildren<Text>().text = clubName;

            newClubRow.GetComponent<Button>().onClick.AddListener(() =>
            {
                ClubSearchScreen.SetClubIdToSearch(clubID, clubName);
                CloseModal();
            });

            newClubRow.SetActive(true);
        }
    }
    
    /// <summary>
    /// Turns the club's average team rating into 0 to 5 stars in half steps and shows them through
    /// the container's FullStarN, HalfStarN and OffStarN children for N = 1 to 5.
    /// </summary>
    void calculateStarRating(GameObject container, int ClubID)
    {
        int ave = Club.GetAverageTeamRatingForShopPrices(ClubID);

        double rating = 0;

        // Bands: below 60 stays 0, 60 to 64 is 1, then half a star per band up to 94 and above,
        // which gives 5.
        if (ave >= 60 && ave < 65)
        {
            rating = 1;
        }
        else if (ave >= 65 && ave < 70)
        {
            rating = 1.5;
        }
        else if (ave >= 70 && ave < 74)
        {
            rating = 2;
        }
        else if (ave >= 74 && ave < 78)
        {
            rating = 2.5;
        }
        else if (ave >= 78 && ave < 82)
        {
            rating = 3;
        }
        else if (ave >= 82 && ave < 87)
        {
            rating = 3.5;
        }
        else if (ave >= 87 && ave < 91)
        {
            rating = 4;
        }
        else if (ave >= 91 && ave < 94)
        {
            rating = 4.5;
        }
        else if (ave >= 94)
        {
            rating = 5;
        }

        // Each pass shows one star and subtracts one. A rating of 2.5 makes stars 1 and 2 full
        // (2.5, 1.5), star 3 half (0.5) and stars 4 and 5 off (-0.5, -1.5).
        for (int i = 1; i < 6; i++)
        {
            if (rating >= 1)
            {
                container.transform.Find("HalfStar" + i).gameObject.SetActive(false);
                container.transform.Find("OffStar" + i).gameObject.SetActive(false);
                container.transform.Find("FullStar" + i).gameObject.SetActive(true);
            }
            else if (rating >= 0.5)
            {
                container.transform.Find("HalfStar" + i).gameObject.SetActive(true);
                container.transform.Find("OffStar" + i).gameObject.SetActive(false);
                container.transform.Find("FullStar" + i).gameObject.SetActive(false);
            }
            else
            {
                container.transform.Find("HalfStar" + i).gameObject.SetActive(false);
                container.transform.Find("OffStar" + i).gameObject.SetActive(true);
                container.transform.Find("FullStar" + i).gameObject.SetActive(false);
            }

            rating--;
        }
    }

    /// <summary>
    /// Adds rows for a club's five highest-rated players to the panel, cloned from its PlayerRow
    /// template. The loop reads five entries, so a squad shorter than five raises an index error.
    /// </summary>
    public void drawJobOfferSquad(GameObject panel, int clubID)
    {
        Game game = Game.instance;

        GameObject playerRow = panel.transform.Find("PlayerRow").gameObject;
        // The template is shown while cloning so the clones start active, and it is hidden again
        // at the end.
        playerRow.SetActive(true);

        // GET SQUAD PLAYERS

        List<int> clubSquad;
        clubSquad = Club.GetPlayers(clubID);

        // Sorted by rating; false is passed as the sort flag.
        List<KeyValuePair<int, int>> topPlayers = SquadList.SortSquadByRating(clubSquad, false);

        // TOP FIVE PLAYERS

        for (int i = 0; i < 5; i++)
        {
            int playerID = topPlayers[i].Key;

            GameObject newPlayerRow = Instantiate(playerRow, panel.transform, false);
            newPlayerRow.transform.localScale = playerRow.transform.localScale;

            DateTime currentDate = Game.instance.CurrentDate;

            Color positionColour = Player.GetPositionColour(playerID);

            // The position colour tints both the marker image and the position label.
            newPlayerRow.transform.Find("Image").GetComponent<Image>().color = positionColour;
            newPlayerRow.transform.Find("Pos").GetComponent<Text>().color = positionColour;


            newPlayerRow.transform.Find("Pos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(Player.GetPosition(playerID, true));
            newPlayerRow.transform.Find("Name").GetComponent<Text>().text = Player.GetName(playerID);
            newPlayerRow.transform.Find("Value").GetComponent<Text>().text = Helpers.GetValueText((int)Player.GetValue(playerID, false, currentDate), true);
        }

        playerRow.SetActive(false);
    }

    public void showSackedJobOffersModal()
    {
        // Shown after the user is sacked. It offers up to three randomly picked clubs weaker than
        // the current one, and Exit is the only other way out.
        string offerText = Translation.TemplateReplace(
                                Translation.GetText("msg-sacked-title"),
                                new Dictionary<string, string>()
                                {
                                                {"Club Name", Club.GetName(Game.GetCurrentUserClubID()) }
                                }
                           );
                        

        GameObject modalPrefab = Resources.Load("Modals/JobOffersModal") as GameObject;
        GameObject newModal = DisplayModal(modalPrefab, offerText);
        if (newModal == null)
            return;

        // The current club's average rating is the ceiling: candidates must rate strictly lower
        // and must not appear in the career history.
        double clubQuality = Club.GetAverageRating(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);

        List<int> potentialJobOffers = new List<int>();

        List<int> chosenCountries = Game.instance.ChosenCountries;

        List<int> CareerHistory = Game.instance.ManagedProfile.CareerHistory.Keys.ToList();

        foreach (int countryID in chosenCountries)
        {
            // Candidates come only from the countries chosen for this game.
            List<int>clubList15 = Association.GetClubList(countryID);

            foreach (int club15 in clubList15)
            {
                int potentialClubQuality = Club.GetAverageRating(club15);

                if (clubQuality > potentialClubQuality)
                {
                    if (!CareerHistory.Contains(club15))
                    {
                        potentialJobOffers.Add(club15);
                    }
                }
            }
        }

        // The current club is removed in case it was collected.
        potentialJobOffers.Remove(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);

        // With no candidate, the lowest-rated club of the manager's country by the shop-price
        // rating is offered instead; the <= test makes the last of equally low clubs win.
        if (potentialJobOffers.Count == 0)
        {
            int worstClubInNation = 0;
            // Start value 100; if no club rates at or below it, club id 0 is what gets added.
            int minimumClubQual = 100;

            int potentialClub;

            List<int> managerNationClubList = Association.GetClubList(Game.instance.ManagedCountry);

            managerNationClubList.Remove(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);

            foreach (int club in managerNationClubList)
            {
                potentialClub = Club.GetAverageTeamRatingForShopPrices(club);

                if (potentialClub <= minimumClubQual)
                {
                    minimumClubQual = potentialClub;

                    worstClubInNation = club;
                }
            }

            potentialJobOffers.Add(worstClubInNation);
        }

        // Each pick is removed from the list, so the three offers are distinct, and offers 2 and 3
        // are hidden when the list runs out.
        int newClubID = potentialJobOffers[Game.instance.Random.GetRand(potentialJobOffers.Count - 1)];

        potentialJobOffers.Remove(newClubID);

        // Club 1.

        newModal.transform.Find("BottomPanel/JobOffer1/TitleBox/Title").GetComponent<Text>().text = Club.GetName(newClubID);

        newModal.transform.Find("BottomPanel/JobOffer1/Pos/League").GetComponent<Text>().text = LeagueData.GetName(Club.GetLeagueDataId(newClubID));
        newModal.transform.Find("BottomPanel/JobOffer1/Pos/Pos").GetComponent<Text>().text = "(" + Helpers.GetOrdinalString(Club.GetLeaguePosition(newClubID), true) + ")";

		string imageName = Game.instance.g_ClubData[newClubID].LogoFilename;

		// The logo loads asynchronously from the club image cache.
		StartCoroutine(
			Game.instance.LoadImage(Helpers.GetClubImageUrl(imageName), imageName,
				newModal.transform.Find("BottomPanel/JobOffer1/Image").GetComponent<Image>(), 
				Game.instance.cachedClubImages,
				Constants.PLAYER_PREFS_CLUB_IMAGE_CACHE,
				Constants.CLUB_CACHE_PATH
			)
		);

        // Stars
        calculateStarRating(newModal.transform.Find("BottomPanel/JobOffer1/Rating").gameObject, newClubID);
        // Player Row
        newModal.transform.Find("BottomPanel/JobOffer1/SquadList/TitleBox (1)/Title").GetComponent<Text>().text = Translation.GetText("top-players");

        // Top five players of the offered club fill its squad list.
        drawJobOfferSquad(newModal.transform.Find("BottomPanel/JobOffer1/SquadList").gameObject, newClubID);

        // button text
        newModal.transform.Find("BottomPanel/JobOffer1/Button/Text").GetComponent<Text>().text = Translation.GetText("accept-offer");

        // Listeners are cleared first so the button runs only this accept action.
        newModal.transform.Find("BottomPanel/JobOffer1/Button").GetComponent<Button>().onClick.RemoveAllListeners();
        newModal.transform.Find("BottomPanel/JobOffer1/Button").GetComponent<Button>().onClick.AddListener(() => {
			Game.instance.TakeJobOffer(newClubID, Game.GetCurrentUserClubID());
        });

        // Club 2.

		string allClubNames = Club.GetName(newClubID);

        // Names of the offered clubs build up in allClubNames, comma separated, for the message
        // below.
        if (potentialJobOffers.Count > 0)
        {
            int newClubID2 = potentialJobOffers[Game.instance.Random.GetRand(potentialJobOffers.Count - 1)];
            allClubNames += ", " + Club.GetName(newClubID2);
            potentialJobOffers.Remove(newClubID2);

            newModal.transform.Find("BottomPanel/JobOffer2/TitleBox/Title").GetComponent<Text>().text = Club.GetName(newClubID2);

            newModal.transform.Find("BottomPanel/JobOffer2/Pos/League").GetComponent<Text>().text = LeagueData.GetName(Club.GetLeagueDataId(newClubID2));
            newModal.transform.Find("BottomPanel/JobOffer2/Pos/Pos").GetComponent<Text>().text = "(" + Helpers.GetOrdinalString(Club.GetLeaguePosition(newClubID2), true) + ")";

			imageName = Game.instance.g_ClubData[newClubID2].LogoFilename;

			StartCoroutine(
				Game.instance.LoadImage(Helpers.GetClubImageUrl(imageName), imageName,
					newModal.transform.Find("BottomPanel/JobOffer2/Image").GetComponent<Image>(),
					Game.instance.cachedClubImages,
					Constants.PLAYER_PREFS_CLUB_IMAGE_CACHE,
					Constants.CLUB_CACHE_PATH
				)
			);

            calculateStarRating(newModal.transform.Find("BottomPanel/JobOffer2/Rating").gameObject, newClubID2);


            // Player Row
            newModal.transform.Find("BottomPanel/JobOffer2/SquadList/TitleBox (1)/Title").GetComponent<Text>().text = Translation.GetText("top-players");

            drawJobOfferSquad(newModal.transform.Find("BottomPanel/JobOffer2/SquadList").gameObject, newClubID2);

            // button text
            newModal.transform.Find("BottomPanel/JobOffer2/Button/Text").GetComponent<Text>().text = Translation.GetText("accept-offer");

            newModal.transform.Find("BottomPanel/JobOffer2/Button").GetComponent<Button>().onClick.RemoveAllListeners();
            newModal.transform.Find("BottomPanel/JobOffer2/Button").GetComponent<Button>().onClick.AddListener(() => {
				Game.instance.TakeJobOffer(newClubID2, Game.GetCurrentUserClubID());
            });
        }
        else
		{
			// Hidden when only one club could be offered.
			newModal.transform.Find("BottomPanel/JobOffer2").gameObject.SetActive(false);
		}


		// Club 3.

        if (potentialJobOffers.Count > 0)
        {
            int newClubID3 = potentialJobOffers[Game.instance.Random.GetRand(potentialJobOffers.Count - 1)];
            potentialJobOffers.Remove(newClubID3);
			allClubNames += ", " + Club.GetName(newClubID3);

            newModal.transform.Find("BottomPanel/JobOffer3/TitleBox/Title").GetComponent<Text>().text = Club.GetName(newClubID3);

            newModal.transform.Find("BottomPanel/JobOffer3/Pos/League").GetComponent<Text>().text = LeagueData.GetName(Club.GetLeagueDataId(newClubID3));
            newModal.transform.Find("BottomPanel/JobOffer3/Pos/Pos").GetComponent<Text>().text = "(" + Helpers.GetOrdinalString(Club.GetLeaguePosition(newClubID3), true) + ")";

            // Player Row
            newModal.transform.Find("BottomPanel/JobOffer3/SquadList/TitleBox (1)/Title").GetComponent<Text>().text = Translation.GetText("top-players");

            drawJobOfferSquad(newModal.transform.Find("BottomPanel/JobOffer3/SquadList").gameObject, newClubID3);


			imageName = Game.instance.g_ClubData[newClubID3].LogoFilename;

			StartCoroutine(
				Game.instance.LoadImage(Helpers.GetClubImageUrl(imageName), imageName,
					newModal.transform.Find("BottomPanel/JobOffer3/Image").GetComponent<Image>(),
					Game.instance.cachedClubImages,
					Constants.PLAYER_PREFS_CLUB_IMAGE_CACHE,
					Constants.CLUB_CACHE_PATH
				)
			);

            calculateStarRating(newModal.transform.Find("BottomPanel/JobOffer3/Rating").gameObject, newClubID3);

            // button text
            newModal.transform.Find("BottomPanel/JobOffer3/Button/Text").GetComponent<Text>().text = Translation.GetText("accept-offer");

            newModal.transform.Find("BottomPanel/JobOffer3/Button").GetComponent<Button>().onClick.RemoveAllListeners();
            newModal.transform.Find("BottomPanel/JobOffer3/Button").GetComponent<Button>().onClick.AddListener(() => {
				Game.instance.TakeJobOffer(newClubID3, Game.GetCurrentUserClubID());
            });
        }
        else
		{
			// Hidden when fewer than three clubs could be offered.
			newModal.transform.Find("BottomPanel/JobOffer3").gameObject.SetActive(false);
		}


        // Messaging
        newModal.transform.Find("BottomPanel/Message/Title (1)").GetComponent<Text>().text = Translation.GetText("msg-sacked-1-1");

		// The template's Club Name field receives every offered club, such as A, B, C when three
		// were drawn.
		var message1 = Translation.TemplateReplace(
			Translation.GetText("msg-job-offer-1-1"),
			new Dictionary<string, string>()
			{
					{"Club Name", allClubNames}
			}
		);

        newModal.transform.Find("BottomPanel/Message1/Title (1)").GetComponent<Text>().text = message1;

        newModal.transform.Find("BottomPanel/ExitButton/Text").GetComponent<Text>().text = Translation.GetText("exit");
        newModal.transform.Find("BottomPanel/ExitButton").GetComponent<Button>().onClick.AddListener(() => {
            // Exit leaves the session through ExitGame instead of closing the modal.
            Instance().ExitGame();
        });
    }

    public void showJobOffersModal()
    {
        // Regular job offer: one randomly chosen club that rates above the current club, but by
        // less than the manager level.
        GameObject modalPrefab = Resources.Load("Modals/JobOffersModal") as GameObject;
        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("msg-job-offer-title"));
        if (newModal == null)
            return;

        double clubQuality = Club.GetAverageRating(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);

        List<int> potentialJobOffers = new List<int>();

        List<int> chosenCountries = Game.instance.ChosenCountries;

        List<int> CareerHistory = Game.instance.ManagedProfile.CareerHistory.Keys.ToList();

        foreach (int countryID in chosenCountries)
        {
            List<int> clubList15 = Association.GetClubList(countryID);

            foreach (int club15 in clubList15)
            {
                int potentialClubQuality = Club.GetAverageRating(club15);

                // Window example: a current rating of 70 and manager level 5 accept ratings 71 to
                // 74; a level of 0 or 1 admits nothing.
                if (potentialClubQuality > clubQuality && potentialClubQuality < (clubQuality + Game.instance.ManagerLevel))
                {
                    if (!CareerHistory.Contains(club15))
                    {
                        potentialJobOffers.Add(club15);
                    }
                }
            }
        }

        // The current club is removed in case it was collected.
        potentialJobOffers.Remove(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);

        if (potentialJobOffers.Count > 0)
        {
            // Only one club is drawn in this path.
            int newClubID = potentialJobOffers[Game.instance.Random.GetRand(potentialJobOffers.Count - 1)];

            // Club 1.

            newModal.transform.Find("BottomPanel/JobOffer1/TitleBox/Title").GetComponent<Text>().text = Club.GetName(newClubID);

            newModal.transform.Find("BottomPanel/JobOffer1/Pos/League").GetComponent<Text>().text = LeagueData.GetName(Club.GetLeagueDataId(newClubID));
            newModal.transform.Find("BottomPanel/JobOffer1/Pos/Pos").GetComponent<Text>().text = "(" + Helpers.GetOrdinalString(Club.GetLeaguePosition(newClubID), true) + ")";

			string imageName = Game.instance.g_ClubData[newClubID].LogoFilename;

			StartCoroutine(
				Game.instance.LoadImage(Helpers.GetClubImageUrl(imageName), imageName,
					newModal.transform.Find("BottomPanel/JobOffer1/Image").GetComponent<Image>(), 
					Game.instance.cachedClubImages,
					Constants.PLAYER_PREFS_CLUB_IMAGE_CACHE,
					Constants.CLUB_CACHE_PATH
				)
			);

			// Stars
			calculateStarRating(newModal.transform.Find("BottomPanel/JobOffer1/Rating").gameObject, newClubID);
			// Player Row

            drawJobOfferSquad(newModal.transform.Find("BottomPanel/JobOffer1/SquadList").gameObject, newClubID);

            // Player Title

            newModal.transform.Find("BottomPanel/JobOffer1/SquadList/TitleBox (1)/Title").GetComponent<Text>().text = Translation.GetText("top-players");

            // button text
            newModal.transform.Find("BottomPanel/JobOffer1/Button/Text").GetComponent<Text>().text = Translation.GetText("accept-offer");

            // Listeners are cleared so the button runs only this accept action.
            newModal.transform.Find("BottomPanel/JobOffer1/Button").GetComponent<Button>().onClick.RemoveAllListeners();
            newModal.transform.Find("BottomPanel/JobOffer1/Button").GetComponent<Button>().onClick.AddListener(() => {
				Game.instance.TakeJobOffer(newClubID, Game.GetCurrentUserClubID());
            });

            // Club 2.
            newModal.transform.Find("BottomPanel/JobOffer2").gameObject.SetActive(false);

            // Club 3.
            newModal.transform.Find("BottomPanel/JobOffer3").gameObject.SetActive(false);

            // Messaging
            newModal.transform.Find("BottomPanel/Message1").gameObject.SetActive(false);
            // Slots two and three and Message1 are hidden just above because this path offers one
            // club, whose name fills the main message.
            var message = Translation.TemplateReplace(
                                Translation.GetText("msg-job-offer-1-1"),
                                new Dictionary<string, string>()
                                {
                                            {"Club Name", Club.GetName(newClubID) }
                                }
                           );
            newModal.transform.Find("BottomPanel/Message/Title (1)").GetComponent<Text>().text = message;

            // The exit button becomes reject, which records the refusal.
            newModal.transform.Find("BottomPanel/ExitButton/Text").GetComponent<Text>().text = Translation.GetText("reject-offer");
            newModal.transform.Find("BottomPanel/ExitButton").GetComponent<Button>().onClick.AddListener(() => {
                rejectJobOffer(newClubID);
            });
        }
        else
        {
            // With no club in range, the modal that was just opened is closed again.
            Instance().CloseModal();
        }
    }

    /// <summary>
    /// Closes the top modal, records a rejected-offer message carrying the club id, and redraws the
    /// inbox so the message shows.
    /// </summary>
    public void rejectJobOffer(int ClubID)
    {
        CloseModal();
        Messages.Add(Constants.MESSAGE_JOB_OFFER_REJECTED, new object[] { ClubID });
        UI.GetInstance().inboxScreen.DrawInbox();
    }

    public void ShowPlayerRatingModal(int minVal, int maxVal)
    {
        // Two sliders for a rating range starting at minVal and maxVal; confirm stores them as
        // ints in the search and closes.
        GameObject modalPrefab = Resources.Load("Modals/PlayerRatingModal") as GameObject;
        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("Squad-Rating"));
        if (newModal == null)
            return;

        Button confirmBtn = newModal.transform.Find("BottomPanel/Content/ConfirmBtn").GetComponent<Button>();
        Button withdrawBtn = newModal.transform.Find("BottomPanel/Content/WithdrawBtn").GetComponent<Button>();

        Slider minSlider = newModal.transform.Find("BottomPanel/Content/MinRatingSlider").GetComponent<Slider>();
        Slider maxSlider = newModal.transform.Find("BottomPanel/Content/MaxRatingSlider").GetComponent<Slider>();

        Text minText = newModal.transform.Find("BottomPanel/Content/MinRatingText").GetComponent<Text>();
        Text maxText = newModal.transform.Find("BottomPanel/Content/MaxRatingText").GetComponent<Text>();

        minSlider.value = minVal;
        maxSlider.value = maxVal;

        // The labels show the slider values as set, after any clamping by the slider.
        minText.text = minSlider.value.ToString();
        maxText.text = maxSlider.value.ToString();

        // Moving min past max drags max along. Setting max.value fires max's own listener, which
        // updates its label, so the pair always ends with min <= max.
        minSlider.onValueChanged.AddListener((a) =>
		{
            if (minSlider.value > maxSlider.value) {
                maxSlider.value = minSlider.value;
            }
            minText.text = minSlider.value.ToString();
		});
        // Mirror of the min rule: pulling max below min drags min down with it.
        maxSlider.onValueChanged.AddListener((a) =>
		{
			if (maxSlider.value < minSlider.value) {
                minSlider.value = maxSlider.value;
            }
            maxText.text = maxSlider.value.ToString();
		});

        confirmBtn.onClick.AddListener(() =>
        {
            // The float slider values are truncated to int.
            ClubSearchScreen.SetRatingToSearch((int)minSlider.value, (int)maxSlider.value);
            CloseModal();
        });

    }

    public void ShowPlayerAgeModal(int minVal, int maxVal)
    {
        // Age range picker with the same min <= max rule as the rating sliders.
        GameObject modalPrefab = null;


        if (Game.isDesktop)
        {
            modalPrefab = Resources.Load("PlayerAgeModal_Desktop") as GameObject;
        }
        else
        {
            modalPrefab = Resources.Load("Modals/PlayerAgeModal") as GameObject;
        }

        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("Squad-Age"));
        if (newModal == null)
            return;

        Button confirmBtn = newModal.transform.Find("BottomPanel/Content/ConfirmBtn").GetComponent<Button>();

        Slider minSlider = newModal.transform.Find("BottomPanel/Content/MinAgeSlider").GetComponent<Slider>();
        Slider maxSlider = newModal.transform.Find("BottomPanel/Content/MaxAgeSlider").GetComponent<Slider>();

        Text minText = newModal.transform.Find("BottomPanel/Content/MinAgeText").GetComponent<Text>();
        Text maxText = newModal.transform.Find("BottomPanel/Content/MaxAgeText").GetComponent<Text>();

        // Titles are built from two translations joined by a space.
        newModal.transform.Find("BottomPanel/Content/MaxAgeTitle").GetComponent<Text>().text = Translation.GetText("max") + " " + Translation.GetText("Squad-Age");
        newModal.transform.Find("BottomPanel/Content/MinAgeTitle").GetComponent<Text>().text = Translation.GetText("min") + " " + Translation.GetText("Squad-Age");
        confirmBtn.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("confirm");

        minSlider.value = minVal;
        maxSlider.value = maxVal;

        minText.text = minSlider.value.ToString();
        maxText.text = maxSlider.value.ToString();

        minSlider.onValueChanged.AddListener((a) =>
        {
            if (minSlider.value > maxSlider.value)
            {
                maxSlider.value = minSlider.value;
            }
            // A value of exactly 35 is labelled 35+.
            minText.text = minSlider.value == 35 ? minSlider.value.ToString() + "+" : minSlider.value.ToString();
        });

        maxSlider.onValueChanged.AddListener((a) =>
        {
            if (maxSlider.value < minSlider.value)
            {
                minSlider.value = maxSlider.value;
            }
            maxText.text = maxSlider.value == 35 ? maxSlider.value.ToString() + "+" : maxSlider.value.ToString();
        });

        confirmBtn.onClick.AddListener(() =>
        {
            ClubSearchScreen.SetAgeToSearch((int)minSlider.value, (int)maxSlider.value);
            CloseModal();
        });

    }

    public void ShowPlayerValueModal(int minVal, int maxVal)
    {
        // Value range picker. Slider values are in thousands: a slider at 2,500 shows and stores
        // 2,500,000.
        GameObject modalPrefab = null;

        if (Game.isDesktop)
        {
            modalPrefab = Resources.Load("PlayerValueModal_Desktop") as GameObject;
        }
        else
        {
            modalPrefab = Resources.Load("Modals/PlayerValueModal") as GameObject;
        }

        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("Squad-Value"));
        if (newModal == null)
            return;

        Button confirmBtn = newModal.transform.Find("BottomPanel/Content/ConfirmBtn").GetComponent<Button>();

        Slider minSlider = newModal.transform.Find("BottomPanel/Content/MinValueSlider").GetComponent<Slider>();
        Slider maxSlider = newModal.transform.Find("BottomPanel/Content/MaxValueSlider").GetComponent<Slider>();

        Text minText = newModal.transform.Find("BottomPanel/Content/MinValueText").GetComponent<Text>();
        Text maxText = newModal.transform.Find("BottomPanel/Content/MaxValueText").GetComponent<Text>();

        newModal.transform.Find("BottomPanel/Content/MaxValueTitle").GetComponent<Text>().text = Translation.GetText("max") + " " + Translation.GetText("Squad-Value");
        newModal.transform.Find("BottomPanel/Content/MinValueTitle").GetComponent<Text>().text = Translation.GetText("min") + " " + Translation.GetText("Squad-Value");
        confirmBtn.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("confirm");

        minSlider.value = minVal;
        maxSlider.value = maxVal;

        // Labels multiply by 1000 before formatting.
        minText.text = Helpers.GetValueText((minSlider.value * 1000), true);
        maxText.text = Helpers.GetValueText((maxSlider.value * 1000), true);

        FinanceScreen financeScreen = new FinanceScreen();

        minSlider.onValueChanged.AddListener((a) =>
        {
            if (minSlider.value > maxSlider.value)
            {
                maxSlider.value = minSlider.value;
            }
            // Exactly 99999 is labelled with a trailing +.
            minText.text = minSlider.value == 99999 ? Helpers.GetValueText((minSlider.value * 1000), true) + "+" : Helpers.GetValueText((minSlider.value * 1000), true);
        });

        maxSlider.onValueChanged.AddListener((a) =>
        {
            if (maxSlider.value < minSlider.value)
            {
                minSlider.value = maxSlider.value;
            }
            maxText.text = maxSlider.value == 99999 ? Helpers.GetValueText((maxSlider.value * 1000), true) + "+" : Helpers.GetValueText((maxSlider.value * 1000), true);
        });

        confirmBtn.onClick.AddListener(() =>
        {
            // The cast applies before the multiply, so the int slider value times 1000 is stored;
            // 2,500 becomes 2,500,000.
            ClubSearchScreen.SetValueToSearch((int)minSlider.value * 1000, (int)maxSlider.value * 1000);
            CloseModal();
        });

    }

    public void ShowTransferStatusModal()
    {

        // Five fixed choices map to status codes 0 to 4 in button order: any, not listed, transfer
        // listed, loan listed and free agent.
        GameObject modalPrefab = null;

        if (Game.isDesktop)
        {
            modalPrefab = Resources.Load("TransferStatusModal_Desktop") as GameObject;
        }
        else
        {
            modalPrefab = Resources.Load("Modals/TransferStatusModal") as GameObject;
        }

        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("transfer-status"));
        if (newModal == null)
            return;

        newModal.transform.Find("BottomPanel/ScrollView/Content/Any/Text").GetComponent<Text>().text = Translation.GetText("any");
        newModal.transform.Find("BottomPanel/ScrollView/Content/NotListed/Text").GetComponent<Text>().text = Translation.GetText("not-listed");
        newModal.transform.Find("BottomPanel/ScrollView/Content/TransferListed/Text").GetComponent<Text>().text = Translation.GetText("transfer-listed");
        newModal.transform.Find("BottomPanel/ScrollView/Content/LoanListed/Text").GetComponent<Text>().text = Translation.GetText("loan-listed");
        newModal.transform.Find("BottomPanel/ScrollView/Content/FreeAgent/Text").GetComponent<Text>().text = Translation.GetText("free-agent");

        Button anyButton = newModal.transform.Find("BottomPanel/ScrollView/Content/Any").GetComponent<Button>();
        Button notListed = newModal.transform.Find("BottomPanel/ScrollView/Content/NotListed").GetComponent<Button>();
        Button transferListed = newModal.transform.Find("BottomPanel/ScrollView/Content/TransferListed").GetComponent<Button>();
        Button loanListed = newModal.transform.Find("BottomPanel/ScrollView/Content/LoanListed").GetComponent<Button>();
        Button freeAgent = newModal.transform.Find("BottomPanel/ScrollView/Content/FreeAgent").GetComponent<Button>();

        // Listeners from the prefab are removed so each button runs only the handler added below.
        anyButton.onClick.RemoveAllListeners();
        notListed.onClick.RemoveAllListeners();
        transferListed.onClick.RemoveAllListeners();
        loanListed.onClick.RemoveAllListeners();
        freeAgent.onClick.RemoveAllListeners();

        anyButton.onClick.AddListener(() => {
            ClubSearchScreen.SetTransferStatusToSearch(0);
            CloseModal();
        });

        notListed.onClick.AddListener(() => {
            ClubSearchScreen.SetTransferStatusToSearch(1);
            CloseModal();
        });

        transferListed.onClick.AddListener(() => {
            ClubSearchScreen.SetTransferStatusToSearch(2);
            CloseModal();
        });

        loanListed.onClick.AddListener(() => {
            ClubSearchScreen.SetTransferStatusToSearch(3);
            CloseModal();
        });

        freeAgent.onClick.AddListener(() => {
            ClubSearchScreen.SetTransferStatusToSearch(4);
            CloseModal();
        });
    }

    /// <summary>
    /// Confirmation with a cost shown on the confirm button. Confirm only runs confirmOnclick and
    /// does not close the modal itself; cancel closes it.
    /// </summary>
    public void ShowPurchaseConfrimModal(string title, string message, Action confirmOnclick, int cost, string btnText = "")
    {
        GameObject modalPrefab = Resources.Load("Modals/PurchaseConfirmModal") as GameObject;
        GameObject newModal = DisplayModal(modalPrefab, title);
        if (newModal == null)
            return;

        // The child path ends in a space, which must match the child's name in the prefab.
        newModal.transform.Find("BottomPanel/ModalText ").GetComponent<Text>().text = message;
        // An empty btnText falls back to the translated confirm label.
        newModal.transform.Find("BottomPanel/ConfirmBtn/Text").GetComponent<Text>().text = (btnText == string.Empty) ? Translation.GetText("confirm") : btnText;
        // The cost is shown as a plain integer, without value formatting.
        newModal.transform.Find("BottomPanel/ConfirmBtn/Amount").GetComponent<Text>().text = cost.ToString();
        newModal.transform.Find("BottomPanel/ConfirmBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            confirmOnclick();
        });
        newModal.transform.Find("BottomPanel/CancelBtn/Text").GetComponent<Text>().text = Translation.GetText("cancel");
        newModal.transform.Find("BottomPanel/CancelBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            CloseModal();
        });
    }

    public void ShowConfirmModal(string title, string message, Action confirmOnclick, string btnText = "")
    {
        // Same confirm and cancel pattern as the purchase version, without a cost, using the
        // desktop or mobile prefab. Confirm leaves closing to confirmOnclick.
        if (Game.isDesktop)
        {
            GameObject modalPrefab_Desktop = Resources.Load("ConfirmModal_Desktop") as GameObject;
            GameObject newModal2 = DisplayModal(modalPrefab_Desktop, title);
            if (newModal2 == null)
                return;

            newModal2.transform.Find("BottomPanel/ModalText").GetComponent<Text>().text = message;
            newModal2.transform.Find("BottomPanel/ConfirmBtn/Text").GetComponent<Text>().text = (btnText == string.Empty) ? Translation.GetText("confirm") : btnText;
            newModal2.transform.Find("BottomPanel/ConfirmBtn").GetComponent<Button>().onClick.AddListener(() =>
            {
                confirmOnclick();
            });
            newModal2.transform.Find("BottomPanel/CancelBtn/Text").GetComponent<Text>().text = Translation.GetText("cancel");
            newModal2.transform.Find("BottomPanel/CancelBtn").GetComponent<Button>().onClick.AddListener(() =>
            {
                CloseModal();
            });
        }
        else
        {
            GameObject modalPrefab = Resources.Load("Modals/ConfirmModal") as GameObject;
            GameObject newModal = DisplayModal(modalPrefab, title);
            if (newModal == null)
                return;

            newModal.transform.Find("BottomPanel/ModalText").GetComponent<Text>().text = message;
            newModal.transform.Find("BottomPanel/ConfirmBtn/Text").GetComponent<Text>().text = (btnText == string.Empty) ? Translation.GetText("confirm") : btnText;
            newModal.transform.Find("BottomPanel/ConfirmBtn").GetComponent<Button>().onClick.AddListener(() =>
            {
                confirmOnclick();
            });
            newModal.transform.Find("BottomPanel/CancelBtn/Text").GetComponent<Text>().text = Translation.GetText("cancel");
            newModal.transform.Find("BottomPanel/CancelBtn").GetComponent<Button>().onClick.AddListener(() =>
            {
                CloseModal();
            });
        }


    }

    // PLAYER & TEAM INSTRUCTIONS
    public void ShowPlayerInstructionsModal()
    {
        // Fills the role dropdowns from the user's lineup. The captain list takes every player,
        // the other five lists take only non-goalkeepers, and each caption starts on the current
        // captain.
        GameObject modalPrefab = Resources.Load("Modals/PlayerInstructionsModal") as GameObject;
        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("player-instructions"));
        if (newModal == null)
            return;

        Dropdown capDD = newModal.transform.Find("BottomPanel/CapDropDown").GetComponent<Dropdown>();
        Dropdown viceCapDD = newModal.transform.Find("BottomPanel/ViceCapDropDown").GetComponent<Dropdown>();
        Dropdown targetDD = newModal.transform.Find("BottomPanel/TargetManDropDown").GetComponent<Dropdown>();
        Dropdown playmakerDD = newModal.transform.Find("BottomPanel/PlayMakerDropDown").GetComponent<Dropdown>();
        Dropdown penaltyDD = newModal.transform.Find("BottomPanel/LCornerDropDown").GetComponent<Dropdown>();
        Dropdown freeKicksDD = newModal.transform.Find("BottomPanel/LFreeKicksDropDown").GetComponent<Dropdown>();

        // Options are cleared first so the lists hold only the current lineup.
        capDD.ClearOptions();
        viceCapDD.ClearOptions();
        targetDD.ClearOptions();
        playmakerDD.ClearOptions();
        penaltyDD.ClearOptions();
        freeKicksDD.ClearOptions();

        int captainI = 0;
        int outfieldI = 0;

        for (int i = 0; i < Game.instance.ManagedClub[Game.instance.g_currUser].Lineup.Length; i++)
        {
            int playerID = Game.instance.ManagedClub[Game.instance.g_currUser].Lineup[i];

            // captainI is the captain's lineup index, and outfieldI is the number of outfield
            // options added before the captain, which is the captain's index in the outfield
            // lists. Example: lineup GK, A, B with B as captain gives captainI 2 and outfieldI 1.
            if (Game.instance.ManagedClub[Game.instance.g_currUser].Captain == playerID)
            {
                captainI = i;
                outfieldI = viceCapDD.options.Count;
            }

            int playerPosition = PlayerData.GetPosition(playerID);

            // The same OptionData object is shared by every list the player joins.
            Dropdown.OptionData option = new Dropdown.OptionData()
            {
                text = Player.GetName(playerID)
            };

            // Bit test against the goalkeeper flag; a zero result means the player is not a
            // goalkeeper.
            if ((playerPosition & (int)Constants.PlayerPosition.PLAYER_POS_GK) == 0)
            {
                viceCapDD.options.Add(option);
                targetDD.options.Add(option);
                playmakerDD.options.Add(option);
                penaltyDD.options.Add(option);
                freeKicksDD.options.Add(option);
            }

            capDD.options.Add(option);
        }

        // Only the caption text is set, not the dropdowns' value.
        capDD.captionText.text = capDD.options[captainI].text;

        // Clamp for a goalkeeper captain at the end of the lineup, where outfieldI would equal the
        // list length.
        outfieldI = Mathf.Min(outfieldI, viceCapDD.options.Count - 1);
        viceCapDD.captionText.text = viceCapDD.options[outfieldI].text;
        targetDD.captionText.text = targetDD.options[outfieldI].text;
        playmakerDD.captionText.text = playmakerDD.options[outfieldI].text;
        penaltyDD.captionText.text = penaltyDD.options[outfieldI].text;
        freeKicksDD.captionText.text = freeKicksDD.options[outfieldI].text;
    }
    // TEAM OF THE MONTH
    public void showTeamOfTheMonth(BestTeamDictionary team)
    {
        // Places each team-of-the-month player on the pitch. Child 0 is the goalkeeper, defenders
        // start at child 1, midfielders at 5 and forwards at 9, and each slot shows the name and
        // the average rating to one decimal.
        GameObject modalPrefab = Resources.Load("Modals/TeamOfTheMonthModal") as GameObject;
        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("string-msg-team-of-month-title"));

        if (newModal == null)
            return;

        GameObject pitchPanel = newModal.transform.Find("BottomPanel/Pitch").gameObject;
        GameObject playerRatingContainer;

        int i = 0;
        // A key other than the four known ones keeps the current slot index.
        foreach (string position in team.List.Keys)
        {
            if (position == "gk")
            {
                i = 0;
            }
            else if (position == "def")
            {
                i = 1;
            }
            else if (position == "mid")
            {
                i = 5;
            }
            else if (position == "forward")
            {
                i = 9;
            }

            // Slots fill one after another from the group's start, so four defenders use children
            // 1 to 4.
            for (int j = 0; j < team.List[position].Count(); j++)
            {
                int playerID = team.List[position].List[j].playerID;

                playerRatingContainer = pitchPanel.transform.GetChild(i).gameObject;

                // Every filled slot gets the same blue rating badge.
                playerRatingContainer.transform.Find("Panel/PlayerRating").GetComponent<Image>().color = new Color32(0, 115, 172, 255); // #0073ac

                if (playerRatingContainer.transform.Find("Panel/Text") != null)
                {
                    playerRatingContainer.transform.Find("Panel/Text").GetComponent<Text>().text = Player.GetName(playerID);
                }

                if (playerRatingContainer.transform.Find("Panel/PlayerRating/Text") != null)
                {
                    // f1 formats one decimal: 7.26 shows as 7.3.
                    playerRatingContainer.transform.Find("Panel/PlayerRating/Text").GetComponent<Text>().text = team.List[position].List[j].playerAvg.ToString("f1");
                }

                i++;
            }
        }
    }

    public void showUpdateModal()
    {
        // Forced update prompt. The close button is hidden, and the update button opens the store
        // page for Android or iPhone; other platforms get no action.
        GameObject modalPrefab = Resources.Load("Modals/UpdateModal") as GameObject;
        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("update-title"));

        if (newModal == null)
            return;

        // The close button is hidden after DisplayModal wired it.
        newModal.transform.Find("TopPanel/CloseBtn").gameObject.SetActive(false);
        string modalText = Translation.GetText("update-message");
        newModal.transform.Find("BottomPanel/Text").GetComponent<Text>().text = modalText;
        newModal.transform.Find("BottomPanel/UpdateBtn/Text").GetComponent<Text>().text = Translation.GetText("update-button");

        if (Application.platform == RuntimePlatform.Android)
        {
            newModal.transform.Find("BottomPanel/UpdateBtn").GetComponent<Button>().onClick.AddListener(() =>
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=APP_PACKAGE_ID");
            });
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            newModal.transform.Find("BottomPanel/UpdateBtn").GetComponent<Button>().onClick.AddListener(() =>
            {
                Application.OpenURL("https://itunes.apple.com/app/idAPP_STORE_ID");
            });
        }
    }

    // LIMITED TIME OFFER MODAL
    public void showLimitedTimeOffer(DateTime reg)
    {
        // Opens the limited-time bundle offer, records reg as the start of its 24-hour window and
        // turns on the countdown driven by Update. The buy button starts a store purchase and
        // closes the modal.
        GameObject modalPrefab = Resources.Load("Modals/LimitedTimeShopOffer") as GameObject;

        string modalTitle = Translation.TemplateReplace(
                                Translation.GetText("special-offer-title"),
                                new Dictionary<string, string>()
                                {
                                            {"Gold Management", Translation.GetText("super-bundle") }
                                }
                            );

        // Stored in a field so Update, the close methods and the buy handler can reach it.
        limitedTimeModal = DisplayModal(modalPrefab, modalTitle);

        if (limitedTimeModal == null)
            return;

        RegDate = reg;
        // Set only after a successful open, so a refused open leaves the countdown off.
        limitedTimeModalShown = true;

        limitedTimeModal.transform.Find("BottomPanel/BuyButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            // The purchase gets the button's Text object, and the modal is closed right after the
            // purchase starts.
            Shop.PurchaseInAppProduct("smc_credits_1_0", limitedTimeModal.transform.Find("BottomPanel/BuyButton/Text").gameObject);
            CloseModal();
        });

        // The first countdown is drawn at once rather than on Update's next half-second tick.
        updateLimitedTimeCountdown();

        Text buyBtn = limitedTimeModal.transform.Find("BottomPanel/BuyButton/Text").GetComponent<Text>();
        buyBtn.text = Translation.GetText("buy-now");

        Text value = limitedTimeModal.transform.Find("BottomPanel/Value").GetComponent<Text>();
        value.text = "X4 " + Translation.GetText("Squad-Value");

        Text priceOld = limitedTimeModal.transform.Find("BottomPanel/Price/Was").GetComponent<Text>();
        priceOld.text = Translation.GetText("was");

        Text priceNew = limitedTimeModal.transform.Find("BottomPanel/Price/Now").GetComponent<Text>();
        priceNew.text = Translation.GetText("now-only");

        Text title = limitedTimeModal.transform.Find("BottomPanel/Title").GetComponent<Text>();
        title.text = Translation.GetText("special-offer");

        Text bundleTitle = limitedTimeModal.transform.Find("BottomPanel/BundleTitle").GetComponent<Text>();
        bundleTitle.text = Translation.GetText("super-bundle");

        // Cash in the bundle text comes from GetCashAmount for 75,000,000; the club points (10)
        // and credits (1,000) are fixed.
        var cashAmount = Game.instance.GetCashAmount(75000000);

        var clubPointsAmount = Translation.TemplateReplace(
            Translation.GetText("number-of-club-points"),
            new Dictionary<string, string>()
            {
                { "Number", 10.ToString() }
            }
        );

        string bundleInfo;
        bundleInfo  = clubPointsAmount + System.Environment.NewLine;
        // {0:#,###0} adds group separators: 1000 prints as 1,000.
        bundleInfo += string.Format("{0:#,###0}", 1000) + " " + Translation.GetText("upgrades-sm-credits") + System.Environment.NewLine;
        bundleInfo += Helpers.GetValueText(cashAmount, true) + " " + Translation.GetText("cash-injection");

        Text bundleInfoText = limitedTimeModal.transform.Find("BottomPanel/BundleInfo").GetComponent<Text>();
        bundleInfoText.text = bundleInfo;

        Dictionary<string, string> ShopString = Shop.GetShopPrices();

        // Prices are filled only when the store returned at least NUM_SHOP_ITEMS entries;
        // otherwise the prefab's price text stays.
        if (ShopString != null && ShopString.Count >= Constants.NUM_SHOP_ITEMS) // The store was initialised correctly
        {
            Text priceText = limitedTimeModal.transform.Find("BottomPanel/Price/price").GetComponent<Text>();
            priceText.text = ShopString["smc_bundle_1"];

            Text newpriceText = limitedTimeModal.transform.Find("BottomPanel/Price/newprice").GetComponent<Text>();
            newpriceText.text = ShopString["smc_credits_1_0"];
        }

    }

    // UPDATE THE LIMITED TIME OFFER MODAL
    public void updateShopOfferDateAfterPurchase()
    {
        // Tells the server the special offer was bought; the callback then resets the stored offer
        // date and redraws the overview.
        AjaxRequest ajaxMessage = new AjaxRequest();

        Dictionary<string, string> postData = new Dictionary<string, string>();
        postData.Add("action", "boughtSpecialOffer");

        ajaxMessage.Post(postData, updateShopOfferDateCallBack);
    }

    void updateShopOfferDateCallBack(UnityEngine.WWW response)
    {
        // The reply content is not read; any completed request overwrites the stored offer date
        // and redraws the overview.
        PlayerPrefs.SetString(Constants.PLAYER_PREFS_OFFER_DATE, "0000-00-00 00:00:00");
        UI.GetInstance().overviewScreen.DrawOverviewScreen(0);
    }

    void updateLimitedTimeCountdown()
    {
        // Writes the remaining time of the 24-hour window as hh:mm:ss into the offer modal's
        // BottomPanel/Text.
        currentDateTime = DateTime.UtcNow;

        // express last_visit as UTC DateTime
        DateTime last_visit_utc = new DateTime(RegDate.Year, RegDate.Month, RegDate.Day, RegDate.Hour, RegDate.Minute, RegDate.Second, DateTimeKind.Utc);

        // Seconds elapsed since the start minus 86,400, negative while time remains: 80,000 s
        // elapsed gives -6,400.
        int timeToGo = (int)(currentDateTime - last_visit_utc).TotalSeconds - 86400; // 24 hours

        // calculate days, hours, minutes and seconds to go and set txt to those values.
        float secondsLeft = Mathf.Abs(timeToGo);

        // Worked through: 6,400 s is 0 days, 1 hour (2,800 left), 46 minutes (40 left) and 40
        // seconds, shown as 01:46:40. Days are subtracted but not shown, and past the 24-hour mark
        // the absolute value shows the time since the window ended.
        float days = Mathf.Floor(secondsLeft / (3600 * 24));
        secondsLeft -= days * (3600 * 24);

        float hours = Mathf.Floor(secondsLeft / 3600) % 24;
        secondsLeft -= hours * 3600;

        float minutes = Mathf.Floor(secondsLeft / 60) % 60;
        secondsLeft -= minutes * 60;

        float seconds = Mathf.Floor(secondsLeft % 60);

        Text time = limitedTimeModal.transform.Find("BottomPanel/Text").GetComponent<Text>();
        time.text = hours.ToString("00") + ":" + minutes.ToString("00") + ":" + seconds.ToString("00");
    }

    public void ShowRateAppModal(bool pressedInSettings = false)
    {
        // Shows the rate prompt unless the user disabled it in PlayerPrefs. pressedInSettings
        // overrides that, so the settings button always opens it; a missing key reads as 0,
        // meaning not disabled.
        if (Game.isDesktop)
        {
            if (!(Convert.ToBoolean(PlayerPrefs.GetInt(Constants.PROMPT_USER_TO_RATE_DISABLED))) || pressedInSettings == true)
            {
                GameObject modalPrefab = Resources.Load("RateAppModal_Desktop") as GameObject;
                GameObject newModal = DisplayModal(modalPrefab, "Rate App");

                if (newModal == null)
                    return;
            }
        }
        else
        {
            if (!(Convert.ToBoolean(PlayerPrefs.GetInt(Constants.PROMPT_USER_TO_RATE_DISABLED))) || pressedInSettings == true)
            {
                GameObject modalPrefab = Resources.Load("Modals/RateAppModal") as GameObject;
                GameObject newModal = DisplayModal(modalPrefab, "Rate App");

                if (newModal == null)
                    return;
            }
        }
    }

    // USED FOR DESKTOP SETTINGS
    public void ShowSettingsModalDesktop()
    {
        // Desktop settings: customer id, language, on/off switches for music, sound and shadows,
        // name change, help and bug report. When a club is loaded it also shows save and exit;
        // otherwise it shows the data pack chooser.
        GameObject modalPrefab = Resources.Load("SettingsModal_Desktop") as GameObject;
        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("settings"));

        if (newModal == null)
            return;

        // Raised only after a successful open.
        settingsPanelActive = true;

        // Renamed so ToggleMusic and ToggleSFX can find it under the backdrop by the path
        // SettingsModal/...
        newModal.name = "SettingsModal";

        // CUSTOMER ID

        string customerID = PlayerPrefs.GetString(Constants.PLAYER_PREFS_SERVER_ID, string.Empty);

        if (!String.IsNullOrEmpty(customerID))
        {
            // The stored server id is shown as uppercase hex between #D and X, so 255 becomes
            // #DFFX. The stored value must parse as an Int32 or Convert throws.
            customerID = "#D" + Convert.ToString(Convert.ToInt32(customerID), 16).ToUpper() + "X";
        }

        newModal.transform.Find("TopPanel/CustomerID").GetComponent<Text>().text = customerID;

        GameObject contents = newModal.transform.Find("BottomPanel/SettingsContents").gameObject;
        GameObject langButton = contents.transform.Find("Language/Button").gameObject;

        // The language button opens the language modal on top of settings.
        langButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            Instance().ShowLanguageModal();
        });

        // RESET UNUSED FEATURES
        contents.transform.Find("Tutorial").gameObject.SetActive(false);
        contents.transform.Find("LinkDevice").gameObject.SetActive(false);
        contents.transform.Find("PlayCentre").gameObject.SetActive(false);

        // LANGUAGE

        string languageCode = Translation.GetSavedLanguage();
        // The saved language code must be a key of AVAILABLE_LANGUAGES, or the dictionary lookup
        // throws.
        contents.transform.Find("Language/Button/Text").GetComponent<Text>().text = Constants.AVAILABLE_LANGUAGES[languageCode];

        // SETTINGS SWITCHES

        contents.transform.Find("Music/Text").GetComponent<Text>().text = Translation.GetText("music");

        // Each switch paints its state: the on label in green or the off label in red.
        if (PlayerPrefs.GetInt(Constants.PLAYER_PREFS_MUSIC) == Constants.VALUE_MUSIC_OPTION_ON)
        {
            contents.transform.Find("Music/Button/Text").GetComponent<Text>().text = Translation.GetText("on");
            contents.transform.Find("Music/Button").GetComponent<Image>().color = Helpers.HexToColour("25B800FF");
        }
        else
        {
            contents.transform.Find("Music/Button/Text").GetComponent<Text>().text = Translation.GetText("off");
            contents.transform.Find("Music/Button").GetComponent<Image>().color = Helpers.HexToColour("FF0000FF");
        }

        // Settings.ToggleMusic receives the whole Music row.
        contents.transform.Find("Music/Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            Settings.ToggleMusic(contents.transform.Find("Music").gameObject);
        });

        if (PlayerPrefs.GetInt(Constants.PLAYER_PREFS_SFX) == 0) // ON
        {
            contents.transform.Find("SFX/Button/Text").GetComponent<Text>().text = Translation.GetText("on");
            contents.transform.Find("SFX/Button").GetComponent<Image>().color = Helpers.HexToColour("25B800FF");
        }
        else
        {
            contents.transform.Find("SFX/Button/Text").GetComponent<Text>().text = Translation.GetText("off");
            contents.transform.Find("SFX/Button").GetComponent<Image>().color = Helpers.HexToColour("FF0000FF");
        }
        contents.transform.Find("SFX/Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            Settings.ToggleSFX(contents.transform.Find("SFX").gameObject);
        });

        if (PlayerPrefs.GetInt(Constants.PLAYER_PREFS_SHADOWS) == 0) // OFF
        {
            contents.transform.Find("Shadows/Button/Text").GetComponent<Text>().text = Translation.GetText("off");
            contents.transform.Find("Shadows/Button").GetComponent<Image>().color = Helpers.HexToColour("FF0000FF");
        }
        else
        {
            contents.transform.Find("Shadows/Button/Text").GetComponent<Text>().text = Translation.GetText("on");
            contents.transform.Find("Shadows/Button").GetComponent<Image>().color = Helpers.HexToColour("25B800FF");
        }
        contents.transform.Find("Shadows/Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            Settings.ToggleShadows(contents.transform.Find("Shadows").gameObject);
        });

        contents.transform.Find("SFX/Text").GetComponent<Text>().text = Translation.GetText("sfx");
        contents.transform.Find("Shadows/Text").GetComponent<Text>().text = Translation.GetText("shadows");

        contents.transform.Find("Language/Text").GetComponent<Text>().text = Translation.GetText("language");
        contents.transform.Find("Tutorial/Text").GetComponent<Text>().text = Translation.GetText("tutorial");
        contents.transform.Find("Exit/Text").GetComponent<Text>().text = Translation.GetText("exit");
        contents.transform.Find("Exit/Button/Text").GetComponent<Text>().text = Translation.GetText("exit");

        contents.transform.Find("Save/Text").GetComponent<Text>().text = Translation.GetText("save");
        contents.transform.Find("Save/Button/Text").GetComponent<Text>().text = Translation.GetText("save");

        contents.transform.Find("Help/Button/Text").GetComponent<Text>().text = Translation.GetText("select");

        contents.transform.Find("ChangeName/Text").GetComponent<Text>().text = Translation.GetText("change-name");
        contents.transform.Find("ChangeName/Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            Instance().ShowUsernameChangeModal(false);
        });
        contents.transform.Find("ChangeName/Button/Text").GetComponent<Text>().text = ManagerData.GetName(0);

        // Help is hidden on the China build and otherwise wired to ShowHelpModal.
        if (Game.instance.IsChinaBuild)
        {
            contents.transform.Find("Help").gameObject.SetActive(false);
        }
        else
        {
            contents.transform.Find("Help").gameObject.SetActive(true);

            Button helpButton = contents.transform.Find("Help/Button").GetComponent<Button>();
            helpButton.onClick.AddListener(() =>
            {
                Instance().ShowHelpModal();
            });

            contents.transform.Find("Help/Text").GetComponent<Text>().text = Translation.GetText("help");
        }

        // Support badge images are refreshed before the unread count is written onto the Help
        // button.
        UI.GetInstance().UpdateSupportBlobImages(true);


        // Unread Support Messages
        if (Game.instance.NumUnreadSupportMsgs > 0)
        {
            // The badge shows the unread count, and it is hidden when that count is zero.
            contents.transform.Find("Help/Button/HelpBlob").gameObject.SetActive(true);
            contents.transform.Find("Help/Button/HelpBlob/Text").GetComponent<Text>().text = Game.instance.NumUnreadSupportMsgs.ToString();
        }
        else
        {
            contents.transform.Find("Help/Button/HelpBlob").gameObject.SetActive(false);
        }

        Button submitBugButton = contents.transform.Find("SubmitBug/Button").GetComponent<Button>();
        submitBugButton.onClick.AddListener(() =>
        {
            Instance().showSubmitBugModal();
        });
        submitBugButton.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("submit-bug");
        contents.transform.Find("SubmitBug/Text").GetComponent<Text>().text = Translation.GetText("submit-bug");

        // A non-zero club id means a career is loaded. Debug rows and the data pack row are
        // hidden, Save shows and opens the save screen, Load stays hidden although its button is
        // wired, and Exit leaves through ExitGame.
        if (Game.GetCurrentUserClubID() != 0)
        {
            contents.transform.Find("MatchdayType").gameObject.SetActive(false);
            contents.transform.Find("ChangeClub").gameObject.SetActive(false);
            contents.transform.Find("ForceResults").gameObject.SetActive(false);
            contents.transform.Find("TrainingDebug").gameObject.SetActive(false);
            contents.transform.Find("DataPack").gameObject.SetActive(false);

            contents.transform.Find("Save").gameObject.SetActive(true);
            contents.transform.Find("Load").gameObject.SetActive(false);

            contents.transform.Find("Save/Button").GetComponent<Button>().onClick.AddListener(() =>
            {
                Instance().ShowSaveLoadModal(false);
            });

            contents.transform.Find("Load/Button").GetComponent<Button>().onClick.AddListener(() =>
            {
                Instance().ShowSaveLoadModal(true);
            });

            contents.transform.Find("Exit").gameObject.SetActive(true);
            contents.transform.Find("Exit/Button").GetComponent<Button>().onClick.AddListener(() =>
            {
                Instance().ExitGame();
            });

            contents.transform.Find("Save/Text").GetComponent<Text>().text = Translation.GetText("save");
            contents.transform.Find("Save/Button/Text").GetComponent<Text>().text = Translation.GetText("save");

        }
        else
        {
            // Without a club the exit row is hidden, and the data pack row shows the current pack
            // name and opens the chooser.
            contents.transform.Find("MatchdayType").gameObject.SetActive(false);
            contents.transform.Find("ChangeClub").gameObject.SetActive(false);
            contents.transform.Find("ForceResults").gameObject.SetActive(false);
            contents.transform.Find("TrainingDebug").gameObject.SetActive(false);
            contents.transform.Find("Exit").gameObject.SetActive(false);

            contents.transform.Find("DataPack").gameObject.SetActive(true);

            Button packButton = contents.transform.Find("DataPack/Button").GetComponent<Button>();
            packButton.transform.Find("Text").GetComponent<Text>().text = Game.instance.CurrentNamePackName;
            packButton.onClick.AddListener(() =>
            {
                Instance().ShowDataPackModal();
            });

            contents.transform.Find("DataPack/Text").GetComponent<Text>().text = Translation.GetText("data-packs");
        }
    }

    // FULLSCREEN MODAL - DISPLAYS THE SETTINGS GAMEOBJECT HERE
    public void ShowSettingsModal()
    {
        // IS NOT DESKTOP
        if (!Game.isDesktop)
        {
            // Mobile settings, mirroring the desktop version plus a rate-app row; desktop builds
            // are sent to ShowSettingsModalDesktop.
            GameObject modalPrefab = Resources.Load("Modals/SettingsModal") as GameObject;
            GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("settings"));

            if (newModal == null)
                return;

            settingsPanelActive = true;

            // Same rename as on desktop so the settings contents can be found by path.
            newModal.name = "SettingsModal";

            // CUSTOMER ID

            string customerID = PlayerPrefs.GetString(Constants.PLAYER_PREFS_SERVER_ID, string.Empty);

            if (!String.IsNullOrEmpty(customerID))
            {
                // Same hex formatting of the server id as the desktop settings.
                customerID = "#D" + Convert.ToString(Convert.ToInt32(customerID), 16).ToUpper() + "X";
            }

            newModal.transform.Find("TopPanel/CustomerID").GetComponent<Text>().text = customerID;

            GameObject contents = newModal.transform.Find("BottomPanel/SettingsContents").gameObject;
            GameObject langButton = contents.transform.Find("Language/Button").gameObject;

            langButton.GetComponent<Button>().onClick.AddListener(() =>
            {
                Instance().ShowLanguageModal();
            });

			// RESET UNUSED FEATURES
			contents.transform.Find("Tutorial").gameObject.SetActive(false);


            GameObject rateApp = contents.transform.Find("RateAppBtn/Button").gameObject;
            rateApp.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("rate-app");
            GameObject text = contents.transform.Find("RateAppBtn/Text").gameObject;
            text.transform.GetComponent<Text>().text = Translation.GetText("rate-app");
            contents.transform.Find("RateAppBtn").gameObject.SetActive(true);

            // From settings the rate prompt is forced, ignoring the disabled preference.
            rateApp.GetComponent<Button>().onClick.AddListener(() => {
                ShowRateAppModal(true);
            });

			contents.transform.Find("LinkDevice").gameObject.SetActive(false);
			contents.transform.Find("PlayCentre").gameObject.SetActive(false);

			// LANGUAGE

            string languageCode = Translation.GetSavedLanguage();
            contents.transform.Find("Language/Button/Text").GetComponent<Text>().text = Constants.AVAILABLE_LANGUAGES[languageCode];

            // SETTINGS SWITCHES

            contents.transform.Find("Music/Text").GetComponent<Text>().text = Translation.GetText("music");

            if (PlayerPrefs.GetInt(Constants.PLAYER_PREFS_MUSIC) == Constants.VALUE_MUSIC_OPTION_ON)
            {
                contents.transform.Find("Music/Button/Text").GetComponent<Text>().text = Translation.GetText("on");
                contents.transform.Find("Music/Button").GetComponent<Image>().color = Helpers.HexToColour("25B800FF");
            }
            else
            {
                contents.transform.Find("Music/Button/Text").GetComponent<Text>().text = Translation.GetText("off");
                contents.transform.Find("Music/Button").GetComponent<Image>().color = Helpers.HexToColour("FF0000FF");
            }

            contents.transform.Find("Music/Button").GetComponent<Button>().onClick.AddListener(() =>
            {
                Settings.ToggleMusic(contents.transform.Find("Music").gameObject);
            });

            if (PlayerPrefs.GetInt(Constants.PLAYER_PREFS_SFX) == 0) // ON
            {
                contents.transform.Find("SFX/Button/Text").GetComponent<Text>().text = Translation.GetText("on");
                contents.transform.Find("SFX/Button").GetComponent<Image>().color = Helpers.HexToColour("25B800FF");
            }
            else
            {
                contents.transform.Find("SFX/Button/Text").GetComponent<Text>().text = Translation.GetText("off");
                contents.transform.Find("SFX/Button").GetComponent<Image>().color = Helpers.HexToColour("FF0000FF");
            }
            contents.transform.Find("SFX/Button").GetComponent<Button>().onClick.AddListener(() =>
            {
                Settings.ToggleSFX(contents.transform.Find("SFX").gameObject);
            });

            if (PlayerPrefs.GetInt(Constants.PLAYER_PREFS_SHADOWS) == 0) // OFF
            {
                contents.transform.Find("Shadows/Button/Text").GetComponent<Text>().text = Translation.GetText("off");
                contents.transform.Find("Shadows/Button").GetComponent<Image>().color = Helpers.HexToColour("FF0000FF");
            }
            else
            {
                contents.transform.Find("Shadows/Button/Text").GetComponent<Text>().text = Translation.GetText("on");
                contents.transform.Find("Shadows/Button").GetComponent<Image>().color = Helpers.HexToColour("25B800FF");
            }
            contents.transform.Find("Shadows/Button").GetComponent<Button>().onClick.AddListener(() =>
            {
                Settings.ToggleShadows(contents.transform.Find("Shadows").gameObject);
            });

            contents.transform.Find("SFX/Text").GetComponent<Text>().text = Translation.GetText("sfx");
            contents.transform.Find("Shadows/Text").GetComponent<Text>().text = Translation.GetText("shadows");

            contents.transform.Find("Language/Text").GetComponent<Text>().text = Translation.GetText("language");
            contents.transform.Find("Tutorial/Text").GetComponent<Text>().text = Translation.GetText("tutorial");
            contents.transform.Find("Exit/Text").GetComponent<Text>().text = Translation.GetText("exit");
            contents.transform.Find("Exit/Button/Text").GetComponent<Text>().text = Translation.GetText("exit");

            contents.transform.Find("Save/Text").GetComponent<Text>().text = Translation.GetText("save");
            contents.transform.Find("Save/Button/Text").GetComponent<Text>().text = Translation.GetText("save");


            contents.transform.Find("Help/Button/Text").GetComponent<Text>().text = Translation.GetText("select");

            contents.transform.Find("ChangeName/Text").GetComponent<Text>().text = Translation.GetText("change-name");
            contents.transform.Find("ChangeName/Button").GetComponent<Button>().onClick.AddListener(() =>
            {
                Instance().ShowUsernameChangeModal(false);
            });
            contents.transform.Find("ChangeName/Button/Text").GetComponent<Text>().text = ManagerData.GetName(0);

            if (Game.instance.IsChinaBuild)
            {
                contents.transform.Find("Help").gameObject.SetActive(false);
            }
            else
            {
                contents.transform.Find("Help").gameObject.SetActive(true);

                Button helpButton = contents.transform.Find("Help/Button").GetComponent<Button>();
                helpButton.onClick.AddListener(() =>
                {
                    Instance().ShowHelpModal();
                });

                contents.transform.Find("Help/Text").GetComponent<Text>().text = Translation.GetText("help");
            }

            UI.GetInstance().UpdateSupportBlobImages(true);


            // Unread Support Messages
            if (Game.instance.NumUnreadSupportMsgs > 0)
            {
                contents.transform.Find("Help/Button/HelpBlob").gameObject.SetActive(true);
                contents.transform.Find("Help/Button/HelpBlob/Text").GetComponent<Text>().text = Game.instance.NumUnreadSupportMsgs.ToString();
            }
            else
            {
                contents.transform.Find("Help/Button/HelpBlob").gameObject.SetActive(false);
            }

            Button submitBugButton = contents.transform.Find("SubmitBug/Button").GetComponent<Button>();
            submitBugButton.onClick.AddListener(() =>
            {
                Instance().showSubmitBugModal();
            });
            submitBugButton.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("submit-bug");
            contents.transform.Find("SubmitBug/Text").GetComponent<Text>().text = Translation.GetText("submit-bug");

            // A loaded career gets Save and Exit handlers. The Exit row's visibility is not
            // changed in this branch, so it comes from the prefab.
            if (Game.GetCurrentUserClubID() != 0)
            {

                contents.transform.Find("MatchdayType").gameObject.SetActive(false);
                contents.transform.Find("ChangeClub").gameObject.SetActive(false);
                contents.transform.Find("ForceResults").gameObject.SetActive(false);
                contents.transform.Find("TrainingDebug").gameObject.SetActive(false);
                contents.transform.Find("DataPack").gameObject.SetActive(false);

                contents.transform.Find("Save").gameObject.SetActive(true);
                contents.transform.Find("Load").gameObject.SetActive(false);

                contents.transform.Find("Save/Button").GetComponent<Button>().onClick.AddListener(() =>
                {
                    Instance().ShowSaveLoadModal(false);
                });

                contents.transform.Find("Load/Button").GetComponent<Button>().onClick.AddListener(() =>
                {
                    Instance().ShowSaveLoadModal(true);
                });

                contents.transform.Find("Exit/Button").GetComponent<Button>().onClick.AddListener(() =>
                {
                    Instance().ExitGame();
                });

                contents.transform.Find("Save/Text").GetComponent<Text>().text = Translation.GetText("save");
                contents.transform.Find("Save/Button/Text").GetComponent<Text>().text = Translation.GetText("save");
            }
            else
            {
                contents.transform.Find("MatchdayType").gameObject.SetActive(false);
                contents.transform.Find("ChangeClub").gameObject.SetActive(false);
                contents.transform.Find("ForceResults").gameObject.SetActive(false);
                contents.transform.Find("TrainingDebug").gameObject.SetActive(false);

                // With no career loaded, Exit quits the application instead of reloading the
                // scene.
                contents.transform.Find("Exit/Button").GetComponent<Button>().onClick.AddListener(() =>
                {
                    Application.Quit();
                });

                contents.transform.Find("DataPack").gameObject.SetActive(true);

                Button packButton = contents.transform.Find("DataPack/Button").GetComponent<Button>();
                packButton.transform.Find("Text").GetComponent<Text>().text = Game.instance.CurrentNamePackName;
                packButton.onClick.AddListener(() =>
                {
                    Instance().ShowDataPackModal();
                });

                contents.transform.Find("DataPack/Text").GetComponent<Text>().text = Translation.GetText("data-packs");
            }
        }
        else // A DESKTOP IS DETECTED!
        {
            // Desktop builds get the desktop layout instead.
            ShowSettingsModalDesktop();
        }
    }

    // EXIT GAME

    public void ExitGame()
    {
        // close modal

        Instance().CloseModal();

        // show panel
        GameObject.Find("OverlayCanvas").transform.Find("LoadSpinner").gameObject.SetActive(true);

        // Closes the top modal, then uses the same logo choice as ChangeLanguage: one application
        // identifier gets the game name as text, the others the image logo.
        if (Application.identifier == "com.jallevik.sm2018")
        {
            GameObject.Find("OverlayCanvas").transform.Find("LoadSpinner/LoadingPanel/ChinaLogo").GetComponent<Text>().text = Game.GameName;
            GameObject.Find("OverlayCanvas").transform.Find("LoadSpinner/LoadingPanel/ChinaLogo").gameObject.SetActive(true);
        }
        else
        {
            GameObject.Find("OverlayCanvas").transform.Find("LoadSpinner/LoadingPanel/Logo").gameObject.SetActive(true);
        }

        // The loading caption is written before the reload starts.
        TranslateLoading();

        // kick off coroutines

        StartCoroutine(ExecuteExitCode());
    }

    /// <summary>
    /// Teardown like ExecuteChangeLanguage but without reloading translations. After one second the
    /// game container and static caches are cleared and the scene is loaded again.
    /// </summary>
    static IEnumerator ExecuteExitCode()
    {
        yield return new WaitForSeconds(1);

        GameObject gameContainer = GameObject.Find("GameContainer").gameObject;
        // The singleton is nulled before its container is destroyed, as in the language reload.
        Game.instance = null;
        Destroy(gameContainer);
        
        UI.screens.Clear();
        UI.bottomBars.Clear();
        ImageController.Clear();
        Constants.runOnce = true;
        Transfers.ResetTransferData();
        Save.currentSlot = -1;

        SceneManager.UnloadSceneAsync("SP_Generated_Scene");

        SceneManager.LoadScene("SP_Generated_Scene");
        yield return null;
    }

    // USED BY SETTINGS
    private void ToggleMusic()
    {
        // Flips the music preference and repaints the Music switch inside the settings modal,
        // found by name under the backdrop, then asks AudioController to load the menu background
        // music.
        if (PlayerPrefs.GetInt(Constants.PLAYER_PREFS_MUSIC) == Constants.VALUE_MUSIC_OPTION_ON)
        {
            GameObject contents = activeModalPanel.transform.Find("SettingsModal/BottomPanel/SettingsContents").gameObject;

            contents.transform.Find("Music/Button/Text").GetComponent<Text>().text = Translation.GetText("off");
            contents.transform.Find("Music/Button").GetComponent<Image>().color = Helpers.HexToColour("FF0000FF");
            PlayerPrefs.SetInt(Constants.PLAYER_PREFS_MUSIC, Constants.VALUE_MUSIC_OPTION_OFF);
        }
        else
        {
            GameObject contents = activeModalPanel.transform.Find("SettingsModal/BottomPanel/SettingsContents").gameObject;

            contents.transform.Find("Music/Button/Text").GetComponent<Text>().text = Translation.GetText("on");
            contents.transform.Find("Music/Button").GetComponent<Image>().color = Helpers.HexToColour("25B800FF");
            PlayerPrefs.SetInt(Constants.PLAYER_PREFS_MUSIC, Constants.VALUE_MUSIC_OPTION_ON);
        }
        GameObject.Find("AudioController").GetComponent<AudioController>().LoadBackgroundMusic(AudioController.SoundToPlay.MENU_BACKGROUND);
    }

    private void ToggleSFX()
    {
        // Flips the SFX preference between the ON and OFF constants and repaints the SFX switch in
        // the settings modal found under the backdrop.
        if (PlayerPrefs.GetInt(Constants.PLAYER_PREFS_SFX) == Constants.VALUE_SFX_OPTION_ON)
        {
            GameObject contents = activeModalPanel.transform.Find("SettingsModal/BottomPanel/SettingsContents").gameObject;

            contents.transform.Find("SFX/Button/Text").GetComponent<Text>().text = Translation.GetText("off");
            contents.transform.Find("SFX/Button").GetComponent<Image>().color = Helpers.HexToColour("FF0000FF");
            PlayerPrefs.SetInt(Constants.PLAYER_PREFS_SFX, Constants.VALUE_SFX_OPTION_OFF);
        }
        else
        {
            GameObject contents = activeModalPanel.transform.Find("SettingsModal/BottomPanel/SettingsContents").gameObject;

            contents.transform.Find("SFX/Button/Text").GetComponent<Text>().text = Translation.GetText("on");
            contents.transform.Find("SFX/Button").GetComponent<Image>().color = Helpers.HexToColour("25B800FF");
            PlayerPrefs.SetInt(Constants.PLAYER_PREFS_SFX, Constants.VALUE_SFX_OPTION_ON);
        }
    }

    public GameObject ShowAssignScoutModal()
    {
        // Returns the scouting assignment modal, or null if refused, for the caller to fill.
        if (Game.isDesktop)
        {
            GameObject modalPrefab = Resources.Load("AssignScoutModal_Desktop") as GameObject;
            GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("scouting-assignment"));

            return newModal;
        }
        else
        {
            GameObject modalPrefab = Resources.Load("Modals/AssignScoutModal") as GameObject;
            GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("scouting-assignment"));

            return newModal;
        }

    }

    public void ShowLevelUpModal(int managerLevel)
    {
        // Level-up reward screen for managerLevel: a cash injection based on the level and the
        // club's league reputation, club points from the reward table, and the level's badge
        // image.
        GameObject modalPrefab = Resources.Load("Modals/LevelupModal") as GameObject;
        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("congratulations"));
        if (newModal == null)
            return;

        if (newModal.transform.Find("TopPanel/CloseBtn") != null)
        {
            newModal.transform.Find("TopPanel/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
            {
                CloseModal();
            });
        }

        newModal.transform.Find("BottomPanel/RewardsPanel/RewardsTopBar/RewardsText").GetComponent<Text>().text = Translation.GetText("rewards");

        GameObject modalText = newModal.transform.Find("BottomPanel/Text").gameObject;
        GameObject cashPrize = newModal.transform.Find("BottomPanel/RewardsPanel/CashBox/CashAmount").gameObject;
        GameObject clubPointsPrize = newModal.transform.Find("BottomPanel/RewardsPanel/PointsBox/ClubPointsAmount").gameObject;

        if(Game.instance.IsChinaBuild)
        {
            // The China build swaps the club point icon for a sprite from ChinaShop.
            newModal.transform.Find("BottomPanel/RewardsPanel/PointsBox/Clubpoint").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/clubpoint");
        }

        newModal.transform.Find("BottomPanel/Text").GetComponent<Text>().text = Translation.GetText("rewards");
        modalText.GetComponent<Text>().text = Translation.TemplateReplace(Translation.GetText("manager-level-unlocked"), new Dictionary<string, string>(){ { "Manager Level", Translation.GetText("manager-level") }, { "Number", managerLevel.ToString() }});

        int clubid = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
        // CONST_MANAGER_LEVEL_REWARDS is indexed by the level itself, so it needs an entry at
        // managerLevel.
        ManagerLevelReward rewardInfo = Constants.CONST_MANAGER_LEVEL_REWARDS[managerLevel];

        // The cash amount comes from GetManagerLevelCashReward with the club's league reputation,
        // formatted as a long value.
        cashPrize.GetComponent<Text>().text =
            Translation.TemplateReplace(
                Translation.GetText("injection-amount"),
                new Dictionary<string, string>(){{ "Amount", Helpers.GetLongValueText(Helpers.GetManagerLevelCashReward(managerLevel, Club.GetClubsLeagueReputation(clubid)), true) }}
            );

        clubPointsPrize.GetComponent<Text>().text = Translation.TemplateReplace(Translation.GetText("number-of-club-points"), new Dictionary<string, string>(){{ "Number", rewardInfo.ClubPoints.ToString() }});

        // The badge sprite path is built from the level number; level 7 loads
        // Managerlevels/managerlevel7.
        newModal.transform.Find("BottomPanel/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("Managerlevels/managerlevel" + managerLevel);
    }

    // FULLSCREEN MODAL
    public void ShowFacilityUpgradeModal(GameObject unlockable)
    {
        // Shows a facility upgrade from the FacilityUnlockable on unlockable: translated name and
        // description, current level and benefits through RefreshFacilityUpgradeModal, the club
        // point cost and an optional image.
        GameObject modalPrefab = null;

        FacilityUnlockable facilityUnlockable = unlockable.GetComponent<FacilityUnlockable>();

        if (Game.isDesktop)
        {
            modalPrefab = Resources.Load("FacilityUpgradeModal_Desktop") as GameObject;
        }
        else
        {
            modalPrefab = Resources.Load("Modals/FacilityUpgradeModal") as GameObject;
        }

        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText(facilityUnlockable.Name));

        if (newModal == null)
            return;

        newModal.transform.Find("BottomPanel/FacilityDesc").GetComponent<Text>().text = Translation.GetText(facilityUnlockable.Description);
        newModal.transform.Find("BottomPanel/Panel (1)/BenefitsTitle").GetComponent<Text>().text = Translation.GetText("benefits");

        // The new modal is passed in directly, so the refresh does not have to find it by path.
        RefreshFacilityUpgradeModal(facilityUnlockable.ID, newModal);

        // A cost of one uses its own singular text; any other cost fills the number template.
        if (facilityUnlockable.Cost == 1)
        {
            newModal.transform.Find("BottomPanel/UpgradeBtn/Text").GetComponent<Text>().text = Translation.GetText("one-club-point");
        }
        else
        {
            newModal.transform.Find("BottomPanel/UpgradeBtn/Text").GetComponent<Text>().text = Translation.TemplateReplace(
                Translation.GetText("number-of-club-points"),
                new Dictionary<string, string>(){{"Number", facilityUnlockable.Cost.ToString()}}
            );
        }

        // Without an image on the unlockable, the prefab's image stays.
        if (facilityUnlockable.image != null) {
            newModal.transform.Find("BottomPanel/Image").GetComponent<Image>().sprite = facilityUnlockable.image;
        }
    }

    // FULLSCREEN MODAL
    public void RefreshFacilityUpgradeModal(int id, GameObject modal = null)
    {
        // Redraws level, lock state and benefits for facility id. Without a modal argument it
        // looks up the open upgrade modal by its clone path under OverlayCanvas, so it can refresh
        // the visible modal after an upgrade.
        string desktopString = string.Empty;

        if (Game.isDesktop)
        {
            desktopString = "_Desktop";
        }

        GameObject overlayCanvas = GameObject.Find("OverlayCanvas");

        modal = modal != null ? modal : overlayCanvas.transform.Find("ModalPanel(Clone)/FacilityUpgradeModal" + desktopString + "(Clone)").gameObject;

        if (modal != null)
        {
            FacilityUnlockable unlockable = Facilities.GetFacilityUnlockable(id);
            int tree = Facilities.GetFacilityTree(id);
            string branch = Facilities.GetFacilityBranch(id);
            int level = Facilities.GetFacilityLevel(id);
            int numLevels = Facilities.GetFacilityNumLevels(id);

            int highestFullyUnlockedTier = Facilities.GetHighestFullyUnlockedFacilityTier(tree, branch);

            // A tier unlocks once the tier below is complete: with tier 2 fully unlocked, tiers up
            // to 3 drop the lock overlay.
            if (unlockable.Tier <= highestFullyUnlockedTier + 1)
            {
                modal.transform.Find("BottomPanel/Locked").gameObject.SetActive(false);
            }

            // Level 0 shows no level label; level 2 of 5 shows the facilities-level text with 2,
            // and the counter reads 2/5.
            modal.transform.Find("BottomPanel/Panel (3)/Text").GetComponent<Text>().text = level > 0 ? (Translation.GetText("facilities-level") + " " + level) : string.Empty;

            modal.transform.Find("BottomPanel/Image (1)/Text").GetComponent<Text>().text = level + "/" + numLevels;

            // NoBorder is hidden once the level is above 0.
            if (level > 0)
            {
                modal.transform.Find("BottomPanel/NoBorder").gameObject.SetActive(false);
            }

            // The benefits text is built for the current level.
            string benefits = Facilities.GetFacilityBenefitsString(unlockable, level, false);

            modal.transform.Find("BottomPanel/Benefits").GetComponent<Text>().text = benefits;
        }
    }

    // FULLSCREEN MODAL
    public void ShowTrainingDrillModal(int trainingDrillId)
    {
        // Explains a training drill. Basic drills list their attributes and always show level 1,
        // unlocked; other drills read their benefits from the player training facility that
        // unlocks them.
        GameObject modalPrefab = Resources.Load("Modals/TrainingDrillModal") as GameObject;
        GameObject newModal = DisplayModal(modalPrefab, TrainingDrills.getDrillName(trainingDrillId));

        if (newModal == null)
            return;

        newModal.transform.Find("BottomPanel/BenefitsTitle").GetComponent<Text>().text = Translation.GetText("benefits");

        string benefits = string.Empty;

        if (TrainingDrills.IsBasicDrill(trainingDrillId))
        {
            benefits += " •\uFEFF " + TrainingScreen.getDrillAttributesString(trainingDrillId);

            newModal.transform.Find("BottomPanel/Panel (3)/Text").GetComponent<Text>().text = Translation.GetText("facilities-level") + " 1";

            newModal.transform.Find("BottomPanel/Locked").gameObject.SetActive(false);
        }
        else
        {
            // Looks the facility up in the player training tree only.
            FacilityTree tech = Constants.CONST_FACILITY_TECH_TREES[Constants.CONST_FACILITY_BRANCH_IDX_PLAYER_TRAINING];

            int facilityId = TrainingDrills.Drill2FacilityID(trainingDrillId);

            FacilityUnlockable facilityUnlockable = Facilities.GetFacilityUnlockable(facilityId, tech);

            int facilityLevel = Facilities.GetFacilityLevel(facilityId);
            int numLevels = Facilities.GetFacilityNumLevels(facilityId);

            if (facilityUnlockable.Benefits != null)
            {
                foreach (FacilityBenefit benefit in facilityUnlockable.Benefits)
                {
                    // Increase reads +1 at level 0 or 1 and +1-N above that; level 3 gives +1-3.
                    benefits += Translation.TemplateReplace(
                        Translation.GetText(benefit.TemplateText),
                        new Dictionary<string, string>()
                        {
                            { "Beneficiary", Translation.GetText(benefit.Beneficiary) },
                            { "Increase", "+" + 1 + (facilityLevel > 1 ? "-" + facilityLevel : string.Empty)}
                        }
                    );

                    benefits += System.Environment.NewLine;
                }
            }

            // Level 0 shows the locked label and keeps the lock overlay.
            newModal.transform.Find("BottomPanel/Panel (3)/Text").GetComponent<Text>().text = (facilityLevel > 0 ? Translation.GetText("facilities-level") + " " + facilityLevel : Translation.GetText("locked"));

            if (facilityLevel > 0)
            {
                newModal.transform.Find("BottomPanel/Locked").gameObject.SetActive(false);
            }
        }

        newModal.transform.Find("BottomPanel/Benefits").GetComponent<Text>().text = benefits;
        newModal.transform.Find("BottomPanel/Image").GetComponent<Image>().sprite = TrainingDrills.GetDrillSprite(trainingDrillId);

    }

    // FULLSCREEN MODAL
    public void ShowDataPackModal(bool showCloseBtn = true)
    {
        // Data pack chooser: a wait message (or the server error text when offline), bug report
        // and info links and an explanation, with the pack list requested from Game last.
        // showCloseBtn false hides the close button so the choice cannot be skipped that way.
        GameObject modalPrefab = Resources.Load("Modals/DataPackModal") as GameObject;
        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("choose-data-pack"));

        if (newModal == null)
            return;

        GameObject pleaseWait = newModal.transform.Find("BottomPanel/PleaseWaitText").gameObject;
        pleaseWait.GetComponent<Text>().text = Translation.GetText("please-wait");
        pleaseWait.SetActive(true);

        // The offline case replaces the wait text with the server error.
        if (Game.ShowOffineText)
        {
            pleaseWait.GetComponent<Text>().text = Translation.GetText("error-server");
        }

        // Desktop widens the scrollbar, and later raises the list's minimum height.
        if (Game.isDesktop)
        {
            GameObject scrollbar = newModal.transform.Find("BottomPanel/ScrollView/Scrollbar").gameObject;
            RectTransform rect = scrollbar.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(1100f, 10f);
        }

        GameObject packReport = newModal.transform.Find("BottomPanel/ReportPack").gameObject;
        packReport.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("bug-report"); //report pack
        packReport.GetComponent<Button>().onClick.AddListener(() =>
        {
            // Report closes every modal, this one included, before opening the bug form.
            CloseAllModals();
            showSubmitBugModal();
        });

        newModal.transform.Find("BottomPanel/FooterText").GetComponent<Text>().text = Translation.TemplateReplace(
            Translation.GetText("data-pack-info-link"),
            new Dictionary<string, string>()
            {
                { "Click here", Translation.GetText("click-here") },
                { "Data Packs", Translation.GetText("data-packs") }
            }
        );
        newModal.transform.Find("BottomPanel/FooterText").gameObject.SetActive(true);

        Button footerButton = newModal.transform.Find("BottomPanel/FooterText").GetComponent<Button>();
        // Old listeners are removed so the footer only opens the data pack page.
        footerButton.onClick.RemoveAllListeners();
        footerButton.onClick.AddListener(() =>
        {
            Application.OpenURL("https://www.game-site.example/data-packs/");
        });



        // The description joins three translated templates with line breaks.
        GameObject descriptionBox = newModal.transform.Find("BottomPanel/Description").gameObject;
        descriptionBox.SetActive(true);
        descriptionBox.transform.Find("Text").GetComponent<Text>().text =

            Translation.TemplateReplace(
                Translation.GetText("data-pack-info1"),
                new Dictionary<string, string>()
                {
                    { "Soccer Manager", "Soccer Manager" }
                }
            ) + System.Environment.NewLine +

            Translation.TemplateReplace(
                Translation.GetText("data-pack-info2"),
                new Dictionary<string, string>()
                {
                    { "Soccer Manager", "Soccer Manager" },
                    { "Data Pack", Translation.GetText("datapack") }
                }
            ) + System.Environment.NewLine +

            Translation.TemplateReplace(
                Translation.GetText("data-pack-info3"),
                new Dictionary<string, string>()
                {
                    { "Data Pack", Translation.GetText("datapack") }
                }
            );

        descriptionBox.transform.Find("Link/Text").GetComponent<Text>().text = Translation.GetText("community-data-packs");

        // Link
        Button forumButton = descriptionBox.transform.Find("Link").GetComponent<Button>();

        forumButton.onClick.AddListener(() =>
        {
            Application.OpenURL("https://www.game-site.example/community-data-packs.php");
        });

        if (Game.isDesktop)
        {
            newModal.transform.Find("BottomPanel/ScrollView").GetComponent<LayoutElement>().minHeight = 1100f;
        }

        // The close button is hidden after DisplayModal wired it.
        if (showCloseBtn == false)
        {
            newModal.transform.Find("TopPanel/CloseBtn").gameObject.SetActive(false);
        }



        // Requested after all placeholders exist.
        Game.instance.GetNamePackList();
    }

    // FULLSCREEN MODAL
    public void ShowHelpModal()
    {
        // Reuses an open SubmitBugModal instance found by name, or opens a new one, and then
        // initialises its Help component with the bug and ticket views and the shared HelpModel.
        GameObject newModal = null;

        if (GameObject.Find("SubmitBugModal(Clone)") == null)
        {
            GameObject modalPrefab = null;

            if (Game.isDesktop)
            {
                modalPrefab = Resources.Load("SubmitBugModal_Desktop") as GameObject;
            }
            else
            {
                modalPrefab = Resources.Load("Modals/SubmitBugModal") as GameObject;
            }

            newModal = DisplayModal(modalPrefab, Translation.GetText("help"));

            if (newModal == null)
                return;
        }
        else
        {
            newModal = GameObject.Find("SubmitBugModal(Clone)");
        }

        // Runs for both new and reused instances, so Init is called again on reuse.
        newModal.GetComponent<Help>().Init(
            newModal.transform.Find("BottomPanel/ScrollView").GetComponent<HelpSubmitBugView>(),
            newModal.transform.Find("BottomPanel/SupportTicketView").GetComponent<HelpSupportTicketView>(),
            HelpModel.GetInstance());
    }

    public void ShowHelpText(GameObject modal, int select)
    {
        // Switches the help modal into FAQ mode for category select. It loads the help JSON from
        // Resources, hides the category buttons, clones a question row and an answer row per
        // matching paragraph, and wires a back button that removes the clones.
        string strTextAsset = Resources.Load<TextAsset>("help").text;

        helpData helpData = JsonUtility.FromJson<helpData>(strTextAsset);


        GameObject backBtn = modal.transform.Find("BottomPanel/backBtn").gameObject;
        backBtn.SetActive(true);
        modal.transform.Find("BottomPanel/BtnContainer").gameObject.SetActive(false);
        modal.transform.Find("BottomPanel/FAQContainer").gameObject.SetActive(true);

        GameObject FAQ = modal.transform.Find("BottomPanel/FAQContainer/ScrollViewFAQ/FAQ").gameObject;

        GameObject Q = FAQ.transform.Find("Question").gameObject;
        GameObject A = FAQ.transform.Find("Answer").gameObject;

        // The Q and A templates stay hidden; only clones are shown.
        Q.SetActive(false);
        A.SetActive(false);

        // Back re-enables the FAQ children, destroys everything tagged HelpOptions (the clones
        // made below) and restores the category view.
        backBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            //CRUCIAL TO DESTROY ANSWER INSTANCES!

            foreach (Transform child in FAQ.transform)
            {
                child.gameObject.SetActive(true);
            }

            GameObject[] objs = GameObject.FindGameObjectsWithTag("HelpOptions");

            foreach (GameObject obj in objs)
            {
                Destroy(obj);
            }

            modal.transform.Find("BottomPanel/BtnContainer").gameObject.SetActive(true);
            modal.transform.Find("BottomPanel/FAQContainer").gameObject.SetActive(false);
            Q.SetActive(false);
            A.SetActive(false);
            backBtn.SetActive(false);
        });

        // get paragraphs where dataID matches the selected
        IEnumerable<paragraph> paragraphList = helpData.array.Where(p => p.dataID == select);

        foreach (paragraph paragraph in paragraphList)
        {
            GameObject newQ = Instantiate(Q);
            // Assigning parent keeps world position, so the local scale is reset to 1 afterwards.
            newQ.transform.parent = FAQ.transform;
            newQ.transform.localScale = new Vector3(1, 1, 1);
            // The tag marks the clone for removal by the back button.
            newQ.tag = "HelpOptions";

            GameObject newA = Instantiate(A);
            newA.transform.parent = FAQ.transform;
            newA.transform.localScale = new Vector3(1, 1, 1);
            newA.tag = "HelpOptions";

            // Only the question is activated; its answer starts hidden.
            newQ.SetActive(true);

            newQ.name = "Q:" + paragraph.paragraphID;
            newA.name = "A:" + paragraph.paragraphID;

            // Older product labels in the text are replaced with newer ones before display.
            string str = paragraph.paragraphText.Replace("SM16", "SM18");
            str = str.Replace("Soccer Manager 16", "Soccer Manager 18");

            // Each paragraph holds the question before the <faqa> marker and the answer after it.
            // Without the marker, strArray has one element and reading index 1 throws.
            string[] strArray = str.Split(new string[] { "<faqa>" }, StringSplitOptions.None);

            strArray[0] = strArray[0].Replace("<faqq>", string.Empty);
            strArray[0] = strArray[0].Replace("<br />", string.Empty);

            newQ.transform.Find("Text").GetComponent<Text>().text = strArray[0];
            newA.GetComponent<Text>().text = strArray[1];

            newQ.GetComponent<Button>().onClick.AddListener(() =>
            {
                // Tapping a question shows or hides its answer.
                newA.SetActive(!newA.activeSelf);
            });
        }
    }

    public void ShowUsernameChangeModal(bool startGame)
    {
        // With startGame true it shows the welcome name entry for a new game, with the game name
        // put into the welcome template; otherwise it shows the plain change-name modal. Both set
        // the confirm label.
        GameObject newModal = null;

        // IF A NEW GAME, SHOW A SPECIAL USERNAME INPUT MODAL
        if (startGame)
        {
            string value = Translation.GetText("welcome-message");
            // The year text is stripped from the welcome message before the template is filled.
            value = value.Replace("2018", string.Empty);

            GameObject modalPrefab = null;

            if (Game.isDesktop)
            {
                modalPrefab = Resources.Load("UsernameModal_Desktop") as GameObject;
            }
            else
            {
                modalPrefab = Resources.Load("Modals/UsernameModal") as GameObject;
            }

            string title = Translation.TemplateReplace(value, new Dictionary<string, string>() { { "Soccer Manager", Game.GameName } });

            newModal = DisplayModal(modalPrefab, title);

            if (newModal == null)
                return;

            // UsernameModal

            newModal.transform.Find("BottomPanel/ScrollView/InfoPanel/WelcomeMsg").GetComponent<Text>().text = Translation.TemplateReplace(value, new Dictionary<string, string>() { { "Soccer Manager", Game.GameName } });
            newModal.transform.Find("BottomPanel/ScrollView/InfoPanel/Text").GetComponent<Text>().text = Translation.GetText("enter-name-text");

            // The close button is shown on the new-game variant.
            newModal.transform.Find("TopPanel/CloseBtn").gameObject.SetActive(true);
        }
        // OTHERWISE SHOW THE STANDARD USERNAME CHANGE MODAL
        else
        {
            GameObject modalPrefab = null;

            if (Game.isDesktop)
            {
                modalPrefab = Resources.Load("ChangeNameModal_Desktop") as GameObject;
            }
            else
            {
                modalPrefab = Resources.Load("Modals/ChangeNameModal") as GameObject;
            }

            newModal = DisplayModal(modalPrefab, Translation.GetText("change-name"));

            if (newModal == null)
                return;

            // ChangeNameModal
            newModal.transform.Find("BottomPanel/ScrollView/InfoPanel/Text").GetComponent<Text>().text = Translation.GetText("enter-name-title");
        }

        // Both prefabs must share the InfoPanel/InputField/ConfirmUsernameBtn path.
        newModal.transform.Find("BottomPanel/ScrollView/InfoPanel/InputField/ConfirmUsernameBtn/Text").GetComponent<Text>().text = Translation.GetText("confirm");
    }

    public void showSubmitBugModal()
    {
        // Bug form whose prompt states the maximum report size from CONST_MAX_BUG_REPORT_SIZE.
        GameObject modalPrefab = Resources.Load("Modals/SubmitBugModal") as GameObject;
        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("bug-report"));

        if (newModal == null)
            return;

        string enterBugDescTxt = Translation.TemplateReplace(
                                    Translation.GetText("enter-bug-description"),
                                    new Dictionary<string, string>(){{"Number", Constants.CONST_MAX_BUG_REPORT_SIZE.ToString()}}
                                 );

        newModal.transform.Find("BottomPanel/ScrollView/InfoPanel/Text").GetComponent<Text>().text = enterBugDescTxt;
        newModal.transform.Find("BottomPanel/ScrollView/InfoPanel/InputField/SubmitBtn/Text").GetComponent<Text>().text = Translation.GetText("confirm");
    }

    // FULLSCREEN MODAL
    public void showManagerTraitModal(int selectedTrait)
    {
        // Shows the selected trait's name and description.
        GameObject modalPrefab = Resources.Load("Modals/ManagerTraitModal") as GameObject;
        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("manager-traits"));

        if (newModal == null)
            return;

        GameObject trait = newModal.transform.Find("BottomPanel/TraitName").gameObject;
        GameObject traitImage = newModal.transform.Find("BottomPanel/TraitImage").gameObject;
        GameObject traitDesc = newModal.transform.Find("BottomPanel/TraitDesc").gameObject;
        GameObject traitBenefit = newModal.transform.Find("BottomPanel/TraitBenefit").gameObject;

        trait.GetComponent<Text>().text = ManagerTraitData.getName(selectedTrait);
        traitDesc.GetComponent<Text>().text = ManagerTraitData.getDescription(selectedTrait);
    }

    // FULLSCREEN MODAL
    public void ShowMatchReportModal(MatchReportScreenStackOpts matchReportOpts)
    {
        // Opens the match report and draws the fixture from the options.
        GameObject modalPrefab = null;

        if (!Game.isDesktop)
        {
            modalPrefab = Resources.Load("Modals/MatchReportModal") as GameObject;
        }
        else
        {
            modalPrefab = Resources.Load("MatchReportModal_Desktop") as GameObject;
        }

        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("MatchReport"));


        if (newModal == null)
            return;

        // The screen is initialised before the fixture is drawn.
        newModal.GetComponent<MatchReportScreen>().InitMatchReportScreen();
        newModal.GetComponent<MatchReportScreen>().DrawMatchReport(matchReportOpts.fixture);
    }

    // Shows the Team Instructions modal
    // FULLSCREEN MODAL
    public void ShowTeamInstructionsModal()
    {
        // Only opens the team instructions prefab; nothing is filled here.
        GameObject modalPrefab = Resources.Load("Modals/TeamInstructionsModal") as GameObject;
        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("team-instructions"));

        if (newModal == null)
            return;

    }

    public void ShowSaveLoadModal(bool isLoadGame, bool isNewGame = false)
    {
        // Opens the save/load screen. SaveLoadScreen is set to its load or save mode and new-game
        // flag and then draws its slots; modalPanelActive is cleared afterwards.
        GameObject modalPrefab = Resources.Load("Modals/SaveLoadModal") as GameObject;
        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("save-load-game"));

        if (newModal == null)
            return;

        SaveLoadScreen.init(isNewGame, isLoadGame);

        SaveLoadScreen.instance.drawSaveSlots();

        modalPanelActive = false;
    }

    public bool IsSaveLoadModalActive()
    {
        // True if any open modal's name contains SaveLoadModal, which matches the clone name of
        // the prefab.
        bool active = false;

        foreach (GameObject go in activeModals)
        {
            if (go.name.Contains("SaveLoadModal"))
            {
                active = true;
                break;
            }
        }

        return active;
    }

    // WE DISPLAY THE INBOX MESSAGE HERE FROM THE BASE MODAL AND THE CALL IS SHOWN IN INBOX SCREEN
    public GameObject showInboxMessageModal()
    {
        // Returns the message modal for the inbox screen to fill; its clone name is what
        // CloseInboxMessageModal looks for.
        if (Game.isDesktop)
        {
            GameObject modalPrefab = Resources.Load("InboxMessageModal_Desktop") as GameObject;
            GameObject newModal = DisplayModal(modalPrefab, "Message");

            return newModal;
        }
        else
        {
            GameObject modalPrefab = Resources.Load("Modals/InboxMessageModal") as GameObject;
            GameObject newModal = DisplayModal(modalPrefab, "Message");

            return newModal;
        }


    }

    public void showLeagueSelectModal()
    {
        // One row per chosen country, each holding a button for every season league of that
        // country. A button draws its league table, aligns the competition menu and closes the
        // modal.
        GameObject modalPrefab = Resources.Load("Modals/LeagueSelectModal") as GameObject;
        GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("league-select"));

        if (newModal == null)
            return;

        GameObject scrollView = newModal.transform.Find("BottomPanel/ScrollView/Container").gameObject;
        GameObject countryRow = scrollView.transform.Find("ChosenCountry").gameObject;

        List<int> chosenCountries = Game.instance.ChosenCountries;
        List<League> leagues = Game.instance.g_season.Leagues;

        foreach (int assocID in chosenCountries)
        {
            GameObject newCountryRow = Instantiate(countryRow);
            newCountryRow.transform.SetParent(scrollView.transform);
            newCountryRow.transform.localScale = countryRow.transform.localScale;

            newCountryRow.SetActive(true);

            newCountryRow.transform.Find("CountryDetails/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(assocID));
            newCountryRow.transform.Find("CountryDetails/Text").GetComponent<Text>().text = CountryData.GetName(assocID);

            GameObject leagueButton = newCountryRow.transform.Find("Leagues/LeagueBtn").gameObject;

            for (int i = 0; i < leagues.Count; i++)
            {
                // league is a local inside the loop, so each button's listener keeps its own
                // league.
                League league = leagues[i];

                string imageName = Game.instance.g_LeagueData[league.LeagueDataID].PhotoFilename;

                // Only leagues whose association matches the row's country get a button.
                if (assocID == leagues[i].AssocID) // for loop to get league table for chosen country and display for manager league
                {
                    GameObject newLeagueRow = Instantiate(leagueButton);
                    newLeagueRow.transform.SetParent(newCountryRow.transform.Find("Leagues"));
                    newLeagueRow.transform.localScale = leagueButton.transform.localScale;

                    newLeagueRow.SetActive(true);

                    newLeagueRow.transform.Find("Text").GetComponent<Text>().text = LeagueData.GetName(league.LeagueDataID);

                    // An empty file name loads the default league image instead of requesting one.
                    if (imageName.Length == 0)
                    {
                        Game.instance.LoadDefaultImage(Constants.LEAGUE_CACHE_PATH, newLeagueRow.transform.Find("LeagueBadge").GetComponent<Image>());
                    }
                    else
                    {
                        StartCoroutine(Game.instance.LoadImage(Helpers.GetLeagueImageUrl(imageName), imageName, newLeagueRow.transform.Find("LeagueBadge").GetComponent<Image>(), Game.instance.cachedLeagueImages, Constants.PLAYER_PREFS_LEAGUE_IMAGE_CACHE, Constants.LEAGUE_CACHE_PATH));
                    }

                    newLeagueRow.GetComponent<Button>().onClick.AddListener(() => {
                        UI.GetInstance().leagueTablesScreen.drawLeagueTablesScreen(league.LeagueDataID);
                        UI.GetInstance().ChangeCompMenuToMatchCountry(league.AssocID, league.LeagueDataID);

                        // Closes after the table and menu have been updated.
                        CloseModal();
                    });
                }
            }
        }

    }

    public void showXPToast(string reason, int points)
    {
        // XP toast shown through the modal stack, skipped while debug tools are processing; it
        // closes itself after 2.5 s.
        if (!Game.instance.DEBUG_TOOLS_PROCESSING)
        {
            GameObject modalPrefab = Resources.Load("Modals/XPToast") as GameObject;
            GameObject newModal = DisplayModal(modalPrefab, Translation.GetText("manager-points"));

            if (newModal == null)
                return;

            newModal.transform.Find("Text").GetComponent<Text>().text = "+" + points + " " + Translation.GetText("manager-points");

            // The timer closes whatever modal is on top when it fires, which is the toast only if
            // nothing was opened after it.
            StartCoroutine(closeModalAfterTime(newModal, 2.5f));
        }
    }

    /// <summary>
    /// Waits delay seconds and then calls CloseModal, which removes the top of the stack unless a
    /// server request is pending.
    /// </summary>
    public IEnumerator closeModalAfterTime(GameObject modal, float delay)
    {
        yield return new WaitForSeconds(delay);

        CloseModal();
    }
}
