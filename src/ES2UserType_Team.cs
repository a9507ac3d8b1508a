/*
 * Gives Team a serializer that writes nothing. Reading yields a newly constructed Team.
 */
using UnityEngine;


public class ES2UserType_Team : ES2Type
{
	public ES2UserType_Team() : base(typeof(Team)){}

	public override void Write(object obj, ES2Writer writer)
	{
		Team data = (Team) obj;
	}

	public override object Read(ES2Reader reader)
	{
		Team data = new Team();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		Team data = (Team) c;
	}
}
