/// <summary>
/// The names UI code and its callers use for the screen ids in Constants. Each holder only points
/// at a Constants id; the ids themselves stand in Constants.cs.
/// </summary>
public partial class UI
{
	public static class ScreenNames
	{
		public const int START_SCREEN = Constants.CLUB_OVERVIEW_SCREEN, OVERVIEW = Constants.CLUB_OVERVIEW_SCREEN, LOADING_SCREEN = Constants.SPLASH_SCREEN, POPUP = Constants.DEBUG_TOOLS_PANEL;
		public const int INBOX_SCREEN = Constants.CLUB_INBOX_SCREEN, INBOX_MESSAGE = Constants.INBOX_CONTENT_SCREEN, SHOP_SCREEN = Constants.SHOP_SCREEN, SPOTLIGHT = Constants.SHOP_SCREEN;
		public const int SQUAD_SCREEN = Constants.SQUAD_SCREEN, TACTICS_SCREEN = Constants.TACTICS_SCREEN, DT_SCHEDULE_SCREEN = Constants.SCHEDULE_SCREEN, FINANCE_SCREEN = Constants.FINANACE_SCREEN;
		public const int MANAGER_SCREEN = Constants.MANAGER_SCREEN, PLAYER_COMPARE_SCREEN = Constants.PLAYER_COMPARE_SCREEN, TRANSFERS_CLUB_SCREEN = Constants.CLUB_TRANSFERS_SCREEN;
		public const int FACILITIES_OVERVIEW_SCREEN = Constants.FACILITIES_OVERVIEW_SCREEN, FACILITIES_SCREEN = Constants.ASSISTANT_SCREEN, MEDICAL_SCREEN = Constants.MEDICAL_SCREEN;
		public const int TRAINING_SCREEN = Constants.TRAINING_SCREEN, TRAINING = Constants.TRAINING_SCREEN, SCOUT_SCREEN = Constants.SCOUT_SCREEN, SQUAD_SCOUTING_PH = Constants.SCOUT_SCREEN;
		public const int YOUTH_SCREEN = Constants.YOUTH_SCREEN, YOUTH_ACADEMY = Constants.YOUTH_SCREEN, STADIUM_SCREEN = Constants.STADIUM_SCREEN, STADIUM_OVERVIEW = Constants.STADIUM_SCREEN;
		public const int LEAGUE_TABLES_SCREEN = Constants.LEAGUE_TABLES_SCREEN, LEAGUE_TABLE = Constants.LEAGUE_TABLES_SCREEN, CUP_SCREEN = Constants.CUP_SCREEN, NATIONALCUP_FIXTURE = Constants.CUP_SCREEN;
		public const int CONTINENTAL_COMPETITION_SCREEN = Constants.CONTINENTAL_COMP_SCREEN, CONTINENTAL_COMP = Constants.CONTINENTAL_COMP_SCREEN, DT_CUP_DRAW_SCREEN = Constants.CUP_DRAW_SCREEN;
		public const int MATCHDAY_RESULTS_FIXTURES_SCREEN = Constants.MATCHDAY_RESULTS_SCREEN, MATCH_PREVIEW_SCREEN = Constants.MATCH_PREVIEW_SCREEEN, DT_MATCH_REPORT_SCREEN = Constants.MATCH_REPORT_SCREEEN;
		public const int TRANSFERS_SCREEN = Constants.TRANSFER_SCREEN, COMMUNITY_SCREEN = Constants.COMMUNITY_SCREEN, DT_LEAGUE_CLUB_LIST_SCREEN = Constants.CLUB_LIST_SCREEEN;
		// The three search tabs, in tab order: player search, world, club search.
		public const int CLUBSEARCH_SCREEN = Constants.SEARCH_SCREEN, DT_FRIENDLIES_SCREEN = Constants.WORLD_SCREEN, CLUBS_SCREEN = Constants.CLUB_SEARCH_SCREEN;
		public const int DT_OVERVIEW_SCREEN = Constants.UNMANAGED_OVERVIEW_SCREEN, UNMANAGEDSQUAD_SCREEN = Constants.UNMANAGED_SQUAD_SCREEN, UNMANAGED_SCHEDULE_SCREEN = Constants.UNMANAGED_SCHEDULE_SCREEN;
		public const int UNMANAGED_CLUB_TRANSFERS_SCREEN = Constants.UNMANAGED_TRANSFERS_SCREEN, DT_UNMANAGEDSTADIUM_SCREEN = Constants.UNMANAGED_STADIUM_SCREEN;
		// No screen id is left for a second unmanaged stadium screen; -1 matches none.
		public const int STADIUM_SCREEN_UNMANAGED = -1;
	}

	public static class ScreenName { public const int TRAINING = Constants.TRAINING_SCREEN, SHOP = Constants.SHOP_SCREEN, FACILITIES_OVERVIEW = Constants.FACILITIES_OVERVIEW_SCREEN; }
	public static class ScreenType { public const int Shop = Constants.SHOP_SCREEN, Squad = Constants.SQUAD_SCREEN; }
	public static class ScreenTypes { public const int Manager = Constants.MANAGER_SCREEN; }
	public static class ScreenState { public const int ContinentalCompScreen = Constants.CONTINENTAL_COMP_SCREEN, Cup = Constants.CUP_SCREEN; }
	public static class ScreenIDs { public const int ShopScreen = Constants.SHOP_SCREEN; }
	public static class screenNames { public const int ShopScreen = Constants.SHOP_SCREEN; }

	/// <summary>
	/// MatchReport names the screen MatchPreviewScreen draws into. Inside UI this type hides
	/// UnityEngine.Screen, so the two members UI reads from it are passed on.
	/// </summary>
	public static class Screen
	{
		public const int MatchReport = Constants.MATCH_PREVIEW_SCREEEN;
		public static int width { get { return UnityEngine.Screen.width; } }
		public static int height { get { return UnityEngine.Screen.height; } }
	}

	// Desktop navigation (UI.4.cs) and competition tabs (UI.5.cs).
	public static class ScreenM
	{
		public static class screens
		{
			public const int Continue = Constants.CLUB_OVERVIEW_SCREEN, Squad = Constants.SQUAD_SCREEN, TacticianNew = Constants.TACTICS_SCREEN, ScheduleFixture = Constants.SCHEDULE_SCREEN;
			public const int TransferTab = Constants.CLUB_TRANSFERS_SCREEN, Finance = Constants.FINANACE_SCREEN, ManagerActivity = Constants.MANAGER_SCREEN, Facilities = Constants.FACILITIES_OVERVIEW_SCREEN;
			public const int Training = Constants.TRAINING_SCREEN, Stadium = Constants.STADIUM_SCREEN, ScoutingOverview = Constants.SCOUT_SCREEN, Youth = Constants.YOUTH_SCREEN;
			public const int CompOverview = Constants.LEAGUE_TABLES_SCREEN, CupOverview = Constants.CUP_SCREEN, TransferPage = Constants.TRANSFER_SCREEN, Shop = Constants.SHOP_SCREEN;
			public const int PlayerSearch = Constants.SEARCH_SCREEN, WorldClubs = Constants.WORLD_SCREEN, SearchClubs = Constants.CLUB_SEARCH_SCREEN, ForumSection = Constants.COMMUNITY_SCREEN;
		}
	}

	public static class ScreenManager { public const int SCREEN_LEAGUE = Constants.LEAGUE_TABLES_SCREEN, SCREEN_CUP = Constants.CUP_SCREEN, SCREEN_CONTINENTAL_CUP = Constants.CONTINENTAL_COMP_SCREEN; }
}
