using System.Collections.Generic;
/// <summary>
/// What reaching a manager level grants: club points and cash, or credits and season attribute
/// boosts.
/// </summary>
public class ManagerLevelReward
{
	public int ClubPoints;

	public int Cash;

	public int creditsReward;

	public List<SeasonAttribute> seasonAttributes = new List<SeasonAttribute>();
}
