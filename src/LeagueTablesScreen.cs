/*
 * Builds and drives a league screen with five tabs (table, results, fixtures, player stats and
 * honours history) for one league of the current season. drawLeagueTablesScreen finds the scene
 * objects, clears what an earlier draw left, picks the league through FindCurrentLeague and starts
 * DrawLeaguesInCoroutine. That coroutine clones a division template, wires the tab and view
 * buttons and fills the main table. Other tabs and the alternate table views are filled lazily:
 * switchTabs calls DrawTabContent the first time a tab opens, and tabsDrawn records which tabs are
 * done. Per-draw state lives in instance fields (the tab dictionaries, leagueToShow, and the
 * collections filled by populateViewStats and populatePlayerStatsData), so those populate methods
 * must run before the views that read them. Every list is drawn by cloning a HelperRow template
 * and deleting earlier clones by child index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class LeagueTablesScreen : MonoBehaviour
{
    /// <summary>
    /// Bundles an image file name, the address to fetch it from and the UI Image it should fill;
    /// fillLeagueTables hands a list of this type to Game.instance.GetLeagueTableImages.
    /// </summary>
    public class LeagueImageRequest
    {
        public string filename;
        public string fileURL;
        public Image image;

        public LeagueImageRequest(string fileName, string URL, Image img)
        {
            this.filename = fileName;
            this.fileURL = URL;
            this.image = img;
        }
    }

    /// <summary>
    /// The five tabs. initTabButtons and switchTabs walk them in declaration order through
    /// Enum.GetValues, and every value needs an entry in tabButtons, tabHeadings, tabContents and
    /// tabsDrawn before switchTabs runs, or the dictionary lookups throw.
    /// </summary>
    private enum LeagueTabs
    {
        Tables,
        Results,
        Fixtures,
        Stats,
        History,
    }

    /// <summary>
    /// Alternate layouts of the Tables tab. switchLeagueViews maps each one to a container and
    /// header, with Normal using LeagueContainer and LeagueHeaders and the others using their own
    /// stem name, such as FormContainer and FormHeaders.
    /// </summary>
    private enum LeagueViews
    {
        Normal,
        HomeAway,
        Form,
        Attendance,
    }

    /// <summary>
    /// Player stat lists on the Stats tab. switchStatsViews maps each one to a container and
    /// header, for example Yellows to YellowContainer and YellowHeader.
    /// </summary>
    private enum StatsViews
    {
        Goals,
        AvgPerform,
        Assists,
        MoM,
        Yellows,
        Reds
    }

    private static int lastScreen = 0;

    private const int LEAGUE_TABLES_SCREEN = 0;
    private const int STATS_SCREEN = 3;

    private static bool isFirstDraw = true;

    private GameObject gameCanvas;
    private GameObject leagueTablesScreen;

    /// <summary>
    /// Parent of the DivHelper template and of the cloned division. resetScreen deletes every child
    /// of it except the first.
    /// </summary>
    private GameObject Container;
    /// <summary>
    /// Holds the tab bar, the per-tab headers and the two view drop-downs. These objects persist
    /// across redraws, which is why their listeners are cleared before new ones are added.
    /// </summary>
    private GameObject Headings;

    /// <summary>
    /// Set to Game.instance on each draw. The fill methods read the season schedule and league data
    /// through it.
    /// </summary>
    private Game game;

    /// <summary>
    /// Per-tab lookups filled by initTabButtons and initTabContents. resetScreen replaces them with
    /// empty dictionaries on each draw, and this is required because those methods use Add, which
    /// throws on a key left over from a previous draw.
    /// </summary>
    private Dictionary<LeagueTabs, GameObject> tabContents = new Dictionary<LeagueTabs, GameObject>();
    private Dictionary<LeagueTabs, GameObject> tabButtons = new Dictionary<LeagueTabs, GameObject>();
    private Dictionary<LeagueTabs, GameObject> tabHeadings = new Dictionary<LeagueTabs, GameObject>();
    /// <summary>
    /// True once a tab has been filled for the current draw. switchTabs only calls DrawTabContent
    /// for tabs still marked false.
    /// </summary>
    private Dictionary<LeagueTabs, bool> tabsDrawn = new Dictionary<LeagueTabs, bool>();

    /// <summary>
    /// Updated by switchTabs. initTabButtons resets it to Tables on each draw.
    /// </summary>
    private LeagueTabs currentTab = LeagueTabs.Tables;


    /// <summary>
    /// The tab bar. Its TabsBlue component marks which tab button is selected.
    /// </summary>
    private GameObject NavBar;

    /// <summary>
    /// Drop-down button and option panel for the Tables views. switchTabs shows the button only
    /// while the Tables tab is open.
    /// </summary>
    private GameObject leagueViewsBtn;
    private GameObject leagueViewsContent;

    /// <summary>
    /// Drop-down button and option panel for the Stats lists. switchTabs shows the button only
    /// while the Stats tab is open.
    /// </summary>
    private GameObject statsViewsBtn;
    private GameObject statsViewsContent;

    /// <summary>
    /// One entry per played fixture with competitiontype 2, laid out as {home club ID, away club
    /// ID, home score, away score}. populateViewStats rebuilds it.
    /// </summary>
    private List<int[]> homeAwayStats = new List<int[]>();
    /// <summary>
    /// {attendance, home club ID} for the same fixtures, so each crowd is credited only to the home
    /// side.
    /// </summary>
    private List<int[]> attendanceStats = new List<int[]>();
    /// <summary>
    /// Player ID mapped to {value, App, club ID, SubApp}. The value is goals here, and assists,
    /// man-of-the-match count, yellow cards or red cards in the dictionaries below. avgPerform uses
    /// the same layout as floats, with the average rating first.
    /// </summary>
    private Dictionary<int, List<int>> goalScorers = new Dictionary<int, List<int>>();
    private Dictionary<int, List<float>> avgPerform = new Dictionary<int, List<float>>();
    private Dictionary<int, List<int>> assists = new Dictionary<int, List<int>>();
    private Dictionary<int, List<int>> MoMList = new Dictionary<int, List<int>>();
    private Dictionary<int, List<int>> YellowCards = new Dictionary<int, List<int>>();
    private Dictionary<int, List<int>> RedCards = new Dictionary<int, List<int>>();

    /// <summary>
    /// The league being shown. DrawLeaguesInCoroutine sets it, and DrawTabContent and
    /// switchLeagueViews read it when they fill views later.
    /// </summary>
    private League leagueToShow;

    /// <summary>
    /// Finds the league to show on this screen.
    /// </summary>
    /// <returns>The current league.</returns>
    /// <param name="leagues">List of Leauges that the game user is in</param>
    /// <param name="leagueID">The ID of the league that should be shown (default 0  shows the user's main league)</param>
    public static League FindCurrentLeague(List<League> leagues, int leagueID = 0)
    {
        // With the default ID, the method picks the first league of the user's association whose
        // ClubID array contains the user's club. Otherwise it picks the league whose LeagueDataID
        // equals the given ID and whose association matches that ID's association. Both paths
        // return on the first match.
        var foundLeague = false;
        if (leagueID == 0)
        {
            int leagueCount = leagues.Count;

            int myClubID = Game.GetCurrentUserClubID();
            for (int i = 0; i < leagueCount; i++)
            {
                // A league from another association is skipped even if it lists the club.
                if (Club.GetAssociationID(myClubID) == leagues[i].AssocID)
                {
                    // Array.IndexOf returns -1 when the club is not in this league's ClubID array.
                    int teamIndex = Array.IndexOf(leagues[i].ClubID, myClubID);

                    if (teamIndex >= 0)
                    {
                        foundLeague = true;
                        return leagues[i];
                    }
                }
            }
        }
        else
        {
            int leagueCount = leagues.Count;

            for (int i = 0; i < leagueCount; i++)
            {
                if (LeagueData.GetAssocID(leagueID) == leagues [i].AssocID) {
                    if (leagues [i].LeagueDataID == leagueID) {
                        foundLeague = true;
                        return leagues [i];
                    }
                }
            }

            // Only the explicit-ID path warns the user. When the user's own league cannot be
            // found, the method returns null with no message.
            if (!foundLeague) {
                Helpers.ShowToast (Translation.GetText ("no-data-available-for-this-league") + "!");
            }
        }

        // Callers must handle null. drawLeagueTablesScreen then builds nothing, and
        // FindPointsFromLast6Games needs a non-null result.
        return null;
    }

    public void drawLeagueTablesScreen(int leagueID = 0)
    {
        // Entry point. Each call rebuilds the whole screen for one league, and a leagueID of 0
        // means the user's own league.
        this.game = Game.instance;

        this.gameCanvas = UI.GetInstance().gameCanvas;

        // The screen objects are found by name under the game canvas, so renaming them in the
        // scene breaks these lookups.
        leagueTablesScreen = gameCanvas.transform.Find("leagueTablesScreen").gameObject;

        Container = leagueTablesScreen.transform.Find("Container").gameObject;
        Headings = leagueTablesScreen.transform.Find("Headings").gameObject;

        Translation.TranslateLeagueTables(leagueTablesScreen);

        // resetScreen must run before DrawLeaguesInCoroutine. The tab set-up methods Add into the
        // dictionaries and would throw on keys left from the previous draw.
        resetScreen();

        List<League> leagues = game.g_season.Leagues;
        // This local hides the leagueToShow field. The field itself is assigned only inside
        // DrawLeaguesInCoroutine.
        League leagueToShow = null;
        bool foundLeague = false;
        // Both branches end in the same lookup, because FindCurrentLeague treats 0 as its default
        // ID.
        if (leagueID != 0) {
            leagueToShow = LeagueTablesScreen.FindCurrentLeague(leagues, leagueID);
        } else {
            leagueToShow = LeagueTablesScreen.FindCurrentLeague(leagues);
        }

        if (leagueToShow != null) {
            foundLeague = true;
        }

        // If no league is found, the screen stays in its reset state: earlier division clones are
        // already queued for destruction and nothing new is built.
        if (foundLeague) {
            // update league menu id in UI screen
            UI.GetInstance().ChangeCompMenuToMatchCountry (leagueToShow.AssocID, leagueToShow.LeagueDataID);

            initCountryLeagueButtons(leagueToShow.LeagueDataID);
            // StartCoroutine runs the coroutine up to its first yield straight away. So the
            // division, the tab wiring and the main table are all built before this call returns.
            StartCoroutine(DrawLeaguesInCoroutine(leagueToShow));
        }
    }

    private IEnumerator DrawLeaguesInCoroutine(League league)
    {
        // The shared league is set before any filling. Methods called later through DrawTabContent
        // or switchLeagueViews read this field rather than a parameter.
        this.leagueToShow = league;

        // DivHelper is the division template. Its clone carries the five tab containers that
        // initTabContents looks up.
        GameObject divisionHelper = Container.transform.Find("DivHelper").gameObject;

        initTabButtons();

        float screenWidth = UnityEngine.Screen.width;

        // The clone is parented under Container and given the template's scale. SetParent keeps
        // world position by default, so the local position is set to zero afterwards.
        GameObject divisionContainer = Instantiate(divisionHelper) as GameObject;
        divisionContainer.transform.SetParent(Container.transform);
        divisionContainer.transform.localScale = divisionHelper.transform.localScale;
        divisionContainer.name = "Division ";

        divisionContainer.transform.localPosition = new Vector2(0, 0);

        // A zero sizeDelta makes the clone's size equal to the area its anchors span inside
        // Container.
        RectTransform rect = divisionContainer.GetComponent<RectTransform>();
        rect.sizeDelta = Vector2.zero;

        divisionContainer.SetActive(true);

        initTabContents(divisionContainer);

        // Only the Tables data is built here. populateViewStats fills the lists the alternate
        // Tables views read, and the main table is marked drawn so switchTabs below does not
        // rebuild it.
        if (this.leagueToShow != null)
        {
            populateViewStats();
            fillLeagueTables(this.leagueToShow);
            this.tabsDrawn[LeagueTabs.Tables] = true;
        }

        // Because Tables is already marked drawn, this call skips DrawTabContent. The home/away,
        // form and attendance views are therefore filled only when switchLeagueViews selects them.
        switchTabs(LeagueTabs.Tables);

        // The single yield comes after all the work, so nothing here is spread across frames.
        yield return null;
    }

    private void initTabButtons()
    {
        // Looks up the tab buttons and headers under Headings and wires every click handler. It
        // must run after resetScreen and before switchTabs.
        NavBar = Headings.transform.Find("Headers").gameObject;

        this.tabButtons.Add(LeagueTabs.Tables, NavBar.transform.Find("LeagueTablesTab").gameObject);
        this.tabButtons.Add(LeagueTabs.Results, NavBar.transform.Find("ResultsTab").gameObject);
        this.tabButtons.Add(LeagueTabs.Fixtures, NavBar.transform.Find("FixturesTab").gameObject);
        this.tabButtons.Add(LeagueTabs.Stats, NavBar.transform.Find("StatsTab").gameObject);
        this.tabButtons.Add(LeagueTabs.History, NavBar.transform.Find("HistoryTab").gameObject);

        this.tabHeadings.Add(LeagueTabs.Tables, Headings.transform.Find("LeagueHeaders").gameObject);
        this.tabHeadings.Add(LeagueTabs.Results, Headings.transform.Find("ResultsHeaders").gameObject);
        this.tabHeadings.Add(LeagueTabs.Fixtures, Headings.transform.Find("FixtureHeaders").gameObject);
        this.tabHeadings.Add(LeagueTabs.Stats, Headings.transform.Find("StatsHeaders").gameObject);
        this.tabHeadings.Add(LeagueTabs.History, Headings.transform.Find("HistoryHeaders").gameObject);

        this.currentTab = LeagueTabs.Tables;

        leagueViewsBtn = Headings.transform.Find("LeagueViewsBtn").gameObject;
        leagueViewsContent = Headings.transform.Find("LeagueViewsContent").gameObject;

        statsViewsBtn = Headings.transform.Find("StatsViewsBtn").gameObject;
        statsViewsContent = Headings.transform.Find("StatsViewsContent").gameObject;

        // The view buttons live under Headings, which survives redraws, so their old listeners are
        // removed first. Otherwise each redraw would add another handler, and one click would run
        // once per earlier draw.
        statsViewsBtn.GetComponent<Button>().onClick.RemoveAllListeners();
        leagueViewsBtn.GetComponent<Button>().onClick.RemoveAllListeners();

        statsViewsContent.transform.Find("Goals").GetComponent<Button>().onClick.RemoveAllListeners();
        statsViewsContent.transform.Find("AvgPerform").GetComponent<Button>().onClick.RemoveAllListeners();
        statsViewsContent.transform.Find("Assists").GetComponent<Button>().onClick.RemoveAllListeners();
        statsViewsContent.transform.Find("MoM").GetComponent<Button>().onClick.RemoveAllListeners();
        statsViewsContent.transform.Find("Yellow").GetComponent<Button>().onClick.RemoveAllListeners();
        statsViewsContent.transform.Find("Red").GetComponent<Button>().onClick.RemoveAllListeners();

        leagueViewsContent.transform.Find("Normal").GetComponent<Button>().onClick.RemoveAllListeners();
        leagueViewsContent.transform.Find("HomeAway").GetComponent<Button>().onClick.RemoveAllListeners();
        leagueViewsContent.transform.Find("Form").GetComponent<Button>().onClick.RemoveAllListeners();
        leagueViewsContent.transform.Find("Attendance").GetComponent<Button>().onClick.RemoveAllListeners();

        // The drop-down button passes null, which flips its option panel. Each option button
        // chooses a view, and the switch method then closes the panel.
        statsViewsBtn.GetComponent<Button>().onClick.AddListener(() =>
            {
                toggleStatsViewsContent(null);
            });

        statsViewsContent.transform.Find("Goals").GetComponent<Button>().onClick.AddListener(() =>
            {
                switchStatsViews(StatsViews.Goals);
            });
        statsViewsContent.transform.Find("AvgPerform").GetComponent<Button>().onClick.AddListener(() =>
            {
                switchStatsViews(StatsViews.AvgPerform);
            });
        statsViewsContent.transform.Find("Assists").GetComponent<Button>().onClick.AddListener(() =>
            {
                switchStatsViews(StatsViews.Assists);
            });
        statsViewsContent.transform.Find("MoM").GetComponent<Button>().onClick.AddListener(() =>
            {
                switchStatsViews(StatsViews.MoM);
            });
        statsViewsContent.transform.Find("Yellow").GetComponent<Button>().onClick.AddListener(() =>
            {
                switchStatsViews(StatsViews.Yellows);
            });
        statsViewsContent.transform.Find("Red").GetComponent<Button>().onClick.AddListener(() =>
            {
                switchStatsViews(StatsViews.Reds);
            });

        leagueViewsBtn.GetComponent<Button>().onClick.AddListener(() =>
            {
                toggleLeagueViewsContent(null);
            });

        leagueViewsContent.transform.Find("Normal").GetComponent<Button>().onClick.AddListener(() =>
            {
                switchLeagueViews(LeagueViews.Normal);
            });
        leagueViewsContent.transform.Find("HomeAway").GetComponent<Button>().onClick.AddListener(() =>
            {
                switchLeagueViews(LeagueViews.HomeAway);
            });
        leagueViewsContent.transform.Find("Form").GetComponent<Button>().onClick.AddListener(() =>
            {
                switchLeagueViews(LeagueViews.Form);
            });
        leagueViewsContent.transform.Find("Attendance").GetComponent<Button>().onClick.AddListener(() =>
            {
                switchLeagueViews(LeagueViews.Attendance);
            });

        // In C# 5 and later, each foreach iteration has its own tab variable, so every lambda
        // switches to its own button's tab. This loop also adds a false tabsDrawn entry for every
        // tab, and switchTabs relies on those entries.
        foreach (LeagueTabs tab in Enum.GetValues(typeof(LeagueTabs)))
        {
            this.tabButtons[tab].GetComponent<Button>().onClick.AddListener(() =>
            {
                switchTabs(tab);
            });

            this.tabsDrawn.Add(tab, false);
        }

        // When IsChinaBuild is set, only the History button is hidden. Its content and its
        // dictionary entries still exist.
        if (Game.instance.IsChinaBuild) {
			tabButtons [LeagueTabs.History].SetActive (false);
		}
    }

    private void initTabContents(GameObject divisionContainer)
    {
        // Maps each tab to its container inside the freshly cloned division, so tab content always
        // belongs to the current draw. Add throws if resetScreen has not emptied tabContents
        // first.
        this.tabContents.Add(LeagueTabs.Tables, divisionContainer.transform.Find("LeagueTableContainer").gameObject);
        this.tabContents.Add(LeagueTabs.Results, divisionContainer.transform.Find("ResultsContainer").gameObject);
        this.tabContents.Add(LeagueTabs.Fixtures, divisionContainer.transform.Find("FixtureContainer").gameObject);
        this.tabContents.Add(LeagueTabs.Stats, divisionContainer.transform.Find("StatsContainer").gameObject);
        this.tabContents.Add(LeagueTabs.History, divisionContainer.transform.Find("HistoryContainer").gameObject);
    }

    private void resetScreen()
    {
        // New empty dictionaries replace the old ones, so initTabButtons and initTabContents can
        // Add every key again.
        this.tabButtons = new Dictionary<LeagueTabs, GameObject>();
        this.tabContents = new Dictionary<LeagueTabs, GameObject>();
        this.tabHeadings = new Dictionary<LeagueTabs, GameObject>();
        this.tabsDrawn = new Dictionary<LeagueTabs, bool>();

        // Deletes every Container child after the first, which removes earlier division clones.
        // childCount is read once, and because Unity's Destroy is deferred to the end of the
        // frame, the indices do not shift during the loop.
        for (int i = Container.transform.childCount, j = 1; j < i; j++)
        {
            var go = Container.transform.GetChild(j).gameObject;
            Destroy(go);
        }
    }

    private void initCountryLeagueButtons(int leagueID)
    {
        // header Container for country data
        var headerContainer = leagueTablesScreen.transform.Find ("Country").gameObject;

        // Fills the header strip with the association's flag and name and the league's name and
        // logo. assocID is derived from the league data ID, not from the League object.
        int assocID = LeagueData.GetAssocID(leagueID);
        String leagueLogoFileName = game.g_LeagueData [leagueID].PhotoFilename;

        // contries data
        headerContainer.transform.Find ("CountryImage").GetComponent<Image> ().sprite = ImageController.GetCountryFlag (CountryData.GetCode (assocID));
        headerContainer.transform.Find ("CountryText").GetComponent<Text> ().text = CountryData.GetName (assocID);

        //league data
        headerContainer.transform.Find ("LeagueText").GetComponent<Text> ().text = LeagueData.GetName (leagueID);

        // The logo is loaded by a coroutine through Game.instance.LoadImage with the
        // cachedLeagueImages cache, so it may appear after the rest of the screen.
        StartCoroutine(Game.instance.LoadImage(Helpers.GetLeagueImageUrl(leagueLogoFileName) , leagueLogoFileName, 
            headerContainer.transform.Find("LeagueImage").GetComponent<Image>(), Game.instance.cachedLeagueImages, "SM2018_league_image_cache", "https://images.example/images/logos/leagues/"));

        // The header sits outside the division clone and survives redraws, so its listener is
        // replaced rather than added to. A click opens the league selection modal.
        headerContainer.GetComponent<Button>().onClick.RemoveAllListeners();
		headerContainer.GetComponent<Button> ().onClick.AddListener (() => {
			ModalController.Instance ().showLeagueSelectModal ();
		});
    }

    private void fillLeagueTables(League league)
    {
        // Builds the standings rows for the Normal table view. Clicking a row opens the club
        // screen, and its More button toggles that club's fixture details block.
        GameObject leaguePanel = tabContents[LeagueTabs.Tables].transform.Find("LeagueContainer/ScrollView/LeaguePanel").gameObject;
        GameObject helperRow = leaguePanel.transform.Find("HelperRow").gameObject;

        // The promotion and relegation counts from the league data drive the row highlights below.
        int clubsPromoted = game.g_LeagueData [league.LeagueDataID].NumPromoted;
        int clubsRelegated = game.g_LeagueData [league.LeagueDataID].NumRelegated;

        // Keeps the first two panel children and deletes the rest. HelperRow and the DetailsHelper
        // used by fillClubsDetails are both looked up in this panel.
        for (int i = leaguePanel.transform.childCount, j = 2; j < i; j++)
        {
            var go = leaguePanel.transform.GetChild(j).gameObject;
            Destroy(go);
        }

        // lp is the 1-based table position of the next row. ClubIX lists club indexes in display
        // order, and only the first NumClubs of them are shown.
        int lp = 1;
        float originalHeight = helperRow.GetComponent<RectTransform>().sizeDelta.y;
        List<LeagueImageRequest> imagesToLoad = new List<LeagueImageRequest> ();
        List<int> continentalPromoted = GetContinentalPromoted (league);
        foreach (var index in league.ClubIX)
        {
            var leagueClubID = league.ClubID[index];

            if (lp <= league.NumClubs)
            {

                // Lost and points are derived rather than stored: lost = played - won - drawn, and
                // points = 3 per win plus 1 per draw. For example, 10 played with 6 won and 2
                // drawn gives 2 lost and 20 points.
                var lost = league.GamesPld[index] - league.GamesWon[index] - league.GamesDrawn[index];
                var gd = league.GoalsFor[index] - league.GoalsAgainst[index];
                var pnt = league.GamesWon[index] * 3 + league.GamesDrawn[index];

                // SetParent keeps world scale by default, so the template's localScale is copied
                // back to keep the row at its designed size.
                GameObject go = Instantiate(helperRow) as GameObject;
                go.transform.SetParent(leaguePanel.transform);
                go.transform.localScale = helperRow.transform.localScale;

                go.SetActive(true);
                go.name = "Club " + leagueClubID;

                // idCopy and leagueClubID are declared inside the loop, so each row's lambdas
                // capture that row's club.
                var idCopy = leagueClubID;
                var logoFileName = Game.instance.g_ClubData[leagueClubID].LogoFilename;

                go.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        UI.GetInstance().DrawClubScreen(idCopy);
                    });

                go.transform.Find("More").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        showClubDetails(leagueClubID);
                    });

                go.transform.Find("Pos").GetComponent<Text>().text = lp.ToString();

                //if there is no logo, then load the default graphics
                if (string.Compare(logoFileName, "") == 0)
                {
                    Game.instance.LoadDefaultImage("https://images.example/images/logos/clubs/", go.transform.Find ("ClubImage/Image").GetComponent<Image>());
                } else {
                    StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logoFileName) , logoFileName, 
                        go.transform.Find("ClubImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
                }

                go.transform.Find("ClubName").GetComponent<Text>().text = Club.GetName(leagueClubID);
                go.transform.Find("Played").GetComponent<Text>().text = league.GamesPld[index].ToString();
                go.transform.Find("Won").GetComponent<Text>().text = league.GamesWon[index].ToString();
                go.transform.Find("Drawn").GetComponent<Text>().text = league.GamesDrawn[index].ToString();
                go.transform.Find ("Lost").GetComponent<Text>().text = lost.ToString();
                go.transform.Find ("GoalDiff").GetComponent<Text>().text = gd.ToString();
                go.transform.Find ("Points").GetComponent<Text> ().text = pnt.ToString();
                // continentalPromoted holds cumulative cut-off positions from
                // GetContinentalPromoted. A row whose position equals any of them gets the
                // promotion highlight. With cut-offs 3 and 5, only rows 3 and 5 are marked, not
                // every row above them.
                foreach (var continentalPromotion in continentalPromoted) {
                    if (continentalPromotion == lp) {
                        go.GetComponent<Image> ().color = Helpers.HexToColour ("00FF2188");
                        go.GetComponent<Outline> ().enabled = true;
                        go.GetComponent<Outline> ().effectColor = Helpers.HexToColour ("00FF2188");
                    }
                }
                // Only the row whose position equals NumPromoted is highlighted. With 2 promoted,
                // that is row 2.
                if (lp == clubsPromoted) {
                    go.GetComponent<Image> ().color = Helpers.HexToColour ("00FF2188");
                    go.GetComponent<Outline> ().enabled = true;
                    go.GetComponent<Outline> ().effectColor = Helpers.HexToColour ("00FF2188");
                }

                // Marks the row whose distance from the bottom equals NumRelegated. With 20 clubs
                // and 3 relegated, 20 - 17 = 3, so row 17 is coloured. This check runs last, so on
                // any overlap the relegation colour wins.
                if (league.NumClubs - lp == clubsRelegated) {
                    go.GetComponent<Image> ().color = Helpers.HexToColour ("FF0000FF");
                    go.GetComponent<Outline> ().enabled = true;
                    go.GetComponent<Outline> ().effectColor = Helpers.HexToColour ("FF0000FF");
                }
                // GO ONWARD AND UPWARD!!!
                lp++;
            }
            
        }
        // GetLeagueTableImages receives imagesToLoad and the club image cache. Each row's logo was
        // already requested individually above.
        StartCoroutine(Game.instance.GetLeagueTableImages (imagesToLoad, Game.instance.cachedClubImages, "SM2018_club_image_cache"));

    }

    private void populateViewStats()
    {
        // Collects every fixture with competitiontype 2 and a nonzero possession[0] across the
        // whole season schedule, from any league. The views that read these lists pick out their
        // rows by club ID. Throughout this file, the code treats a nonzero possession[0] as a
        // played match.
        List<FixtureSet> schedule = game.g_season.Schedule.schedule.List;
        // The lists are replaced, not appended to, so a redraw does not count matches twice.
        attendanceStats = new List<int[]>();
        homeAwayStats = new List<int[]>();

        foreach (var fixtureSet in schedule)
        {
            foreach (var fixture in fixtureSet.Fixtures)
            {
                if (fixture.possession[0] != 0 && fixture.competitiontype == 2)
                {
                    homeAwayStats.Add(new int[] { fixture.clubid[0], fixture.clubid[1], fixture.score[0], fixture.score[1] });
                    attendanceStats.Add(new int[] { fixture.attendance, fixture.clubid[0] });
                }
            }
        }
    }

    private void fillHomeAwayView(League league)
    {
        // Builds the home/away split for each club. The overall columns come from the league
        // arrays, while the home and away columns are recounted from homeAwayStats, so
        // populateViewStats must have run first.
        GameObject viewContainer = tabContents [LeagueTabs.Tables].transform.Find ("HomeAwayContainer").gameObject;

        GameObject leaguePanel = viewContainer.transform.Find ("Container/ScrollView/HomeAwayPanel").gameObject;
        GameObject helperRow = leaguePanel.transform.Find ("HelperRow").gameObject;
       
        // Keeps only the first child and deletes rows from earlier calls. This method runs each
        // time the view is selected.
        for (int i = leaguePanel.transform.childCount, j = 1; j < i; j++)
        {
            var go = leaguePanel.transform.GetChild(j).gameObject;
            Destroy (go);
        }
       
        int lp = 1;
        foreach (var index in league.ClubIX)
        {
            var leagueClubID = league.ClubID[index];

            if (lp <= league.NumClubs)
            {
                var clubid = leagueClubID;
                var pos = lp;
                var ply = league.GamesPld[index];
                var won = league.GamesWon[index];
                var drawn = league.GamesDrawn[index];
                var lost = league.GamesPld[index] - league.GamesWon[index] - league.GamesDrawn[index];
                var gf = league.GoalsFor[index];
                var ga = league.GoalsAgainst[index];
                var gd = league.GoalsFor[index] - league.GoalsAgainst[index];
                var pnt = won * 3 + drawn;

                var homeWin = 0;
                var homeDrawn = 0;
                var homeLost = 0;

                var homeGF = 0;
                var homeGA = 0;

                var awayWin = 0;
                var awayDrawn = 0;
                var awayLost = 0;
                var awayGF = 0;
                var awayGA = 0;

                // Every fixture entry is scanned once per club. A 2-1 home win adds 1 to the home
                // club's homeWin, 2 to its homeGF and 1 to its homeGA. The same entry counts as an
                // away loss for the other club, with 1 for and 2 against.
                for (var i = 0; i < homeAwayStats.Count; i++)
                {
                    if (homeAwayStats[i][0] == clubid)
                    {
                        if (homeAwayStats[i][2] == homeAwayStats[i][3])
                        {
                            homeDrawn++;
                        }

                        if (homeAwayStats[i][2] > homeAwayStats[i][3])
                        {
                            homeWin++;
                        }

                        if (homeAwayStats[i][2] < homeAwayStats[i][3])
                        {
                            homeLost++;
                        }

                        homeGF += homeAwayStats[i][2];
                        homeGA += homeAwayStats[i][3];
                    }
                    // Away matches read the scores the other way round: index 3 is goals for and
                    // index 2 is goals against.
                    if (homeAwayStats[i][1] == clubid)
                    {
                        if (homeAwayStats[i][3] == homeAwayStats[i][2])
                        {
                            awayDrawn++;
                        }

                        if (homeAwayStats[i][3] > homeAwayStats[i][2])
                        {
                            awayWin++;
                        }

                        if (homeAwayStats[i][3] < homeAwayStats[i][2])
                        {
                            awayLost++;
                        }

                        awayGF += homeAwayStats[i][3];
                        awayGA += homeAwayStats[i][2];

                    }
                }

                GameObject go = Instantiate (helperRow) as GameObject;
                go.transform.SetParent (leaguePanel.transform);
                go.transform.localScale = helperRow.transform.localScale;

                go.SetActive (true);
                go.name = "HomeAway " + leagueClubID;

                // clubid is a per-iteration local, so each row opens its own club. Unlike the main
                // table, this view loads no club logos.
                go.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        UI.GetInstance().DrawClubScreen(clubid);
                    });

                go.transform.Find("Pos").GetComponent<Text>().text = pos.ToString();
                go.transform.Find("ClubName").GetComponent<Text>().text = Club.GetName(leagueClubID);
                go.transform.Find("Played").GetComponent<Text>().text = ply.ToString();
                go.transform.Find("Overall/Won").GetComponent<Text>().text = won.ToString();
                go.transform.Find("Overall/Drawn").GetComponent<Text>().text = drawn.ToString();
                go.transform.Find ("Overall/Lost").GetComponent<Text>().text = lost.ToString();
                go.transform.Find ("Overall/GoalsFor").GetComponent<Text>().text = gf.ToString();
                go.transform.Find ("Overall/GoalsAgainst").GetComponent<Text>().text = ga.ToString();

                go.transform.Find ("Home/Won").GetComponent<Text>().text = homeWin.ToString();
                go.transform.Find ("Home/Drawn").GetComponent<Text>().text = homeDrawn.ToString();
                go.transform.Find ("Home/Lost").GetComponent<Text>().text = homeLost.ToString();
                go.transform.Find ("Home/GoalsFor").GetComponent<Text>().text = homeGF.ToString();
                go.transform.Find ("Home/GoalsAgainst").GetComponent<Text>().text = homeGA.ToString();

                go.transform.Find ("Away/Won").GetComponent<Text>().text = awayWin.ToString();
                go.transform.Find ("Away/Drawn").GetComponent<Text>().text = awayDrawn.ToString();
                go.transform.Find ("Away/Lost").GetComponent<Text>().text = awayLost.ToString();
                go.transform.Find ("Away/GoalsFor").GetComponent<Text>().text = awayGF.ToString();
                go.transform.Find ("Away/GoalsAgainst").GetComponent<Text>().text = awayGA.ToString();

                go.transform.Find ("Points/GoalDiff").GetComponent<Text>().text = gd.ToString();
                go.transform.Find ("Points/Points").GetComponent<Text>().text = pnt.ToString();

                // GO ONWARD AND UPWARD!!!
                lp++;
            }

        }
    }

    /// <summary>
    /// Finds the last 6 games of a given club and returns their points.
    /// </summary>
    /// <returns>Club's points from last 6 matches.</returns>
    /// <param name="requiredClubID">Required club I.</param>
    public static int FindPointsFromLast6Games(int requiredClubID) {
        // Works only on the current user's league from FindCurrentLeague, whatever league the club
        // is in, and needs that league to be found. It returns -1 if the club is not among that
        // league's first NumClubs. Points are 3 per 'W' and 1 per 'D' in the last six characters
        // of the club's Form string; other characters score nothing.
        var clubs = new List<int[]>();
        var game = Game.instance;
        var leagues = game.g_season.Leagues;
        var countryID = Club.GetLeagueDataId (requiredClubID);

        League currentUserLeague = LeagueTablesScreen.FindCurrentLeague(leagues);

        for (var lp = 0; lp < currentUserLeague.NumClubs; lp++)
        {	
            var index = currentUserLeague.ClubIX[lp];

            var clubid = currentUserLeague.ClubID[index];

            var pos = lp + 1;
            var form = currentUserLeague.Form[index];

            var points = 0;
            // Both branches score the last min(6, length) characters. For Form "WWDLWDW" the last
            // six are "WDLWDW": 3 + 1 + 0 + 3 + 1 + 3 = 11.
            if (currentUserLeague.Form[index].Length < 6) {
                for (var i = 0; i < currentUserLeague.Form[index].Length; i++)
                {
                    if (currentUserLeague.Form[index][i] == 'W')
                    {
                        points += 3;
                    }
                    if (currentUserLeague.Form[index][i] == 'D')
                    {
                        points++;
                    }

                }
            }
            else {
                for (var i = currentUserLeague.Form[index].Length-6; i < currentUserLeague.Form[index].Length; i++)
                {
                    if (currentUserLeague.Form[index][i] == 'W')
                    {
                        points += 3;
                    }
                    if (currentUserLeague.Form[index][i] == 'D')
                    {
                        points++;
                    }

                }
            }
            clubs.Add(new int[] { clubid, points, index });

            // Returns as soon as the requested club is reached, so clubs after it are never
            // scored.
            if (requiredClubID == clubid) {
                return points;
            }

        }
        return -1;
    }

    private void fillLeagueFormView(League league)
    {
        // Ranks clubs by points over their last six results rather than by the full table, so
        // positions here can differ from the main table. The scoring matches
        // FindPointsFromLast6Games but uses the league passed in.
        GameObject viewContainer = tabContents [LeagueTabs.Tables].transform.Find ("FormContainer").gameObject;

        GameObject leaguePanel = viewContainer.transform.Find ("ScrollView/FormPanel").gameObject;
        GameObject helperRow = leaguePanel.transform.Find ("HelperRow").gameObject;

        for (int i = leaguePanel.transform.childCount, j = 1; j < i; j++) {
            var go = leaguePanel.transform.GetChild (j).gameObject;
            Destroy (go);
        }

        // Each entry is {club ID, form points, index into the league arrays}. The index is kept so
        // the form string can be read again after sorting.
        List<int[]> clubs = new List<int[]>();

        for (var lp = 0; lp < league.NumClubs; lp++)
        {
            var index = league.ClubIX[lp];

            var clubid = league.ClubID[index];

            var pos = lp + 1;
            var form = league.Form[index];

            var points = 0;
            if (league.Form[index].Length < 6) {
                for (var i = 0; i < league.Form[index].Length; i++)
                {
                    if (league.Form[index][i] == 'W')
                    {
                        points += 3;
                    }
                    if (league.Form[index][i] == 'D')
                    {
                        points++;
                    }

                }
            }
            else {
                for (var i = league.Form[index].Length-6; i < league.Form[index].Length; i++)
                {
                    if (league.Form[index][i] == 'W')
                    {
                        points += 3;
                    }
                    if (league.Form[index][i] == 'D')
                    {
                        points++;
                    }

                }
            }

            clubs.Add(new int[] { clubid, points, index });
        } 

        // Sorts by form points, highest first. List.Sort is not stable, so clubs level on points
        // may not keep their table order.
        clubs.Sort((x,y) =>
            {
                if (x[1] < y[1]) return 1;
                if (x[1] > y[1]) return -1;
                return 0;
            });

        for (int i = 0; i < clubs.Count; i++)
        {
            var clubInfo = clubs[i];
            string form = league.Form[clubInfo[2]];
            var displayForm = form;

            // Only the last six characters are shown, matching the points column. Shorter form
            // strings appear in full.
            if (form.Length >= 6) {
                displayForm = form.Substring (Math.Max (0, form.Length - 6));
            }

            var clubid = clubInfo[0];
            var logoFileName = Game.instance.g_ClubData[clubid].LogoFilename;

            GameObject go = Instantiate(helperRow) as GameObject;
            go.transform.SetParent(leaguePanel.transform);
            go.transform.localScale = helperRow.transform.localScale;

            go.SetActive(true);
            go.name = "Form " + clubid;
            go.GetComponent<Button>().onClick.AddListener(() =>
                {
                    UI.GetInstance().DrawClubScreen(clubid);
                });

            go.transform.Find("ClubName").GetComponent<Text>().text = Club.GetName(clubid);
            //if there is no logo, then load the default graphics
            if (string.Compare(logoFileName, "") == 0)
            {
                Game.instance.LoadDefaultImage("https://images.example/images/logos/clubs/", go.transform.Find ("ClubImage/Image").GetComponent<Image>());
            } else {
                StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logoFileName) , logoFileName, 
                    go.transform.Find("ClubImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
            }
            go.transform.Find ("Form").GetComponent<Text>().text = displayForm;
            go.transform.Find ("Points").GetComponent<Text>().text = clubInfo[1].ToString();
        }
    }

    private void fillAttendanceView(League league)
    {
        // Lists each club's total and average home attendance, in table order, next to its stadium
        // capacity. populateViewStats must have run first.
        GameObject viewContainer = tabContents [LeagueTabs.Tables].transform.Find ("AttendanceContainer").gameObject;

        GameObject leaguePanel = viewContainer.transform.Find ("ScrollView/AttendancePanel").gameObject;
        GameObject helperRow = leaguePanel.transform.Find ("HelperRow").gameObject;

        for (int i = leaguePanel.transform.childCount, j = 1; j < i; j++) {
            var go = leaguePanel.transform.GetChild (j).gameObject;
            Destroy (go);
        }

        for (var lp = 0; lp < league.NumClubs; lp++)
        {
            var index = league.ClubIX[lp];

            var clubID = league.ClubID[index];
            var logoFileName = Game.instance.g_ClubData[clubID].LogoFilename;
            // Sums attendance over the club's home games in attendanceStats. For three home games
            // of 10,000, 12,000 and 11,500, the total is 33,500 and the average is
            // Math.Floor(11,166.67) = 11,166.
            double total = 0;
            double found = 0;
            for (var i = 0; i < attendanceStats.Count; i++)
            {
                if (clubID == attendanceStats[i][1])
                {
                    total += attendanceStats[i][0];
                    found++;
                }
            }

            double avg = 0;
            // A club with no played home games shows an average of 0 instead of dividing by zero.
            if (found > 0)
            {
                avg = Math.Floor(total / found);
            }

            // Capacity comes from the stadium data of the club's stadium, not from the fixtures.
            var actualCapacity = StadiumData.GetSize(Club.GetStadiumDataID(clubID));

            GameObject go = Instantiate(helperRow) as GameObject;
            go.transform.SetParent(leaguePanel.transform);
            go.transform.localScale = helperRow.transform.localScale;

            go.SetActive(true);
            go.name = "Attend " + clubID;

            go.transform.Find("ClubName").GetComponent<Text>().text = Club.GetName(clubID);

            go.GetComponent<Button>().onClick.AddListener(() =>
                {
                    UI.GetInstance().DrawClubScreen(clubID);
                });

            //if there is no logo, then load the default graphics
            if (string.Compare(logoFileName, "") == 0)
            {
                Game.instance.LoadDefaultImage("https://images.example/images/logos/clubs/", go.transform.Find ("ClubImageHolder/ClubImage").GetComponent<Image>());
            } else {
                StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logoFileName) , logoFileName, 
                    go.transform.Find("ClubImageHolder/ClubImage").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
            }

            // The #,###0 pattern groups thousands with the current culture's separator and prints
            // 0 for zero. For example, 33500 becomes 33,500 in an English culture.
            go.transform.Find("Total").GetComponent<Text>().text = String.Format("{0:#,###0}", total);
            go.transform.Find("Avg").GetComponent<Text>().text = String.Format("{0:#,###0}", avg);
            go.transform.Find("Capacity").GetComponent<Text>().text = String.Format("{0:#,###0}", actualCapacity);
        }
    }

    private void fillClubsDetails(int clubID)
    {
        // Builds a details block for one club showing its last played and next unplayed fixture
        // from Club.GetSchedule, placed in the main table's panel. showClubDetails calls this and
        // then toggles the block.
        GameObject leaguePanel = tabContents[LeagueTabs.Tables].transform.Find("LeagueContainer/ScrollView/LeaguePanel").gameObject;
        GameObject detailsHelper = leaguePanel.transform.Find("DetailsHelper").gameObject;

        List<ClubScheduleInfo> schedule = Club.GetSchedule(clubID);

        // -1 means none found. The loop stops at the first unplayed fixture that follows a played
        // one and takes that pair as last and next. If every fixture is played, the final one
        // becomes last. Schedule P, P, U, U gives last 1 and next 2, and an empty schedule leaves
        // both at -1.
        int lastFixtureIndex = -1;
        int nextFixtureIndex = -1;
        for (int i = 0; i < schedule.Count; i++)
        {
            var scheduleInfo = schedule [i];
            if (i > 0) {
                if (!scheduleInfo.Played && schedule[i-1].Played) {
                    lastFixtureIndex = i - 1;
                    nextFixtureIndex = i;
                    break;
                } else if (i == schedule.Count - 1 && scheduleInfo.Played) {
                    lastFixtureIndex = i;
                }
            } else {
                // For the first entry: if it is unplayed, it becomes next with no last. A single
                // played entry is both the first and the last.
                if (i == 0 && !schedule[i].Played) {
                    nextFixtureIndex = i;
                    break;
                } else if (i == schedule.Count - 1 && schedule[i].Played) {
                    lastFixtureIndex = i;
                    break;
                }
            }
        }

        // A new clone is made on each call and named after the club, so showClubDetails can find
        // it by name.
        GameObject details = Instantiate(detailsHelper) as GameObject;
        details.transform.SetParent(leaguePanel.transform);
        details.transform.localScale = detailsHelper.transform.localScale;

        details.name = "Details " + clubID;

        GameObject lastFixture = details.transform.Find("LastFixture").gameObject;
        GameObject nextFixture = details.transform.Find("NextFixture").gameObject;

        // Fills the names, logos and score of the last fixture. Every name and logo is a button to
        // that club's screen, and old listeners are cleared before the new ones are added.
        if (lastFixtureIndex != -1)
        {
            var lastFixtureInfo = schedule[lastFixtureIndex];

            // This date uses the current thread culture, unlike the results and fixtures headers,
            // which use the PrefLang culture.
            lastFixture.transform.Find ("Date").GetComponent<Text>().text = lastFixtureInfo.Date.ToString("dddd d MMMM yyyy");
            lastFixture.transform.Find ("HomeTeamName").GetComponent<Text>().text = Club.GetName(lastFixtureInfo.HomeClubID);
            lastFixture.transform.Find ("AwayTeamName").GetComponent<Text>().text = Club.GetName(lastFixtureInfo.AwayClubID);

            lastFixture.transform.Find ("HomeTeamName").GetComponent<Button>().onClick.RemoveAllListeners();
            lastFixture.transform.Find ("HomeTeamName").GetComponent<Button>().onClick.AddListener(() =>
                {
                    UI.GetInstance().DrawClubScreen(lastFixtureInfo.HomeClubID);
                });

            lastFixture.transform.Find ("AwayTeamName").GetComponent<Button>().onClick.RemoveAllListeners();
            lastFixture.transform.Find ("AwayTeamName").GetComponent<Button>().onClick.AddListener(() =>
                {
                    UI.GetInstance().DrawClubScreen(lastFixtureInfo.AwayClubID);
                });

            var homeTeamLogo = Game.instance.g_ClubData[lastFixtureInfo.HomeClubID].LogoFilename;
            var awayTeamLogo = Game.instance.g_ClubData[lastFixtureInfo.AwayClubID].LogoFilename;

            //if there is no logo, then load the default graphics
            if (string.Compare(homeTeamLogo, "") == 0)
            {
                Game.instance.LoadDefaultImage("https://images.example/images/logos/clubs/", lastFixture.transform.Find ("HomeTeamImage").GetComponent<Image>());
            } else {
                StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(homeTeamLogo) , homeTeamLogo, 
                    lastFixture.transform.Find("HomeTeamImage").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
            }

            //if there is no logo, then load the default graphics
            if (string.Compare(awayTeamLogo, "") == 0)
            {
                Game.instance.LoadDefaultImage("https://images.example/images/logos/clubs/", lastFixture.transform.Find ("AwayTeamImage").GetComponent<Image>());
            } else {
                StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(awayTeamLogo) , awayTeamLogo, 
                    lastFixture.transform.Find("AwayTeamImage").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
            }

            lastFixture.transform.Find ("HomeTeamImage").GetComponent<Button>().onClick.RemoveAllListeners();
            lastFixture.transform.Find ("HomeTeamImage").GetComponent<Button>().onClick.AddListener(() =>
                {
                    UI.GetInstance().DrawClubScreen(lastFixtureInfo.HomeClubID);
                });

            lastFixture.transform.Find ("AwayTeamImage").GetComponent<Button>().onClick.RemoveAllListeners();
            lastFixture.transform.Find ("AwayTeamImage").GetComponent<Button>().onClick.AddListener(() =>
                {
                    UI.GetInstance().DrawClubScreen(lastFixtureInfo.AwayClubID);
                });

            lastFixture.transform.Find ("Score/HomeScore").GetComponent<Text>().text = lastFixtureInfo.HomeScore.ToString();
            lastFixture.transform.Find ("Score/AwayScore").GetComponent<Text>().text = lastFixtureInfo.AwayScore.ToString();

        }
        else
        {
            // With no played fixture, a placeholder replaces the last-fixture block.
            details.transform.Find("NoLastFixture").gameObject.SetActive(true);
            lastFixture.SetActive(false);
        }

        // The next fixture has no score yet, so its Score area shows the kick-off time taken from
        // the fixture date.
        if (nextFixtureIndex != -1)
        {
            var nextFixtureInfo = schedule[nextFixtureIndex];

            nextFixture.transform.Find ("Date").GetComponent<Text>().text = nextFixtureInfo.Date.ToString("dddd d MMMM yyyy");
            nextFixture.transform.Find ("HomeTeamName").GetComponent<Text>().text = Club.GetName(nextFixtureInfo.HomeClubID);
            nextFixture.transform.Find ("AwayTeamName").GetComponent<Text>().text = Club.GetName(nextFixtureInfo.AwayClubID);

            nextFixture.transform.Find ("HomeTeamName").GetComponent<Button>().onClick.RemoveAllListeners();
            nextFixture.transform.Find ("HomeTeamName").GetComponent<Button>().onClick.AddListener(() =>
                {
                    UI.GetInstance().DrawClubScreen(nextFixtureInfo.HomeClubID);
                });

            nextFixture.transform.Find ("AwayTeamName").GetComponent<Button>().onClick.RemoveAllListeners();
            nextFixture.transform.Find ("AwayTeamName").GetComponent<Button>().onClick.AddListener(() =>
                {
                    UI.GetInstance().DrawClubScreen(nextFixtureInfo.AwayClubID);
                });

            var homeTeamLogo = Game.instance.g_ClubData[nextFixtureInfo.HomeClubID].LogoFilename;
            var awayTeamLogo = Game.instance.g_ClubData[nextFixtureInfo.AwayClubID].LogoFilename;

            //if there is no logo, then load the default graphics
            if (string.Compare(homeTeamLogo, "") == 0)
            {
                Game.instance.LoadDefaultImage("https://images.example/images/logos/clubs/", nextFixture.transform.Find ("HomeTeamImage").GetComponent<Image>());
            } else {
                StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(homeTeamLogo) , homeTeamLogo, 
                    nextFixture.transform.Find("HomeTeamImage").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
            }


            //if there is no logo, then load the default graphics
            if (string.Compare(awayTeamLogo, "") == 0)
            {
                Game.instance.LoadDefaultImage("https://images.example/images/logos/clubs/", nextFixture.transform.Find ("AwayTeamImage").GetComponent<Image>());
            } else {
                StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(awayTeamLogo) , awayTeamLogo, 
                    nextFixture.transform.Find("AwayTeamImage").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
            }

            nextFixture.transform.Find ("HomeTeamImage").GetComponent<Button>().onClick.RemoveAllListeners();
            nextFixture.transform.Find ("HomeTeamImage").GetComponent<Button>().onClick.AddListener(() =>
                {
                    UI.GetInstance().DrawClubScreen(nextFixtureInfo.HomeClubID);
                });

            nextFixture.transform.Find ("AwayTeamImage").GetComponent<Button>().onClick.RemoveAllListeners();
            nextFixture.transform.Find ("AwayTeamImage").GetComponent<Button>().onClick.AddListener(() =>
                {
                    UI.GetInstance().DrawClubScreen(nextFixtureInfo.AwayClubID);
                });

            nextFixture.transform.Find ("Score/Time").GetComponent<Text>().text = nextFixtureInfo.Date.ToString("HH:mm");
        }
        else
        {
            // Placeholder shown when no unplayed fixture remains.
            details.transform.Find("NoNextFixture").gameObject.SetActive(true);
            nextFixture.SetActive(false);
        }
    }

    public void showClubDetails(int clubID)
    {
        // Public so the More button in fillLeagueTables can call it. It builds a details block,
        // then flips the active state of the first panel child named after the club.
        GameObject leaguePanel = tabContents[LeagueTabs.Tables].transform.Find("LeagueContainer/ScrollView/LeaguePanel").gameObject;

        fillClubsDetails(clubID);

        GameObject go = leaguePanel.transform.Find("Details " + clubID).gameObject;
        go.SetActive(!go.activeSelf);
    }

    private void fillResultsData(League league, int resultIndex = -1)
    {
        // Shows one round of this league's played results at a time, with Prev/Next paging.
        // resultIndex indexes finalisedLeagueFixtureSets, not the full schedule, and -1 means the
        // most recent played round.
        GameObject resultsHeadings = tabHeadings[LeagueTabs.Results];
        GameObject resultsPanel = tabContents[LeagueTabs.Results].transform.Find("ResultRowsContainer/ScrollView/ResultsPanel").gameObject;
        GameObject helperRow = resultsPanel.transform.Find("HelperRow").gameObject;

        // The header date's culture comes from the PrefLang setting with underscores turned into
        // hyphens, so en_GB becomes en-GB. en-EN is replaced with en-GB before
        // CultureInfo.CreateSpecificCulture sees it.
        var systemLanguage = PlayerPrefs.GetString("PrefLang").Replace("_", "-");

        if (systemLanguage == "en-EN")
        {
            systemLanguage = "en-GB";
        }

        // Keeps the first two panel children, which include the HelperRow and NoResultsRow looked
        // up in this panel.
        for (int i = resultsPanel.transform.childCount, j = 2; j < i; j++)
        {
            var go = resultsPanel.transform.GetChild(j).gameObject;
            Destroy(go);
        }

        var foundResults = false;
        FixtureSet fixtureSetToShow = null;
        List<FixtureSet> schedule = game.g_season.Schedule.schedule.List;
        // Collects the fixture sets, in schedule order, that contain at least one competitiontype
        // 2 fixture of this league. The break adds each set only once even when it holds several
        // of the league's matches.
        List<FixtureSet> finalisedLeagueFixtureSets = new List<FixtureSet>();
        foreach(FixtureSet fixtureSet in schedule)
        {
            foreach(Fixture fixture in fixtureSet.Fixtures)
            {
                if (fixture.competitiontype == 2 && fixture.competitionid == league.LeagueDataID) {
                    finalisedLeagueFixtureSets.Add (fixtureSet);
                    break;
                }
            }
        }

        // Walks the league's sets in order and stops at the first unplayed league fixture. The set
        // shown is the last one where a played league fixture was met before that stop. With sets
        // 0 and 1 played and set 2 unplayed, resultIndex becomes 1. If all league fixtures are
        // played, the last set is shown.
        if (resultIndex == -1) {
            var i = 0;
            foreach (FixtureSet fixtureSet in finalisedLeagueFixtureSets) {
                var fixtureSetDone = false;
                foreach (var fixture in fixtureSet.Fixtures) {
                    if (fixture.possession [0] == 0 && fixture.competitiontype == 2 && fixture.competitionid == league.LeagueDataID) {
                        fixtureSetDone = true;
                        // If the stop comes before any played league fixture was seen,
                        // fixtureSetToShow is still null, foundResults stays false and the
                        // no-results branch runs.
                        if (fixtureSetToShow != null) {
                            foundResults = true;
                        }
                        break;
                    }	

                    if (fixture.competitiontype == 2 && fixture.competitionid == league.LeagueDataID) {
                        resultIndex = i;
                        fixtureSetToShow = fixtureSet;
                        foundResults = true;
                    }

                }

                if (fixtureSetDone) {
                    break;
                }

                i++;
            }
        } else {
            // An explicit index comes from the Prev/Next handlers below, which only offer indexes
            // the check methods accept.
            fixtureSetToShow = finalisedLeagueFixtureSets [resultIndex];

            foundResults = true;
        }

        if (foundResults) {
            Button nextBtn = resultsHeadings.transform.Find("NextBtn").GetComponent<Button>();
            nextBtn.onClick.RemoveAllListeners();

            // The lambdas capture resultIndex, which does not change after this point, so each
            // button moves one set away from the one now shown. Listeners are cleared first
            // because the headings persist between calls.
            if (checkResultsNextAvailable(resultIndex, finalisedLeagueFixtureSets))
            {
                nextBtn.interactable = true;
                nextBtn.onClick.AddListener(() =>
                    {
                        fillResultsData(league, resultIndex+1);
                    });
            }
            else
            {
                nextBtn.interactable = false;
            }

            Button prevBtn = resultsHeadings.transform.Find("PrevBtn").GetComponent<Button>();
            prevBtn.onClick.RemoveAllListeners();

            if (checkResultsPrevAvailable(resultIndex, finalisedLeagueFixtureSets))
            {
                prevBtn.interactable = true;
                prevBtn.onClick.AddListener(() =>
                    {
                        fillResultsData(league, resultIndex-1);
                    });
            }
            else
            {
                prevBtn.interactable = false;
            }

            // Hides the placeholder that the no-results branch may have shown on an earlier call.
            resultsPanel.transform.Find("NoResultsRow").gameObject.SetActive(false);

            var j = 0;

            // Rows are made only for fixtures whose competitionid matches this league. Other
            // fixtures in the same set are skipped.
            foreach(Fixture results in fixtureSetToShow.Fixtures)
            {
                if (results.competitionid == league.LeagueDataID)
                {
                    GameObject go = Instantiate(helperRow) as GameObject;
                    go.transform.SetParent(resultsPanel.transform);
                    go.transform.localScale = helperRow.transform.localScale;

                    go.SetActive(true);

                    go.transform.Find("HomeName").GetComponent<Text>().text = Club.GetName(results.clubid[0]);
                    go.transform.Find("HomeName").GetComponent<Button>().onClick.RemoveAllListeners();
                    go.transform.Find("HomeName").GetComponent<Button>().onClick.AddListener(() =>
                        {
                            UI.GetInstance().DrawClubScreen(results.clubid[0]);
                        });

                    go.transform.Find("AwayName").GetComponent<Text>().text = Club.GetName(results.clubid[1]);
                    go.transform.Find("AwayName").GetComponent<Button>().onClick.RemoveAllListeners();
                    go.transform.Find("AwayName").GetComponent<Button>().onClick.AddListener(() =>
                        {
                            UI.GetInstance().DrawClubScreen(results.clubid[1]);
                        });

                    var homeTeamLogo = Game.instance.g_ClubData[results.clubid[0]].LogoFilename;
                    var awayTeamLogo = Game.instance.g_ClubData[results.clubid[1]].LogoFilename;
                    //if there is no logo, then load the default graphics
                    if (string.Compare(homeTeamLogo, "") == 0)
                    {
                        Game.instance.LoadDefaultImage("https://images.example/images/logos/clubs/", go.transform.Find ("HomeImage/Image").GetComponent<Image>());
                    } else {
                        StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(homeTeamLogo) , homeTeamLogo, 
                            go.transform.Find("HomeImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
                    }

                    //if there is no logo, then load the default graphics
                    if (string.Compare(awayTeamLogo, "") == 0)
                    {
                        Game.instance.LoadDefaultImage("https://images.example/images/logos/clubs/", go.transform.Find ("AwayImage/Image").GetComponent<Image>());
                    } else {
                        StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(awayTeamLogo) , awayTeamLogo, 
                            go.transform.Find("AwayImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
                    }

                    go.transform.Find("HomeImage").GetComponent<Button>().onClick.RemoveAllListeners();
                    go.transform.Find("HomeImage").GetComponent<Button>().onClick.AddListener(() =>
                        {
                            UI.GetInstance().DrawClubScreen(results.clubid[0]);
                        });

                    go.transform.Find("AwayImage").GetComponent<Button>().onClick.RemoveAllListeners();
                    go.transform.Find("AwayImage").GetComponent<Button>().onClick.AddListener(() =>
                        {
                            UI.GetInstance().DrawClubScreen(results.clubid[1]);
                        });


                    DateTime dt = fixtureSetToShow.Date;

                    go.transform.Find("Score/HomeScore").GetComponent<Text>().text = results.score[0].ToString();
                    go.transform.Find("Score/AwayScore").GetComponent<Text>().text = results.score[1].ToString();
                    // Tapping the score opens the match report for that fixture. results is the
                    // foreach variable, so each row captures its own fixture.
                    go.transform.Find("Score").GetComponent<Button>().onClick.AddListener(() =>
                        {
                            ModalController.Instance().ShowMatchReportModal(new MatchReportScreenStackOpts{
								fixture = results
							});
                        });


                    j++;
                }
            }

            // The round's date is formatted with the PrefLang culture, so day and month names
            // follow the game's language setting.
            resultsHeadings.transform.Find("ResultDetails").GetComponent<Text>().text = fixtureSetToShow.Date.ToString("ddd d MMM yyyy", CultureInfo.CreateSpecificCulture(systemLanguage));
        } else {
            // With no played round, the date is cleared, the translated placeholder is shown and
            // both paging buttons are disabled.
            resultsHeadings.transform.Find("ResultDetails").GetComponent<Text>().text = string.Empty;
            resultsPanel.transform.Find("NoResultsRow").gameObject.SetActive(true);
            resultsPanel.transform.Find("NoResultsRow/Title").GetComponent<Text>().text = Translation.GetText("no-results-available");
            Button nextBtn = resultsHeadings.transform.Find("NextBtn").GetComponent<Button>();
            Button prevBtn = resultsHeadings.transform.Find("PrevBtn").GetComponent<Button>();

            nextBtn.interactable = false;
            prevBtn.interactable = false;
        }
    }

    private bool checkResultsNextAvailable(int fixtureIndex, List<FixtureSet> schedule)
    {
        // True when a following set exists and its first fixture has a nonzero possession[0]. Only
        // Fixtures[0] is checked, whatever competition it belongs to.
        var nextFound = false;

        if (fixtureIndex+1 < schedule.Count)
        {
            if (schedule[fixtureIndex+1].Fixtures[0].possession[0] != 0)
            {
                nextFound = true;
            }
        }

        return nextFound;
    }

    private bool checkResultsPrevAvailable(int fixtureIndex, List<FixtureSet> schedule)
    {
        // Same test for the previous set. Index 0 has no previous set.
        var prevFound = false;

        if (fixtureIndex > 0)
        {
            if (schedule[fixtureIndex-1].Fixtures[0].possession[0] != 0)
            {
                prevFound = true;
            }
        }

        return prevFound;
    }

    private void fillFixtureData(League league, int fixtureIndex = -1)
    {
        // Counterpart of fillResultsData for upcoming matches. fixtureIndex indexes the league's
        // fixture sets, and -1 means the first set holding an unplayed league fixture.
        GameObject fixtureHeadings = tabHeadings[LeagueTabs.Fixtures];
        GameObject fixturePanel = tabContents[LeagueTabs.Fixtures].transform.Find("FixtureRowContainer/ScrollView/FixturePanel").gameObject;
        GameObject helperRow = fixturePanel.transform.Find("HelperRow").gameObject;

        var systemLanguage = PlayerPrefs.GetString("PrefLang").Replace("_", "-");

        if (systemLanguage == "en-EN")
        {
            systemLanguage = "en-GB";
        }

        // Keeps the first two children, which include HelperRow and NoFixturesRow.
        for (int i = fixturePanel.transform.childCount, j = 2; j < i; j++)
        {
            var go = fixturePanel.transform.GetChild(j).gameObject;
            Destroy(go);
        }

        List<FixtureSet> schedule = game.g_season.Schedule.schedule.List;
        List<FixtureSet> finalisedLeagueFixtureSets = new List<FixtureSet>();
        foreach(FixtureSet fixtureSet in schedule)
        {
            foreach(Fixture fixture in fixtureSet.Fixtures)
            {
                if (fixture.competitiontype == 2 && fixture.competitionid == league.LeagueDataID) {
                    finalisedLeagueFixtureSets.Add (fixtureSet);
                    break;
                }
            }
        }

        var foundResults = false;
        FixtureSet fixtureToShow = null;

        // With sets 0 and 1 played and set 2 unplayed, the loop stops with fixtureIndex 2. If
        // every league fixture is played, nothing is found and the no-fixtures row is shown.
        if (fixtureIndex == -1) {
            var i = 0;
            foreach (FixtureSet fixtureSet in finalisedLeagueFixtureSets)
            {
                foreach (var fixture in fixtureSet.Fixtures)
                {
                    if (fixture.possession[0] == 0 && fixture.competitiontype == 2 && fixture.competitionid == league.LeagueDataID)
                    {
                        foundResults = true;
                        fixtureToShow = fixtureSet;
                        fixtureIndex = i;
                        break;
                    }	
                }
                if (foundResults)
                {
                    break;
                }
                i++; // increment index each time we don't find a fixture
            }
        } else {
            // Explicit indexes come only from the paging handlers, which have already checked the
            // bounds.
            fixtureToShow = finalisedLeagueFixtureSets [fixtureIndex];

            foundResults = true;
        }

        if (foundResults) {
            Button nextBtn = fixtureHeadings.transform.Find("NextBtn").GetComponent<Button>();
            nextBtn.onClick.RemoveAllListeners();

            // Next and previous are offered only when the neighbouring set's first fixture has a
            // zero possession[0], so paging stays within unplayed rounds.
            if (checkFixtureNextAvailable(fixtureIndex, finalisedLeagueFixtureSets))
            {
                nextBtn.interactable = true;
                nextBtn.onClick.AddListener(() =>
                    {
                        fillFixtureData(league, (fixtureIndex+1));
                    });
            }
            else
            {
                nextBtn.interactable = false;
            }

            Button prevBtn = fixtureHeadings.transform.Find("PrevBtn").GetComponent<Button>();
            prevBtn.onClick.RemoveAllListeners();

            if (checkFixturePrevAvailable(fixtureIndex, finalisedLeagueFixtureSets))
            {
                prevBtn.interactable = true;
                prevBtn.onClick.AddListener(() =>
                    {
                        fillFixtureData(league, (fixtureIndex-1));
                    });
            }
            else
            {
                prevBtn.interactable = false;
            }

            var j = 0;

            // As in the results list, rows are made only for fixtures with this league's
            // competitionid.
            foreach(Fixture fixture in fixtureToShow.Fixtures)
            {
                if (fixture.competitionid == league.LeagueDataID)
                {
                    GameObject go = Instantiate(helperRow) as GameObject;
                    go.transform.SetParent(fixturePanel.transform);
                    go.transform.localScale = helperRow.transform.localScale;

                    go.SetActive(true);

                    go.transform.Find("HomeName").GetComponent<Text>().text = Club.GetName(fixture.clubid[0]);
                    go.transform.Find("HomeName").GetComponent<Button>().onClick.RemoveAllListeners();
                    go.transform.Find("HomeName").GetComponent<Button>().onClick.AddListener(() =>
                        {
                            UI.GetInstance().DrawClubScreen(fixture.clubid[0]);
                        });

                    go.transform.Find("AwayName").GetComponent<Text>().text = Club.GetName(fixture.clubid[1]);
                    go.transform.Find("AwayName").GetComponent<Button>().onClick.RemoveAllListeners();
                    go.transform.Find("AwayName").GetComponent<Button>().onClick.AddListener(() =>
                        {
                            UI.GetInstance().DrawClubScreen(fixture.clubid[1]);
                        });

                    var homeTeamLogo = Game.instance.g_ClubData[fixture.clubid[0]].LogoFilename;
                    var awayTeamLogo = Game.instance.g_ClubData[fixture.clubid[1]].LogoFilename;
                    //if there is no logo, then load the default graphics
                    if (string.Compare(homeTeamLogo, "") == 0)
                    {
                        Game.instance.LoadDefaultImage("https://images.example/images/logos/clubs/", go.transform.Find ("HomeImage/Image").GetComponent<Image>());
                    } else {
                        StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(homeTeamLogo) , homeTeamLogo, 
                            go.transform.Find("HomeImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
                    }


                    //if there is no logo, then load the default graphics
                    if (string.Compare(awayTeamLogo, "") == 0)
                    {
                        Game.instance.LoadDefaultImage("https://images.example/images/logos/clubs/", go.transform.Find ("AwayImage/Image").GetComponent<Image>());
                    } else {
                        StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(awayTeamLogo) , awayTeamLogo, 
                            go.transform.Find("AwayImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
                    }

                    go.transform.Find("HomeImage").GetComponent<Button>().onClick.RemoveAllListeners();
                    go.transform.Find("HomeImage").GetComponent<Button>().onClick.AddListener(() =>
                        {
                            UI.GetInstance().DrawClubScreen(fixture.clubid[0]);
                        });

                    go.transform.Find("AwayImage").GetComponent<Button>().onClick.RemoveAllListeners();
                    go.transform.Find("AwayImage").GetComponent<Button>().onClick.AddListener(() =>
                        {
                            UI.GetInstance().DrawClubScreen(fixture.clubid[1]);
                        });


                    // Every row shows the same kick-off time, taken from the set's date rather
                    // than from the fixture.
                    DateTime dt = fixtureToShow.Date;

                    go.transform.Find("Score/Time").GetComponent<Text>().text = dt.ToString("HH:mm");

                    j++;
                }
            }

            // The header shows the date and time in the PrefLang culture.
            fixtureHeadings.transform.Find("FixtureDetails").GetComponent<Text>().text = fixtureToShow.Date.ToString("ddd d MMM yyyy - HH:mm", CultureInfo.CreateSpecificCulture(systemLanguage));
        } else {
            // The header is cleared and paging is disabled when no unplayed round remains.
            fixtureHeadings.transform.Find("FixtureDetails").GetComponent<Text>().text = string.Empty;
            fixturePanel.transform.Find("NoFixturesRow").gameObject.SetActive(true);
            Button nextBtn = fixtureHeadings.transform.Find("NextBtn").GetComponent<Button>();
            Button prevBtn = fixtureHeadings.transform.Find("PrevBtn").GetComponent<Button>();

            nextBtn.interactable = false;
            prevBtn.interactable = false;
        }
    }

    private bool checkFixtureNextAvailable(int fixtureIndex, List<FixtureSet> schedule)
    {
        // The reverse of checkResultsNextAvailable: the next set must exist and its first fixture
        // must have a zero possession[0].
        var nextFound = false;

        if (fixtureIndex+1 < schedule.Count)
        {
            if (schedule[fixtureIndex+1].Fixtures[0].possession[0] == 0)
            {
                nextFound = true;
            }
        }

        return nextFound;
    }

    private bool checkFixturePrevAvailable(int fixtureIndex, List<FixtureSet> schedule)
    {
        // Same test for the previous set. Index 0 never has a previous one.
        var prevFound = false;

        if (fixtureIndex > 0)
        {
            if (schedule[fixtureIndex-1].Fixtures[0].possession[0] == 0)
            {
                prevFound = true;
            }
        }

        return prevFound;
    }

    private void populatePlayerStatsData(League league)
    {
        // Rebuilds the six stat dictionaries for every player of the league's first NumClubs
        // clubs. The Stats fill methods read these dictionaries, so DrawTabContent calls this
        // first.
        try
        {
            // goalScorers is replaced while the others are cleared; either way each draw starts
            // empty.
            goalScorers = new Dictionary<int, List<int>>();
            avgPerform.Clear ();
            assists.Clear ();
            MoMList.Clear ();
            YellowCards.Clear ();
            RedCards.Clear ();

            for (var lp = 0; lp < league.NumClubs; lp++)
            {
                var index = league.ClubIX[lp];
                var clubid = league.ClubID[index];
                List<int> players = Club.GetPlayers(clubid);

                foreach (var playerID in players)
                {
                    // The player's club IDs from Transfers are passed to GetCurrentLeagueStats.
                    // The loop below reads keys (float)0 up to Count - 1, so the returned
                    // dictionary must use exactly those keys. A missing key throws, and the empty
                    // catch then ends the whole population, leaving whatever was added so far.
                    int[] clubIds = Transfers.getPlayerClubIds(playerID).ToArray();
                    Dictionary<float, PlayerStats> stats = Player.GetCurrentLeagueStats(playerID, clubIds);

                    //gets the amount of goals scored by each player.
                    for (var i = 0; i < stats.Count; i++)
                    {
                        var stat = stats[(float)i];

                        // Only the first stats entry with a nonzero value is kept for each player
                        // in each category, and later entries are not added to it. The stored club
                        // is the club being iterated, not the club of the stats entry.
                        if (stat.GS != 0 && !goalScorers.ContainsKey(playerID))
                        {
                            goalScorers.Add(playerID, new List<int>() { stat.GS, stat.App, clubid, stat.SubApp });
                        }

                        // Average performance is recorded only above 4, so players at or below
                        // that never reach the AvgPerform list.
                        if (stat.AvP > 4 && !avgPerform.ContainsKey(playerID))
                        {
                            avgPerform.Add(playerID, new List<float>() { stat.AvP, stat.App, clubid, stat.SubApp });
                        }

                        if (stat.Ass != 0 && !this.assists.ContainsKey(playerID))
                        {
                            assists.Add(playerID, new List<int>() { stat.Ass, stat.App, clubid, stat.SubApp });
                        }

                        if (stat.MoM != 0 && !this.MoMList.ContainsKey(playerID))
                        {
                            MoMList.Add(playerID, new List<int>() { stat.MoM, stat.App, clubid, stat.SubApp });
                        }

                        if (stat.YC != 0 && !this.YellowCards.ContainsKey(playerID))
                        {
                            YellowCards.Add(playerID, new List<int>() { stat.YC, stat.App, clubid, stat.SubApp });
                        }

                        if (stat.RC != 0 && !this.RedCards.ContainsKey(playerID))
                        {
                            RedCards.Add(playerID, new List<int>() { stat.RC, stat.App, clubid, stat.SubApp });
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
        }
    }

    private void fillGoalScorersData(League league)
    {
        // Shows the top 20 goal scorers from goalScorers, sorted by goals, highest first. Each row
        // links to the club screen and to the player page.
        GameObject goalPanel = tabContents[LeagueTabs.Stats].transform.Find("GoalsContainer/ScrollView/GoalPanel").gameObject;
        GameObject helperRow = goalPanel.transform.Find("HelperRow").gameObject;
        GameObject noStatsRow = goalPanel.transform.Find("NoStatsRow").gameObject;
        // The no-results text is translated here. The other stat lists keep their placeholder's
        // own text.
        noStatsRow.transform.Find("Title").GetComponent<Text>().text = Translation.GetText("league-leagueStatsScreen-noResults");
        noStatsRow.SetActive(false);

        // Keeps the first two children (HelperRow and NoStatsRow are both looked up here) and
        // deletes rows from earlier calls.
        for (int i = goalPanel.transform.childCount, j = 2; j < i; j++)
        {
            var go = goalPanel.transform.GetChild(j).gameObject;
            Destroy(go);
        }

        //sorts the goals scored
        var sortedGoalScorers = goalScorers.ToList();
        // Sorts by the first value (goals), highest first. List.Sort is not stable, so tied
        // players have no defined order.
        sortedGoalScorers.Sort((x, y) => {
            if (x.Value[0] < y.Value[0]) return 1;
            if (x.Value[0] > y.Value[0]) return -1;
            return 0;
        });

        if (sortedGoalScorers.Count > 0)
        {
            var lp = 1;
            for (int i = 0; i < sortedGoalScorers.Count; i++)
            {
                // lp is the displayed position, so the list stops after 20 rows.
                if (lp > 20)
                {
                    break;
                }

                var playerID = sortedGoalScorers[i].Key;
                // The values are copied into floats so the goals-per-game ratio below uses
                // floating-point division.
                float gls = sortedGoalScorers[i].Value[0];
                float app = sortedGoalScorers[i].Value[1];
                float subGames = sortedGoalScorers[i].Value[3];
                var clubID = sortedGoalScorers[i].Value[2];
                var logoFileName = Game.instance.g_ClubData[clubID].LogoFilename;

                GameObject go = Instantiate(helperRow) as GameObject;
                go.transform.SetParent(goalPanel.transform);
                go.transform.localScale = helperRow.transform.localScale;

                go.SetActive(true);
                go.name = "Goals " + playerID;

                go.transform.Find("ClubName").GetComponent<Button>().onClick.RemoveAllListeners();
                go.transform.Find("ClubName").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        UI.GetInstance().DrawClubScreen(clubID);
                    });

                go.transform.Find("ClubName").GetComponent<Text>().text = Club.GetName(clubID);

                //if there is no logo, then load the default graphics
                if (string.Compare(logoFileName, "") == 0)
                {
                    Game.instance.LoadDefaultImage("https://images.example/images/logos/clubs/", go.transform.Find ("ClubImage/Image").GetComponent<Image>());
                } else {
                    StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logoFileName) , logoFileName, 
                        go.transform.Find("ClubImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
                }
                //get Player's country code and process player's country flag
                go.transform.Find ("Nation/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode (PlayerData.GetCountryDataID (playerID)));
                go.transform.Find("Pos").GetComponent<Text>().text = lp.ToString();
                go.transform.Find("PlayerName").GetComponent<Text>().text = Player.GetName(playerID, false);
                go.transform.Find("PlayerName").GetComponent<Button>().onClick.RemoveAllListeners();
                go.transform.Find("PlayerName").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        UI.GetInstance().ShowPlayerPage(playerID);
                    });

                go.transform.Find ("Goals").GetComponent<Text> ().text = gls.ToString();
                go.transform.Find("App").GetComponent<Text>().text = app.ToString() + " (" + subGames.ToString() + ")";
                // Goals per appearance, counting substitute appearances. 12 goals in 20 starts
                // plus 4 as substitute gives 12 / 24, shown as 0.50 with N2.
                go.transform.Find("Avg").GetComponent<Text>().text = (gls / (app + subGames)).ToString("N2");

                lp++;
            }
        }
        else
        {
            noStatsRow.SetActive(true);
        }
    }

    private void fillAvgPerformanceData(League league)
    {
        // Shows the top 20 average ratings. Unlike the other stat lists, players with four or
        // fewer total appearances are left out and do not use up a position.
        GameObject avgPerformPanel = tabContents[LeagueTabs.Stats].transform.Find("AvgPerformContainer/ScrollView/AvgPerformPanel").gameObject;
        GameObject helperRow = avgPerformPanel.transform.Find("HelperRow").gameObject;
        GameObject noStatsRow = avgPerformPanel.transform.Find("NoStatsRow").gameObject;
        noStatsRow.SetActive(false);

        for (int i = avgPerformPanel.transform.childCount, j = 2; j < i; j++)
        {
            var go = avgPerformPanel.transform.GetChild(j).gameObject;
            Destroy(go);
        }

        //sorts the average performances
        var sortedAvgPerformScorers = avgPerform.ToList();
        sortedAvgPerformScorers.Sort((x, y) => {
            if (x.Value[0] < y.Value[0]) return 1;
            if (x.Value[0] > y.Value[0]) return -1;
            return 0;
        });

        var lp = 1;
        if (sortedAvgPerformScorers.Count > 0)
        {
            for (int i = 0; i < sortedAvgPerformScorers.Count; i++)
            {
                if (lp > 20)
                {
                    break;
                }

                var playerID = sortedAvgPerformScorers[i].Key;
                var avgPerf = sortedAvgPerformScorers[i].Value[0];
                // The float values are cast back to int for the appearance counts and the club ID.
                var app = (int)sortedAvgPerformScorers[i].Value[1];
                var subGames = (int)sortedAvgPerformScorers[i].Value[3];

                // A rating of 7.5 from 3 starts and 1 substitute appearance (4 in total) is
                // skipped, because at least 5 appearances are needed.
                if (app + subGames > 4) {
                    var clubID = (int)sortedAvgPerformScorers [i].Value [2];
                    var logoFileName = Game.instance.g_ClubData [clubID].LogoFilename;
                    GameObject go = Instantiate (helperRow) as GameObject;
                    go.transform.SetParent (avgPerformPanel.transform);
                    go.transform.localScale = helperRow.transform.localScale;

                    go.SetActive (true);
                    go.name = "AvgPerform " + playerID;

                    go.transform.Find ("ClubName").GetComponent<Text> ().text = Club.GetName (clubID);
                    go.transform.Find ("ClubName").GetComponent<Button> ().onClick.RemoveAllListeners ();
                    go.transform.Find ("ClubName").GetComponent<Button> ().onClick.AddListener (() => {
                        UI.GetInstance ().DrawClubScreen (clubID);
                    });


                    //if there is no logo, then load the default graphics
                    if (string.Compare (logoFileName, "") == 0) {
                        Game.instance.LoadDefaultImage ("https://images.example/images/logos/clubs/", go.transform.Find ("ClubImage/Image").GetComponent<Image> ());
                    } else {
                        StartCoroutine (Game.instance.LoadImage (Helpers.GetClubImageUrl (logoFileName), logoFileName, 
                            go.transform.Find ("ClubImage/Image").GetComponent<Image> (), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
                    }
                    //get Player's country code and process player's country flag
                    go.transform.Find ("Nation/Image").GetComponent<Image> ().sprite = ImageController.GetCountryFlag (CountryData.GetCode (PlayerData.GetCountryDataID (playerID)));
                    go.transform.Find ("Pos").GetComponent<Text> ().text = lp.ToString ();
                    go.transform.Find ("PlayerName").GetComponent<Text> ().text = Player.GetName (playerID, false);
                    go.transform.Find ("PlayerName").GetComponent<Button> ().onClick.RemoveAllListeners ();
                    go.transform.Find ("PlayerName").GetComponent<Button> ().onClick.AddListener (() => {
                        UI.GetInstance ().ShowPlayerPage (playerID);
                    });

                    go.transform.Find ("App").GetComponent<Text> ().text = app.ToString () + " (" + subGames.ToString () + ")";
                    go.transform.Find ("AvgPerform").GetComponent<Text> ().text = avgPerf.ToString ("N2");

                    lp++;
                }
            }
        }


        // lp is still 1 only when no player passed the appearance filter, which includes the case
        // of an empty dictionary.
        if (lp == 1)
        {
            noStatsRow.SetActive(true);
        }
    }

    private void fillAssistsData(League league)
    {
        // Shows the top 20 assist makers, built the same way as the goals list. The Avg column is
        // assists per total appearance.
        GameObject assistsPanel = tabContents[LeagueTabs.Stats].transform.Find("AssistsContainer/ScrollView/AssistsPanel").gameObject;
        GameObject helperRow = assistsPanel.transform.Find("HelperRow").gameObject;
        GameObject noStatsRow = assistsPanel.transform.Find("NoStatsRow").gameObject;
        noStatsRow.SetActive(false);

        for (int i = assistsPanel.transform.childCount, j = 2; j < i; j++)
        {
            var go = assistsPanel.transform.GetChild(j).gameObject;
            Destroy(go);
        }

        //sorts the assists
        var sortedAssists = assists.ToList();
        sortedAssists.Sort((x, y) => {
            if (x.Value[0] < y.Value[0]) return 1;
            if (x.Value[0] > y.Value[0]) return -1;
            return 0;
        });

        if (sortedAssists.Count > 0)
        {
            var lp = 1;
            for (int i = 0; i < sortedAssists.Count; i++)
            {
                if (lp > 20)
                {
                    break;
                }

                var playerID = sortedAssists[i].Key;
                float ass = sortedAssists[i].Value[0];
                float app = sortedAssists[i].Value[1];
                float subGames = sortedAssists[i].Value[3];
                var clubID = sortedAssists[i].Value[2];
                var logoFileName = Game.instance.g_ClubData[clubID].LogoFilename;
                GameObject go = Instantiate(helperRow) as GameObject;
                go.transform.SetParent(assistsPanel.transform);
                go.transform.localScale = helperRow.transform.localScale;

                go.SetActive(true);
                go.name = "Assists " + playerID;

                go.transform.Find("ClubName").GetComponent<Text>().text = Club.GetName(clubID);
                go.transform.Find("ClubName").GetComponent<Button>().onClick.RemoveAllListeners();
                go.transform.Find("ClubName").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        UI.GetInstance().DrawClubScreen(clubID);
                    });

                //if there is no logo, then load the default graphics
                if (string.Compare(logoFileName, "") == 0)
                {
                    Game.instance.LoadDefaultImage("https://images.example/images/logos/clubs/", go.transform.Find ("ClubImage/Image").GetComponent<Image>());
                } else {
                    StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logoFileName) , logoFileName, 
                        go.transform.Find("ClubImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
                }

                //get Player's country code and process player's country flag
                go.transform.Find ("Nation/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode (PlayerData.GetCountryDataID (playerID)));
                
                go.transform.Find("Pos").GetComponent<Text>().text = lp.ToString();
                go.transform.Find("PlayerName").GetComponent<Text>().text = Player.GetName(playerID, false);
                go.transform.Find("PlayerName").GetComponent<Button>().onClick.RemoveAllListeners();
                go.transform.Find("PlayerName").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        UI.GetInstance().ShowPlayerPage(playerID);
                    });

                go.transform.Find("Assists").GetComponent<Text>().text = ass.ToString();
                go.transform.Find("App").GetComponent<Text>().text = app.ToString() + " (" + subGames.ToString() + ")";
                // For example, 6 assists in 10 starts and 2 substitute appearances gives 6 / 12 =
                // 0.50.
                go.transform.Find("Avg").GetComponent<Text>().text = (ass / (app + subGames)).ToString("N2");

                lp++;
            }
        }
        else
        {
            noStatsRow.SetActive(true);
        }
    }

    private void fillMoMData(League league)
    {
        // Shows the top 20 by man-of-the-match awards. The values are held as doubles, so the
        // award and appearance counts print through double.ToString.
        GameObject momPanel = tabContents[LeagueTabs.Stats].transform.Find("MoMContainer/ScrollView/MoMPanel").gameObject;
        GameObject helperRow = momPanel.transform.Find("HelperRow").gameObject;
        GameObject noStatsRow = momPanel.transform.Find("NoStatsRow").gameObject;
        noStatsRow.SetActive(false);

        for (int i = momPanel.transform.childCount, j = 2; j < i; j++)
        {
            var go = momPanel.transform.GetChild(j).gameObject;
            Destroy(go);
        }

        //sorts the man of the match awards
        var sortedMoM = MoMList.ToList();
        sortedMoM.Sort((x, y) => {
            if (x.Value[0] < y.Value[0]) return 1;
            if (x.Value[0] > y.Value[0]) return -1;
            return 0;
        });

        if (sortedMoM.Count > 0)
        {
            var lp = 1;
            for (int i = 0; i < sortedMoM.Count; i++)
            {
                if (lp > 20)
                {
                    break;
                }

                var playerID = sortedMoM[i].Key;
                double mom = sortedMoM[i].Value[0];
                double app = sortedMoM[i].Value[1];
                double subGames = sortedMoM[i].Value[3];
                var clubID = sortedMoM [i].Value [2];
                var logoFileName = Game.instance.g_ClubData[clubID].LogoFilename;
                GameObject go = Instantiate(helperRow) as GameObject;
                go.transform.SetParent(momPanel.transform);
                go.transform.localScale = helperRow.transform.localScale;

                go.SetActive(true);
                go.name = "MoM " + playerID;

                go.transform.Find("ClubName").GetComponent<Text>().text = Club.GetName(clubID);
                go.transform.Find("ClubName").GetComponent<Button>().onClick.RemoveAllListeners();
                go.transform.Find("ClubName").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        UI.GetInstance().DrawClubScreen(clubID);
                    });

                //if there is no logo, then load the default graphics
                if (string.Compare(logoFileName, "") == 0)
                {
                    Game.instance.LoadDefaultImage("https://images.example/images/logos/clubs/", go.transform.Find ("ClubImage/Image").GetComponent<Image>());
                } else {
                    StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logoFileName) , logoFileName, 
                        go.transform.Find("ClubImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
                }

                //get Player's country code and process player's country flag
                go.transform.Find ("Nation/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode (PlayerData.GetCountryDataID (playerID)));

                go.transform.Find("Pos").GetComponent<Text>().text = lp.ToString();
                go.transform.Find("PlayerName").GetComponent<Text>().text = Player.GetName(playerID, false);
                go.transform.Find("PlayerName").GetComponent<Button>().onClick.RemoveAllListeners();
                go.transform.Find("PlayerName").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        UI.GetInstance().ShowPlayerPage(playerID);
                    });

                go.transform.Find("MoM").GetComponent<Text>().text = mom.ToString();
                go.transform.Find("App").GetComponent<Text>().text = app.ToString() + " (" + subGames.ToString() + ")";
                // Awards per total appearance. For example, 3 awards over 15 games shows 0.20.
                go.transform.Find("Avg").GetComponent<Text>().text = (mom / (app + subGames)).ToString("N2");

                lp++;
            }
        }
        else
        {
            noStatsRow.SetActive(true);
        }
    }

    private void fillYellowCardData(League league)
    {
        // Shows the top 20 players by yellow cards. The Avg column is cards per total appearance.
        GameObject yellowPanel = tabContents[LeagueTabs.Stats].transform.Find("YellowContainer/ScrollView/YellowPanel").gameObject;
        GameObject helperRow = yellowPanel.transform.Find("HelperRow").gameObject;
        GameObject noStatsRow = yellowPanel.transform.Find("NoStatsRow").gameObject;
        noStatsRow.SetActive(false);

        for (int i = yellowPanel.transform.childCount, j = 2; j < i; j++)
        {
            var go = yellowPanel.transform.GetChild(j).gameObject;
            Destroy(go);
        }

        //sorts the yellow cards
        var sortedYellow = YellowCards.ToList();
        sortedYellow.Sort((x, y) => {
            if (x.Value[0] < y.Value[0]) return 1;
            if (x.Value[0] > y.Value[0]) return -1;
            return 0;
        });

        if (sortedYellow.Count > 0)
        {
            var lp = 1;
            for (int i = 0; i < sortedYellow.Count; i++)
            {
                if (lp > 20)
                {
                    break;
                }

                var playerID = sortedYellow[i].Key;
                float yc = sortedYellow[i].Value[0];
                float app = sortedYellow[i].Value[1];
                float subGames = sortedYellow[i].Value[3];
                var clubID = sortedYellow[i].Value[2];
                var logoFileName = Game.instance.g_ClubData[clubID].LogoFilename;
                GameObject go = Instantiate(helperRow) as GameObject;
                go.transform.SetParent(yellowPanel.transform);
                go.transform.localScale = helperRow.transform.localScale;

                go.SetActive(true);
                go.name = "Yellow " + playerID;

                go.transform.Find("ClubName").GetComponent<Text>().text = Club.GetName(clubID);
                go.transform.Find("ClubName").GetComponent<Button>().onClick.RemoveAllListeners();
                go.transform.Find("ClubName").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        UI.GetInstance().DrawClubScreen(clubID);
                    });

                //if there is no logo, then load the default graphics
                if (string.Compare(logoFileName, "") == 0)
                {
                    Game.instance.LoadDefaultImage("https://images.example/images/logos/clubs/", go.transform.Find ("ClubImage/Image").GetComponent<Image>());
                } else {
                    StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logoFileName) , logoFileName, 
                        go.transform.Find("ClubImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
                }

                //get Player's country code and process player's country flag
                go.transform.Find ("Nation/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode (PlayerData.GetCountryDataID (playerID)));

                go.transform.Find("Pos").GetComponent<Text>().text = lp.ToString();
                go.transform.Find("PlayerName").GetComponent<Text>().text = Player.GetName(playerID, false);
                go.transform.Find("PlayerName").GetComponent<Button>().onClick.RemoveAllListeners();
                go.transform.Find("PlayerName").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        UI.GetInstance().ShowPlayerPage(playerID);
                    });

                go.transform.Find("Yellow").GetComponent<Text>().text = yc.ToString();
                go.transform.Find("App").GetComponent<Text>().text = app.ToString() + " (" + subGames.ToString() + ")";
                // With 5 yellows in 18 starts and 2 substitute appearances, this shows 5 / 20 =
                // 0.25.
                go.transform.Find("Avg").GetComponent<Text>().text = (yc / (app + subGames)).ToString("N2");

                lp++;
            }
        }
        else
        {
            noStatsRow.SetActive(true);
        }
    }

    private void fillRedCardData(League league)
    {
        // Shows the top 20 players by red cards, built from the RedCards dictionary in the same
        // way as the yellow card list.
        GameObject redPanel = tabContents[LeagueTabs.Stats].transform.Find("RedContainer/ScrollView/RedPanel").gameObject;
        GameObject helperRow = redPanel.transform.Find("HelperRow").gameObject;
        GameObject noStatsRow = redPanel.transform.Find("NoStatsRow").gameObject;
        noStatsRow.SetActive(false);

        for (int i = redPanel.transform.childCount, j = 2; j < i; j++)
        {
            var go = redPanel.transform.GetChild(j).gameObject;
            Destroy(go);
        }

        //sorts the red cards
        var sortedRed = RedCards.ToList();
        sortedRed.Sort((x, y) => {
            if (x.Value[0] < y.Value[0]) return 1;
            if (x.Value[0] > y.Value[0]) return -1;
            return 0;
        });

        if (sortedRed.Count > 0)
        {
            var lp = 1;
            for (int i = 0; i < sortedRed.Count; i++)
            {
                if (lp > 20)
                {
                    break;
                }

                var playerID = sortedRed[i].Key;
                float rc = sortedRed[i].Value[0];
                float app = sortedRed[i].Value[1];
                float subGames = sortedRed[i].Value[3];
                var clubID = sortedRed[i].Value[2];
                var logoFileName = Game.instance.g_ClubData[clubID].LogoFilename;
                GameObject go = Instantiate(helperRow) as GameObject;
                go.transform.SetParent(redPanel.transform);
                go.transform.localScale = helperRow.transform.localScale;

                go.SetActive(true);
                go.name = "Red " + playerID;

                go.transform.Find("ClubName").GetComponent<Text>().text = Club.GetName(clubID);
                go.transform.Find("ClubName").GetComponent<Button>().onClick.RemoveAllListeners();
                go.transform.Find("ClubName").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        UI.GetInstance().DrawClubScreen(clubID);
                    });

                //if there is no logo, then load the default graphics
                if (string.Compare(logoFileName, "") == 0)
                {
                    Game.instance.LoadDefaultImage("https://images.example/images/logos/clubs/", go.transform.Find ("ClubImage/Image").GetComponent<Image>());
                } else {
                    StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logoFileName) , logoFileName, 
                        go.transform.Find("ClubImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
                }

                //get Player's country code and process player's country flag
                go.transform.Find ("Nation/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode (PlayerData.GetCountryDataID (playerID)));

                go.transform.Find("Pos").GetComponent<Text>().text = lp.ToString();
                go.transform.Find("PlayerName").GetComponent<Text>().text = Player.GetName(playerID, false);
                go.transform.Find("PlayerName").GetComponent<Button>().onClick.RemoveAllListeners();
                go.transform.Find("PlayerName").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        UI.GetInstance().ShowPlayerPage(playerID);
                    });

                go.transform.Find("Red").GetComponent<Text>().text = rc.ToString();
                go.transform.Find("App").GetComponent<Text>().text = app.ToString() + " (" + subGames.ToString() + ")";
                // Red cards per total appearance. For example, 2 reds in 8 games shows 0.25.
                go.transform.Find("Avg").GetComponent<Text>().text = (rc / (app + subGames)).ToString("N2");

                lp++;
            }
        }
        else
        {
            noStatsRow.SetActive(true);
        }
    }

    private void fillHistoryData(League league)
    {
        // Lists past champions from the league data's Honours, newest year first. Each row opens
        // the winning club's screen.
        GameObject historyPanel = tabContents[LeagueTabs.History].transform.Find("HistoryRowContainer/ScrollView/HistoryPanel").gameObject;
        GameObject helperRow = historyPanel.transform.Find("HelperRow").gameObject;

        // Keeps only the first child and deletes rows from earlier calls.
        for (int i = historyPanel.transform.childCount, j = 1; j < i; j++)
        {
            var go = historyPanel.transform.GetChild(j).gameObject;
            Destroy(go);
        }

        // The league data is found by division and association. Without it, or without honours,
        // the panel stays empty.
        LeagueData leagueData = LeagueData.GetLeague(league.Division, league.AssocID);

        if (leagueData != null) {
            if (leagueData.Honours != null) {
                var honours = leagueData.Honours;

                var lp = 0;

                List<int> honourYears = honours.Keys.ToList ();

                // Years are sorted in descending order, so the most recent season is at the top.
                honourYears = honourYears.OrderByDescending (i => i).ToList ();

                foreach (int year in honourYears) {
                    var clubID = honours[year];
                    // Honours naming a club missing from g_ClubData are skipped instead of failing
                    // on the logo lookup.
                    if (Game.instance.g_ClubData.ContainsKey(clubID)) {
                        var logoFileName = Game.instance.g_ClubData [clubID].LogoFilename;
                        GameObject go = Instantiate (helperRow) as GameObject;
                        go.transform.SetParent (historyPanel.transform);
                        go.transform.localScale = helperRow.transform.localScale;
                        go.name = "History " + year.ToString ();
                        go.SetActive (true);

                        go.GetComponent<Button>().onClick.AddListener(() =>
                            {
                                UI.GetInstance().DrawClubScreen(clubID);
                            });

                        go.transform.Find ("Year").GetComponent<Text> ().text = year.ToString ();
                        go.transform.Find ("ClubName").GetComponent<Text> ().text = Club.GetName (clubID);
                        if (string.Compare (logoFileName, "") == 0) {
                            Game.instance.LoadDefaultImage ("https://images.example/images/logos/clubs/", go.transform.Find ("ClubImage/Image").GetComponent<Image> ());
                        } else {
                            StartCoroutine (Game.instance.LoadImage (Helpers.GetClubImageUrl (logoFileName), logoFileName, go.transform.Find ("ClubImage/Image").GetComponent<Image> (), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
                        }
                        lp++;
                    }
                }
            }
        }
    }

    private void switchLeagueViews(LeagueViews view)
    {
        // Shows one Tables view: every child of the Tables header and content is hidden first,
        // then the chosen container and header are shown. Home/away, form and attendance are
        // refilled on each selection, while Normal reuses the rows that fillLeagueTables built.
        GameObject headings = tabHeadings[LeagueTabs.Tables];

        for (int i = headings.transform.childCount, j = 0; j < i; j++)
        {
            var go = headings.transform.GetChild(j).gameObject;
            go.SetActive(false);
        }

        for (int i = tabContents[LeagueTabs.Tables].transform.childCount, j = 0; j < i; j++)
        {
            var go = tabContents[LeagueTabs.Tables].transform.GetChild(j).gameObject;
            go.SetActive(false);
        }

        if (view == LeagueViews.Normal)
        {
            tabContents[LeagueTabs.Tables].transform.Find("LeagueContainer").gameObject.SetActive(true);
            headings.transform.Find("LeagueHeaders").gameObject.SetActive(true);
        }
        else if (view == LeagueViews.HomeAway)
        {
            // Refilling reads homeAwayStats and attendanceStats as populateViewStats left them at
            // draw time; they are not rebuilt here.
            fillHomeAwayView(leagueToShow);
            tabContents[LeagueTabs.Tables].transform.Find("HomeAwayContainer").gameObject.SetActive(true);
            headings.transform.Find("HomeAwayHeaders").gameObject.SetActive(true);
        }
        else if (view == LeagueViews.Form)
        {
            fillLeagueFormView(leagueToShow);
            tabContents[LeagueTabs.Tables].transform.Find("FormContainer").gameObject.SetActive(true);
            headings.transform.Find("FormHeaders").gameObject.SetActive(true);
        }
        else if (view == LeagueViews.Attendance)
        {
            fillAttendanceView(leagueToShow);
            tabContents[LeagueTabs.Tables].transform.Find("AttendanceContainer").gameObject.SetActive(true);
            headings.transform.Find("AttendanceHeaders").gameObject.SetActive(true);
        }
        // Closes the view drop-down after any choice.
        toggleLeagueViewsContent(false);
    }

    private void switchStatsViews(StatsViews view)
    {
        // Shows one Stats list with the same hide-all-then-show pattern. No data is filled here,
        // because DrawTabContent fills every list when the Stats tab is first drawn.
        GameObject headings = tabHeadings[LeagueTabs.Stats];

        for (int i = headings.transform.childCount, j = 0; j < i; j++)
        {
            var go = headings.transform.GetChild(j).gameObject;
            go.SetActive(false);
        }

        for (int i = tabContents[LeagueTabs.Stats].transform.childCount, j = 0; j < i; j++)
        {
            var go = tabContents[LeagueTabs.Stats].transform.GetChild(j).gameObject;
            go.SetActive(false);
        }

        if (view == StatsViews.Goals)
        {
            tabContents[LeagueTabs.Stats].transform.Find("GoalsContainer").gameObject.SetActive(true);
            headings.transform.Find("GoalsHeader").gameObject.SetActive(true);
        }
        else if (view == StatsViews.AvgPerform)
        {
            tabContents[LeagueTabs.Stats].transform.Find("AvgPerformContainer").gameObject.SetActive(true);
            headings.transform.Find("AvgPerformHeader").gameObject.SetActive(true);
        }
        else if (view == StatsViews.Assists)
        {
            tabContents[LeagueTabs.Stats].transform.Find("AssistsContainer").gameObject.SetActive(true);
            headings.transform.Find("AssistsHeader").gameObject.SetActive(true);
        }
        else if (view == StatsViews.MoM)
        {
            tabContents[LeagueTabs.Stats].transform.Find("MoMContainer").gameObject.SetActive(true);
            headings.transform.Find("MoMHeader").gameObject.SetActive(true);
        }
        else if (view == StatsViews.Yellows)
        {
            tabContents[LeagueTabs.Stats].transform.Find("YellowContainer").gameObject.SetActive(true);
            headings.transform.Find("YellowHeader").gameObject.SetActive(true);
        }
        else if (view == StatsViews.Reds)
        {
            tabContents[LeagueTabs.Stats].transform.Find("RedContainer").gameObject.SetActive(true);
            headings.transform.Find("RedHeader").gameObject.SetActive(true);
        }
        toggleStatsViewsContent(false);
    }

	public void toggleLeagueViewsContent (System.Nullable<bool> show) {
		// null flips the panel's current state, and true or false sets it. The drop-down button
		// passes null, while tab and view switches pass false to close the panel.
		bool setTo = !show.HasValue ? !leagueViewsContent.activeSelf : show.Value;
		leagueViewsContent.SetActive (setTo);
	}

	public void toggleStatsViewsContent (System.Nullable<bool> show) {
		// Same rule for the stats drop-down.
		bool setTo = !show.HasValue ? !statsViewsContent.activeSelf : show.Value;

		statsViewsContent.SetActive (setTo);
	}

    private void switchTabs(LeagueTabs selectedTab)
    {
        // Walks every tab. The selected one is drawn on its first visit, marked selected in the
        // TabsBlue bar and shown with its header.
        foreach (LeagueTabs tab in Enum.GetValues(typeof(LeagueTabs)))
        {
            if (selectedTab == tab)
            {
				this.currentTab = tab;
                // tabsDrawn must hold every tab (initTabButtons adds them), or this lookup throws.
                if (!this.tabsDrawn[tab])
                {
                    DrawTabContent(tab);
                }

                NavBar.GetComponent<TabsBlue>().SelectTab(tabButtons[tab]);
                tabContents[tab].SetActive(true);
                tabHeadings[tab].SetActive(true);
            }
            else if (tabContents.ContainsKey(tab))
            {
                // Tabs that are not selected are unselected in the bar and hidden. They keep their
                // filled rows, so returning to them does not rebuild anything.
                NavBar.GetComponent<TabsBlue>().UnselectTab(tabButtons[tab]);
                tabContents[tab].SetActive(false);
                tabHeadings[tab].SetActive(false);
            }
        }

		// Only Tables and Stats have a view drop-down. Both buttons are hidden, the matching one
		// is shown, and both option panels are closed.
		leagueViewsBtn.SetActive (false);
		statsViewsBtn.SetActive (false);

		if (selectedTab == LeagueTabs.Tables) {
			leagueViewsBtn.SetActive (true);
		} else if (selectedTab == LeagueTabs.Stats) {
			statsViewsBtn.SetActive (true);
		}

		toggleLeagueViewsContent (false);
		toggleStatsViewsContent (false);
    }

    private void DrawTabContent(LeagueTabs tab)
    {
        // Fills a tab the first time it is shown and marks it drawn. Later visits reuse its rows
        // until the next full redraw resets tabsDrawn.
        switch (tab)
        {
            default:
            break;
            case LeagueTabs.Tables:

                // Fills every Tables view and then returns to the Normal view. This runs only when
                // DrawLeaguesInCoroutine has not already marked Tables drawn.
                fillLeagueTables(leagueToShow);
                fillHomeAwayView(leagueToShow);
                fillLeagueFormView(leagueToShow);
                fillAttendanceView(leagueToShow);
                switchLeagueViews(LeagueViews.Normal);
                break;
            case LeagueTabs.Results:
                fillResultsData(leagueToShow);
                break;

            case LeagueTabs.Fixtures:
                fillFixtureData(leagueToShow);
                break;

            case LeagueTabs.Stats:
                // populatePlayerStatsData must come first, because each fill method below reads
                // the dictionaries it builds. The Goals list is then shown.
                populatePlayerStatsData(leagueToShow);
                fillGoalScorersData(leagueToShow);
                fillAvgPerformanceData(leagueToShow);
                fillAssistsData(leagueToShow);
                fillMoMData(leagueToShow);
                fillYellowCardData(leagueToShow);
                fillRedCardData(leagueToShow);
                switchStatsViews(StatsViews.Goals);
                break;

            case LeagueTabs.History:
                fillHistoryData(leagueToShow);
                break;
        }

        this.tabsDrawn[tab] = true;
    }

    private List<int> GetContinentalPromoted(League league) {
        // Returns the table positions at which continental places end, for top divisions only.
        // Every other division gets an empty list.
        List<int> promoted = new List<int> ();

        int associationID = league.AssocID;

        if (league.Division == 1) {
            // Each continental competition of the association's continent is looked up in
            // g_continentalCompetitions by its ID. The association's minteams is taken from its
            // first matching entry.
            List<int> continentalids = ContinentalComp.GetCompList (CountryData.GetContinent(associationID));
            if (continentalids.Count > 0) {
                for (var i = 0; i < continentalids.Count; i++) {
                    int comptype = continentalids [i];

                    ContinentalComp comp = Game.instance.g_continentalCompetitions [comptype];

                    for (var j = 0; j < comp.associations.Count; j++) {
                        if (comp.associations[j].associd == associationID) {
                            int teamsFromCountry = comp.associations [j].minteams;

                            if (comptype == 1) {
                                teamsFromCountry -= 1; //Champions league has one less team from the initial number has they go into the GROUPS or QUALIFYING
                            }
                            // Positions accumulate. If the first competition gives 4 places (3
                            // after the adjustment above for comptype 1) and the next gives 2, the
                            // list becomes [3, 5]. A competition giving zero or fewer places adds
                            // nothing.
                            if (teamsFromCountry > 0) {
                                if (promoted.Count > 0) {
                                    promoted.Add (promoted [promoted.Count - 1] + teamsFromCountry);
                                }
                                else {
                                    promoted.Add (teamsFromCountry);
                                }
                            }
                            // Stops scanning associations once this one is found.
                            break;
                        }
                    }
                }
            }
        }

        return promoted;
    }
}
