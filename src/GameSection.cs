/// <summary>
/// Screen ids of the game's sections, compared with UI.g_currentscreen.
/// </summary>
public enum GameSection
{
	Overview = Constants.CLUB_OVERVIEW_SCREEN
}
