/// <summary>
/// Screen names used by the text links and scouting; each points at a Constants screen id.
/// </summary>
public static class Screens
{
	public const int MainMenu = Constants.CLUB_OVERVIEW_SCREEN, SHOP = Constants.SHOP_SCREEN, LeaguePage = Constants.LEAGUE_TABLES_SCREEN;
	public const int SquadDisplay = Constants.CLUB_LIST_SCREEEN, ContinentalComp = Constants.CONTINENTAL_COMP_SCREEN;
}
