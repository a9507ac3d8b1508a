/*
 * Gives Respawn a serializer with no stored fields. Reading just returns a new Respawn with its
 * constructor defaults.
 */
using UnityEngine;


public class ES2UserType_Respawn : ES2Type
{
	public ES2UserType_Respawn() : base(typeof(Respawn)){}

	public override void Write(object obj, ES2Writer writer)
	{
		Respawn data = (Respawn) obj;
	}

	public override object Read(ES2Reader reader)
	{
		Respawn data = new Respawn();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		Respawn data = (Respawn) c;
	}
}
