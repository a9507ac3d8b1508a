using System.Collections.Generic;
using UnityEngine;

public class cMovement {


	public float walkSpeed;
	public float jogSpeed;
	public float sprintSpeed;
	public float[] walkRange;
	public float[] jogRange;
	public float[] sprintRange;

	public cSoccerEngine soccerEngine;

	public cMovement (cSoccerEngine soccerEngine) {

		this.soccerEngine = soccerEngine;

		// These keys must exist in cMatchSetup.movements or the constructor throws.
		this.walkSpeed = cMatchSetup.movements["walk"];
		this.jogSpeed = cMatchSetup.movements["jog"];
		this.sprintSpeed = cMatchSetup.movements["sprint"];


		// Bands meet at midpoints. Example: walk 2, jog 4, sprint 8 give walk 1–3, jog 3–6, sprint
		// 6–8.
		this.walkRange = new float[] { this.walkSpeed / 2, this.walkSpeed + (this.jogSpeed - this.walkSpeed) / 2 };
		this.jogRange = new float[] { this.walkSpeed + (this.jogSpeed - this.walkSpeed) / 2, this.jogSpeed + (this.sprintSpeed - this.jogSpeed) / 2 };
		this.sprintRange = new float[] { this.jogSpeed + (this.sprintSpeed - this.jogSpeed) / 2, this.sprintSpeed };
	}

	/**
	 * Given a legacy movement type, generate an appropriate player speed in range
	 *
	 * @param {string} type - movement type; walk, jog, sprint
	 * @returns {float} speed - generated speed
	 */

	public float randSpeed(string type) {

		// An unknown type returns a fixed 4.
		float speed = 4;

		if (type == "walk") {
			speed = soccerEngine.rand.minMax(this.walkRange[0], this.walkRange[1]);
		} else if (type == "jog") {
			speed = soccerEngine.rand.minMax(this.jogRange[0], this.jogRange[1]);
		} else if (type == "sprint") {
			speed = soccerEngine.rand.minMax(this.sprintRange[0], this.sprintRange[1]);
		}

		return speed;

	}

	/**
	 * Numerically roughly work out when a run object will be at a point,
	 * using a very simple model of acceleration/maximum velocity.
	 * @private
	 * @param {v3d} vFrom - parameter description
	 * @param {v3d} vTo - parameter description
	 * @param {v3d} vel - parameter description
	 * @param {float} speed - parameter description
	 * @param {float} a - parameter description
	 * @returns {float} - Moment of arrival in seconds
	 */
	public float arrivalTime(v3d vFrom, v3d vTo, v3d vel, float speed, float a) {
		var vector = v3d.sub(vTo, vFrom, true);
		var dist = v3d.length(vector);
		// The start speed along the path is used; zero distance divides by zero.
		var initSpeed = v3d.dot(vel, vector) / dist;
		// Time taken to accelerate to max speed
		var accelTime = (speed - initSpeed) / a;
		// Distance travelled during this acceleration
		var accelDist = accelTime * initSpeed + 0.5f * a * accelTime * accelTime;
		// If the distance is shorter than the acceleration distance, it is solved for time, with
		// no cruising phase.
		if (accelDist < dist) {
			// If it takes longer than the acceleration period to travel distance
			// Approximate using the idea: time = acceleration phase time + time at max speed
			return accelTime + (dist - accelDist) / speed;
		} else {
			// Otherwise, stop using the equation:
			// --> v^2 = u^2 + 2 * acc * x
			return (-initSpeed + Mathf.Sqrt(initSpeed * initSpeed + 2 * a * dist)) / a;
		}
	}

	public static cRun append(cRun run, v3d dest, float speed, float acc) {
		// The new run starts with the old run's end position and velocity, so the two join
		// smoothly.
		var pos = cRun.position(run, run.stop);
		var vel = cRun.vel(run, run.stop);
		var newRun = moveTo(pos, dest, vel, speed, acc);
		for (var i = 0; i < newRun.numSections; i++) {
			var sec = newRun.sections[i];
			// Section times are shifted by the old stop so they carry on in sequence.
			cRun.addSection(run, sec.t + run.stop, sec.pos, sec.vel, sec.acc);
		}
		run.stop += newRun.stop;
		return run;
	}

	/**
	 * Create cRun component of run object
	 *
	 * @param {v3d} vFrom - parameter description
	 * @param {v3d} vTo - parameter description
	 * @param {v3d} vel - parameter description
	 * @param {float} speed - limiting pace, normally max str8 spd
	 * @param {float} acc - accell. rate for player movement
	 * @returns {cRun} - cRun object
	 */
	public static cRun moveTo(v3d vFrom, v3d vTo, v3d vel, float speed, float acc) {
		// https://en.wikipedia.org/wiki/Kinematic_equations
		// vFrom: position the run will start at
		// vTo: position where the run will end
		// vel: current velocity of run at start
		// speed: speed limit (also final velocity)
		// acc: acceleration along run

		var vector = v3d.sub(vTo, vFrom, true);
		// A missing or near-zero velocity becomes a zero vector, so initSpeed is 0 and not NaN.
		if (vel == null || v3d.length(vel) < 0.0000001f) {
			vel = new v3d(0, 0, 0);
		}

		var dist = v3d.length(vector);
		if (dist > 0) {
			v3d.scale(vector, 1 / dist, false);
		} else {
			// With zero distance, the direction falls back to the velocity direction.
			vector = v3d.normalize(vel, true);
		}

		// find initial speed, and by using the specified acceleration and distance, how long can we continue to accelerate for.
		// this is modified from the equation: v^2 = u^2 + 2ax, where v = vfinal, u = vinit (the latter two are speeds since still inside same direction)
		// https://www.desmos.com/calculator/va8tairgnp

		// speed here is constant(final velocity), so a must be negative when the particle is decelerating
		var initSpeed = v3d.dot(vel, vector);
		var accelTime = (speed - initSpeed) / acc;
		// If the start is faster than the target speed, both time and acceleration flip sign, so
		// the run decelerates for a positive time.
		if (accelTime < 0) {
			accelTime *= -1;
			acc *= -1;
		}

		var accVec = v3d.scale(vector, acc, true);

		// accDist is the distance taken to reach 'speed'
		var accelDist = accelTime * initSpeed + 0.5f * acc * accelTime * accelTime;
		var runTime = 0f;
		// speed 0 takes this branch so that dividing by speed below is avoided.
		if (accelDist < dist || speed == 0) {
			// corner case: we're accelerating towards our destination, but intended speed is so fast that we'll first reach it.
			// must use equation:
			// --> x = u * t + 0.5 * a * t^2
			runTime = accelTime;
			if (speed > 0) {
				runTime += (dist - accelDist) / speed;
			}
		} else {
			// main case: we're just accelerating towards our destination
			runTime = (-initSpeed + Mathf.Sqrt(initSpeed * initSpeed + 2 * acc * dist)) / acc;
		}

		// Runs never last under 0.01 s, which keeps later divisions by runTime finite.
		if (runTime < 0.01f) {
			runTime = 0.01f;
		}

		v3d accDecVec = null;
		var coastTime = 0f;

		// The sideways part of the start velocity, which is braked separately.
		var actDecVec = v3d.sub(vel, v3d.scale(vector, initSpeed, true), true);
		var velDec = v3d.length(actDecVec);

		var dec = -7f;
		// The lateral braking time as a fraction of the run, at 7 m/s². Example: 3.5 m/s over a 2
		// s run gives 0.25.
		var decTime = - velDec / dec / runTime;	// a percentage of the run
		var speedTime = 0f;

		// if the deceleration time is non-negligible, we'll simply add a section to the end of the run describing a deceleration.
		// using v = d/t, we can actually work out the desrired duration of the deceleration section and how slowly to
		if (decTime > 0.01f && decTime < 0.375f) {
			// Inside the window the split point solves the brake fraction. Example: 0.25 gives 1 -
			// sqrt(0.5) ≈ 0.29 of the run.
			speedTime = 1 - Mathf.Sqrt(1 - 2 * decTime);
			speedTime *= runTime;

			v3d.normalize(actDecVec, false);
			v3d.scale(actDecVec, dec, false);

		} else {
			// 1/2 * at^2 + v0t = finaldist
			// v0t = A, therefore 1/2 * at^2 + A = finaldist. A is as before

			// apply modifier, required to add addition time but will only slightly increase distance
			v3d.scale(actDecVec, ((-2.6666667f / runTime)), false);

			speedTime = runTime * 0.5f;
		}




		// The second section's start and length depend on which comes first, the split or reaching
		// speed.
		if (speedTime > accelTime) {
			// has coasting
			accDecVec = actDecVec;
			coastTime = speedTime - accelTime;
		} else {
			// no coasting, player's speed does actually break the max threshold at any point
			accDecVec = v3d.clone(accVec);
			coastTime = accelTime - speedTime;
			accelTime = speedTime;
		}

		// The first section uses the combined forward and sideways acceleration.
		v3d.add(accVec, actDecVec, false);
		// create object and start to fill in information
		var ret = new cRun(vFrom, vel, runTime, accVec);

		var accPos = v3d.clone(vFrom);
		var accV = v3d.clone(vel);
		var t = accelTime;

		// add accelerating section
		v3d.add(accPos, v3d.scale(accVec, t * t * 0.5f, true), false);
		v3d.add(accPos, v3d.scale(accV, t, true), false);
		v3d.add(accV, v3d.scale(accVec, t, true), false);

		cRun.addSection(ret, t, v3d.clone(accPos), v3d.clone(accV), accDecVec);

		// add coasting section
		t = coastTime;
		v3d.add(accPos, v3d.scale(accDecVec, t * t * 0.5f, true), false);
		v3d.add(accPos, v3d.scale(accV, t, true), false);
		v3d.add(accV, v3d.scale(accDecVec, t, true), false);

		cRun.addSection(ret, t + accelTime, accPos, accV, new v3d(0, 0, 0));

		// Stop is set to the computed runTime, which holds the run to it and not to a longer
		// section sum.
		ret.stop = runTime; // otherwise players lunge


		return ret;
	}

	/**
	 * Create cRun component of run object
	 *
	 * @param {v3d} vFrom - parameter description
	 * @param {v3d} vTo - parameter description
	 * @param {v3d} vel - parameter description
	 * @param {float} a - Max acc.
	 * @param {float} t - run duration used for acc modifier
	 * @returns {cRun} - cRun object
	 */
	public static cRun moveToTime(v3d vFrom, v3d vTo, v3d vel, float a, float t) {
		var vector = v3d.sub(vTo, vFrom, true);
		var dist = v3d.length(vector);

		if (dist > 0) {
			v3d.scale(vector, 1 / dist, false);
		} else {
			vector = v3d.normalize(vel, true);
		}

		var speed = v3d.dot(vel, vector);

		// fn1 is the distance covered in t at full acceleration a.
		var fn1 = t * ((0.5f * (t * a)) + speed);

		var runTime = t;
		var accCorr = false;

		if (fn1 <= dist || speed * t > dist) {   // slow player corner case OR player already on its way
			// Acceleration is solved for exact arrival at t, and may be negative when the player
			// must slow down.
			a = (2 * (dist - (speed * t))) / (t * t);
		} else {
			// re-calc runtime
			runTime = t - Mathf.Sqrt((t * t) - ((2 * (dist - (speed * t))) / a));
			accCorr = true;
		}

		// LIMIT: acceleration to 30
		if (a > 30) {
			a = 30;
		}

		var accVec = v3d.scale(vector, a, true);
		var accDecVec = v3d.sub(vel, v3d.scale(vector, speed, true), true);

		// last minute deceleration
		v3d.scale(accDecVec, ((-3) / t), false);
		// deceleration phase start time
		var decTime = t * 0.4f;

		v3d sectionAcc = null;
		var coastTime = 0f;

		// if there's coasting
		if (decTime > runTime) {

			sectionAcc = accDecVec;
			coastTime = decTime - runTime;
		} else {	// player gets top speed at some point

			sectionAcc = v3d.clone(accVec);
			coastTime = runTime - decTime;
			runTime = decTime;
		}

		v3d.add(accVec, accDecVec, false);

		var ret = new cRun(vFrom, vel, t, accVec);
		var accPos = v3d.clone(vFrom);
		var accV = v3d.clone(vel);


		v3d.add(accPos, v3d.scale(accVec, runTime * runTime * 0.5f, true), false);
		v3d.add(accPos, v3d.scale(accV, runTime, true), false);
		v3d.add(accV, v3d.scale(accVec, runTime, true), false);

		cRun.addSection(ret, runTime, v3d.clone(accPos), v3d.clone(accV), sectionAcc);

		if (accCorr) {
			v3d.add(accPos, v3d.scale(sectionAcc, coastTime * coastTime * 0.5f, true), false);
			v3d.add(accPos, v3d.scale(accV, coastTime, true), false);
			v3d.add(accV, v3d.scale(sectionAcc, coastTime, true), false);

			cRun.addSection(ret, runTime + coastTime, accPos, accV, new v3d(0, 0, 0));
		}

		return ret;
	}

	/**
	 * Create cRun component of run object
	 *
	 * @param {v3d} vFrom - parameter description
	 * @param {v3d} vTo - parameter description
	 * @param {float} speed - limiting pace, normally max str8 spd
	 * @param {float} vel - for conditional checks
	 * @returns {cRun} - cRun object
	 */
	public static cRun moveBySpeed(v3d vFrom, v3d vTo, float speed, v3d vVel, float accel) {

		cRun movement = null;

		if (vFrom.vx == vTo.vx && vFrom.vy == vTo.vy && vFrom.vz == vTo.vz) {
			movement = new cRun(vTo, new v3d(0, 0, 0), 0.01f, null);
		} else {
			// use moveTo
			movement = moveTo(vFrom, vTo, vVel, speed, accel);
		}

		return movement;
	}

	/**
	 * Create cRun component of run object
	 *
	 * @param {v3d} vFrom - parameter description
	 * @param {v3d} vTo - parameter description
	 * @param {float} time - duration of run
	 * @param {float} vel - for conditional checks
	 * @returns {cRun} - cRun object
	 */
	public static cRun moveByTime(v3d vFrom, v3d vTo, float time, v3d vVel, float accel) {

		// flatten post event movements
		var newVfrom = v3d.flattenZ(vFrom, true);
		var newVto = v3d.flattenZ(vTo, true);

		var vector = v3d.sub(newVto, newVfrom, true);
		cRun movement = null;

		movement = moveToTime(newVfrom, newVto, vVel, accel, time);

		// The run always ends at the requested time, even if the sections would run longer.
		cRun.addStop(movement, time);

		return movement;
	}

	public static cRun createFollowingRun(cRun run, Dictionary<string, object> options = null ) {

		// if options not defined set it as emtpy object
		if (options == null) {
			options = new Dictionary<string, object>();
		}

		cRun followRun = null;
		// followStartPos is a modification, new vel is the velocity at that point, from old run
		if (options.ContainsKey("followStartPos")) { // uses velocity of run at 0 time
			var followStartVel = cRun.velocity(run, 0f, false);
		// and position is the defined position, start of symbol...
			followRun = new cRun((v3d)options["followStartPos"], followStartVel, 0f, null);
		} else {
		  followRun = cRun.copy(run, null);
		}

		// lag ball behind players, adjust, ...
		if (options.ContainsKey("lag")) {
		  var lag = (float)options["lag"];

		  var velocityOfMovingParticle = cRun.velocity(followRun, 0f, true);
		  var posOfMovingParticle = cRun.position(followRun, 0f);

		  var oldSpeed = v3d.length(velocityOfMovingParticle);
		  // The speed is cut only when it exceeds the lag, so it never reverses; otherwise the
		  // copy stays.
		  if (oldSpeed > lag) {
			var newSpeed = oldSpeed - lag;
			v3d.normalize(velocityOfMovingParticle, false);
			v3d.scale(velocityOfMovingParticle, newSpeed, false);

			followRun = new cRun(posOfMovingParticle, velocityOfMovingParticle, 0f, null);
		  }

		}

		return followRun;

	}

	public static cRun createRunFromTo(v3d vFrom, v3d vTo, float speed) {
		var vector = v3d.sub(vTo, vFrom, true);
		var dist = v3d.length(vector);
		v3d.normalize(vector, false);
		v3d.scale(vector, speed, false);

		// speed must be non-zero; zero gives an infinite or NaN time.
		var time = dist / speed;
		var run = new cRun(vFrom, vector, time, null);

		return run;
	}


	/**
	 * Create a run standing still at a position
	 *
	 * @param {v3d} pos - run position
	 * @param {float} t - runtime
	 *
	 */
	public static cRun standStill(v3d pos, float t) {

		// A zero duration is raised to 0.1 s so the run has a length.
		if (t == 0) {
		  t = 0.1f;
		}

		var returnMovement = new cRun(pos, new v3d(0, 0, 0), t, null);

		return returnMovement;

	}

	/**
	 * Run between a pitch position and the tunnel, bench or sub entrance
	 *
	 * @param {v3d} pos - pitch position
	 * @param {string} type - tunnel, bench or entrance
	 * @param {int} goalDirection - team direction
	 * @param {float} speed - x
	 * @param {bool} enter - run onto the pitch
	 *
	 */
	public cRun leaveOrEnterPitch(v3d pos, string type, int goalDirection, float speed, bool enter = false) {

		v3d endPos;
		// Maps the goal direction to index 0 or 1 for the bench and entrance arrays.
		int dir = cGameutil.convertGoalDir(goalDirection, 0, 1);
		cRun run = null;

		if (type == "tunnel") {
			endPos = soccerEngine.places.tunnel;
		} else if (type == "bench") {
			endPos = soccerEngine.places.bench[dir];
		} else { // Entrance
			endPos = soccerEngine.places.subEntrance[dir];
		}

		if (enter) {
			// Always jog speed; the speed parameter is not used.
			run = createRunFromTo(endPos, pos, cMatchSetup.movements["jog"]);
		} else {
			run = createRunFromTo(pos, endPos, cMatchSetup.movements["jog"]);
		}
		return run;
	}



	public cRun subApproachPitch(int goalDirection, bool enter) {

		v3d[] substitutes = soccerEngine.places.bench;
		v3d[] subEnter = soccerEngine.places.subEntrance;

		v3d endPos = null;
		v3d startPos = null;
		cRun run = null;

		int dir = cGameutil.convertGoalDir(goalDirection, 0, 1);
		endPos = subEnter[dir];
		startPos = substitutes[dir];

		if (enter) {
			run = createRunFromTo(startPos, endPos, soccerEngine.movement.jogSpeed);
		} else {
			run = createRunFromTo(endPos, startPos, soccerEngine.movement.jogSpeed);
			// Ends with a standing run at the bench, so the sub stays there after arriving.
			run = cRun.combine(new List<cRun>() {run, new cRun(startPos, new v3d(0, 0, 0), 0, null) } );
		}

		return run;
	}


}
