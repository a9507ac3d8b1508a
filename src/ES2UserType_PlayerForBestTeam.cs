/*
 * Serializes a PlayerForBestTeam as two Int32 values, a string and a Single, and reads them back
 * in the same order. Read(reader) builds an empty instance and fills it through the two-argument
 * Read.
 */
using UnityEngine;

using System;

public class ES2UserType_PlayerForBestTeam : ES2Type
{
	public ES2UserType_PlayerForBestTeam() : base(typeof(PlayerForBestTeam)){}

	public override void Write(object obj, ES2Writer writer)
	{
		PlayerForBestTeam data = (PlayerForBestTeam) obj;
		writer.Write(data.playerID);
		writer.Write(data.playerPosition);
		writer.Write(data.posString);
		writer.Write(data.playerAvg);
	}

	public override object Read(ES2Reader reader)
	{
		PlayerForBestTeam data = new PlayerForBestTeam();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		PlayerForBestTeam data = (PlayerForBestTeam) c;
		// The stream stores values without names, so each read must match the write at the same
		// position; reordering either side shifts every later value.
		data.playerID = reader.Read<System.Int32>();
		data.playerPosition = reader.Read<System.Int32>();
		data.posString = reader.Read<System.String>();
		data.playerAvg = reader.Read<System.Single>();
	}
}
