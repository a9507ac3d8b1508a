/*
 * Describes one scouting search and its results; FillNewScoutSearch sets its criteria and start
 * date in a single call.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

public class ScoutSearch
{
	public ScoutSearch()
	{
	}

	/// <summary>
	/// A null scoutfor or attributes becomes an empty array, so readers need not check for null; id
	/// is stored as given. datestart becomes the current game date, while dateend, viewed and
	/// results keep the values they already hold.
	/// </summary>
	public void FillNewScoutSearch(string searchid, int staffid, int type, int[] id, int positions, bool[] scoutfor, int[] attributes = null)
	{
		this.searchid = searchid;
		this.staffid = staffid;
		this.type = type;
		this.id = id;
		this.positions = positions;
		this.scoutfor = (scoutfor == null) ? new bool[0] : scoutfor;
		this.attributes = (attributes == null) ? new int[0] : attributes;
		this.datestart = Game.instance.CurrentDate;
	}
	
	public string searchid;

	public int staffid;

	public int type;

	public int[] id;

	public int positions;

	public bool[] scoutfor;

	public int[] attributes;

	public DateTime datestart = DateTime.MinValue;

	public DateTime dateend = DateTime.MaxValue;

	public bool viewed;

	public List<ScoutSearchPlayer> results = new List<ScoutSearchPlayer>();
}
