/*
 * Builds one league record from a data row plus arrays of club ids and honours, then normalises
 * its season schedule. LoadNamePack later supplies the display name and photo from a name pack
 * row. The constructor reads Game.instance.g_continentalCompetitions and, through
 * CountryData.GetContinent, Game.instance.g_CountryData, so both must be filled before leagues are
 * built. Static helpers look leagues up in Game.instance.g_LeagueData by id or by division and
 * association.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeagueData
{
	public int LeagueID;
	public string Name;
	public bool SpecialChars;
	public string PhotoFilename;
	public int BaseImgURLType;
	public int AssociationID;
	public int Division;
	public int NumPromoted;
	public int NumRelegated;
	public int NumRounds;
	public int NumTeams;
	public int SeasonOneStart;
	public int SeasonOneEnd;
	public int SeasonOneBreak;
	public int SeasonOneBreakLength;
	public int SeasonTwoStart;
	public int SeasonTwoEnd;
	public int SeasonTwoBreak;
	public int SeasonTwoBreakLength;
	public int BeginTransferMonth;
	public int BeginTransferDay;
	public int EndTransferMonth;
	public int EndTransferDay;
	public List<int> ClubIDs;
	public Dictionary<int, int> Honours;

	public LeagueData ()
	{
		this.LeagueID = 0;
		this.Name = string.Empty;
		this.SpecialChars = false;
		this.PhotoFilename = null;
		this.BaseImgURLType = 0;
		this.AssociationID = 0;
		this.Division = 0;
		this.NumPromoted = 0;
		this.NumRelegated = 0;
		this.NumRounds = 0;
		this.NumTeams = 0;
		this.SeasonOneStart = 0;
		this.SeasonOneEnd = 0;
		this.SeasonOneBreak = 0;
		this.SeasonOneBreakLength = 0;
		this.SeasonTwoStart = 0;
		this.SeasonTwoEnd = 0;
		this.SeasonTwoBreak = 0;
		this.SeasonTwoBreakLength = 0;
		this.BeginTransferMonth = 0;
		this.BeginTransferDay = 0;
		this.EndTransferMonth = 0;
		this.EndTransferDay = 0;
		this.ClubIDs = new List<int> ();
	}

	public LeagueData (string[] fields, int[] clubIDs, int[] honours)
	{
		this.LeagueID = int.Parse (fields [0]);
		// Placeholder name from the division column, e.g. division 2 gives "League 2", until
		// LoadNamePack sets the real one.
		this.Name = "League " + fields [4];
		this.SpecialChars = false;
		this.PhotoFilename = null;
		this.BaseImgURLType = 0;
		this.AssociationID = int.Parse (fields [3]);
		this.Division = int.Parse (fields [4]);
		this.NumPromoted = int.Parse (fields [5]);
		this.NumRelegated = int.Parse (fields [6]);
		this.NumRounds = int.Parse (fields [7]);
		this.NumTeams = int.Parse (fields [8]);
		// Column 9 is shifted down by one, and a result of 0 becomes 12 further down, so input 1
		// ends as 12 and input 8 as 7. The honours filter runs before that wrap and sees the
		// unwrapped value.
		this.SeasonOneStart = int.Parse (fields [9]) - 1;
		this.SeasonOneEnd = int.Parse (fields [10]);
		this.SeasonOneBreak = int.Parse (fields [11]);
		if (this.SeasonOneBreak > 0) {
			// Rescales a positive break from a 48-step scale to a 52-step scale, rounding up and
			// capping at 52. For example, 24 gives 26, 47 gives 51, and 50 gives 55, which is
			// capped to 52.
			this.SeasonOneBreak = Math.Min ((int)Math.Ceiling (this.SeasonOneBreak / 48f * 52f), 52);
		}
		this.SeasonOneBreakLength = int.Parse (fields [12]);
		this.SeasonTwoStart = int.Parse (fields [13]) - 1;
		this.SeasonTwoEnd = 0;
		this.SeasonTwoBreak = int.Parse (fields [15]);
		if (this.SeasonTwoBreak > 0) {
			this.SeasonTwoBreak = Math.Min ((int)Math.Ceiling ((decimal)this.SeasonTwoBreak / 48 * new decimal (52)), 52);
		}
		this.SeasonTwoBreakLength = int.Parse (fields [16]);
		this.BeginTransferMonth = int.Parse (fields [17]);
		this.BeginTransferDay = int.Parse (fields [18]);
		this.EndTransferMonth = int.Parse (fields [19]);
		this.EndTransferDay = int.Parse (fields [20]);
		this.ClubIDs = new List<int> ();
		this.ClubIDs.AddRange (clubIDs);
		// A non-zero column 14 replaces the end read from column 10. The association and
		// continental rules below can still override it.
		if (fields [14] != "0") {
			this.SeasonOneEnd = int.Parse (fields [14]);
		}
		// Honours is a flat list of pairs read from the end: the odd index is the dictionary key
		// and the one before it the value. An odd-length array leaves Honours null. With start
		// before end, keys of 2017 or more are skipped; otherwise only keys above 2017 are
		// skipped. Example: {5, 2016, 7, 2017} with start 7 and end 6 adds 2017→7 and 2016→5. A
		// repeated key makes Dictionary.Add throw ArgumentException.
		if (honours.Length % 2 == 0) {
			this.Honours = new Dictionary<int, int> ();
			for (int i = honours.Length - 1; i > 0; i -= 2) {
				int num = 2017;
				if (this.SeasonOneStart < this.SeasonOneEnd) {
					if (honours [i] >= num) {
						continue;
					}
				} else if (honours [i] > num) {
					continue;
				}
				this.Honours.Add (honours [i], honours [i - 1]);
			}
		}
		if (this.SeasonOneStart == 0) {
			this.SeasonOneStart = 12;
		}
		if (this.SeasonTwoStart == 0) {
			this.SeasonTwoStart = 12;
		}
		// Any round count other than 2, 3 or 4, including 0, is forced to 2.
		if (this.NumRounds != 2 && this.NumRounds != 3 && this.NumRounds != 4) {
			this.NumRounds = 2;
		}
		if (this.AssociationID == 13) {
			this.SeasonOneEnd = 11;
		} else if (this.AssociationID == 68 || this.AssociationID == 107) {
			this.SeasonOneEnd = 6;
		} else if (this.AssociationID == 232) {
			this.SeasonOneEnd = 11;
		} else if (this.AssociationID == 32) {
			this.SeasonOneEnd = 1;
		} else if (this.AssociationID == 41) {
			this.SeasonOneEnd = 9;
		}
		// This runs last among the season rules. A league whose association appears in any
		// continental competition therefore takes start and end from its continent, overriding
		// every earlier value. Continent 1, 5 or an unknown id all get 7 and 6.
		foreach (ContinentalComp current in Game.instance.g_continentalCompetitions.Values) {
			for (int num2 = 0; num2 < current.associations.Count; num2++) {
				if (this.AssociationID == current.associations [num2].associd) {
					switch (CountryData.GetContinent (this.AssociationID)) {
					case 1:
					default:
						this.SeasonOneStart = 7;
						this.SeasonOneEnd = 6;
						break;
					case 2:
					case 3:
						this.SeasonOneStart = 1;
						this.SeasonOneEnd = 11;
						break;
					case 4:
					case 6:
						this.SeasonOneStart = 3;
						this.SeasonOneEnd = 10;
						break;
					}
				}
			}
		}
		if (this.LeagueID == 3 || this.LeagueID == 40) {
			this.NumPromoted = 2;
		}
	}

	public static string GetLink (int ID)
	{
		string result = "UNKNOWN";
		if (Game.instance.g_LeagueData.ContainsKey (ID)) {
			result = Helpers.GetLinkText (LeagueData.GetName (ID), Helpers.LinkTextType.League, ID);
		}
		return result;
	}

	public static string GetName (int id)
	{
		if (Game.instance.g_LeagueData.ContainsKey (id)) {
			return Game.instance.g_LeagueData [id].Name;
		}
		return "UNKNOWN";
	}

	public void LoadNamePack (string[] fields)
	{
		// 'ş' is folded to 's' and the HTML entity &#39; to an apostrophe. The photo path is
		// prefixed with Game.instance.NamePackLeagueImageURL only when a fifth column equals "1".
		this.Name = fields [1].Replace ('ş', 's').Replace ("&#39;", "'");
		this.SpecialChars = (fields [2].Length > 0 && fields [2] == "1");
		this.PhotoFilename = fields [3];
		if (fields.Length > 4 && fields [4] == "1") {
			this.PhotoFilename = Game.instance.NamePackLeagueImageURL + fields [3];
		}
		// For one specific application identifier, the name comes from
		// Translation.chineseBuildLeagueNames by league id. Otherwise it is composed as country
		// name plus division, via CountryData.GetName, which throws for an association id that is
		// not loaded unless it is 0 or 2.
		if (Application.identifier == "com.jallevik.sm2018") {
			if (Translation.chineseBuildLeagueNames.ContainsKey (this.LeagueID)) {
				this.Name = Translation.chineseBuildLeagueNames [this.LeagueID];
			} else {
				this.Name = CountryData.GetName (this.AssociationID) + " " + this.Division;
			}
		}
		// With exactly five columns, column 4 must be an integer or int.Parse throws. Rows with
		// more columns leave BaseImgURLType unchanged even when the photo prefix was applied.
		if (fields.Length == 5) {
			this.BaseImgURLType = int.Parse (fields [4]);
		}
	}

	/// <summary>
	/// Linear scan that returns the first league, in enumeration order, matching both division and
	/// association, or null if none matches.
	/// </summary>
	public static LeagueData GetLeague (int division, int associd)
	{
		Dictionary<int, LeagueData> g_LeagueData = Game.instance.g_LeagueData;
		using (Dictionary<int, LeagueData>.KeyCollection.Enumerator enumerator = g_LeagueData.Keys.GetEnumerator ()) {
			while (enumerator.MoveNext ()) {
				int current = enumerator.Current;
				if (g_LeagueData [current].Division == division && g_LeagueData [current].AssociationID == associd) {
					return g_LeagueData [current];
				}
			}
		}
		return null;
	}

	public static int GetAssocID (int leagueID)
	{
		Dictionary<int, LeagueData> g_LeagueData = Game.instance.g_LeagueData;
		if (g_LeagueData.ContainsKey (leagueID)) {
			return g_LeagueData [leagueID].AssociationID;
		}
		return -1;
	}
}
