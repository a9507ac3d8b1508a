/// <summary>
/// What reaching a manager level grants: club points and cash.
/// </summary>
public class ManagerLevelReward
{
	public int ClubPoints;

	public int Cash;
}
