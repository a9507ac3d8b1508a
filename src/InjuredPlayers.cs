/*
 * Keeps three maps, keyed by int, of injury start dates, end dates and injury types, held as
 * ListDate or ListInt values.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Runtime.Serialization.Formatters.Binary;
public class InjuredPlayers
{
	public InjuredPlayers()
	{
	}

	public Dictionary<int, ListDate> InjuryStart = new Dictionary<int, ListDate>();

	public Dictionary<int, ListDate> InjuryEnd = new Dictionary<int, ListDate>();

	public Dictionary<int, ListInt> InjuryType = new Dictionary<int, ListInt>();
}
