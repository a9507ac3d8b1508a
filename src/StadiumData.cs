/*
 * Stadium record built from a data row and named later by LoadNamePack. Its static getters over
 * Game.instance.g_StadiumData return 0 or a placeholder name for missing ids.
 */
using System;
using UnityEngine;

public class StadiumData
{
	public string Name;

	public int Size;

	public int CountryDataID;

	public int StadiumDataID;

	public StadiumData ()
	{
		this.Name = "STADIUM NAME UNKNOWN";
		this.StadiumDataID = 0;
		this.Size = 0;
		this.CountryDataID = 0;
	}

	public StadiumData (string[] fields)
	{
		this.Name = "STADIUM NAME UNKNOWN";
		this.StadiumDataID = int.Parse (fields [7]);
		this.Size = int.Parse (fields [2]);
		this.CountryDataID = int.Parse (fields [6]);
	}

	public void LoadNamePack (string[] fields)
	{
		// Column 0 is mapped through g_StadiumDataIDLookup, whose indexer throws if the id is
		// absent. The mapped id selects a China-build name when one exists; otherwise the row name
		// gets the same character folding as league names.
		int num = Game.instance.g_StadiumDataIDLookup [int.Parse (fields [0])];
		if (Game.instance.IsChinaBuild && Translation.chineseBuildStadiumNames.ContainsKey (num)) {
			this.Name = Translation.chineseBuildStadiumNames [num];
		} else {
			this.Name = fields [1].Replace ('ş', 's').Replace ("&#39;", "'");
		}
	}

	public static int GetCountryDataID (int ID)
	{
		if (Game.instance.g_StadiumData.ContainsKey (ID)) {
			return Game.instance.g_StadiumData [ID].CountryDataID;
		}
		return 0;
	}

	public static string GetName (int ID)
	{
		if (Game.instance.g_StadiumData.ContainsKey (ID)) {
			return Game.instance.g_StadiumData [ID].Name;
		}
		return "UNKNOWN STADIUM NAME";
	}

	public static int GetSize (int ID)
	{
		if (!Game.instance.g_StadiumData.ContainsKey (ID)) {
			return 0;
		}
		if (Game.instance.ManagedClub == null) {
			return Game.instance.g_StadiumData [ID].Size;
		}
		// The managed club's own stadium reports its base size plus g_AddedStadiumSeats, e.g. a
		// base of 20000 with 1500 added gives 21500. Other stadiums, and every stadium when no
		// club is managed, return the base size.
		if (ID == Club.GetStadiumDataID (Game.instance.ManagedClub [Game.instance.g_currUser].ClubID)) {
			return Game.instance.g_StadiumData [ID].Size + Game.instance.g_AddedStadiumSeats;
		}
		return Game.instance.g_StadiumData [ID].Size;
	}
}
