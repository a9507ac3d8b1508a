// Integer object for player identification in staggered commands
public class cPlayerID {
	/// <summary>
	/// Player number with team key; numbers index playerStats, which starts at 1.
	/// </summary>
	public int playerNum;
	public string team;

	public cPlayerID(int playerNum, string team) {
		this.playerNum = playerNum;
		this.team = team;
	}
}
