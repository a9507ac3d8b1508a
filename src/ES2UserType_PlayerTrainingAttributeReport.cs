/*
 * Stores one PlayerTrainingAttributeReport as three Int32 values (player id, attribute id and
 * attribute change) and reads them back in that order. PlayerTrainingAttributeReportList's
 * serializer also reads these reports as list elements.
 */
using UnityEngine;

using System;

public class ES2UserType_PlayerTrainingAttributeReport : ES2Type
{
	public ES2UserType_PlayerTrainingAttributeReport() : base(typeof(PlayerTrainingAttributeReport)){}

	public override void Write(object obj, ES2Writer writer)
	{
		PlayerTrainingAttributeReport data = (PlayerTrainingAttributeReport) obj;
		writer.Write(data.playerId);
		writer.Write(data.attributeId);
		writer.Write(data.fullAttributeChange);
	}

	public override object Read(ES2Reader reader)
	{
		PlayerTrainingAttributeReport data = new PlayerTrainingAttributeReport();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		PlayerTrainingAttributeReport data = (PlayerTrainingAttributeReport) c;
		data.playerId = reader.Read<System.Int32>();
		data.attributeId = reader.Read<System.Int32>();
		data.fullAttributeChange = reader.Read<System.Int32>();
	}
}
