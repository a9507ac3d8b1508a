/// <summary>
/// Why a scout could not be sent to watch a player.
/// </summary>
public enum ScoutAssignmentError
{
	/// <summary>
	/// No scout is free.
	/// </summary>
	ScoutUnavailable,
	/// <summary>
	/// The player does not exist or has no club to be watched at.
	/// </summary>
	InvalidPlayer,
	/// <summary>
	/// The player's club is on a continent the scouting network does not reach yet.
	/// </summary>
	PlayerCountryLocked
}
