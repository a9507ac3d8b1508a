/// <summary>
/// The ball's part of a saved match state (cBall.saveState / loadState): its flight from the
/// state's start, the player holding it if any, and when it was last kicked.
/// </summary>
public class cBallState
{
	public p3dState movement;
	public bool checkGoal;
	public bool checkSides;
	public cPlayer player;
	public float playerZPos0;
	public float playerZPos1;
	public float startTime;
	public v3d startPosition;
	public v3d startVelocity;
}
