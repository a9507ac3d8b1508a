/*
 * Holds static lookup tables for a match-tactics setup. Six dictionaries map small integer ids,
 * each starting at 1, to fixed "inst-" string keys for tackling, passing, tempo, mentality,
 * attacking and pressing settings. A 10-by-7 grid of player position names is filled through
 * Helpers.GetPlayerPositionString once, when the class is first used. getFormationPositionName
 * reads a single cell of that grid from a two-value coordinate. All members are static and public,
 * so every caller shares the same tables, and a change made by one caller is seen by all.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Although it derives from MonoBehaviour, every member here is static, so callers read the tables
/// through the class name and need no attached component.
/// </summary>
public class Tactics: MonoBehaviour
{

	/// <summary>
	/// Keys run 1 to 5 with no 0 entry, so reading id 0 or 6 through the indexer throws
	/// KeyNotFoundException; TryGetValue avoids that.
	/// </summary>
	public static Dictionary<int, string> tacklingStyles = new Dictionary<int, string>() {
		{1, "inst-tacklingstyle-1"},
		{2, "inst-tacklingstyle-2"},
		{3, "inst-tacklingstyle-3"},
		{4, "inst-tacklingstyle-4"},
		{5, "inst-tacklingstyle-5"}
	};

	/// <summary>
	/// Only ids 1 to 4 exist here, one fewer than the tackling table, so code that shares a range
	/// across tables must check each one separately.
	/// </summary>
	public static Dictionary<int, string> passingStyles = new Dictionary<int, string>() {
		{1, "inst-passingstyleid-1"},
		{2, "inst-passingstyleid-2"},
		{3, "inst-passingstyleid-3"},
		{4, "inst-passingstyleid-4"}
	};

	/// <summary>
	/// Ids 1 to 3; any other id is missing.
	/// </summary>
	public static Dictionary<int, string> tempoStyle = new Dictionary<int, string>() {
		{1, "inst-tempoid-1"},
		{2, "inst-tempoid-2"},
		{3, "inst-tempoid-3"}
	};

	/// <summary>
	/// Ids 1 to 5, the same range as tacklingStyles and attackingStyle.
	/// </summary>
	public static Dictionary<int, string> mentalityStyle = new Dictionary<int, string>() {
		{1, "inst-mentality-1"},
		{2, "inst-mentality-2"},
		{3, "inst-mentality-3"},
		{4, "inst-mentality-4"},
		{5, "inst-mentality-5"}
	};

	/// <summary>
	/// Ids 1 to 5; a lookup outside that range finds no entry.
	/// </summary>
	public static Dictionary<int, string> attackingStyle = new Dictionary<int, string>() {
		{1, "inst-attackingstyle-1"},
		{2, "inst-attackingstyle-2"},
		{3, "inst-attackingstyle-3"},
		{4, "inst-attackingstyle-4"},
		{5, "inst-attackingstyle-5"}
	};

	/// <summary>
	/// Ids 1 to 3, the same range as tempoStyle.
	/// </summary>
	public static Dictionary<int, string> pressingStyle = new Dictionary<int, string>() {
		{1, "inst-pressingid-1"},
		{2, "inst-pressingid-2"},
		{3, "inst-pressingid-3"}
	};

	/// <summary>
	/// The first index is the row, running from goal (row 0, all goalkeeper) through defence and
	/// midfield to the forward line (rows 8 and 9). The second index is the column, 0 to 6, running
	/// from the right flank (column 0) to the left flank (column 6). Rows 1 and 2, rows 3 and 4,
	/// and rows 8 and 9 hold the same names. Rows 7 to 9 fill two columns on each flank, so there,
	/// column 1 gives the same name as column 0. For example, row 7, column 1 gives the right wing
	/// forward name.
	/// </summary>
	public static string[,] formationPositionNames = new string[,]{
		{Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.GOALKEEPER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.GOALKEEPER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.GOALKEEPER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.GOALKEEPER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.GOALKEEPER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.GOALKEEPER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.GOALKEEPER)},
		{Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.RIGHT_BACK), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.CENTRAL_BACK), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.CENTRAL_BACK), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.CENTRAL_BACK), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.CENTRAL_BACK), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.CENTRAL_BACK), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.LEFT_BACK)},
		{Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.RIGHT_BACK), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.CENTRAL_BACK), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.CENTRAL_BACK), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.CENTRAL_BACK), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.CENTRAL_BACK), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.CENTRAL_BACK), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.LEFT_BACK)},
		{Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.RIGHT_MIDFIELDER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.DEFENSIVE_MIDFIELDER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.DEFENSIVE_MIDFIELDER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.DEFENSIVE_MIDFIELDER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.DEFENSIVE_MIDFIELDER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.DEFENSIVE_MIDFIELDER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.LEFT_MIDFIELDER)},
		{Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.RIGHT_MIDFIELDER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.DEFENSIVE_MIDFIELDER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.DEFENSIVE_MIDFIELDER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.DEFENSIVE_MIDFIELDER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.DEFENSIVE_MIDFIELDER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.DEFENSIVE_MIDFIELDER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.LEFT_MIDFIELDER)},
		{Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.RIGHT_WINGER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.CENTRAL_MIDFIELDER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.CENTRAL_MIDFIELDER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.CENTRAL_MIDFIELDER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.CENTRAL_MIDFIELDER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.CENTRAL_MIDFIELDER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.LEFT_WINGER)},
		{Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.RIGHT_WING_FORWARD), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.ATTACKING_MIDFIELDER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.ATTACKING_MIDFIELDER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.ATTACKING_MIDFIELDER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.ATTACKING_MIDFIELDER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.ATTACKING_MIDFIELDER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.LEFT_WING_FORWARD)},
		{Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.RIGHT_WING_FORWARD), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.RIGHT_WING_FORWARD), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.ATTACKING_MIDFIELDER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.ATTACKING_MIDFIELDER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.ATTACKING_MIDFIELDER), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.LEFT_WING_FORWARD), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.LEFT_WING_FORWARD)},
		{Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.RIGHT_FORWARD), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.RIGHT_FORWARD), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.CENTRE_FORWARD), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.CENTRE_FORWARD), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.CENTRE_FORWARD), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.LEFT_FORWARD), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.LEFT_FORWARD)},
		{Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.RIGHT_FORWARD), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.RIGHT_FORWARD), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.CENTRE_FORWARD), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.CENTRE_FORWARD), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.CENTRE_FORWARD), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.LEFT_FORWARD), Helpers.GetPlayerPositionString (GetPlayerPositionHistoryIndex.LEFT_FORWARD)}
	};

	/// <summary>
	/// Returns the position name at a grid cell. formationValues[0] is the column, 0 to 6, and
	/// formationValues[1] is the row, 0 to 9; any further elements are ignored. An array shorter
	/// than two elements, or values outside those ranges, throws IndexOutOfRangeException, and a
	/// null array throws NullReferenceException.
	/// </summary>
	public static string getFormationPositionName (int[] formationValues)
	{
		string positionType = string.Empty;
		// The two values are read in swapped order: element 1 selects the row and element 0 the
		// column. For example, {3, 5} gives row 5, column 3, the central midfielder name. {0, 1}
		// gives row 1, column 0, the right back name. {6, 9} gives the left forward name.
		positionType = Tactics.formationPositionNames [formationValues [1], formationValues [0]];
		return positionType;
	}
}
