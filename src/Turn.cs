/*
 * Groups the fixtures for one date; NumFixtures reads the list's current count on every access.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Runtime.Serialization.Formatters.Binary;
public class Turn
{
	public Turn()
	{
	}

	public int NumFixtures
	{
		get
		{
			return this.Fixture.Count;
		}
	}

	public DateTime Date;

	public List<Fixture> Fixture = new List<Fixture>();
}
