/*
 * Gives RatingBanding a serializer that stores no fields. Write only casts the object, and Read
 * returns a freshly constructed instance.
 */
using UnityEngine;


public class ES2UserType_RatingBanding : ES2Type
{
	public ES2UserType_RatingBanding() : base(typeof(RatingBanding)){}

	public override void Write(object obj, ES2Writer writer)
	{
		RatingBanding data = (RatingBanding) obj;
	}

	public override object Read(ES2Reader reader)
	{
		RatingBanding data = new RatingBanding();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		RatingBanding data = (RatingBanding) c;
	}
}
