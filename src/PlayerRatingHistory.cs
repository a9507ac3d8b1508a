using System;
/// <summary>
/// A change of a player's overall rating and the date it happened.
/// </summary>
public class PlayerRatingHistory
{
	public PlayerRatingHistory()
	{
	}

	public DateTime date;

	public int rating;
}
