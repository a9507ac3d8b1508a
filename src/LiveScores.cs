/// <summary>
/// Running state while one fixture's events are turned into live score entries: the clubs, the
/// score so far and the event being added (a red card or a goal).
/// </summary>
public class LiveScores
{
	public LiveScores()
	{
	}

	public int homeClubID;
	public int awayClubID;
	public string homeClubName;
	public string awayClubName;
	public int competitionID;
	public int homeScore;
	public int awayScore;
	public bool isAtHome;
	public bool redCard;
	public bool goalEvent;
	public int playerID;
	public string playerName;
	public int eventTime;
	public int cardTime;
	/// <summary>
	/// The goal's type.
	/// </summary>
	public int type;
}
