/*
 * Serializable snapshot of the last training run: the drills used, the run date (MinValue until
 * set) and attribute changes per key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LastTrainingReport {

	public int[] lastTrainingDrills;
	public DateTime lastTrainingRun = DateTime.MinValue;
	public Dictionary<int, PlayerTrainingAttributeReportList> lastAttributeChanges = new Dictionary<int, PlayerTrainingAttributeReportList>();

}
