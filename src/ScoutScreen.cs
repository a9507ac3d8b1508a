/*
 * Draws the scouting panel of the facilities screen: a row per scout and per saved search, cloned
 * from hidden HelperRow templates and kept in dictionaries so that later calls redraw the same row
 * instead of adding another. drawScoutScreen must run first, because it finds the tree and
 * assignments containers that switchScreens uses and hides the templates before
 * Scouting.InitScoutScreen starts adding rows. Each row reads Game.instance.g_Scouts or
 * g_ScoutingSearch when it is drawn. A search counts as completed once its end date is set and
 * reached, and its row then shows View and, until read, a blob instead of Finish. ShowAssignModal
 * gathers countries, positions and squads through toggle listeners for
 * Scouting.CreateScoutCountryReport, and ViewCountryScoutReport with GetPlayerScoutResultString
 * turns a finished search into player rows with verdict text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scouting network: a row per scout (assign him to a country search or recall him), a row per
/// scout report (running ones can be finished for credits, completed ones viewed), and the
/// scouting tech tree. Scouting keeps the rows in step with Game.g_Scouts and
/// Game.g_ScoutingSearch through the Add/Remove/Set methods.
/// </summary>
public class ScoutScreen : FacilitiesTechTree
{
	/// <summary>
	/// Passed to the shared DrawTechTree as the tree to draw on this screen.
	/// </summary>
	const int SCOUTING_TREE = 4;

	GameObject tree;
	GameObject assignments;
	/// <summary>
	/// Rows by scout id; DrawScoutRow reuses an entry unless Unity has destroyed its GameObject,
	/// which then compares equal to null.
	/// </summary>
	readonly Dictionary<int, GameObject> scoutRows = new Dictionary<int, GameObject>();
	/// <summary>
	/// Rows by ScoutSearch.searchid, which AddScoutReport reads from the list entry at the index it
	/// is given.
	/// </summary>
	readonly Dictionary<string, GameObject> reportRows = new Dictionary<string, GameObject>();

	public void drawScoutScreen()
	{
		Translation.TranslateScoutScreen(gameObject);
		tree = transform.Find("TrainingTreeContainer").gameObject;
		assignments = transform.Find("ScoutAssignments").gameObject;
		DrawTechTree(gameObject, tree, SCOUTING_TREE);
		transform.Find("ScoutAssignments/Reports/Header/Text").GetComponent<Text>().text = Translation.GetText("scout-report");
		Template("Scouts/ScoutList").SetActive(false);
		Template("Reports/ReportList").SetActive(false);

		Button toggle = transform.Find("ToggleButton").GetComponent<Button>();
		// Clearing first keeps a second drawScoutScreen from stacking listeners; two listeners
		// would swap the views and swap them straight back on one click.
		toggle.onClick.RemoveAllListeners();
		toggle.onClick.AddListener(() => switchScreens(0));

		Scouting.InitScoutScreen();
		UpdateScoutBlobs();
	}

	/// <summary>
	/// 1 shows the tech tree, 2 the scouts and reports, 0 swaps them.
	/// </summary>
	public void switchScreens(int forceScreen)
	{
		if (forceScreen != 0)
		{
			tree.SetActive(forceScreen == 1);
			assignments.SetActive(forceScreen == 2);
		}
		else
		{
			tree.SetActive(!tree.activeSelf);
			// This reads the tree's new state, so the two containers always end up opposite: an
			// active tree becomes hidden and the assignments are shown.
			assignments.SetActive(!tree.activeSelf);
		}
		// The button is labelled with the view it will switch to, not the one now shown.
		transform.Find("ToggleButton/Text").GetComponent<Text>().text = Translation.GetText(tree.activeSelf ? "your-scouts" : "assign-points");
		if (assignments.activeSelf)
		{
			// Days left are only recomputed when the list becomes visible, so they stay current
			// without a per-frame update.
			RefreshScoutReportDurations();
			UpdateScoutBlobs();
		}
	}

	GameObject Template(string list)
	{
		// Each list keeps one hidden HelperRow that NewRow clones; drawScoutScreen hides these so
		// only the clones are seen.
		return transform.Find("ScoutAssignments/" + list + "/HelperRow").gameObject;
	}

	GameObject NewRow(string list, string name)
	{
		GameObject template = Template(list);
		// Parenting to the template's parent places the clone in the same list layout; false keeps
		// its local transform as the template's.
		GameObject row = Instantiate(template, template.transform.parent, false);
		row.name = name;
		row.SetActive(true);
		return row;
	}

	public void RemoveScouts()
	{
		foreach (GameObject row in scoutRows.Values)
		{
			Destroy(row);
		}
		scoutRows.Clear();
	}

	public void AddScout(int scoutId)
	{
		DrawScoutRow(scoutId, Game.instance.g_Scouts[scoutId].GetCurrentAssignmentIndex());
	}

	public void SetScoutOnAssignment(int scoutId, int scoutAssignmentId)
	{
		DrawScoutRow(scoutId, scoutAssignmentId);
	}

	public void SetScoutAvailable(int scoutId)
	{
		DrawScoutRow(scoutId, -1);
	}

	void DrawScoutRow(int scoutId, int assignmentIdx)
	{
		if (!Game.instance.g_Scouts.ContainsKey(scoutId))
		{
			return;
		}
		GameObject row;
		// Listeners are only added when the row is created, so redraws don't add duplicate
		// handlers; each lambda captures this scoutId.
		if (!scoutRows.TryGetValue(scoutId, out row) || row == null)
		{
			row = NewRow("Scouts/ScoutList", "Scout " + scoutId);
			scoutRows[scoutId] = row;
			row.transform.Find("AssignBtn").GetComponent<Button>().onClick.AddListener(() => ShowAssignModal(scoutId));
			row.transform.Find("RecallBtn").GetComponent<Button>().onClick.AddListener(() => Scouting.RecallScout(scoutId));
		}

		// Any index outside g_ScoutingSearch means free, so -1 from SetScoutAvailable and a stale
		// index both show the Assign button; index 3 with two searches is also free.
		bool busy = assignmentIdx > -1 && assignmentIdx < Game.instance.g_ScoutingSearch.Count;
		row.transform.Find("Name").GetComponent<Text>().text = Game.instance.g_Scouts[scoutId].GetName();
		row.transform.Find("Status").GetComponent<Text>().text = busy ? ReportTitle(Game.instance.g_ScoutingSearch[assignmentIdx]) : string.Empty;
		row.transform.Find("AssignBtn").gameObject.SetActive(!busy);
		row.transform.Find("RecallBtn").gameObject.SetActive(busy);
	}

	public void RemoveScoutReports()
	{
		foreach (GameObject row in reportRows.Values)
		{
			Destroy(row);
		}
		reportRows.Clear();
	}

	public void RemoveScoutReport(string scoutReportId, ScoutAssignmentTypes type)
	{
		GameObject row;
		if (reportRows.TryGetValue(scoutReportId, out row))
		{
			Destroy(row);
			reportRows.Remove(scoutReportId);
		}
	}

	/// <summary>
	/// Draws the report rows again from the saved searches, with their days left.
	/// </summary>
	public void RefreshScoutReportDurations()
	{
		for (int i = 0; i < Game.instance.g_ScoutingSearch.Count; i++)
		{
			// ScoutSearch.type is stored as an int and cast back to the enum here.
			AddScoutReport(i, (ScoutAssignmentTypes)Game.instance.g_ScoutingSearch[i].type);
		}
	}

	/// <summary>
	/// Adds (or redraws) the row of the report at an index of Game.g_ScoutingSearch.
	/// </summary>
	public void AddScoutReport(int scoutAssignmentId, ScoutAssignmentTypes type)
	{
		// Out-of-range indexes draw nothing, including a negative result from FindScoutReportById
		// when CompleteScoutReport looks up an id it cannot find.
		if (scoutAssignmentId < 0 || scoutAssignmentId >= Game.instance.g_ScoutingSearch.Count)
		{
			return;
		}
		ScoutSearch search = Game.instance.g_ScoutingSearch[scoutAssignmentId];
		string searchId = search.searchid;
		GameObject row;
		if (!reportRows.TryGetValue(searchId, out row) || row == null)
		{
			row = NewRow("Reports/ReportList", "Report " + searchId);
			reportRows[searchId] = row;
			// Only a player search passes a player to BuyFinishReport, its first id; a country
			// search or an empty id array passes 0. The value is fixed when the row is created.
			int playerToShow = type == ScoutAssignmentTypes.Player && search.id.Length > 0 ? search.id[0] : 0;
			row.transform.Find("ViewBtn").GetComponent<Button>().onClick.AddListener(() => Scouting.ShowCompletedScoutReportModal(searchId));
			row.transform.Find("FinishBtn").GetComponent<Button>().onClick.AddListener(() => Scouting.BuyFinishReport(searchId, playerToShow));
			row.transform.Find("FinishBtn/Text").GetComponent<Text>().text = Translation.GetText("finish");
			// The credit cost is written only when the row is created, so redraws keep the cost
			// shown at that moment.
			row.transform.Find("FinishBtn/CreditsText").GetComponent<Text>().text = Scouting.GetInstantReportCost().ToString();
			row.transform.Find("ViewBtn/Text").GetComponent<Text>().text = Translation.GetText("view");
		}
		row.transform.Find("Title").GetComponent<Text>().text = ReportTitle(search);

		// DateTime.MaxValue marks an end date not yet set; a search is completed when its end date
		// is set and not after the current date.
		bool completed = search.dateend != DateTime.MaxValue && search.dateend <= Game.instance.CurrentDate;
		if (completed)
		{
			row.transform.Find("Status").GetComponent<Text>().text = Translation.GetText("scout-report");
		}
		else
		{
			// Days left are the assignment duration minus the days since the start, floored at 0:
			// a 10-day assignment started 4 days ago shows 6, and one past its length but not yet
			// completed shows 0.
			int daysLeft = Math.Max(0, Scouting.GetScoutAssignmentDuration(scoutAssignmentId) - (Game.instance.CurrentDate - search.datestart).Days);
			row.transform.Find("Status").GetComponent<Text>().text = Translation.GetText("scout-report-in-progress") + " - "
				+ Translation.GetText("number-of-days").Replace("{number}", daysLeft.ToString());
		}
		row.transform.Find("ViewBtn").gameObject.SetActive(completed);
		row.transform.Find("FinishBtn").gameObject.SetActive(!completed);
		// Same unread rule as UpdateScoutBlobs, so both paths agree on which rows carry the blob.
		row.transform.Find("NewBlob").gameObject.SetActive(completed && !search.viewed);
	}

	public void CompleteScoutReport(string scoutReportId, ScoutAssignmentTypes type)
	{
		// Reports are found by id because the row key is the searchid, while AddScoutReport needs
		// the list index.
		AddScoutReport(Scout.FindScoutReportById(scoutReportId), type);
		UpdateScoutBlobs();
	}

	public void DisplayError(ScoutAssignmentError err)
	{
		switch (err)
		{
			case ScoutAssignmentError.ScoutUnavailable:
				Helpers.ShowToast(Translation.GetText("scout-error-unavailable"));
				break;
			case ScoutAssignmentError.InvalidPlayer:
				Helpers.ShowToast(Translation.GetText("scout-error-invalid-player"));
				break;
			case ScoutAssignmentError.PlayerCountryLocked:
				Helpers.ShowToast(Translation.GetText("scout-error-country-locked"));
				break;
		}
	}

	/// <summary>
	/// Shows the count of reports waiting to be read on the toggle, and marks the unread rows.
	/// </summary>
	public void UpdateScoutBlobs()
	{
		// The toggle's count comes from Scouting, and the loop below only marks rows already
		// built; searches with no row are skipped.
		UI.GetInstance().UpdateCountBlob(transform.Find("ToggleButton/ScoutBlob").gameObject, Scouting.GetNumUnviewedScoutReports());
		foreach (ScoutSearch search in Game.instance.g_ScoutingSearch)
		{
			GameObject row;
			if (reportRows.TryGetValue(search.searchid, out row) && row != null)
			{
				row.transform.Find("NewBlob").gameObject.SetActive(!search.viewed && search.dateend != DateTime.MaxValue && search.dateend <= Game.instance.CurrentDate);
			}
		}
	}

	static string ReportTitle(ScoutSearch search)
	{
		if (search.type == (int)ScoutAssignmentTypes.Player)
		{
			// A player search names its first id; an empty id array leaves only the label.
			return Translation.GetText("scout-player") + ": " + (search.id.Length > 0 ? Player.GetName(search.id[0], false) : string.Empty);
		}
		// Any other type reads its ids as countries and joins their names with commas.
		return Translation.GetText("scouting-assignment") + ": " + string.Join(", ", search.id.Select(c => CountryData.GetName(c)).ToArray());
	}

	/// <summary>
	/// Lets the scout be sent on a country search: the countries he can cover, the positions to
	/// look for and which squads (first team, squad, youth) to scout for.
	/// </summary>
	void ShowAssignModal(int scoutId)
	{
		GameObject modal = ModalController.Instance().ShowAssignScoutModal();
		if (modal == null)
		{
			return;
		}
		Scout scout = Game.instance.g_Scouts[scoutId];
		int maxCountries = scout.GetAvailableNumSearchableCountries();
		int maxPositions = scout.GetAvailableNumSearchablePositions();
		int[] continents = scout.GetAvailableSearchContinents();
		List<int> countries = new List<int>();
		List<int> positions = new List<int>();
		// All three squads start selected, matching the toggles switched on below.
		bool[] scoutFor = { true, true, true };
		Transform panel = modal.transform.Find("BottomPanel");

		panel.Find("Countries/Title").GetComponent<Text>().text = Translation.TemplateReplace(Translation.GetText("select-countries-prompt"),
			new Dictionary<string, string> { { "count", maxCountries.ToString() } });
		// Only popular countries on the continents this scout can reach are offered, ordered by
		// CustomSort.SearchSortCountries.
		List<int> countryIds = Game.instance.g_CountryData.Where(c => c.Value.Popular && Array.IndexOf(continents, c.Value.Continent) > -1).Select(c => c.Key).ToList();
		countryIds.Sort(CustomSort.SearchSortCountries);
		foreach (int countryId in countryIds)
		{
			int id = countryId;
			Toggle toggle = AddToggle(panel.Find("Countries/ScrollView/Content/CountryToggle").gameObject, CountryData.GetName(id));
			toggle.transform.Find("Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(id));
			// AddToggle starts each toggle off, so the list starts empty and holds exactly the
			// ticked countries.
			toggle.onValueChanged.AddListener(on => { if (on) countries.Add(id); else countries.Remove(id); });
		}

		panel.Find("Positions/Title").GetComponent<Text>().text = Translation.GetText("select-position") + " (" + maxPositions + ")";
		foreach (int position in Constants.GetAllPlayerPositions())
		{
			int pos = position;
			Toggle toggle = AddToggle(panel.Find("Positions/ScrollView/Content/PositionToggle").gameObject, Helpers.GetPlayerPositionString(pos));
			toggle.onValueChanged.AddListener(on => { if (on) positions.Add(pos); else positions.Remove(pos); });
		}

		string[] squads = { "FirstTeam", "Squad", "Youth" };
		string[] squadKeys = { "first-team", "squad", "youth" };
		for (int i = 0; i < squads.Length; i++)
		{
			int category = i;
			Toggle toggle = panel.Find("ScoutFor/" + squads[i]).GetComponent<Toggle>();
			toggle.transform.Find("Label").GetComponent<Text>().text = Translation.GetText(squadKeys[i]);
			// isOn is set before the listener is added, so this does not call back into scoutFor,
			// which already holds true.
			toggle.isOn = true;
			toggle.onValueChanged.AddListener(on => scoutFor[category] = on);
		}

		Button confirm = panel.Find("ConfirmBtn").GetComponent<Button>();
		confirm.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("scout-assign");
		confirm.onClick.AddListener(() =>
		{
			// Checks run in order and show only the first failure; the toast reuses the title
			// text, which states the limit. With a limit of 2, ticking 3 countries shows the
			// country prompt.
			if (countries.Count == 0 || countries.Count > maxCountries)
			{
				Helpers.ShowToast(panel.Find("Countries/Title").GetComponent<Text>().text);
			}
			else if (positions.Count == 0 || positions.Count > maxPositions)
			{
				Helpers.ShowToast(panel.Find("Positions/Title").GetComponent<Text>().text);
			}
			else if (!scoutFor.Any(b => b))
			{
				Helpers.ShowToast(Translation.GetText("select"));
			}
			else if (!Scouting.CreateScoutCountryReport(scoutId, countries, scoutFor, positions, new List<int>()))
			{
				DisplayError(ScoutAssignmentError.ScoutUnavailable);
			}
		});
	}

	static Toggle AddToggle(GameObject template, string label)
	{
		// The template stays hidden so only its clones show in the list.
		template.SetActive(false);
		GameObject item = Instantiate(template, template.transform.parent, false);
		item.name = label;
		item.SetActive(true);
		item.transform.Find("Label").GetComponent<Text>().text = label;
		Toggle toggle = item.GetComponent<Toggle>();
		toggle.isOn = false;
		return toggle;
	}

	/// <summary>
	/// Opens a completed country report: the players found, best recommendation first.
	/// </summary>
	public static void ViewCountryScoutReport(string scoutReportId)
	{
		int idx = Scout.FindScoutReportById(scoutReportId);
		if (idx < 0)
		{
			return;
		}
		GameObject modal = ModalController.Instance().ShowCountryScoutReportModal();
		if (modal == null)
		{
			return;
		}
		ScoutSearch search = Game.instance.g_ScoutingSearch[idx];
		modal.transform.Find("BottomPanel/Title").GetComponent<Text>().text = ReportTitle(search);
		Transform content = modal.transform.Find("BottomPanel/ScrollView/Content");
		GameObject template = content.Find("PlayerRow").gameObject;
		template.SetActive(false);
		// The empty-list row is shown only when the search found no players.
		content.Find("NoPlayersRow").gameObject.SetActive(search.results.Count == 0);

		// first team, squad and youth recommendations first, then the rest
		foreach (ScoutSearchPlayer report in search.results.OrderBy(r => r.recommendation < 0 ? 3 : r.recommendation))
		{
			int playerId = report.playerid;
			GameObject row = Instantiate(template, content, false);
			row.name = "Player " + playerId;
			row.SetActive(true);
			row.transform.Find("PlayerPos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(Player.GetPosition(playerId, true));
			row.transform.Find("PlayerPos").GetComponent<Text>().color = Player.GetPositionColour(playerId);
			row.transform.Find("PlayerName").GetComponent<Text>().text = Player.GetName(playerId, false);
			row.transform.Find("PlayerAge").GetComponent<Text>().text = Player.GetAge(playerId).ToString();
			row.transform.Find("ClubName").GetComponent<Text>().text = Club.GetName(Player.GetClubID(playerId));
			row.transform.Find("Report").GetComponent<Text>().text = GetPlayerScoutResultString(report);
			row.GetComponent<Button>().onClick.AddListener(() => ModalController.Instance().ShowPlayerProfileModal(playerId));
		}

		// This method is static, so it reaches the screen through UI to refresh the blobs and
		// skips the refresh when no scout screen exists.
		if (UI.GetInstance().scoutScreen != null)
		{
			UI.GetInstance().scoutScreen.UpdateScoutBlobs();
		}
	}

	/// <summary>
	/// The scout's verdict on a player: which squad he would fit, and how his current level and
	/// his potential compare within it.
	/// </summary>
	public static string GetPlayerScoutResultString(ScoutSearchPlayer report)
	{
		string verdict;
		switch (report.recommendation)
		{
			case 0: verdict = "first-team"; break;
			case 1: verdict = "squad"; break;
			case 2: verdict = "youth"; break;
			case -2: verdict = "top-players"; break;
			// Any value not listed, -1 included, falls back to the lowest verdict.
			default: verdict = "verypoor"; break;
		}
		string text = Translation.GetText(verdict);

		// Index 0 is the current level and index 1 the potential; a value outside 1 to 5 leaves
		// that part out of the text.
		int[] strengths = Scouting.DecodeRatingAndPotentialDescriptions(report.prediction);
		if (strengths[0] >= 1 && strengths[0] <= 5)
		{
			text += " - " + Translation.GetText("overall") + ": " + StrengthText(strengths[0]);
		}
		if (strengths[1] >= 1 && strengths[1] <= 5)
		{
			text += " - " + Translation.GetText("max") + ": " + StrengthText(strengths[1]);
		}
		return text;
	}

	/// <summary>
	/// 1 is a player of 94 or more; 2 to 5 go from the top to the bottom of the squad's band.
	/// </summary>
	static string StrengthText(int strength)
	{
		// 1 and 2 read as very good, 3 and 4 as good, and 5 or more as poor; a strength of 3 gives
		// good.
		return Translation.GetText(strength <= 2 ? "verygood" : strength <= 4 ? "good" : "poor");
	}
}
