/*
 * Describes one manager built from a delimited row, and offers static lookups into
 * Game.instance.g_ManagerData by id. GetName and GetCountryDataID fall back to a default when the
 * id is unknown, while GetClubID does not check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class ManagerData
{
	public ManagerData()
	{
		this.Forename = "Forename";
		this.Surname = "Surname";
		this.CountryDataID = 0;
		this.SpecialChars = false;
		this.DateOfBirth = DateTime.MinValue;
		this.ClubID = 0;
		this.PhotoFilename = string.Empty;
		this.ManagerDataID = 0;
	}

	/// <summary>
	/// Reads fields 0 to 5, 8 and 9, so the row needs at least ten fields. Single and double quotes
	/// are stripped from both names whatever fields[0] holds.
	/// </summary>
	public ManagerData(string[] fields)
	{
		if (int.Parse(fields[0]) != 0)
		{
			this.Forename = fields[1].Replace("'",string.Empty).Replace("\"",string.Empty);
			this.Surname = fields[2].Replace("'",string.Empty).Replace("\"",string.Empty);
		}
		else
		{
			this.Forename = fields[1].Replace("'",string.Empty).Replace("\"",string.Empty);
			this.Surname = fields[2].Replace("'",string.Empty).Replace("\"",string.Empty);
		}
		this.CountryDataID = int.Parse(fields[3]);
		// True only for the exact text "1".
		this.SpecialChars = (fields[8] == "1");
		this.DateOfBirth = default(DateTime).FromEpochSeconds(int.Parse(fields[4]));
		this.ClubID = int.Parse(fields[5]);
		this.PhotoFilename = string.Empty;
		this.ManagerDataID = int.Parse(fields[9]);
	}

	/// <summary>
	/// Id 0 gives the name saved under a fixed PlayerPrefs key when one is present; a known id
	/// gives "Forename Surname"; anything else returns the translated "Squad-Manager" text.
	/// </summary>
	public static string GetName(int ID)
	{
		string result = Translation.GetText("Squad-Manager");
		if (ID == 0)
		{
			if (PlayerPrefs.HasKey("playerusernamekey1234"))
			{
				result = PlayerPrefs.GetString("playerusernamekey1234");
			}
		}
		else if (Game.instance.g_ManagerData.ContainsKey(ID))
		{
			result = Game.instance.g_ManagerData[ID].Forename + " " + Game.instance.g_ManagerData[ID].Surname;
			return result;
		}
		return result;
	}

	public static int GetCountryDataID(int ID)
	{
		if (Game.instance.g_ManagerData.ContainsKey(ID))
		{
			return Game.instance.g_ManagerData[ID].CountryDataID;
		}
		return 0;
	}

	/// <summary>
	/// Precondition: managerID must be in g_ManagerData.
	/// </summary>
	public static int GetClubID(int managerID)
	{
		return Game.instance.g_ManagerData[managerID].ClubID;
	}

	public string Forename = string.Empty;

	public string Surname = string.Empty;

	public int CountryDataID;

	public bool SpecialChars;

	public DateTime DateOfBirth;

	public int ClubID;

	public string PhotoFilename = string.Empty;

	public int ManagerDataID;
	/// <summary>
	/// Neither constructor sets this, so it stays null until it is assigned.
	/// </summary>
	public List<CareerEntry> CareerHistory;
}
