/*
 * The filter state lives in static fields, so a filter modal can set it through the static setters
 * without holding the screen; each setter then redraws the button labels on the screen that UI
 * holds, if there is one. drawClubSearchScreen wires the buttons and shows the form. Search runs
 * every player through Matches, sorts the hits by rating and draws the first MAX_RESULTS as rows
 * cloned from a hidden template. Country, league and club are chained: PopulateLeagues fills the
 * league choices and clears league and club, and PopulateClubs fills the club choices and clears
 * the club.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Player search. The filters (position, role, nationality, country, league, club, rating, age,
/// value and transfer status) are picked in the filter modals, which hand them over through the
/// static setters; they are kept between visits until reset. Search lists the matching players
/// of other clubs and free agents, best rated first.
/// </summary>
public class ClubSearchScreen : MonoBehaviour
{
	/// <summary>
	/// Search keeps only this many of the sorted matches; the rest are dropped.
	/// </summary>
	const int MAX_RESULTS = 60;
	/// <summary>
	/// An upper age of MAX_AGE or more means no ceiling: Matches then ignores the upper age and the
	/// label shows a "+".
	/// </summary>
	const int MAX_AGE = 35;
	/// <summary>
	/// As with age, a top value of MAX_VALUE or more lifts the ceiling; the value modal gets both
	/// bounds divided by 1000.
	/// </summary>
	const int MAX_VALUE = 99999000;

	// -1 (0 for the club and the transfer status) means any
	static int position = -1, role = -1, nationality = -1, country = -1, leagueID = -1, clubID, transferStatus;
	/// <summary>
	/// These are the defaults that resetSearch restores.
	/// </summary>
	static int minRating, maxRating = 99, minAge = 15, maxAge = MAX_AGE, minValue, maxValue = MAX_VALUE;
	/// <summary>
	/// A label is read only while its id is not the "any" value, so a stale text left after a reset
	/// is never shown.
	/// </summary>
	static string positionText, roleText, nationalityText, countryText, leagueText, clubText;
	/// <summary>
	/// The choices offered by the league and club modals. While one is empty, its button shows a
	/// toast asking for the level above instead of opening a modal.
	/// </summary>
	static Dictionary<int, LeagueData> leagues = new Dictionary<int, LeagueData>();
	static Dictionary<int, Club> clubs = new Dictionary<int, Club>();

	/// <summary>
	/// Per-instance guard, because SearchBtn and ResetBtn get AddListener without a
	/// RemoveAllListeners first; wiring them twice would fire each click twice.
	/// </summary>
	bool buttonsWired;

	/// <summary>
	/// Indexed by transferStatus, so the status must stay in 0 to 4, the same range the switch in
	/// Matches handles; the entries are translation keys for the status label.
	/// </summary>
	static readonly string[] transferStatusKeys = { "any", "not-listed", "transfer-listed", "loan-listed", "free-agent" };

	/// <summary>
	/// Null when no screen is set on UI, so the static methods check it before touching any UI.
	/// </summary>
	static ClubSearchScreen ShownScreen
	{
		get { return UI.GetInstance().searchScreen; }
	}

	/// <summary>
	/// Each setter stores the pick and refreshes the labels; the new filter counts only from the
	/// next Search.
	/// </summary>
	public static void SetPositionToSearch(int pos, string text) { position = pos; positionText = text; Redraw(); }

	public static void SetRoleToSearch(int roleID, string text) { role = roleID; roleText = text; Redraw(); }

	public static void SetNatToSearch(int countryDataID, string text) { nationality = countryDataID; nationalityText = text; Redraw(); }

	public static void SetCountryToSearch(int countryID, string text) { country = countryID; countryText = text; Redraw(); }

	public static void SetLeagueIdToSearch(int id, string text) { leagueID = id; leagueText = text; Redraw(); }

	public static void SetClubIdToSearch(int id, string text) { clubID = id; clubText = text; Redraw(); }

	public static void SetRatingToSearch(int min, int max) { minRating = min; maxRating = max; Redraw(); }

	public static void SetAgeToSearch(int min, int max) { minAge = min; maxAge = max; Redraw(); }

	public static void SetValueToSearch(int min, int max) { minValue = min; maxValue = max; Redraw(); }

	public static void SetTransferStatusToSearch(int status) { transferStatus = status; Redraw(); }

	/// <summary>
	/// A new country offers its leagues, and clears the league and club picked before.
	/// </summary>
	public static void PopulateLeagues(int countryID)
	{
		// Keyed by LeagueID, so the leagues of one association need distinct ids, since
		// ToDictionary throws on a repeated key.
		leagues = Game.instance.g_LeagueData.Values.Where(l => l.AssociationID == countryID).ToDictionary(l => l.LeagueID, l => l);
		// Clearing the clubs makes the club button ask for a league again until PopulateClubs
		// runs.
		clubs = new Dictionary<int, Club>();
		leagueID = -1;
		clubID = 0;
		Redraw();
	}

	public static void PopulateClubs(LeagueData league)
	{
		// Takes every club whose league resolves to this LeagueID; the earlier club pick no longer
		// applies, so clubID goes back to 0.
		clubs = Game.instance.g_ClubData.Where(c => Club.GetLeagueDataId(c.Key) == league.LeagueID).ToDictionary(c => c.Key, c => c.Value);
		clubID = 0;
		Redraw();
	}

	/// <summary>
	/// Also bound to ResetBtn. Besides the static filters it clears the name box, which is not part
	/// of the static state, and goes back to the form.
	/// </summary>
	public static void resetSearch()
	{
		position = role = nationality = country = leagueID = -1;
		clubID = transferStatus = 0;
		minRating = 0;
		maxRating = 99;
		minAge = 15;
		maxAge = MAX_AGE;
		minValue = 0;
		maxValue = MAX_VALUE;
		leagues = new Dictionary<int, LeagueData>();
		clubs = new Dictionary<int, Club>();

		ClubSearchScreen screen = ShownScreen;
		if (screen != null)
		{
			screen.transform.Find("Container/InputField").GetComponent<InputField>().text = string.Empty;
			screen.ShowForm();
		}
	}

	static void Redraw()
	{
		ClubSearchScreen screen = ShownScreen;
		if (screen != null)
		{
			// Only the labels change; the form or results panel shown stays as it is.
			screen.DrawFilters();
		}
	}

	/// <summary>
	/// Safe to call on every visit: the filter buttons are rebound through Wire, and the two action
	/// buttons are bound only once.
	/// </summary>
	public void drawClubSearchScreen()
	{
		Translation.TranslateSearchScreen(gameObject);
		transform.Find("Container/Panel/ValueSearch/Text").GetComponent<Text>().text = Translation.GetText("Squad-Value");
		transform.Find("Container/Panel/SpecialitiesSearch").gameObject.SetActive(false);

		if (!buttonsWired)
		{
			buttonsWired = true;
			Wire("PositionSearch", () => ModalController.Instance().ShowPlayerPosModal());
			Wire("RoleSearch", () => ModalController.Instance().ShowPlayerRolesModal());
			Wire("NationalitySearch", () => ModalController.Instance().ShowPlayerNatModal());
			Wire("TransferStatusSearch", () => ModalController.Instance().ShowTransferStatusModal());
			Wire("CountrySearch", () => ModalController.Instance().ShowCountryModal());
			// The lambdas read the static bounds when clicked, so the modal opens at the range
			// picked last; for example a maxValue of 99999000 reaches the value modal as 99999.
			Wire("AgeSearch", () => ModalController.Instance().ShowPlayerAgeModal(minAge, maxAge));
			Wire("RatingSearch", () => ModalController.Instance().ShowPlayerRatingModal(minRating, maxRating));
			Wire("ValueSearch", () => ModalController.Instance().ShowPlayerValueModal(minValue / 1000, maxValue / 1000));
			Wire("LeagueSearch", () =>
			{
				if (leagues.Count > 0) { ModalController.Instance().ShowLeaguesModal(leagues); }
				else { Helpers.ShowToast(Translation.GetText("please-select-country")); }
			});
			Wire("ClubSearch", () =>
			{
				if (clubs.Count > 0) { ModalController.Instance().ShowClubsModal(clubs); }
				else { Helpers.ShowToast(Translation.GetText("league-select")); }
			});
			// No RemoveAllListeners here; buttonsWired is what keeps these two from being added
			// twice.
			transform.Find("SearchBtn").GetComponent<Button>().onClick.AddListener(Search);
			transform.Find("ResetBtn").GetComponent<Button>().onClick.AddListener(resetSearch);
		}

		DrawFilters();
		ShowForm();
	}

	/// <summary>
	/// Lists the transfer-listed players of other clubs.
	/// </summary>
	public void drawTransferList()
	{
		// Status 2 is "transfer-listed". The other filters and the name box still apply, and the
		// status stays set afterwards, so the form then shows it.
		transferStatus = 2;
		Search();
	}

	/// <summary>
	/// Lists the players other clubs offer on loan.
	/// </summary>
	public void drawLoanList()
	{
		transferStatus = 3;
		Search();
	}

	/// <summary>
	/// Expects the button at Container/Panel/&lt;filter&gt;/Button; earlier listeners are removed
	/// so a rebind replaces them.
	/// </summary>
	void Wire(string filter, UnityEngine.Events.UnityAction action)
	{
		Button button = transform.Find("Container/Panel/" + filter + "/Button").GetComponent<Button>();
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener(action);
	}

	/// <summary>
	/// The form and the results panel are shown one at a time; DrawResults does the opposite
	/// switch.
	/// </summary>
	void ShowForm()
	{
		transform.Find("Container").gameObject.SetActive(true);
		transform.Find("SearchResults").gameObject.SetActive(false);
	}

	void DrawFilters()
	{
		string any = Translation.GetText("any");
		SetFilterText("PositionSearch", position == -1 ? any : positionText);
		SetFilterText("RoleSearch", role == -1 ? any : roleText);
		SetFilterText("NationalitySearch", nationality == -1 ? any : nationalityText);
		SetFilterText("CountrySearch", country == -1 ? any : countryText);
		SetFilterText("LeagueSearch", leagueID == -1 ? any : leagueText);
		// The club filter uses 0, not -1, as "any", matching resetSearch and the check in Matches.
		SetFilterText("ClubSearch", clubID == 0 ? any : clubText);
		SetFilterText("TransferStatusSearch", Translation.GetText(transferStatusKeys[transferStatus]));
		SetFilterText("RatingSearch", minRating + " - " + maxRating);
		// For example minAge 15 and maxAge 35 read "15 - 35+", which marks that older players are
		// included.
		SetFilterText("AgeSearch", minAge + " - " + maxAge + (maxAge >= MAX_AGE ? "+" : string.Empty));
		SetFilterText("ValueSearch", Helpers.GetValueText(minValue, true) + " - " + Helpers.GetValueText(maxValue, true) + (maxValue >= MAX_VALUE ? "+" : string.Empty));
	}

	void SetFilterText(string filter, string text)
	{
		transform.Find("Container/Panel/" + filter + "/Button/Text").GetComponent<Text>().text = text;
	}

	/// <summary>
	/// The name must already be trimmed, lowercased and stripped of diacritics, as Search prepares
	/// it. A playerClub of 0 means a free agent, which can never pass the league or country filter.
	/// </summary>
	bool Matches(int playerID, string name, int ownClubID)
	{
		if (!PlayerData.PlayerExists(playerID) || PlayerData.GetRetired(playerID))
		{
			return false;
		}
		int playerClub = Player.GetClubID(playerID);
		string playerName = Player.GetName(playerID, false);
		int number;
		// a name that is only a number is not a real player
		if (playerClub == ownClubID || int.TryParse(playerName, out number))
		{
			return false;
		}
		// A substring test, so an empty name matches everyone and "son" matches any name
		// containing it.
		if (name.Length > 0 && !Helpers.RemoveDiacritics(playerName).ToLower().Contains(name))
		{
			return false;
		}
		// The position filter is a bit mask: a player passes if he shares any bit with it, so a
		// mask of several positions finds players of any of them.
		if ((position != -1 && (Player.GetPosition(playerID) & position) == 0)
			|| (role != -1 && Player.GetDescription(playerID) != role)
			|| (nationality != -1 && PlayerData.GetCountryDataID(playerID) != nationality)
			|| (clubID != 0 && playerClub != clubID)
			|| (leagueID != -1 && (playerClub == 0 || Club.GetLeagueDataId(playerClub) != leagueID))
			|| (country != -1 && (playerClub == 0 || Club.GetCountryDataID(playerClub) != country)))
		{
			return false;
		}

		int rating = Player.GetRating(playerID);
		int age = Player.GetAge(playerID);
		float value = Player.GetValue(playerID, false, Game.instance.CurrentDate);
		// The upper limits apply only below their maximum: with maxAge 35 a 38-year-old passes,
		// while with maxAge 30 a 31-year-old is dropped.
		if (rating < minRating || rating > maxRating || age < minAge || (age > maxAge && maxAge < MAX_AGE)
			|| value < minValue || (value > maxValue && maxValue < MAX_VALUE))
		{
			return false;
		}

		// Each lookup is guarded because a club may have no entry in either table, or an entry
		// whose list is null.
		bool transferListed = playerClub != 0 && Game.instance.g_clubdata_transferlist.ContainsKey(playerClub)
			&& Game.instance.g_clubdata_transferlist[playerClub] != null && Game.instance.g_clubdata_transferlist[playerClub].List != null
			&& Game.instance.g_clubdata_transferlist[playerClub].List.Contains(playerID);
		bool loanListed = playerClub != 0 && Game.instance.g_clubdata_transferprofile.ContainsKey(playerClub)
			&& Game.instance.g_clubdata_transferprofile[playerClub].loanCandidates != null
			&& Game.instance.g_clubdata_transferprofile[playerClub].loanCandidates.Contains(playerID);
		// 1 means a club player on neither list, 2 transfer-listed, 3 loan-listed, 4 without a
		// club; 0 or any other value lets everyone through.
		switch (transferStatus)
		{
			case 1: return playerClub != 0 && !transferListed && !loanListed;
			case 2: return transferListed;
			case 3: return loanListed;
			case 4: return playerClub == 0;
			default: return true;
		}
	}

	void Search()
	{
		// Normalised the same way Matches normalises player names, so the comparison is on like
		// terms.
		string name = Helpers.RemoveDiacritics(transform.Find("Container/InputField").GetComponent<InputField>().text.Trim()).ToLower();
		int ownClubID = Game.GetCurrentUserClubID();
		// Every player in g_PlayerData is checked on each search.
		List<int> found = Game.instance.g_PlayerData.Keys.Where(id => Matches(id, name, ownClubID)).ToList();
		// Sorting before Take keeps the MAX_RESULTS best rated rather than an arbitrary subset.
		found.Sort(CustomSort.SortByRatingDesc);
		DrawResults(found.Take(MAX_RESULTS).ToList());
	}

	/// <summary>
	/// Old rows are found by their "Player " name prefix and destroyed; the template has a
	/// different name, so it stays, hidden, for cloning. Unity delays Destroy to the end of the
	/// frame, so removing children while walking them is fine.
	/// </summary>
	void DrawResults(List<int> players)
	{
		Transform results = transform.Find("SearchResults");
		Transform panel = results.Find("ResultsContainer/ScrollView/Panel");
		GameObject rowTemplate = panel.Find("PlayerRow").gameObject;
		rowTemplate.SetActive(false);
		foreach (Transform row in panel)
		{
			if (row.name.StartsWith("Player "))
			{
				Destroy(row.gameObject);
			}
		}
		panel.Find("NoPlayersRow").gameObject.SetActive(players.Count == 0);

		foreach (int playerID in players)
		{
			// A separate local for each row, so every click listener opens its own player's
			// profile.
			int id = playerID;
			GameObject row = Instantiate(rowTemplate, panel, false);
			row.name = "Player " + id;
			row.SetActive(true);

			Color positionColour = Player.GetPositionColour(id);
			row.transform.Find("PlayerPos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(Player.GetPosition(id, true));
			row.transform.Find("PlayerPos").GetComponent<Text>().color = positionColour;
			row.transform.Find("PlayerName").GetComponent<Text>().text = Player.GetName(id, false);
			row.transform.Find("PlayerAge").GetComponent<Text>().text = Player.GetAge(id).ToString();
			row.transform.Find("PlayerNation").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(PlayerData.GetCountryDataID(id)));
			// The value is cut to a whole number before it is formatted.
			row.transform.Find("PlayerValue").GetComponent<Text>().text = Helpers.GetValueText((int)Player.GetValue(id, false, Game.instance.CurrentDate), true);
			row.GetComponent<Button>().onClick.AddListener(() => ModalController.Instance().ShowPlayerProfileModal(id));
		}

		transform.Find("Container").gameObject.SetActive(false);
		results.gameObject.SetActive(true);
	}
}
