/*
 * A component holding a player's id, position, first-team and loan flags.
 */
using UnityEngine;

internal class PlayerRow : MonoBehaviour {
	public bool firstTeam;
	public bool onLoan;
	public int playerPosition;
	public int playerID;

	public PlayerRow()
	{
	}
}
