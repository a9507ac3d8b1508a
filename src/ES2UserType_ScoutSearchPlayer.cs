/*
 * Saves a ScoutSearchPlayer as a player id, a recommendation value, a Boolean flag and a
 * prediction value, and reads them back in that order. ScoutSearch stores these as its results
 * list.
 */
using UnityEngine;

using System;

public class ES2UserType_ScoutSearchPlayer : ES2Type
{
	public ES2UserType_ScoutSearchPlayer() : base(typeof(ScoutSearchPlayer)){}

	public override void Write(object obj, ES2Writer writer)
	{
		ScoutSearchPlayer data = (ScoutSearchPlayer) obj;
		writer.Write(data.playerid);
		writer.Write(data.recommendation);
		writer.Write(data.recommendationAttributes);
		writer.Write(data.prediction);
	}

	public override object Read(ES2Reader reader)
	{
		ScoutSearchPlayer data = new ScoutSearchPlayer();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		ScoutSearchPlayer data = (ScoutSearchPlayer) c;
		data.playerid = reader.Read<System.Int32>();
		data.recommendation = reader.Read<System.Int32>();
		// The Boolean sits between the recommendation and the prediction ints, so it must be read
		// third.
		data.recommendationAttributes = reader.Read<System.Boolean>();
		data.prediction = reader.Read<System.Int32>();
	}
}
