/*
 * Stores a ScheduledMessage's typeAndParams list and then its date, and restores them in that
 * order.
 */
using UnityEngine;

using System;

public class ES2UserType_ScheduledMessage : ES2Type
{
	public ES2UserType_ScheduledMessage() : base(typeof(ScheduledMessage)){}

	public override void Write(object obj, ES2Writer writer)
	{
		ScheduledMessage data = (ScheduledMessage) obj;
		writer.Write(data.typeAndParams);
		writer.Write(data.date);
	}

	public override object Read(ES2Reader reader)
	{
		ScheduledMessage data = new ScheduledMessage();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		ScheduledMessage data = (ScheduledMessage) c;
		// The list is read with System.Object elements, so it can hold values of mixed types; it
		// has to come before the date.
		data.typeAndParams = reader.ReadList<System.Object>();
		data.date = reader.Read<System.DateTime>();
	}
}
