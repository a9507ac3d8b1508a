/*
 * Records one facility upgrade of a given type for a club, with its start and completion dates.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
public class FacilityUpgrade
{
	public FacilityUpgrade() {}

	public int type;
	public int clubid;
	public DateTime startdate;
	public DateTime completiondate;
}
