using UnityEngine;


/// <summary>
/// Serializer for Staff. It writes no fields, so a loaded Staff has only constructor defaults.
/// </summary>
public class ES2UserType_Staff : ES2Type
{
	public ES2UserType_Staff() : base(typeof(Staff)){}

	public override void Write(object obj, ES2Writer writer)
	{
		Staff data = (Staff) obj;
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
	}
}
