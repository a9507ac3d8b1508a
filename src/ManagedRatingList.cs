using System.Collections.Generic;
/// <summary>
/// A player's managed rating changes, oldest first.
/// </summary>
public class ManagedRatingList
{
	public ManagedRatingList()
	{
	}

	public List<ManagedRating> List = new List<ManagedRating>();

	public ManagedRating this[int index]
	{
		get { return this.List[index]; }
		set { this.List[index] = value; }
	}

	public int Count()
	{
		return this.List.Count;
	}
}
