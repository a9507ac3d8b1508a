/// <summary>
/// Grouped scores of an outfield player. The values index PlayerAttributes.groupedAttrs, so they run
/// 0 to Count-1 with no gaps.
/// </summary>
public enum GroupedOutfieldAttributes
{
	Defense = 0,
	Attack = 1,
	Tackling = 2,
	Shooting = 3,
	Passing = 4,
	Dribbling = 5,
	Strength = 6,
	Pace = 7
}
