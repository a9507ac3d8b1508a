/*
 * Sets the translated continue label on start. When OverlayOutroDone is called, it wires the
 * continue button to return to the main menu through the PitchHolder controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchOverlay : MonoBehaviour {

	public GameObject overview2Dbtn;
	public GameObject tacticsBtn;
	public GameObject playerStatsBtn;
	public GameObject overviewUI;
	public GameObject matchOverlay;
	public GameObject sideBarMatch;
	public GameObject pitchBtn;

	private bool overviewOn;

	

	void Start () {
		GameObject.Find("OverlayCanvasMatch/MatchOverlay/EndContinueButton/Text").GetComponent<Text> ().text = Translation.GetText("continue");
	}
	
	void Update () {
		
	}

	private void DrawOverlay(){
		// The listener reads overviewOn when clicked, so it uses the field's value at that moment,
		// not its value at registration.
		overviewOn = !overviewOn;
		overview2Dbtn.GetComponent<Button>().onClick.AddListener(delegate {
			overviewUI.SetActive(overviewOn);
		});
	}

	/// <summary>
	/// Each call adds another listener to the continue button.
	/// </summary>
	public void OverlayOutroDone(){
		GameObject.Find("OverlayCanvasMatch/MatchOverlay/EndContinueButton").GetComponent<Button>().onClick.AddListener(delegate {
			GameObject.Find("PitchHolder").GetComponent<SeController>().LoadBackToMainMenu();
		});
	}

}
