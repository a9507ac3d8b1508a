/*
 * Fixed arrays of seven promoted and four relegated club ids, all zero until filled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Runtime.Serialization.Formatters.Binary;
public class PromotionLog
{
	public PromotionLog()
	{
	}

	public int[] PromotedClubs = new int[7];

	public int[] RelegatedClubs = new int[4];
}
