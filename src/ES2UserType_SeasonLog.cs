/*
 * Saves a SeasonLog as an Int32 cup-winners value, a list of PromotionLog, an Int32-to-Int32
 * dictionary and a season id string, and reads them back in that order.
 */
using UnityEngine;

using System;

public class ES2UserType_SeasonLog : ES2Type
{
	public ES2UserType_SeasonLog() : base(typeof(SeasonLog)){}

	public override void Write(object obj, ES2Writer writer)
	{
		SeasonLog data = (SeasonLog) obj;
		writer.Write(data.CupWinners);
		writer.Write(data.Leagues);
		writer.Write(data.MatchBan);
		writer.Write(data.SeasonID);
	}

	public override object Read(ES2Reader reader)
	{
		SeasonLog data = new SeasonLog();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		SeasonLog data = (SeasonLog) c;
		data.CupWinners = reader.Read<System.Int32>();
		// Each PromotionLog element is read as its two Int32 arrays, promoted then relegated.
		data.Leagues = reader.ReadList<PromotionLog>();
		data.MatchBan = reader.ReadDictionary<System.Int32, System.Int32>();
		data.SeasonID = reader.Read<System.String>();
	}
}
