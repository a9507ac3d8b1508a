/*
 * Holds one best-player record (player, club, average points, league name) and a thin wrapper
 * around an int-keyed dictionary of such records.
 */
using System.Collections.Generic;
using UnityEngine;

public class BestPlayer {
	
	public int playerID;
	public int clubID;
	public int averagePoints;
	public string leagueName;
	
	public BestPlayer(){}
}

public class BestPlayerDictionary
{
	public Dictionary<int, BestPlayer> List = new Dictionary<int, BestPlayer>();
	
	public BestPlayerDictionary() {}
	
	/// <summary>
	/// Dictionary.Add throws on a duplicate key; use the indexer setter to replace an entry
	/// instead.
	/// </summary>
	public void Add(int key, BestPlayer value) {
		this.List.Add (key, value);
	}
	
	public BestPlayer this[int key]
	{
		get { return this.List[key]; }
		set { this.List[key] = value; }
	}
	
	public int Count()
	{
		return this.List.Count;
	}
	
	public bool ContainsKey(int key)
	{
		return this.List.ContainsKey(key);
	}
	
}
