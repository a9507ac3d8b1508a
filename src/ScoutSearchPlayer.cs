/*
 * Serializable result entry: a player id with recommendation, attribute flag and prediction
 * values.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Runtime.Serialization.Formatters.Binary;
[Serializable]
public class ScoutSearchPlayer
{
	public ScoutSearchPlayer()
	{
	}

	public int playerid;

	public int recommendation;

	public bool recommendationAttributes;

	public int prediction;
}
