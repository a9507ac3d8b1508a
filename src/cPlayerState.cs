public class cPlayerState {
	// (needed temporarily by controller to differentiate between players
	public int playerNum;
	public int teamPos;
	public cRun run;
	public float deadTime;
	public float freshness;
	public float startTime;
	public float formSuccess;
	public float formTries;
	public float formAddons;
	public float workDone;
	public int blockerNum;
	public int debugMarkee;
	public int debugMarkSort;

	public cPlayerState() {}
}
