using System.Collections.Generic;
/// <summary>
/// A list of ints that can be stored as a dictionary value. Saved as its List; the members below
/// forward to it.
/// </summary>
public class ListInt
{
	public ListInt()
	{
	}

	public List<int> List = new List<int>();

	public int this[int index]
	{
		get { return this.List[index]; }
		set { this.List[index] = value; }
	}

	public int Count()
	{
		return this.List.Count;
	}

	public void Add(int item)
	{
		this.List.Add(item);
	}
}
