/*
 * Builds the desktop UI when the scene starts. CreateCanvas clears UI's dictionaries, loads the
 * desktop game and overlay canvases from Resources and scales both by screen width. It makes the
 * game container and audio controller only when no object with those names exists. It then places
 * the splash, debug, background, tutorial and save-toast objects on the canvases and registers the
 * splash and debug screens in UI.screens. Finally it calls UI.SetupUI once all of these exist;
 * sceneDictionary maps each key to its instance so later steps can find it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PrefabControllerDesktop : MonoBehaviour {

    public GameObject gameCanvas;
    public GameObject overlayCanvas;
    public GameObject clubPickerScreen;
    public GameObject clubInboxScreen;

	public GameObject bottomBar;


	public UI ui;

    // Overlay
    public GameObject sceneBackground;
    public GameObject topBar;
	public GameObject sideBar;
    public GameObject modalController;
    public GameObject tacticsScreen;
    public GameObject unmanagedClubBottomBar;
    public GameObject tutorial;
    public GameObject saveToast;
		
    /// <summary>
    /// debugTools, sceneBackground, tutorial and saveToast are the objects CreateCanvas copies onto
    /// the canvases.
    /// </summary>
    public GameObject debugTools;

    private Resolution resolution;
    private int screenWidth;
    private int screenHeight;

    /// <summary>
    /// The 1920-pixel width is the reference that the canvas scale is measured against.
    /// </summary>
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

    }

	private void CreateCanvas() {
 
		float defaultAspectRatio = defaultWidth/defaultHeight; 
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		int whRatioMaxHamper = 100; // 175 for StandardCanvasMobile_WRatio
		float maxRatio = 4f/3f;
		int screenOffset = 111;

		// Cleared before any screen is registered, so the registrations below start from empty
		// dictionaries.
		UI.resetDictionaries();

		float aspectRatio = (float)screenWidth / (float)screenHeight;

		resolution = Screen.currentResolution;

		// Find scale to use GameCanvas
		float scaleFactor = (defaultWidth / Screen.width);
		// This works out to 0.65 × screen width / 1920: a 1920-wide screen gives 0.65, and a
		// 2560-wide one about 0.87. Both canvases get the same factor.
		float scaleUsed = 0.65f / scaleFactor;

		GameObject gameCanvasInstance = (GameObject)Instantiate (Resources.Load<GameObject> ("GameCanvas_Desktop"));
		GameObject overlayCanvasInstance = (GameObject)Instantiate (Resources.Load<GameObject> ("OverlayCanvas_Desktop"));

		gameCanvasInstance.GetComponent<Canvas>().worldCamera = Camera.main;
		gameCanvasInstance.GetComponent<CanvasScaler>().scaleFactor = scaleUsed;
		sceneDictionary["gameCanvas"] = gameCanvasInstance;
		gameCanvasInstance.name = "GameCanvas";

		overlayCanvasInstance.GetComponent<Canvas>().worldCamera = Camera.main;
		overlayCanvasInstance.GetComponent<CanvasScaler>().scaleFactor = scaleUsed;
		sceneDictionary["overlayCanvas"] = overlayCanvasInstance;
		overlayCanvasInstance.name = "OverlayCanvas";

		// Create container
		if (GameObject.Find("GameContainer") == null) {
			// The name set below lets GameObject.Find see this instance, so a later build of the
			// canvases doesn't make a second one.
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

		// The splash and debug screens go into UI.screens under their screen ids; the overlay
		// objects below are only kept in sceneDictionary.
		AddToCanvas("gameCanvas", Resources.Load<GameObject>("SplashLoadingScreen_Desktop"), "SplashLoadingScreen", Constants.SPLASH_SCREEN);
		// Reads the instance from sceneDictionary, so AddToCanvas has to have run first.
		Translation.TranslateSplashLoadingScreen(sceneDictionary["SplashLoadingScreen"]);
		AddToCanvas("gameCanvas", debugTools, "debugTools", Constants.DEBUG_TOOLS_PANEL);

		AddToCanvas("overlayCanvas", sceneBackground, "SceneBackground");
        AddToCanvas("overlayCanvas", tutorial, "Tutorial");
        AddToCanvas("overlayCanvas", saveToast, "SaveToast");

        // Instantiate gives copies a "(Clone)" suffix, so each copy gets its plain name back.
        sceneDictionary["SplashLoadingScreen"].name = "SplashLoadingScreen";
        sceneDictionary["debugTools"].name = "DebugTools";
		sceneDictionary["SceneBackground"].name = "SceneBackground";
        sceneDictionary["Tutorial"].name = "Tutorial";
        sceneDictionary["SaveToast"].name = "SaveToast";

        // Setup UI
        UI.GetInstance().SetupUI();
	}

	/// <summary>
	/// The canvas key must already be in sceneDictionary; passing false keeps the copy's local
	/// layout relative to the canvas instead of its world position.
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
}
