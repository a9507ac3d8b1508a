using System;
using System.Collections.Generic;

/// <summary>
/// The player data Attributes works from: position, description, rating, potential, age and the
/// community attribute votes. allattributes is filled by id (30 slots) on the 1–20 scale.
/// </summary>
public class AttrPlayerStruct
{
	public int playerid;

	public int pos;

	public int prefpos;

	public int desc;

	public int rating;

	public int potential;

	public int age;

	public DateTime dob;

	/// <summary>
	/// Comma-separated vote ranks indexed by attribute id, as stored in the player data.
	/// </summary>
	public string attrsstr;

	public int numvotes;

	public bool usevotes;

	public List<int[]> orderAttrVotes = new List<int[]>();

	public double[] allattributes;
}
