/*
 * Serializable pair of a date and a float attribute effect.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Runtime.Serialization.Formatters.Binary;
[Serializable]
public class ScoutedAttributesPlayer
{
	public ScoutedAttributesPlayer()
	{
	}

	public DateTime date;
	public float attributeEffect;
}
