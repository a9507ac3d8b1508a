using System;
using System.Collections.Generic;
/// <summary>
/// A list of dates that can be stored as a dictionary value. Saved as its List; the members below
/// forward to it.
/// </summary>
public class ListDate
{
	public ListDate()
	{
	}

	public List<DateTime> List = new List<DateTime>();

	public DateTime this[int index]
	{
		get { return this.List[index]; }
		set { this.List[index] = value; }
	}

	public int Count()
	{
		return this.List.Count;
	}

	public void Add(DateTime item)
	{
		this.List.Add(item);
	}

	public bool Contains(DateTime item)
	{
		return this.List.Contains(item);
	}
}
