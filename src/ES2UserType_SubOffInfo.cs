/*
 * Gives SubOffInfo a serializer that stores no fields. Read returns a new instance with its
 * defaults.
 */
using UnityEngine;


public class ES2UserType_SubOffInfo : ES2Type
{
	public ES2UserType_SubOffInfo() : base(typeof(SubOffInfo)){}

	public override void Write(object obj, ES2Writer writer)
	{
		SubOffInfo data = (SubOffInfo) obj;
	}

	public override object Read(ES2Reader reader)
	{
		SubOffInfo data = new SubOffInfo();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		SubOffInfo data = (SubOffInfo) c;
	}
}
