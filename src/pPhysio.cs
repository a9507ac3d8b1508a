/// <summary>
/// The pair saved and restored by saveState and loadState.
/// </summary>
public class cPhysioState {
	public int physioState;
	public cRun movement;
}

// Physio modes:
// 0: STAY IN, remain (still) near bench
// 1: COME IN, run (to play position) and stays behind both goals during play
public class cPhysio {

	public cRun movement;
	public int physioState;
	public cSoccerEngine soccerEngine;

	public cPhysio(cSoccerEngine soccerEngine) {
		this.soccerEngine = soccerEngine;
		this.movement = new cRun(new v3d(0, 0, 0), new v3d(0, 0, 0), 0f, null); // set as initialised
		this.physioState = 0;
	}

	/**
	 * Pass back to initialisation mode
	 */
	public void initState() {
		movement = new cRun(new v3d(0, 0, 0), new v3d(0, 0, 0), 0f, null);
		physioState = 0;
	}

	/**
	 * Create save object from current state
	 *
	 * @returns {cPhysioState} savedState - object of current state
	 */
	public cPhysioState saveState(cPhysioState oldState = null) {
		cPhysioState savedState = oldState;

		if (savedState == null) {
			savedState = new cPhysioState();
		}

		cRun oldRun = null;
		if (oldState != null) {
			oldRun = oldState.movement;
		}

		// Reuses the old state's run object when one is passed.
		savedState.movement = cRun.copy(movement, oldRun);
		savedState.physioState = physioState;

		return savedState;
	}

	/**
	 * Recreate state from saved state or initialise if none
	 *
	 * @param {object} state - saved state
	 */
	public void loadState(cPhysioState state) {
		if (state != null) {
			this.movement = cRun.copy(state.movement, null);
			this.physioState = state.physioState;
		} else {
			this.initState();
		}
	}


	/**
	 * Physio state, about the overall team
	 * 0: player unjured or recovered
	 * 1: in play, situations on the pitch, positions on the touch line
	 *
	 * return { boolean } true, if physio is supposed to be active in any of those states
	 */

	public bool physioInPlay() {
		var engineState = soccerEngine.match.engineState;
		var prevEngineState = this.soccerEngine.match.prevEngineState;

		// Active during 402/403, in 404 straight after either, and in 405 or 406.
		var inPlay = engineState == 402
			|| engineState == 403;

		var prevActive = prevEngineState == 402
			|| prevEngineState == 403;

		var pauseCondition = engineState == 404;

		var physioInPlayCondition = inPlay
			|| (prevActive && pauseCondition)
			|| engineState == 405
			|| engineState == 406;

		return physioInPlayCondition;
	}

	public void setPhysioState(int physioState) {
		this.physioState = physioState;
	}

	public void runState() {
		var engineState = soccerEngine.match.engineState;
		var prevEngineState = soccerEngine.match.prevEngineState;
		int physioState = 0;
		// determine state
		if (physioInPlay()) {
			physioState = 1;
		} else {
			physioState = 0;
		}

		this.setPhysioState(physioState);
	}

	/**
	 * Setup physios current movement object
	 *
	 * @param {float} nextStateInterval - time at which next state starts
	 */
	public void prepareNextState(float nextStateInterval) {
		v3d newPos = null;
		v3d newVel = null;

		// get current physios position
		newPos = cRun.position(this.movement, nextStateInterval);
		newVel = new v3d(0, 0, 0);

		// set physios movement object to stand still at that position
		this.movement = new cRun(newPos, newVel, 0f, null);
	}

	/**
	 * Grab the player position for controller or return current movement
	 * position
	 *
	 * @param {float} interval - time at which position is required
	 *
	 * @returns {array} position array
	 */
	public v3d getPosition(float interval) {
		// if in defined movements, return info from player and add setup position
		v3d pos = cRun.position(this.movement, interval);
		return pos;
	}

	/**
	* Grab the player velocity for controller or return current movement velocity
	*
	* @param {float} interval - time at which velocity is required
	*
	* @returns {array} position array
	*/
	public v3d getVelocity(float interval) {
		return cRun.velocity(this.movement, interval, false);
	}

	/** MOVEMENTS **/
	/**
	 * set run object. If run is being updated during it (due to injury) judge
	 * mucho voodoo should handle it starting at time 0
	 *
	 * @param {v3d} foulPos - run ending position
	 * @param {float} time - injury restart recalculation time
	 *
	 */
	public float runToFoulPos(v3d foulPos, float time) {

		// speeds
		// pick random jog to sprint speed, for consistency

		// use default vars for speeds
		var playerSpeeds = cMatchSetup.movements;

		// jogSpeed is drawn between jog and sprint; walkSpeed is drawn but not used.
		float jogSpeed = soccerEngine.rand.minMax(playerSpeeds["jog"], playerSpeeds["sprint"]);
		float walkSpeed = soccerEngine.rand.minMax(playerSpeeds["walk"], playerSpeeds["jog"]);

		// using TUNNEL, time of movement, direction facing, velocity, acceleration
		// add modifier, pitch slope
		var places = soccerEngine.places;
		var destVect = v3d.sub(foulPos, places.tunnel, true);
		var length = v3d.length(destVect);

		var duration = length / jogSpeed;

		var vel = v3d.clone(destVect);

		v3d.normalize(vel, false);
		v3d.scale(vel, jogSpeed, false);

		// default at tunnel exit position (pre-injury)
		this.movement = new cRun(places.tunnel, vel, 0f, null);

		// section not applying slope. lazy: use it as ad-hoc stop command
		cRun.addSection(this.movement, duration, foulPos, new v3d(0, 0, 0), null);

		// run until some seconds (music) after leftover time shown. feels natural for player
		int addSec = 10;
		float mvTime = duration + addSec;

		return mvTime;
	}

	/**
	 * withdraw from foul location, to tunnel. Use for injuries or expulsions
	 *
	 * @param {float} speed - speed of withdrawal
	 *
	 */
	public float withdrawFromPos(float speed) {

		var places = soccerEngine.places;

		// player position, comes from runToFoulPos()
		var originPos = this.getPosition(0);

		// using tunnel exit for direction
		var destVect = v3d.sub(places.tunnel, originPos, true);
		var length = v3d.length(destVect);

		// speed must be non-zero.
		var duration = length / speed;

		v3d.normalize(destVect, false);
		v3d.scale(destVect, speed, false);

		// default at foul position/time
		this.movement = new cRun(originPos, destVect, 0f, null);

		float playerMoveTime = duration;

		return playerMoveTime;
	}

	/**
	 * move run object. Use for tunnel approach when event finished.
	 *
	 * @param {v3d} vPoint - run ending position
	 * @param {float} speed - speed of player run
	 *
	 */
	public void move(v3d vPoint, float speed) {

		vPoint = v3d.clone(vPoint);
		var currPos = this.getPosition(0);

		var vVector = v3d.sub(vPoint, currPos, true);
		var length = v3d.length(vVector);

		v3d.normalize(vVector, false);

		var vel = v3d.scale(vVector, speed, true);

		this.movement = new cRun(currPos, vel, 0f, null);

		// section not applying slope. lazy: use it as ad-hoc stop command
		cRun.addSection(this.movement, length / speed, vPoint, new v3d(0, 0, 0), null);
	}

	public void setRun(cRun run) {
		// The run is stored by reference, not copied.
		this.movement = run;
	}

	/**
	 * stand still at the current position
	 */
	public void standStill() {

		this.movement = new cRun(this.getPosition(0), new v3d(0, 0, 0), 0f, null);
	}
}
