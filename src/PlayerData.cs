/*
 * Holds one player's data parsed from a delimited row, whose names and photo LoadNamePack can
 * overwrite from a name pack row, plus static getters that look up Game.instance.g_PlayerData by
 * player id. Only GetPosition and GetPlayerRespawnDate check that the id exists; the other getters
 * index directly, so callers should test PlayerExists first. Respawned players take their names
 * from Player.GetRespawnName instead of the stored fields. The row constructor finishes by caching
 * positionColour, which reads the position fields it has just set.
 */
using System;
using UnityEngine;

public class PlayerData
{
	public PlayerData()
	{
		this.InDecline = false;
		this.PendingTransferExists = false;
		this.AttributesRankVotes = 0;
		this.AttributesRankVotesInt = 0;
		this.AttributesRank = string.Empty;
		this.AttributesRankInt = string.Empty;
	}
	
	/// <summary>
	/// Surname is first set to the same field text that later becomes PlayerDataID; fields 0 to 2
	/// are not read here.
	/// </summary>
	public PlayerData(string[] fields)
	{
		this.Forename = "Player";
		this.Surname = (fields.Length > 14) ? fields[16] : "0";
		this.CountryDataID = int.Parse(fields[5]);
		this.PhotoFileName = fields[9];
		this.SpecialChars = (fields.Length > 14 && fields[15] == "1");
		this.Position = int.Parse(fields[3]);
		this.PreferredPosition = int.Parse(fields[4]);
		this.Rating = int.Parse(fields[6]);
		this.DateOfBirth = default(DateTime).FromEpochSeconds(int.Parse(fields[7]));
		this.Foot = int.Parse(fields[8]);
		// An empty field gives 0 rather than a parse error.
		this.Height = ((fields[10].Length > 0) ? int.Parse(fields[10]) : 0);
		this.Weight = ((fields[11].Length > 0) ? int.Parse(fields[11]) : 0);
		this.Potential = ((fields[12].Length > 0) ? int.Parse(fields[12]) : 0);
		// Only a negative number sets InDecline. Example: "-1" gives true, while "3" or an empty
		// field gives false.
		this.InDecline = ((((fields[13].Length > 0) ? int.Parse(fields[13]) : 0) < 0) ? true : false);
		this.Description = ((fields.Length > 14) ? int.Parse(fields[14]) : 0);
		this.PlayerDataID = ((fields.Length > 14) ? int.Parse(fields[16]) : 0);
		this.CountryDataID = int.Parse(fields[5]);
		this.SpecialCharsInt = (fields.Length > 14 && fields[15] == "1");
		this.PendingTransferExists = false;
		this.AttributesRankVotes = 0;
		this.AttributesRankVotesInt = 0;
		this.AttributesRank = string.Empty;
		this.AttributesRankInt = string.Empty;
		// Must come after Position and PreferredPosition are set, since the colour is derived from
		// them.
		this.positionColour = SetPositionColour();
	}

	/// <summary>
	/// Besides returning a colour, fills PreferredPosition from Position when it is 0. The masks
	/// are tested in order and the first match wins: 0x01 is bit 0, 0x7e is bits 1 to 6, 0x1ff0 is
	/// bits 4 to 12 and 0xe000 is bits 13 to 15. Example: a value of 0x20 (bit 5) matches the
	/// second mask before the third is tried. A value with none of bits 0 to 15 set gives white.
	/// </summary>
	public Color SetPositionColour()
	{
		if(PreferredPosition == 0)
		{
			PreferredPosition = Position;
		}
		if((PreferredPosition & 0x01) > 0)
		{
			return Helpers.HexToColour("FF4500FF");
		}
		if((PreferredPosition & 0x7e) > 0)
		{
			return Helpers.HexToColour("EAFF00FF");
		}
		if((PreferredPosition & 0x1ff0) > 0)
		{
			return Helpers.HexToColour("6BFF00FF");
		}
		if((PreferredPosition & 0xe000) > 0)
		{
			return Helpers.HexToColour("00D5FFFF");
		}
		return Color.white;
	}
	
	/// <summary>
	/// Reads fields 1 and 2; a null rank text becomes an empty string. The Int copies get the same
	/// values.
	/// </summary>
	public void SetAttributeData(string[] attributesRankFields)
	{
		this.AttributesRankVotes = int.Parse(attributesRankFields[1]);
		this.AttributesRank = (attributesRankFields[2] != null) ? attributesRankFields[2] : string.Empty;
		this.AttributesRankInt = (attributesRankFields[2] != null) ? attributesRankFields[2] : string.Empty;
		this.AttributesRankVotesInt = int.Parse(attributesRankFields[1]);
	}
	
	public void LoadNamePack(string[] fields)
	{
		// Replaces 'ş' with 's' and the HTML entity for an apostrophe with a plain apostrophe.
		this.Forename = fields[1].Replace('ş','s').Replace("&#39;","'");
		this.Surname = fields[2].Replace('ş','s').Replace("&#39;","'");
		this.SpecialChars = (fields[3].Length > 0 && fields[3] == "1");
		// The photo is replaced only when the row has at least six fields; fields[4] of "1"
		// prefixes the game's player image URL.
		if (fields.Length > 5)
		{
			if (fields[4] == "1")
			{
				this.PhotoFileName = Game.instance.NamePackPlayerImageURL + fields[5];
			}
			else
			{
				this.PhotoFileName = fields[5];
			}
		}
		
		// In that build both names are replaced: the surname comes from the lookup by
		// PlayerDataID, or is empty if there is no entry, and the forename is always empty.
		if (Game.instance.IsChinaBuild) {

			if (Translation.chineseBuildPlayerNames.ContainsKey (PlayerDataID)) {
				Forename = string.Empty;
				Surname = Translation.chineseBuildPlayerNames [PlayerDataID];
			} else {
				Forename = string.Empty;
				Surname = string.Empty;
			}
		}
	}
	
	public static bool PlayerExists(int playerID)
	{
		return Game.instance.g_PlayerData.ContainsKey(playerID);
	}
	
	public static int GetRating(int PlayerID)
	{
		return Game.instance.g_PlayerData[PlayerID].Rating;
	}
	
	public static int GetOldRating(int playerID)
	{
		return Game.instance.g_PlayerData[playerID].OldRating;
	}
	
	/// <summary>
	/// A respawned player (any RespawnDate other than MinValue) uses the second respawn name; any
	/// other player needs an id present in g_PlayerData.
	/// </summary>
	public static string GetSurname(int playerID)
	{
		if(GetPlayerRespawnDate(playerID) != DateTime.MinValue)
		{
			string[] names = Player.GetRespawnName(playerID);
			return names[1];
		}
		return Game.instance.g_PlayerData[playerID].Surname;
	}
	
	/// <summary>
	/// Same rule as GetSurname, using the first respawn name.
	/// </summary>
	public static string GetForename(int playerID)
	{
		if(GetPlayerRespawnDate(playerID) != DateTime.MinValue)
		{
			string[] names = Player.GetRespawnName(playerID);
			return names[0];
		}
		return Game.instance.g_PlayerData[playerID].Forename;
	}
	
	public static void SetPendingTransferExists(int playerId, bool val)
	{
		Game.instance.g_PlayerData[playerId].PendingTransferExists = val;
	}

	public static DateTime GetLastTransferDate(int playerID)
	{
		return Game.instance.g_PlayerData[playerID].LastTransferDate;
	}
	
	public static string GetAttributesRank(int playerID)
	{
		return Game.instance.g_PlayerData[playerID].AttributesRank;
	}
	
	public static int GetAttributesRankVotes(int playerID)
	{
		return Game.instance.g_PlayerData[playerID].AttributesRankVotes;
	}
	
	public static int GetCountryDataID(int playerID)
	{
		return Game.instance.g_PlayerData[playerID].CountryDataID;
	}
	
	/// <summary>
	/// An unknown id returns 0 rather than failing.
	/// </summary>
	public static int GetPosition(int playerID)
	{
		if(Game.instance.g_PlayerData.ContainsKey(playerID))
		{
			return Game.instance.g_PlayerData[playerID].Position;
		}
		return 0;
	}
	
	public static int GetPreferredPosition(int playerID)
	{
		return Game.instance.g_PlayerData[playerID].PreferredPosition;
	}
	
	/// <summary>
	/// An unknown id gives position 0 and so returns false.
	/// </summary>
	public static bool IsGoalKeeper(int playerID)
	{
		return GetPosition(playerID) == 1;
	}

	public static DateTime GetDateOfBirth(int playerID)
	{
		return Game.instance.g_PlayerData[playerID].DateOfBirth;
	}

	public static int GetFoot(int playerID)
	{
		return Game.instance.g_PlayerData[playerID].Foot;
	}

	public static int GetHeight(int playerID)
	{
		return Game.instance.g_PlayerData[playerID].Height;
	}

	public static int GetWeight(int playerID)
	{
		return Game.instance.g_PlayerData[playerID].Weight;
	}

	/// <summary>
	/// A stored value outside 60 to 99 is logged and reported as 85, while the stored field is left
	/// as it is. An empty potential field, parsed as 0, therefore reads back as 85.
	/// </summary>
	public static int GetPotential(int playerID)
	{
		int potential = Game.instance.g_PlayerData [playerID].Potential;
		if (potential < 60 || potential > 99)
		{
			Debug.LogError("Invalid Player Potential for Player: " + playerID + "(" + GetPlayerDataID(playerID) + ")");
            potential = 85;
		}
		return potential;
	}

	public static bool GetIndecline(int playerID)
	{
		return Game.instance.g_PlayerData[playerID].InDecline;
	}
	
	public static int GetDescription(int playerID)
	{
		return Game.instance.g_PlayerData[playerID].Description;
	}
	
	public static int GetPlayerDataID(int playerID)
	{
		return Game.instance.g_PlayerData[playerID].PlayerDataID;
	}
	
	public static bool IsRespawn(int playerID)
	{
		return GetPlayerRespawnDate(playerID) != DateTime.MinValue;
	}

	/// <summary>
	/// Returns MinValue both for an unknown id and for a player never respawned; IsRespawn and the
	/// name getters treat both cases the same way.
	/// </summary>
	public static DateTime GetPlayerRespawnDate(int playerID)
	{
		if(Game.instance.g_PlayerData.ContainsKey(playerID))
		{
			return Game.instance.g_PlayerData[playerID].RespawnDate;
		}
		return DateTime.MinValue;
	}
	
	/// <summary>
	/// Reads the IsRespawned flag, which is separate from RespawnDate and Status.
	/// </summary>
	public static bool HasRespawnedAnotherPlayer(int playerID)
	{
		return Game.instance.g_PlayerData[playerID].IsRespawned;
	}
	
	/// <summary>
	/// Status 2 counts as respawned here, and GetRetired treats 1 as retired; SetStatus writes the
	/// value these compare.
	/// </summary>
	public static bool GetRespawned(int playerID)
	{
		return Game.instance.g_PlayerData[playerID].Status == 2;
	}
	
	public static bool GetRetired(int playerID)
	{
		return Game.instance.g_PlayerData[playerID].Status == 1;
	}
	
	public static void SetOnLoan(int playerID, bool onLoan)
	{
		Game.instance.g_PlayerData[playerID].OnLoan = onLoan;
	}
	
	public static bool GetOnLoan(int playerID)
	{
		return Game.instance.g_PlayerData[playerID].OnLoan;
	}
	
	public static void SetStatus(int playerID, int status)
	{
		Game.instance.g_PlayerData[playerID].Status = status;
	}

	public static bool GetPendingTransferExists(int playerID)
	{
		return Game.instance.g_PlayerData[playerID].PendingTransferExists;
	}

	public static int GetClubsInterested(int playerID)
	{
		Helpers.NotImplemented();
		return 1;
	}

	public string Forename;

	public string Surname;

	public int CountryDataID;

	public string PhotoFileName;

	public int Position;

	public int PreferredPosition;

	public int Rating;

	public DateTime DateOfBirth;

	public int Foot;

	public int Height;

	public int Weight;

	public int OldRating;

	public int Potential;

	public int NewPotential;

	public int OldPotential;

	public DateTime LastTransferDate;

	/// <summary>
	/// The getters above treat MinValue as no respawn.
	/// </summary>
	public DateTime RespawnDate;

	public bool IsRespawned;

	public int Description;

	public bool OnLoan;

	public int PlayerDataID;

	public bool PendingTransferExists;

	public bool SpecialChars;

	public int Status;

	public bool InDecline;

	public bool SpecialCharsInt;

	public int AttributesRankVotes;

	public string AttributesRank;

	public string AttributesRankInt;

	public int AttributesRankVotesInt;

	/// <summary>
	/// Set by the row constructor; it keeps its default value with the parameterless one.
	/// </summary>
	public Color positionColour;
}
