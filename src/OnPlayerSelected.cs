/// <summary>
/// Called with the player whose row was tapped in a SquadList used as a picker.
/// </summary>
public delegate void OnPlayerSelected(int playerID);
