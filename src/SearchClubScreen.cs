/*
 * Runs a club search screen. Update polls the input field every frame and starts the Search
 * coroutine once the text is longer than two characters and no search is running. Search shows a
 * spinner and runs GetResults on a background thread. GetResults reads the input on the Unity
 * thread, then filters g_ClubData by existence and by a case-insensitive, diacritic-free name
 * match into the shared results dictionary. drawSearchResults then builds up to 30 clickable rows.
 * The static searching, searched and searchChanged flags coordinate Update with the coroutine, and
 * resetSearch and resetInput return the screen to its empty input state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using CielaSpike;

public class SearchClubScreen : MonoBehaviour {
    static Dictionary<int, LeagueData> leagueList = new Dictionary<int, LeagueData>();
    static Dictionary<int, Club> clubList = new Dictionary<int, Club>();
	static Dictionary<int, CountryData> nationalityList;
    public static int clubID = 0;
    /// <summary>
    /// Ten slots, all set back to zero by resetSearch.
    /// </summary>
    public static int[] selectedAmount = new int[10];

    protected string searchTerm = String.Empty;
    /// <summary>
    /// GetResults fills this on the background thread, and Search reads it after the task finishes,
    /// so both coroutines share this instance field.
    /// </summary>
    private Dictionary<int, Club> results = new Dictionary<int, Club>();
    public static bool searched = false, searching = false, searchChanged = false;

	void OnDisable(){
		// Clears the flag so Update can start a new search when the screen returns, even if the
		// running Search never reached the line that clears it.
		searching = false;
	}

	void Update(){
		var game = Game.instance;
		GameObject searchPlayerCanvas = UI.screens[50];
		GameObject container = searchPlayerCanvas.transform.Find("Container").gameObject;

		//Check if we need to do a search
		if (container.transform.Find("InputField").gameObject.GetComponent<InputField>().text != searchTerm) {
			// Any difference from the last seen term, including a deletion, marks the search as
			// stale.
			searchChanged = true;
		}
		if (searchChanged) {
			searchTerm = container.transform.Find("InputField").gameObject.GetComponent<InputField>().text;
			// At least three characters are needed. While a search is running, searchChanged stays
			// true, so the newest term is searched on a later frame once searching clears.
			if (container.transform.Find("InputField").gameObject.GetComponent<InputField>().text.Length > 2 && !searching) {
                StartCoroutine(Search());
                searched = true;
                searchChanged = false;
            }
		}

		//Check if we need to reset the search
		if (searchTerm == String.Empty && container.transform.Find("InputField").gameObject.GetComponent<InputField>().text.Length == 0) {
			// This runs every frame while both the field and the stored term are empty, keeping
			// the screen in its input state.
			resetSearch();
			resetInput();
        }
        else if (searched && searchTerm.Length == 2)
        {
            // Deleting back to exactly two characters after a search resets once, and searched
            // stops it repeating. For example, abc searches, ab resets, and typing abcd searches
            // again.
            searched = false;
            resetSearch();
        }
    }

	public void drawSearchClubScreen(){
		var game = Game.instance;
		PopulateClubs(Game.instance.ManagedClub[0].AssociationID);
		GameObject overlayCanvas = GameObject.Find("OverlayCanvas");
		GameObject searchClubScreen = UI.screens[50];
		GameObject container = searchClubScreen.transform.Find("Container").gameObject;

		//Create headers
		container.transform.Find("TitlePanel/Text").GetComponent<Text>().text = Translation.GetText("club") + " " + Translation.GetText("search");
		Toast toast = GameObject.Find("Toast").GetComponent<Toast>();

		//Asign captions to buttons
		searchClubScreen.transform.Find("ResetBtn").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate() {
			resetSearch();
		});

		searchClubScreen.transform.Find("SearchBtn/Text").GetComponent<Text>().text = Translation.GetText("search");
		searchClubScreen.transform.Find("ResetBtn/Text").GetComponent<Text>().text = Translation.GetText("reset");
		container.transform.Find("InputField/Placeholder").GetComponentInChildren<Text>().text = Translation.GetText("enter-text");

		PopulateClubs(Game.instance.ManagedClub[Game.instance.g_currUser].AssociationID);

		resetSearch(); // draw initial elements
		resetInput();
	}

	public static void PopulateClubs(int associd)
	{
		// Cleared first so that repeated calls do not throw duplicate-key errors from Add; every
		// entry of g_ClubData is copied under its own key.
		clubList.Clear();
		foreach (var clubkv in Game.instance.g_ClubData) {
			var club = clubkv.Value;
			clubList.Add(clubkv.Key, club);
		}

		GameObject searchClubScreen = UI.screens[50];
	}

    public static void resetSearch()
    {
        Game game = Game.instance;
        GameObject gameCanvas = UI.GetInstance().gameCanvas;
        GameObject searchClubScreen = gameCanvas.transform.Find("searchClubScreen").gameObject;
        searchClubScreen.transform.Find("SearchResults/TitlePanel/Text").GetComponent<Text>().text = Translation.GetText("club") + " "+ Translation.GetText("search"); ;
        GameObject container = searchClubScreen.transform.Find("Container").gameObject;
        GameObject searchResults = searchClubScreen.transform.Find("SearchResults").gameObject;
        searchClubScreen.transform.Find("SearchBtn").GetComponent<Button>().interactable = true;
        // Drops the selection: clubID goes to 0 and all ten selectedAmount slots to 0.
        clubID = 0;
        Array.Clear(selectedAmount, 0, 10);
        container.SetActive(true);
        searchResults.SetActive(false);
    }

    public static void resetInput()
    {
        Game game = Game.instance;
        GameObject gameCanvas = UI.GetInstance().gameCanvas;
        GameObject searchClubScreen = gameCanvas.transform.Find("searchClubScreen").gameObject;
        GameObject ClubNameSearch = searchClubScreen.transform.Find("Container/InputField").gameObject;
        ClubNameSearch.GetComponent<InputField>().text = String.Empty;
    }

    public IEnumerator Search()
    {
        Game game = Game.instance;
        GameObject gameCanvas = UI.GetInstance().gameCanvas;
        GameObject searchScreen = gameCanvas.transform.Find("searchClubScreen").gameObject;
        // The icon is swapped for the spinner here and swapped back after the background task
        // completes.
        searchScreen.transform.Find("SearchBtn/Image").gameObject.SetActive(false);
        searchScreen.transform.Find("SearchBtn/LoadSpin").gameObject.SetActive(true);

        // Set before the background work starts so Update will not start a second Search at the
        // same time.
        searching = true;
        results.Clear();
        Task task;

        //Search on another thread using coroutines
        this.StartCoroutineAsync(GetResults(), out task);

        //Wait for it to finish before continuing
        yield return task.Wait();
        searching = false;
        // By this point results holds the filtered clubs, or whatever it last held if filtering
        // threw.
        drawSearchResults(results);           
        searchScreen.transform.Find("SearchBtn/LoadSpin").gameObject.SetActive(false);
        searchScreen.transform.Find("SearchBtn/Image").gameObject.SetActive(true);
        yield break;       
    }

    private IEnumerator GetResults()
    {
        Game game = Game.instance;

        //Jump to the Unity thread
        yield return Ninja.JumpToUnity;

        // Unity objects may only be touched from the main thread, which is why the input text is
        // read before jumping back.
        GameObject gameCanvas = UI.GetInstance().gameCanvas;
        GameObject searchScreen = gameCanvas.transform.Find("searchClubScreen").gameObject;
        GameObject container = searchScreen.transform.Find("Container").gameObject;
        searchScreen.transform.Find("SearchBtn/LoadSpin").gameObject.SetActive(true);
        GameObject ClubNameSearch = container.transform.Find("InputField").gameObject;
        // The term is lowercased here, and its diacritics are stripped later on the background
        // thread.
        string searchString = ClubNameSearch.GetComponent<InputField>().text.ToLower();

        //Jump back to the background thread
        yield return Ninja.JumpBack;

        var club = game.g_ClubData;
        // An exception thrown while filtering is caught and ignored. If it comes from the
        // existence filter, results stays as Search cleared it, so it is empty.
        try
        {

            //filter on valid Clubs
            results = club
                .Where(kvp => Club.Exists(kvp.Key))
                .ToDictionary(i => i.Key, i => i.Value);

            //filter on the search string
            searchString = Helpers.RemoveDiacritics(searchString);
            // With an empty term, results keeps every existing club.
            if (searchString != string.Empty)
            {
                // Names get the same normalisation as the term, and null names are dropped. For
                // example, the term ars matches any name whose normalised form contains ars.
                results = results
                            .Where(kvp => kvp.Value.Name != null && 
                            Helpers.RemoveDiacritics(kvp.Value.Name).ToLower().Contains(searchString))
                            .ToDictionary(i => i.Key, i => i.Value);
            }
           
           
        }
        catch (System.Exception)
        {
        }
        yield return null; //needed for a coroutine    

    }

    static void drawSearchResults(Dictionary<int, Club> results)
    {
        Game game = Game.instance;
        GameObject gameCanvas = UI.GetInstance().gameCanvas;
        GameObject searchScreen = gameCanvas.transform.Find("searchClubScreen").gameObject;
        GameObject container = searchScreen.transform.Find("Container").gameObject;
        GameObject searchResults = searchScreen.transform.Find("SearchResults").gameObject;
        GameObject resultsContainer = searchResults.transform.Find("ResultsContainer/ScrollView/Panel").gameObject;
        GameObject headerRow = searchResults.transform.Find("Header").gameObject;
        GameObject dynamicRow = resultsContainer.transform.Find("ClubRow").gameObject;
        GameObject noResultsRow = resultsContainer.transform.Find("NoClubRow").gameObject;

        headerRow.transform.Find("ClubName").GetComponent<Text>().text = Translation.GetText("Squad-Club");
        headerRow.transform.Find("ClubNation").GetComponent<Text>().text = Translation.GetText("nation");
        headerRow.transform.Find("ClubLeague").GetComponent<Text>().text = Translation.GetText("league");
        noResultsRow.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("gn-No-Results");

        // Removes rows left from the previous search while keeping the panel's first two children.
        // The bound i is read once, before any Destroy call.
        for (int i = resultsContainer.transform.childCount, j = 2; j < i; j++)
        {
            var go = resultsContainer.transform.GetChild(j).gameObject;
            Destroy(go);
        }
        searchResults.SetActive(true);

        //Determine the maximum results to display
        int maxItemsToShow = 30;
        // maxItemsToShow becomes the smaller of 30 and results.Count, so 45 matches give 30 and 12
        // give 12.
        int maxDbResults = results.Count;

        if (maxItemsToShow > maxDbResults)
        {
            maxItemsToShow = maxDbResults;
        }

        int drawCount = 0; //to check if we have draw anythign, because it might be zero            

        if (maxItemsToShow > 0)
        {
            noResultsRow.SetActive(false);
            foreach (var kvp in results)
            {
                // Once the limit is reached, continue skips the remaining entries while the loop
                // still visits them all.
                if (maxItemsToShow <= drawCount) continue;
                
                var club = kvp.Value;
                int clubID = kvp.Key;
                int name;
                //Skip clubs whose name is only a number
                if (int.TryParse(Club.GetName(clubID), out name)) continue;

                //Instaniate a copy of the home row 
                GameObject go = Instantiate(dynamicRow) as GameObject;
                go.transform.SetParent(resultsContainer.transform);
                // Reparenting can change the scale, so the template's local scale is copied back.
                go.transform.localScale = dynamicRow.transform.localScale;

                //turn it on
                go.SetActive(true);

                //Wire club's data onto the new object    
                DateTime date = Game.instance.CurrentDate;
                int leagueID = Club.GetLeagueDataId(clubID);

                //Text fields
                go.transform.Find("ClubName").GetComponent<Text>().text = Club.GetName(clubID);
                go.transform.Find("ClubLeague").GetComponent<Text>().text = LeagueData.GetName(leagueID);

                //Flag
                go.transform.Find("ClubNation").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(Club.GetCountryDataID(clubID)));

                //Club logo
                string imageFilename = Game.instance.g_ClubData[clubID].LogoFilename;
                // The logo loads in a coroutine on Game.instance and fills this row's ClubImage
                // when it finishes.
                Game.instance.StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(imageFilename), imageFilename, go.transform.Find("ClubImage").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));

                //Add Click command                
                go.GetComponent<Button>().onClick.AddListener(delegate () {
                    // clubID is declared inside the loop, so each listener opens its own club.
                    UI.GetInstance().DrawClubScreen(clubID);
                });

                drawCount = drawCount + 1;
            }

            // Matches existed, but every one had a purely numeric name.
            if (drawCount == 0)
                noResultsRow.SetActive(true);
        }
        else
        {
            noResultsRow.SetActive(true);
        }
    }
}
