/*
 * Saves a PlayerShortlist's DateTime and then its notes string, and reads them back in that order.
 * Read(reader) makes a new instance and fills it through the two-argument Read.
 */
using UnityEngine;

using System;

public class ES2UserType_PlayerShortlist : ES2Type
{
	public ES2UserType_PlayerShortlist() : base(typeof(PlayerShortlist)){}

	public override void Write(object obj, ES2Writer writer)
	{
		PlayerShortlist data = (PlayerShortlist) obj;
		writer.Write(data.date);
		writer.Write(data.notes);
	}

	public override object Read(ES2Reader reader)
	{
		PlayerShortlist data = new PlayerShortlist();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		PlayerShortlist data = (PlayerShortlist) c;
		data.date = reader.Read<System.DateTime>();
		data.notes = reader.Read<System.String>();
	}
}
