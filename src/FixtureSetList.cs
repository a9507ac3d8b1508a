using System.Collections.Generic;
/// <summary>
/// The season schedule: fixture sets in date order. Saved as its List; the members below forward
/// to it so the schedule can be counted, indexed and extended directly.
/// </summary>
public class FixtureSetList
{
	public FixtureSetList()
	{
	}

	public List<FixtureSet> List = new List<FixtureSet>();

	public FixtureSet this[int index]
	{
		get { return this.List[index]; }
		set { this.List[index] = value; }
	}

	public int Count()
	{
		return this.List.Count;
	}

	public void Add(FixtureSet item)
	{
		this.List.Add(item);
	}

	public void Insert(int index, FixtureSet item)
	{
		this.List.Insert(index, item);
	}
}
