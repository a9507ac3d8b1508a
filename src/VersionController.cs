/*
 * Restores part of a Game from a save reader, one read at a time in a fixed order, so the calls
 * must mirror the order in which the values were written. Version 1 fills several Game fields and
 * static Tutorial state. Version 2 then reads the int list passed to
 * ManagerTraits.setAvailableTraits.
 */
using System;
using ES2Types;

public class VersionController {
	private Game data;
	private ES2Reader reader;

	public VersionController(Game GameData, ES2Reader SaveReader)
	{
		data = GameData;
		reader = SaveReader;
	}

	/// <summary>
	/// saveVersion is not used; versions 1 and 2 are always attempted.
	/// </summary>
	public void LoadDataForVersion(int saveVersion)
	{
		// Version 1 always runs before version 2, because both consume the same reader in
		// sequence.
		for (int i = 1; i <= 2; i++) {
			this.SelectLoadForVersion(i);
		}
	}

	public void SelectLoadForVersion(int version) {
		switch (version) {
		case 1:
			this.LoadForVersion1();
			break;
		case 2:
			ManagerTraits.setAvailableTraits(reader.ReadList<int>());
			break;
		}
	}

	private void LoadForVersion1() 
	{
		data.g_ManagersOfTheMonth = reader.ReadDictionary<int, ManagerList>();
		data.g_TeamOfTheMonth = reader.ReadDictionary<int, BestTeamDictionary>();
		data.g_youthPlayersOfTheMonth = reader.ReadDictionary<int, BestPlayerDictionary>();
		data.g_playersOfTheMonth = reader.ReadDictionary<int, BestPlayerDictionary>();

		data.g_Scouts = reader.ReadDictionary<int, Scout>();
		data.ChosenCountries = reader.ReadList<int>();
		data.transferInstance = reader.Read<Transfers>();
		// A bool flag comes before the fixture. Any exception while reading the flag or the
		// fixture is caught, and the tutorial reads still follow.
		try {
			bool g_matchdayNextFixtureNull = reader.Read<bool>();
			if (g_matchdayNextFixtureNull) {
				data.g_matchday_nextfix = null;
			} else 
			{
				data.g_matchday_nextfix = reader.Read<Fixture>();
			}
		} catch(Exception) {
		}
		
		data.tutorial = reader.Read<Tutorial>();
		Tutorial.currentStage = reader.Read<Tutorial.Stage> ();
		Tutorial.waitForScreen = reader.Read<bool>();
		Tutorial.screenIDForNextStage = reader.Read<int>();
	}
}
