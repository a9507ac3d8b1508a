/*
 * Holds a manager's division, club, points and name, plus a list wrapper exposing add, index,
 * insert and count.
 */
using System.Collections.Generic;
using UnityEngine;

public class Manager
{

	public int division;
	public int clubID;
	public int points;
	public string managerName;

	public Manager () {
	}
}

public class ManagerList
{
	public List<Manager> List = new List<Manager> ();

	public ManagerList() {}

	public void Add(Manager item) {
		List.Add (item);
	}
	
	public Manager this[int index]
	{
		get { return this.List[index]; }
		set { this.List[index] = value; }
	}
	
	/// <summary>
	/// List.Insert shifts later items up by one; i may equal Count to append at the end.
	/// </summary>
	public void Insert(int i, Manager set)
	{
		this.List.Insert (i, set);
	}
	
	public int Count()
	{
		return this.List.Count;
	}
	
}
