/// <summary>
/// Grouped scores of a goalkeeper. The values index PlayerAttributes.groupedAttrs, so they run 0 to
/// Count-1 with no gaps.
/// </summary>
public enum GroupedGKAttributes
{
	Defense = 0,
	Attack = 1,
	Saving = 2,
	Passing = 3,
	OneOnOne = 4,
	Aerial = 5
}
