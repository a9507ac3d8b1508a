/// <summary>
/// The 16 pitch positions in the order of FormationData.posarray, so a value indexes it and
/// 1 &lt;&lt; value is the position's Constants.PlayerPosition flag (GOALKEEPER is PLAYER_POS_GK,
/// LEFT_BACK PLAYER_POS_DL, ..., RIGHT_FORWARD PLAYER_POS_FR). The wide slots of the defensive
/// midfield row are the left and right midfielders, those of the midfield row the wingers and
/// those of the attacking midfield row the wing forwards.
/// </summary>
public enum GetPlayerPositionHistoryIndex
{
	GOALKEEPER,
	LEFT_BACK,
	CENTRAL_BACK,
	RIGHT_BACK,
	LEFT_MIDFIELDER,
	DEFENSIVE_MIDFIELDER,
	RIGHT_MIDFIELDER,
	LEFT_WINGER,
	CENTRAL_MIDFIELDER,
	RIGHT_WINGER,
	LEFT_WING_FORWARD,
	ATTACKING_MIDFIELDER,
	RIGHT_WING_FORWARD,
	LEFT_FORWARD,
	CENTRE_FORWARD,
	RIGHT_FORWARD
}
