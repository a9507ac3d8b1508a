/*
 * Stores each Staff value with an explicit Write<int> and reads it back with a matching Read<int>,
 * so the stored type of every value is fixed as int on both sides.
 */
using UnityEngine;


/// <summary>
/// Serializer for Staff: type, country, attributes, rating, then club ID.
/// </summary>
public class ES2UserType_Staff : ES2Type
{
	public ES2UserType_Staff() : base(typeof(Staff)){}

	public override void Write(object obj, ES2Writer writer)
	{
		Staff data = (Staff) obj;
		writer.Write<int>(data.Type);
		writer.Write<int>(data.CountryDataID);
		writer.Write<int>(data.Attributes);
		writer.Write<int>(data.Rating);
		writer.Write<int>(data.ClubID);
	}

	public override object Read(ES2Reader reader)
	{
		Staff data = new Staff();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		Staff data = (Staff) c;
		// Read(reader) passes in a freshly constructed Staff here, so any field not read keeps its
		// constructor value.
		data.Type = reader.Read<int>();
		data.CountryDataID = reader.Read<int>();
		data.Attributes = reader.Read<int>();
		data.Rating = reader.Read<int>();
		data.ClubID = reader.Read<int>();
	}
}
