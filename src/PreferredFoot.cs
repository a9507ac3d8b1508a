/// <summary>
/// PlayerData.Foot: 0 right, 1 left, 2 both (the match engine's "r", "l", "b").
/// </summary>
public enum PreferredFoot
{
	Right,
	Left,
	Both
}
