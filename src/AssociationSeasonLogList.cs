using System.Collections.Generic;
/// <summary>
/// An association's season logs, oldest first. The members below forward to List.
/// </summary>
public class AssociationSeasonLogList
{
	public AssociationSeasonLogList()
	{
	}

	public List<SeasonLog> List = new List<SeasonLog>();

	public SeasonLog this[int index]
	{
		get { return this.List[index]; }
		set { this.List[index] = value; }
	}

	public int Count()
	{
		return this.List.Count;
	}

	public void Add(SeasonLog item)
	{
		this.List.Add(item);
	}
}
