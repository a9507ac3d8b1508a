/// <summary>
/// What a scout is sent to look at. Stored as an int in ScoutSearch.type.
/// </summary>
public enum ScoutAssignmentTypes
{
	Player = 0,
	Club = 1,
	Country = 2
}
