/*
 * Builds the post-match report for one fixture. It fills a score header, a stats page with
 * possession and shot bars, card counts, attendance and man of the match, and two team pages with
 * lineups and per-player event icons. It also draws a timeline of clickable event markers.
 * InitMatchReportScreen must run first, because it resolves the child panels the drawing methods
 * write to and wires the tab and continue buttons. DrawMatchReport then calls FillFixtureData,
 * which builds the per-team player dictionaries, formation lists and time-sorted event list that
 * the other drawing methods read. The timeline is drawn by a coroutine after the frame ends, and
 * it keeps its markers so the next report can destroy them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Globalization;
using UnityEngine.EventSystems;
using UnityEngine.Audio;

/// <summary>
/// The public sprites are not set anywhere in this class. isModal switches every panel lookup in
/// InitMatchReportScreen to paths under a BottomPanel parent.
/// </summary>
public class MatchReportScreen : MonoBehaviour
{
    /// <summary>
    /// DrawTimeline uses goalIcon, injuryIcon, yellowCardIcon, redCardIcon and subIcon as marker
    /// images, one per event type.
    /// </summary>
    public Sprite goalIcon, assistIcon, yellowCardIcon, redCardIcon, injuryIcon, subIcon;
    /// <summary>
    /// Read only in InitMatchReportScreen. It must be set before that call, because it decides both
    /// the lookup paths and whether the continue buttons are wired at all.
    /// </summary>
    public bool isModal;

    /// <summary>
    /// Stored by DrawMatchReport before any drawing runs. DrawLineup and DrawHomeTeam read this
    /// field rather than a parameter, so it must already hold the current fixture.
    /// </summary>
    private Fixture fixture;
    GameObject topPanel;
    GameObject homeTeamStats;
    GameObject MatchStats;
    GameObject awayTeamStats;
    GameObject lineupPlayerRow;
    Button continueBtn;
    GameObject HeaderTabs;
    GameObject timelineContainer;
    Button homeHelperBtn;
    GameObject continueBtnDiabled;

    /// <summary>
    /// Tab ids passed to ShowMatchReportTab, which compares against them to pick the single visible
    /// page. DrawMatchReport passes the literal 1, which matches MATCH_STATS_TAB.
    /// </summary>
    const int MATCH_STATS_TAB = 1;
    const int AWAY_STATS_TAB = 2;
    const int HOME_STATS_TAB = 3;

    /// <summary>
    /// Public, but InitMatchReportScreen overwrites both by scene-wide name lookup. On non-desktop
    /// builds, DrawTimeline attaches a close handler to gameCanvasDesktop's Button, so that object
    /// must carry one.
    /// </summary>
    public GameObject gameCanvasDesktop, overlayCanvasDesktop;

    /// <summary>
    /// The int values are stored as the second element of each matchEvents entry. Their numeric
    /// order decides how events with the same minute are ordered by the sort in FillFixtureData.
    /// </summary>
    enum MatchEventType
    {
        Goal = 0,
        Assist = 1,
        Injury = 2,
        YellowCard = 3,
        RedCard = 4,
        Sub = 5
    }

    /// <summary>
    /// ShowTab only checks for MatchStats; any other value hides the match facts block.
    /// </summary>
    enum MatchReportTabs
    {
        MatchStats = 0,
        MatchEvents = 1
    }

    /// <summary>
    /// A side is never read from the fixture directly. It is derived from whether a player id is a
    /// key of homePlayers, and anything else counts as Away.
    /// </summary>
    enum MatchReportTeam
    {
        Home = 0,
        Away = 1
    }

    GameObject matchEventsContainer, homeEventRow, awayEventRow;
    GameObject homeGoalRow, awayGoalRow;
    GameObject homeSubRow, awaySubRow;

    /// <summary>
    /// Copied from fixture.clubid[0] and clubid[1] in FillFixtureData. homeClubID is the value
    /// formations are matched against.
    /// </summary>
    private int homeClubID, awayClubID;
    /// <summary>
    /// Keyed by player id and rebuilt on every FillFixtureData call. Besides holding per-player
    /// stats and event lists, homePlayers doubles as the team-membership test used throughout the
    /// drawing code.
    /// </summary>
    private Dictionary<int, MatchReportPlayer> homePlayers, awayPlayers;
    /// <summary>
    /// Only element 0 of each list is read, for the formation name. Each team therefore needs at
    /// least one formation record in the fixture.
    /// </summary>
    private List<Formation> homeFormations, awayFormations;
    /// <summary>
    /// Each entry is an int[3]: the minute, the MatchEventType as an int, and the index into the
    /// matching fixture list (goal, assist, injury, yellow, red or sub).
    /// </summary>
    private List<int[]> matchEvents;
    /// <summary>
    /// Holds the event detail panels currently open on the timeline. The click and hover handlers
    /// empty it before toggling, so it never holds more than one.
    /// </summary>
    private List<GameObject> activePlayers;
    /// <summary>
    /// Markers created by DrawTimeline. They are kept so the next DrawTimeline call can destroy
    /// them before drawing a new fixture's markers.
    /// </summary>
    private List<GameObject> timelineMarkers = new List<GameObject>();

    public void Update()
    {
       
    }

    /// <summary>
    /// Resolves the page objects, translates the static labels, and wires the continue and tab
    /// buttons. Call it once before DrawMatchReport; each call adds another listener to the same
    /// buttons.
    /// </summary>
    public void InitMatchReportScreen()
    {
        
        
        // With isModal set, the top panel and the pages sit one level deeper under BottomPanel.
        // The non-modal screen has them as direct children.
        topPanel = isModal? transform.Find("BottomPanel/TopPanel").gameObject : transform.Find("TopPanel").gameObject;
        homeTeamStats = isModal ? transform.Find("BottomPanel/HomeTeamStats").gameObject : transform.Find("HomeTeamStats").gameObject;
        MatchStats = isModal ? transform.Find("BottomPanel/MatchStats").gameObject : transform.Find("MatchStats").gameObject;
        awayTeamStats = isModal ? transform.Find("BottomPanel/AwayTeamStats").gameObject : transform.Find("AwayTeamStats").gameObject;
        HeaderTabs = isModal ? transform.Find("BottomPanel/Headers").gameObject : transform.Find("Headers").gameObject;
        activePlayers = new List<GameObject>();
        
        // The timeline lives inside the match stats page, so it is shown and hidden together with
        // that page.
        timelineContainer = MatchStats.transform.Find("TimelineContainer").gameObject;
        // GameObject.Find searches the whole scene and only returns active objects, so both
        // canvases must be active when this runs.
        gameCanvasDesktop = GameObject.Find("GameCanvas");
        overlayCanvasDesktop = GameObject.Find("OverlayCanvas");
        if (!isModal)
        {
            // Desktop and mobile layouts differ only in where the continue buttons sit: under a
            // Continue parent on desktop, and inside the top panel on mobile.
            if (Game.isDesktop)
            {
                continueBtn = transform.Find("Continue/ContinueBtn").GetComponent<Button>();        
                continueBtn.GetComponentInChildren<Text>().text = Translation.GetText("continue");
                // The click starts ContinueButtonClick as a coroutine on Game.instance, so the
                // routine runs on that object rather than on this screen.
                continueBtn.GetComponent<Button>().onClick.AddListener(() =>
                {
                    Game.instance.StartCoroutine(UI.GetInstance().ContinueButtonClick(continueBtn));
                });
                
                continueBtnDiabled = transform.Find("Continue/ContinueBtnDisabled").gameObject;
                continueBtnDiabled.GetComponentInChildren<Text>().text = Translation.GetText("continue");
                // Outside a Group matchday for the current user's managed club, the working button
                // is hidden and its disabled copy shown. On Group matchdays neither button's
                // active state is changed here.
                if (Game.instance.ManagedClub[Game.instance.g_currUser].MatchdayType != (int)MatchdayType.Group)
                {
                    continueBtn.gameObject.SetActive(false);
                    continueBtnDiabled.SetActive(true);
                }
            }
            else
            {
                // Same wiring as the desktop branch, with both buttons looked up under the top
                // panel.
                continueBtn = topPanel.transform.Find("ContinueBtn").GetComponent<Button>();
                continueBtn.GetComponentInChildren<Text>().text = Translation.GetText("continue");
                continueBtn.GetComponent<Button>().onClick.AddListener(() =>
                {
                    Game.instance.StartCoroutine(UI.GetInstance().ContinueButtonClick(continueBtn));
                });

                continueBtnDiabled = topPanel.transform.Find("ContinueBtnDisabled").gameObject;
                continueBtnDiabled.GetComponentInChildren<Text>().text = Translation.GetText("continue");
                if (Game.instance.ManagedClub[Game.instance.g_currUser].MatchdayType != (int)MatchdayType.Group)
                {
                    continueBtn.gameObject.SetActive(false);
                    continueBtnDiabled.SetActive(true);
                }
            }
        }
        
        
        // Static captions are translated once here. The draw methods later fill only the values
        // beside them.
        topPanel.transform.Find("ScorePanel/pen/pentitle").GetComponent<Text>().text = Translation.GetText("PenMarker");
        MatchStats.transform.Find("MatchFactscontents/Possession/Title").GetComponent<Text>().text = Translation.GetText("possession");
        MatchStats.transform.Find("MatchFactscontents/shots/Title").GetComponent<Text>().text = Translation.GetText("shots");
        MatchStats.transform.Find("MatchFactscontents/Shotsontarget/Title").GetComponent<Text>().text = Translation.GetText("shots-on-target");
        MatchStats.transform.Find("MatchFactscontents/Corners/Title").GetComponent<Text>().text = Translation.GetText("attr-corners");
        MatchStats.transform.Find("MatchFactscontents/AttendanceTitle").GetComponent<Text>().text = Translation.GetText("attendance") + ":";
        HeaderTabs.transform.Find("MatchstatsTab/Text").GetComponent<Text>().text = Translation.GetText("stats");
        HeaderTabs.transform.Find("HomeTeamTab/Text").GetComponent<Text>().text = Translation.GetText("home");
        HeaderTabs.transform.Find("AwayTeamTab/Text").GetComponent<Text>().text = Translation.GetText("away");
        MatchStats.transform.Find("goalkeepermanofthematch/Panel/Manofthematchtitle").GetComponent<Text>().text = Translation.GetText("playerinfo-manofmatch");
        MatchStats.transform.Find("goalkeepermanofthematch/goals").GetComponent<Text>().text = Translation.GetText("goals-conceded");
        MatchStats.transform.Find("goalkeepermanofthematch/rating").GetComponent<Text>().text = Translation.GetText("Squad-Rating");
        MatchStats.transform.Find("Manofthematch/Panel/Manofthematchtitle").GetComponent<Text>().text = Translation.GetText("playerinfo-manofmatch");

        MatchStats.transform.Find("Manofthematch/goals").GetComponent<Text>().text = Translation.GetText("goals");
        MatchStats.transform.Find("Manofthematch/assists").GetComponent<Text>().text = Translation.GetText("assists");
        MatchStats.transform.Find("Manofthematch/rating").GetComponent<Text>().text = Translation.GetText("Squad-Rating");

        // Each tab handler deactivates the other two pages and passes its own tab id to
        // ShowMatchReportTab, which activates the chosen page.
        HeaderTabs.transform.Find("MatchstatsTab").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            awayTeamStats.gameObject.SetActive(false);
            homeTeamStats.gameObject.SetActive(false);
            ShowMatchReportTab(MATCH_STATS_TAB);

        });

        HeaderTabs.transform.Find("HomeTeamTab").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            awayTeamStats.gameObject.SetActive(false);
            MatchStats.gameObject.SetActive(false);
            ShowMatchReportTab(HOME_STATS_TAB);
        });

        HeaderTabs.transform.Find("AwayTeamTab").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            MatchStats.gameObject.SetActive(false);
            homeTeamStats.gameObject.SetActive(false);
            ShowMatchReportTab(AWAY_STATS_TAB);

        });
    }

    /// <summary>
    /// Entry point for showing a fixture. FillFixtureData must run first, because every following
    /// draw method reads the player dictionaries, formations or event list it builds. The report
    /// then opens on the stats page.
    /// </summary>
    public void DrawMatchReport(Fixture fix)
    {
        fixture = fix;
        FillFixtureData(fixture);
        DrawHomeTeam(fixture);
        DrawAwayTeam(fixture);
        DrawMatchFacts(fixture);
        DrawManOfMatch(fixture);
        DrawMatchStats(fixture);
        // Hosted on Game.instance, so the coroutine's lifetime follows that object rather than
        // this screen's active state. The timeline appears after the other parts, once the frame
        // ends.
        Game.instance.StartCoroutine(DrawTimeline(fixture));
        ShowTab(MatchReportTabs.MatchStats);
        // 1 equals MATCH_STATS_TAB, so the stats page is shown and both team pages are hidden.
        int TabToShow = 1;
        ShowMatchReportTab(TabToShow);
        

    }

    /// <summary>
    /// Fills the home team page from the stored fixture field: formation name, club name, and the
    /// club logo. The logo is loaded twice, into the page's badge and the timeline's home badge.
    /// DrawLineup then fills the player rows.
    /// </summary>
    private void DrawHomeTeam(Fixture fixure)
    {
        string filename = Game.instance.g_ClubData[fixture.clubid[0]].LogoFilename;
        GameObject HomeTeamBottomPanel = homeTeamStats.transform.Find("Team Info").gameObject;
        GameObject timeline = timelineContainer.transform.Find("Timeline").gameObject;
        // Uses the first home formation record. An empty homeFormations list makes this index
        // throw.
        HomeTeamBottomPanel.transform.Find("Formation").GetComponentInChildren<Text>().text = FormationData.GetName(homeFormations[0].formationid);
        HomeTeamBottomPanel.transform.Find("Panel/Title").GetComponentInChildren<Text>().text = Club.GetName(fixture.clubid[0]);
        StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(filename), filename, HomeTeamBottomPanel.transform.Find("TeamBadge").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
        StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(filename), filename, timeline.transform.Find("HomeTeamBadge").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
        DrawLineup(homeTeamStats, MatchReportTeam.Home);
        homeTeamStats.transform.Find("Firstteamtable/Panel/Title").GetComponent<Text>().text = Translation.GetText("Squad-LineUp");
        homeTeamStats.transform.Find("SubsTable/Panel/Title").GetComponent<Text>().text = Translation.GetText("Squad-Substitutes");

    }

    /// <summary>
    /// Mirror of DrawHomeTeam for the away side, using clubid[1], awayFormations and the timeline's
    /// away badge.
    /// </summary>
    private void DrawAwayTeam(Fixture fixture)
    {
        string filename = Game.instance.g_ClubData[fixture.clubid[1]].LogoFilename;
        GameObject AwayTeamBottomPanel = awayTeamStats.transform.Find("Team Info").gameObject;
        GameObject timeline = timelineContainer.transform.Find("Timeline").gameObject;
        AwayTeamBottomPanel.transform.Find("Formation").GetComponentInChildren<Text>().text = FormationData.GetName(awayFormations[0].formationid);
        AwayTeamBottomPanel.transform.Find("Panel/Title").GetComponentInChildren<Text>().text = Club.GetName(fixture.clubid[1]);
        StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(filename), filename, AwayTeamBottomPanel.transform.Find("TeamBadge").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
        StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(filename), filename, timeline.transform.Find("AwayTeamBadge").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
        DrawLineup(awayTeamStats, MatchReportTeam.Away);
        awayTeamStats.transform.Find("Firstteamtable/Panel/Title").GetComponent<Text>().text = Translation.GetText("Squad-LineUp");
        awayTeamStats.transform.Find("SubsTable/Panel/Title").GetComponent<Text>().text = Translation.GetText("Squad-Substitutes");
    }

    /// <summary>
    /// Fills 18 prebuilt player rows for one team from the fixture's player-id array. The array
    /// must hold at least 18 ids, and every id must be a key of that team's dictionary, or the
    /// lookups throw.
    /// </summary>
    private void DrawLineup(GameObject team, MatchReportTeam homeAway)
    {
        int[] playerIDs = (homeAway == MatchReportTeam.Home) ? fixture.tm1_playerid : fixture.tm2_playerid;
        Dictionary<int, MatchReportPlayer> players = (homeAway == MatchReportTeam.Home) ? homePlayers : awayPlayers;

        GameObject startingLineup = team.transform.Find("Firstteamtable").gameObject;
        GameObject subs = team.transform.Find("SubsTable").gameObject;

        
        // Rows 0 to 10 are the eleven starters under Firstteamtable. Rows 11 to 17 are the seven
        // substitutes under SubsTable, and their row names keep counting from Playerrow11.
        for (int i = 0; i < 18; i++)
        {
            GameObject lineupPlayerRow;
            if (i <= 10)
            {
                lineupPlayerRow = startingLineup.transform.Find("Playerrow"+i).gameObject;
            }
            else
            {
                lineupPlayerRow = subs.transform.Find("Playerrow"+i).gameObject;
            }
            int playerid = playerIDs[i];
            int goals = players[playerid].goals.Count;
            int assists = players[playerid].assists.Count;
            int yellows = players[playerid].yellow.Count;
            int reds = players[playerid].red.Count;
            int injuries = players[playerid].injuries.Count;
            int subs2 = players[playerid].sub.Count;

            lineupPlayerRow.transform.Find("Playername").GetComponent<Text>().text = Player.GetShortName(playerid);

            // Every icon is switched on or off each time, so a row reused from an earlier report
            // never keeps stale counts. Goal and assist icons also show the count, while card and
            // injury icons only show presence.
            if (goals > 0)
            {
                lineupPlayerRow.transform.Find("Goals").gameObject.SetActive(true);
                lineupPlayerRow.transform.Find("Goals").GetComponentInChildren<Text>().text = goals.ToString();
            }
            else
            {
                lineupPlayerRow.transform.Find("Goals").gameObject.SetActive(false);
            }
            if (assists > 0)
            {
                lineupPlayerRow.transform.Find("assists").gameObject.SetActive(true);
                lineupPlayerRow.transform.Find("assists").GetComponentInChildren<Text>().text = assists.ToString();
            }
            else
            {
                lineupPlayerRow.transform.Find("assists").gameObject.SetActive(false);
            }
            // A performance of zero or below hides the rating star entirely.
            if (players[playerid].performance > 0)
            {
                lineupPlayerRow.transform.Find("RatingStar").gameObject.SetActive(true);
                lineupPlayerRow.transform.Find("RatingStar/rating").GetComponent<Text>().text = players[playerid].performance.ToString();

            }
            else
            {
                lineupPlayerRow.transform.Find("RatingStar").gameObject.SetActive(false);
            }

            if (yellows > 0)
            {
                lineupPlayerRow.transform.Find("yellowcard").gameObject.SetActive(true);
            }
            else
            {
                lineupPlayerRow.transform.Find("yellowcard").gameObject.SetActive(false);
            }
            if (reds > 0)
            {
                lineupPlayerRow.transform.Find("Redcard").gameObject.SetActive(true);
            }
            else
            {
                lineupPlayerRow.transform.Find("Redcard").gameObject.SetActive(false);
            }       
            if (injuries > 0)
            {
                lineupPlayerRow.transform.Find("Injuryicon").gameObject.SetActive(true);
            }
            else
            {
                lineupPlayerRow.transform.Find("Injuryicon").gameObject.SetActive(false);
            }
               
            // Both sub-time labels are reset first. Then each sub record linked to this player
            // sets one label: off-time if the player left in that record, on-time otherwise.
            // Example: player 7 off and player 15 on at minute 60 gives player 7 "Subtimeoff 60"
            // and player 15 "Subtimeon 60". A player brought on and later replaced shows both.
            lineupPlayerRow.transform.Find("Subtimeoff").gameObject.SetActive(false);
            lineupPlayerRow.transform.Find("Subtimeon").gameObject.SetActive(false);
            for (int j = 0; j < subs2; j++)
            {
                if(players[playerid].sub[j].playeroffid == playerid )
                {
                    lineupPlayerRow.transform.Find("Subtimeoff").GetComponentInChildren<Text>().text = players[playerid].sub[j].time.ToString();
                    lineupPlayerRow.transform.Find("Subtimeoff").gameObject.SetActive(true);
                }
                else
                {
                    lineupPlayerRow.transform.Find("Subtimeon").GetComponentInChildren<Text>().text = players[playerid].sub[j].time.ToString();
                    lineupPlayerRow.transform.Find("Subtimeon").gameObject.SetActive(true);
                }
            }
            lineupPlayerRow.SetActive(true);
        }
    }

    private void ClearLineup(GameObject team)
    {
        foreach (Transform child in team.transform.Find("Firstteamtable"))
            Destroy(child.gameObject);
    }

    /// <summary>
    /// Fills the header with both logos, names and the score, and fills the competition block with
    /// name, date and stadium. It then decides whether the aggregate and penalty lines appear.
    /// </summary>
    private void DrawMatchFacts(Fixture fixture)
    {
        // The stored language preference has underscores turned into hyphens, for example "fr_FR"
        // becomes "fr-FR", so it can be used as a .NET culture name for the date.
        var lang = PlayerPrefs.GetString("PrefLang");
        lang = lang.Replace("_", "-");

        // "en-EN" is rewritten to "en-GB" before the culture is created from it.
        if (lang == "en-EN")
        {
            lang = "en-GB";
        }
        string filename = Game.instance.g_ClubData[fixture.clubid[0]].LogoFilename;
        string filename2 = Game.instance.g_ClubData[fixture.clubid[1]].LogoFilename;
        StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(filename), filename, topPanel.transform.Find("HomeTeamImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
        StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(filename2), filename2, topPanel.transform.Find("AwayTeamImage/Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
        topPanel.transform.Find("HomeTeam/teamname").GetComponent<Text>().text = Club.GetName(fixture.clubid[0]);
        topPanel.transform.Find("AwayTeam/teamname").GetComponent<Text>().text = Club.GetName(fixture.clubid[1]);
        topPanel.transform.Find("ScorePanel/hometeamscore").GetComponent<Text>().text = fixture.score[0].ToString();
        topPanel.transform.Find("ScorePanel/awayteamscore").GetComponent<Text>().text = fixture.score[1].ToString();

        GameObject competition = MatchStats.transform.Find("Competition").gameObject;
        competition.transform.Find("Comp").GetComponent<Text>().text = Helpers.getCompetitionName(fixture.competitiontype, fixture.competitionid, fixture.countryid);
        // Abbreviated weekday, two-digit day, abbreviated month and four-digit year, in the
        // player's chosen language.
        competition.transform.Find("Date").GetComponent<Text>().text = fixture.Time.ToString("ddd dd MMM yyyy", CultureInfo.CreateSpecificCulture(lang));
        competition.transform.Find("Stadium").GetComponent<Text>().text = StadiumData.GetName(fixture.stadiumid);

        // The aggregate line only appears for continental fixtures that IsContinentalSecondLeg
        // reports as second legs. Every other case hides it.
        if (fixture.competitiontype == Constants.CONST_COMPETITION_TYPE_CONTINENTAL)
        {
            EngineQuick.ContinentalSecondLegDetails scheduleInfo = EngineQuick.IsContinentalSecondLeg(fixture);

            if (scheduleInfo.isSecondLeg)
            {
                topPanel.transform.Find("ScorePanel/agg").gameObject.SetActive(true);
                // The first leg had the clubs the other way round, so this match's home total is
                // first-leg away score plus current home score. Example: first leg 2-1, second leg
                // 1-0 gives (1+1) - (2+0), shown as "(2 - 2)".
                topPanel.transform.Find("ScorePanel/agg/aggregatescore").GetComponent<Text>().text = "(" + (scheduleInfo.firstLegFix.score[1] + fixture.score[0])+ " - " + (scheduleInfo.firstLegFix.score[0] + fixture.score[1])+")";
            }
            else
            {
                topPanel.transform.Find("ScorePanel/agg").gameObject.SetActive(false);
            }
        }
        else
        {
            topPanel.transform.Find("ScorePanel/agg").gameObject.SetActive(false);
        }
        // The penalty line needs both shoot-out values at zero or above. A negative value in
        // either hides it.
        if (fixture.pen[0] >= 0 && fixture.pen[1] >= 0)
        {
            topPanel.transform.Find("ScorePanel/pen").gameObject.SetActive(true);
            topPanel.transform.Find("ScorePanel/pen/penscore").GetComponent<Text>().text = "(" + fixture.pen[0] +  " - " + fixture.pen[1] + ")";
        }
        else
        {
            topPanel.transform.Find("ScorePanel/pen").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the fixture's man of the match on one of two panels. A goalkeeper gets the panel with
    /// goals conceded; anyone else gets the one with goals and assists. Name and rating are written
    /// to both panels, but only the matching one is activated.
    /// </summary>
    private void DrawManOfMatch(Fixture fixture)
    {
        GameObject manofthematchtitle;
        int manofthematchID = fixture.manofmatch;
        // A goalkeeper is recognised only by Player.GetPosition returning the GK position
        // constant.
        bool isGoal = (Player.GetPosition(manofthematchID) == (int)Constants.PlayerPosition.PLAYER_POS_GK) ? true : false;
        MatchReportTeam isHomeTeam = (homePlayers.ContainsKey(manofthematchID) == true) ? MatchReportTeam.Home : MatchReportTeam.Away;

        // An id missing from homePlayers is looked up in awayPlayers. An id in neither dictionary
        // throws here.
        MatchReportPlayer manofthematch = (isHomeTeam == MatchReportTeam.Home)? homePlayers[manofthematchID] : awayPlayers[manofthematchID];

        if (isGoal)
        {
            manofthematchtitle = MatchStats.transform.Find("goalkeepermanofthematch").gameObject;
            manofthematchtitle = MatchStats.transform.Find("Manofthematch/Panel").gameObject;
            MatchStats.transform.Find("goalkeepermanofthematch").gameObject.SetActive(true);
            MatchStats.transform.Find("Manofthematch").gameObject.SetActive(false);

        }
        else
        {
            manofthematchtitle = MatchStats.transform.Find("Manofthematch").gameObject;           
            MatchStats.transform.Find("goalkeepermanofthematch").gameObject.SetActive(false);
            MatchStats.transform.Find("Manofthematch").gameObject.SetActive(true);
        }

        GameObject goaltotm = MatchStats.transform.Find("Manofthematch").gameObject;
        GameObject goalkeepertotm = MatchStats.transform.Find("goalkeepermanofthematch").gameObject;
        goaltotm.transform.Find("Playernamemotm").GetComponent<Text>().text = Player.GetName(manofthematchID, false);
        goaltotm.transform.Find("ratingnumber").GetComponent<Text>().text = manofthematch.performance.ToString();
        goalkeepertotm.transform.Find("Playernamemotm").GetComponent<Text>().text = Player.GetName(manofthematchID, false);
        goalkeepertotm.transform.Find("ratingnumber").GetComponent<Text>().text = manofthematch.performance.ToString();

        // With an empty photo filename nothing is loaded, so the image keeps whatever sprite it
        // already had.
        string filename = Game.instance.g_PlayerData[manofthematchID].PhotoFileName;
        if (filename.Length == 0)
        {
        }
        else
        {
            // Always targets the outfield panel's image, even for a goalkeeper. The goalkeeper
            // panel gets its own load just below.
            StartCoroutine(Game.instance.LoadImage(Helpers.GetPlayerImageUrl(filename), filename, goaltotm.transform.Find("MomImagePanel/motmplayerimage").GetComponent<Image>(), Game.instance.cachedPlayerImages, "SM2018_player_image_cache", "https://cdn.soccerwiki.org/images/player/"));
             
        }
        if (isGoal)
        {
            if (filename.Length == 0)
            {
            }
            else
            {
                StartCoroutine(Game.instance.LoadImage(Helpers.GetPlayerImageUrl(filename), filename, goalkeepertotm.transform.Find("MomImagePanel/motmplayerimage").GetComponent<Image>(), Game.instance.cachedPlayerImages, "SM2018_player_image_cache", "https://cdn.soccerwiki.org/images/player/"));
            }
        }
       
        
        // Goals conceded is the opponent's score: score[1] for a home goalkeeper, score[0] for an
        // away one.
        if (isGoal)
        {
            if (isHomeTeam == MatchReportTeam.Home)
            {
                goalkeepertotm.transform.Find("numberofgoals").GetComponent<Text>().text = fixture.score[1].ToString();

            }
            else
            {
                goalkeepertotm.transform.Find("numberofgoals").GetComponent<Text>().text = fixture.score[0].ToString();

            }
        }
        else
        {
            goaltotm.transform.Find("numberofgoals").GetComponent<Text>().text = manofthematch.goals.Count.ToString();
            goaltotm.transform.Find("numberofassists").GetComponent<Text>().text = manofthematch.assists.Count.ToString();
        }
        
           
    }

    /// <summary>
    /// Draws the stats page: possession and three stat bars in kit colours, card count badges per
    /// team, stadium and attendance.
    /// </summary>
    private void DrawMatchStats(Fixture fixture)
    {
        GameObject matchFacts = MatchStats.transform.Find("MatchFactscontents").gameObject;
        GameObject competition = MatchStats.transform.Find("Competition").gameObject;

        matchFacts.transform.Find("Panel/Manofthematchtitle").GetComponent<Text>().text = Translation.GetText("match-stats");
        competition.transform.Find("Panel/Title").GetComponent<Text>().text = Translation.GetText("match-details");

        Club homeClub = Game.instance.g_ClubData[fixture.clubid[0]];
        Club awayClub = Game.instance.g_ClubData[fixture.clubid[1]];
        // Given the home club's home colours and the away club's home and away colours. The bars
        // only read back homeColour1 and awayColour1 from it.
        FixtureKitHelper colorHandler = new FixtureKitHelper();
        colorHandler.SetFixtureKits
        (
            homeClub.HomeColour1, 
            homeClub.HomeColour2, 
            awayClub.HomeColour1, 
            awayClub.HomeColour2, 
            awayClub.AwayColour1, 
            awayClub.AwayColour2);

        // Draw possession bar
        float maxWidth = matchFacts.transform.Find("Possession/PercentageBar").GetComponent<RectTransform>().rect.width;
        // The size of the possession bar is reused for all four bars, which assumes they share one
        // width and height.
        float barHeight = matchFacts.transform.Find("Possession/PercentageBar").GetComponent<RectTransform>().rect.height;   
        float total, home, away, hPix, aPix;    
        // Minimum width in pixels for either side of a bar. When one side is raised to this, the
        // other shrinks by the same amount, so the two still add up to the full width.
        int minPix = 80;

        // Example: width 400 and possession 15/85 give 60 and 340, then 80 and 320 after the
        // minimum is applied. Only one side is adjusted, so if both were under 80 only the home
        // side would change.
        hPix = (fixture.possession[0] / 100f) * maxWidth;
        aPix = (fixture.possession[1] / 100f) * maxWidth;
        if(hPix < minPix) {
            aPix -= (minPix - hPix);
            hPix = minPix;
        } else if(aPix < minPix) {
            hPix -= (minPix - aPix);
            aPix = minPix;
        }

        matchFacts.transform.Find("Possession/PercentageBar/Home").GetComponent<Image>().color = colorHandler.homeColour1;
        matchFacts.transform.Find("Possession/PercentageBar/Away").GetComponent<Image>().color = colorHandler.awayColour1;
        matchFacts.transform.Find("Possession/PercentageBar/Home").GetComponent<RectTransform>().sizeDelta = new Vector2(hPix, barHeight);
        matchFacts.transform.Find("Possession/HomeText").GetComponent<Text>().text = fixture.possession[0] + "%";
        matchFacts.transform.Find("Possession/PercentageBar/Away").GetComponent<RectTransform>().sizeDelta = new Vector2(aPix, barHeight);
        matchFacts.transform.Find("Possession/AwayText").GetComponent<Text>().text = fixture.possession[1] + "%";

        // Draw home/away percentage bars
        int[] homeFacts = new int[]
        {
            fixture.shotsongoal[0],
            fixture.shotsontarget[0],
            fixture.corners[0]
        };

        // homeFacts, awayFacts and barPos are parallel arrays: index 0 is shots, 1 is shots on
        // target, 2 is corners.
        int[] awayFacts = new int[]
        {
            fixture.shotsongoal[1],
            fixture.shotsontarget[1],
            fixture.corners[1]
        };

        Transform[] barPos = new Transform[]{
            matchFacts.transform.Find("shots"),
            matchFacts.transform.Find("Shotsontarget"),
            matchFacts.transform.Find("Corners")
        };

        // Each bar splits the width by the two teams' share of their combined count. Example at
        // width 400: 1 shot against 11 gives 33.3 and 366.7, which the 80-pixel minimum turns into
        // 80 and 320.
        for (int i = 0; i < homeFacts.Length; i++)
        {
            home = homeFacts[i];
            away = awayFacts[i];
            total = home + away;
            // With no events for either side, for example 0-0 corners, the bar is split evenly
            // instead of dividing by zero.
            if (total > 0)
            {
                hPix = (home / total) * maxWidth;
                aPix = (away / total) * maxWidth;

                if (hPix < minPix)
                {
                    aPix -= (minPix - hPix);
                    hPix = minPix;
                }
                else if (aPix < minPix)
                {
                    hPix -= (minPix - aPix);
                    aPix = minPix;
                }
            }
            else
            {
                hPix = maxWidth / 2;
                aPix = maxWidth / 2;
            }

            barPos[i].Find("PercentageBar/Home").GetComponent<Image>().color = colorHandler.homeColour1;
            barPos[i].Find("PercentageBar/Away").GetComponent<Image>().color = colorHandler.awayColour1;
            barPos[i].Find("PercentageBar/Home").GetComponent<RectTransform>().sizeDelta = new Vector2(hPix, barHeight);
            barPos[i].Find("HomeText").GetComponent<Text>().text = home.ToString();
            barPos[i].Find("PercentageBar/Away").GetComponent<RectTransform>().sizeDelta = new Vector2(aPix, barHeight);
            barPos[i].Find("AwayText").GetComponent<Text>().text = away.ToString();
        }

        // Number of yellow/red cards per team
        int hy = 0, ay = 0, hr = 0, ar = 0;
        // Cards are credited by team membership. Any card whose player is not a home key is
        // counted as away.
        for (int i = 0; i < fixture.yellow.Count; i++)
        {
            if (homePlayers.ContainsKey(fixture.yellow[i].playerid)){
                hy += 1;
            } else {
                ay += 1;
            }
        }
        for (int i = 0; i < fixture.red.Count; i++)
        {
            if (homePlayers.ContainsKey(fixture.red[i].playerid)){
                hr += 1;
            } else {
                ar += 1;
            }
        }
        
        // Each card badge appears only when its team received at least one card of that colour.
        if (hy > 0) {
            matchFacts.transform.Find("hometeamyellowcards").gameObject.SetActive(true) ;
            matchFacts.transform.Find("hometeamyellowcards").GetComponentInChildren<Text> ().text = hy.ToString();
        } else {
            matchFacts.transform.Find("hometeamyellowcards").gameObject.SetActive(false) ;
        }
        if (ay > 0) {
            matchFacts.transform.Find("awayteamyellowcards").gameObject.SetActive(true) ;
            matchFacts.transform.Find("awayteamyellowcards").GetComponentInChildren<Text> ().text = ay.ToString();
        } else {
            matchFacts.transform.Find("awayteamyellowcards").gameObject.SetActive(false) ;
        }
        if (hr > 0) {
            matchFacts.transform.Find("hometeamredcards").gameObject.SetActive(true) ;
            matchFacts.transform.Find("hometeamredcards").GetComponentInChildren<Text> ().text = hr.ToString();
        } else {
            matchFacts.transform.Find("hometeamredcards").gameObject.SetActive(false) ;
        }
        if (ar > 0) {
            matchFacts.transform.Find("awayteamredcards").gameObject.SetActive(true) ;
            matchFacts.transform.Find("awayteamredcards").GetComponentInChildren<Text> ().text = ar.ToString();
        } else {
            matchFacts.transform.Find("awayteamredcards").gameObject.SetActive(false) ;
        }

        GameObject attendanceTitle = MatchStats.transform.Find("MatchFactscontents").gameObject;


        competition.transform.Find("Stadium").GetComponent<Text>().text = StadiumData.GetName(fixture.stadiumid);
        // The pattern groups thousands with the current culture's separator, for example 45231
        // becomes "45,231" under a comma culture. Zero prints as "0".
        attendanceTitle.transform.Find("Attendance").GetComponent<Text>().text = string.Format("{0:#,###0}", fixture.attendance);
        
        
        
        
    }

    /// <summary>
    /// Places one marker per goal, injury, card and substitution along each team's row of the
    /// timeline, positioned by minute. Each marker opens a detail panel with the player's name.
    /// Earlier markers are destroyed first, and the timeline stretches to 120 minutes when extra
    /// time was played.
    /// </summary>
    IEnumerator DrawTimeline(Fixture fixture)
    {
        // Waiting until the end of the frame lets the frame's UI layout finish before the
        // container widths below are read.
        yield return new WaitForEndOfFrame();        
        GameObject homeTeamEvents = timelineContainer.transform.Find("Timeline/HomeTeamEvents").gameObject;
        GameObject awayTeamEvents = timelineContainer.transform.Find("Timeline/AwayTeamEvents").gameObject;
        
        GameObject HomeHelperIncident = homeTeamEvents.transform.Find("HelperIncedent").gameObject;
        GameObject AwayHelperIncident = awayTeamEvents.transform.Find("HelperIncedent").gameObject;

        // Markers from an earlier report are removed before this fixture's markers are drawn.
        foreach (GameObject marker in timelineMarkers)
            Destroy(marker);
        // Any detail panel still listed as open belonged to a destroyed marker, so the list is
        // emptied too.
        timelineMarkers.Clear();
        activePlayers.Clear();

        // Draw 1st and 2nd half separators
        timelineContainer.transform.Find("Timeline/KO").GetComponent<Text>().text = Game.instance.IsChinaBuild? Translation.GetText("mrbar-ko") : Translation.GetText("kick-off-abbr");
        // The IsChinaBuild flag swaps in a separate set of translation keys for the kick-off,
        // half-time and full-time labels.
        timelineContainer.transform.Find("Timeline/HT").GetComponent<Text>().text = Game.instance.IsChinaBuild ? Translation.GetText("mrbar-ht") : Translation.GetText("half-time-abbr");
        timelineContainer.transform.Find("Timeline/FT").GetComponent<Text>().text = Game.instance.IsChinaBuild ? Translation.GetText("mrbar-ft") : Translation.GetText("full-time-abbr");

        bool currentEvent = true;
        bool isExtraTime = false;
        float matchLength = 90;
        // Extra time is only considered for continental or international fixtures, and only when
        // some event happened after minute 90. Then the whole timeline scales to 120 minutes.
        if (fixture.competitiontype == Constants.CONST_COMPETITION_TYPE_CONTINENTAL || fixture.competitiontype == Constants.CONST_COMPETITION_TYPE_INTERNATIONAL) {
            for (int i = 0; i < matchEvents.Count; i++) {
                int eventTime = matchEvents[i][0];
                if (eventTime > 90) {
                    isExtraTime = true;
                    break;
                }
            }
        }
        if (isExtraTime) {
            matchLength = 120f;
        }
        // Events come in the order produced by FillFixtureData's sort. Assist entries fall into
        // the default branch and get no marker, so a goal's marker shows only the scorer.
        for (int i = 0; i < matchEvents.Count; i++)
        {
            int eventTime = matchEvents[i][0];
            int eventType = matchEvents[i][1];
            int index = matchEvents[i][2];

            bool isHomeTeam = false;

            int playerid = 0;

            switch (eventType)
            {
                case (int)MatchEventType.Goal:
                    playerid = fixture.goal[index].playerid;
                    break;
                
                case (int)MatchEventType.Injury:
                    playerid = fixture.injury[index].playerid;
                    break;

                case (int)MatchEventType.YellowCard:
                    playerid = fixture.yellow[index].playerid;
                    break;

                case (int)MatchEventType.RedCard:
                    playerid = fixture.red[index].playerid;
                    break;

                case (int)MatchEventType.Sub:
                    // Sub on is used to represent a sub
                    playerid = fixture.sub[index].playeronid;
                    break;

                default:
                    continue;
            }

            // A marker goes on the home row only when its player is a home key. A substitution is
            // placed by the player coming on.
            MatchReportTeam isHomeTeam2 = (homePlayers.ContainsKey(playerid) == true) ? MatchReportTeam.Home : MatchReportTeam.Away;
            isHomeTeam = (isHomeTeam2 == MatchReportTeam.Home) ? true : false;


            GameObject HelperIncident1 = (isHomeTeam) ? HomeHelperIncident : AwayHelperIncident; 

            GameObject matchEventsContainer1 = (isHomeTeam) ? homeTeamEvents : awayTeamEvents;

            GameObject matchEventTemp;
            switch (eventType)
            {

                case (int)MatchEventType.Goal:
                default:
                    
                    // Each marker is a copy of the hidden HelperIncedent template inside that
                    // team's events row. It is activated after its time is set.
                    matchEventTemp = Instantiate(HelperIncident1, matchEventsContainer1.transform, false);
                    matchEventTemp.transform.GetComponent<Image>().sprite = goalIcon;
                    
                    break;
                case (int)MatchEventType.Injury:
                   matchEventTemp = Instantiate(HelperIncident1, matchEventsContainer1.transform, false);
                   matchEventTemp.transform.GetComponent<Image>().sprite = injuryIcon;                   
                   
                    break;
                case (int)MatchEventType.YellowCard:
                    matchEventTemp = Instantiate(HelperIncident1, matchEventsContainer1.transform, false);
                    matchEventTemp.transform.GetComponent<Image>().sprite = yellowCardIcon;
                    
                    break;
                case (int)MatchEventType.RedCard:
                    matchEventTemp = Instantiate(HelperIncident1, matchEventsContainer1.transform, false);
                    matchEventTemp.transform.GetComponent<Image>().sprite = redCardIcon;
                    
                    break;
                case (int)MatchEventType.Sub:
                     matchEventTemp = Instantiate(HelperIncident1, matchEventsContainer1.transform, false);
                     matchEventTemp.transform.GetComponent<Image>().sprite = subIcon;
                    
                    break;
            }

            timelineMarkers.Add(matchEventTemp);
            matchEventTemp.transform.Find("IncedentTime").GetComponent<Text>().text = eventTime.ToString();
            matchEventTemp.SetActive(true);

            float parentWidth = matchEventsContainer1.GetComponent<RectTransform>().rect.width;
            Vector3 pos = ((RectTransform)matchEventTemp.transform).localPosition;
            // Maps minutes 0 to matchLength onto x from -width/2 to +width/2. Example: width 600
            // in a 90-minute match puts minute 45 at 0 and minute 90 at 300.
            float newXPos = parentWidth / matchLength * eventTime - parentWidth / 2;
            ((RectTransform)matchEventTemp.transform).localPosition = new Vector3(newXPos, pos.y, pos.z);

            // Sets player info on click
            GameObject eventDetails = matchEventTemp.transform.Find("EventDetail").gameObject;
            eventDetails.transform.Find("NAME").GetComponent<Text>().text = Player.GetName(playerid, false);
            // Clicking closes any other open detail panel and then toggles this one. Only a panel
            // left open is recorded, so activePlayers holds at most that one.
            matchEventTemp.transform.GetComponent<Button>().onClick.AddListener(delegate ()
                {
                   foreach (var activePlayer in activePlayers)
                    {
                        if (activePlayer != eventDetails)
                        {
                            activePlayer.SetActive(false);
                        }
                    }
                    activePlayers.Clear();
                    
                    eventDetails.gameObject.SetActive(!eventDetails.activeSelf);   

                    if (eventDetails.activeSelf)
                    {
                        activePlayers.Add(eventDetails);
                    }
                });


            // Desktop adds an EventTrigger so hovering runs the same toggle as a click.
            if (Game.isDesktop)
            {
                EventTrigger.Entry entry = new EventTrigger.Entry();
                entry.eventID = EventTriggerType.PointerEnter;
                entry.callback.AddListener((eventData) =>
                {
                    foreach (var activePlayer in activePlayers)
                    {
                        if (activePlayer != eventDetails)
                        {
                            activePlayer.SetActive(false);
                        }
                    }
                    activePlayers.Clear();

                    eventDetails.gameObject.SetActive(!eventDetails.activeSelf);

                    if (eventDetails.activeSelf)
                    {
                        activePlayers.Add(eventDetails);
                    }
                });
                Button EventButton = matchEventTemp.transform.GetComponent<Button>();

                matchEventTemp.AddComponent<EventTrigger>().triggers.Add(entry);

                
                GameObject _hometeamtattab = HeaderTabs.transform.Find("HomeTeamTab").gameObject;
                GameObject _awayteamtab = HeaderTabs.transform.Find("AwayTeamTab").gameObject;
                GameObject _matchstasttab = HeaderTabs.transform.Find("MatchstatsTab").gameObject;

                // Each marker adds its own listener to every tab button so that switching tabs
                // closes its detail panel. These listeners build up with every marker drawn.
                HeaderTabs.transform.Find("HomeTeamTab").GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    eventDetails.gameObject.SetActive(false);

                });
                HeaderTabs.transform.Find("AwayTeamTab").GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    eventDetails.gameObject.SetActive(false);

                });
                HeaderTabs.transform.Find("MatchstatsTab").GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    eventDetails.gameObject.SetActive(false);

                });
            }
           

            // Non-desktop builds also close the panel when the game canvas button is clicked. Each
            // marker adds a new EventTrigger component to each tab that closes its panel on
            // pointer enter.
            if (!Game.isDesktop)
            {
                GameObject _hometeamtattab = HeaderTabs.transform.Find("HomeTeamTab").gameObject;
                GameObject _awayteamtab = HeaderTabs.transform.Find("AwayTeamTab").gameObject;
                GameObject _matchstasttab = HeaderTabs.transform.Find("MatchstatsTab").gameObject;


                HeaderTabs.transform.Find("HomeTeamTab").GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    eventDetails.gameObject.SetActive(false);

                });
                HeaderTabs.transform.Find("AwayTeamTab").GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    eventDetails.gameObject.SetActive(false);

                });
                HeaderTabs.transform.Find("MatchstatsTab").GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    eventDetails.gameObject.SetActive(false);

                });

                gameCanvasDesktop.GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    eventDetails.gameObject.SetActive(false);

                });


                EventTrigger.Entry homeTeamTabEntry = new EventTrigger.Entry();
                homeTeamTabEntry.eventID = EventTriggerType.PointerEnter;
                homeTeamTabEntry.callback.AddListener((eventData) =>
                {
                    eventDetails.gameObject.SetActive(false);
                });

                _hometeamtattab.GetComponent<Button>();

                EventTrigger HomeButtonTrigger = _hometeamtattab.AddComponent<EventTrigger>();

                HomeButtonTrigger.triggers.Add(homeTeamTabEntry);

                EventTrigger.Entry awayTeamTabEntry = new EventTrigger.Entry();
                awayTeamTabEntry.eventID = EventTriggerType.PointerEnter;
                awayTeamTabEntry.callback.AddListener((eventData) =>
                {
                    eventDetails.gameObject.SetActive(false);
                });

                _awayteamtab.GetComponent<Button>();
                EventTrigger AwayButtonTrigger = _awayteamtab.AddComponent<EventTrigger>();

                AwayButtonTrigger.triggers.Add(awayTeamTabEntry);

                EventTrigger.Entry matchStatsTabEntry = new EventTrigger.Entry();
                matchStatsTabEntry.eventID = EventTriggerType.PointerEnter;
                matchStatsTabEntry.callback.AddListener((eventData) =>
                {
                    eventDetails.gameObject.SetActive(false);
                });

                _matchstasttab.GetComponent<Button>();

                EventTrigger MathcStatsButtonTrigger = _matchstasttab.AddComponent<EventTrigger>();

                MathcStatsButtonTrigger.triggers.Add(matchStatsTabEntry);
            }
        }
        // For extra time, the half-time label moves to minute 45 and the ET label to minute 90 on
        // the 120-minute scale. Example at width 600: HT goes to -75 and ET to 150. Without extra
        // time both stay where the scene put them.
        if (isExtraTime) {
            GameObject ET = timelineContainer.transform.Find("Timeline/ET").gameObject;
            GameObject HT = timelineContainer.transform.Find("Timeline/HT").gameObject;
            float parentWidth = timelineContainer.transform.Find("Timeline").GetComponent<RectTransform>().rect.width;

            Vector3 pos = ((RectTransform)HT.GetComponent<RectTransform>()).localPosition;
            float newXPos = parentWidth / matchLength * 45 - parentWidth / 2;
            ((RectTransform)HT.GetComponent<RectTransform>()).localPosition = new Vector3(newXPos, pos.y, pos.z);

            pos = ((RectTransform)ET.GetComponent<RectTransform>()).localPosition;
            newXPos = parentWidth / matchLength * 90 - parentWidth / 2;
            ((RectTransform)ET.GetComponent<RectTransform>()).localPosition = new Vector3(newXPos, pos.y, pos.z);
            ET.SetActive(true);
        }
        
        yield return null;
    }

    private void DrawMatchEvents(Fixture fixture)
    {
        int playerid = 0;
        int assistplayerid = 0;
       
        for (int i = 0; i < matchEvents.Count; i++)
        {
            int eventTime = matchEvents[i][0];
            int eventType = matchEvents[i][1];
            int index = matchEvents[i][2];

            bool isHomeTeam = false;

            switch (eventType)
            {
                case (int)MatchEventType.Goal:
                    playerid = fixture.goal[index].playerid;
                    break;
                case (int)MatchEventType.Assist:
                    assistplayerid = fixture.assist[index].playerid;
                    continue;
                case (int)MatchEventType.Injury:
                    playerid = fixture.injury[index].playerid;
                    break;

                case (int)MatchEventType.YellowCard:
                    playerid = fixture.yellow[index].playerid;
                    break;

                case (int)MatchEventType.RedCard:
                    playerid = fixture.red[index].playerid;
                    break;

                case (int)MatchEventType.Sub:
                    playerid = fixture.sub[index].playeronid;
                    assistplayerid = fixture.sub[index].playeroffid;
                    break;

                default:
                    continue;
            }

            MatchReportTeam isHomeTeam2 = (homePlayers.ContainsKey(playerid) == true) ? MatchReportTeam.Home : MatchReportTeam.Away;
            isHomeTeam = (isHomeTeam2 == MatchReportTeam.Home) ? true : false;

            GameObject matchEventTemp;

            switch (eventType)
            {

                case (int)MatchEventType.Goal:
                default:
                    if (assistplayerid > 0)
                    {
                        matchEventTemp = Instantiate(isHomeTeam ? homeGoalRow : awayGoalRow, matchEventsContainer.transform, false);
                        matchEventTemp.transform.GetChild(0).Find("Image2").GetComponent<Image>().sprite = assistIcon;
                        matchEventTemp.transform.GetChild(0).Find("Player2").GetComponent<Text>().text = Player.GetName(assistplayerid, false);
                    }
                    else
                    {
                        matchEventTemp = Instantiate(isHomeTeam? homeEventRow : awayEventRow, matchEventsContainer.transform, false);
                    }
                    matchEventTemp.transform.GetChild(0).Find("Image1").GetComponent<Image>().sprite = goalIcon;
                    matchEventTemp.transform.GetChild(0).Find("Player1").GetComponent<Text>().text = Player.GetName(playerid, false);

                    break;
                case (int)MatchEventType.Injury:
                    matchEventTemp = Instantiate(isHomeTeam? homeEventRow : awayEventRow, matchEventsContainer.transform, false);
                    matchEventTemp.transform.GetChild(0).Find("Image1").GetComponent<Image>().sprite = injuryIcon;
                    matchEventTemp.transform.GetChild(0).Find("Player1").GetComponent<Text>().text = Player.GetName(playerid, false);
                    break;
                case (int)MatchEventType.YellowCard:
                    matchEventTemp = Instantiate(isHomeTeam? homeEventRow : awayEventRow, matchEventsContainer.transform, false);
                    matchEventTemp.transform.GetChild(0).Find("Image1").GetComponent<Image>().sprite = yellowCardIcon;
                    matchEventTemp.transform.GetChild(0).Find("Player1").GetComponent<Text>().text = Player.GetName(playerid, false);
                    break;
                case (int)MatchEventType.RedCard:
                    matchEventTemp = Instantiate(isHomeTeam ? homeEventRow : awayEventRow, matchEventsContainer.transform, false);
                    matchEventTemp.transform.GetChild(0).Find("Image1").GetComponent<Image>().sprite = redCardIcon;
                    matchEventTemp.transform.GetChild(0).Find("Player1").GetComponent<Text>().text = Player.GetName(playerid, false);
                    break;
                case (int)MatchEventType.Sub:
                    matchEventTemp = Instantiate(isHomeTeam ? homeSubRow : awaySubRow, matchEventsContainer.transform, false);
                    matchEventTemp.transform.GetChild(0).Find("Player1").GetComponent<Text>().text = Player.GetName(playerid, false);
                    matchEventTemp.transform.GetChild(0).Find("Player2").GetComponent<Text>().text = Player.GetName(assistplayerid, false);
                    break;
            }

            matchEventTemp.transform.GetChild(0).Find("Time").GetComponent<Text>().text = eventTime.ToString();
            matchEventTemp.SetActive(true);
            if (eventType == (int)MatchEventType.Goal)
            {
                assistplayerid = 0;
            }
        }
    }

    /// <summary>
    /// Switches the match facts block inside the stats page. It is on only for
    /// MatchReportTabs.MatchStats.
    /// </summary>
    private void ShowTab(MatchReportTabs tab)
    {
        // Tabs in the match stats tab
        if (tab == MatchReportTabs.MatchStats)
            MatchStats.transform.Find("MatchFactscontents").gameObject.SetActive(true);
        else
            MatchStats.transform.Find("MatchFactscontents").gameObject.SetActive(false);
    }

    /// <summary>
    /// Rebuilds all per-fixture state from scratch: both player dictionaries, formation lists and
    /// the event list. Each event is also attached to the list of the player it belongs to, which
    /// DrawLineup later counts.
    /// </summary>
    private void FillFixtureData(Fixture fixture)
    {
        homePlayers = new Dictionary<int, MatchReportPlayer>();
        awayPlayers = new Dictionary<int, MatchReportPlayer>();

        homeFormations = new List<Formation>();
        awayFormations = new List<Formation>();

        matchEvents = new List<int[]>();

        homeClubID = fixture.clubid[0];
        awayClubID = fixture.clubid[1];

        // Formation records whose club is not the home club all go to the away list.
        for (int i = 0; i < fixture.formation.Length; i++)
        {
            if (fixture.formation[i].clubid == homeClubID)
            {
                homeFormations.Add(fixture.formation[i]);
            }
            else
            {
                awayFormations.Add(fixture.formation[i]);
            }
        }

        // Home and away player arrays are walked with the home array's length, so the away arrays
        // must be at least as long. A repeated id overwrites its earlier entry.
        for (int i = 0; i < fixture.tm1_playerid.Length; i++)
        {
            int tm1_playerid = fixture.tm1_playerid[i];
            int tm1_performance = fixture.tm1_performance[i];
            int tm1_timeStarted = fixture.tm1_timestarted[i];
            int tm1_timeFinished = fixture.tm1_timefinished[i];

            int tm2_playerid = fixture.tm2_playerid[i];
            int tm2_performance = fixture.tm2_performance[i];
            int tm2_timeStarted = fixture.tm2_timestarted[i];
            int tm2_timeFinished = fixture.tm2_timefinished[i];

            homePlayers[tm1_playerid] = new MatchReportPlayer
            {
                playerID = tm1_playerid,
                performance = tm1_performance,
                timeStarted = tm1_timeStarted,
                timeFinished = tm1_timeFinished
            };

            awayPlayers[tm2_playerid] = new MatchReportPlayer
            {
                playerID = tm2_playerid,
                performance = tm2_performance,
                timeStarted = tm2_timeStarted,
                timeFinished = tm2_timeFinished
            };
        }

        // Goals, assists, injuries and cards all follow one pattern: add a {minute, type, index}
        // entry, then attach the record to the scorer's home entry or else the away one. A player
        // in neither dictionary makes the away lookup throw.
        for (int i = 0; i < fixture.goal.Count; i++)
        {
            matchEvents.Add(new int[3] { fixture.goal[i].time, (int)MatchEventType.Goal, i });

            int goalPlayerID = fixture.goal[i].playerid;
            if (homePlayers.ContainsKey(goalPlayerID))
            {
                homePlayers[goalPlayerID].goals.Add(fixture.goal[i]);
            }
            else
            {
                awayPlayers[goalPlayerID].goals.Add(fixture.goal[i]);
            }
        }

        for (int i = 0; i < fixture.assist.Count; i++)
        {
            matchEvents.Add(new int[3] { fixture.assist[i].time, (int)MatchEventType.Assist, i});

            int assistPlayerID = fixture.assist[i].playerid;
            if (homePlayers.ContainsKey(assistPlayerID))
            {
                homePlayers[assistPlayerID].assists.Add(fixture.assist[i]);
            }
            else
            {
                awayPlayers[assistPlayerID].assists.Add(fixture.assist[i]);
            }
        }

        for (int i = 0; i < fixture.injury.Count; i++)
        {
            matchEvents.Add(new int[3] { fixture.injury[i].time, (int)MatchEventType.Injury, i });

            int injuredPlayerID = fixture.injury[i].playerid;

            if (homePlayers.ContainsKey(injuredPlayerID))
            {
                homePlayers[injuredPlayerID].injuries.Add(fixture.injury[i]);
            }
            else
            {
                awayPlayers[injuredPlayerID].injuries.Add(fixture.injury[i]);
            }
        }

        for (int i = 0; i < fixture.yellow.Count; i++)
        {
            matchEvents.Add(new int[3] { fixture.yellow[i].time, (int)MatchEventType.YellowCard, i });

            int yellowPlayerID = fixture.yellow[i].playerid;

            if (homePlayers.ContainsKey(yellowPlayerID))
            {
                homePlayers[yellowPlayerID].yellow.Add(fixture.yellow[i]);
            }
            else
            {
                awayPlayers[yellowPlayerID].yellow.Add(fixture.yellow[i]);
            }
        }

        for (int i = 0; i < fixture.red.Count; i++)
        {
            matchEvents.Add(new int[3] { fixture.red[i].time, (int)MatchEventType.RedCard, i });

            int redPlayerID = fixture.red[i].playerid;

            if (homePlayers.ContainsKey(redPlayerID))
            {
                homePlayers[redPlayerID].red.Add(fixture.red[i]);
            }
            else
            {
                awayPlayers[redPlayerID].red.Add(fixture.red[i]);
            }
        }

        // A substitution record is attached to both the player coming on and the player going off,
        // in the dictionary chosen by the player coming on. Both must be in the same team's
        // dictionary.
        for (int i = 0; i < fixture.sub.Count; i++)
        {
            matchEvents.Add(new int[3] { fixture.sub[i].time, (int)MatchEventType.Sub, i });

            int subPlayerOnID = fixture.sub[i].playeronid;
            int subPlayerOffID = fixture.sub[i].playeroffid;

            if (homePlayers.ContainsKey(subPlayerOnID))
            {
                homePlayers[subPlayerOnID].sub.Add(fixture.sub[i]);
                homePlayers[subPlayerOffID].sub.Add(fixture.sub[i]);
            }
            else
            {
                awayPlayers[subPlayerOnID].sub.Add(fixture.sub[i]);
                awayPlayers[subPlayerOffID].sub.Add(fixture.sub[i]);
            }
        }

        // Sort events by time AND type
        matchEvents.Sort((a, b) =>
        {
            // Sorts by descending minute, and by descending type value within the same minute.
            // Example: goal at 30, yellow at 70 and sub at 70 are ordered sub 70, yellow 70, goal
            // 30.
            if (b[0] < a[0]) return -1;
            else if (b[0] > a[0]) return 1;
            else
                return b[1] - a[1];
        });
    }

    /// <summary>
    /// Activates exactly one page for ids 1, 2 or 3. Any other value hides all three.
    /// </summary>
    private void ShowMatchReportTab(int TabToShow)
    {

        MatchStats.SetActive(TabToShow == MATCH_STATS_TAB);
        awayTeamStats.SetActive(TabToShow == AWAY_STATS_TAB);
        homeTeamStats.SetActive(TabToShow == HOME_STATS_TAB);
    }

}
