public enum eScreens
{
	TACTICS = Constants.TACTICS_SCREEN
}
