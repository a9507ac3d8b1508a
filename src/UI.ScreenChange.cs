/*
 * Switches the visible game screen and prepares everything around it. ChangeScreen creates a
 * screen the first time it is asked for, shows it, and hides every other registered screen except
 * the debug panel. It then calls OverlaySpecifics to set the title, back button, bars and second
 * side-bar tab group, and ScreenSpecifics to draw the screen's content from the opts object. After
 * that it resets mobile tabs, pushes onto the navigation stack unless a back press is in progress,
 * and advances the tutorial. Screens, bottom bars and side-bar tab groups live in static
 * dictionaries shared by every UI instance, and the ScreenStackOpts classes carry per-screen
 * arguments through opts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System;
using System.Linq;
using TMPro;

public partial class UI : MonoBehaviour
{
	/// <summary>
	/// Keyed by the Constants screen ids. ChangeScreen relies on these keys being
	/// non-negative.
	/// </summary>
	public static Dictionary<int, GameObject> screens = new Dictionary<int, GameObject>();
	/// <summary>
	/// Bottom bars by bar id. ChangeBottomBar shows at most one of them, and
	/// setUnmanagedClubBottomBarOnclicks indexes the unmanaged club bar directly, so that key must
	/// be registered before it runs or the indexer throws.
	/// </summary>
	public static Dictionary<Constants.ScreenBottomBars, GameObject> bottomBars = new Dictionary<Constants.ScreenBottomBars, GameObject>();
	/// <summary>
	/// Second side-bar tab groups. ScreenSpecifics indexes this with currentSideBar on mobile, and
	/// HideSideBarTabsForOutsideClub indexes it with OppClubTabs, so those entries must exist
	/// before those calls.
	/// </summary>
	public static Dictionary<SecondSideBars, GameObject> secondSideBars = new Dictionary<SecondSideBars, GameObject>();

    /// <summary>
    /// Tab groups that can fill the second side bar; OverlaySpecifics maps each screen id to one of
    /// these, or to null, through ToggleSideBarTabs.
    /// </summary>
    public enum SecondSideBars
	{
        ClubTabs,
        FacilitiesTabs,
        CompTabs,
        TransferTabs,
        ShopTabs,
        SettingsTab,
        SearchTabs,
        OppClubTabs,
        CommunityTabs
    }

    static bool isFirstDraw = true;

    /// <summary>
    /// Makes screenID the only visible screen and redraws it. opts goes to ScreenSpecifics and onto
    /// the stack, and its expected type depends on the screen: a SquadScreenStackOpts for the
    /// unmanaged squad, a plain int club id for the unmanaged schedule, and so on. backBtnPressed
    /// is read throughout and cleared at the end, so a back navigation sets it before calling in.
    /// </summary>
    public void ChangeScreen(int screenID, object opts)
    {

        // While debug tools are processing, only the current screen id is recorded; nothing is
        // created, shown or hidden, and the stack is left unchanged.
        if (Game.instance.DEBUG_TOOLS_PROCESSING)
        {
            UI.instance.g_currentscreen = screenID;
            return;
        }

        if (!screens.ContainsKey(screenID))
        {
            // Screens are created lazily. Later lines index screens[screenID] directly, so this
            // call must leave an entry under that key.
            CreateScreen(screenID);
        }

        // Walks every integer from 0 up to the largest key and skips the gaps, which is why keys
        // must be non-negative. With keys {0, 3, 7}, screen runs from 0 to 7 and only 0, 3 and 7
        // are touched. Max throws on an empty collection, so screens must hold at least one entry
        // here.
        for (int screen = 0; screen <= screens.Keys.Max(); screen++)
        {
            if (screens.ContainsKey(screen))
            {
                if (screen == screenID)
                {
                    // A target that is already visible is left alone, so selecting the current
                    // screen again plays no slide transition.
                    if (!screens[screen].activeSelf)
                    {
                        screens[screen].SetActive(true);
                        if (!Game.isDesktop)
                        {
                            // On mobile, the match report and both stadium screens appear without
                            // a transition; every other screen is slid in by
                            // SlideScreenTransition.
                            switch (screenID)
                            {
                                case Constants.MATCH_REPORT_SCREEEN:
                                case Constants.STADIUM_SCREEN:
                                case Constants.UNMANAGED_STADIUM_SCREEN:
                                    break;
                                default:
                                    StartCoroutine(SlideScreenTransition(screens[screen], screenID));
                                    break;
                            }

                        }
                    }
                }
                // hide all the other screens so only this once shows
                else if (screen != Constants.DEBUG_TOOLS_PANEL)
                {
                    // The debug tools panel is exempt from hiding and keeps whatever active state
                    // it had.
                    if (screens[screen].activeSelf)
                        screens[screen].SetActive(false);
                }
            }
        }

        // OverlaySpecifics runs first so the title, back button and side-bar tab group are in
        // place before ScreenSpecifics draws content and selects a tab through
        // secondSideBars[currentSideBar].
        OverlaySpecifics(screenID);
        ScreenSpecifics(screenID, opts);


        if (Game.isDesktop)
        {
            // Desktop only: the facilities notification blobs are refreshed on every screen
            // change.
            UpdateFacilitiesBlobs();
        }


        //Dumb Set tab to default
        var tabs = screens[screenID].GetComponentInChildren<TabsBlue>(true);
        // On mobile, invoking the default tab's onClick runs its listeners, so a screen containing
        // a TabsBlue reopens on its default tab. The search includes inactive children.
        if (tabs != null && !Game.isDesktop)
        {
            tabs.defaultTab.GetComponent<Button>().onClick.Invoke();
        }

        // Forward navigation to the club overview empties the stack, so the overview becomes the
        // bottom entry once AddToStack runs below.
        if (screenID == Constants.CLUB_OVERVIEW_SCREEN && !backBtnPressed)
        {
            ClearStack();
        }

        // A back press skips the push, so returning to a screen does not add it to the stack
        // again.
        if (!backBtnPressed)
        {
            AddToStack(screenID, opts);
        }

        // This is assigned after ScreenSpecifics and the stack logic, so code run above still sees
        // the previous screen id in g_currentscreen.
        UI.instance.g_currentscreen = screenID;
        // ShowHideSidebar runs only while menuShown is true, so a change made with the menu open
        // also toggles the sidebar.
        if (menuShown)
        {
            StartCoroutine(ShowHideSidebar());
        }

        // Clean up tutorial overlay if we have one..
        if (!Game.instance.ReturningFromMatchday && Game.instance.tutorial.getEnableTutorial() && !Game.instance.tutorial.getSkipMatch() && Tutorial.waitForScreen == true && Tutorial.screenIDForNextStage == screenID)
        {
            // The tutorial advances only when every condition holds: not returning from matchday,
            // tutorial enabled, match not skipped, and the tutorial waiting for exactly this
            // screen id.
            Game.instance.tutorial.GotoNextStage();
        }

        // The flag is cleared last so the whole change, including ScreenSpecifics and the stack
        // checks, sees the value the caller set.
        backBtnPressed = false;
    }

    /// <summary>
    /// Coroutine that moves screen left by its own rect width over about 0.3 seconds. time grows by
    /// deltaTime / 0.3 each frame, so at 60 fps each step adds about 0.056 and the loop ends after
    /// roughly 18 frames. Vector3.Lerp clamps t to 1, so the final frame lands exactly on newPos
    /// even when time overshoots.
    /// </summary>
    public IEnumerator SlideScreen(GameObject screen)
    {
        float width = screen.GetComponent<RectTransform>().rect.width;

        Vector3 orginalPos = screen.transform.localPosition;

        // The target keeps y and sets z to 0. A screen 400 units wide starting at x = 0 ends at x
        // = -400.
        Vector3 newPos = new Vector3(screen.transform.localPosition.x - width, screen.transform.localPosition.y, 0);

        float time = 0;
        while (time < 1f)
        {
            time += Time.deltaTime / 0.3f;

            screen.transform.localPosition = Vector3.Lerp(orginalPos, newPos, time);

            // Yielding until the end of the frame gives one movement step per rendered frame.
            yield return new WaitForEndOfFrame();
        }
    }

    public void ReadMessage(int messageId)
    {
    }

    /// <summary>
    /// Opens the player profile as a modal through ModalController; this method itself does not
    /// change the current screen or the stack.
    /// </summary>
    public void ShowPlayerPage(int playerID)
    {
        ModalController.Instance().ShowPlayerProfileModal(playerID);
    }

    /// <summary>
    /// Shows the squad of clubID. The managed club at index 0 goes to the ordinary squad screen.
    /// Any other club goes to the unmanaged squad screen, after the opposition side-bar tabs are
    /// rewired to point at that club.
    /// </summary>
    public void DrawClubScreen(int clubID)
    {
        if (clubID == Game.instance.ManagedClub[0].ClubID) // n.b. we are using 0 (our club) to draw the new screen - rely on the topbar being correct, or logos won't show where needed.
        {
            ChangeScreen(Constants.SQUAD_SCREEN);
        }
        else
        {
            // oppClubID is shared with the tab listeners below and with the bottom-bar listeners,
            // which read it when clicked rather than when they are added.
            oppClubID = clubID;

            Button SquadTab = overlayCanvas.transform.Find("SideBar/OppClubTabs/SquadTab").GetComponent<Button>();
            // Clearing before AddListener keeps one runtime listener per tab; without it, each
            // visit would add another handler and one click would change screen several times.
            SquadTab.onClick.RemoveAllListeners();
            // This lambda captures the clubID argument, while the schedule, transfers and stadium
            // lambdas read oppClubID at click time.
            SquadTab.onClick.AddListener(() =>
            {
                SquadScreenStackOpts stackOpts = new SquadScreenStackOpts();
                stackOpts.clubID = clubID;
                ChangeScreen(Constants.UNMANAGED_SQUAD_SCREEN, stackOpts);
            });

            Button ScheduleTab = overlayCanvas.transform.Find("SideBar/OppClubTabs/ScheduleTab").GetComponent<Button>();
            ScheduleTab.onClick.RemoveAllListeners();
            ScheduleTab.onClick.AddListener(() =>
            {
                ChangeScreen(Constants.UNMANAGED_SCHEDULE_SCREEN, oppClubID);
            });

            Button ClubTransfersTab = overlayCanvas.transform.Find("SideBar/OppClubTabs/ClubTransfersTab").GetComponent<Button>();
            ClubTransfersTab.onClick.RemoveAllListeners();
            ClubTransfersTab.onClick.AddListener(() =>
            {
                ChangeScreen(Constants.UNMANAGED_TRANSFERS_SCREEN, oppClubID);
            });


            // Unlike the other three tabs, this one is found through sideBar rather than
            // overlayCanvas.
            Button StadiumTab = sideBar.transform.Find("OppClubTabs/StadiumTab").GetComponent<Button>();
            StadiumTab.onClick.RemoveAllListeners();
            StadiumTab.onClick.AddListener(() =>
            {
                StadiumScreenStackOpts stackOpts = new StadiumScreenStackOpts();
                stackOpts.clubID = oppClubID;
                ChangeScreen(Constants.UNMANAGED_STADIUM_SCREEN, stackOpts);
            });

            // The transfers tab is hidden here. HideSideBarTabsForOutsideClub, reached through
            // OverlaySpecifics during the ChangeScreen below, turns it back on for clubs whose
            // association is among the chosen countries.
            ClubTransfersTab.gameObject.SetActive(false);

            ChangeScreen(Constants.UNMANAGED_SQUAD_SCREEN, new SquadScreenStackOpts { clubID = clubID });
        }
    }

    /// <summary>
    /// Draws the content of screenID from opts and, on mobile, highlights the matching tab in the
    /// current second side bar. opts is cast to the type each case expects, so a wrong type throws
    /// InvalidCastException. clubID starts as the managed club and is replaced by the viewed club
    /// in the unmanaged squad and stadium cases; it then decides which club the top bar shows.
    /// </summary>
    public void ScreenSpecifics(int screenID, object opts)
    {
        int clubID = Game.instance.ManagedClub[0].ClubID;

        switch (screenID)
        {
            // opts holds a ManagerScreen.ScreenTypes. With null opts nothing is drawn.
            case Constants.MANAGER_SCREEN:
                if (!Game.isDesktop)
                {
                    if (opts != null)
                    {
                        ManagerScreen.ScreenTypes screenType = (ManagerScreen.ScreenTypes)opts;
                        managerScreen.DrawManagerScreen(screenType);

                        if (!Game.isDesktop)
                        {
                            secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(6);
                        }
                    }
                }
                else
                {
                    if (opts != null)
                    {
                        ManagerScreen.ScreenTypes screenType = (ManagerScreen.ScreenTypes)opts;
                        managerScreen.DrawManagerScreen(screenType);

                        if (!Game.isDesktop)
                        {
                            secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(5);
                        }
                    }
                }
                break;
            // opts is a ShopScreen.ScreenTypes whose numeric value also serves as the tab index,
            // so the enum order must match the tab order.
            case Constants.SHOP_SCREEN:
                if (opts != null)
                {
                    ShopScreen.ScreenTypes screenType = (ShopScreen.ScreenTypes)opts;
                    shopScreen.DrawShopScreen(screenType);
                    if (!Game.isDesktop)
                    {
                        secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex((int)screenType);
                    }
                }
                #region VisitedScreen Fns + Screen Specifics
                // Each analytics event is sent once per install: its PlayerPrefs key is checked
                // before sending and written after. Null opts counts as a plain shop visit.
                if (opts != null && (ShopScreen.ScreenTypes)opts == ShopScreen.ScreenTypes.Spotlight)
                {
                    if (!PlayerPrefs.HasKey("prefanalyticsvisitedshopspotlight"))
                    {
                        AppsFlyerPluginWrapper.TrackEvent("VisitedShopSpotlight", "true");
                        Analytics.CustomEvent("VisitedShopSpotlight");
                        PlayerPrefs.SetInt("prefanalyticsvisitedshopspotlight", 1);
                    }
                }
                else
                {
                    if (!PlayerPrefs.HasKey("prefanalyticsvisitedshop"))
                    {
                        AppsFlyerPluginWrapper.TrackEvent("VisitedShop", "true");
                        Analytics.CustomEvent("VisitedShop");
                        PlayerPrefs.SetInt("prefanalyticsvisitedshop", 1);
                    }
                }
                #endregion
                break;
            // As in the shop case, the TransferScreen.ScreenTypes value doubles as the tab index.
            case Constants.TRANSFER_SCREEN:
                if (opts != null)
                {
                    TransferScreen.ScreenTypes screenType = (TransferScreen.ScreenTypes)opts;
                    transferScreen.drawScreen(screenType);
                    if (!Game.isDesktop)
                    {
                        secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex((int)screenType);
                    }
                }
                break;
            case Constants.FACILITIES_OVERVIEW_SCREEN:
                faciltiiesOverviewScreen.DrawFacilitiesOverviewScreen();
                if (!Game.isDesktop)
                {
                    secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(0);
                }
                // The first facilities visit is logged once, guarded by its own PlayerPrefs key.
                if (!PlayerPrefs.HasKey("prefanalyticsvisitedfacilities"))
                {
                    AppsFlyerPluginWrapper.TrackEvent("VisitedFacilities", "true");
                    Analytics.CustomEvent("VisitedFacilities");
                    PlayerPrefs.SetInt("prefanalyticsvisitedfacilities", 1);
                }
                break;
            case Constants.TRAINING_SCREEN:
                trainingScreen.RedrawAllUnlockedUnlockables();
                if (!Game.isDesktop) { secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(1); }
                
                // Without opts the training screen opens sub-screen 2; a FacilityScreenStackOpts
                // replaces that with forceScreen.
                if (opts != null)
                {
                    FacilityScreenStackOpts facilityScreenStackOpts = (FacilityScreenStackOpts)opts;
                    trainingScreen.switchScreens(facilityScreenStackOpts.forceScreen);

                }
                else
                {
                    trainingScreen.switchScreens(2);
                }

                break;
            case Constants.SCOUT_SCREEN:
                if (!Game.isDesktop) { secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(2); }

                // Same rule as training: forceScreen from opts, or sub-screen 2 when opts is null.
                if (opts != null)
                {
                    FacilityScreenStackOpts facilityScreenStackOpts = (FacilityScreenStackOpts)opts;
                    scoutScreen.switchScreens(facilityScreenStackOpts.forceScreen);

                }
                else
                {
                    scoutScreen.switchScreens(2);
                }
                break;

            case Constants.STADIUM_SCREEN:
                if (!Game.isDesktop) { secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(3); }

                // The stadium defaults to sub-screen 1, unlike training, scout and youth, which
                // default to 2.
                if (opts != null)
                {
                    FacilityScreenStackOpts facilityScreenStackOpts = (FacilityScreenStackOpts)opts;
                    stadiumScreen.SwitchScreens(facilityScreenStackOpts.forceScreen);

                }
                else
                {
                    stadiumScreen.SwitchScreens(1);
                }

                // This overwrites the translated title that OverlaySpecifics set earlier with the
                // managed club's stadium name.
                topBar.transform.Find("PageName").GetComponent<Text>().text = StadiumData.GetName(Club.GetStadiumDataID(clubID));

                // Both components are looked up including inactive children and used without a
                // null check, so the stadium screen must contain them.
                StadiumBuilderModel stadiumBuilderModel = stadiumScreen.GetComponentInChildren<StadiumBuilderModel>(true);
                StadiumBuilder stadiumBuilder = stadiumScreen.GetComponentInChildren<StadiumBuilder>(true);

                //if was in editmode then toggle out of it before redrawing
                if (stadiumBuilderModel.inEditMode)
                {
                    stadiumBuilder.ToggleEditScreen();
                }
                //Hide this as well
                stadiumBuilderModel.HideStadiumPartPickerModal();

                //Regenerate Club Shell
                if (stadiumScreen.GetComponentInChildren<StadiumGenerator>(true) != null)
                {
                    stadiumScreen.GetComponentInChildren<StadiumGenerator>(true).GenerateStadium(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID, false, true);
                }

                stadiumScreen.drawStadiumScreen();
                break;
            case Constants.YOUTH_SCREEN:
                youthScreen.RedrawAllUnlockedUnlockables();
                if (!Game.isDesktop) { secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(4); }

                // Youth follows the same rule: forceScreen from opts, otherwise sub-screen 2.
                if (opts != null)
                {
                    FacilityScreenStackOpts facilityScreenStackOpts = (FacilityScreenStackOpts)opts;
                    youthScreen.SwitchScreens(facilityScreenStackOpts.forceScreen);

                }
                else
                {
                    youthScreen.SwitchScreens(2);
                }
                break;
            case Constants.MEDICAL_SCREEN:
                medicalScreen.RedrawAllUnlockedUnlockables();
                break;
            case Constants.MATCHDAY_RESULTS_SCREEN:
                // Without opts nothing is drawn, and the screen keeps whatever it showed before.
                if (opts != null)
                {
                    MatchdayResultsFixturesScreenStackOpts matchdayResultsFixturesScreenStackOpts = (MatchdayResultsFixturesScreenStackOpts)opts;

                    matchdayResultsFixturesScreen.drawMatchdayFixtures(matchdayResultsFixturesScreenStackOpts);
                }
                break;
            case Constants.CONTINENTAL_COMP_SCREEN:
                ContinentalCompScreenStackOpts continentalCompScreenStackOpts = (ContinentalCompScreenStackOpts)opts;
                if (opts != null)
                {
                    continentalCompScreen.drawContinentalCompScreen(continentalCompScreenStackOpts.CompID);

                    // Turns the competition id into its position in g_continentalCompetitions
                    // enumeration order, and the tab is then found by name. With ids enumerated as
                    // 12, 15, 20 and CompID 15, the loop breaks at compNumLocal 1 and selects
                    // ContinentalCup1.
                    int compNumLocal = 0;
                    foreach (var comp in Game.instance.g_continentalCompetitions.Values)
                    {
                        if (comp.competitionid == continentalCompScreenStackOpts.CompID) { break; }
                        compNumLocal += 1;
                    }

                    // highlight the selected tab
                    if (!Game.isDesktop) { secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelected(secondSideBars[currentSideBar].transform.Find("ContinentalCup" + compNumLocal).gameObject); }
                }

                break;
            case Constants.CLUB_INBOX_SCREEN:
                inboxScreen.DrawInbox();
                break;
            case Constants.INBOX_CONTENT_SCREEN:

                // The inbox list is re-activated beneath the content view, because ChangeScreen
                // has just hidden every screen except the target.
                screens[Constants.CLUB_INBOX_SCREEN].SetActive(true);
                if (opts != null)
                {
                    InboxScreenStackOpts inboxScreenStackOpts = (InboxScreenStackOpts)opts;
                }
                else
                {
                    inboxScreen.DrawInbox();
                }
                break;
            case Constants.SQUAD_SCREEN:
                // Always draws the managed club at index 0 and ignores opts.
                squadScreen.DrawSquad(Game.instance.ManagedClub[0].ClubID);
                if (!Game.isDesktop) { secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(0); }
                break;
            case Constants.UNMANAGED_SQUAD_SCREEN:
                // opts must be a SquadScreenStackOpts; its clubID replaces the local clubID so the
                // top bar at the end shows that club.
                SquadScreenStackOpts squadScreenStackOpts = (SquadScreenStackOpts)opts;
                clubID = squadScreenStackOpts.clubID;

                // Note: we must keep the opposition club ID set so the bottom toolbar navigation works when we stay on the squad screen
                // and navigate via the sidebar instead, else it'll continue to contain our team on everything, the other pages are fine!
                oppClubID = squadScreenStackOpts.clubID;

                if (!Game.isDesktop) { secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(0); }
                unmanagedSquadScreen.DrawSquad(clubID);
                break;
            case Constants.UNMANAGED_STADIUM_SCREEN:
                StadiumScreenStackOpts stadiumScreenStackOpts = (StadiumScreenStackOpts)opts;
                clubID = stadiumScreenStackOpts.clubID;
                oppClubID = stadiumScreenStackOpts.clubID;

                // Tab index 4 is set here on every platform, without the desktop check the other
                // cases use.
                secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(4);

                unmanagedStadiumScreen.drawStadiumScreenUnmanaged(clubID);
                topBar.transform.Find("PageName").GetComponent<Text>().text = StadiumData.GetName(Club.GetStadiumDataID(clubID));
                break;
            case Constants.TACTICS_SCREEN:
                tacticsScreen.redraw = true;
                tacticsScreen.DrawTacticsScreen();
                if (!Game.isDesktop) { secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(1); }
                break;
            case Constants.LEAGUE_TABLES_SCREEN:
                // On a back press nothing is redrawn and no tab is selected, so the screen keeps
                // the league it last showed. opts is the league index as an int, and null means 0.
                if (!backBtnPressed)
                {
                    if (opts != null)
                    {
                        leagueTablesScreen.drawLeagueTablesScreen((int)opts);
                    }
                    else
                    {
                        leagueTablesScreen.drawLeagueTablesScreen(0);
                    }

                    if (!Game.isDesktop) { secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(0); }
                }
                break;
            case Constants.SCHEDULE_SCREEN:
                // Only the redraw is skipped on a back press; the mobile tab highlight still runs.
                if (!backBtnPressed)
                {
                    scheduleScreen.drawScheduleScreen(0);
                }
                if (!Game.isDesktop) { secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(2); }
                break;
            case Constants.FINANACE_SCREEN:
                // Both platforms skip the redraw on a back press; only mobile highlights tab 5.
                if (!Game.isDesktop)
                {
                    if (!backBtnPressed) { financeScreen.drawFinanceScreen(); }

                    secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(5);
                }
                else
                {
                    if (!backBtnPressed) { financeScreen.drawFinanceScreen(); }
                }
                break;
            case Constants.CLUB_LIST_SCREEEN:
                if (!backBtnPressed)
                {
                    // opts is a plain int here; with null opts the list is not redrawn.
                    if (opts != null)
                    {
                        clubListScreen.drawClubList((int)opts);
                    }
                }
                break;
            case Constants.MATCH_REPORT_SCREEEN:
                // opts carries the Fixture that the report draws.
                if (opts != null)
                {
                    MatchReportScreenStackOpts matchReportScreenStackOpts = (MatchReportScreenStackOpts)opts;
                    matchReportScreen.DrawMatchReport(matchReportScreenStackOpts.fixture);
                }
                break;
            case Constants.MATCH_PREVIEW_SCREEEN:
                if (opts != null)
                {
                    MatchPreviewScreenStackOpts MatchPreviewScreenStackOpts = (MatchPreviewScreenStackOpts)opts;
                    matchPreviewScreen.DrawMatchPreview();
                }
                break;
            case Constants.CLUB_OVERVIEW_SCREEN:
                // The managed overview passes 0, while the unmanaged overview passes the int from
                // opts.
                overviewScreen.DrawOverviewScreen(0);
                break;
			case Constants.UNMANAGED_OVERVIEW_SCREEN:
				if (opts != null)
				{
					overviewScreen.DrawOverviewScreen((int)opts);
				}
				break;
            case Constants.UNMANAGED_SCHEDULE_SCREEN:
                // opts is a plain int club id here, not a ScreenStackOpts; schedule highlights tab
                // 1 and transfers tab 2 on mobile.
                if (opts != null)
                {
                    unmanagedScheduleScreen.drawScheduleScreen((int)opts);

                    if (!Game.isDesktop) { secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(1); }
                }
                break;
            case Constants.UNMANAGED_TRANSFERS_SCREEN:
                if (opts != null)
                {
                    unmanagedTransfersScreen.DrawClubTransfers((int)opts);

                    if (!Game.isDesktop) { secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(2); }
                }
                break;

            case Constants.CUP_DRAW_SCREEN:
                if (opts != null)
                {
                    // opts is matched by exact runtime type: a ContinentalComp draws its group
                    // draw and a Cup draws its cup draw, so a subclass of either matches neither
                    // branch. The second argument is true once the cup's draw is no longer due.
                    if (opts.GetType() == typeof(ContinentalComp))
                    {
                        cupDrawScreen.drawGroupDrawScreen((ContinentalComp)opts);
                    }
                    else if (opts.GetType() == typeof(Cup))
                    {
                        Cup cup = (Cup)opts;
                        cupDrawScreen.drawCupDrawScreen(cup, !(cup.DrawIsDue));
                    }
                }
                break;
			case Constants.SEARCH_SCREEN:
				// The club search is always drawn first; a bool in opts then picks the transfer
				// list when true or the loan list when false.
				searchScreen.drawClubSearchScreen();
				if (opts != null)
				{
					bool transfer = (bool)opts;
					if (transfer) { searchScreen.drawTransferList(); }
					else { searchScreen.drawLoanList(); }
				}
				if (!Game.isDesktop) { secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(0); }
				break;
            case Constants.WORLD_SCREEN:
                if (!Game.isDesktop)
                {
                    secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(1);
                }
                break;
            case Constants.CLUB_SEARCH_SCREEN:
                if (!Game.isDesktop)
                {
                    secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(2);
                }
                break;
            case Constants.CLUB_TRANSFERS_SCREEN:
                clubTransfersScreen.DrawClubTransfers(0);
                if (!Game.isDesktop)
                {
                    secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(3);
                }
                break;
            case Constants.CUP_SCREEN:
                if (opts != null)
                {
                    Cup cup = (Cup) opts;
                    cupScreen.drawCupScreen(cup);
                    // The tab index is CompetitionID + 1, so competition 0 highlights tab 1; tab 0
                    // in this group is the league tables tab selected in that case.
                    if (!Game.isDesktop) { secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(cup.CompetitionID+1); }

                }

                break;
            case Constants.PLAYER_COMPARE_SCREEN:
                if (opts != null)
                {
                    // opts is a List<int> whose first two entries are compared; a list with fewer
                    // than two entries throws.
                    List<int> playerIDs = (List<int>)opts;
                    playerCompareScreen.DrawPlayerCompareScreen(playerIDs[0], playerIDs[1]);
                }
                break;
        }

        // The top bar is left alone while returning from matchday. Otherwise opposition screens
        // show the club in clubID and every other screen shows the managed club.
        if (!Game.instance.ReturningFromMatchday)
        {
            if (IsOppositionClubScreen(screenID))
            {
                topBar.GetComponent<TopBar>().ShowUnmanagedClub(clubID);
            }
            else
            {
                topBar.GetComponent<TopBar>().ShowManagedClub();
            }
        }
    }

    /// <summary>
    /// Sets the chrome around a screen: title, back button, top and side bar visibility, and which
    /// second side-bar tab group is shown. The back button lives at SideBar/BackBtn on the overlay
    /// canvas on mobile and under the menu panel on desktop. Each group of screens selects one tab
    /// group, while the full-screen views and the default case pass null and hide the back button.
    /// </summary>
    public void OverlaySpecifics(int screenID, int clubID = 0)
    {
        // Menu is assigned before the desktop back-button lines below, which read it.
        Menu = overlayCanvas.transform.Find("SideBar/Menu/Panel").gameObject;

        // This starts true so a missing top bar does not trigger the error log.
        bool correctScreenName = true;

        if (topBar != null)
        {
            topBar.SetActive(true);

            // TranslateScreenName writes the title and returns false when screenID has no entry in
            // the screen name table; that false is logged below.
            correctScreenName = Translation.TranslateScreenName(topBar.transform.Find("PageName").gameObject, screenID);
        }

        if (!correctScreenName)
        {
            Debug.LogError("Screen ID '" + screenID + "' not found in Constants.ScreenNames!");
        }

        // The back button is switched on here first; the full-screen and default cases below
        // switch it off again.
        if (!Game.isDesktop)
        {
            if (overlayCanvas.transform.Find("SideBar/BackBtn") != null)
            {
                overlayCanvas.transform.Find("SideBar/BackBtn").gameObject.SetActive(true);
            }
        }
        else
        {
            if (Menu.transform.Find("BackBtn") != null)
            {
                Menu.transform.Find("BackBtn").gameObject.SetActive(true);
            }
        }

        // Both bars are shown by default. The match report case hides them again, and the preview
        // and cup draw case hides the top bar on mobile.
        topBar.SetActive(true);
        sideBar.SetActive(true);

        switch (screenID)
        {
            case Constants.SQUAD_SCREEN:
            case Constants.SCHEDULE_SCREEN:
            case Constants.TACTICS_SCREEN:
            case Constants.MANAGER_SCREEN:
            case Constants.PLAYER_COMPARE_SCREEN:
            case Constants.CLUB_TRANSFERS_SCREEN:
            case Constants.FINANACE_SCREEN:
                ToggleSideBarTabs(SecondSideBars.ClubTabs);
                break;
            case Constants.TRAINING_SCREEN:
            case Constants.YOUTH_SCREEN:
            case Constants.MEDICAL_SCREEN:
            case Constants.STADIUM_SCREEN:
            case Constants.SCOUT_SCREEN:
            case Constants.FACILITIES_OVERVIEW_SCREEN:
            case Constants.ASSISTANT_SCREEN:
                ToggleSideBarTabs(SecondSideBars.FacilitiesTabs);
                UpdateFacilitiesSideBarBlobs();
                break;

            case Constants.LEAGUE_TABLES_SCREEN:
            case Constants.CONTINENTAL_COMP_SCREEN:
            case Constants.CUP_SCREEN:
                ToggleSideBarTabs(SecondSideBars.CompTabs);
                break;
            case Constants.TRANSFER_SCREEN:
                ToggleSideBarTabs(SecondSideBars.TransferTabs);
                break;
            case Constants.COMMUNITY_SCREEN:
                ToggleSideBarTabs(SecondSideBars.CommunityTabs);
                break;
            case Constants.SHOP_SCREEN:
                ToggleSideBarTabs(SecondSideBars.ShopTabs);
                break;
            case Constants.SEARCH_SCREEN:
            case Constants.CLUB_LIST_SCREEEN:
            case Constants.CLUB_SEARCH_SCREEN:
            case Constants.WORLD_SCREEN:
                ToggleSideBarTabs(SecondSideBars.SearchTabs);
                break;
            case Constants.UNMANAGED_SQUAD_SCREEN:
            case Constants.UNMANAGED_OVERVIEW_SCREEN:
            case Constants.UNMANAGED_SCHEDULE_SCREEN:
            case Constants.UNMANAGED_TRANSFERS_SCREEN:
            case Constants.UNMANAGED_STADIUM_SCREEN:
                // Opposition screens show the OppClubTabs group and then trim it by the viewed
                // club's country. HideSideBarTabsForOutsideClub reads oppClubID, not this clubID
                // parameter.
                if (clubID == Game.instance.ManagedClub[0].ClubID)
                {
                }
                ToggleSideBarTabs(SecondSideBars.OppClubTabs);
                HideSideBarTabsForOutsideClub();
                break;
            case Constants.MATCH_REPORT_SCREEEN:
                // On mobile only the top bar and back button are hidden. On desktop the side bar
                // is hidden too, leaving the report full screen. The tab group is not changed in
                // this case.
                if (!Game.isDesktop)
                {
                    topBar.SetActive(false);

                    if (overlayCanvas.transform.Find("SideBar/BackBtn") != null)
                    {
                        overlayCanvas.transform.Find("SideBar/BackBtn").gameObject.SetActive(false);
                    }
                }
                else
                {
                    topBar.SetActive(false);
                    sideBar.SetActive(false);

                    if (Menu.transform.Find("BackBtn") != null)
                    {
                        Menu.transform.Find("BackBtn").gameObject.SetActive(false);
                    }
                }
                break;
            case Constants.MATCH_PREVIEW_SCREEEN:
            case Constants.CUP_DRAW_SCREEN:
                // No tab group is shown. Mobile hides the top bar and the back button, while
                // desktop keeps the top bar and hides only the menu back button.
                ToggleSideBarTabs(null);
                if (!Game.isDesktop)
                {
                    topBar.SetActive(false);
                    overlayCanvas.transform.Find("SideBar/BackBtn").gameObject.SetActive(false);
                }
                else
                {
                    Menu.transform.Find("BackBtn").gameObject.SetActive(false);
                }
                break;
            default:
                // Any screen not listed above, the club overview included, gets no tab group and
                // no back button.
                ToggleSideBarTabs(null);
                if (!Game.isDesktop) { overlayCanvas.transform.Find("SideBar/BackBtn").gameObject.SetActive(false); }
                else { Menu.transform.Find("BackBtn").gameObject.SetActive(false); }
                break;
        }
    }



    /// <summary>
    /// Shows the schedule and transfers tabs only when oppClubID's association is among the chosen
    /// countries, and hides them otherwise; the stadium tab is set active in both branches.
    /// </summary>
    void HideSideBarTabsForOutsideClub()
    {
        if (Game.instance.ChosenCountries.Contains(Club.GetAssociationID(oppClubID)))
        {
            secondSideBars[SecondSideBars.OppClubTabs].transform.Find("ScheduleTab").gameObject.SetActive(true);
            secondSideBars[SecondSideBars.OppClubTabs].transform.Find("ClubTransfersTab").gameObject.SetActive(true);
            secondSideBars[SecondSideBars.OppClubTabs].transform.Find("StadiumTab").gameObject.SetActive(true);
        }
        else
        {
            secondSideBars[SecondSideBars.OppClubTabs].transform.Find("ScheduleTab").gameObject.SetActive(false);
            secondSideBars[SecondSideBars.OppClubTabs].transform.Find("ClubTransfersTab").gameObject.SetActive(false);
            secondSideBars[SecondSideBars.OppClubTabs].transform.Find("StadiumTab").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Activates the bar whose id equals bottomBarID, deactivates every other registered bar, and
    /// skips ids without an entry. A null argument matches no value, so every bar is hidden.
    /// Because the loop walks the enum values rather than the dictionary, unregistered values pass
    /// without error.
    /// </summary>
    public void ChangeBottomBar(Constants.ScreenBottomBars? bottomBarID)
    {
        Constants.ScreenBottomBars[] values = ((Constants.ScreenBottomBars[])System.Enum.GetValues(typeof(Constants.ScreenBottomBars)));

        for (int i = 0; i < values.Length; i++)
        {
            if (values[i] == bottomBarID)
            {
                if (bottomBars.ContainsKey(values[i]))
                {
                    bottomBars[values[i]].SetActive(true);
                }
            }
            else
            {
                if (bottomBars.ContainsKey(values[i]))
                {
                    bottomBars[values[i]].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Rewires the four named buttons of the unmanaged club bottom bar to the opposition club
    /// screens. Each listener reads oppClubID when clicked, so they follow the club viewed most
    /// recently. The clearing loop expects every child of the bar to carry a Button, otherwise
    /// GetComponent returns null and the call throws.
    /// </summary>
    public void setUnmanagedClubBottomBarOnclicks()
    {
        GameObject unmanagedClubBar = bottomBars[Constants.ScreenBottomBars.UNMANAGED_CLUB_BOTTOM_BAR];

        // We remove all listeners on each button to prevent browsing the screens, clicking one of the other club's buttons and jumping back to the 'our team' page - this way the listener is attached/not attached according to our club/other club we are viewing.
        for (int i = 0; i < unmanagedClubBar.transform.childCount; i++)
        {
            unmanagedClubBar.transform.GetChild(i).GetComponent<Button>().onClick.RemoveAllListeners();
        }

        // attach the event listeners
        unmanagedClubBar.transform.Find("OverviewBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            ChangeScreen(Constants.UNMANAGED_OVERVIEW_SCREEN, oppClubID);
        });

        unmanagedClubBar.transform.Find("SquadBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            // The squad button goes through DrawClubScreen, so when oppClubID is the managed club
            // it opens the ordinary squad screen instead.
            DrawClubScreen(oppClubID);
        });

        unmanagedClubBar.transform.Find("ScheduleBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            ChangeScreen(Constants.UNMANAGED_SCHEDULE_SCREEN, oppClubID);
        });

        unmanagedClubBar.transform.Find("TransfersBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            ChangeScreen(Constants.UNMANAGED_TRANSFERS_SCREEN, oppClubID);
        });
    }

    /// <summary>
    /// True for the unmanaged squad, stadium, schedule and transfers screens; ScreenSpecifics uses
    /// this to choose between the managed and unmanaged top bar.
    /// </summary>
    public bool IsOppositionClubScreen(int screenID)
    {
        return screenID == Constants.UNMANAGED_SQUAD_SCREEN ||
            screenID == Constants.UNMANAGED_STADIUM_SCREEN ||
            screenID == Constants.UNMANAGED_SCHEDULE_SCREEN ||
            screenID == Constants.UNMANAGED_TRANSFERS_SCREEN ||
            screenID == Constants.UNMANAGED_STADIUM_SCREEN;
    }

    public void hideScreens()
    {
        // Hides only the splash screen, and throws if that screen was never registered.
        screens[Constants.SPLASH_SCREEN].SetActive(false);
    }

    public Toast getToast()
    {
        return toast;
    }

    public Toast getSaveToast()
    {
        return saveToast;
    }

    /// <summary>
    /// Replaces the three static maps with new empty ones, dropping every registered screen and
    /// bar. ChangeScreen then creates screens again on demand, but bottom bars and side bars must
    /// be registered again before anything indexes them. References held elsewhere to the old
    /// dictionaries keep the old entries.
    /// </summary>
    public static void resetDictionaries()
    {
        screens = new Dictionary<int, GameObject>();
        bottomBars = new Dictionary<Constants.ScreenBottomBars, GameObject>();
        secondSideBars = new Dictionary<SecondSideBars, GameObject>();
    }

    public void DrawCashFlying(GameObject source)
    {
        // Spawns the effect as a child of source with instantiateInWorldSpace false, so the
        // prefab's transform is applied relative to source and the effect starts at source's
        // position. The credits and token versions below work the same way.
        GameObject.Instantiate(flyingCashPrefab, source.transform, false);
    }

    public void DrawCreditsFlying(GameObject source)
    {
        GameObject.Instantiate(flyingCreditsPrefab, source.transform, false);
    }
    public void DrawTokensFlying(GameObject source)
    {
        GameObject.Instantiate(flyingTokenPrefab, source.transform, false);
    }

    public Tutorial getTutorialObject()
    {
        return tutorial.GetComponent<Tutorial>();
    }

	public void ChangeCompMenuToMatchCountry(int countryID, int leagueID)
	{
		// Redraws the competition tabs for the current user's club, using its association id and
		// league data id.
		DrawCompTabs(Club.GetAssociationID(Game.GetCurrentUserClubID()), Club.GetLeagueDataId(Game.GetCurrentUserClubID()));
	}

    /// <summary>
    /// Shows the settings blob with the unread support message count when that count is above zero.
    /// A zero count, or hideBlobs set to true, hides the blob, and nothing happens when
    /// settingsBlob is null.
    /// </summary>
    public void UpdateSupportBlobImages(bool hideBlobs = false)
    {
        if (settingsBlob != null)
        {
            if (!hideBlobs) //Show blobs
            {
                if (Game.instance.NumUnreadSupportMsgs > 0)
                {
                    settingsBlob.gameObject.SetActive(true);
                    settingsBlob.transform.Find("Text").GetComponent<Text>().text = Game.instance.NumUnreadSupportMsgs.ToString();
                }
                else
                {
                    settingsBlob.SetActive(false);
                }
            }
            else
            {
                settingsBlob.SetActive(false);
            }
        }
    }
}

/// <summary>
/// Base for the per-screen arguments passed as opts to ChangeScreen and stored with the screen on
/// the stack; scrollPos and redraw are shared by every subtype.
/// </summary>
public class ScreenStackOpts
{
    public int scrollPos;
    public bool redraw;
}

public class ContinentalCompScreenStackOpts : ScreenStackOpts
{
    public int CompID = -1;
}

public class InboxScreenStackOpts : ScreenStackOpts
{
    public int msgID = -1;
}

/// <summary>
/// clubID picks the club shown on the unmanaged squad screen; DrawClubScreen fills it, and
/// ScreenSpecifics copies it into oppClubID.
/// </summary>
public class SquadScreenStackOpts : ScreenStackOpts
{
    public int clubID;
    public int viewDropdown;
    public int squadFilter;
}

public class PlayerScreenStackOpts : ScreenStackOpts
{
    public int playerID;
}

/// <summary>
/// clubID picks the club whose stadium the unmanaged stadium screen draws and names in the top bar.
/// </summary>
public class StadiumScreenStackOpts : ScreenStackOpts
{
    public int clubID;
}

/// <summary>
/// The matchday results case passes the whole object to drawMatchdayFixtures.
/// </summary>
public class MatchdayResultsFixturesScreenStackOpts : ScreenStackOpts
{
    public int scheduleIndex;
}

/// <summary>
/// Carries the fixture that DrawMatchReport shows.
/// </summary>
public class MatchReportScreenStackOpts : ScreenStackOpts
{
    public Fixture fixture;
}

public class MatchPreviewScreenStackOpts : ScreenStackOpts
{
    public int[] homeLineup;
    public int[] awayLineup;
}

/// <summary>
/// Sub-screen index for the training, scout, stadium and youth screens, replacing their defaults of
/// 2, 2, 1 and 2 respectively.
/// </summary>
public class FacilityScreenStackOpts : ScreenStackOpts
{
    public int forceScreen;
}
