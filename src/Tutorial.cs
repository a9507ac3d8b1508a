using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The first-career tutorial, on the Tutorial panel of the overlay canvas. Each stage has a child
/// panel named after it (its text, a NextBtn and Highlight images come with the prefab). A stage
/// either waits for a tap on its panel, for a screen to be opened, for an action on the tactics
/// screen, or for the next pre-match Continue. The stage reached is saved with the game.
/// </summary>
public class Tutorial : MonoBehaviour
{
	public enum Stage
	{
		None,
		Welcome,
		Squad,
		SquadInfo,
		Tactics,
		Formation,
		Continue,
		PreMatch,
		Finished
	}

	public static Stage currentStage = Stage.None;
	public static bool waitForScreen = true;
	public static int screenIDForNextStage = Constants.CLUB_OVERVIEW_SCREEN;

	public bool enableTutorial = true;
	/// <summary>
	/// Whether the pre-match stage is still to be drawn on a Continue; true for a career loaded at that stage.
	/// </summary>
	public bool showTutorialOnNextContinue = true;
	public bool skipMatch;

	[System.NonSerialized]
	List<GameObject> activeHighlightImages = new List<GameObject>();
	[System.NonSerialized]
	GameObject shownPanel;

	/// <summary>
	/// What the stage waits for: a screen id to be opened (or -1), an action, or the pre-match
	/// Continue. A stage waiting for none of them waits for a tap on its panel.
	/// </summary>
	static int StageScreen(Stage stage)
	{
		switch (stage)
		{
			case Stage.None: return Constants.CLUB_OVERVIEW_SCREEN;
			case Stage.Squad: return Constants.SQUAD_SCREEN;
			case Stage.Tactics: return Constants.TACTICS_SCREEN;
			default: return -1;
		}
	}

	static bool IsTapStage(Stage stage)
	{
		return StageScreen(stage) == -1 && stage != Stage.Formation && stage != Stage.PreMatch && stage != Stage.Finished;
	}

	/// <summary>
	/// A saved career loaded at a stage that waits for a tap shows that stage again once the game
	/// has taken this tutorial over (the load restores the stage, not the panel).
	/// </summary>
	void Update()
	{
		if (shownPanel == null && IsTapStage(currentStage) && Game.instance != null && Game.instance.tutorial == this && getEnableTutorial())
		{
			DrawCurrentStage();
		}
	}

	public bool getEnableTutorial()
	{
		return enableTutorial && currentStage != Stage.Finished && PlayerPrefs.GetInt(Constants.SHOW_TUTORIAL_KEY, 1) == 1;
	}

	public bool getWaitForMatch()
	{
		return currentStage == Stage.PreMatch;
	}

	public bool showPreMatchTutorial()
	{
		return showTutorialOnNextContinue;
	}

	public bool getSkipMatch()
	{
		return skipMatch;
	}

	public void setSkipMatch(bool skip)
	{
		skipMatch = skip;
	}

	/// <summary>
	/// True while a stage panel that must be tapped away covers the screen.
	/// </summary>
	public bool IsTutorialActive()
	{
		return getEnableTutorial() && shownPanel != null && shownPanel.activeInHierarchy && IsTapStage(currentStage);
	}

	public bool IsWaitingForAction()
	{
		return getEnableTutorial() && currentStage == Stage.Formation;
	}

	public void CompleteAction()
	{
		GotoNextStage();
	}

	public bool shouldHideHighlights()
	{
		return activeHighlightImages.Count > 0 && getWaitForMatch();
	}

	public void DisableActiveHighlightImages()
	{
		foreach (GameObject highlight in activeHighlightImages)
		{
			if (highlight != null) { highlight.SetActive(false); }
		}
		activeHighlightImages.Clear();
	}

	public void GotoNextStage()
	{
		if (currentStage == Stage.PreMatch)
		{
			// the match comes next; screen changes on the way there do not move the tutorial on
			skipMatch = true;
		}
		if (currentStage < Stage.Finished)
		{
			currentStage++;
		}

		int screenID = StageScreen(currentStage);
		waitForScreen = screenID != -1;
		screenIDForNextStage = screenID;
		bool waitForMatch = getWaitForMatch();
		showTutorialOnNextContinue = waitForMatch;

		if (currentStage == Stage.Finished)
		{
			enableTutorial = false;
			PlayerPrefs.SetInt(Constants.SHOW_TUTORIAL_KEY, 0);
			PlayerPrefs.SetInt(Constants.PREFS_ANALYTICS_TUTORIAL_COMPLETE, 1);
			HidePanels();
		}
		else if (!waitForMatch)
		{
			// the pre-match stage is drawn by Game.Continue once the match day comes
			DrawCurrentStage();
		}
		else
		{
			HidePanels();
		}
	}

	public void DrawCurrentStage()
	{
		HidePanels();
		if (!getEnableTutorial())
		{
			return;
		}

		gameObject.SetActive(true);
		shownPanel = transform.Find(currentStage.ToString()).gameObject;
		shownPanel.SetActive(true);

		GameObject highlight = shownPanel.transform.Find("Highlight").gameObject;
		highlight.SetActive(true);
		activeHighlightImages.Add(highlight);

		Button next = shownPanel.transform.Find("NextBtn").GetComponent<Button>();
		next.onClick.RemoveAllListeners();
		next.gameObject.SetActive(IsTapStage(currentStage) || currentStage == Stage.PreMatch);
		next.onClick.AddListener(() =>
		{
			if (currentStage == Stage.PreMatch)
			{
				showTutorialOnNextContinue = false;
			}
			GotoNextStage();
		});
	}

	void HidePanels()
	{
		DisableActiveHighlightImages();
		foreach (Transform child in transform)
		{
			if (System.Enum.IsDefined(typeof(Stage), child.name))
			{
				child.gameObject.SetActive(false);
			}
		}
		shownPanel = null;
	}
}
