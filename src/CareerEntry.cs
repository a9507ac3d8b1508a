/*
 * Records one club spell of a manager, with per-season history kept under season id strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CareerEntry
{
	public int ClubID;
	public DateTime StartDate;
	public DateTime EndDate;


	public Dictionary<string, SeasonHistory> seasonHistory = new Dictionary<string, SeasonHistory>();

	public CareerEntry ()
	{
		ClubID = 0;
		seasonHistory = new Dictionary<string, SeasonHistory> ();


	}

	/// <summary>
	/// Seeds the history with one empty SeasonHistory under seasonID; EndDate keeps its default
	/// value.
	/// </summary>
	public CareerEntry (int clubID, DateTime startDate, string seasonID)
	{
		ClubID = clubID;
		StartDate = startDate;

		seasonHistory.Add (seasonID, new SeasonHistory ());
	}
}
