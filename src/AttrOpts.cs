using System;

/// <summary>
/// Options for working out a player's attributes. SetDefaultAttrOpts gives the plain view: the
/// current date, votes used, training and youth academy boosts added, nothing hidden.
/// </summary>
public class AttrOpts
{
	public bool fogofwar;

	/// <summary>
	/// Shows the attack and defence group scores even when some of their members are hidden.
	/// </summary>
	public bool alwaysShowAttDef;

	/// <summary>
	/// Adds the attribute changes won in training (TrainingPlayer.attributeAlterations).
	/// </summary>
	public bool playertrainingon;

	/// <summary>
	/// Adds the youth academy starting boosts (TrainingPlayer.youthAcademyBoosts).
	/// </summary>
	public bool youthBoosts;

	/// <summary>
	/// Uses the match-day rating instead of the player's rating.
	/// </summary>
	public bool matchdayrating;

	/// <summary>
	/// Date the rating and age are taken at; DateTime.MinValue means the current game date.
	/// </summary>
	public DateTime date;

	public bool usevotes;

	/// <summary>
	/// Spreads birthdays over the year so the age does not tick over for everyone on the same day.
	/// </summary>
	public bool randonage;

	public bool donotround;

	public void SetDefaultAttrOpts()
	{
		fogofwar = false;
		alwaysShowAttDef = false;
		playertrainingon = true;
		youthBoosts = true;
		matchdayrating = false;
		date = DateTime.MinValue;
		usevotes = true;
		randonage = true;
		donotround = false;
	}
}
