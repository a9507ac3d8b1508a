using System.Collections.Generic;
/// <summary>
/// A list of strings that can be stored as a dictionary value or a message parameter. Saved as its
/// List; the members below forward to it.
/// </summary>
public class ListString
{
	public ListString()
	{
	}

	public List<string> List = new List<string>();

	public string this[int index]
	{
		get { return this.List[index]; }
		set { this.List[index] = value; }
	}

	public int Count()
	{
		return this.List.Count;
	}

	public void Add(string item)
	{
		this.List.Add(item);
	}
}
