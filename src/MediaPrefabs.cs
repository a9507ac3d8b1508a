using UnityEngine;

/// <summary>
/// Holds the prefab reference for the message question panel.
/// </summary>
public class MediaPrefabs : MonoBehaviour {

	public GameObject messageQPanel;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
