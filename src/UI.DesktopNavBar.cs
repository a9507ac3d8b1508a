/*
 * Builds the desktop navigation by finding the top bar and side bar under the overlay canvas and
 * storing the eight secondary tab groups and the club tab buttons in class fields. It then wires
 * each tab button to a screen change or a modal. Hovering a main menu entry calls ShowTabs to
 * reveal that entry's tab group and sets isSecondBarHoverShowing; moving onto the game canvas
 * hides every group and clears the flag. ShowTabs reads the fields filled here, so
 * SetupNavBarDesktop has to run before any hover or outside call reaches ShowTabs.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Facebook.Unity;
using UnityEngine.Purchasing;
using DG.Tweening;


public partial class UI : MonoBehaviour
{
    /// <summary>
    /// Every lookup uses Transform.Find with an exact child name or path. Find returns null for a
    /// renamed or missing child, so a hierarchy change shows up here as a NullReferenceException on
    /// the following .gameObject or GetComponent, and the buttons after it are never wired.
    /// </summary>
    private void SetupNavBarDesktop()
    {
        //get the top and side bar object
        var sideBar = overlayCanvas.transform.Find("SideBar").gameObject;
        var menu = sideBar.transform.Find("Menu").gameObject;
        var topBar = overlayCanvas.transform.Find("TopBar").gameObject;

        var homeButton = topBar.transform.Find("Home").GetComponent<Button>();
        // RemoveAllListeners clears only listeners added from script, so running setup again
        // leaves Home with exactly the two handlers below. No other button in this method is
        // cleared before listeners are added.
        homeButton.onClick.RemoveAllListeners();
        // Listeners fire in the order they were added, so the screen changes first and
        // HideSelectedSubMenu runs after it.
        homeButton.onClick.AddListener(delegate { ChangeScreen(Constants.CLUB_OVERVIEW_SCREEN, false); });
        homeButton.onClick.AddListener(delegate { HideSelectedSubMenu(); });

        var clubButton = menu.transform.Find("Panel/Club").gameObject;
        var facilityButton = menu.transform.Find("Panel/Facilities").gameObject;
        var competitionsButton = menu.transform.Find("Panel/Competitions").gameObject;
        var transfersButton = menu.transform.Find("Panel/Transfers").gameObject;
        var searchButton = menu.transform.Find("Panel/Search").gameObject;
        var shopButton = menu.transform.Find("Panel/Shop").gameObject;
        var settingsButton = menu.transform.Find("Panel/Settings").gameObject;
        var communityButton = menu.transform.Find("Panel/Community").gameObject;
        var backBtn = menu.transform.Find("Panel/BackBtn").gameObject;

        // These tab groups are stored in class fields rather than locals because ShowTabs and the
        // game-canvas hover handler below both toggle them later.
        clubTabs = sideBar.transform.Find("ClubTabs").gameObject;
        facilitiesTab = sideBar.transform.Find("FacilitiesTabs").gameObject;
        competitionTabs = sideBar.transform.Find("CompetitionTabs").gameObject;
        transfersTabs = sideBar.transform.Find("TransfersTabs").gameObject;
        searchTabs = sideBar.transform.Find("SearchTabs").gameObject;
        communityTabs = sideBar.transform.Find("CommunityTabs").gameObject;
        shopTabs = sideBar.transform.Find("ShopTabs").gameObject;
        settingsTabs = sideBar.transform.Find("SettingsTabs").gameObject;
        var outsideArea = sideBar.transform.Find("OutsideArea").gameObject;

        // The club tab buttons are kept in fields, unlike the other groups' buttons, which live
        // only in locals of this method.
        squadTab = clubTabs.transform.Find("SquadTab").gameObject;
        tacticsTab = clubTabs.transform.Find("TacticsTab").gameObject;
        scheduleTab = clubTabs.transform.Find("ScheduleTab").gameObject;
        clubTransferTab = clubTabs.transform.Find("ClubTransfersTab").gameObject;
        financeTab = clubTabs.transform.Find("FinanceTab").gameObject;
        managerTab = clubTabs.transform.Find("ManagerTab").gameObject;

        //setup onClick events for the club tabs
        squadTab.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(Constants.SQUAD_SCREEN); });
        tacticsTab.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(Constants.TACTICS_SCREEN); });
        scheduleTab.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(Constants.SCHEDULE_SCREEN); });
        clubTransferTab.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(Constants.CLUB_TRANSFERS_SCREEN); });
        financeTab.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(Constants.FINANACE_SCREEN); });
        // The manager tab is the only club tab that passes a screen type, selecting the Profile
        // view of the manager screen.
        managerTab.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(Constants.MANAGER_SCREEN, ManagerScreen.ScreenTypes.Profile); });

        var facilitiesOverview = facilitiesTab.transform.Find("Overview").gameObject;
        var facilitiesTraining = facilitiesTab.transform.Find("Training").gameObject;
        var facilitiesStadium = facilitiesTab.transform.Find("Stadium").gameObject;
        var facilitiesScouting = facilitiesTab.transform.Find("Scouting").gameObject;
        var facilitiesYouth = facilitiesTab.transform.Find("Youth").gameObject;

        //setup onClick events for facilities tab
        facilitiesOverview.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(Constants.FACILITIES_OVERVIEW_SCREEN); });
        facilitiesTraining.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(Constants.TRAINING_SCREEN); });
        facilitiesStadium.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(Constants.STADIUM_SCREEN); });
        facilitiesScouting.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(Constants.SCOUT_SCREEN); });
        facilitiesYouth.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(Constants.YOUTH_SCREEN); });

        var competitionsPage = competitionTabs.transform.Find("LeagueTab").gameObject;
        var cupsPage = competitionTabs.transform.Find("CupTab").gameObject;
        var cups2Page = competitionTabs.transform.Find("CupTab2").gameObject;
        var continentalCups = competitionTabs.transform.Find("ContinentalCup0").gameObject;
        var continentalCups2 = competitionTabs.transform.Find("ContinentalCup1").gameObject;
        //setup onClick events for competitions tab
        competitionsPage.GetComponent<Button>().onClick.AddListener(delegate
        {
            // The user's club ID is read when the tab is clicked, not when setup runs, so the
            // competition menu follows the club current at click time. The screen is switched
            // first, then the menu is matched to that club's country data ID and league data ID.
            ChangeScreen(Constants.LEAGUE_TABLES_SCREEN);
            ChangeCompMenuToMatchCountry(Club.GetCountryDataID(Game.GetCurrentUserClubID()), Club.GetLeagueDataId(Game.GetCurrentUserClubID()));
        });
        // Both cup tabs open the same CUP_SCREEN with no extra argument.
        cupsPage.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(Constants.CUP_SCREEN); });
        cups2Page.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(Constants.CUP_SCREEN); });

        var transferListPage = transfersTabs.transform.Find("TransferList").gameObject;
        var loanListPage = transfersTabs.transform.Find("LoanList").gameObject;
        var shortListPage = transfersTabs.transform.Find("ShortList").gameObject;
        var freeTransferListPage = transfersTabs.transform.Find("FreeTransfer").gameObject;
        var allTransferPage = transfersTabs.transform.Find("AllTransfers").gameObject;
        // This finds the same "FreeTransfer" child as freeTransferListPage, so the label set below
        // belongs to the button that opens FreeTransferList.
        var freeTransferFalsePage = transfersTabs.transform.Find("FreeTransfer").gameObject;
        // The label is overwritten once at setup from the translation key, so a later language
        // change is not reflected here.
        freeTransferFalsePage.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("free-agent");

        //setup OnClick events for trasnfers tab
        transferListPage.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(Constants.TRANSFER_SCREEN, TransferScreen.ScreenTypes.TransferList); });
        loanListPage.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(Constants.TRANSFER_SCREEN, TransferScreen.ScreenTypes.LoanList); });
        shortListPage.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(Constants.TRANSFER_SCREEN, TransferScreen.ScreenTypes.ShortList); });
        freeTransferListPage.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(Constants.TRANSFER_SCREEN, TransferScreen.ScreenTypes.FreeTransferList); });
        allTransferPage.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(Constants.TRANSFER_SCREEN, TransferScreen.ScreenTypes.AllTransfers); });

        var searchPlayerpage = searchTabs.transform.Find("SearchPlayer").gameObject;
        var searchClubPage = searchTabs.transform.Find("SearchClub").gameObject;
        var searchWorldPage = searchTabs.transform.Find("SearchWorld").gameObject;
        searchClubPage.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("club-search");
        //setup OnClick events for search tab
        searchPlayerpage.GetComponent<Button>().onClick.AddListener(delegate
        {
            ChangeScreen(Constants.SEARCH_SCREEN);
            // The search is reset after the screen switch. The player tab resets ClubSearchScreen,
            // while the club tab below resets SearchClubScreen.
            ClubSearchScreen.resetSearch();
        });
        searchWorldPage.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(Constants.WORLD_SCREEN); });
        searchClubPage.GetComponent<Button>().onClick.AddListener(delegate
        {
            ChangeScreen(Constants.CLUB_SEARCH_SCREEN);
            SearchClubScreen.resetSearch();
        });

        communityButton.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("community-page-heading");

        var shopBundlesPage = shopTabs.transform.Find("Bundles").gameObject;
        var shopCashPage = shopTabs.transform.Find("Cash").gameObject;
        var shopPointsPage = shopTabs.transform.Find("Points").gameObject;
        var shopCreditsPage = shopTabs.transform.Find("Credits").gameObject;
        var shopSpotlightPage = shopTabs.transform.Find("Spotlight").gameObject;

        //setup OnClick events for shop tabs
        shopBundlesPage.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(Constants.SHOP_SCREEN, ShopScreen.ScreenTypes.Bundles); });
        shopCashPage.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(Constants.SHOP_SCREEN, ShopScreen.ScreenTypes.Cash); });
        shopPointsPage.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(Constants.SHOP_SCREEN, ShopScreen.ScreenTypes.Points); });
        shopCreditsPage.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(Constants.SHOP_SCREEN, ShopScreen.ScreenTypes.Credits); });
        shopSpotlightPage.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(Constants.SHOP_SCREEN, ShopScreen.ScreenTypes.Spotlight); });

        var settingsPage = settingsTabs.transform.Find("Settings").gameObject;
        var savePage = settingsTabs.transform.Find("SaveTab").gameObject;
        var loadPage = settingsTabs.transform.Find("LoadTab").gameObject;
        var exitPage = settingsTabs.transform.Find("Exit").gameObject;

        settingsButton.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("settings");

        //setup OnClick events for settings tabs
        settingsPage.GetComponent<Button>().onClick.AddListener(delegate { ModalController.Instance().ShowSettingsModal(); });
        savePage.GetComponent<Button>().onClick.AddListener(delegate { ModalController.Instance().ShowSaveLoadModal(false, false); });
        loadPage.GetComponent<Button>().onClick.AddListener(delegate { ModalController.Instance().ShowSaveLoadModal(true, false); });
        exitPage.GetComponent<Button>().onClick.AddListener(delegate { ModalController.Instance().ExitGame(); });

        // Each hover entry listens for PointerEnter only and has no PointerExit, so closing is
        // left to the game-canvas trigger. For example, entering Transfers calls
        // ShowTabs(Transfers): transfersTabs becomes active, the other seven groups become
        // inactive and the flag turns true. Moving onto the game canvas then deactivates all eight
        // groups and sets the flag back to false.
        var entry1 = new EventTrigger.Entry();
        entry1.eventID = EventTriggerType.PointerEnter;
        entry1.callback.AddListener((evenData) =>
        {
            ShowTabs((int) ETabsType.Club);
            isSecondBarHoverShowing = true;
        });
        var club = clubButton.GetComponent<Button>();
        // AddComponent adds a new EventTrigger on every call, so running setup twice gives each
        // menu button two triggers.
        clubButton.AddComponent<EventTrigger>().triggers.Add(entry1);

        var entry2 = new EventTrigger.Entry();
        entry2.eventID = EventTriggerType.PointerEnter;
        entry2.callback.AddListener((evenData) =>
        {
            ShowTabs((int) ETabsType.Facilities);
            isSecondBarHoverShowing = true;
        });
        var facilities = facilityButton.GetComponent<Button>();
        facilityButton.AddComponent<EventTrigger>().triggers.Add(entry2);

        var entry3 = new EventTrigger.Entry();
        entry3.eventID = EventTriggerType.PointerEnter;
        entry3.callback.AddListener((evenData) =>
        {
            ShowTabs((int) ETabsType.Settings);
            isSecondBarHoverShowing = true;
        });
        var settings = settingsButton.GetComponent<Button>();
        settingsButton.AddComponent<EventTrigger>().triggers.Add(entry3);

        var entry6 = new EventTrigger.Entry();
        entry6.eventID = EventTriggerType.PointerEnter;
        entry6.callback.AddListener((eventData) =>
        {
            ShowTabs((int) ETabsType.Competition);
            isSecondBarHoverShowing = true;
        });
        var competitions = competitionsButton.GetComponent<Button>();
        competitionsButton.AddComponent<EventTrigger>().triggers.Add(entry6);

        var entry7 = new EventTrigger.Entry();
        entry7.eventID = EventTriggerType.PointerEnter;
        entry7.callback.AddListener((eventData) =>
        {
            ShowTabs((int) ETabsType.Transfers);
            isSecondBarHoverShowing = true;
        });
        var transfers = transfersButton.GetComponent<Button>();
        transfersButton.AddComponent<EventTrigger>().triggers.Add(entry7);

        var entry8 = new EventTrigger.Entry();
        entry8.eventID = EventTriggerType.PointerEnter;
        entry8.callback.AddListener((eventData) =>
        {
            ShowTabs((int) ETabsType.Search);
            isSecondBarHoverShowing = true;
        });
        var search = searchButton.GetComponent<Button>();
        searchButton.AddComponent<EventTrigger>().triggers.Add(entry8);

        var entry11 = new EventTrigger.Entry();
        entry11.eventID = EventTriggerType.PointerEnter;
        entry11.callback.AddListener((eventData) =>
        {
            ShowTabs((int) ETabsType.Community);
            isSecondBarHoverShowing = true;
        });
        var community = communityButton.GetComponent<Button>();
        communityButton.AddComponent<EventTrigger>().triggers.Add(entry11);

        // Shop gets a click handler but no hover entry, so this method never reveals shopTabs.
        // Clicking Shop always opens the Bundles view.
        shopButton.GetComponent<Button>().onClick.AddListener(delegate { ChangeScreen(Constants.SHOP_SCREEN, ShopScreen.ScreenTypes.Bundles); });

        var mainPanel = menu.transform.Find("Panel").gameObject;

        // Community is the only main menu entry here that has both a hover entry and a click
        // handler.
        communityButton.GetComponent<Button>().onClick.AddListener(delegate
        {
            ChangeScreen(Constants.COMMUNITY_SCREEN);
        });
        var entry13 = new EventTrigger.Entry();
        entry13.eventID = EventTriggerType.PointerEnter;
        entry13.callback.AddListener((eventData) =>
        {
            // Hiding the groups one by one has the same effect as calling ShowTabs with a value
            // that matches none of the eight types.
            clubTabs.gameObject.SetActive(false);
            facilitiesTab.gameObject.SetActive(false);
            competitionTabs.gameObject.SetActive(false);
            transfersTabs.gameObject.SetActive(false);
            searchTabs.gameObject.SetActive(false);
            shopTabs.gameObject.SetActive(false);
            settingsTabs.gameObject.SetActive(false);
            communityTabs.gameObject.SetActive(false);
            isSecondBarHoverShowing = false;
        });
        
        // The trigger sits on the game canvas, so moving from the side bar onto it closes
        // whichever tab group was open.
        gameCanvas.AddComponent<EventTrigger>().triggers.Add(entry13);
        // The initial competition tabs are drawn with the club's association ID, while the league
        // tab's click handler passes the country data ID.
        DrawCompTabs(Club.GetAssociationID(Game.GetCurrentUserClubID()), Club.GetLeagueDataId(Game.GetCurrentUserClubID()));
        UpdateFacilitiesBlobs();
    }

    /// <summary>
    /// Each group is set to the result of its own comparison, so one call both shows the chosen
    /// group and hides whichever was open before. For example, ShowTabs((int) ETabsType.Search)
    /// activates searchTabs and deactivates the other seven. A value matching no type hides all
    /// eight. isSecondBarHoverShowing is not touched here, so callers set it themselves.
    /// </summary>
    public void ShowTabs(int TabsToShow)
    {
        // Reset visiblity of the side tabs
        clubTabs.SetActive(TabsToShow == (int) ETabsType.Club);
        facilitiesTab.SetActive(TabsToShow == (int) ETabsType.Facilities);
        competitionTabs.SetActive(TabsToShow == (int) ETabsType.Competition);
        transfersTabs.SetActive(TabsToShow == (int) ETabsType.Transfers);
        searchTabs.SetActive(TabsToShow == (int) ETabsType.Search);
        communityTabs.SetActive(TabsToShow == (int) ETabsType.Community);
        shopTabs.SetActive(TabsToShow == (int) ETabsType.Shop);
        settingsTabs.SetActive(TabsToShow == (int) ETabsType.Settings);
    }
}
