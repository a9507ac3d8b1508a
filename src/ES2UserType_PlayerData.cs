/*
 * Saves and loads a PlayerData record of names, ids, physical and rating values, dates, status
 * flags and a UnityEngine.Color. The layout depends on Save.saveVersion: InDecline is written and
 * read only when that version is at least 2. Read(reader) creates the record and Read(reader, c)
 * reads the values in Write's order. Both sides therefore need the same Save.saveVersion.
 */
using System;
using UnityEngine;

public class ES2UserType_PlayerData : ES2Type
{

	public ES2UserType_PlayerData() : base(typeof(PlayerData))
	{

	}

	public override void Write(System.Object obj, ES2Writer writer)
	{
		PlayerData load = (PlayerData)obj;

	    // A null Forename or Surname is saved as the literal text "NULL". On load it comes back as
	    // that string, not null.
	    writer.Write<string>( load.Forename == null ? "NULL" : load.Forename);
        writer.Write<string>(load.Surname == null ? "NULL" : load.Surname);
		writer.Write<int>(load.CountryDataID);
		
		// PhotoFileName gets no null substitution, unlike the names above.
		writer.Write<string>(load.PhotoFileName);
        writer.Write<int>(load.Position);
        writer.Write<int>(load.PreferredPosition);
		writer.Write<int>(load.Rating);
		writer.Write<DateTime>(load.DateOfBirth);
        writer.Write<int>(load.Foot);
        writer.Write<int>(load.Height);
		writer.Write<int>(load.Weight);
		writer.Write<int>(load.Potential);
		writer.Write<DateTime>(load.RespawnDate);
		writer.Write<bool>(load.IsRespawned);
		writer.Write<int>(load.PlayerDataID);
        writer.Write<int>(load.Status);
		writer.Write<int>(load.AttributesRankVotes);
		writer.Write<string>(load.AttributesRank);
        // The position colour is stored with ES2's UnityEngine.Color support and read back as
        // Color.
        writer.Write<UnityEngine.Color>(load.positionColour);
        writer.Write<bool>(load.SpecialChars);
        writer.Write<bool>(load.OnLoan);
        writer.Write<DateTime>(load.LastTransferDate);
        writer.Write<bool>(load.PendingTransferExists);
        writer.Write<int>(load.Description);
	    // The InDecline bool exists in the stream only when Save.saveVersion is 2 or more. With
	    // version 1, the record ends after Description.
	    if (Save.saveVersion >= 2)
	    {
			writer.Write<bool>(load.InDecline);
	    }
            

    }

    public override System.Object Read(ES2Reader reader)
	{
		PlayerData d = new PlayerData();
		Read(reader,d);
		return d;
	}
	public override void Read(ES2Reader reader, System.Object c)
	{
		PlayerData connection = (PlayerData)c;
	    connection.Forename = reader.Read<string>();
        connection.Surname = reader.Read<string>();
        connection.CountryDataID = reader.Read<int>();
        connection.PhotoFileName = reader.Read<string>();        
        connection.Position = reader.Read<int>();
        connection.PreferredPosition = reader.Read<int>();
        connection.Rating = reader.Read<int>();
        connection.DateOfBirth = reader.Read<DateTime>();
        connection.Foot = reader.Read<int>();
        connection.Height = reader.Read<int>();
		connection.Weight = reader.Read<int>();
		connection.Potential = reader.Read<int>();
		connection.RespawnDate = reader.Read<DateTime>();
        connection.IsRespawned = reader.Read<bool>();
		connection.PlayerDataID = reader.Read<int>();
        connection.Status = reader.Read<int>();
		connection.AttributesRankVotes = reader.Read<int>();
		connection.AttributesRank = reader.Read<string>();
	    connection.positionColour = reader.Read<Color>();
        connection.SpecialChars = reader.Read<bool>();
        connection.OnLoan = reader.Read<bool>();
        connection.LastTransferDate = reader.Read<DateTime>();
        connection.PendingTransferExists = reader.Read<bool>();
        connection.Description = reader.Read<int>();
	    // This test reads Save.saveVersion at load time. If it differs from the value used when
	    // saving, one bool too many or too few is read, and everything after this record shifts.
	    if (Save.saveVersion >= 2)
	    {
			connection.InDecline = reader.Read<bool>();
	    }
	}
}
