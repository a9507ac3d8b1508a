/// <summary>
/// The side bar's tab groups on desktop. The values match UI's *_TAB_DISPLAY constants; 0 shows
/// none.
/// </summary>
public enum ETabsType
{
	Club = 1,
	Facilities = 2,
	Competition = 3,
	Transfers = 4,
	Search = 5,
	Community = 6,
	Shop = 7,
	Settings = 8
}
