/*
 * Holds best-team data: each PlayerForBestTeam carries a player's position, position label,
 * average and club, PlayerForBestTeamList keeps an ordered list of them, and BestTeamDictionary
 * maps a string key to one such list. Both wrappers pass each call straight through to the
 * underlying List or Dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerForBestTeam
{
	public int playerID;
	public int playerPosition;
	public string posString;
	public float playerAvg;
	public int clubID;

	public PlayerForBestTeam()
	{}
}

public class BestTeamDictionary
{
	public Dictionary<string, PlayerForBestTeamList> List = new Dictionary<string, PlayerForBestTeamList>();
	
	public BestTeamDictionary() {}

	/// <summary>
	/// Throws on a key that is already present; the indexer setter replaces the entry instead.
	/// </summary>
	public void Add(string key, PlayerForBestTeamList value) {
		this.List.Add (key, value);
	}
	
	public PlayerForBestTeamList this[string key]
	{
		get { return this.List[key]; }
		set { this.List[key] = value; }
	}
	
	public int Count()
	{
		return this.List.Count;
	}
	
	public bool ContainsKey(string key)
	{
		return this.List.ContainsKey(key);
	}
	
}

public class PlayerForBestTeamList {

	public List<PlayerForBestTeam> List = new List<PlayerForBestTeam>();
	
	public PlayerForBestTeamList() {}
	
	public void Add(PlayerForBestTeam item) {
		this.List.Add (item);
	}
	
	public PlayerForBestTeam this[int index]
	{
		get { return this.List[index]; }
		set { this.List[index] = value; }
	}
	
	/// <summary>
	/// Inserting at a position lets callers keep the list in their chosen order; any i from 0 to
	/// Count is accepted.
	/// </summary>
	public void Insert(int i, PlayerForBestTeam set)
	{
		this.List.Insert (i, set);
	}
	
	public int Count()
	{
		return this.List.Count;
	}

}
