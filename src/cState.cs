/*
 * Plain data holder for a state counter, time, period, seed and action, the current, next and
 * previous engine state codes with their info dictionaries, the team in play and the player on the
 * ball, plus team states keyed by string and referee, physio, medic and ball sub-states.
 */
using System.Collections.Generic;

public class cState{
	
	public int stateCount;
	
	public float time;
	
	public int currentPeriod;
	
	public int engineState;
	
	public float nextStateTime;
	
	public int nextEngineState;
	
	public string teamInPlay;
								
	public string nextTeamInPlay;
	
	public int seed;

	public int playerOnBall;
	
	public int nextPlayerOnBall;
	
	public Dictionary<string,object> engineStateInfo;
	
	public Dictionary<string,object> nextEngineStateInfo;
	
	public int action;
	
	public int prevPlayerOnBall;
	public string prevTeamInPlay;
	public int prevAction;
	public float prevStateTime;
	public int prevEngineState;
	public Dictionary<string,object> prevEngineStateInfo;
	
	public Dictionary<string,cTeamState> teams;

	public cRefState				referee;

	public cPhysioState 			physio;
	public cMedicState				medics;
	public cBallState 				ball;
	
	public cState()
	{
	}
}
