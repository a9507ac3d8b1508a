/*
 * Pairs a plyoff value with a time; plain data with no logic.
 */
using UnityEngine.EventSystems;
using System.Runtime.Serialization.Formatters.Binary;
public class PlayerOffInfo
{
	
	public PlayerOffInfo()
	{
	}

	public int plyoff;
	public int time;
}
