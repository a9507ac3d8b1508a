/*
 * Plain record of association, competition, substitute count and round for a fixture.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Runtime.Serialization.Formatters.Binary;
public class FixtureInfo
{

	public FixtureInfo() {}

	public int AssocID;

	public int CompID;

	public int NumSubs;

	public int Round;
}
