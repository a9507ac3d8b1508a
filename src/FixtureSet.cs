/*
 * Groups the fixtures for one date; the list starts empty rather than null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Runtime.Serialization.Formatters.Binary;
public class FixtureSet
{
	public FixtureSet()
	{
	}

	public DateTime Date;

	public List<Fixture> Fixtures = new List<Fixture>();
}
