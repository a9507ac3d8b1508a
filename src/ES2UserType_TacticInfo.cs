/*
 * Gives TacticInfo a serializer with no stored fields. Write only casts the object, and Read
 * returns a new instance.
 */
using UnityEngine;


public class ES2UserType_TacticInfo : ES2Type
{
	public ES2UserType_TacticInfo() : base(typeof(TacticInfo)){}

	public override void Write(object obj, ES2Writer writer)
	{
		TacticInfo data = (TacticInfo) obj;
	}

	public override object Read(ES2Reader reader)
	{
		TacticInfo data = new TacticInfo();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		TacticInfo data = (TacticInfo) c;
	}
}
