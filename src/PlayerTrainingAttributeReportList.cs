/*
 * Serializable records of one player's full change to one attribute from training, collected in a
 * list wrapper whose constructor always creates the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PlayerTrainingAttributeReport
{
	public int playerId;
	public int attributeId;
	public int fullAttributeChange;
	
	public PlayerTrainingAttributeReport ()
	{}
}

[Serializable]
public class PlayerTrainingAttributeReportList
{
	public List<PlayerTrainingAttributeReport> list;
	
	public PlayerTrainingAttributeReportList ()
	{
		list = new List<PlayerTrainingAttributeReport>();
	}
}
