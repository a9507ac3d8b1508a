/*
 * Saves a Sub as three Int32 values (player on, player off and time) and reads them back in the
 * same order into the given instance.
 */
using UnityEngine;

using System;

public class ES2UserType_Sub : ES2Type
{
	public ES2UserType_Sub() : base(typeof(Sub)){}

	public override void Write(object obj, ES2Writer writer)
	{
		Sub data = (Sub) obj;
		writer.Write(data.playeronid);
		writer.Write(data.playeroffid);
		writer.Write(data.time);
	}

	public override object Read(ES2Reader reader)
	{
		Sub data = new Sub();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		Sub data = (Sub) c;
		data.playeronid = reader.Read<System.Int32>();
		data.playeroffid = reader.Read<System.Int32>();
		data.time = reader.Read<System.Int32>();
	}
}
