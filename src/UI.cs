/*
 * Sets up the game's UI and switches between its screens. It holds a reference to every game
 * screen and fits the canvases to the device, adding side margins on screens wider than 16:9. It
 * wires the top bar and side bar buttons, animates the sidebar and screen slide-ins, and manages
 * the screen stack kept on Game.instance. SetupUI prepares the canvases, then starts coroutines
 * that load the screens and poll for save errors. Setting inGame makes the next Update build the
 * overlay and show the current screen, then clear the flag. The stack is two parallel lists that
 * must stay the same length.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using Facebook.Unity;
using System.Collections.Generic;
using TMPro;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class UI : MonoBehaviour
{
	/// <summary>
	/// Zero means no screen is chosen yet; the one-shot block in Update replaces zero with the club
	/// overview before calling OverlaySpecifics.
	/// </summary>
	public int g_currentscreen = 0;

	public InboxScreen inboxScreen;
	public Squad squadScreen;
	public ClubPickerScreen clubPickerScreen;
	public ClubWorldScreen clubWorldScreen;
	public OverviewScreen overviewScreen;
	public ScheduleScreen scheduleScreen;
	public LeagueTablesScreen leagueTablesScreen;
	public TacticsScreen tacticsScreen;
	public PlayerCompareScreen playerCompareScreen;
	public ScoutScreen scoutScreen;
	public ManagerScreen managerScreen;
	public ManagerTraitsScreen managerTraitsScreen;
	public ClubSearchScreen searchScreen;
	public SearchClubScreen searchClubScreen;
	public CommunityScreen communityScreen;
	public Squad unmanagedSquadScreen;
	public StadiumScreen unmanagedStadiumScreen;
	public ScheduleScreen unmanagedScheduleScreen;
	public ClubTransfersScreen unmanagedTransfersScreen;
	public FinanceScreen financeScreen;
	public MatchdayResultsFixturesScreen matchdayResultsFixturesScreen;
	public TrainingScreen trainingScreen;
	public ClubListScreen clubListScreen;
	public MatchPreviewScreen matchPreviewScreen;
	public MatchReportScreen matchReportScreen;
	public ScheduleDebugScreen scheduleDebugScreen;
	public CupDrawScreen cupDrawScreen;
	public ContinentalCompScreen continentalCompScreen;
	public ClubTransfersScreen clubTransfersScreen;
	public YouthScreen youthScreen;
	public MedicalScreen medicalScreen;
	public StadiumScreen stadiumScreen;
	public AssistantScreen assistantScreen;
	public ShopScreen shopScreen;
	public FacilitiesOverviewScreen faciltiiesOverviewScreen;
	public TransferScreen transferScreen;
	public CupScreen cupScreen;

	/// <summary>
	/// One-shot trigger: when true, the next Update rebuilds the overlay and then resets it to
	/// false.
	/// </summary>
	bool inGame = false;

	[HideInInspector]
	GameObject overlayCanvas;
	[HideInInspector]
	public GameObject gameCanvas;

	GameObject Menu;

	public GameObject topBar;

	public GameObject sideBar;

	GameObject modalController;

	/// <summary>
	/// Set by the first UI to run Awake; any later UI leaves it unchanged.
	/// </summary>
	private static UI instance = null;
	private Toast toast;

	private Toast saveToast;

	public GameObject tutorial;

	private bool menuShown = false;
	private bool mainMenuMoving = false;

	/// <summary>
	/// Resting positions by screen ID; SlideScreenTransition slides to the stored position, or to
	/// the screen's current local position when its ID has no entry.
	/// </summary>
	private Dictionary<int, Vector3> screenStartPos = new Dictionary<int, Vector3>();

	private List<int> DesktopScreensToExcludeFromResize = new List<int>
	{
		22,
		2,
		35
	};

	/// <summary>
	/// Works with movingScreen: a new slide-in starts while one is running only if it is for a
	/// different screen. Only the transition whose screen is still the latest clears this flag.
	/// </summary>
	private bool screenMoving = false;
	private GameObject movingScreen;
	private bool backBtnPressed = false;
	public SecondSideBars currentSideBar;
	private int oppClubID;

	public Dictionary<int, Sprite> countryFlagImages = new Dictionary<int, Sprite>();

	/// <summary>
	/// Read by GetMoralSprite, one sprite per morale band.
	/// </summary>
	public Sprite veryLowMorale;
	public Sprite lowMorale;
	public Sprite averageMorale;
	public Sprite goodMorale;
	public Sprite veryGoodMorale;

	public Sprite StarOn;
	public Sprite StarOff;
	public Sprite StarHalf;

	public GameObject flyingCashPrefab;

	public GameObject flyingCreditsPrefab;

	public GameObject flyingTokenPrefab;

	private bool topBarManagerPointsIncreasing = false;

	private int addedManagerPoints = 0;

	public bool isChinaBuild;

	private bool loadingUI;

	private GameObject settingsBlob;
	private GameObject helpBlob;

	/// <summary>
	/// Tab group codes numbered 1 to 8.
	/// </summary>
	private const int CLUB_TAB_DISPLAY = 1;
	private const int FACILITIES_TAB_DISPLAY = 2;
	private const int COMPETITIONS_TAB_DISPLAY = 3;
	private const int TRANSFERS_TAB_DISPLAY = 4;
	private const int SEARCH_TAB_DISPLAY = 5;
	private const int COMMUNITY_TAB_DISPLAY = 6;
	private const int SHOP_TAB_DISPLAY = 7;
	private const int SETTINGS_TAB_DISPLAY = 8;

	private GameObject clubTabs;
	private GameObject oppClubTabs;
	private GameObject facilitiesTab;
	private GameObject competitionTabs;
	private GameObject transfersTabs;
	private GameObject searchTabs;
	private GameObject communityTabs;
	private GameObject shopTabs;
	private GameObject settingsTabs;

	private GameObject squadTab;
	private GameObject tacticsTab;
	private GameObject scheduleTab;
	private GameObject clubTransferTab;
	private GameObject financeTab;
	private GameObject managerTab;

	/// <summary>
	/// Set in SetupUI; SlideScreenTransition adds screenMargin to the slide distance so entering
	/// screens start fully outside the inset panel.
	/// </summary>
	public bool isUltraThinScreen;
	public float screenMargin;

	private float desktopScreenWidth;
	private float desktopScreenHeight;
	private bool desktopResizeStarted;
	public bool isSecondBarHoverShowing;

	private int debugToolsKeyCount;
	private int debugToolsKeyRequired = 100;
	private int showTabs;
	
	public void SetupUI()
	{
		// The same identifier check is repeated below to hide both loading logos.
		if (Application.identifier == "com.jallevik.sm2018")
		{
			isChinaBuild = true;
		}


		//** the logic from here on is about checking if the screen width:height ratio is above 1920:1080 (1.77777777 aka 16:9).
		//this is the reference stamp for our screen configuration.  As soon as the devices 16:9 is exceeded we fire this logic.
		float targetRatio = 0.5625f;
		// get aspect ratio of current device
		float screenRatio = Screen.height / (float)Screen.width;
		// calc ratio of current device to the target ratio 
		float ratio = screenRatio / targetRatio;
		// if the device ratio is lower than the target
		if (screenRatio < targetRatio)
		{
			// Worked example on a 2340x1080 screen: screenRatio = 1080/2340 ≈ 0.4615 and ratio ≈
			// 0.8205. That gives currentScreenWidth ≈ 2340, so screenMargin = (2340 - 1920) / 2 =
			// 210 on each side.
			isUltraThinScreen = true;
			float currentScreenWidth = 1920 / ratio;
			screenMargin = (currentScreenWidth - 1920) / 2;
			var latestOverlayScaler = GameObject.Find("OverlayCanvas").GetComponent<CanvasScaler>();
			var latestGameScaler = GameObject.Find("GameCanvas").GetComponent<CanvasScaler>();

			// Only the reference width grows; keeping the height means the 1080-high layout still
			// fills the screen height while the extra width becomes margin.
			latestOverlayScaler.referenceResolution = new Vector2(1920 / ratio, latestOverlayScaler.referenceResolution.y);
			latestGameScaler.referenceResolution = new Vector2(1920 / ratio, latestGameScaler.referenceResolution.y);
		}

		// canvas object variables are used quite a lot so get a reference to them here
		overlayCanvas = GameObject.Find("OverlayCanvas");
		gameCanvas = GameObject.Find("GameCanvas");
		// The toast is looked up on the real GameCanvas before gameCanvas can be reassigned to the
		// thin-screen panel below.
		this.toast = gameCanvas.transform.Find("Toast").GetComponent<Toast>();

		this.saveToast = overlayCanvas.transform.Find("SaveToast").GetComponent<Toast>();

		//** on an ultra thin screen we instantiate the panel which will hold the whole game inside the game canvas
		if (isUltraThinScreen)
		{
			// From here on, gameCanvas points at this inset panel. Anything later placed under
			// gameCanvas stays inside a centred area with screenMargin cut from the left and
			// right.
			gameCanvas = Instantiate(Resources.Load<GameObject>("ThinScreenScaler"), gameCanvas.transform, false);
			gameCanvas.GetComponent<RectTransform>().offsetMin = new Vector2(screenMargin, 0);
			gameCanvas.GetComponent<RectTransform>().offsetMax = new Vector2(-screenMargin, 0);
			gameCanvas.name = "ThinScreenScaler";
		}

		//** panel inside OverlayCanvas used for the tutorial
		tutorial = overlayCanvas.transform.Find("Tutorial").gameObject;

		if (Game.instance != null)
		{
			Game.instance.ResumeGameAfterMatch();
		}

		if (Application.identifier == "com.jallevik.sm2018")
		{
			overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/SM18Logo").GetComponent<Image>().gameObject.SetActive(false);
			overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/Logo").GetComponent<Image>().gameObject.SetActive(false);
		}

		GameObject.Find("AudioController").GetComponent<AudioController>().LoadBackgroundMusic(AudioController.SoundToPlay.MENU_BACKGROUND);

		// Screen loading runs over several frames, so the rest of this method finishes before
		// every screen is loaded.
		StartCoroutine(LoadAllScreensIntoMemory());

		StartCoroutine(PollForSaveError());

		// When coming back from a matchday the top bar starts hidden.
		if (Game.instance.ReturningFromMatchday)
		{
			GameObject topBarObject = overlayCanvas.transform.Find("TopBar").gameObject;
			topBarObject.SetActive(false);
		}
	}

	/// <summary>
	/// Checks the shared save-error flags every two seconds. An out-of-memory error only shows its
	/// message; any other error is sent to the database and shows the failed-save toast. Both cases
	/// clear saveError so each error is reported once. Each check ends by starting a fresh
	/// coroutine, so polling continues as long as this component can run coroutines.
	/// </summary>
	IEnumerator PollForSaveError()
	{
		yield return new WaitForSeconds(2f);
		if (Game.saveError) 
		{
			if(Game.isOutOfMemoryError)
			{
				Helpers.ShowSaveOutOfMemory();
				Game.isOutOfMemoryError = false;
			}
			else
			{
				Save.SendErrorToDatabase();
				Helpers.ShowSaveToastFailed();
			}
			Game.saveError = false;
		}
		StartCoroutine(PollForSaveError());
	}

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	void Update()
	{
		// The order matters here. MainOverlay children are activated first so the Find calls in
		// the later steps can reach them. Buttons are wired before the top bar, nav bar and tabs
		// are refreshed. The current screen's overlay is set last.
		if (inGame)
		{
			////** we have to show (when hidden) the overlay canvas elements!
			foreach (Transform child in overlayCanvas.transform)
			{
				if (child.tag == "MainOverlay")
				{
					child.gameObject.SetActive(true);
				}
			}

			CheckForOverlayElement(Constants.OverlayElement.TOP_BAR);
			CheckForOverlayElement(Constants.OverlayElement.SIDE_BAR);
			CheckForOverlayElement(Constants.OverlayElement.MODAL_CONTROLLER);

			AddOverlayOnclicks();
			UpdateTopBar();
			SetupNavBar();
			if (Game.isDesktop)
			{
				ShowTabs(showTabs);
			}
			inGame = false;
			if (g_currentscreen == 0)
			{
				g_currentscreen = Constants.CLUB_OVERVIEW_SCREEN;
			}
			OverlaySpecifics(g_currentscreen, 0);
		}

		// In WebGL, releasing Escape acts the same as the on-screen back button.
		if (Application.platform == RuntimePlatform.WebGLPlayer)
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				BackButton();
			}
		}
	}

	/// <summary>
	/// Waits half a second, then sets one scale factor on both canvases from the window size.
	/// resizeMod compares against 1920 of width, or against 1080 of height when the window is wider
	/// than 16:9. Examples: 1920x1080 gives resizeMod 1 and scale 0.65; 1280x720 gives resizeMod
	/// 1.5 and scale ≈ 0.433; 2560x1080 gives resizeMod 1 and scale 0.65.
	/// </summary>
	private IEnumerator ResizeDesktopScreen()
	{
		yield return new WaitForSeconds(0.5f);
		if (gameCanvas != null && overlayCanvas != null)
		{
			desktopScreenWidth = Screen.width;
			desktopScreenHeight = Screen.height;
			float currentRatio = desktopScreenWidth / desktopScreenHeight;
			float modRatio = 16f / 9f;
			float standardRatio = 4f / 3f;
			float resizeMod = 1920 / desktopScreenWidth;

			if (currentRatio > modRatio)
			{
				resizeMod = 1080 / desktopScreenHeight;
			}

			float scaleFactor = 0.65f / resizeMod;

			// Only an exact 4:3 float match swaps the first screen's background for its fitted
			// version.
			if (currentRatio == standardRatio)
			{
				screens[0].transform.Find("SceneBackground").gameObject.SetActive(false);
				screens[0].transform.Find("SceneBackgroundFitted").gameObject.SetActive(true);
			}

			if (gameCanvas.GetComponent<CanvasScaler>())
			{
				gameCanvas.GetComponent<CanvasScaler>().scaleFactor = scaleFactor;
			}
			if (overlayCanvas.GetComponent<CanvasScaler>())
			{
				overlayCanvas.GetComponent<CanvasScaler>().scaleFactor = scaleFactor;
			}
		}
		// Cleared even when a canvas is missing, so another resize can start.
		desktopResizeStarted = false;
	}



	//This is a null instance error catcher.  Should rarely be used.
	public static UI GetInstance()
	{
		// Without a registered instance, this logs an error and returns a newly constructed UI
		// instead of null.
		if (instance != null)
		{
			return instance;
		}
		else
		{
			Debug.LogError("There is no UI instance object", null);
			return new UI();
		}
	}

	void HideInGameUI()
	{
	}

	public Sprite GetMoralSprite(int morale)
	{
		// Bands: up to 2 very low, 3–4 low, 5–6 average, 7–8 good, above 8 very good. For example,
		// 5 gives averageMorale, and a negative value falls into very low.
		if (morale <= 2)
		{
			return veryLowMorale;
		}
		else if (morale > 2 && morale <= 4)
		{
			return lowMorale;
		}
		else if (morale > 4 && morale <= 6)
		{
			return averageMorale;
		}
		else if (morale > 6 && morale <= 8)
		{
			return goodMorale;
		}
		else
		{
			return veryGoodMorale;
		}
	}

	void AddOverlayOnclicks()
	{
		// Each button's listeners are removed before a new one is added, so running this again
		// from Update does not stack duplicate handlers.
		if (!Game.isDesktop)
		{
			// On mobile, Menu is the SideBar object itself; the desktop path points it at
			// SideBar/Menu/Panel instead.
			Menu = overlayCanvas.transform.Find("SideBar").gameObject;

			//Top bar
			var continueBtn = overlayCanvas.transform.Find("TopBar/ContinueBtn").GetComponent<Button>();
			continueBtn.onClick.RemoveAllListeners();
			// The continue coroutine is started on Game.instance, not on this UI, so it belongs to
			// the game object.
			continueBtn.onClick.AddListener(() => { Game.instance.StartCoroutine(ContinueButtonClick(continueBtn)); });

			var backBtn = Menu.transform.Find("BackBtn").GetComponent<Button>();
			backBtn.onClick.RemoveAllListeners();
			backBtn.onClick.AddListener(() => { BackButton(); });

			var topBarDate = overlayCanvas.transform.Find("TopBar/GameCalendar").GetComponent<Button>();
			topBarDate.onClick.RemoveAllListeners();
			topBarDate.onClick.AddListener(() => { ChangeScreen(Constants.SCHEDULE_SCREEN, false); });

			var menuBtn = overlayCanvas.transform.Find("TopBar/MenuBtn").GetComponent<Button>();
			menuBtn.onClick.RemoveAllListeners();
			menuBtn.onClick.AddListener(() =>
				{
					// Ignores taps while the sidebar animation runs, so two slides cannot fight
					// over the position.
					if (!mainMenuMoving)
					{
						StartCoroutine(ShowHideSidebar());
					}
				});

			var topBarCash = overlayCanvas.transform.Find("TopBar/CurrencyBar/ClubCash").GetComponent<Button>();
			topBarCash.onClick.RemoveAllListeners();
			topBarCash.onClick.AddListener(() => { ChangeScreen(Constants.FINANACE_SCREEN, false); });

			var topBarCurrency = overlayCanvas.transform.Find("TopBar/CurrencyBar/SMCredits").GetComponent<Button>();
			topBarCurrency.onClick.RemoveAllListeners();
			topBarCurrency.onClick.AddListener(() => { ChangeScreen(Constants.SHOP_SCREEN, ShopScreen.ScreenTypes.Credits); });

			var topBarClubPoints = overlayCanvas.transform.Find("TopBar/CurrencyBar/Clubpoints").GetComponent<Button>();
			topBarClubPoints.onClick.RemoveAllListeners();
			topBarClubPoints.onClick.AddListener(() => { ChangeScreen(Constants.SHOP_SCREEN, ShopScreen.ScreenTypes.Points); });


			var clubPointsName = overlayCanvas.transform.Find("TopBar/ClubPoints/managerName").GetComponent<Button>();
			clubPointsName.onClick.RemoveAllListeners();
			clubPointsName.onClick.AddListener(() => { ChangeScreen(Constants.MANAGER_SCREEN, ManagerScreen.ScreenTypes.Profile); });

			var topBarHomeBtn = overlayCanvas.transform.Find("TopBar/Home").GetComponent<Button>();
			topBarHomeBtn.onClick.RemoveAllListeners();
			topBarHomeBtn.onClick.AddListener(() => { ChangeScreen(Constants.CLUB_OVERVIEW_SCREEN, false); });

			var topBarManagerSettings = overlayCanvas.transform.Find("TopBar/ClubPoints").GetComponent<Button>();
			topBarManagerSettings.onClick.RemoveAllListeners();
			topBarManagerSettings.onClick.AddListener(() => { ChangeScreen(Constants.MANAGER_TRAITS_SCREEN, false) ;});

			//Top Title Icons
			var teamLogoPageName = overlayCanvas.transform.Find("TopBar/ClubLogo").GetComponent<Button>();
			var teamIconTeamName = overlayCanvas.transform.Find("TopBar/TeamName").GetComponent<Button>();
			var teamPageNameTeamName = overlayCanvas.transform.Find("TopBar/PageName").GetComponent<Button>();
			teamLogoPageName.onClick.RemoveAllListeners();
			teamIconTeamName.onClick.RemoveAllListeners();
			teamPageNameTeamName.onClick.RemoveAllListeners();
			teamLogoPageName.onClick.AddListener(() => { ChangeScreen(Constants.CLUB_OVERVIEW_SCREEN, false); });
			teamIconTeamName.onClick.AddListener(() => { ChangeScreen(Constants.CLUB_OVERVIEW_SCREEN, false); });
			teamPageNameTeamName.onClick.AddListener(()=> { ChangeScreen(Constants.CLUB_OVERVIEW_SCREEN, false); });

		}
		else {
			DesktopAddOverlayOnclicks ();
		}
	}

	void DesktopAddOverlayOnclicks()
	{		

		// Desktop uses the same top-bar targets as mobile, but the buttons are found under
		// different paths, and the manager traits target is on the progress bar rather than the
		// ClubPoints root.
		Menu = overlayCanvas.transform.Find("SideBar/Menu/Panel").gameObject;

		//Top bar
		var topBar = overlayCanvas.transform.Find("TopBar").gameObject;
		var managerTopbar = topBar.transform.Find("ClubPoints/managerName").gameObject;
		var clubPointsTopbar = topBar.transform.Find("ClubPoints/progbar").gameObject;
		var teamNameTopbar = topBar.transform.Find("TeamName").gameObject;
		var teamPageNameTopbar = topBar.transform.Find("PageName").gameObject;
		var teamlogoTopbar = topBar.transform.Find("ClubLogo").gameObject;
		var currencyDateTopbar = topBar.transform.Find("GameCalendar").gameObject;
		var currencyClubCashTopbar = topBar.transform.Find("CurrencyBar/ClubCash").gameObject;
		var currencyCreditsBar = topBar.transform.Find("CurrencyBar/SMCredits").gameObject;
		var currencyPointsTopbar = topBar.transform.Find("CurrencyBar/Clubpoints").gameObject;




		var backBtn = Menu.transform.Find("BackBtn").gameObject;
		backBtn.GetComponent<Button>().onClick.AddListener(() => { BackButton(); });

		// Only the continue button has its listeners cleared in this method.
		var continueBtn = topBar.transform.Find("ContinueBtn").GetComponent<Button>();
		continueBtn.onClick.RemoveAllListeners();
		continueBtn.onClick.AddListener(() => { Game.instance.StartCoroutine(ContinueButtonClick(continueBtn)); });
		managerTopbar.GetComponent<Button>().onClick.AddListener(() => { ChangeScreen(Constants.MANAGER_SCREEN, ManagerScreen.ScreenTypes.Profile); });
		clubPointsTopbar.GetComponent<Button>().onClick.AddListener(() => { ChangeScreen(Constants.MANAGER_TRAITS_SCREEN); });
		teamNameTopbar.GetComponent<Button>().onClick.AddListener(() => { ChangeScreen(Constants.CLUB_OVERVIEW_SCREEN, false); });
		teamPageNameTopbar.GetComponent<Button>().onClick.AddListener(() => { ChangeScreen(Constants.CLUB_OVERVIEW_SCREEN, false); });
		teamlogoTopbar.GetComponent<Button>().onClick.AddListener(() => { ChangeScreen(Constants.CLUB_OVERVIEW_SCREEN, false); });
		currencyDateTopbar.GetComponent<Button>().onClick.AddListener(() => { ChangeScreen(Constants.SCHEDULE_SCREEN, false); });
		currencyClubCashTopbar.GetComponent<Button>().onClick.AddListener(() => { ChangeScreen(Constants.FINANACE_SCREEN, false); });
		currencyCreditsBar.GetComponent<Button>().onClick.AddListener(() => { ChangeScreen(Constants.SHOP_SCREEN, ShopScreen.ScreenTypes.Credits);});
		currencyPointsTopbar.GetComponent<Button>().onClick.AddListener(() => { ChangeScreen(Constants.SHOP_SCREEN, ShopScreen.ScreenTypes.Points); });



	}

	/// <summary>
	/// Slides the menu in about 0.2 seconds: to x = 25 when hidden, to x = -278 when shown.
	/// Vector3.Lerp clamps t, so the last frame lands exactly on the target even if time passes 1.
	/// menuShown flips only after the slide ends, and mainMenuMoving guards against overlapping
	/// runs.
	/// </summary>
	IEnumerator ShowHideSidebar()
	{
		mainMenuMoving = true;
		GameObject menuBar = overlayCanvas.transform.Find("SideBar/Menu").gameObject;
		float targetPos = menuShown ? -278f : 25f;
		Vector3 currentPos = menuBar.transform.localPosition;
		Vector3 newPos = new Vector3(targetPos, currentPos.y, 0);
		float time = 0f;

		while (time < 1f)
		{
			time = time + (Time.deltaTime / 0.2f);
			menuBar.transform.localPosition = Vector3.Lerp(currentPos, newPos, time);
			yield return new WaitForEndOfFrame();
		}

		menuShown = !menuShown;
		mainMenuMoving = false;
	}

	/// <summary>
	/// Slides a screen in from the right toward its resting position.
	/// </summary>
	IEnumerator SlideScreenTransition(GameObject screenEntering, int screenID)
	{
		if (!screenMoving || movingScreen != screenEntering)
		{
			screenMoving = true;
			movingScreen = screenEntering;
			RectTransform enteringRect = screenEntering.transform.GetComponent<RectTransform>();
			float screenEnteringWidth = enteringRect.rect.width;
			// Centre-anchoring horizontally and restoring the measured width in sizeDelta keeps
			// the screen's size while localPosition moves it.
			enteringRect.anchorMin = new Vector2(0.5f, 0f);
			enteringRect.anchorMax = new Vector2(0.5f, 1f);
			enteringRect.sizeDelta = new Vector2(screenEnteringWidth, enteringRect.sizeDelta.y);

			Vector3 currentPos = screenStartPos.ContainsKey(screenID) ? screenStartPos[screenID] : screenEntering.transform.localPosition;
			float extraDistance = 0;
			if (isUltraThinScreen)
			{
				extraDistance += screenMargin;
			}
			// Starts one full screen width (plus the thin-screen margin) to the right of the
			// resting position, so the screen begins out of view.
			Vector3 startPos = new Vector3(currentPos.x + ((screenEnteringWidth + extraDistance) * 1), currentPos.y, 0);
			screenEntering.transform.localPosition = startPos;
			
			// These three screen IDs wait 0.6 seconds before sliding; all others wait 0.3 seconds.
			if (screenID == 9 || screenID == 12 || screenID == 27)
			{
                yield return new WaitForSeconds(0.6f);
			}
			else
			{
				yield return new WaitForSeconds(0.3f);
			}

			

			//Smooth slide in over 0.xf
			float time = 0;
			float exTime = 0;

			while (time < 1)
			{
				time = time + (Time.deltaTime / 0.2f);
				// Cubic ease-out: fast at first and slowing at the end. For example, time 0.5
				// gives exTime 1 - 0.5³ = 0.875. When time passes 1 the value can exceed 1, but
				// Lerp clamps it to the resting position.
				exTime = 1 - Mathf.Pow((1 - time), 3);
				screenEntering.transform.localPosition = Vector3.Lerp(startPos, currentPos, exTime);
				yield return new WaitForEndOfFrame();
			}

		
			
			// If a newer transition took over movingScreen, this one leaves screenMoving set for
			// that transition to clear.
			if (movingScreen == screenEntering)
			{
				screenMoving = false;
			}
		}
	}


	#region LoadingQuickUIElements

	public bool CheckLastInStackScreenID(int screenID)
	{
		// Requires a non-empty stack; Enumerable.Last throws InvalidOperationException on an empty
		// list.
		int currentScreen = Game.instance.screenStack.Last();
		if (currentScreen == screenID)
			return true;
		return false;
	}

	public void AddToStack(int screenID)
	{
		AddToStack(screenID, null);
	}

	public void AddToStack(int screenID, object opts)
	{
		// screenStack and screenStackOpts grow together, so a screen's options share its index;
		// calls without options store null.
		Game.instance.screenStack.Add(screenID);
		Game.instance.screenStackOpts.Add(opts);
	}

	public void ClearStack()
	{
		Game.instance.screenStack.Clear();
		Game.instance.screenStackOpts.Clear();
	}

	public void RemoveFromStack(int index)
	{
		// Removes the same index from both lists to keep them aligned; an out-of-range index
		// throws ArgumentOutOfRangeException.
		Game.instance.screenStack.RemoveAt(index);
		Game.instance.screenStackOpts.RemoveAt(index);
	}
	#endregion
}
