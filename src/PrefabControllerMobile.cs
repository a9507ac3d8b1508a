/*
 * Builds the mobile UI when the scene starts and keeps the main camera's size in line with the
 * screen. CreateCanvas clears UI's dictionaries and loads the game and overlay canvases from
 * Resources. When a game already exists, it shows the overlay's load spinner. It makes the
 * container, audio and ads controllers only when none exist by those names, then places the
 * splash, debug, background, tutorial and save-toast objects. One specific application identifier
 * selects an alternative logo, splash screen and tutorial. Translation and UI.SetupUI follow, in
 * that order. Update resets the orthographic size whenever the screen size changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PrefabControllerMobile : MonoBehaviour {

	/// <summary>
	/// Unity serializes these public references; in CreateCanvas, debugTools, sceneBackground,
	/// tutorial, chinaTutorial and saveToast are the ones copied onto the canvases.
	/// </summary>
	public GameObject gameCanvas;
	public GameObject overlayCanvas;
	public GameObject gameContainer;
    public GameObject audioController;
    public GameObject splashLoadingScreen;
    public GameObject clubPickerScreen;
	public GameObject countryPickerScreen;
    public GameObject clubInboxScreen;
	public GameObject clubFinancesScreen;
    public GameObject overviewScreen;
    public GameObject worldScreen;
    public GameObject searchScreen;
    public GameObject clubScreen;
    public GameObject shopScreen;
    public GameObject squadScreen;
    public GameObject playerScreen;
    public GameObject scheduleScreen;
    public GameObject leagueTablesScreen;
    public GameObject trainingScreen;
    public GameObject tacticsScreen;
    public GameObject managerScreen;
    public GameObject playerCompareScreen;
    public GameObject continentalCompScreen;
    public GameObject matchdayResultsFixturesScreen;
    public GameObject scoutScreen;
    public GameObject managerTraitsScreen;
	public GameObject unmanagableClubOverviewScreen;
    public GameObject playerTraitsScreen;
    public GameObject settingsScreen;
	public GameObject trophyScreen;
    public GameObject clubListScreen;
    public GameObject matchReportScreen;
    public GameObject matchPreviewScreen;
    public GameObject cupDrawScreen;
    public GameObject clubsTransfersScreen;
    public GameObject youthScreen;
    public GameObject medicalScreen;
    public GameObject stadiumScreen;
    public GameObject assistantScreen;
	public GameObject facilitiesOverviewScreen;
	public GameObject cupScreen;
    public GameObject scheduleDebug;
    public GameObject debugTools;
	public GameObject transferScreen;

    // Overlay
    public GameObject sceneBackground;
    public GameObject topBar;
	public GameObject sideBar;
    public GameObject modalController;
	public GameObject unmanagedClubBottomBar;
    public GameObject tutorial;
    public GameObject chinaTutorial;
    public GameObject saveToast;

    private Resolution resolution;
    private int screenWidth;
    private int screenHeight;

    private float defaultWidth = 1920;
    private float defaultHeight = 1080;
    private float defaultScale = 0.0093f;

    private IDictionary<string, GameObject> sceneDictionary = new Dictionary<string, GameObject>();

	// Use this for initialization
	private void Start () {

        CreateCanvas();
	}

	// Update is called once per frame
	private void Update () {
		// Start records the screen size, so this runs only when the size changes after start-up,
		// for example on rotation.
		if( this.screenHeight != Screen.height || this.screenWidth != Screen.width ) {
			float defaultAspectRatio = defaultWidth/defaultHeight; 
			this.screenWidth = Screen.width;
			this.screenHeight = Screen.height;
			float aspectRatio = 1f * (float)screenWidth/(float)screenHeight;
			// Keeps the camera's view 20 units wide: a 1920×1080 screen gives height 11.25 and
			// orthographic size 5.625, and a 1080×1920 one gives 35.56 and 17.78.
			float cameraHeight=20f / (float)screenWidth*(float)screenHeight;
			Camera.main.orthographicSize = cameraHeight / 2f;

			resolution = Screen.currentResolution;
		}
	}

	private void CreateCanvas() {
 
		float defaultAspectRatio = defaultWidth/defaultHeight; 
		screenWidth = Screen.width;
        screenHeight = Screen.height;
        int whRatioMaxHamper = 100; // 175 for StandardCanvasMobile_WRatio

        // Cleared before any screen is registered, so the registrations below start from empty
        // dictionaries.
        UI.resetDictionaries();

        float aspectRatio = (float)screenWidth / (float)screenHeight;

        resolution = Screen.currentResolution;

        // Unlike the desktop controller, no scale factor is set here; the canvases keep the
        // scaling their prefabs carry.
        GameObject gameCanvasInstance = (GameObject)Instantiate (Resources.Load<GameObject> ("GameCanvas"));
        gameCanvasInstance.GetComponent<Canvas>().worldCamera = Camera.main;
        sceneDictionary["gameCanvas"] = gameCanvasInstance;
        gameCanvasInstance.name = "GameCanvas";

        GameObject overlayCanvasInstance = (GameObject)Instantiate (Resources.Load<GameObject> ("OverlayCanvas"));
        overlayCanvasInstance.GetComponent<Canvas>().worldCamera = Camera.main;
        sceneDictionary["overlayCanvas"] = overlayCanvasInstance;
        overlayCanvasInstance.name = "OverlayCanvas";

		// The spinner is shown only when a game instance already exists at the time the canvases
		// are built.
		if( Game.instance != null ) {
			sceneDictionary["overlayCanvas"].transform.Find("LoadSpinner").gameObject.SetActive(true);
			// The matching identifier shows a text logo filled with Game.GameName instead of the
			// default logo.
			if( Application.identifier=="com.jallevik.sm2018" ) {
				sceneDictionary["overlayCanvas"].transform.Find("LoadSpinner/LoadingPanel/ChinaLogo").gameObject.SetActive(true);
				sceneDictionary["overlayCanvas"].transform.Find("LoadSpinner/LoadingPanel/ChinaLogo").GetComponent<Text>().text=Game.GameName;
			} else {
				sceneDictionary["overlayCanvas"].transform.Find("LoadSpinner/LoadingPanel/Logo").gameObject.SetActive(true);
			}
		}

		// Create container
		if (GameObject.Find("GameContainer") == null) {
			// The name set below lets GameObject.Find see this instance, so a later build of the
			// canvases doesn't make another one.
			GameObject gameContainerCanvasInstance = (GameObject)Instantiate (Resources.Load<GameObject> ("GameContainer"));
			sceneDictionary["GameContainer"] = gameContainerCanvasInstance;
			gameContainerCanvasInstance.name = "GameContainer";
		}
		
		// Create Audio Controller Object
		if (GameObject.Find("AudioController") == null) {
			GameObject audioControllerInstance = (GameObject)Instantiate (Resources.Load<GameObject> ("AudioController"));
            sceneDictionary["AudioController"] = audioControllerInstance;
            audioControllerInstance.name = "AudioController";
            // Kept across scene loads.
            DontDestroyOnLoad(audioControllerInstance);
		}

		// Create Ads Controller Object
		if (GameObject.Find("AdsController") == null) {
			// Made only when missing and kept across scene loads, like the audio controller.
			GameObject adsControllerInstance = (GameObject)Instantiate (Resources.Load<GameObject> ("AdsController"));
			sceneDictionary["AdsController"] = adsControllerInstance;
			adsControllerInstance.name = "AdsController";
			DontDestroyOnLoad(adsControllerInstance);
		}

		// The same identifier check picks which splash prefab is loaded; both are registered under
		// the same key and screen id.
		if( Application.identifier=="com.jallevik.sm2018" ) {
			AddToCanvas("gameCanvas", Resources.Load<GameObject>("Screens/SplashLoadingScreenMobile_China"), "SplashLoadingScreen", Constants.SPLASH_SCREEN);
		} else {
			AddToCanvas("gameCanvas", Resources.Load<GameObject>("Screens/SplashLoadingScreenMobile"), "SplashLoadingScreen", Constants.SPLASH_SCREEN);
		}
		Translation.TranslateSplashLoadingScreen(sceneDictionary["SplashLoadingScreen"]);
		// The splash and debug screens go into UI.screens; the overlay objects are only kept in
		// sceneDictionary.
		AddToCanvas("gameCanvas", debugTools, "debugTools", Constants.DEBUG_TOOLS_PANEL);

		AddToCanvas("overlayCanvas", sceneBackground, "SceneBackground");
        // Either tutorial is stored under the key "Tutorial", so the rest of the method doesn't
        // need to know which one was used.
        if (Application.identifier == "com.jallevik.sm2018")
        {
            AddToCanvas("overlayCanvas", chinaTutorial, "Tutorial");
        }
        else
        {
            AddToCanvas("overlayCanvas", tutorial, "Tutorial");
        }
        AddToCanvas("overlayCanvas", saveToast, "SaveToast");
    
        // Instantiate gives copies a "(Clone)" suffix, so each copy gets its plain name back.
        sceneDictionary["SplashLoadingScreen"].name = "SplashLoadingScreen";
        sceneDictionary["debugTools"].name = "DebugTools";
		sceneDictionary["SceneBackground"].name = "SceneBackground";
        sceneDictionary["Tutorial"].name = "Tutorial";
        sceneDictionary["SaveToast"].name = "SaveToast";
        // Runs after the splash instance is in sceneDictionary, which TranslateScreens reads.
        TranslateScreens();

        // Setup UI
        UI.GetInstance().SetupUI();
	}

	/// <summary>
	/// The canvas key must already be in sceneDictionary; passing false keeps the copy's local
	/// layout relative to the canvas.
	/// </summary>
	private void AddToCanvas(string canvasNameAddingTo, GameObject gameObjectToAdd, string gameObjectNameToAdd) {
		GameObject gameObject = (GameObject)Instantiate (gameObjectToAdd, sceneDictionary[canvasNameAddingTo].transform, false);
		sceneDictionary[gameObjectNameToAdd] = gameObject;
	}

	/// <summary>
	/// Also registers the copy in UI.screens under screenID.
	/// </summary>
	private void AddToCanvas(string canvasNameAddingTo, GameObject gameObjectToAdd, string gameObjectNameToAdd, int screenID) {
		GameObject gameObject = (GameObject)Instantiate (gameObjectToAdd, sceneDictionary[canvasNameAddingTo].transform, false);
		sceneDictionary[gameObjectNameToAdd] = gameObject;
		UI.screens.Add(screenID, gameObject);
	}

    /// <summary>
    /// Also registers the copy in UI.bottomBars under bottomBarID.
    /// </summary>
    private void AddToCanvas(string canvasNameAddingTo, GameObject gameObjectToAdd, string gameObjectNameToAdd, Constants.ScreenBottomBars bottomBarID) {
        GameObject gameObject = (GameObject)Instantiate(gameObjectToAdd, sceneDictionary[canvasNameAddingTo].transform, false);
        sceneDictionary[gameObjectNameToAdd] = gameObject;
        UI.bottomBars.Add(bottomBarID, gameObject);
    }

    private void TranslateScreens()
    {
        Translation.TranslateSplashScreen(sceneDictionary["SplashLoadingScreen"]);
    }
}
