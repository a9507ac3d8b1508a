/*
 * Stores a ScoutedAttributesPlayer as a DateTime followed by a Single attribute effect, and reads
 * both back in that order into the instance Read is given.
 */
using UnityEngine;

using System;

public class ES2UserType_ScoutedAttributesPlayer : ES2Type
{
	public ES2UserType_ScoutedAttributesPlayer() : base(typeof(ScoutedAttributesPlayer)){}

	public override void Write(object obj, ES2Writer writer)
	{
		ScoutedAttributesPlayer data = (ScoutedAttributesPlayer) obj;
		writer.Write(data.date);
		writer.Write(data.attributeEffect);
	}

	public override object Read(ES2Reader reader)
	{
		ScoutedAttributesPlayer data = new ScoutedAttributesPlayer();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		ScoutedAttributesPlayer data = (ScoutedAttributesPlayer) c;
		data.date = reader.Read<System.DateTime>();
		// The effect is read as Single; changing its type on only one side would desynchronise the
		// read.
		data.attributeEffect = reader.Read<System.Single>();
	}
}
