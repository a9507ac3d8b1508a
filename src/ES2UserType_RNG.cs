/*
 * Gives RNG a serializer that writes nothing. Reading just constructs a new RNG, so no saved state
 * is restored.
 */
using UnityEngine;


public class ES2UserType_RNG : ES2Type
{
	public ES2UserType_RNG() : base(typeof(RNG)){}

	public override void Write(object obj, ES2Writer writer)
	{
		RNG data = (RNG) obj;
	}

	public override object Read(ES2Reader reader)
	{
		RNG data = new RNG();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		RNG data = (RNG) c;
	}
}
