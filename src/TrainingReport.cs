/*
 * Builds the training report from the drill list and fitness lists passed in, plus the attribute
 * changes saved in Game.g_LastTrainingReport. Fitness losses and gains are merged into one net
 * figure per player. Old rows are then cleared, and each player with an attribute change, a
 * fitness change or both gets one row cloned from the hidden template.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills the training report modal: the drills of the last session, then one row per player with
/// the attributes he improved (from Game.g_LastTrainingReport) and his fitness change.
/// </summary>
public class TrainingReport : MonoBehaviour
{
	public void DrawTrainingReportModal(GameObject reportModal, List<int> training, List<int[]> fitnessLoss, List<int[]> fitnessGain)
	{
		Transform panel = reportModal.transform.Find("BottomPanel");
		panel.Find("DrillsTitle").GetComponent<Text>().text = Translation.GetText("training");
		panel.Find("Drills").GetComponent<Text>().text = string.Join(", ", training.Select(d => TrainingDrills.getDrillName(d)).ToArray());

		Dictionary<int, PlayerTrainingAttributeReportList> changes = Game.instance.g_LastTrainingReport.lastAttributeChanges;
		Dictionary<int, int> fitness = new Dictionary<int, int>();
		// Losses are stored as negatives first and gains are added on top, so a loss of 3 and a
		// gain of 2 shows as -1.
		foreach (int[] loss in fitnessLoss)
			fitness[loss[0]] = -loss[1];
		foreach (int[] gain in fitnessGain)
			fitness[gain[0]] = (fitness.ContainsKey(gain[0]) ? fitness[gain[0]] : 0) + gain[1];

		Transform content = panel.Find("ScrollView/Content");
		GameObject template = content.Find("PlayerRow").gameObject;
		// The template stays hidden so it never appears as an empty row; each clone is switched on
		// itself.
		template.SetActive(false);
		// Rows from an earlier draw are removed; child 0 is the template.
		for (int i = content.childCount - 1; i > 0; i--)
			Destroy(content.GetChild(i).gameObject);

		// Union lists each player once: those with attribute changes first, then players who only
		// changed fitness.
		foreach (int playerId in changes.Keys.Union(fitness.Keys))
		{
			GameObject row = Instantiate(template, content);
			row.name = "Player" + playerId;
			row.SetActive(true);
			row.transform.Find("PlayerName").GetComponent<Text>().text = Player.GetName(playerId);

			// Keepers use their own attribute ids, so the same id is named from the keeper list.
			bool isKeeper = PlayerData.GetPosition(playerId) == 1;
			string improved = changes.ContainsKey(playerId)
				? string.Join(", ", changes[playerId].list.Select(c => "+" + c.fullAttributeChange + " " + Attributes.attributeIdToFullName(c.attributeId, isKeeper)).ToArray())
				: string.Empty;
			row.transform.Find("Attributes").GetComponent<Text>().text = improved;

			int change = fitness.ContainsKey(playerId) ? fitness[playerId] : 0;
			// Only positive totals get a "+"; zero prints as "0" and a loss keeps its own minus
			// sign.
			row.transform.Find("Fitness").GetComponent<Text>().text = Translation.GetText("training-type-fitness") + " " + (change > 0 ? "+" : string.Empty) + change;
		}
	}
}
