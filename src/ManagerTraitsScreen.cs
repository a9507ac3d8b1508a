/*
 * Fills the managerTraitsScreen panel from the IDs in ManagerTraits.getAvailableTraits, which
 * fillLevelManagerTraits or setAvailableTraits must fill first. Each unlocked level takes the next
 * three IDs, reveals their slots, shows their names and wires each slot's button to open that
 * trait's modal.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ManagerTraitsScreen : MonoBehaviour {

	public ManagerTraitsScreen()
	{
	}

	public void drawManagerTraitsScreen()
	{
		Game game = Game.instance;
		GameObject gameCanvas = UI.GetInstance().gameCanvas;

		GameObject managerTraitsScreen = gameCanvas.transform.Find("managerTraitsScreen").gameObject;

		List<int> levelsAllocated = new List<int> { 2,
													4,
													6,
													8,
													10
													};

		List<int> availableTraits = ManagerTraits.getAvailableTraits();

		// Only level 2 passes the check, so it alone is filled, using positions 0 to 2. All five
		// levels would use 15 IDs, the number fillLevelManagerTraits picks.
		int MAX_LEVEL = 2;
		int availableTraitsArrayIndex = 0;
		foreach (int levelAllocated in levelsAllocated)
		{
			if (levelAllocated <= MAX_LEVEL)
			{
				//this level is accessible by the manager, so allocate three traits
				GameObject levelObject = managerTraitsScreen.transform.Find("Level" + levelAllocated).gameObject;
				for (int i = 1; i <= 3; i++)
				{
					// Declared inside the loop, so each listener captures its own trait ID. Each
					// call to this method adds another listener to every filled slot.
					int currentTrait = availableTraits[availableTraitsArrayIndex];

					GameObject traitObject = levelObject.transform.Find("Trait" + i).gameObject;
					GameObject traitIconObject = traitObject.transform.Find("TraitIcon").gameObject;
					GameObject traitNameObject = traitObject.transform.Find("TraitName").gameObject;
					GameObject traitIconUnknown = traitObject.transform.Find("Unknown").gameObject;

					traitIconUnknown.SetActive(false);
					traitIconObject.SetActive(true);
					traitNameObject.SetActive(true);

					traitNameObject.GetComponent<Text>().text = ManagerTraitData.getName(currentTrait);
					traitObject.GetComponent<Button>().onClick.AddListener(delegate
					{
						ModalController.Instance().showManagerTraitModal(currentTrait);
					});
					
					availableTraitsArrayIndex++;
				}
			}
		}
	}
}
