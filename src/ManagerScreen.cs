/*
 * Drives a three-tab manager screen: a career history table, a trophy cabinet and bars for board,
 * fan and media confidence. InitManagerScreen must run first. It loads trophy images, wires the
 * tab buttons, caches the three content panels in fields that every other method reads, builds the
 * trophy clones from a hidden template and fills the history rows. Each Show method then activates
 * its own panel, hides the other two, redraws that panel and sets its translated labels. Game data
 * is read from Game.instance on every draw, so reopening a tab reflects the current profile.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ManagerScreen : MonoBehaviour {
	public enum ScreenTypes {Profile, Trophies, Board};

	/// <summary>
	/// These are set only in InitManagerScreen. Until then they are null, so any Show or Draw
	/// method called earlier throws a NullReferenceException.
	/// </summary>
	GameObject profileContent;
	GameObject trophyContent;
	GameObject boardConfidenceContent;
		

	/// <summary>
	/// Neither the tab listeners nor the trophy clones are checked for earlier copies, so a second
	/// call adds a second set of each.
	/// </summary>
	public void InitManagerScreen()
	{
		// Must run before PopulateTrophyCabinet, which indexes ImageController.trophyImgs by
		// trophy ID.
		ImageController.LoadTrophyImages();

		GameObject screen = UI.screens[Constants.MANAGER_SCREEN];
		screen.transform.Find("Container/ManagerTabs/ProfileTab").GetComponent<Button>().onClick.AddListener(delegate
		{
			ShowProfile();
		});
		screen.transform.Find("Container/ManagerTabs/TrophiesTab").GetComponent<Button>().onClick.AddListener(delegate
		{
			ShowTrophies();
		});
        screen.transform.Find("Container/ManagerTabs/BoardTab").GetComponent<Button>().onClick.AddListener(delegate
		{
			ShowBoardConfidence();
		});

        // These assignments must come before the three draw calls below, which read the fields.
        profileContent = screen.transform.Find("Container/Manager").gameObject;
        trophyContent = screen.transform.Find("Container/Trophies").gameObject;
		boardConfidenceContent = screen.transform.Find("Container/Board").gameObject;

		PopulateTrophyCabinet();
		ShowEarnedTrophies();
		DrawManagerHistory();
		

		 screen.transform.Find("Container/ManagerTabs/ProfileTab/Text").GetComponent<Text>().text = Translation.GetText("history");
		 screen.transform.Find("Container/ManagerTabs/TrophiesTab/Text").GetComponent<Text>().text = Translation.GetText("trophies");
		 screen.transform.Find("Container/ManagerTabs/BoardTab/Text").GetComponent<Text>().text = Translation.GetText("board");
		(boardConfidenceContent.transform.Find("CurrentContainer/Panel/BoostRatings")).gameObject.SetActive(false);
		 
	}

	/// <summary>
	/// A value outside the three enum members matches no branch and changes nothing.
	/// </summary>
	public void DrawManagerScreen(ManagerScreen.ScreenTypes screen)
	{
		if (screen == ManagerScreen.ScreenTypes.Profile) {
			ShowProfile ();
		} else if (screen == ManagerScreen.ScreenTypes.Trophies) {
			ShowTrophies ();
        } else if (screen == ManagerScreen.ScreenTypes.Board) {
			ShowBoardConfidence ();
		}
	}

	/// <summary>
	/// Rows are named from the season key and the club name, so a later call finds the rows made by
	/// an earlier one and rewrites their text instead of adding duplicates. Only seasons not seen
	/// before get fresh clones.
	/// </summary>
	private void DrawManagerHistory()
	{
		GameObject templateItem = profileContent.transform.Find("CurrentContainer/ScrollView/ManagerPanel/ManagerRow").gameObject;

		GameObject newManagerContent;
		// Each new clone is moved to sibling index 0, so the row created last ends on top. With
		// career entries walked in reverse, the first entry's rows end up above those of later
		// entries.
		foreach (KeyValuePair<int, CareerEntry> careerEntry in Game.instance.ManagedProfile.CareerHistory.Reverse())
		{
			foreach (KeyValuePair<string, SeasonHistory> history in careerEntry.Value.seasonHistory)
			{
				// For example, season key "1/2" and a club named "X" give the id "12X".
				var id = history.Key.Replace("/", "") + Club.GetName(careerEntry.Key);

				// GameObject.Find sees only active objects. Rows are activated when created, so
				// later calls still find them.
				if (GameObject.Find(id) == null)
				{
					newManagerContent = GameObject.Instantiate(templateItem, templateItem.transform.parent);
					newManagerContent.transform.SetSiblingIndex(0);
					newManagerContent.transform.name = id;
					newManagerContent.SetActive(true);
				} else
				{
					newManagerContent = GameObject.Find(id);
				}

				newManagerContent.transform.Find("ManagerContent/SeasonName").GetComponent<Text>().text = history.Key.ToString();
				
				newManagerContent.transform.Find("ManagerContent/ClubName").GetComponent<Text>().text = Club.GetName(careerEntry.Key);
				newManagerContent.transform.Find("ManagerContent/Locationdetails/CountryFlag").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(Club.GetCountryDataID(careerEntry.Key)));
				newManagerContent.transform.Find("ManagerContent/WinDetails").GetComponent<Text>().text = history.Value.wins.ToString();
				newManagerContent.transform.Find("ManagerContent/DrawDetails").GetComponent<Text>().text = history.Value.draws.ToString();
				newManagerContent.transform.Find("ManagerContent/LossDetails").GetComponent<Text>().text = history.Value.loses.ToString();
				// The win rate is shown as a percentage with two decimals: 5 wins from 8 games
				// gives "62.50%". With no games played it shows "0%" and the division is skipped.
				newManagerContent.transform.Find("ManagerContent/WinPercentDetails").GetComponent<Text>().text = history.Value.gamesPlayed > 0 ? (((float)history.Value.wins / history.Value.gamesPlayed) * 100).ToString("n2") + "%" : "0%";
				// This sums playerWonCount over every trophy in g_trophies, so each row shows the
				// same total rather than a per-season figure.
				newManagerContent.transform.Find("ManagerContent/TrophiesDetails").GetComponent<Text>().text = Game.instance.g_trophies.Sum(i => i.Value.playerWonCount).ToString();
			}
		}
		//hide template
		templateItem.SetActive(false);
	}

	/// <summary>
	/// Clones the template once per trophy and names each clone after trophyName.
	/// ShowEarnedTrophies finds clones by that name in its path, so names must be unique for each
	/// clone to be reached.
	/// </summary>
	private void PopulateTrophyCabinet()
	{
		GameObject templateItem = trophyContent.transform.Find("CurrentContainer/TrophiesViewport/TrophiesContainer/TrophyCabinet").gameObject;

		GameObject newTroph;
		foreach (KeyValuePair<string, Trophy> trophy in Game.instance.g_trophies)
		{
			// Passing false keeps the template's local position and scale under the new parent.
			newTroph = GameObject.Instantiate(templateItem, templateItem.transform.parent, false);
            newTroph.transform.name = trophy.Value.trophyName;
			newTroph.transform.Find("Trophy").GetComponent<Image>().sprite = ImageController.trophyImgs[trophy.Value.trophyID];
			newTroph.transform.Find("TrophyName").GetComponent<Text>().text = trophy.Value.trophyName;
			newTroph.SetActive(true);
		}
		//hide template
		templateItem.SetActive(false);
	}

	/// <summary>
	/// Runs on init and every time the trophy tab opens, so tints and counts follow changes to
	/// playerWonCount.
	/// </summary>
	private void ShowEarnedTrophies()
	{
		foreach(KeyValuePair<string, Trophy> trophy in Game.instance.g_trophies)
		{
			// Only unwon trophies are tinted. A trophy won later has its colour reset to white.
			if (trophy.Value.playerWonCount == 0) {
				//user has not won the trophy yet, so black out the trophy
				trophyContent.transform.Find("CurrentContainer/TrophiesViewport/TrophiesContainer/" + trophy.Value.trophyName + "/Trophy").GetComponent<Image>().color = Helpers.HexToColour("000000FF");
			} else {
				trophyContent.transform.Find("CurrentContainer/TrophiesViewport/TrophiesContainer/" + trophy.Value.trophyName + "/Trophy").GetComponent<Image>().color = Color.white;
			}
			// The count is written for every trophy, so unwon ones show 0.
			trophyContent.transform.Find("CurrentContainer/TrophiesViewport/TrophiesContainer/" + trophy.Value.trophyName + "/TrophyTimesWon").GetComponent<Text>().text = trophy.Value.playerWonCount.ToString();
        }
	}

	/// <summary>
	/// Fills the bars only once 8 or more games have been played in the current season at the
	/// current club, or when the current season is not the first key in that club's season history.
	/// Otherwise the bars keep whatever values they already hold.
	/// </summary>
	private void DrawBoardConfidence()
	{        
		var boardBar = boardConfidenceContent.transform.Find("CurrentContainer/Panel/Board/PercentageBar").gameObject;
		var fanBar = boardConfidenceContent.transform.Find("CurrentContainer/Panel/Fan/PercentageBar").gameObject;
		var mediaBar = boardConfidenceContent.transform.Find("CurrentContainer/Panel/Media/PercentageBar").gameObject;

        boardBar.GetComponent<ProgressBar>().maxAmount = 100;
        fanBar.GetComponent<ProgressBar>().maxAmount = 100;
        mediaBar.GetComponent<ProgressBar>().maxAmount = 100;

        // For example, 5 games in the club's first season leaves the bars untouched, while 8 games
        // fills them.
        if (Game.instance.ManagedProfile.CareerHistory[Game.GetCurrentUserClubID()].seasonHistory[Game.instance.g_season.SeasonID].gamesPlayed >= 8 ||
            Game.instance.g_season.SeasonID != Game.instance.ManagedProfile.CareerHistory[Game.GetCurrentUserClubID()].seasonHistory.Keys.First())
        {
            // Values above 100 are capped, so a confidence of 130 shows a full bar. Lower values
            // pass through unchanged.
            boardBar.GetComponent<ProgressBar>().currentAmount = (float)Game.instance.ManagedProfile.boardConfidence > 100 ? 100 : (float)Game.instance.ManagedProfile.boardConfidence;
            fanBar.GetComponent<ProgressBar>().currentAmount = (float)Game.instance.ManagedProfile.fansConfidence > 100 ? 100 : (float)Game.instance.ManagedProfile.fansConfidence; ;
            mediaBar.GetComponent<ProgressBar>().currentAmount = (float)Game.instance.ManagedProfile.mediaConfidence > 100 ? 100 : (float)Game.instance.ManagedProfile.mediaConfidence;

            int boardCon = Mathf.RoundToInt((float)Game.instance.ManagedProfile.boardConfidence);
            int fanCon = Mathf.RoundToInt((float)Game.instance.ManagedProfile.fansConfidence);

         
		    // The label is built from the bar's capped currentAmount over its maxAmount of 100,
		    // not from the raw confidence.
		    boardBar.transform.Find("Text").GetComponent<Text>().text = (((int)boardBar.GetComponent<ProgressBar>().currentAmount / boardBar.GetComponent<ProgressBar>().maxAmount) * 100).ToString()+ "%";
		    fanBar.transform.Find("Text").GetComponent<Text>().text = (((int)fanBar.GetComponent<ProgressBar>().currentAmount / fanBar.GetComponent<ProgressBar>().maxAmount) * 100).ToString()+ "%";
		    mediaBar.transform.Find("Text").GetComponent<Text>().text =  (((int)mediaBar.GetComponent<ProgressBar>().currentAmount / mediaBar.GetComponent<ProgressBar>().maxAmount)*100).ToString()+ "%";
        }
        
    }

	/// <summary>
	/// After any Show call, only that tab's panel is active.
	/// </summary>
	private void ShowProfile()
	{
		trophyContent.SetActive(false);
		profileContent.SetActive(true);
		boardConfidenceContent.SetActive (false);
		// Rerunning the history build gives rows to seasons added since the last visit.
		DrawManagerHistory();

		 profileContent.transform.Find("CurrentContainer/ManagerHeaders/SeasonHeader").GetComponent<Text>().text = Translation.GetText("gn-Season");
		 profileContent.transform.Find("CurrentContainer/ManagerHeaders/ClubHeader").GetComponent<Text>().text = Translation.GetText("club");
		 profileContent.transform.Find("CurrentContainer/ManagerHeaders/LocationHeader").GetComponent<Text>().text = Translation.GetText("country");
		 profileContent.transform.Find("CurrentContainer/ManagerHeaders/WinHeader").GetComponent<Text>().text = Translation.GetText("w");
		 profileContent.transform.Find("CurrentContainer/ManagerHeaders/DrawsHeader").GetComponent<Text>().text = Translation.GetText("d");
		 profileContent.transform.Find("CurrentContainer/ManagerHeaders/LossHeader").GetComponent<Text>().text = Translation.GetText("l");
		 // The win-rate header reuses the "w" label with " %" appended.
		 profileContent.transform.Find("CurrentContainer/ManagerHeaders/VerdictHeader").GetComponent<Text>().text = Translation.GetText("w") + " %";
		 profileContent.transform.Find("CurrentContainer/ManagerHeaders/TrophiesHeader").GetComponent<Text>().text = Translation.GetText("trophies");
	}

	private void ShowTrophies()
	{
		profileContent.SetActive (false);
		trophyContent.SetActive (true);
		boardConfidenceContent.SetActive (false);
		ShowEarnedTrophies();

		 trophyContent.transform.Find("CurrentContainer/Trophies Heading/TrophiesHeader").GetComponent<Text>().text = Translation.GetText("trophies");
	}

	/// <summary>
	/// The bars are drawn first. The info texts below are chosen from the raw, uncapped confidence
	/// values.
	/// </summary>
	private void ShowBoardConfidence()
	{
		profileContent.SetActive (false);
		trophyContent.SetActive (false);
		boardConfidenceContent.SetActive (true);
		DrawBoardConfidence ();

		 boardConfidenceContent.transform.Find("CurrentContainer/SeasonHeading/TrophiesHeader").GetComponent<Text>().text = Translation.GetText("approval-ratings");
		 boardConfidenceContent.transform.Find("CurrentContainer/Panel/Board/BoardApproval/Text").GetComponent<Text>().text = Translation.GetText("board-approval");
		 boardConfidenceContent.transform.Find("CurrentContainer/Panel/Board/Info").GetComponent<Text>().text = GetBoardText(Game.instance.ManagedProfile.boardConfidence);
		 boardConfidenceContent.transform.Find("CurrentContainer/Panel/Fan/FanApproval/Text").GetComponent<Text>().text = Translation.GetText("fans-approval");
		 boardConfidenceContent.transform.Find("CurrentContainer/Panel/Fan/Info").GetComponent<Text>().text = GetFanText(Game.instance.ManagedProfile.fansConfidence);
		 boardConfidenceContent.transform.Find("CurrentContainer/Panel/Media/MediaApproval/Text").GetComponent<Text>().text = Translation.GetText("media-approval");
		 boardConfidenceContent.transform.Find("CurrentContainer/Panel/Media/Info").GetComponent<Text>().text = GetMediaText(Game.instance.ManagedProfile.mediaConfidence);
		 boardConfidenceContent.transform.Find("CurrentContainer/Panel/BoostRatings/Text").GetComponent<Text>().text = Translation.GetText("boost-rating");
	}

	/// <summary>
	/// There are six bands, each including its lower bound: below 20, then 20, 30, 45, 55 and 75
	/// upward. For example, 44.9 gives band 3 and 45 gives band 4. NaN fails every comparison and
	/// reaches the last branch.
	/// </summary>
	private string GetBoardText(double boardCon)
	{
		if (boardCon < 20) 
			return Translation.GetText("board-approval-1-a");
		else if (boardCon >= 20 && boardCon < 30)
			return Translation.GetText("board-approval-2");
		else if (boardCon >= 30 && boardCon < 45)
			return Translation.GetText("board-approval-3");
		else if (boardCon >= 45 && boardCon < 55)
			return Translation.GetText("board-approval-4");
		else if (boardCon >= 55 && boardCon < 75)
			return Translation.GetText("board-approval-5");
		else
			return Translation.GetText("board-approval-6");
	}

	/// <summary>
	/// The bands start at 25, 45, 55, 65 and 80, each including its lower bound. For example, 64.99
	/// picks band 4, 65 picks band 5, and any value from 80 up picks band 6.
	/// </summary>
	private string GetFanText(double fanCon)
	{
		if (fanCon < 25)
			return Translation.GetText("fan-approval-1");
		else if (fanCon >= 25 && fanCon < 45)
			return Translation.GetText("fan-approval-2");
		else if (fanCon >= 45 && fanCon < 55)
			return Translation.GetText("fan-approval-3");
		else if (fanCon >= 55 && fanCon < 65)
			return Translation.GetText("fan-approval-4");
		else if (fanCon >= 65 && fanCon < 80)
			return Translation.GetText("fan-approval-5");
		else
			return Translation.GetText("fan-approval-6");
	}

	/// <summary>
	/// Uses the same thresholds as GetFanText but its own keys, so changing one method's thresholds
	/// leaves the other's alone.
	/// </summary>
	private string GetMediaText(double mediaCon)
	{
		if (mediaCon < 25)
			return Translation.GetText("media-approval-1");
		else if (mediaCon >= 25 && mediaCon < 45)
			return Translation.GetText("media-approval-2");
		else if (mediaCon >= 45 && mediaCon < 55)
			return Translation.GetText("media-approval-3");
		else if (mediaCon >= 55 && mediaCon < 65)
			return Translation.GetText("media-approval-4");
		else if (mediaCon >= 65 && mediaCon < 80)
			return Translation.GetText("media-approval-5");
		else
			return Translation.GetText("media-approval-6");
	}
}
