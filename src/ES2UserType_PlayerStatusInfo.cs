/*
 * Persists a PlayerStatusInfo as a flat sequence of sixteen values, read back as eleven Int32
 * values, three Booleans and two DateTimes. Read walks the same sequence and assigns each field in
 * turn, so Write's order fixes the position of every value.
 */
using UnityEngine;

using System;

public class ES2UserType_PlayerStatusInfo : ES2Type
{
	public ES2UserType_PlayerStatusInfo() : base(typeof(PlayerStatusInfo)){}

	public override void Write(object obj, ES2Writer writer)
	{
		PlayerStatusInfo data = (PlayerStatusInfo) obj;
		writer.Write(data.shirtNum);
		writer.Write(data.fitness);
		writer.Write(data.morale);
		writer.Write(data.happiness);
		writer.Write(data.settled);
		writer.Write(data.complacency);
		writer.Write(data.handlingPressure);
		writer.Write(data.relationshipToManager);
		writer.Write(data.contract);
		writer.Write(data.wages);
		writer.Write(data.transferStatus);
		writer.Write(data.firstTeam);
		writer.Write(data.retirementWarned);
		writer.Write(data.injuryWarned);
		writer.Write(data.lastBidDate);
		writer.Write(data.transferDate);
	}

	public override object Read(ES2Reader reader)
	{
		PlayerStatusInfo data = new PlayerStatusInfo();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		PlayerStatusInfo data = (PlayerStatusInfo) c;
		// The stream carries no field names. A new field has to be added at the same position here
		// and in Write, and files saved without it will no longer line up.
		data.shirtNum = reader.Read<System.Int32>();
		data.fitness = reader.Read<System.Int32>();
		data.morale = reader.Read<System.Int32>();
		data.happiness = reader.Read<System.Int32>();
		data.settled = reader.Read<System.Int32>();
		data.complacency = reader.Read<System.Int32>();
		data.handlingPressure = reader.Read<System.Int32>();
		data.relationshipToManager = reader.Read<System.Int32>();
		data.contract = reader.Read<System.Int32>();
		data.wages = reader.Read<System.Int32>();
		data.transferStatus = reader.Read<System.Int32>();
		// The three flags follow the eleven ints in exactly the order Write emits them.
		data.firstTeam = reader.Read<System.Boolean>();
		data.retirementWarned = reader.Read<System.Boolean>();
		data.injuryWarned = reader.Read<System.Boolean>();
		// The dates are read last, lastBidDate before transferDate, to match the end of Write.
		data.lastBidDate = reader.Read<System.DateTime>();
		data.transferDate = reader.Read<System.DateTime>();
	}
}
