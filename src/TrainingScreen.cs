using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The training ground: the four drill slots the squad trains in (Game.g_SelectedDrills, slot 1
/// to 4, -1 for an empty slot), the drills to put into them (the basic drills and the training
/// tree's drills, locked until their unlockable has a level), and the training tech tree. After a
/// training run the slot columns animate one after the other.
/// </summary>
public class TrainingScreen : FacilitiesTechTree
{
	const int TRAINING_TREE = 2;
	const int NUM_SLOTS = 4;

	bool unlimitedTraining;
	int animatingColumn;
	DateTime trainingRunShown = DateTime.MinValue;
	GameObject tree;
	GameObject drillsContainer;

	public void drawTrainingScreen()
	{
		Translation.TranslateTrainingScreen(gameObject);
		tree = transform.Find("TrainingTreeContainer").gameObject;
		drillsContainer = transform.Find("TrainingDrillsContainer").gameObject;
		DrawTechTree(gameObject, tree, TRAINING_TREE);

		Button toggle = transform.Find("ToggleButton").GetComponent<Button>();
		toggle.onClick.RemoveAllListeners();
		toggle.onClick.AddListener(() => switchScreens(0));

		trainingRunShown = Game.instance.g_LastTrainingReport.lastTrainingRun;
		DrawDrills();
	}

	/// <summary>
	/// 1 shows the tech tree, 2 the drills, 0 swaps them.
	/// </summary>
	public void switchScreens(int forceScreen)
	{
		if (forceScreen != 0)
		{
			tree.SetActive(forceScreen == 1);
			drillsContainer.SetActive(forceScreen == 2);
		}
		else
		{
			tree.SetActive(!tree.activeSelf);
			drillsContainer.SetActive(!tree.activeSelf);
		}

		transform.Find("ToggleButton/Text").GetComponent<Text>().text = Translation.GetText(tree.activeSelf ? "training" : "assign-points");
		if (drillsContainer.activeSelf)
		{
			DrawDrills();
		}
	}

	/// <summary>
	/// Debug option: the squad trains every day, so no wait for the next session is shown.
	/// </summary>
	public void EnableUnlimitedTraining()
	{
		unlimitedTraining = true;
		DrawDrills();
	}

	public void DisableUnlimitedTraining()
	{
		unlimitedTraining = false;
		DrawDrills();
	}

	/// <summary>
	/// Plays the next slot column's animation; each slot calls back when it is done, and after the
	/// last one the slots are drawn again with the new state.
	/// </summary>
	public void AnimateNextTrainingColumn()
	{
		animatingColumn++;
		if (animatingColumn > NUM_SLOTS)
		{
			animatingColumn = 0;
			DrawDrills();
			return;
		}
		Transform slot = SlotTransform(animatingColumn);
		slot.GetComponent<Animator>().SetTrigger("Animate");
	}

	void Update()
	{
		// a training run happened since the screen last drew: play it through the columns
		if (Game.instance != null && drillsContainer != null && animatingColumn == 0
			&& Game.instance.g_LastTrainingReport.lastTrainingRun != trainingRunShown)
		{
			trainingRunShown = Game.instance.g_LastTrainingReport.lastTrainingRun;
			if (drillsContainer.activeInHierarchy)
			{
				AnimateNextTrainingColumn();
			}
		}
	}

	/// <summary>
	/// The attributes a drill trains, outfield players' then keepers', translated.
	/// </summary>
	public static string getDrillAttributesString(int trainingDrillId)
	{
		return string.Join(", ", TrainingDrills.GetDrillAttributes(trainingDrillId, false).Select(a => Attributes.attributeIdToFullName(a, false))
			.Concat(TrainingDrills.GetDrillAttributes(trainingDrillId, true).Select(a => Attributes.attributeIdToFullName(a, true)))
			.Distinct().ToArray());
	}

	/// <summary>
	/// The basic drills, then the drills of the training tree in tree order.
	/// </summary>
	static List<int> GetDrillIds()
	{
		List<int> drills = new List<int> { TrainingDrills.BASIC_ATTACKING, TrainingDrills.BASIC_DEFENDING, TrainingDrills.BASIC_FITNESS };
		drills.AddRange(Constants.CONST_FACILITY_TECH_TREES[TRAINING_TREE].Branches
			.SelectMany(branch => branch.Unlockables).Select(u => u.ID).Where(TrainingDrills.Exists));
		return drills;
	}

	static bool IsDrillAvailable(int drillId)
	{
		return TrainingDrills.GetDrillLevel(drillId) > 0;
	}

	Transform SlotTransform(int slot)
	{
		return transform.Find("TrainingDrillsContainer/Slots/Slot" + slot);
	}

	void DrawDrills()
	{
		if (drillsContainer == null)
		{
			return;
		}
		Dictionary<int, int> selected = Game.instance.g_SelectedDrills;

		// days until the next session; a session is due when the next day starts
		DateTime lastRun = Game.instance.g_LastTrainingReport.lastTrainingRun;
		int daysLeft = unlimitedTraining || Training.CanTrainingBeRun() ? 0
			: (lastRun.Date.AddDays(Training.TRAINING_INTERVAL_DAYS) - Game.instance.CurrentDate.Date).Days;
		transform.Find("TrainingDrillsContainer/NextSession").gameObject.SetActive(daysLeft > 0);
		transform.Find("TrainingDrillsContainer/NextSession/Text").GetComponent<Text>().text = Translation.GetText("training") + ": "
			+ Translation.GetText("number-of-days").Replace("{number}", daysLeft.ToString());

		for (int s = 1; s <= NUM_SLOTS; s++)
		{
			int slotNum = s;
			int drill = selected.ContainsKey(s) ? selected[s] : -1;
			Transform slot = SlotTransform(s);
			Slot slotInfo = slot.GetComponent<Slot>();
			slotInfo.SlotNum = s;
			slotInfo.isEmpty = drill == -1;
			slot.Find("EmptySlot").gameObject.SetActive(drill == -1);
			slot.Find("Drill").gameObject.SetActive(drill != -1);
			if (drill != -1)
			{
				slot.Find("Drill/Title").GetComponent<Text>().text = TrainingDrills.getDrillName(drill);
				slot.Find("Drill/Image").GetComponent<Image>().sprite = TrainingDrills.GetDrillSprite(drill);
				slot.Find("Drill/Attributes").GetComponent<Text>().text = getDrillAttributesString(drill);
			}
			// tapping a filled slot empties it
			Button slotButton = slot.GetComponent<Button>();
			slotButton.onClick.RemoveAllListeners();
			slotButton.onClick.AddListener(() =>
			{
				selected[slotNum] = -1;
				DrawDrills();
			});
		}

		Transform list = transform.Find("TrainingDrillsContainer/Drills/ScrollView/Content");
		GameObject cardTemplate = list.Find("DrillCard").gameObject;
		cardTemplate.SetActive(false);
		foreach (Transform card in list)
		{
			if (card.name.StartsWith("Drill "))
			{
				Destroy(card.gameObject);
			}
		}

		foreach (int drillId in GetDrillIds())
		{
			int id = drillId;
			bool available = IsDrillAvailable(id);
			GameObject card = Instantiate(cardTemplate, list, false);
			card.name = "Drill " + id;
			card.SetActive(true);
			card.transform.Find("Title").GetComponent<Text>().text = TrainingDrills.getDrillName(id);
			card.transform.Find("Image").GetComponent<Image>().sprite = TrainingDrills.GetDrillSprite(id);
			card.transform.Find("Locked").gameObject.SetActive(!available);
			card.transform.Find("Selected").gameObject.SetActive(selected.ContainsValue(id));
			card.transform.Find("InfoBtn").GetComponent<Button>().onClick.AddListener(() => ModalController.Instance().ShowTrainingDrillModal(id));
			card.GetComponent<Button>().onClick.AddListener(() => SelectDrill(id));
		}
	}

	/// <summary>
	/// Puts an unlocked drill into the first empty slot; a drill trains in one slot only.
	/// </summary>
	void SelectDrill(int drillId)
	{
		Dictionary<int, int> selected = Game.instance.g_SelectedDrills;
		if (!IsDrillAvailable(drillId))
		{
			Helpers.ShowToast(Translation.GetText("locked"));
			return;
		}
		if (selected.ContainsValue(drillId))
		{
			return;
		}
		for (int s = 1; s <= NUM_SLOTS; s++)
		{
			if (!selected.ContainsKey(s) || selected[s] == -1)
			{
				selected[s] = drillId;
				break;
			}
		}
		DrawDrills();
	}
}
