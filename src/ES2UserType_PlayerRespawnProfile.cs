/*
 * Serializes a PlayerRespawnProfile in this order: an Int32, an Int32 list, another Int32, a
 * three-dimensional array of PlayerNationalityProfile and a two-dimensional Int32 array. Read
 * restores them in the same sequence.
 */
using UnityEngine;

using System;

public class ES2UserType_PlayerRespawnProfile : ES2Type
{
	public ES2UserType_PlayerRespawnProfile() : base(typeof(PlayerRespawnProfile)){}

	public override void Write(object obj, ES2Writer writer)
	{
		PlayerRespawnProfile data = (PlayerRespawnProfile) obj;
		writer.Write(data.firstRespawnPlayerId);
		writer.Write(data.orderedAssociationIds);
		writer.Write(data.lastassocrespawn);
		writer.Write(data.origprofile);
		writer.Write(data.origsummary);
	}

	public override object Read(ES2Reader reader)
	{
		PlayerRespawnProfile data = new PlayerRespawnProfile();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		PlayerRespawnProfile data = (PlayerRespawnProfile) c;
		data.firstRespawnPlayerId = reader.Read<System.Int32>();
		data.orderedAssociationIds = reader.ReadList<System.Int32>();
		data.lastassocrespawn = reader.Read<System.Int32>();
		// The read calls must match each field's shape: three dimensions for origprofile and two
		// for origsummary. Otherwise the remaining data is misread.
		data.origprofile = reader.Read3DArray<PlayerNationalityProfile>();
		data.origsummary = reader.Read2DArray<System.Int32>();
	}
}
