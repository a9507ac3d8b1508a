/// <summary>
/// ManagedClub.MatchdayType: 0 plays the manager's match in the quick engine, 1 (the default)
/// in the match engine, after which the match report's Continue button takes the flow on.
/// </summary>
public enum MatchdayType
{
	Group = 1
}
