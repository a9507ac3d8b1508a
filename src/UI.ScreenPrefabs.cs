/*
 * Builds each game screen on demand and wires it into the UI object.
 * CheckForAndCreateScreenIfNeeded checks the screens registry and calls CreateScreen when an id
 * has no live entry. CreateScreen looks up the id's prefab path and object name in screenPrefabs,
 * copies the prefab under the game canvas (or makes an empty holder), and registers the result. It
 * then passes the screen to AttachScreenComponent, which uses ScreenComponent to get or add the
 * screen's component, stores it in the matching UI field and runs set-up for some ids. The order
 * matters: registration comes before set-up, and hiding comes last.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class UI : MonoBehaviour
{
	/// <summary>
	/// Prefab (under Resources, the paths LoadAllScreensIntoMemory warms up) and object name of each
	/// screen id. The names are the ones the screens look themselves up by on the game canvas.
	/// </summary>
	static readonly Dictionary<int, string[]> screenPrefabs = new Dictionary<int, string[]>
	{
		{ Constants.SPLASH_SCREEN, new[] { "Screens/SplashLoadingScreenMobile", "SplashLoadingScreen" } },
		{ Constants.FINANACE_SCREEN, new[] { "Screens/ClubFinancesScreenMobile", "ClubFinancesScreen" } },
		{ Constants.CLUB_PICKER_SCREEN, new[] { "Screens/ClubPickerScreenMobile", "ClubPickerScreen" } },
		{ Constants.CLUB_INBOX_SCREEN, new[] { "Screens/ClubInboxScreenMobile", "ClubInboxScreen" } },
		{ Constants.CLUB_OVERVIEW_SCREEN, new[] { "Screens/ClubOverviewScreenMobile", "overviewScreen" } },
		{ Constants.WORLD_SCREEN, new[] { "Screens/ClubWorldScreenMobile", "clubWorldScreen" } },
		{ Constants.SEARCH_SCREEN, new[] { "Screens/ClubSearchScreenMobile", "searchScreen" } },
		{ Constants.CLUB_SCREEN, new[] { "Screens/ClubScreenMobile", "clubScreen" } },
		{ Constants.SHOP_SCREEN, new[] { "Screens/ShopScreenMobile", "shopScreen" } },
		{ Constants.SQUAD_SCREEN, new[] { "Screens/SquadScreenMobile", "squadScreen" } },
		{ Constants.PLAYER_SCREEN, new[] { "Screens/PlayerScreenMobile", "playerScreen" } },
		{ Constants.SCHEDULE_SCREEN, new[] { "Screens/ScheduleScreenMobile", "scheduleScreen" } },
		{ Constants.LEAGUE_TABLES_SCREEN, new[] { "Screens/LeagueTablesScreenMobile", "leagueTablesScreen" } },
		{ Constants.TRAINING_SCREEN, new[] { "Screens/Facilities/TrainingScreen", "trainingScreen" } },
		{ Constants.TACTICS_SCREEN, new[] { "Screens/TacticsScreenMobile", "tacticsScreen" } },
		{ Constants.MANAGER_SCREEN, new[] { "Screens/ManagerScreen", "managerScreen" } },
		{ Constants.PLAYER_COMPARE_SCREEN, new[] { "Screens/PlayerCompareScreenMobile", "playerCompareScreen" } },
		{ Constants.CONTINENTAL_COMP_SCREEN, new[] { "Screens/ContinentalCompScreenMobile", "continentalCompScreen" } },
		{ Constants.MATCHDAY_RESULTS_SCREEN, new[] { "Screens/MatchDayResultsFixturesScreenMobile", "matchdayResultsFixturesScreen" } },
		{ Constants.SCOUT_SCREEN, new[] { "Screens/Facilities/ScoutScreen", "scoutScreen" } },
		{ Constants.COUNTRY_PICKER_SCREEN, new[] { "Screens/CountryPickerScreen", "CountryPickerScreen" } },
		{ Constants.MANAGER_TRAITS_SCREEN, new[] { "Screens/ManagerTraitsScreen", "managerTraitsScreen" } },
		{ Constants.UNMANAGEABLE_CLUB_OVERVIEW_SCREEN, new[] { "Screens/UnmanageableOverviewScreenMobile", "unmanagedOverviewScreen" } },
		{ Constants.UNMANAGED_SQUAD_SCREEN, new[] { "Screens/SquadScreenMobile", "unmanagedSquadScreen" } },
		{ Constants.TROPHY_SCREEN, new[] { "Screens/TrophyScreen", "trophyScreen" } },
		{ Constants.CLUB_LIST_SCREEEN, new[] { "Screens/ClubListScreenMobile", "clubListScreen" } },
		{ Constants.MATCH_PREVIEW_SCREEEN, new[] { "Screens/MatchPreviewScreen", "matchPreviewScreen" } },
		{ Constants.MATCH_REPORT_SCREEEN, new[] { "Screens/MatchReportScreen", "matchReportScreen" } },
		{ Constants.CUP_DRAW_SCREEN, new[] { "Screens/CupDrawScreenMobile", "cupDrawScreen" } },
		{ Constants.UNMANAGED_OVERVIEW_SCREEN, new[] { "Screens/UnmanageableOverviewScreenMobile", "unmanagedOverviewScreen" } },
		{ Constants.UNMANAGED_SCHEDULE_SCREEN, new[] { "Screens/ScheduleScreenMobile", "unmanagedScheduleScreen" } },
		{ Constants.UNMANAGED_TRANSFERS_SCREEN, new[] { "Screens/ClubTransferScreenMobile", "unmanagedTransfersScreen" } },
		{ Constants.CLUB_TRANSFERS_SCREEN, new[] { "Screens/ClubTransferScreenMobile", "clubTransfersScreen" } },
		{ Constants.YOUTH_SCREEN, new[] { "Screens/Facilities/YouthScreen", "youthScreen" } },
		{ Constants.MEDICAL_SCREEN, new[] { "Screens/Facilities/MedicalScreen", "medicalScreen" } },
		{ Constants.STADIUM_SCREEN, new[] { "Screens/Facilities/StadiumScreen", "stadiumScreen" } },
		{ Constants.ASSISTANT_SCREEN, new[] { "Screens/AssistantScreen", "assistantScreen" } },
		{ Constants.FACILITIES_OVERVIEW_SCREEN, new[] { "Screens/FacilitiesOverviewScreen", "facilitiesOverviewScreen" } },
		{ Constants.TRANSFER_SCREEN, new[] { "Screens/TransferScreen", "transferScreen" } },
		{ Constants.CUP_SCREEN, new[] { "Screens/CupScreenMobile", "cupScreen" } },
		{ Constants.UNMANAGED_STADIUM_SCREEN, new[] { "Screens/Facilities/StadiumScreen", "unmanagedStadiumScreen" } },
		{ Constants.CLUB_SEARCH_SCREEN, new[] { "Screens/SearchClubScreenMobile", "searchClubScreen" } },
		{ Constants.COMMUNITY_SCREEN, new[] { "Screens/CommunityScreenMobile", "communityScreen" } },
		{ Constants.SCHEDULE_DEBUG_SCREEN, new[] { "Debug/ScheduleDebugScreen", "scheduleDebugScreen" } },
	};

	public void CheckForAndCreateScreenIfNeeded(int screenID)
	{
		// Screens are dropped from the registry (or destroyed) on a language change or exit, so a
		// missing or destroyed entry is created again.
		if (!screens.ContainsKey(screenID) || screens[screenID] == null)
		{
			CreateScreen(screenID);
		}
	}

	/// <summary>
	/// Creates the screen for an id under the game canvas, registers it in screens and fills the
	/// matching screen field. The new screen starts hidden: ChangeScreen, or the caller, shows it.
	/// An id that has a live screen already is left alone, so each id has one screen.
	/// </summary>
	public static void CreateScreen(int screenID)
	{
		// A destroyed screen object compares equal to null under Unity's object equality, so its
		// stale entry fails this test and is overwritten below.
		if (screens.ContainsKey(screenID) && screens[screenID] != null)
		{
			// Returning early leaves the existing screen, its component fields and any set-up it
			// already ran untouched.
			return;
		}

		// CreateScreen is static, so it gets the UI object from GetInstance: its gameCanvas
		// parents the screen, and its fields are the ones AttachScreenComponent fills.
		UI ui = GetInstance();
		GameObject screen;
		string[] prefab;
		// prefab[0] is the Resources path and prefab[1] the object name. For example,
		// TACTICS_SCREEN loads Screens/TacticsScreenMobile and names the copy tacticsScreen.
		if (screenPrefabs.TryGetValue(screenID, out prefab))
		{
			// Passing false keeps the prefab's local layout relative to the canvas instead of
			// preserving its world position.
			screen = Instantiate(Resources.Load<GameObject>(prefab[0]), ui.gameCanvas.transform, false);
			// The rename replaces the name Instantiate gives the copy. Several ids share one
			// prefab, such as SquadScreenMobile for the managed and unmanaged squad, so this name
			// is what tells their objects apart.
			screen.name = prefab[1];
		}
		else
		{
			// Ids without a screen of their own (legacy and pop-up ids) get an empty holder, so the
			// registry always has an entry for an id that was asked for.
			screen = new GameObject("Screen" + screenID);
			// The holder is named "Screen" followed by the id number. No case in
			// AttachScreenComponent matches such an id, so the holder stays a bare object.
			screen.transform.SetParent(ui.gameCanvas.transform, false);
		}

		// Registered before the screen's init runs: several screens find themselves in screens.
		screens[screenID] = screen;
		// Set-up runs while the new screen is still active, before SetActive(false) below hides
		// it.
		ui.AttachScreenComponent(screenID, screen);
		// Showing the screen is left to ChangeScreen or the caller, so creating a screen never
		// changes what is on view.
		screen.SetActive(false);
	}

	/// <summary>
	/// Gets the component the screen's prefab carries (adding it if the prefab lacks it), keeps it
	/// in its field and runs the screen's one-time set-up.
	/// </summary>
	void AttachScreenComponent(int screenID, GameObject screen)
	{
		// Ids with no case here fall through with nothing attached. These include SPLASH_SCREEN
		// and CLUB_SCREEN, which do have prefabs, and any holder id, so they keep only what their
		// prefab carries.
		switch (screenID)
		{
			case Constants.FINANACE_SCREEN: financeScreen = ScreenComponent<FinanceScreen>(screen); break;
			case Constants.CLUB_PICKER_SCREEN: clubPickerScreen = ScreenComponent<ClubPickerScreen>(screen); break;
			case Constants.CLUB_INBOX_SCREEN: inboxScreen = ScreenComponent<InboxScreen>(screen); break;
			case Constants.CLUB_OVERVIEW_SCREEN:
				// Both the overview and, when it is missing, the inbox component are taken from
				// this object before InitOverviewScreen runs.
				overviewScreen = ScreenComponent<OverviewScreen>(screen);
				// The inbox is part of the overview: InboxScreen draws into its OverviewInbox.
				if (inboxScreen == null) { inboxScreen = ScreenComponent<InboxScreen>(screen); }
				overviewScreen.InitOverviewScreen();
				break;
			case Constants.WORLD_SCREEN: clubWorldScreen = ScreenComponent<ClubWorldScreen>(screen); break;
			case Constants.SEARCH_SCREEN: searchScreen = ScreenComponent<ClubSearchScreen>(screen); break;
			case Constants.SHOP_SCREEN:
				shopScreen = ScreenComponent<ShopScreen>(screen);
				shopScreen.InitShopScreen();
				break;
			case Constants.SQUAD_SCREEN:
				// SQUAD_SCREEN and UNMANAGED_SQUAD_SCREEN use the same prefab and component type.
				// The object name and the Init method called (managed here, unmanaged below) set
				// them apart.
				squadScreen = ScreenComponent<Squad>(screen);
				squadScreen.InitManagedSquadScreen();
				break;
			// The component is added or found but kept in no field here; TROPHY_SCREEN below is
			// handled the same way.
			case Constants.PLAYER_SCREEN: ScreenComponent<PlayerScreen>(screen); break;
			case Constants.SCHEDULE_SCREEN: scheduleScreen = ScreenComponent<ScheduleScreen>(screen); break;
			case Constants.LEAGUE_TABLES_SCREEN: leagueTablesScreen = ScreenComponent<LeagueTablesScreen>(screen); break;
			case Constants.TRAINING_SCREEN:
				trainingScreen = ScreenComponent<TrainingScreen>(screen);
				// Some screens are drawn at creation rather than only when opened: this one and
				// the scout, manager traits, youth and club search screens.
				trainingScreen.drawTrainingScreen();
				break;
			case Constants.TACTICS_SCREEN:
				tacticsScreen = ScreenComponent<TacticsScreen>(screen);
				tacticsScreen.InitTacticsScreen();
				break;
			case Constants.MANAGER_SCREEN:
				managerScreen = ScreenComponent<ManagerScreen>(screen);
				managerScreen.InitManagerScreen();
				break;
			case Constants.PLAYER_COMPARE_SCREEN: playerCompareScreen = ScreenComponent<PlayerCompareScreen>(screen); break;
			case Constants.CONTINENTAL_COMP_SCREEN: continentalCompScreen = ScreenComponent<ContinentalCompScreen>(screen); break;
			case Constants.MATCHDAY_RESULTS_SCREEN: matchdayResultsFixturesScreen = ScreenComponent<MatchdayResultsFixturesScreen>(screen); break;
			case Constants.SCOUT_SCREEN:
				scoutScreen = ScreenComponent<ScoutScreen>(screen);
				scoutScreen.drawScoutScreen();
				break;
			case Constants.MANAGER_TRAITS_SCREEN:
				managerTraitsScreen = ScreenComponent<ManagerTraitsScreen>(screen);
				managerTraitsScreen.drawManagerTraitsScreen();
				break;
			case Constants.UNMANAGEABLE_CLUB_OVERVIEW_SCREEN:
			case Constants.UNMANAGED_OVERVIEW_SCREEN:
				// Another club's overview is drawn by the overview screen's component, which draws
				// into this screen by name.
				OverviewScreen unmanagedOverview = ScreenComponent<OverviewScreen>(screen);
				// The unmanaged overview fills overviewScreen only while the managed overview has
				// not been created. Once that exists, the field keeps pointing at the managed one.
				if (overviewScreen == null) { overviewScreen = unmanagedOverview; }
				break;
			case Constants.UNMANAGED_SQUAD_SCREEN:
				unmanagedSquadScreen = ScreenComponent<Squad>(screen);
				unmanagedSquadScreen.InitUnmanagedSquadScreen();
				break;
			case Constants.TROPHY_SCREEN: ScreenComponent<TrophyCabinetScreen>(screen); break;
			case Constants.CLUB_LIST_SCREEEN: clubListScreen = ScreenComponent<ClubListScreen>(screen); break;
			case Constants.MATCH_PREVIEW_SCREEEN: matchPreviewScreen = ScreenComponent<MatchPreviewScreen>(screen); break;
			case Constants.MATCH_REPORT_SCREEEN:
				matchReportScreen = ScreenComponent<MatchReportScreen>(screen);
				matchReportScreen.InitMatchReportScreen();
				break;
			case Constants.CUP_DRAW_SCREEN: cupDrawScreen = ScreenComponent<CupDrawScreen>(screen); break;
			// This reuses the ScheduleScreen type on a copy of the same prefab as SCHEDULE_SCREEN,
			// held in its own field so the two copies don't overwrite each other.
			case Constants.UNMANAGED_SCHEDULE_SCREEN: unmanagedScheduleScreen = ScreenComponent<ScheduleScreen>(screen); break;
			// The unmanaged and managed transfer screens share a prefab and component type. They
			// differ only by object name and by field.
			case Constants.UNMANAGED_TRANSFERS_SCREEN: unmanagedTransfersScreen = ScreenComponent<ClubTransfersScreen>(screen); break;
			case Constants.CLUB_TRANSFERS_SCREEN: clubTransfersScreen = ScreenComponent<ClubTransfersScreen>(screen); break;
			case Constants.YOUTH_SCREEN:
				youthScreen = ScreenComponent<YouthScreen>(screen);
				youthScreen.drawYouthScreen();
				break;
			case Constants.MEDICAL_SCREEN: medicalScreen = ScreenComponent<MedicalScreen>(screen); break;
			case Constants.STADIUM_SCREEN: stadiumScreen = ScreenComponent<StadiumScreen>(screen); break;
			case Constants.ASSISTANT_SCREEN: assistantScreen = ScreenComponent<AssistantScreen>(screen); break;
			case Constants.FACILITIES_OVERVIEW_SCREEN: faciltiiesOverviewScreen = ScreenComponent<FacilitiesOverviewScreen>(screen); break;
			case Constants.TRANSFER_SCREEN:
				transferScreen = ScreenComponent<TransferScreen>(screen);
				transferScreen.initScreen();
				break;
			case Constants.CUP_SCREEN: cupScreen = ScreenComponent<CupScreen>(screen); break;
			// The stadium component is kept apart from stadiumScreen, so the managed club's copy
			// is not replaced by this one.
			case Constants.UNMANAGED_STADIUM_SCREEN: unmanagedStadiumScreen = ScreenComponent<StadiumScreen>(screen); break;
			case Constants.CLUB_SEARCH_SCREEN:
				searchClubScreen = ScreenComponent<SearchClubScreen>(screen);
				searchClubScreen.drawSearchClubScreen();
				break;
			case Constants.COMMUNITY_SCREEN: communityScreen = ScreenComponent<CommunityScreen>(screen); break;
			// No default case is needed, because an id that matches nothing falls through with
			// nothing attached.
			case Constants.SCHEDULE_DEBUG_SCREEN: scheduleDebugScreen = ScreenComponent<ScheduleDebugScreen>(screen); break;
		}
	}

	/// <summary>
	/// Any screen, whether built from a prefab or an empty holder, ends up with exactly the
	/// component type its case asks for.
	/// </summary>
	static T ScreenComponent<T>(GameObject screen) where T : Component
	{
		// GetComponent returns the first component of type T on the screen's root object, not on
		// its children.
		T component = screen.GetComponent<T>();
		// A missing component compares equal to null through Unity's overloaded equality, so this
		// branch runs only when the prefab lacks T.
		if (component == null)
		{
			// Adding the component only when none was found means this method never puts a second
			// T on the same screen.
			component = screen.AddComponent<T>();
		}
		return component;
	}
}
