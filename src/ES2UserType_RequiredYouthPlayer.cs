/*
 * Saves a RequiredYouthPlayer as two Int32 values (position, potential), a DateTime and a Boolean
 * flag, and reads them back in the same order. Read(reader) creates the instance and fills it
 * through the two-argument Read.
 */
using UnityEngine;

using System;

public class ES2UserType_RequiredYouthPlayer : ES2Type
{
	public ES2UserType_RequiredYouthPlayer() : base(typeof(RequiredYouthPlayer)){}

	public override void Write(object obj, ES2Writer writer)
	{
		RequiredYouthPlayer data = (RequiredYouthPlayer) obj;
		writer.Write(data.position);
		writer.Write(data.potential);
		writer.Write(data.time);
		writer.Write(data.isDesperate);
	}

	public override object Read(ES2Reader reader)
	{
		RequiredYouthPlayer data = new RequiredYouthPlayer();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		RequiredYouthPlayer data = (RequiredYouthPlayer) c;
		data.position = reader.Read<System.Int32>();
		data.potential = reader.Read<System.Int32>();
		// The date sits between the ints and the flag, so it must be read third.
		data.time = reader.Read<System.DateTime>();
		data.isDesperate = reader.Read<System.Boolean>();
	}
}
