/*
 * Writes a PromotionLog's promoted-club array and then its relegated-club array, and reads both
 * back as Int32 arrays in that order.
 */
using UnityEngine;

using System;

public class ES2UserType_PromotionLog : ES2Type
{
	public ES2UserType_PromotionLog() : base(typeof(PromotionLog)){}

	public override void Write(object obj, ES2Writer writer)
	{
		PromotionLog data = (PromotionLog) obj;
		writer.Write(data.PromotedClubs);
		writer.Write(data.RelegatedClubs);
	}

	public override object Read(ES2Reader reader)
	{
		PromotionLog data = new PromotionLog();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		PromotionLog data = (PromotionLog) c;
		// Promoted comes before relegated on both sides; swapping them would exchange the two
		// arrays.
		data.PromotedClubs = reader.ReadArray<System.Int32>();
		data.RelegatedClubs = reader.ReadArray<System.Int32>();
	}
}
