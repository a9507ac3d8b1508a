/*
 * Hands the view to the scene's GameCamera: it triggers the overlay fade-in, clears realPlayerSize
 * on the PitchHolder controller, enables GameCamera, then deactivates this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchCamera : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}

	public void SwitchToGameCamera(){
		FadeInGameCamera();
		GameObject.Find("SceneManager/CameraAnchor/GameCamera").GetComponent<Camera>().enabled = true;
		gameObject.SetActive(false);
	}

	public void FadeInGameCamera(){
		GameObject.Find("OverlayCanvasMatch/MatchOverlay").GetComponent<Animator>().SetTrigger("FadeIn");
		GameObject.Find("PitchHolder").GetComponent<SeController>().realPlayerSize = false;
	}
}
