/*
 * Saves a Schedule's FixtureSetList and then two DateTimes, and reads them back in that order.
 * Season reads its Schedule field through Read<Schedule>, which uses this serializer.
 */
using UnityEngine;

using System;

public class ES2UserType_Schedule : ES2Type
{
	public ES2UserType_Schedule() : base(typeof(Schedule)){}

	public override void Write(object obj, ES2Writer writer)
	{
		Schedule data = (Schedule) obj;
		writer.Write(data.schedule);
		writer.Write(data.UnplayedScheduleDate);
		writer.Write(data.UnplayedScheduleDateForDisplay);
	}

	public override object Read(ES2Reader reader)
	{
		Schedule data = new Schedule();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		Schedule data = (Schedule) c;
		// The fixture list is read as one nested value before the two dates.
		data.schedule = reader.Read<FixtureSetList>();
		data.UnplayedScheduleDate = reader.Read<System.DateTime>();
		data.UnplayedScheduleDateForDisplay = reader.Read<System.DateTime>();
	}
}
