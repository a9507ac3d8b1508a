using UnityEngine;

/// <summary>
/// Test switches on the match scene's debugMatchText object: each one set makes the engine force
/// that event when the chance comes (cReferee, cPlayer, cTeam read them). All are off in a normal
/// match.
/// </summary>
public class debugMatch : MonoBehaviour
{
	public bool injuries;
	public bool yellowCards;
	public bool redCards;
	public bool penalties;
	public bool shootout;
}
