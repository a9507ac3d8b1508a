/// <summary>
/// One entry of the live scores list: a red card or a goal, with the score after it. HomeEvent is
/// true when the home side's player was involved.
/// </summary>
public class LiveScoresOutput
{
	public LiveScoresOutput()
	{
	}

	public int homeClubID;
	public int awayClubID;
	public string homeClubName;
	public string awayClubName;
	public int competitionID;
	public int homeScore;
	public int awayScore;
	public bool HomeEvent;
	public bool redCard;
	public bool goalEvent;
	public int playerID;
	public string playerName;
	public int eventTime;
	public int cardTime;
	public int type;
}
