/// <summary>
/// Position bits of a player's position mask.
/// </summary>
public enum ePlayerPosition
{
	GK = (int)Constants.PlayerPosition.PLAYER_POS_GK
}
