/*
 * Gives PlayerOffInfo a serializer that stores no fields. Write only casts the object, and Read
 * returns a new instance with its constructor defaults.
 */
using UnityEngine;


public class ES2UserType_PlayerOffInfo : ES2Type
{
	public ES2UserType_PlayerOffInfo() : base(typeof(PlayerOffInfo)){}

	public override void Write(object obj, ES2Writer writer)
	{
		PlayerOffInfo data = (PlayerOffInfo) obj;
	}

	public override object Read(ES2Reader reader)
	{
		PlayerOffInfo data = new PlayerOffInfo();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		PlayerOffInfo data = (PlayerOffInfo) c;
	}
}
