/*
 * Serializes a ScoutSearch in this order: a string search id, an Int32 staff id, start and end
 * dates, an Int32 type, an Int32 array, an Int32 positions value, a Boolean array, another Int32
 * array, a list of ScoutSearchPlayer results and a viewed flag. Read restores each field in turn.
 */
using UnityEngine;

using System;

public class ES2UserType_ScoutSearch : ES2Type
{
	public ES2UserType_ScoutSearch() : base(typeof(ScoutSearch)){}

	public override void Write(object obj, ES2Writer writer)
	{
		ScoutSearch data = (ScoutSearch) obj;
		writer.Write(data.searchid);
		writer.Write(data.staffid);
		writer.Write(data.datestart);
		writer.Write(data.dateend);
		writer.Write(data.type);
		writer.Write(data.id);
		writer.Write(data.positions);
		writer.Write(data.scoutfor);
		writer.Write(data.attributes);
		writer.Write(data.results);
		writer.Write(data.viewed);
	}

	public override object Read(ES2Reader reader)
	{
		ScoutSearch data = new ScoutSearch();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		ScoutSearch data = (ScoutSearch) c;
		data.searchid = reader.Read<System.String>();
		data.staffid = reader.Read<System.Int32>();
		data.datestart = reader.Read<System.DateTime>();
		data.dateend = reader.Read<System.DateTime>();
		data.type = reader.Read<System.Int32>();
		// id is an Int32 array and positions is a single Int32. Each read must match its shape, or
		// every later value is misread.
		data.id = reader.ReadArray<System.Int32>();
		data.positions = reader.Read<System.Int32>();
		data.scoutfor = reader.ReadArray<System.Boolean>();
		data.attributes = reader.ReadArray<System.Int32>();
		// Each result is a ScoutSearchPlayer and is read through that type's four-value layout.
		data.results = reader.ReadList<ScoutSearchPlayer>();
		data.viewed = reader.Read<System.Boolean>();
	}
}
