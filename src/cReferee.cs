/*
 * Models the match referee: where he stands and moves, which numeric referee state he is in, and
 * how much stoppage time each period has gathered. cReferee keeps one cRun as its movement; the
 * positioning methods replace it and the position and velocity getters evaluate it. saveState and
 * loadState snapshot and restore that run together with refState. runState maps the match engine
 * state to a referee state, and the static checkForFoul grades a tackle with a seeded random draw
 * weighted by skill, speed and tackling style.
 */
using UnityEngine;
using System.Collections.Generic;


public class cRefState {
	public int refState;
	public cRun movement;
}


public class cFoulResult {
	public int isFoul;
	public int cardState;
	public float dangerLevel;
	public int refState;

	public cFoulResult(int isFoul, int cardState, float dangerLevel, int refState) {
		this.isFoul = isFoul;
		this.cardState = cardState;
		this.dangerLevel = dangerLevel;
		this.refState = refState;
	}
}

/// <summary>
/// One stoppage: t is when it happened and len how long it lasted. getStoppageMinutes divides
/// summed len values by 60.
/// </summary>
public class cStoppage {
	public float t;
	public float len;

	public cStoppage(float t, float len) {
		this.t = t;
		this.len = len;
	}
}


public class cReferee {
	public cSoccerEngine soccerEngine;

	//States
	public int refState;

	//Stoppage Time
	private List<cStoppage>[] stoppages = new List<cStoppage>[]{new List<cStoppage>(), new List<cStoppage>(), new List<cStoppage>(), new List<cStoppage>()};

	//Movement
	public cRun movement = new cRun(new v3d(0, 0, 0), new v3d(0, 0, 0), 0, null);


	public cReferee(cSoccerEngine soccerEngine) {
		this.soccerEngine = soccerEngine;
	}

	/// <summary>
	/// Takes a 10-unit offset from getPretendRefPosition for the referee's own spot and moves along
	/// its direction at 10/time, so the offset's length is covered in time.
	/// </summary>
	public void withdrawFromPos(float time) {
		v3d pos = getPretendRefPosition(getPosition(0));
		var speed = 10f / time;
		var direction = v3d.normalize(pos, true);
		v3d.scale(direction, speed);
		movement = new cRun(getPosition(0), direction);
	}

	/// <summary>
	/// Picks an offset of length 10 from the quadrant string that match.getCorner returns for
	/// foulPos, then turns it by a random angle. Any other string keeps (10, 0, 0).
	/// </summary>
	public v3d getPretendRefPosition(v3d foulPos) {
		var match = soccerEngine.match;

		float d = 10;

		//Ref doesn't stand at fixed pos
		v3d pretendRefPos = new v3d(d, 0, 0);

		string corner = match.getCorner(foulPos);

		if (corner == "topRight") {
			pretendRefPos = new v3d(0, d, 0);
		}

		if (corner == "bottomLeft") {
			pretendRefPos = new v3d(0, d, 0);
		}

		if (corner == "bottomRight") {
			pretendRefPos = new v3d(-d, 0, 0);
		}

		if (corner == "bottomLeft") {
			pretendRefPos = new v3d(0, -d, 0);
		}

		//Rotate
		float a = soccerEngine.rand.Float() * Mathf.PI / 2;

		// The angle lies in [0, π/2) and uses one draw from the engine's seeded generator, so
		// adding or removing calls shifts every later random result in the match.
		v3d.rotateXY(pretendRefPos, a);

		return pretendRefPos;
	}

	/// <summary>
	/// Starts the referee still at the kick-off spot with refState 0 and all four stoppage lists
	/// emptied.
	/// </summary>
	public void initState() {
		movement = new cRun(new v3d(0, 0, 0), new v3d(0, 0, 0), 0, null);
		refState = 0;

		processKickOff();
		resetStoppage();
	}

	/// <summary>
	/// Reuses the passed-in state object instead of allocating a new one, and hands its previous
	/// movement to cRun.copy along with the current run.
	/// </summary>
	public cRefState saveState(cRefState oldState = null) {

		var state = oldState;

		if (state == null) {
			state = new cRefState();
		}

		cRun oldMovement = null;

		if (oldState != null) {
			oldMovement = oldState.movement;
		}

		state.movement = cRun.copy(movement, oldMovement);
		state.refState = refState;

		return state;
	}

	/// <summary>
	/// A null state falls back to initState, which also clears recorded stoppages.
	/// </summary>
	public void loadState(cRefState state) {
		if (state != null) {
			movement = cRun.copy(state.movement);
			refState = state.refState;
		}

		else {
			initState();
		}
	}

	/// <summary>
	/// Fixes the referee at where the current run puts him after nextStateInterval, with zero
	/// velocity for the next state.
	/// </summary>
	public void prepareNextState(float nextStateInterval) {

		v3d position = null;
		v3d velocity = null;

		position = cRun.position(movement, nextStateInterval);

		velocity = new v3d(0, 0, 0);

		movement = new cRun(position, velocity);
	}

	public void runState() {
		var engine = soccerEngine;
		var match = engine.match;
		var estate = match.engineState;
		var esi = match.engineStateInfo;

		// For engine state 304 the mapping uses match.nextEngineState and its info instead of the
		// current ones.
		if (estate == 304) {
			estate = match.nextEngineState;
			esi = match.nextEngineStateInfo;
		}

		switch (estate) {

		case 401:
		case 402:
		case 403:
		case 404:
		case 405:
		case 406:
			// For 401 to 406, refState becomes 1 only when the foul info type is "card"; otherwise
			// refState is left as it was, unlike the default branch, which resets it to 0.
			if (esi != null && esi.ContainsKey("foulEsi")) {
				var fesi = (Dictionary<string, object>)esi["foulEsi"];

				if ((string)fesi["type"] == "card") {
					//Ref state
					setRefState(1);
				}
			}

			break;

		case 305:
			setRefState(1);
			break;

		case 306:
			setRefState(3);
			break;

		case 301:
			setRefState(4);
			break;

		case 307:
			setRefState(5);
			break;

		case 302:
			setRefState(6);
			break;

		case 303:
			setRefState(7);
			break;

		default:
			setRefState(0);
			break;
		}
	}

	/// <summary>
	/// Rebuilds one list per period index 0 to 3.
	/// </summary>
	public void resetStoppage() {
		stoppages = new List<cStoppage>[]{new List<cStoppage>(), new List<cStoppage>(), new List<cStoppage>(), new List<cStoppage>()};
	}

	/// <summary>
	/// period must be 0 to 3, or indexing throws. Entries are appended, so they must arrive in time
	/// order for getStoppageTime's early exit to give correct totals.
	/// </summary>
	public void recordStoppage(float t, float len, int period = 0) {
		var periodInjuries = stoppages[period];
		var injury = new cStoppage(t, len);

		periodInjuries.Add(injury);
	}

	/// <summary>
	/// Adds the lengths of stoppages at or before t and stops at the first later one. Example:
	/// entries (100, 30) and (400, 45) with t = 300 give 30.
	/// </summary>
	public float getStoppageTime(float t, int period = 0) {
		var tm = 0f;
		var periodInjuries = stoppages[period];

		for(int i=0; i<periodInjuries.Count; i++) {
			var injury = periodInjuries[i];

			if(injury.t <= t) {
				tm += injury.len;
			}

			else {
				break;
			}
		}

		return tm;
	}

	/// <summary>
	/// Rounds (total + 30) / 60 and caps the result at 6. Example: 75 gives 105 / 60 = 1.75, which
	/// rounds to 2. A total of 0 gives 0.5, which Mathf.Round takes to the even value 0.
	/// </summary>
	public float getStoppageMinutes(float t, int period = 0) {
		var tm = getStoppageTime(t, period);
		var mins = Mathf.Round((tm + 30f) / 60f);

		if(mins > 6) {
			mins = 6;
		}

		return mins;
	}

	public void setRefState(int state) {
		refState = state;
	}

	/// <summary>
	/// Places the referee at foulPos plus a random offset, running back toward the foul at 6/time
	/// (10 minus 4), for example 3 per unit when time is 2.
	/// </summary>
	public void runToFoulPos(v3d foulPos, float time) {
		int refY = 10;
		int foulY = 4;

		float initialSpeed = (refY - foulY) / time;

		v3d deltaPos = getPretendRefPosition(foulPos);
		v3d posRef = 	v3d.add(foulPos, deltaPos, true);
		v3d velRef = 	v3d.negate(deltaPos, true);
		v3d.normalize(velRef);
		v3d.scale(velRef, initialSpeed);

		movement = new cRun(posRef, velRef, time);
	}

	public v3d getVelocity(float interval) {
		return cRun.velocity(movement, interval, false);
	}

	/// <summary>
	/// Stands the referee still at (0, 10, 0), 10 units off the centre spot across the pitch width.
	/// </summary>
	public void processKickOff() {
		var position = new v3d(0, 10, 0);
		movement = new cRun(position, new v3d(0, 0, 0));
	}

	/// <summary>
	/// Starts a run from the current position toward vPoint at the given speed; the run has no end,
	/// so it continues past the point.
	/// </summary>
	public void move(v3d vPoint, float speed) {
		var vPosition = getPosition(0);

		var vDelta = v3d.sub(vPoint, vPosition, true);
		v3d.normalize(vDelta);
		v3d result = v3d.scale(vDelta, speed, true);

		movement = new cRun(vPosition, result);
	}

	public void setRun(cRun run) {
		movement = run;
	}

	/// <summary>
	/// Returns the point two units from the referee's current position in the direction of the
	/// player.
	/// </summary>
	public v3d getPlayerApproachPos(v3d vPlayerPos) {
		v3d vPos = getPosition(0);
		v3d vDelta = v3d.sub(vPlayerPos, vPos, true);
		v3d.normalize(vDelta);
		v3d.scale(vDelta, 2f);
		v3d vResult = v3d.add(vPos, vDelta);
		return vResult;
	}

	public v3d getPosition(float interval) {
		var result = cRun.position(movement, interval);
		return result;
	}

	public void standStill() {
		movement = new cRun(getPosition(0), new v3d(0, 0, 0));
	}

	public static cFoulResult checkForFoul(cSoccerEngine soccerEngine, cPlayer tackledPlayer, cPlayer interceptPlayer, float time, List<float> tacklerYCs) {
		var match = soccerEngine.match;
		var card = 0;
		var foul = 306;

		var tactics = match.getTeamTactics(match.teamInPlay, true);
		var ti = tactics.inst;

		var tts = ti.tacklingstyle;

		// A tackler already on a yellow card has the tackling style lowered by 2, but not below 1.
		if(tacklerYCs.Count > 0) {
			tts = Mathf.Max(1, tts - 2);
		}

		var tacklerSpeed = v3d.dist(cRun.vel(interceptPlayer.run, time), cRun.vel(tackledPlayer.run, time));

		float tacklingSkill = 0f;

		var tackerPos = interceptPlayer.getPosition(time);
		var ballPos = match.ball.getPosition(time);

		if(ballPos.vz > 1.2) {
			tacklingSkill = interceptPlayer.attributes.aerialAbility;
		}

		else {
			tacklingSkill = interceptPlayer.attributes.tackling;
		}

		tacklingSkill = 0.5f + 0.5f * tacklingSkill;

		float[] ttsVals = {0, 1, 14, 18, 21, 25};
		float[] prnd = {0.84f, 0.92f, 0.99f, 0.9985f};

		// Tackling style indexes ttsVals, so it must be 0 to 5. Example: attribute 0.6 gives skill
		// 0.8; with relative speed 5 and style 3, diff is 10 + 2 + 1.5 + 18 = 31.5.
		float diff = 10 + ((1f - tacklingSkill) * 10) + tacklerSpeed * 0.3f + ttsVals[tts];

		float rnd = soccerEngine.rand.Float();
		// The exponent is 100/diff, so a larger diff pushes rndt toward 1 and toward harsher
		// outcomes. Example: rnd 0.97 with diff 31.5 gives about 0.908.
		float rndt = Mathf.Pow(rnd, 100f / diff);

		var inPenBox = soccerEngine.inPenaltyArea(tackerPos, tackledPlayer.team.goalDirection);

		// Raising to the 21st power pulls rndt toward 0, so harsher outcomes become much rarer
		// inside the box.
		if(inPenBox) {
			rndt = Mathf.Pow(rndt, 21);
		}

		var fouln = 0;
		// fouln becomes the index of the first threshold above rndt, or 4 when rndt is at least
		// 0.9985. Example: 0.908 lies between 0.84 and 0.92, so fouln is 1.
		for(fouln=0; fouln<4; fouln++) {
			if(rndt < prnd[fouln]) {
				break;
			}
		}

		// Debug script flags override the random grade; the penalties flag applies only inside the
		// box and takes precedence over either card flag.
		if(match.debugMatchScript != null) {
			if(match.debugMatchScript.yellowCards) {
				fouln = 3;
			}

			else if(match.debugMatchScript.redCards) {
				fouln = 4;
			}

			if(inPenBox && match.debugMatchScript.penalties) {
				fouln = 2;
			}
		}

		//Team already has more than one player sent off: no further dismissals, only the penalty decision.
		if(soccerEngine.matchStats.teams[interceptPlayer.team.homeAway].rc > 1 && fouln > 2) {
			// diff is cleared as well, so this capped case reports a danger level of 0.
			fouln = 2;
			diff = 0;
		}

		//KEEPERS DON'T GIVE AWAY FOULS
		if(interceptPlayer.teamPos == 1 && fouln > 1) {
			fouln = 1;
		}

		// fouln 0 matches no case and keeps card 0 and foul 306, the same as case 1.
		switch(fouln) {

		case 1:
			card = 0;
			foul = 306;
			break;

		//STRAIGHT TO PENALTY
		case 2:
			card = 3;
			foul = 306;
			break;

		case 3:
			if(tacklerYCs.Count > 0) { //send the player off if he's already on a yellow card
				card = 5;
				foul = 307;
				// The updateFormAddons arguments 4 and 2 equal formAddonTypes.RED_CARD and
				// YELLOW_CARD.
				interceptPlayer.updateFormAddons(4);
			}

			else {
				card = 4;
				foul = 301;
				interceptPlayer.updateFormAddons(2);
			}
			break;

		case 4: //RED CARD
			card = 6;
			foul = 302;
			interceptPlayer.updateFormAddons(4);
			break;

		}

		var obj = new cFoulResult(fouln, foul, diff, card);

		return obj;
	}
}
