using System;
using System.Collections.Generic;
/// <summary>
/// A message held back until its date: the message type first, then its parameters.
/// </summary>
public class ScheduledMessage
{
	public ScheduledMessage()
	{
	}

	public ScheduledMessage(object[] typeAndParams, DateTime date)
	{
		this.typeAndParams = new List<object>(typeAndParams);
		this.date = date;
	}

	public List<object> typeAndParams = new List<object>();

	public DateTime date;
}
