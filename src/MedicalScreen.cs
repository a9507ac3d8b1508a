/*
 * Draws the medical screen, a FacilitiesTechTree, by finding medicalScreen under the game canvas
 * and descending to its TrainingTreeContainer/TrainingOptions object.
 */
using UnityEngine;
using UnityEngine.UI;

public class MedicalScreen : FacilitiesTechTree
{
	public void drawMedicalScreen()
	{
		Game game = Game.instance;

		GameObject gameCanvas = UI.GetInstance().gameCanvas;
		GameObject screen = gameCanvas.transform.Find("medicalScreen").gameObject;
		GameObject treecontainer = screen.transform.Find("TrainingTreeContainer").gameObject;
		GameObject TrainingTree = treecontainer.transform.Find("TrainingOptions").gameObject;
	}
}
