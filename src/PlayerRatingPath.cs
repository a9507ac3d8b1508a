/// <summary>
/// The rating path picked for a player, with the age and rating offsets that place him on it.
/// </summary>
public class PlayerRatingPath
{
	public PlayerRatingPath()
	{
	}

	public int pathID;

	public int ageOffset;

	public int ratingOffset;
}
