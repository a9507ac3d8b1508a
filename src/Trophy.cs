/*
 * Stores one trophy's winners as parallel lists of club IDs and years, and how often the managed
 * club has won it. AddToTrophyWinList records a win in the shared Game.instance.g_trophies
 * dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class Trophy
{
	public string trophyName;

	public string trophyID;

	public int position;

	public Sprite trophyImage;

	public List<int> clubIDs;

	public List<int> years;

	public int playerWonCount;

	public Trophy()
	{
		clubIDs = new List<int>();
		years = new List<int>();
		trophyName = string.Empty;
	}

	public Trophy(List<int> clubIDs, List<int> years, string name, string id)
	{
		this.clubIDs = clubIDs;
		this.years = years;
		trophyName = name;
		trophyID = id;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public static void AddToTrophyWinList(int clubID, int year, string trophyKey, int compId)
	{
		if (!Game.instance.g_trophies.ContainsKey(trophyKey))
		{
			Game.instance.AddTrophies();
		}
		if (clubID == Game.instance.ManagedClub[Game.instance.g_currUser].ClubID)
		{
			Game.instance.g_trophies[trophyKey].playerWonCount++;
		}
		// Both lists are prepended together, so index i pairs a club with its year, newest first.
		Game.instance.g_trophies[trophyKey].clubIDs.Insert(0, clubID);
		Game.instance.g_trophies[trophyKey].years.Insert(0, year);
	}
}
