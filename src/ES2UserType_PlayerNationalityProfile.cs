/*
 * Writes a PlayerNationalityProfile's Int32-to-Int32 dictionary and then its Int32 list, and reads
 * them back in that order. PlayerRespawnProfile also reads this type, as a three-dimensional
 * array.
 */
using UnityEngine;

using System;

public class ES2UserType_PlayerNationalityProfile : ES2Type
{
	public ES2UserType_PlayerNationalityProfile() : base(typeof(PlayerNationalityProfile)){}

	public override void Write(object obj, ES2Writer writer)
	{
		PlayerNationalityProfile data = (PlayerNationalityProfile) obj;
		writer.Write(data.nationalityCount);
		writer.Write(data.nationalityList);
	}

	public override object Read(ES2Reader reader)
	{
		PlayerNationalityProfile data = new PlayerNationalityProfile();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		PlayerNationalityProfile data = (PlayerNationalityProfile) c;
		// The dictionary comes first on both sides; swapping it with the list would misread the
		// stream.
		data.nationalityCount = reader.ReadDictionary<System.Int32, System.Int32>();
		data.nationalityList = reader.ReadList<System.Int32>();
	}
}
