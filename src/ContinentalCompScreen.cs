/*
 * Draws a continental competition screen with three tabs (tables, results and fixtures), filling
 * it with rows cloned from hidden template objects. drawContinentalCompScreen rebuilds the tab
 * dictionaries, wires the tab buttons and caches the Results-tab objects. It then picks
 * group-stage or knockout drawing from the competition status. Fields such as groups, knockoutCup,
 * viewingKnockoutResults, currentKnockoutResults and resultsRound carry state between a draw pass
 * and the next/previous button listeners, which call drawResults, drawFixtures or
 * drawKnockoutResults again. Knockout turns are read by index from one flat list: turns 0–1, 2–3
 * and 4–5 for the first three rounds and turn 6 for the last.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.Events;
using System;

public class ContinentalCompScreen : MonoBehaviour
{
    /// <summary>
    /// switchTabs and initTabButtons loop over Enum.GetValues, so every value added here needs an
    /// entry in both tabButtons and tabContents, or the dictionary lookups throw
    /// KeyNotFoundException.
    /// </summary>
    private enum ContinentalCompTabs
    {
        Tables,
        Results,
        Fixtures
    }

    /// <summary>
    /// Fallback image source passed to every logo load, both for clubs with no logo file and as the
    /// fallback argument of Game.instance.LoadImage.
    /// </summary>
    private const string DefaultClubImageUrl = "https://images.example/images/logos/clubs/";
    /// <summary>
    /// Cache name handed to Game.instance.LoadImage together with cachedClubImages for every club
    /// logo on this screen.
    /// </summary>
    private const string ClubImageCacheName = "SM2018_club_image_cache";

    /// <summary>
    /// Maps each tab to the panel it shows. Rebuilt on every drawContinentalCompScreen call by
    /// resetTabObjects.
    /// </summary>
    private Dictionary<ContinentalCompTabs, GameObject> tabContents = new Dictionary<ContinentalCompTabs, GameObject>();
    /// <summary>
    /// Maps each tab to its header button in NavBar; switchTabs uses these to mark the chosen tab
    /// selected and the others unselected.
    /// </summary>
    private Dictionary<ContinentalCompTabs, GameObject> tabButtons = new Dictionary<ContinentalCompTabs, GameObject>();
    /// <summary>
    /// Groups of the current competition. getLatestResultsTurnIndex, getNextFixtureTurnIndex and
    /// the button setup read groups[0] as the reference for which turns are played.
    /// </summary>
    private List<CupGroup> groups;
    /// <summary>
    /// Null while the group stage is shown. initResultsNextPrevButtons checks this to decide
    /// whether "next" past the last group turn can move into knockout results.
    /// </summary>
    private Cup knockoutCup;
    /// <summary>
    /// Knockout turns that drawResults passes to drawKnockoutResults. It is set by
    /// setCurrentKnockoutTurns and may then be replaced by drawKnockoutFixtures when some of the
    /// turns being drawn are already played.
    /// </summary>
    private List<Turn> currentKnockoutResults;
    private GameObject gameCanvas, continentalCompScreen, groupPanel, groupHelper, NavBar;
    /// <summary>
    /// Chooses the branch in drawResults: true draws currentKnockoutResults, false draws one group
    /// turn by index.
    /// </summary>
    private bool viewingKnockoutResults;
    /// <summary>
    /// currentRound is the knockout round whose fixtures are shown. resultsRound is the round
    /// number used for the knockout results header and its buttons.
    /// </summary>
    private int currentRound, resultsRound;
    private ContinentalCompTabs currentTab;
    /// <summary>
    /// Objects inside the Results tab, cached by initResultsGameObjects. GroupHeadingHelper and
    /// HelperRow are templates that results rows are cloned from.
    /// </summary>
    private GameObject contentPanel, Header, Results, GroupHeadingHelper, HelperRow;
    /// <summary>
    /// Index into Game.instance.g_continentalCompetitions and the id passed to
    /// ContinentalComp.GetName.
    /// </summary>
    private int compID;

    /// <summary>
    /// Entry point for the whole screen. The order matters: the dictionaries must be emptied before
    /// they are refilled, tab buttons must exist before initTabContents calls switchTabs, and
    /// tabContents must be filled before initResultsGameObjects and the groupPanel lookup search
    /// inside it. Statuses other than the five checked below leave the tabs wired but draw no rows.
    /// </summary>
    public void drawContinentalCompScreen(int compid)
    {
        Game game = Game.instance;

        gameCanvas = UI.GetInstance().gameCanvas;

        continentalCompScreen = gameCanvas.transform.Find("continentalCompScreen").gameObject;

        // Dictionary.Add throws on a duplicate key, so both dictionaries are replaced before they
        // are filled again on a redraw.
        resetTabObjects();

        initTabButtons();

        initTabContents();

        initResultsGameObjects();

        groupPanel = tabContents[ContinentalCompTabs.Tables].transform.Find("GroupPanel/ScrollView/GroupStageContent").gameObject;

        groupHelper = groupPanel.transform.Find("GroupHelper").gameObject;

        compID = compid;

        ContinentalComp comp = game.g_continentalCompetitions[compID];

        tabContents[ContinentalCompTabs.Tables].transform.Find("CompHeadings/CompName").GetComponent<Text>().text = ContinentalComp.GetName(compID);

        // The "not started" panel is hidden first, so it only shows when the NotStarted branch
        // below switches it back on.
        continentalCompScreen.transform.Find("NotStarted").gameObject.SetActive(false);

        // Both group-stage statuses share one drawing path. The cup-stage and awaiting-draw
        // statuses go to the knockout view, which also redraws the group tables.
        if (comp.Status == ContinentalCompStatus.GroupStage || comp.Status == ContinentalCompStatus.GroupStageComplete)
        {
            drawGroupStages();
        }

        else if (comp.Status == ContinentalCompStatus.CupStage || comp.Status == ContinentalCompStatus.AwaitingCupDraw)
        {
            drawKnockoutStages();
        }

        else if (comp.Status == ContinentalCompStatus.NotStarted)
        {
            continentalCompScreen.transform.Find("NotStarted").gameObject.SetActive(true);
            continentalCompScreen.transform.Find("NotStarted/Panel/Text").GetComponent<Text>().text = Translation.GetText("msg-newseason-soon-title");
        }
    }

    /// <summary>
    /// Caches the Results-tab objects that drawGroupResults, drawKnockoutResults, drawResultsRows
    /// and removeOldResultsRows use. It depends on tabContents already holding the Results entry.
    /// </summary>
    private void initResultsGameObjects()
    {
        contentPanel = tabContents[ContinentalCompTabs.Results].transform.Find("ResultsPanel/ScrollView").gameObject;
        Header = tabContents[ContinentalCompTabs.Results].transform.Find("CompHeadings").gameObject;
        Results = contentPanel.transform.Find("ResultsContent/Fixtures").gameObject;
        GroupHeadingHelper = Results.transform.Find("GroupHeading").gameObject;
        HelperRow = Results.transform.Find("HelperRow").gameObject;
    }

    private void resetTabObjects()
    {
        tabContents = new Dictionary<ContinentalCompTabs, GameObject>();
        tabButtons = new Dictionary<ContinentalCompTabs, GameObject>();
    }

    /// <summary>
    /// Finds the nav bar, records one button per tab, sets their translated labels and makes each
    /// button call switchTabs for its own tab. Each lambda captures that iteration's tab value.
    /// </summary>
    private void initTabButtons()
    {
        NavBar = continentalCompScreen.transform.Find("Headings/Headers").gameObject;

        tabButtons.Add(ContinentalCompTabs.Tables, NavBar.transform.Find("TablesTab").gameObject);
        tabButtons.Add(ContinentalCompTabs.Results, NavBar.transform.Find("ResultsTab").gameObject);
        tabButtons.Add(ContinentalCompTabs.Fixtures, NavBar.transform.Find("FixturesTab").gameObject);

        NavBar.transform.Find("TablesTab/Text").GetComponent<Text>().text = Translation.GetText("tables");
        NavBar.transform.Find("ResultsTab/Text").GetComponent<Text>().text = Translation.GetText("results");
        NavBar.transform.Find("FixturesTab/Text").GetComponent<Text>().text = Translation.GetText("fixtures");

        // Tables is the starting tab; initTabContents then calls switchTabs(Tables) to show it.
        currentTab = ContinentalCompTabs.Tables;

        foreach (ContinentalCompTabs tab in Enum.GetValues(typeof(ContinentalCompTabs)))
        {
            tabButtons[tab].GetComponent<Button>().onClick.AddListener(() => switchTabs(tab));
        }
    }

    private void initTabContents()
    {
        tabContents.Add(ContinentalCompTabs.Tables, continentalCompScreen.transform.Find("GroupStages").gameObject);
        tabContents.Add(ContinentalCompTabs.Results, continentalCompScreen.transform.Find("Results").gameObject);
        tabContents.Add(ContinentalCompTabs.Fixtures, continentalCompScreen.transform.Find("Fixtures").gameObject);

        switchTabs(ContinentalCompTabs.Tables);
    }

    /// <summary>
    /// Activates the chosen tab's panel and selects its button through the TabsBlue component, and
    /// deactivates and unselects every other tab. Only the non-selected branch checks ContainsKey,
    /// so the selected tab must already be in both dictionaries.
    /// </summary>
    private void switchTabs(ContinentalCompTabs selectedTab)
    {
        foreach (ContinentalCompTabs tab in Enum.GetValues(typeof(ContinentalCompTabs)))
        {
            if (selectedTab == tab)
            {
                currentTab = tab;
                NavBar.GetComponent<TabsBlue>().SelectTab(tabButtons[tab]);
                tabContents[tab].SetActive(true);
            }
            else
            {
                if (tabContents.ContainsKey(tab))
                {
                    NavBar.GetComponent<TabsBlue>().UnselectTab(tabButtons[tab]);
                    tabContents[tab].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Draws the group view: clears the old group tables, reads the groups and resets the knockout
    /// fields. With knockoutCup null and viewingKnockoutResults false, drawResults and the results
    /// buttons stay on group turns. Results open at the latest played turn and fixtures at the
    /// first turn with an unplayed match.
    /// </summary>
    void drawGroupStages()
    {
        Game game = Game.instance;

        ContinentalComp comp = game.g_continentalCompetitions[compID];

        continentalCompScreen.transform.Find("NotStarted").gameObject.SetActive(false);
        continentalCompScreen.transform.Find("GroupStages").gameObject.SetActive(true);

        Header.transform.Find("CompName").GetComponent<Text>().text = ContinentalComp.GetName(compID);

        GameObject headerTab = tabContents[ContinentalCompTabs.Fixtures].transform.Find("CompHeadings").gameObject;

        headerTab.transform.Find("CompName").GetComponent<Text>().text = ContinentalComp.GetName(compID);

        removeOldGroupStageRows();

        groups = comp.groups;

        knockoutCup = null;
        viewingKnockoutResults = false;

        drawGroups();
        drawResults(getLatestResultsTurnIndex());
        drawFixtures(getNextFixtureTurnIndex());
    }

    /// <summary>
    /// Draws the knockout view for one round (default -1 means knockoutCup.CurrentRound). It shows
    /// that round's unplayed fixtures, redraws the group tables and the results, then switches to
    /// the Fixtures tab. rangeEnd is the count argument of GetRange, not an end index: roundToShow
    /// 2 gives GetRange(4, 2), turns 4 and 5, while round 3 gives GetRange(6, 1), turn 6 alone.
    /// </summary>
    void drawKnockoutStages(int roundToShow = -1)
    {
        Game game = Game.instance;

        GameObject headerTab = tabContents[ContinentalCompTabs.Fixtures].transform.Find("CompHeadings").gameObject;

        ContinentalComp comp = game.g_continentalCompetitions[compID];

        knockoutCup = comp.cup;

        groups = comp.groups;

        viewingKnockoutResults = true;

        string roundName = string.Empty;
        int rangeStart = 0, rangeEnd = 2;

        if (roundToShow == -1)
        {
            roundToShow = knockoutCup.CurrentRound;
        }

        // The two branches set the same names and ranges. They differ only at round 0: when
        // competitionid is 3, viewingKnockoutResults is true, and otherwise it is false so group
        // results are drawn instead.
        if (comp.competitionid != 3)
        {
            if (roundToShow == 0)
            {
                roundName = Translation.GetText("round-of-16");
                viewingKnockoutResults = false;
            }
            else if (roundToShow == 1)
            {
                roundName = Translation.GetText("quarter-final");
                rangeStart = 2;
                viewingKnockoutResults = true;
            }
            else if (roundToShow == 2)
            {
                roundName = Translation.GetText("semi-final");
                rangeStart = 4;
                viewingKnockoutResults = true;
            }
            else if (roundToShow == 3)
            {
                roundName = Translation.GetText("final");
                rangeStart = 6;
                rangeEnd = 1;
                viewingKnockoutResults = true;
            }
        }
        else
        {
            if (roundToShow == 0)
            {
                roundName = Translation.GetText("round-of-16");
                viewingKnockoutResults = true;
            }
            else if (roundToShow == 1)
            {
                roundName = Translation.GetText("quarter-final");
                rangeStart = 2;
                viewingKnockoutResults = true;
            }
            else if (roundToShow == 2)
            {
                roundName = Translation.GetText("semi-final");
                rangeStart = 4;
                viewingKnockoutResults = true;
            }
            else if (roundToShow == 3)
            {
                roundName = Translation.GetText("final");
                rangeStart = 6;
                rangeEnd = 1;
                viewingKnockoutResults = true;
            }
        }

        headerTab.transform.Find("CompName").GetComponent<Text>().text = ContinentalComp.GetName(compID) + " - " + roundName;

        // setCurrentKnockoutTurns reads currentRound, so it is stored before that call.
        // drawKnockoutFixtures then runs after it and may overwrite currentKnockoutResults and
        // resultsRound before drawResults uses them.
        currentRound = roundToShow;

        setCurrentKnockoutTurns();

        removeOldGroupStageRows();

        drawKnockoutFixtures(knockoutCup.Turn.GetRange(rangeStart, rangeEnd));
        drawGroups();
        // When viewingKnockoutResults is true the turn index passed here is ignored, and the
        // knockout turns chosen above are drawn instead.
        drawResults(getLatestResultsTurnIndex());

        switchTabs(ContinentalCompTabs.Fixtures);
    }

    /// <summary>
    /// Picks the previous round's turns as the results to show beside the current round's fixtures.
    /// For example, currentRound 2 gives turns 2–3 with resultsRound 1. At round 0 the list is null
    /// and resultsRound is left unchanged.
    /// </summary>
    void setCurrentKnockoutTurns()
    {
        if (currentRound == 0)
        {
            currentKnockoutResults = null;
        }

        else if (currentRound == 1)
        {
            currentKnockoutResults = knockoutCup.Turn.GetRange(0, 2);
            resultsRound = 0;
        }

        else if (currentRound == 2)
        {
            currentKnockoutResults = knockoutCup.Turn.GetRange(2, 2);
            resultsRound = 1;
        }

        else if (currentRound == 3)
        {
            // For the last round, the result of the final turn decides what is shown. While its
            // first fixture is unplayed, the results are turns 4–5 with resultsRound 2; once it is
            // played, the results are turn 6 with resultsRound 3.
            if (knockoutCup.Turn[knockoutCup.Turn.Count - 1].Fixture[0].possession[0] == Helpers.MatchResultClubIDs.Unplayed)
            {
                currentKnockoutResults = knockoutCup.Turn.GetRange(4, 2);
                resultsRound = 2;
            }
            else
            {
                currentKnockoutResults = knockoutCup.Turn.GetRange(6, 1);
                resultsRound = 3;
            }
        }
    }

    /// <summary>
    /// Clears the previous results rows, then draws either the stored knockout turns or the group
    /// turn at turnIndex, depending on viewingKnockoutResults.
    /// </summary>
    public void drawResults(int turnIndex)
    {
        Game game = Game.instance;

        removeOldResultsRows();

        if (viewingKnockoutResults)
        {
            drawKnockoutResults(currentKnockoutResults, resultsRound);
        }
        else
        {
            drawGroupResults(turnIndex);
        }
    }

    /// <summary>
    /// Scans groups[0] backwards and returns the last turn whose first fixture is played. With 6
    /// turns where only turns 0–2 are played, i goes 5, 4, 3 and returns 2. Index 0 is never tested
    /// because it is the fallback anyway, and so is an empty group list.
    /// </summary>
    public int getLatestResultsTurnIndex()
    {
        bool playedMatches = groups.Count > 0;

        if (playedMatches)
        {
            for (int i = groups[0].turn.Count - 1; i > 0; i--)
            {
                Turn turnData = groups[0].turn[i];
                if (turnData.Fixture[0].possession[0] != Helpers.MatchResultClubIDs.Unplayed)
                {
                    return i;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Returns the first turn in groups[0] that has any unplayed fixture, or 0 when all are played.
    /// Unlike getLatestResultsTurnIndex it indexes groups[0] without checking the count, so it
    /// needs at least one group.
    /// </summary>
    public int getNextFixtureTurnIndex()
    {
        for (int i = 0; i < groups[0].turn.Count; i++)
        {
            Turn turnData = groups[0].turn[i];
            for (int j = 0; j < turnData.NumFixtures; j++)
            {
                if (turnData.Fixture[j].possession[0] == Helpers.MatchResultClubIDs.Unplayed)
                {
                    return i;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Finds the Fixtures-tab container and its two templates (group heading and row), removes the
    /// old rows and draws one group turn. The next/prev buttons are wired inside drawGroupFixtures.
    /// </summary>
    public void drawFixtures(int turnIndex)
    {
        Game game = Game.instance;

        GameObject content = tabContents[ContinentalCompTabs.Fixtures].transform.Find("FixturesPanel/ScrollView").gameObject;
        GameObject Fixtures = content.transform.Find("FixturesContent/Fixtures").gameObject;
        GameObject GroupHeader = Fixtures.transform.Find("GroupHeading").gameObject;
        GameObject HelperRow = Fixtures.transform.Find("HelperRow").gameObject;

        removeOldFixtureRows();

        drawGroupFixtures(HelperRow, Fixtures, GroupHeader, turnIndex);
    }

    /// <summary>
    /// Clones groupHelper once per group under groupPanel and fills its header with translated
    /// labels. groupCount turns into the group letter, so groups are lettered in list order
    /// starting from index 0.
    /// </summary>
    void drawGroups()
    {
        int groupCount = 0;
        foreach (CupGroup group in groups)
        {
            GameObject groupObj = Instantiate(groupHelper);
            groupObj.transform.SetParent(groupPanel.transform);
            // Copying the template's scale keeps the clone the same size after SetParent.
            groupObj.transform.localScale = groupHelper.transform.localScale;
            groupObj.SetActive(true);

            //header row
            groupObj.transform.Find("GroupHeader/GroupName").GetComponent<Text>().text = Translation.GetText("Group") + " " + Helpers.GetCupGroupLetter(groupCount);
            groupObj.transform.Find("LeagueHeaders/Pos").GetComponent<Text>().text = Translation.GetText("Squad-Position");
            groupObj.transform.Find("LeagueHeaders/ClubName").GetComponent<Text>().text = Translation.GetText("team");
            groupObj.transform.Find("LeagueHeaders/Played").GetComponent<Text>().text = Translation.GetText("p");
            groupObj.transform.Find("LeagueHeaders/Won").GetComponent<Text>().text = Translation.GetText("w");
            groupObj.transform.Find("LeagueHeaders/Drawn").GetComponent<Text>().text = Translation.GetText("d");
            groupObj.transform.Find("LeagueHeaders/Lost").GetComponent<Text>().text = Translation.GetText("l");
            groupObj.transform.Find("LeagueHeaders/GoalDiff").GetComponent<Text>().text = Translation.GetText("gd");
            groupObj.transform.Find("LeagueHeaders/Points").GetComponent<Text>().text = Translation.GetText("pts");
            groupObj.transform.Find("LeagueHeaders/Form").GetComponent<Text>().text = Translation.GetText("Squad-Form");

            //table
            drawGroupTable(group, groupObj);
            groupCount++;
        }
    }

    /// <summary>
    /// Fills the pre-built rows "Row1", "Row2" and so on inside one group object. group.clubix
    /// gives the row order, and each i indexes the parallel lists clubid, gamespld, gameswon,
    /// gamesdrawn, goalsfor, goalsagainst and form. pos and rowCount rise together, so row n shows
    /// position n.
    /// </summary>
    void drawGroupTable(CupGroup group, GameObject Parent)
    {
        int pos = 1;
        int rowCount = 1;

        foreach (int i in group.clubix)
        {
            GameObject GroupObj = Parent.transform.Find("Row" + rowCount).gameObject;

            int clubID = group.clubid[i];

            int won = 0;
            int draw = 0;
            int played = 0;
            int lost = 0;
            int goalDif = 0;
            int points = 0;

            // With no stats lists yet every number stays 0. Otherwise losses and points are
            // derived: played 6, won 3, drawn 1 gives lost 6−3−1 = 2 and points 3×3+1 = 10.
            if (group.gamespld.Count > 0)
            {
                played = group.gamespld[i];
                won = group.gameswon[i];
                draw = group.gamesdrawn[i];
                lost = played - won - draw;
                goalDif = group.goalsfor[i] - group.goalsagainst[i];
                points = (won * 3) + draw;
            }

            string clubLogoFilename = Game.instance.g_ClubData[clubID].LogoFilename;

            // In a build with IsChinaBuild set, clubs outside the CHINA association get an empty
            // file name, which sends them to the default image below.
            if (Game.instance.IsChinaBuild && Club.GetAssociationID(clubID) != Association.AssociationID.CHINA)
            {
                clubLogoFilename = string.Empty;
            }

            GroupObj.transform.Find("Pos").GetComponent<Text>().text = pos.ToString();
            GroupObj.transform.Find("ClubName").GetComponent<Text>().text = Club.GetName(clubID);
            // The rows are reused templates rather than fresh clones, so old listeners are removed
            // before the new club-screen handler is added.
            GroupObj.transform.Find("ClubName").GetComponent<Button>().onClick.RemoveAllListeners();
            GroupObj.transform.Find("ClubName").GetComponent<Button>().onClick.AddListener(() => {
                UI.GetInstance().DrawClubScreen(clubID);
            });
            GroupObj.transform.Find("ClubImage").GetComponent<Button>().onClick.RemoveAllListeners();
            GroupObj.transform.Find("ClubImage").GetComponent<Button>().onClick.AddListener(() => {
                UI.GetInstance().DrawClubScreen(clubID);
            });

            if (clubLogoFilename.Length == 0)
            {
                Game.instance.LoadDefaultImage(DefaultClubImageUrl, GroupObj.transform.Find("ClubImage/Image").GetComponent<Image>());
            }
            else
            {
                StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(clubLogoFilename), clubLogoFilename, GroupObj.transform.Find("ClubImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages, ClubImageCacheName, DefaultClubImageUrl));
            }
            GroupObj.transform.Find("Played").GetComponent<Text>().text = played.ToString();
            GroupObj.transform.Find("Won").GetComponent<Text>().text = won.ToString();
            GroupObj.transform.Find("Drawn").GetComponent<Text>().text = draw.ToString();
            GroupObj.transform.Find("Lost").GetComponent<Text>().text = lost.ToString();
            GroupObj.transform.Find("GoalDiff").GetComponent<Text>().text = goalDif.ToString();
            GroupObj.transform.Find("Points").GetComponent<Text>().text = points.ToString();
            // form is indexed like the stats lists but is read even when gamespld is empty, so it
            // must hold an entry for every club index.
            GroupObj.transform.Find("Form").GetComponent<Text>().text = group.form[i];
            pos++;
            rowCount++;
        }
    }

    /// <summary>
    /// Draws one heading and the played rows for each group whose first fixture at turnIndex is
    /// played, sets the next/previous labels on both tabs, and shows the "no results" panel when no
    /// group drew anything. The flag named noResults turns true once any rows are drawn.
    /// </summary>
    void drawGroupResults(int turnIndex)
    {
        int groupCount = 0;
        bool noResults = false;
        bool newGroup = true;

        Header.transform.Find("CompName").GetComponent<Text>().text = ContinentalComp.GetName(compID);

        foreach (CupGroup group in groups)
        {
            // newGroup is reset for every group, so each group that has results gets exactly one
            // heading.
            newGroup = true;
            // Every group must have a turn at turnIndex; the index comes from groups[0], and a
            // shorter list in any other group would throw.
            Turn turnData = group.turn[turnIndex];

            GameObject groupHeading = null;

            if (turnData.Fixture[0].possession[0] != Helpers.MatchResultClubIDs.Unplayed)
            {
                if (newGroup == true)
                {
                    groupHeading = Instantiate(GroupHeadingHelper);
                    groupHeading.transform.SetParent(Results.transform);
                    groupHeading.transform.localScale = HelperRow.transform.localScale;
                    groupHeading.SetActive(true);
                    groupHeading.name = "Group " + Helpers.GetCupGroupLetter(groupCount);

                    groupHeading.transform.Find("GroupName").GetComponent<Text>().text = Translation.TemplateReplace(Translation.GetText("cup-group-letter"), new Dictionary<string, string>() {
                        { "Letter", Helpers.GetCupGroupLetter(groupCount).ToString() }
                    });

                    newGroup = false;
                }

                drawResultsRows(turnData, Results.transform);
                noResults = true;
            }

            groupCount++;
        }

        Button nextBtn = tabContents[ContinentalCompTabs.Results].transform.Find("CompHeadings/NextBtn").GetComponent<Button>();
        Button prevBtn = tabContents[ContinentalCompTabs.Results].transform.Find("CompHeadings/PrevBtn").GetComponent<Button>();

        tabContents[ContinentalCompTabs.Results].transform.Find("CompHeadings/NextBtn").GetComponentInChildren<Text>().text = Translation.GetText("next");
        tabContents[ContinentalCompTabs.Results].transform.Find("CompHeadings/PrevBtn").GetComponentInChildren<Text>().text = Translation.GetText("previous");

        tabContents[ContinentalCompTabs.Fixtures].transform.Find("CompHeadings/PrevBtn").GetComponentInChildren<Text>().text = Translation.GetText("previous");
        tabContents[ContinentalCompTabs.Fixtures].transform.Find("CompHeadings/NextBtn").GetComponentInChildren<Text>().text = Translation.GetText("next");

        GameObject noResultsField = tabContents[ContinentalCompTabs.Results].transform.Find("ResultsPanel/ScrollView/ResultsContent/NoResults").gameObject;
        noResultsField.transform.Find("Panel/Text").GetComponentInChildren<Text>().text = Translation.GetText("gn-No-Results");

        // With nothing drawn, both buttons are disabled rather than wired. Otherwise
        // initResultsNextPrevButtons sets them for this turn.
        if (!noResults)
        {
            noResultsField.SetActive(true);
            nextBtn.interactable = false;
            prevBtn.interactable = false;
        }
        else
        {
            initResultsNextPrevButtons(nextBtn, prevBtn, turnIndex);
            noResultsField.SetActive(false);
        }
    }

    /// <summary>
    /// Draws the given knockout turns under one unnamed heading each and sets the header to the
    /// round's name. When there is one turn holding several fixtures, the header names roundToShow
    /// − 1. Ends by wiring the knockout next/previous buttons for roundToShow.
    /// </summary>
    private void drawKnockoutResults(List<Turn> turnsToShow, int roundToShow)
    {
        if (turnsToShow.Count == 1)
        {
            if (turnsToShow[0].Fixture.Count == 1)
            {
                Header.transform.Find("CompName").GetComponent<Text>().text = ContinentalComp.GetName(compID) + " - " + getKnockoutResultsName(roundToShow);
            }
            else
            {
                Header.transform.Find("CompName").GetComponent<Text>().text = ContinentalComp.GetName(compID) + " - " + getKnockoutResultsName(roundToShow - 1);
            }
        }
        else
        {
            Header.transform.Find("CompName").GetComponent<Text>().text = ContinentalComp.GetName(compID) + " - " + getKnockoutResultsName(roundToShow);
        }

        // drawResults has already cleared the rows, but next/previous listeners call this method
        // directly, so it clears them again itself.
        removeOldResultsRows();

        for (int j = 0; j < turnsToShow.Count; j++)
        {
            Turn turnData = turnsToShow[j];

            GameObject turnHeading;

            turnHeading = Instantiate(GroupHeadingHelper);
            turnHeading.transform.SetParent(Results.transform);
            turnHeading.transform.localScale = GroupHeadingHelper.transform.localScale;
            turnHeading.SetActive(true);
            turnHeading.name = "Turn " + j;

            drawResultsRows(turnData, Results.transform);
        }

        Button nextBtn = tabContents[ContinentalCompTabs.Results].transform.Find("CompHeadings/NextBtn").GetComponent<Button>();
        Button prevBtn = tabContents[ContinentalCompTabs.Results].transform.Find("CompHeadings/PrevBtn").GetComponent<Button>();

        initKnockoutResultsNextPrevBtns(nextBtn, prevBtn, roundToShow);
    }

    /// <summary>
    /// Maps round 0–3 to its translated name; any other number gives an empty string.
    /// </summary>
    private string getKnockoutResultsName(int roundToShow)
    {
        string result = string.Empty;

        if (roundToShow == 0)
        {
            result = Translation.GetText("round-of-16");
        }

        else if (roundToShow == 1)
        {
            result = Translation.GetText("quarter-final");
        }

        else if (roundToShow == 2)
        {
            result = Translation.GetText("semi-final");
        }

        else if (roundToShow == 3)
        {
            result = Translation.GetText("final");
        }

        return result;
    }

    /// <summary>
    /// For each group, collects the fixtures still unplayed at turnIndex. A group with any gets a
    /// heading with a date range and its fixture rows. If no group has any, the NoFixtures panel is
    /// shown and both buttons are disabled.
    /// </summary>
    void drawGroupFixtures(GameObject helperRow, GameObject parent, GameObject groupHeadingHelper, int turnIndex)
    {
        int groupCount = 0;
        bool fixturesToShow = false;
        // PrefLang is stored with underscores, but CultureInfo names use hyphens, so "en_GB"
        // becomes "en-GB".
        string Lang = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
        if (Lang == "en-EN")
        {
            Lang = "en-GB"; //This is done because .NET wont recognise this lang(REASSURING)
        }

        foreach (CupGroup group in groups)
        {
            Turn turnData = group.turn[turnIndex];

            List<Fixture> GroupFixtures = new List<Fixture>();

            for (int i = 0; i < turnData.NumFixtures; i++)
            {
                if (turnData.Fixture[i].possession[0] == Helpers.MatchResultClubIDs.Unplayed)
                {
                    GroupFixtures.Add(turnData.Fixture[i]);
                }
            }

            if (GroupFixtures.Count > 0)
            {
                GameObject groupHeading = Instantiate(groupHeadingHelper);
                groupHeading.transform.SetParent(parent.transform);
                groupHeading.transform.localScale = helperRow.transform.localScale;
                groupHeading.SetActive(true);
                groupHeading.name = "Group " + Helpers.GetCupGroupLetter(groupCount);

                groupHeading.transform.Find("GroupName").GetComponent<Text>().text = Translation.TemplateReplace(Translation.GetText("cup-group-letter"), new Dictionary<string, string>() {
                    { "Letter", Helpers.GetCupGroupLetter(groupCount).ToString() }
                });

                // One fixture shows its full date. Two fixtures are read in list order as first
                // and last. Three or more are scanned for the earliest and latest dates. When both
                // ends share a month, the first end leaves out month and year: days 3 and 4 of one
                // month show "ddd 3 - ddd 4 MMM yyyy".
                switch (GroupFixtures.Count)
                {
                    case 1:
                        groupHeading.transform.Find("Date").GetComponent<Text>().text = GroupFixtures[0].Time.ToString("ddd d MMM yyyy", CultureInfo.CreateSpecificCulture(Lang));
                        break;
                    case 2:

                        if (GroupFixtures[0].Time.Month == GroupFixtures[1].Time.Month)
                        {
                            groupHeading.transform.Find("Date").GetComponent<Text>().text = GroupFixtures[0].Time.ToString("ddd d", CultureInfo.CreateSpecificCulture(Lang)) + " - " + GroupFixtures[1].Time.ToString("ddd d MMM yyyy", CultureInfo.CreateSpecificCulture(Lang));
                        }
                        else
                        {
                            groupHeading.transform.Find("Date").GetComponent<Text>().text = GroupFixtures[0].Time.ToString("ddd d MMM yyyy", CultureInfo.CreateSpecificCulture(Lang)) + " - " + GroupFixtures[1].Time.ToString("ddd d MMM yyyy", CultureInfo.CreateSpecificCulture(Lang));
                        }

                        break;
                    default:

                        // Starting at the DateTime extremes makes the first fixture set both
                        // bounds.
                        DateTime earliestGameDate = DateTime.MaxValue;
                        DateTime lastGameDate = DateTime.MinValue;

                        foreach (Fixture fix in GroupFixtures)
                        {
                            if (fix.Time < earliestGameDate)
                            {
                                earliestGameDate = fix.Time;
                            }
                            if (fix.Time > lastGameDate)
                            {
                                lastGameDate = fix.Time;
                            }
                        }

                        if (earliestGameDate.Month == lastGameDate.Month)
                        {
                            groupHeading.transform.Find("Date").GetComponent<Text>().text = earliestGameDate.ToString("ddd d", CultureInfo.CreateSpecificCulture(Lang)) + " - " + lastGameDate.ToString("ddd d MMM yyyy", CultureInfo.CreateSpecificCulture(Lang));
                        }
                        else
                        {
                            groupHeading.transform.Find("Date").GetComponent<Text>().text = earliestGameDate.ToString("ddd d MMM yyyy", CultureInfo.CreateSpecificCulture(Lang)) + " - " + lastGameDate.ToString("ddd d MMM yyyy", CultureInfo.CreateSpecificCulture(Lang));
                        }
                        break;
                }

                drawFixtureRows(turnData, helperRow, parent);
                fixturesToShow = true;
            }

            groupCount++;
        }

        Button nextBtn = tabContents[ContinentalCompTabs.Fixtures].transform.Find("CompHeadings/NextBtn").GetComponent<Button>();
        Button prevBtn = tabContents[ContinentalCompTabs.Fixtures].transform.Find("CompHeadings/PrevBtn").GetComponent<Button>();

        GameObject noFixtures = tabContents[ContinentalCompTabs.Fixtures].transform.Find("FixturesPanel/ScrollView/FixturesContent/NoFixtures").gameObject;

        // The knockout view hides these buttons, so they are switched back on every time group
        // fixtures are drawn.
        nextBtn.gameObject.SetActive(true);
        prevBtn.gameObject.SetActive(true);

        // noFixtures is switched on when this turn has nothing unplayed, and off otherwise.
        if (!fixturesToShow)
        {
            noFixtures.SetActive(true);
            nextBtn.interactable = false;
            prevBtn.interactable = false;
        }
        else
        {
            noFixtures.SetActive(false);
            initFixtureNextPrevButtons(nextBtn, prevBtn, turnIndex);
        }
    }

    /// <summary>
    /// Draws the unplayed turns from turnList with a date heading each, and hides the next/prev
    /// buttons in this view. Played turns are gathered into currentKnockoutResults instead. The
    /// first played turn replaces the list and raises resultsRound by one, and later played turns
    /// are added to it.
    /// </summary>
    void drawKnockoutFixtures(List<Turn> turnList)
    {
        GameObject content = tabContents[ContinentalCompTabs.Fixtures].transform.Find("FixturesPanel/ScrollView").gameObject;
        GameObject Fixtures = content.transform.Find("FixturesContent/Fixtures").gameObject;
        GameObject HelperRow = Fixtures.transform.Find("HelperRow").gameObject;
        GameObject GroupHeader = Fixtures.transform.Find("GroupHeading").gameObject;
        string Lang = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
        if (Lang == "en-EN")
        {
            Lang = "en-GB"; //This is done because .NET wont recognise this lang(REASSURING)
        }

        bool newKnockoutResults = true;
        bool nextFixturesToShow = false;

        removeOldFixtureRows();

        int turnCount = 0;
        foreach (Turn turnData in turnList)
        {
            if (turnData.Fixture[0].possession[0] == Helpers.MatchResultClubIDs.Unplayed)
            {
                GameObject groupHeading = Instantiate(GroupHeader);
                groupHeading.transform.SetParent(Fixtures.transform);
                groupHeading.transform.localScale = GroupHeader.transform.localScale;
                groupHeading.SetActive(true);
                groupHeading.name = "Turn " + turnCount;

                groupHeading.transform.Find("Date").GetComponent<Text>().text = turnData.Date.ToString("ddd d MMM yyyy", CultureInfo.CreateSpecificCulture(Lang));

                drawFixtureRows(turnData, HelperRow, Fixtures);

                turnCount++;

                nextFixturesToShow = true;
            }
            else
            {
                // A played turn in the round being shown means results from this round exist, so
                // the results tab switches to knockout results.
                viewingKnockoutResults = true;

                if (newKnockoutResults)
                {
                    currentKnockoutResults = new List<Turn>() { turnData };
                    newKnockoutResults = false;
                    resultsRound++;
                }
                else
                {
                    currentKnockoutResults.Add(turnData);
                }

                // Caps resultsRound at knockoutCup.NumRounds. For example, if resultsRound is
                // already equal to NumRounds, the increment above is undone here.
                if (resultsRound > knockoutCup.NumRounds)
                {
                    resultsRound--;
                }
            }
        }

        // NoFixtures shows only when every turn in the list was played.
        content.transform.Find("FixturesContent/NoFixtures").gameObject.SetActive(!nextFixturesToShow);

        Button nextBtn = tabContents[ContinentalCompTabs.Fixtures].transform.Find("CompHeadings/NextBtn").GetComponent<Button>();
        Button prevBtn = tabContents[ContinentalCompTabs.Fixtures].transform.Find("CompHeadings/PrevBtn").GetComponent<Button>();

        nextBtn.gameObject.SetActive(false);
        prevBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clones helperRow under parent for every unplayed fixture in the turn; played fixtures are
    /// skipped without using a number, so names run "Fixture 0", "Fixture 1" in drawn order. When
    /// either club id is 0 the row is still added but keeps the template's names, images and time.
    /// </summary>
    void drawFixtureRows(Turn turn, GameObject helperRow, GameObject parent)
    {
        int fixtureNo = 0;
        foreach (Fixture fixture in turn.Fixture)
        {
            if (fixture.possession[0] != Helpers.MatchResultClubIDs.Unplayed)
            {
                continue;
            }

            GameObject newRow = Instantiate(helperRow);
            newRow.transform.SetParent(parent.transform);
            newRow.transform.localScale = helperRow.transform.localScale;
            newRow.SetActive(true);
            newRow.name = "Fixture " + fixtureNo;

            GameObject newFixtureRow = newRow.transform.Find("Content").gameObject;

            if (fixture.clubid[0] != 0 && fixture.clubid[1] != 0)
            {
                string logo0 = Game.instance.g_ClubData[fixture.clubid[0]].LogoFilename;
                string logo1 = Game.instance.g_ClubData[fixture.clubid[1]].LogoFilename;

                if (Game.instance.IsChinaBuild)
                {
                    if (Club.GetAssociationID(fixture.clubid[0]) != Association.AssociationID.CHINA)
                    {
                        logo0 = string.Empty;
                    }

                    if (Club.GetAssociationID(fixture.clubid[1]) != Association.AssociationID.CHINA)
                    {
                        logo1 = string.Empty;
                    }
                }

                if (logo0.Length == 0)
                {
                    Game.instance.LoadDefaultImage(DefaultClubImageUrl, newFixtureRow.transform.Find("HomeImage/Image").GetComponent<Image>());
                }
                else
                {
                    StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logo0), logo0, newFixtureRow.transform.Find("HomeImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages, ClubImageCacheName, DefaultClubImageUrl));
                }

                if (logo1.Length == 0)
                {
                    Game.instance.LoadDefaultImage(DefaultClubImageUrl, newFixtureRow.transform.Find("AwayImage/Image").GetComponent<Image>());
                }
                else
                {
                    StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logo1), logo1, newFixtureRow.transform.Find("AwayImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages, ClubImageCacheName, DefaultClubImageUrl));
                }

                newFixtureRow.transform.Find("HomeName").GetComponent<Text>().text = Club.GetName(fixture.clubid[0]);
                newFixtureRow.transform.Find("AwayName").GetComponent<Text>().text = Club.GetName(fixture.clubid[1]);

                newFixtureRow.transform.Find("HomeImage").GetComponent<Button>().onClick.RemoveAllListeners();
                newFixtureRow.transform.Find("HomeImage").GetComponent<Button>().onClick.AddListener(() => { UI.GetInstance().DrawClubScreen(fixture.clubid[0]); });

                newFixtureRow.transform.Find("AwayImage").GetComponent<Button>().onClick.RemoveAllListeners();
                newFixtureRow.transform.Find("AwayImage").GetComponent<Button>().onClick.AddListener(() => { UI.GetInstance().DrawClubScreen(fixture.clubid[1]); });

                newFixtureRow.transform.Find("HomeName").GetComponent<Button>().onClick.RemoveAllListeners();
                newFixtureRow.transform.Find("HomeName").GetComponent<Button>().onClick.AddListener(() => {UI.GetInstance().DrawClubScreen(fixture.clubid[0]); });
                newFixtureRow.transform.Find("AwayName").GetComponent<Button>().onClick.RemoveAllListeners();
                newFixtureRow.transform.Find("AwayName").GetComponent<Button>().onClick.AddListener(() => { UI.GetInstance().DrawClubScreen(fixture.clubid[1]); });
                // The kick-off time comes from the turn's date, so all rows in one turn show the
                // same time.
                newFixtureRow.transform.Find("Time").GetComponent<Text>().text = turn.Date.ToString("HH:mm");
            }

            fixtureNo++;
        }
    }

    /// <summary>
    /// Same row filling as drawFixtureRows, but for played fixtures only, cloned from the
    /// Results-tab HelperRow. It also shows the score in place of the separator and makes the score
    /// open the match report modal for that fixture.
    /// </summary>
    void drawResultsRows(Turn turn, Transform parent)
    {
        int FixtureNo = 0;
        foreach (Fixture fixture in turn.Fixture)
        {
            if (fixture.possession[0] == Helpers.MatchResultClubIDs.Unplayed)
            {
                continue;
            }

            GameObject newRow = Instantiate(HelperRow);
            newRow.transform.SetParent(parent);
            newRow.transform.localScale = HelperRow.transform.localScale;
            newRow.SetActive(true);
            newRow.name = "Result " + FixtureNo;

            GameObject newResultsRow = newRow.transform.Find("Content").gameObject;

            if (fixture.clubid[0] != 0 && fixture.clubid[1] != 0)
            {
                string logo0 = Game.instance.g_ClubData[fixture.clubid[0]].LogoFilename;
                string logo1 = Game.instance.g_ClubData[fixture.clubid[1]].LogoFilename;

                if (Game.instance.IsChinaBuild)
                {
                    if (Club.GetAssociationID(fixture.clubid[0]) != Association.AssociationID.CHINA)
                    {
                        logo0 = string.Empty;
                    }

                    if (Club.GetAssociationID(fixture.clubid[1]) != Association.AssociationID.CHINA)
                    {
                        logo1 = string.Empty;
                    }
                }

                if (logo0.Length == 0)
                {
                    Game.instance.LoadDefaultImage(DefaultClubImageUrl, newResultsRow.transform.Find("HomeImage/Image").GetComponent<Image>());
                }
                else
                {
                    StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logo0), logo0, newResultsRow.transform.Find("HomeImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages, ClubImageCacheName, DefaultClubImageUrl));
                }

                if (logo1.Length == 0)
                {
                    Game.instance.LoadDefaultImage(DefaultClubImageUrl, newResultsRow.transform.Find("AwayImage/Image").GetComponent<Image>());
                }
                else
                {
                    StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logo1), logo1, newResultsRow.transform.Find("AwayImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages, ClubImageCacheName, DefaultClubImageUrl));
                }

                newResultsRow.transform.Find("HomeImage").GetComponent<Button>().onClick.RemoveAllListeners();
                newResultsRow.transform.Find("HomeImage").GetComponent<Button>().onClick.AddListener(() => {
                    UI.GetInstance().DrawClubScreen(fixture.clubid[0]);
                });

                newResultsRow.transform.Find("AwayImage").GetComponent<Button>().onClick.RemoveAllListeners();
                newResultsRow.transform.Find("AwayImage").GetComponent<Button>().onClick.AddListener(() => {
                    UI.GetInstance().DrawClubScreen(fixture.clubid[1]);
                });

                newResultsRow.transform.Find("HomeName").GetComponent<Text>().text = Club.GetName(fixture.clubid[0]);
                newResultsRow.transform.Find("AwayName").GetComponent<Text>().text = Club.GetName(fixture.clubid[1]);

                newResultsRow.transform.Find("HomeName").GetComponent<Button>().onClick.RemoveAllListeners();
                newResultsRow.transform.Find("HomeName").GetComponent<Button>().onClick.AddListener(() => {
                    UI.GetInstance().DrawClubScreen(fixture.clubid[0]);
                });

                newResultsRow.transform.Find("AwayName").GetComponent<Button>().onClick.RemoveAllListeners();
                newResultsRow.transform.Find("AwayName").GetComponent<Button>().onClick.AddListener(() => {
                    UI.GetInstance().DrawClubScreen(fixture.clubid[1]);
                });

                if (fixture.possession[0] != Helpers.MatchResultClubIDs.Unplayed)
                {
                    newResultsRow.transform.Find("Seperator").gameObject.SetActive(false);
                    newResultsRow.transform.Find("Score").gameObject.SetActive(true);
                    newResultsRow.transform.Find("Score/HomeScore").GetComponent<Text>().text = fixture.score[0].ToString(); ;
                    newResultsRow.transform.Find("Score/AwayScore").GetComponent<Text>().text = fixture.score[1].ToString(); ;

                    // newResultsRow is a fresh clone, so its Score button starts with only the
                    // template's listeners and is not cleared first.
                    newResultsRow.transform.Find("Score").GetComponent<Button>().onClick.AddListener(() => {
                        ModalController.Instance().ShowMatchReportModal(new MatchReportScreenStackOpts(){fixture = fixture});
                    });
                }
            }

            FixtureNo++;
        }
    }

    /// <summary>
    /// Wires the group-results buttons for currentTurnIndex. Next opens the following turn only
    /// when its first fixture is played. Past the last group turn it opens knockout turns 0–1 as
    /// round 0, but only when a knockout cup exists and its first turn is played. For example, 6
    /// group turns and index 5 give nextTurnIndex 6, which takes the knockout branch.
    /// </summary>
    void initResultsNextPrevButtons(Button nextBtn, Button prevBtn, int currentTurnIndex)
    {
        int nextTurnIndex = currentTurnIndex + 1;
        int prevTurnIndex = currentTurnIndex - 1;

        // Each redraw wires both buttons again, so old listeners are dropped first and one click
        // runs one handler.
        nextBtn.onClick.RemoveAllListeners();
        prevBtn.onClick.RemoveAllListeners();

        if (groups[0].turn.Count <= nextTurnIndex)
        {
            if (knockoutCup != null)
            {
                if (knockoutCup.Turn[0].Fixture[0].possession[0] == Helpers.MatchResultClubIDs.Unplayed)
                {
                    nextBtn.interactable = false;
                }
                else
                {
                    nextBtn.interactable = true;
                    nextBtn.onClick.AddListener(() => drawKnockoutResults(knockoutCup.Turn.GetRange(0, 2), 0));
                }
            }
            else
            {
                nextBtn.interactable = false;
            }
        }
        else if (groups[0].turn[nextTurnIndex].Fixture[0].possession[0] != Helpers.MatchResultClubIDs.Unplayed)
        {
            nextBtn.interactable = true;
            nextBtn.onClick.AddListener(() => drawResults(nextTurnIndex));
        }
        else
        {
            nextBtn.interactable = false;
        }

        // The previous button is disabled only on turn 0, where there is no earlier turn.
        if (prevTurnIndex < 0)
        {
            prevBtn.interactable = false;
        }
        else
        {
            prevBtn.interactable = true;
            prevBtn.onClick.AddListener(() => drawResults(prevTurnIndex));
        }
    }

    /// <summary>
    /// Sets the start of the next and previous turn ranges for the round on screen: round 0 goes
    /// forward to turn 2 and has no previous, round 1 uses 4 and 0, round 2 uses 6 (length 1) and
    /// 2, and round 3 uses 8 and 4. Next is enabled only when that turn exists and its first
    /// fixture is played. Previous ranges always have length 2.
    /// </summary>
    void initKnockoutResultsNextPrevBtns(Button nextBtn, Button prevBtn, int roundNo)
    {
        int nextTurnIndex = 0, nextTurnLength = 2;
        int prevTurnIndex = 0, prevTurnLenth = 2;

        if (roundNo == 0)
        {
            nextTurnIndex = 2;
            prevTurnIndex = -1;
        }
        else if (roundNo == 1)
        {
            nextTurnIndex = 4;
            prevTurnIndex = 0;
        }
        else if (roundNo == 2)
        {
            nextTurnIndex = 6;
            nextTurnLength = 1;
            prevTurnIndex = 2;
        }
        else if (roundNo == 3)
        {
            nextTurnIndex = 8;
            nextTurnLength = 1;
            prevTurnIndex = 4;
        }

        nextBtn.onClick.RemoveAllListeners();
        prevBtn.onClick.RemoveAllListeners();

        if (knockoutCup.Turn.Count <= nextTurnIndex)
        {
            nextBtn.interactable = false;
        }
        else if (knockoutCup.Turn[nextTurnIndex].Fixture[0].possession[0] != Helpers.MatchResultClubIDs.Unplayed)
        {
            nextBtn.interactable = true;
            nextBtn.onClick.AddListener(() => drawKnockoutResults(knockoutCup.Turn.GetRange(nextTurnIndex, nextTurnLength), roundNo + 1));
        }
        else
        {
            nextBtn.interactable = false;
        }

        // If the turn just after the previous range is unplayed, previous steps back one more
        // range. Round 2: the range starts at 2, turn 4 is unplayed, so it starts at 0 instead.
        // Round 1: it starts at 0, and an unplayed turn 2 gives −2. If the list is too short for
        // that check, the index becomes −1.
        if (knockoutCup.Turn.Count > prevTurnIndex + prevTurnLenth)
        {
            if (knockoutCup.Turn[prevTurnIndex + prevTurnLenth].Fixture[0].possession[0] == Helpers.MatchResultClubIDs.Unplayed)
            {
                prevTurnIndex -= prevTurnLenth;
            }
        }
        else
        {
            prevTurnIndex = -1;
        }

        // A negative index means there is no earlier knockout range. For compID 2 or 3 the button
        // is disabled. Otherwise it turns off knockout mode and shows the last group turn.
        if (prevTurnIndex < 0)
        {
            if (compID == 2 || compID == 3)
            {
                prevBtn.interactable = false;
            }
            else
            {
                prevBtn.interactable = true;
                prevBtn.onClick.AddListener(() => {
                    viewingKnockoutResults = false;
                    drawResults(groups[0].turn.Count - 1);
                });
            }
        }
        else
        {
            prevBtn.interactable = true;
            prevBtn.onClick.AddListener(() => drawKnockoutResults(knockoutCup.Turn.GetRange(prevTurnIndex, prevTurnLenth), roundNo - 1));
        }
    }

    /// <summary>
    /// Next is enabled whenever a later group turn exists, played or not. Previous is enabled only
    /// when the last fixture of the previous turn is still unplayed. When it is played, the
    /// listeners are still removed but interactable keeps whatever value it had before.
    /// </summary>
    void initFixtureNextPrevButtons(Button nextBtn, Button prevBtn, int currentTurnIndex)
    {
        int nextTurnIndex = currentTurnIndex + 1;
        int prevTurnIndex = currentTurnIndex - 1;

        nextBtn.onClick.RemoveAllListeners();
        prevBtn.onClick.RemoveAllListeners();

        if (groups[0].turn.Count <= nextTurnIndex)
        {
            nextBtn.interactable = false;
        }
        else
        {
            nextBtn.interactable = true;
            nextBtn.onClick.AddListener(() => drawFixtures(nextTurnIndex));
        }

        if (prevTurnIndex < 0)
        {
            prevBtn.interactable = false;
        }
        else if (groups[0].turn[prevTurnIndex].Fixture[groups[0].turn[prevTurnIndex].Fixture.Count - 1].possession[0] == Helpers.MatchResultClubIDs.Unplayed)
        {
            prevBtn.interactable = true;
            prevBtn.onClick.AddListener(() => drawFixtures(prevTurnIndex));
        }
    }

    /// <summary>
    /// Index 0 and 1 are kept as templates. Destroy only takes effect after the current frame, so
    /// childCount stays the same during the loop and every index past 1 is reached.
    /// </summary>
    void removeOldResultsRows()
    {
        // Remove younger children, leave header row and helper row
        for (int i = 2; i < Results.transform.childCount; i++)
        {
            GameObject child = Results.transform.GetChild(i).gameObject;
            Destroy(child);
        }
    }

    /// <summary>
    /// Same clean-up for the Fixtures tab container. It looks the container up again because,
    /// unlike the Results tab, the Fixtures-tab objects are not cached in fields.
    /// </summary>
    void removeOldFixtureRows()
    {
        GameObject FixturesTab = tabContents[ContinentalCompTabs.Fixtures];
        GameObject Content = FixturesTab.transform.Find("FixturesPanel/ScrollView/FixturesContent/Fixtures").gameObject;
        // Remove younger children, leave header row and helper row
        for (int i = 2; i < Content.transform.childCount; i++)
        {
            GameObject child = Content.transform.GetChild(i).gameObject;
            Destroy(child);
        }
    }

    /// <summary>
    /// Static, so it finds the group container through the canvas instead of instance fields.
    /// Keeping child 0 preserves the GroupHelper template that drawGroups clones.
    /// </summary>
    static void removeOldGroupStageRows()
    {
        GameObject gameCanvas = UI.GetInstance().gameCanvas;
        GameObject continentalCompScreen = gameCanvas.transform.Find("continentalCompScreen").gameObject;
        GameObject groupPanel = continentalCompScreen.transform.Find("GroupStages/GroupPanel").gameObject;
        GameObject groupHelper = groupPanel.transform.Find("ScrollView/GroupStageContent").gameObject;

        for (int i = 1; i < groupHelper.transform.childCount; i++)
        {
            GameObject child = groupHelper.transform.GetChild(i).gameObject;
            Destroy(child);
        }
    }

    /// <summary>
    /// Static helper that hides the Results panel and shows the GroupStages panel directly, without
    /// switchTabs, so the tab buttons' selected state and the Fixtures panel are left unchanged.
    /// </summary>
    public static void showGroupTables()
    {
        Game game = Game.instance;

        GameObject gameCanvas = UI.GetInstance().gameCanvas;

        GameObject continentalScreen = gameCanvas.transform.Find("continentalCompScreen").gameObject;

        GameObject resultsTab = continentalScreen.transform.Find("Results").gameObject;

        GameObject tableTab = continentalScreen.transform.Find("GroupStages").gameObject;

        resultsTab.SetActive(false);
        tableTab.SetActive(true);
    }
}
