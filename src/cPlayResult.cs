using System.Collections.Generic;

// Engine Privates
// Play result
// Container class used to give back info about run in match controller.play method
// @version 2
public class cPlayResult {

	/// <summary>
	/// Fields set by the match controller's play method to report its outcome.
	/// </summary>
	public float t;
	public int engineState;
	public Dictionary<string, object> engineStateInfo;
	public string teamInPlay;
	public int action;
	public int playerOnBall; // on ball
	public bool backpass;

	public cPlayResult() {}
}
