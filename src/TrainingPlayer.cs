/*
 * Serializable per-player arrays of attribute alterations and youth academy boosts, both null
 * until assigned.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Runtime.Serialization.Formatters.Binary;
[Serializable]
public class TrainingPlayer
{
	public int[] attributeAlterations;
	public int[] youthAcademyBoosts;

	public TrainingPlayer()
	{
	}

}
