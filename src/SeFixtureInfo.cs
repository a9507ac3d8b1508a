/// <summary>
/// What the match engine is given for one fixture (Game.LoadFixtureToSE fills fixtureInfo) and what
/// Game.SaveFixtureFromSE reads back about the two sides.
/// </summary>
public class SeFixtureInfo
{
	public SeFixtureInfo()
	{
	}

	public SeFixtureInfoData fixtureInfo = new SeFixtureInfoData();

	/// <summary>
	/// The fixture: random seed, date and venue, both sides, and how a draw is settled (extra time,
	/// penalties, and the first-leg score of a second leg).
	/// </summary>
	public class SeFixtureInfoData
	{
		public int seed;
		public string date;
		public string stadium;
		public int capacity;
		public int attendance;
		public SeFixtureInfoTeamData home;
		public SeFixtureInfoTeamData away;
		public bool extraTime;
		public bool penalties;
		public bool isLeg2;
		public int leg1HomeScore;
		public int leg1AwayScore;
	}

	/// <summary>
	/// One side: club, manager, kits and colours, whether the AI runs it, its formation and
	/// instructions, and its players by slot (players[0] is unused, slots run from 1).
	/// </summary>
	public class SeFixtureInfoTeamData
	{
		public int clubDataID;
		public string name;
		public string manager;
		public string kitID;
		public string kitIDAway;
		public string colour;
		public string numberColour;
		public string colourAway;
		public string numberColourAway;
		public bool isAI;
		public int formationID;
		public cInstructions inst;
		public SePlayerInfo[] players;
	}

	/// <summary>
	/// One player: identity, position mask, preferred foot ("r", "l" or "b"), rating, fitness
	/// (0-100), build, any injury type, and the attributes the engine plays him with. Height
	/// (metres) and weight (kg) keep typical values when the data has none.
	/// </summary>
	public class SePlayerInfo
	{
		public int id;
		public string foreName;
		public string surName;
		public int pos;
		public int injType;
		public string foot;
		public int rating;
		public int fitness;
		public float height = 1.8f;
		public int weight = 75;
		public float aggression;
		public float composure;
		public float concentration;
		public float pace;
		public float strength;
		public float aerialAbility;
		public float leadership;
		public float positioning;
		public float commandOfArea;
		public float distribution;
		public float handling;
		public float oneOnOnes;
		public float shotStopping;
		public float savingPenalties;
		public float flair;
		public float marking;
		public float tackling;
		public float creativity;
		public float movement;
		public float finishing;
		public float dribbling;
		public float longshots;
		public float crossing;
		public float control;
		public float longPassing;
		public float passing;
		public float corners;
		public float freekicks;
		public float penalties;
		public float stamina;
		public float workRate;
		public float volleying;
	}
}
