/*
 * Holds a single plyoff value; no logic.
 */
using UnityEngine.EventSystems;
using System.Runtime.Serialization.Formatters.Binary;
public class SubOffInfo
{
	public SubOffInfo()
	{
	}

	public int plyoff;
}
