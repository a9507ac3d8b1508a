// Engine Privates : cMedicState
// Saving and loading states
public class cMedicState {
	/// <summary>
	/// The value lists are kept by saveState and loadState.
	/// </summary>
	public int medicState;
	// use: 0: stay in, 1: come in, 2: go off
	public cRun movement;
}

// Engine Privates : cMedic
// Medic modes:
// 0: STAY IN, remain (still) near bench
// 1: COME IN, run (to play position) and stands when player is injured
// types of movement:
// 2: GO OFF, goes off in parallel to player and follows him till perimiter
public class cMedic {

	public cRun movement;

	public int medicState;

	public cSoccerEngine soccerEngine;

	public cMedic(cSoccerEngine soccerEngine) {
		this.soccerEngine = soccerEngine;
		// Zero-length run at the origin, so position queries work before any movement is set.
		this.movement = new cRun(new v3d(0, 0, 0), new v3d(0, 0, 0), 0f , null ); // set as initialised
		this.medicState = 0;
	}

	/**
	 * Pass back to initialisation mode
	 */
	public void initState() {
		movement = new cRun(new v3d(0, 0, 0), new v3d(0, 0, 0), 0f, null );
		medicState = 0;
	}

	/**
	 * Create save object from current state
	 *
	 * @returns {object} savedState - object of current state
	 */
	public cMedicState saveState(cMedicState oldState = null) {
		cMedicState savedState = oldState;
		if (savedState == null) {
			savedState = new cMedicState();
		}

		cRun oldRun = null;
		if (oldState != null) {
			oldRun = oldState.movement;
		}

		// Reuses the old state's run object when one is given, so repeated saves can reuse one
		// buffer.
		savedState.movement = cRun.copy(this.movement, oldRun);
		savedState.medicState = this.medicState;

		return savedState;
	}

	/**
	 * Recreate state from saved state or initialise if none
	 *
	 * @param {object} state - saved state
	 */
	public void loadState(cMedicState state) {
		if (state != null) {
			// Copied so later changes to the live run don't alter the saved state.
			this.movement = cRun.copy(state.movement, null);
			this.medicState = state.medicState;
		} else {
			this.initState();
		}
	}


	/** Physio state, about the overall team
	 *  0: player unjured or recovered
	 *  1: injury treatment in progress
	 */
	public void runState() {

		var engineState = soccerEngine.match.engineState;
		var prevEngineState = soccerEngine.match.prevEngineState;
		int medicsState = 0;
		// determine state
		if ( engineState == 403
			|| ( engineState == 405 && prevEngineState == 403) ) {
			medicsState = 1;
		} else {
			medicsState = 0;
		}

		this.setMedicsState(medicsState);
	}

	// medics use same methodology as physio
	public void setMedicsState(int medicsState) {
		this.medicState = medicsState;
	}


	/**
	 * Setup medics current movement object
	 *
	 * @param {float} nextStateInterval - time at which next state starts
	 */
	public void prepareNextState(float nextStateInterval) {
		v3d newPos = null;
		v3d newVel = null;

		// get current medics position
		newPos = cRun.position(this.movement, nextStateInterval);
		newVel = new v3d(0, 0, 0);

		// set medics movement object to stand still at that position
		this.movement = new cRun(newPos, newVel, 0f , null);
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
	 * @param {object} foulPos - run ending position
	 * @param {float} time - injury restart recalculation time
	 *
	 */
	public float runToFoulPos(v3d foulPos, float time) {

		// using TUNNEL, time of movement, direction facing, velocity, acceleration
		// add modifier, pitch slope

		// speeds
		// randomly pick walk to jog speed
		var playerSpeeds = cMatchSetup.movements;

		// jogSpeed is drawn between jog and sprint; walkSpeed is drawn but not used.
		float jogSpeed = soccerEngine.rand.minMax(playerSpeeds["jog"], playerSpeeds["sprint"]);
		float walkSpeed = soccerEngine.rand.minMax(playerSpeeds["walk"], playerSpeeds["jog"]);

		cPlaces places = soccerEngine.places;
		// The run goes from the tunnel to the foul. Example: 40 m at 5 m/s gives 8 s.
		var destVect = v3d.sub(foulPos, places.tunnel, true);
		var length = v3d.length(destVect);

		var duration = length / jogSpeed;

		var vel = v3d.clone(destVect);

		v3d.normalize(vel, false);
		v3d.scale(vel, jogSpeed, false);

		// default at tunnel exit position (pre-injury)
		this.movement = new cRun(places.tunnel, vel, 0f, null);

		// section recalculates position from foulPos, hence slope excluded
		// lazy: reuse components as ad-hoc stop command
		cRun.addSection(this.movement, duration, foulPos, new v3d(0, 0, 0), null);

		// run until some seconds (music) after leftover time shown. feels natural for player
		float addSec = 10f;
		// The returned time adds 10 s to the run time; the movement itself ends at duration.
		float mvTime = duration + addSec;

		return mvTime;
	}

	/**
	 * set run object. withdraw from foul location, to tunnel. Use for injuries or expulsions
	 */
	public float withdrawFromPos() {

		// using recreated position/vector from TUNNEL, time of movement, direction facing, velocity, acceleration

		// speeds
		// think i should slow down compared to irl player towards tunnel
		var playerSpeeds = cMatchSetup.movements;

		// Example: walk 1.5 and jog 3.5 give a range of 2.5 to 3.5.
		float jogDiff = (playerSpeeds["jog"] - playerSpeeds["walk"]) / 2;

		// walk a bit slower
		float walkSpeed = soccerEngine.rand.minMax(playerSpeeds["walk"] + jogDiff, playerSpeeds["jog"]);

		cPlaces places = soccerEngine.places;

		// player position, comes from runToFoulPos()
		var originPos = this.getPosition(0f);

		// using tunnel exit for direction
		var destVect = v3d.sub(places.tunnel, originPos, true);
		var length = v3d.length(destVect);

		// Zero length, i.e. already at the tunnel, divides to 0 duration.
		var duration = length / walkSpeed;

		v3d.normalize(destVect, false);
		v3d.scale(destVect, walkSpeed, false);

		// default at injury position
		this.movement = new cRun(originPos, destVect, 0f, null);

		float playerMoveTime = duration;

		return playerMoveTime;
	}

	/**
	 * move run object. Use for tunnel approach when event finished.
	 *
	 * @param {object} vPoint - run ending position
	 * @param {float} speed - speed of player run
	 *
	 */
	public void move(v3d vPoint, float speed) {

		vPoint = v3d.clone(vPoint);
		var currPos = this.getPosition(0);

		// If currPos equals vPoint, the direction is a zero vector.
		var vVector = v3d.sub(vPoint, currPos, true);

		v3d.normalize(vVector, false);

		var vel = v3d.scale(vVector, speed, true);

		this.movement = new cRun(currPos, vel, 0f, null);
	}

	/**
	 * stand still
	 */
	public void standStill() {

		this.movement = new cRun(this.getPosition(0), new v3d(0, 0, 0), 0f, null);
	}

}
