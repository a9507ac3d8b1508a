/*
 * Serializes a PlayerTrainingAttributeReportList as its single list field. Reading replaces that
 * field with a list of PlayerTrainingAttributeReport taken from the stream.
 */
using UnityEngine;


public class ES2UserType_PlayerTrainingAttributeReportList : ES2Type
{
	public ES2UserType_PlayerTrainingAttributeReportList() : base(typeof(PlayerTrainingAttributeReportList)){}

	public override void Write(object obj, ES2Writer writer)
	{
		PlayerTrainingAttributeReportList data = (PlayerTrainingAttributeReportList) obj;
		writer.Write(data.list);
	}

	public override object Read(ES2Reader reader)
	{
		PlayerTrainingAttributeReportList data = new PlayerTrainingAttributeReportList();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		PlayerTrainingAttributeReportList data = (PlayerTrainingAttributeReportList) c;
		// The field is reassigned rather than appended to, so any entries from before the read are
		// gone.
		data.list = reader.ReadList<PlayerTrainingAttributeReport>();
	}
}
