/*
 * Saves only a Scout's id.
 */
using UnityEngine;

using System;

public class ES2UserType_Scout : ES2Type
{
	public ES2UserType_Scout() : base(typeof(Scout)){}

	public override void Write(object obj, ES2Writer writer)
	{
		Scout data = (Scout) obj;
		writer.Write(data.id);
	}

	public override object Read(ES2Reader reader)
	{
		// The instance is built with -1 as the constructor argument, and the id read next
		// overwrites the field.
		Scout data = new Scout(-1);
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		Scout data = (Scout) c;
		data.id = reader.Read<System.Int32>();
	}
}
