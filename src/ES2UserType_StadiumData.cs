/*
 * Serializes a StadiumData as its name string and then three Int32 values (size, country id and
 * stadium id), and reads them back in that order. Read(reader) creates an empty instance and
 * delegates to the two-argument Read.
 */
using UnityEngine;

using System;

public class ES2UserType_StadiumData : ES2Type
{
	public ES2UserType_StadiumData() : base(typeof(StadiumData)){}

	public override void Write(object obj, ES2Writer writer)
	{
		StadiumData data = (StadiumData) obj;
		writer.Write(data.Name);
		writer.Write(data.Size);
		writer.Write(data.CountryDataID);
		writer.Write(data.StadiumDataID);
	}

	public override object Read(ES2Reader reader)
	{
		StadiumData data = new StadiumData();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		StadiumData data = (StadiumData) c;
		data.Name = reader.Read<System.String>();
		data.Size = reader.Read<System.Int32>();
		data.CountryDataID = reader.Read<System.Int32>();
		data.StadiumDataID = reader.Read<System.Int32>();
	}
}
