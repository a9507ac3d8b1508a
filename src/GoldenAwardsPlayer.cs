/*
 * Holds one player's goal and clean sheet totals, with the player's name and league name and
 * division.
 */
using UnityEngine;
public class GoldenAwardsPlayer {

	public int playerID;
	public int totalGoals;
	public int totalCleanSheets;
	public int leagueDivision;
	public string playerName;
	public string leagueName;
	public GoldenAwardsPlayer(){}
}
