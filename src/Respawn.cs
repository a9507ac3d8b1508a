/*
 * Plain record of a player's respawn: age, nationality, index and date.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Runtime.Serialization.Formatters.Binary;
public class Respawn
{
	public Respawn()
	{
	}

	public int playerid;

	public int age;

	public int nationality;

	public int index;

	public DateTime date;
}
