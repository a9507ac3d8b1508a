/*
 * Serializes a SaveMetadata in a fixed order: name and badge strings, game and save dates, build
 * version and data file name strings, then balance, league position and club id as Int32. Read
 * restores each field in that order.
 */
using UnityEngine;

using System;

public class ES2UserType_SaveMetadata : ES2Type
{
	public ES2UserType_SaveMetadata() : base(typeof(SaveMetadata)){}

	public override void Write(object obj, ES2Writer writer)
	{
		SaveMetadata data = (SaveMetadata) obj;
		writer.Write(data.Name);
		writer.Write(data.ClubBadge);
		writer.Write(data.GameDate);
		writer.Write(data.SaveDate);
		writer.Write(data.BuildVersion);
		writer.Write(data.DataFileName);
		writer.Write(data.Balance);
		writer.Write(data.LeaguePosition);
		writer.Write(data.clubId);
	}

	public override object Read(ES2Reader reader)
	{
		SaveMetadata data = new SaveMetadata();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		SaveMetadata data = (SaveMetadata) c;
		// Four strings are spread across this sequence, in first, second, fifth and sixth place.
		// Moving any one of them would change the type expected at later positions.
		data.Name = reader.Read<System.String>();
		data.ClubBadge = reader.Read<System.String>();
		data.GameDate = reader.Read<System.DateTime>();
		data.SaveDate = reader.Read<System.DateTime>();
		data.BuildVersion = reader.Read<System.String>();
		data.DataFileName = reader.Read<System.String>();
		// The three trailing ints come after every string and date; clubId is last.
		data.Balance = reader.Read<System.Int32>();
		data.LeaguePosition = reader.Read<System.Int32>();
		data.clubId = reader.Read<System.Int32>();
	}
}
