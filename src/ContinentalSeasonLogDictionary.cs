using System.Collections.Generic;
/// <summary>
/// Winning club id of one continental competition, keyed by season id. A season with no winner
/// logged reads as 0.
/// </summary>
public class ContinentalSeasonLogDictionary
{
	public ContinentalSeasonLogDictionary()
	{
	}

	public Dictionary<string, int> Dictionary = new Dictionary<string, int>();

	public int this[string seasonid]
	{
		get
		{
			int winner;
			return this.Dictionary.TryGetValue(seasonid, out winner) ? winner : 0;
		}
		set { this.Dictionary[seasonid] = value; }
	}

	public bool ContainsKey(string seasonid)
	{
		return this.Dictionary.ContainsKey(seasonid);
	}

	/// <summary>
	/// A copy of the season ids, so entries may be written while it is walked.
	/// </summary>
	public List<string> Keys()
	{
		return new List<string>(this.Dictionary.Keys);
	}

	public int Count()
	{
		return this.Dictionary.Count;
	}

	/// <summary>
	/// Logging a season again keeps the latest winner.
	/// </summary>
	public void Add(string seasonid, int winner)
	{
		this.Dictionary[seasonid] = winner;
	}
}
