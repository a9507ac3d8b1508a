/*
 * Models a ball's path as a list of cCurveSection pieces, each with a start time, position,
 * velocity and force, and answers where the ball is and how fast it moves at any time.
 * preCalcSections builds the list by solving, on a clone with no sections, when each piece reaches
 * the ground, a goal plane or a boundary plane, then starting a new piece with bounced or
 * reflected velocity. position and velocity find the covering piece through getSectionIndexAtTime
 * and evaluate closed-form motion inside it. The static point helpers sample a path into a cBall
 * buffer and scan it for post and edge crossings.
 */
using UnityEngine;
using System.Collections.Generic;

public class p3d {
	
	public v3d vInitPosition;
	
	public v3d vInitVelocity;
	
	public v3d vForce;
	
	public bool bounce;
	public int maxBounces;
	/// <summary>
	/// Index 0 scales the vertical speed after a bounce and index 1 the horizontal speed, as done
	/// in the constructor and in preCalcSections.
	/// </summary>
	public float[] bounceRatios;
	
	public float friction;
	public float airFriction;
	/// <summary>
	/// When the peak height reachable from a new piece is below this value, preCalcSections
	/// flattens the ball to rolling.
	/// </summary>
	public float frictionHeight;
	
	public float mass;
	
	public List<cCurveSection> curveSections;
	
	/// <summary>
	/// Count of valid entries in curveSections; the lookup, serialize and deserialize loops run on
	/// this count, not on the list length.
	/// </summary>
	public int numSections;
	
	/// <summary>
	/// Time at which preCalcSections cuts the path and holds the ball with zero velocity and force;
	/// 0 means no cut.
	/// </summary>
	public float stop;
	
	/// <summary>
	/// Shared by all instances and read by createGlobals in each constructor, so a value set
	/// through configureGlobal only affects instances built afterwards.
	/// </summary>
	public static Dictionary<string, object> globalProperties = new Dictionary<string, object>();
	
	//**************************************
	//  PUBLIC METHODS
	//**************************************

	public p3d(v3d pos, v3d vel) {
		this.vInitPosition = v3d.clone(pos);
		this.vInitVelocity = v3d.clone(vel);
		this.vForce = new v3d(0f, 0f, -9.81f);
		//Bounce
		this.bounce = true;
		this.maxBounces = 5;
		this.bounceRatios = new float[]{0.5f, 0.9f};
		//Friction
		this.friction = 0.3f;
		this.airFriction = 0.1f;
		this.frictionHeight = 0.05f;
		//Mass
		this.mass = 0.4f;
		//Other
		this.curveSections = new List<cCurveSection>();
		this.numSections = 0;
		this.stop = 0.0f;
		// Runs after the defaults are assigned, so any configured global value replaces them.
		this.createGlobals();
		
		// A start on or below the ground while moving down is treated as an immediate bounce: with
		// ratios 0.5 and 0.9, the vertical part from bounceZ is halved and the horizontal part is
		// scaled by 0.9. vz is set aside and zeroed around the scale call so each ratio only
		// touches its own part.
		if (this.vInitPosition.vz <= 0 && this.vInitVelocity.vz < 0)
		{
			this.vInitVelocity = v3d.bounceZ(this.vInitVelocity);
			float zVel = this.vInitVelocity.vz * this.bounceRatios[0];
			this.vInitVelocity.vz = 0.0f;
			v3d.scale(this.vInitVelocity, this.bounceRatios[1], false);
			this.vInitVelocity.vz = zVel;
		}
	}

	public cCurveSection createCurveSection(float t, v3d pos, v3d vel, v3d force){
		cCurveSection curveSection = new cCurveSection(t, pos, vel, force);
		return curveSection;
	}
	
	/// <summary>
	/// Each key is cast to a fixed type when present; a boxed value of another type, such as an int
	/// stored under "mass", throws InvalidCastException inside the constructor.
	/// </summary>
	private void createGlobals() {
		if (globalProperties.ContainsKey("bounce"))
		{
			this.bounce = (bool)globalProperties["bounce"];
		}
		if (globalProperties.ContainsKey("maxBounces"))
		{
			this.maxBounces = (int)globalProperties["maxBounces"];
		}
		if (globalProperties.ContainsKey("mass"))
		{
			this.mass = (float)globalProperties["mass"];
		}
		if (globalProperties.ContainsKey("bounceRatios"))
		{
			this.bounceRatios = (float[])globalProperties["bounceRatios"];
		}
		if (globalProperties.ContainsKey("friction"))
		{
			this.friction = (float)globalProperties["friction"];
		}
		if (globalProperties.ContainsKey("vForce"))
		{
			this.vForce = v3d.clone((v3d)globalProperties["vForce"]);
		}
	}
	
	/// <summary>
	/// Each pass finds when the current piece ends: ground contact, a goal plane or crossbar hit
	/// when checkGoal is set, a plane past the field edge when checkSides is set, or the stop time.
	/// It then appends the piece that starts there. At most maxBounces+1 passes run, ending early
	/// when a pass finds no positive time, or when the ball rolls and a plane check found nothing.
	/// </summary>
	public void preCalcSections(bool checkGoal=false, bool checkSides=false) {
		v3d hitNormal = new v3d(0f, 0f, 0f);
		float intersectDistance = 1.0f;
		float timeToHit = 0.0f;
		
		// Rebuilds from scratch, so calling this again discards earlier sections; the first piece
		// starts at time 0 from the initial values.
		this.curveSections = new List<cCurveSection>();
		
		curveSections.Add(createCurveSection(0,this.vInitPosition, this.vInitVelocity, this.vForce));	//only time/pos/vel/force are useful
		this.numSections = 1;
		
		
		// With no downward force the ground is never reached, so the path stays one section.
		if (this.vForce.vz >= 0) {
			return;
		}
		
		// The clone has an empty section list, so its position and velocity calls evaluate from
		// its own start values; moving its start forward after each pass lets the same formulas
		// describe the next piece.
		p3d projectileCheck = this.clone();
		projectileCheck.setBounce(false);
		
		bool playOn = false;
		bool finished = false;
		v3d vel = null;
		v3d checkPos = null;
		v3d contactNormal = null;
		v3d normal = null;
		float currentTime = 0.0f;
		
		// Decay rates per second: rfr0 for rolling and rfr for flight; rfrCheck switches to the
		// rolling rate once the ball is on the ground.
		float rfr0 = this.friction/this.mass;
		float rfr = this.airFriction/this.mass;
		float rfrCheck = rfr;
		v3d planePos = null;
		float checkEpsilon = 0.01f;
		
		float halfLength = 52f;
		float halfWidth = 39f;
		float halfGoalWidth = 3.66f;
		float goalHeight = 2.44f;
		
		// side is 1 when the path starts within the goal width and -1 outside it, which flips the
		// goal plane normals so they are crossed from the ball's side.
		int side = 1;
		if (Mathf.Abs(projectileCheck.vInitPosition.vy) > halfGoalWidth) 
			side = -1;
		
		for (int i = 0; i < this.maxBounces+1; i++) {
			bool fixType = false;
			float force_vz = projectileCheck.vForce.vz;
			float vel0_vz = projectileCheck.vInitVelocity.vz;
			float pos0_vz = projectileCheck.vInitPosition.vz;

			// Rolling speed decays as exp(-rfr0·t), so this is the time until it falls to
			// checkEpsilon. With speed 10, friction 0.3 and mass 0.4 (rate 0.75), -ln(0.001)/0.75
			// ≈ 9.21 s. A speed already at or below checkEpsilon gives 0, which ends the loop.
			if (pos0_vz  <= 0 && vel0_vz == 0) {
				float v = checkEpsilon/v3d.getLengthXY(projectileCheck.vInitVelocity);
				timeToHit = Mathf.Max( 0, -Mathf.Log(v) / rfr0);
				
			} else{
				if (pos0_vz < 0){
					pos0_vz = 0;									//for ground intersections
				}
				// Later root of z + vz·t + 0.5·f·t² = 0 with f < 0. From the ground with vz 5 and
				// f -9.81, sqrt(25)/-9.81 ≈ -0.51, so timeToHit ≈ 0.51 + 0.51 ≈ 1.02 s.
				float v = Mathf.Sqrt(vel0_vz * vel0_vz - 2 * force_vz * pos0_vz) / force_vz;
				timeToHit = -vel0_vz / force_vz - v;
			
			}
			// When a stop time lies ahead and the next contact would come after it, or none was
			// found, the piece ends at the stop with zero velocity and force, and the plane checks
			// are skipped for this pass.
			if (this.stop > 0 && currentTime < this.stop){
				if (timeToHit <= 0 || currentTime + timeToHit > this.stop){
					checkPos = projectileCheck.position(this.stop - currentTime);
					contactNormal = new v3d(0, 0, 0);
					currentTime = this.stop;
					normal = new v3d(0, 0, 0);
					projectileCheck.vInitPosition = checkPos;
					projectileCheck.vInitVelocity = contactNormal;
					fixType = true;
				}
			}
			
			if (! fixType) {
				intersectDistance = 1.0f;
				// The plane tests use the straight chord from the start to the landing point;
				// intersectDistance keeps the smallest fraction of that chord where a plane is
				// crossed, and 1.0 means none.
				if(checkGoal && timeToHit > 0) {
					v3d start = projectileCheck.vInitPosition;
					checkPos = projectileCheck.position(timeToHit);
					// Rows come in pairs of point and normal: a plane 2 beyond halfLength facing
					// the field, then the two goal-side planes at ±halfGoalWidth facing the
					// centre. For a landing point with negative x, the back plane is mirrored to
					// the other end.
					float[,] check = new float[,] {  {halfLength+2,0,0}, {-1,0,0},
						{halfLength,-halfGoalWidth,0}, {0, 1, 0},
						{halfLength,halfGoalWidth,0}, {0, -1, 0}
					};
					if (checkPos.vx < 0) {
						check[0,0] *= -1;
						check[1,0] = 1;
					}
					// While rolling, finished is set here and in the side check, and cleared again
					// by any accepted hit, so a rolling pass that hits nothing lets the loop end.
					if (playOn) {
						finished = true;
					}
					for (int j = 0; j < 3; j++) {
						int index = j*2;
						v3d planePosTmp = new v3d(check[index,0], check[index,1], check[index,2]);
						index += 1;
						v3d planeNorm = new v3d(check[index,0], check[index,1], check[index,2]);
						v3d.scale(planeNorm, side, false);
						p3d.intersectData intersect = this.intersectGoalPlane (start, checkPos, planePosTmp, planeNorm);
						if (intersect != null && intersect.t < intersectDistance) {
							// From inside the goal width any hit counts; from outside, only hits
							// under the bar and in front of the back plane.
							if (side > 0 || intersect.pos.vz < goalHeight && Mathf.Abs(intersect.pos.vx) < halfLength+2) {
								intersectDistance = intersect.t;
								hitNormal = planeNorm;
								planePos = intersect.pos;
								finished = false;
							}
						}
					}
					// Crossbar test, only when the path began inside the goal width: the time of
					// rising to goalHeight becomes a fraction of timeToHit and is compared with
					// the chord fractions.
					if (side > 0) {
						float force2_vz = projectileCheck.vForce.vz;
						float vel0_vz2 = projectileCheck.vInitVelocity.vz;
						float pos0_vz2 = goalHeight - projectileCheck.vInitPosition.vz;

						if(vel0_vz2 > 0) { //going upwards
							if (pos0_vz2 < 0){
								pos0_vz2 = 0;
							}
							
							// Earlier root of z + vz·t + 0.5·f·t² = goalHeight. If the ball never
							// reaches the bar the root is NaN, every comparison below is false and
							// nothing is recorded; a start already above the bar is clamped to 0
							// and gives fraction 0.
							float vn = Mathf.Sqrt(vel0_vz2*vel0_vz2 + 2 * force2_vz * pos0_vz2)/force2_vz;
							float hitTimeBarReset = (-vel0_vz2/force2_vz + vn)/timeToHit;
							
							if(hitTimeBarReset >= 0 && hitTimeBarReset < intersectDistance) {
								v3d dps = v3d.@add(start, v3d.scale(v3d.sub(checkPos, start, true), hitTimeBarReset, false), true);
								// The point on the chord at that fraction must be past the goal
								// line and inside the goal width; it is then pinned to the bar
								// height with a downward normal.
								if (Mathf.Abs(dps.vx) > halfLength && Mathf.Abs(dps.vy) <= halfGoalWidth) {
									dps.vz = goalHeight;
									intersectDistance = hitTimeBarReset;
									hitNormal = new v3d(0, 0, -1);
									planePos = dps;
									finished = false;
								}
							}
						}
					}
				}
				
				// Only when no goal hit was found and the landing point lies outside the field;
				// the four planes sit 3.8 beyond each edge with inward normals.
				if (checkSides && timeToHit > 0 && intersectDistance == 1.0f) {
					checkPos = projectileCheck.position(timeToHit);
					
					if(Mathf.Abs( checkPos.vx ) > halfLength || Mathf.Abs( checkPos.vy ) > halfWidth) {
						
						float[,] check2 = new float[,] { {halfLength + 3.8f,0,0}, {-1,0,0},
							{-halfLength - 3.8f,0,0}, {1,0,0},
							{0,-halfWidth - 3.8f,0}, {0,1,0},
							{0,halfWidth + 3.8f,0}, {0,-1,0}
						};
						if (playOn) {
							finished = true;
						}
						
						for (int j = 0; j < 4; j++) {
							int index = j * 2;
							v3d planePosTmp = new v3d(check2[index, 0], check2[index, 1], check2[index, 2]);
							index += 1;
							v3d planeNormTmp = new v3d(check2[index, 0], check2[index, 1], check2[index, 2]);
							
							p3d.intersectData intersect = this.intersectSidePlane (projectileCheck.vInitPosition, checkPos, planePosTmp, planeNormTmp);
							if (intersect != null && intersect.t < intersectDistance) {
								intersectDistance = intersect.t;
								hitNormal = planeNormTmp;
								planePos = intersect.pos;
								finished = false;
								
							}
						}
					}
				}
				
				// No positive contact time means nothing more happens, and no section is added for
				// this pass.
				if (timeToHit <= 0) {
					break;
				}
				
				// Turns the chord fraction into a real time from horizontal distance under drag: s
				// = v0·(1 − e^(−k·t))/k gives t = −ln(1 − s·k/v0)/k. With v0 20, k 0.25 and s 40,
				// 1 − 0.5 = 0.5 and t ≈ 2.77 s. If drag stops the ball before it covers s, the hit
				// is dropped and the pass falls back to ground contact.
				if (intersectDistance < 1.0f) {
					if (projectileCheck.vInitVelocity.vz == 0 && projectileCheck.vInitPosition.vz == 0){
						rfrCheck = rfr0;
					}
					float vel0XY = v3d.getLengthXY(projectileCheck.vInitVelocity);
					float pos1XY = v3d.getLengthXY(v3d.sub(projectileCheck.vInitPosition, planePos, true));
					float divToRealResult = 1.0f - pos1XY*rfrCheck/vel0XY;
					if (divToRealResult > 0.00001f) {
						timeToHit = -Mathf.Log(divToRealResult)/rfrCheck;
						vel = projectileCheck.velocity(timeToHit);
						float d = v3d.dot(hitNormal, vel);
						// Reflection off the plane: the normal component d becomes d − 1.2·d =
						// −0.2·d, so the ball comes back at a fifth of its approach speed along
						// the normal and keeps its tangential part.
						contactNormal = v3d.@add(vel, v3d.scale(hitNormal, d * -1.2f, false), true);
					} else {
						intersectDistance = 1.0f;
					}
				}
				
				
				// Ground contact: a rolling ball keeps its velocity, and a flying one bounces with
				// the two bounceRatios as in the constructor.
				if (intersectDistance >= 1.0f) {
					if (playOn) {
						contactNormal = projectileCheck.velocity(timeToHit);
					} else {
						vel = projectileCheck.velocity(timeToHit);
						contactNormal = v3d.bounceZ(vel);
						float z = contactNormal.vz * projectileCheck.bounceRatios[0];
						contactNormal.vz = 0f;
						v3d.scale(contactNormal, projectileCheck.bounceRatios[1], false);
						contactNormal.vz = z;
					}
				}
				
				checkPos = projectileCheck.position(timeToHit);
				projectileCheck.vInitPosition = checkPos;
				projectileCheck.vInitVelocity = contactNormal;
				
				// maxHeight gives v²/(2g) for the new piece; with g 9.81 an upward speed of 0.9
				// gives about 0.041, below the default 0.05, so the ball is flattened to rolling.
				// The last allowed pass is flattened too. playOn stays unset while a stop time
				// still lies ahead.
				float h = projectileCheck.maxHeight();
				if (i == this.maxBounces || h < this.frictionHeight) {
					contactNormal.vz = 0;
					checkPos.vz = 0;
					rfrCheck = rfr0;
					if (this.stop == 0 || this.stop < currentTime) {
						playOn = true;
					}
				}
				
				// Force of the new piece; its vertical part is dropped on the ground when the ball
				// is not rising, so position and velocity pick their rolling formulas for it.
				normal = v3d.clone(projectileCheck.vForce);
				if (checkPos.vz <= 0 && contactNormal.vz <= 0) {
					normal.vz = 0;
				}
				currentTime = currentTime + timeToHit;
			}

			// Added for every pass that reaches here, including the stop cut, keeping numSections
			// equal to the list length.
			curveSections.Add( createCurveSection(currentTime, checkPos, contactNormal, normal) );
			this.numSections++;
					
			if (playOn && finished) {
				break;
			}
		}
	
	}
	
	/// <summary>
	/// Writes this projectile into oldData when given, overwriting its first sections in place and
	/// appending the rest, or into a new p3dState when null. Entries past numSections in a larger
	/// oldData list are left as they were; numSections marks how many are valid.
	/// </summary>
	public static p3dState serialize(p3d projectile, p3dState oldData) {
		
		p3dState data = oldData;
		int ioldData = 0;
		if(oldData == null){
			data = new p3dState();
			data.curveSections = new List<cCurveSection>();
		}else{
			ioldData = oldData.curveSections.Count;
		}
		
		data.vInitPosition = v3d.clone( projectile.vInitPosition );
		data.vInitVelocity = v3d.clone( projectile.vInitVelocity );
		data.vForce = v3d.clone( projectile.vForce );
		//Bounce
		data.bounce = projectile.bounce;
		data.maxBounces = projectile.maxBounces;
		data.bounceRatios = new float[] { projectile.bounceRatios[0], projectile.bounceRatios[1] };
		//Friction
		data.friction = projectile.friction;
		data.airFriction = projectile.airFriction;
		data.frictionHeight = projectile.frictionHeight;
		//Mass
		data.mass = projectile.mass;
		//Other
		data.stop = projectile.stop;
		data.numSections = projectile.numSections;
		int total = projectile.numSections;
		for (int i = 0; i < total; i++) {
			cCurveSection curveSection = projectile.curveSections[i];
			if(i > ioldData-1){
				data.curveSections.Add( new cCurveSection(curveSection.t, v3d.clone(curveSection.pos), v3d.clone(curveSection.vel), v3d.clone(curveSection.force) ));
			}else{
				data.curveSections[i].t = curveSection.t;
				data.curveSections[i].pos = v3d.clone(curveSection.pos);
				data.curveSections[i].vel = v3d.clone(curveSection.vel);
				data.curveSections[i].force = v3d.clone(curveSection.force);
			}
		}
		return data;
	}
	
	/// <summary>
	/// Runs the constructor, so global overrides and the below-ground bounce adjustment apply
	/// first; the stored force, bounce, friction and mass settings then replace the constructor's
	/// values. Sections are appended after the constructor's empty list, and the stop time is
	/// restored last.
	/// </summary>
	public static p3d deserialize(p3dState data) {
		p3d projectile = new p3d(data.vInitPosition, data.vInitVelocity);
		projectile.vForce = data.vForce;
		
		projectile.setBounce(data.bounce);
		projectile.setMaxBounces(data.maxBounces);
		
		projectile.setBounceRatios(new float[]{data.bounceRatios[0], data.bounceRatios[1]});
		
		projectile.setFriction(data.friction, data.frictionHeight);
		projectile.setAirFriction(data.airFriction);
		
		projectile.setMass(data.mass);
		
		projectile.numSections = data.numSections;
		int total = data.numSections;
		for (int i = 0; i < total; i++) {
			cCurveSection section = data.curveSections[i];
			projectile.curveSections.Add(projectile.createCurveSection(section.t, section.pos, section.vel, section.force));
		}
		
		projectile.addStop(data.stop);
		return projectile;
	}
	
	/// <summary>
	/// Adds or replaces one entry; only the keys read by createGlobals have any effect.
	/// </summary>
	public static void configureGlobal(string property, object value)
	{
		
		if(!globalProperties.ContainsKey(property))
		{
			globalProperties.Add(property, value);
		}
		else
		{
			globalProperties[property] = value;
		}
	}
	
	
	/// <summary>
	/// Carries over vForce and the bounce, friction and mass settings but not sections or the stop
	/// time, so the copy starts with no sections and stop 0.
	/// </summary>
	public p3d clone() {
		p3d c = new p3d(v3d.clone(vInitPosition), v3d.clone(vInitVelocity));
		c.vForce = this.vForce;
		c.setBounce(this.bounce);
		c.setMaxBounces(this.maxBounces);
		c.setBounceRatios(this.bounceRatios);
		c.setFriction(this.friction, this.frictionHeight);
		c.setAirFriction(this.airFriction);
		c.setMass(this.mass);
		return c;
	}
	
	public void setBounceRatios(float[] ratios) {
		this.bounceRatios = ratios;
	}
	
	
	public void	setInitPosition(v3d pos) {
		this.vInitPosition = pos;
	}
	
	public void setInitVelocity(v3d vel) {
		this.vInitVelocity = vel;
	}
	
	public void addForce(v3d force) {
		v3d.@add(this.vForce, force, false);
	}
	
	public void addStop(float time) {
		this.stop = time;
	}
	
	/// <summary>
	/// A height of 0 leaves frictionHeight unchanged, so this method cannot set the threshold to 0.
	/// </summary>
	public void setFriction(float fric, float height=0.0f) {
		this.friction = fric;
		if (height != 0.0f) {
			this.frictionHeight = height;
		}
	}
	
	public void setAirFriction(float friction) {
		this.airFriction = friction;
	}
	
	public void setMass(float m) {
		this.mass = m;
	}
	
	public void setVelocity(v3d vel) {
		this.vInitVelocity = vel;
	}
	
	public void setBounce(bool b) {
		this.bounce = b;
	}
	
	public void setMaxBounces(int max) {
		this.maxBounces = max;
	}
	
	/// <summary>
	/// Returns the index of the last section starting at or before t, 0 for any t before the second
	/// section starts, and -1 when there are none. With starts 0, 1.0 and 2.5, t 1.7 gives 1 and t
	/// 9 gives 2.
	/// </summary>
	public int getSectionIndexAtTime(float t) {
		int index = -1;
		for (int i = 0; i < this.numSections; i++) {
			index = i;
			if (i == this.numSections-1) {
				break;
			} else if (t < this.curveSections[i+1].t) {
				break;
			}
		}
		return index;
	}
	
	public cCurveSection useSectionAtTime(float t) {
		cCurveSection section = null;
		int index = getSectionIndexAtTime(t);
		if (index != -1) {
			section = this.curveSections[index];
		}
		return section;
	}

	/// <summary>
	/// Evaluates the covering section at t minus its start time. Rolling uses Ct = (m/f)(1 −
	/// e^(−(f/m)t)): friction 0.3, mass 0.4 and t 1 give 1.333·(1 − 0.472) ≈ 0.70. In flight the
	/// horizontal axes use the same form with airFriction, and the vertical axis uses constant
	/// acceleration with no drag.
	/// </summary>
	public v3d position(float t) {
		// At time 0 the start position is returned with its height clamped to the ground, without
		// looking at sections.
		if (t == 0) {
			float z2 = this.vInitPosition.vz;
			if(z2 < 0.0f) z2 = 0.0f;
			return new v3d(this.vInitPosition.vx, this.vInitPosition.vy, z2);
		}
		
		cCurveSection section = this.useSectionAtTime(t);
		
		float x = 0;
		float y = 0;
		float z = 0;

		// With no sections, t is measured from the start values, which is how the section-less
		// clone in preCalcSections is evaluated.
		if (section != null) {
			t -= section.t;
		} else {
			section = this.createCurveSection(0, this.vInitPosition, this.vInitVelocity, this.vForce);
		}

		
		v3d position = section.pos;
		v3d velocity = section.vel;
		v3d force = section.force;
		
		if (position.vz == 0 && velocity.vz == 0 && force.vz <= 0) {
			float Ct = this.mass / this.friction * (1 - Mathf.Pow(Mathf.Exp(1),-(this.friction/this.mass)*t));
			
			x = position.vx + velocity.vx * Ct;
			y = position.vy + velocity.vy * Ct;
			z = 0;
		} else {
			float t2 = t*t;
			float tf = this.mass / this.airFriction * (1 - Mathf.Pow(Mathf.Exp(1),-(this.airFriction/this.mass)*t));
			
			
			float tf2 = tf * tf;
			
			x = position.vx + velocity.vx * tf + 0.5f * force.vx * tf2;
			y = position.vy + velocity.vy * tf + 0.5f * force.vy * tf2;
			z = position.vz + velocity.vz * t  + 0.5f * force.vz * t2;
		}

		return new v3d(x, y, z);
	}
	
	/// <summary>
	/// Time derivative of position for the covering section: rolling speed decays by e^(−(f/m)t),
	/// with a guard for zero friction or mass, and vertical speed in flight changes linearly with
	/// the force.
	/// </summary>
	public v3d velocity(float t) {
		cCurveSection section = this.useSectionAtTime(t);
		
		float dx = 0;
		float dy = 0;
		float dz = 0;
		
		if (section != null) {
			t -= section.t;
		} else {
			section = this.createCurveSection(0, this.vInitPosition, this.vInitVelocity, this.vForce);
		}
		
		if (section.pos.vz == 0 && section.vel.vz == 0 && section.force.vz <= 0) {
			if(friction > 0 && mass > 0){
				float d = Mathf.Pow(Mathf.Exp(1),-(friction/mass)*t);
				dx = d * section.vel.vx;
				dy = d * section.vel.vy;
			}else{
				dx = section.vel.vx;
				dy = section.vel.vy;
			}
			dz = 0;
		} else {
			float g = Mathf.Pow(Mathf.Exp(1),-(this.airFriction/this.mass)*t);
			float tf = this.mass / this.airFriction * (1 - g);
			dx = section.vel.vx * g + section.force.vx * tf * g;
			dy = section.vel.vy * g + section.force.vy * tf * g;
			dz = section.vel.vz + section.force.vz * t;
		}
		
		return new v3d(dx, dy, dz);
	}
	
	/// <summary>
	/// Height climbed from the start at the current vertical speed, v²/(2g); 0 when the force does
	/// not point down.
	/// </summary>
	public float maxHeight() {
		float v2 = this.vInitVelocity.vz * this.vInitVelocity.vz;
		float a2 = 2 * -this.vForce.vz;
		float h = 0.0f;
		if (a2 > 0) {
			h = v2/a2;
		}
		
		return h;
	}
	
	public void setVelocityXY(float speed) {
		v3d.setLengthXY(this.vInitVelocity, speed, false);
	}
	
	
	public float p3d_getVelocityXY()
	{
		return v3d.getLengthXY(this.vInitVelocity);
	}
	
	
	/// <summary>
	/// Writes the start position into slot 0, then positions at timeStep, 2·timeStep and onward up
	/// to time + timeStep, into the existing entries of ball.posList, and stores the count written
	/// in posListLength. posList needs one entry per step plus one, or the write past its end
	/// throws.
	/// </summary>
	public v3d[] genPoints(cBall ball, float time, float timeStep, bool ignoreSideline=false) {
		time += timeStep;
		float halfLength = 52f;
		float halfWidth = 39f;
		float iTS = timeStep;
		v3d[] list = ball.posList;
		v3d pos = new v3d(0f,0f,0f);
		v3d.copy(this.vInitPosition,list[0]);
		
		int k = 1;
		for (; iTS <= time; iTS += timeStep)
		{
			pos = position (iTS);
			v3d.copy(pos, list[k++]);
			
			// The first point outside the field is still written before the loop stops.
			if(!ignoreSideline && (Mathf.Abs(pos.vx)>halfLength || Mathf.Abs(pos.vy)>halfWidth))
				break;
		}
		ball.posListLength = k;
		
		return list;
	}
	
	/// <summary>
	/// Collects indices 1 to steps−1 of points lower than 2.5, stopping at the first point outside
	/// the field unless ignoreSideline is set.
	/// </summary>
	public static List<int> prunePoints(v3d[] ballPoints, int steps, bool ignoreSideline=false) {
		float halfLength = 52f;
		float halfWidth = 39f;
		
		List<int> l = new List<int>();
		float heightTrajectory = 2.5f;
		for (int i = 1; i < steps; i++) {
			if(!ignoreSideline && (Mathf.Abs(ballPoints[i].vx) > halfLength || Mathf.Abs(ballPoints[i].vy) > halfWidth))
				break;
			
			if (ballPoints[i].vz < heightTrajectory) {
				l.Add (i);
			}
		}
		
		// When no sample qualifies, the list holds only index 0.
		if (l.Count == 0) {
			l.Add (0);
		}
		return l;
	}
	
	/// <summary>
	/// Walks consecutive sample pairs and returns the first pair where the ball meets a goal post,
	/// the crossbar or a field edge, or null when none does. Each test lowers collide.ratio, the
	/// fraction along the current pair, to its earliest hit, and the search ends once it is below
	/// 1. Post hits get a bounced velocity scaled by 0.5 and a postIndex; edge hits get the
	/// crossing point, the pair and boundaryInfo.
	/// </summary>
	public static cCollisionInfo collidePoints(v3d[] ballPoints, cBall ball, int steps, bool checkPosts, float timeStep=0.0333333f, float baseTime=0) {
		float halfLength = 52f;
		float halfWidth = 39f;
		float halfGoalWidth = 3.66f;
		float goalHeight = 2.44f;
		float postWidth = 0.15f;
		float rad2 = postWidth*postWidth;
		
		v3d	p0 = ballPoints [0];
		cCollisionInfo collisionInfo = new cCollisionInfo ();
		collideData collide = new collideData();
		int[] boundaryInfo = new int[2];
		
		for (int i = 1; i < steps; i++) {
			
			v3d p1 = ballPoints [i];
			
			//Check goal posts
			if (checkPosts) {
				// j is 1 then -1, testing the goal at each end; a pair lying wholly beyond the
				// post band on one side in x or y skips that goal.
				for (int j = 1; j > -2; j -= 2) {
					float min = halfLength*j - postWidth;
					float max = halfLength*j + postWidth;
					
					if (p1.vx > max && p0.vx > max) {
						continue;
					} else if (p1.vx < min && p0.vx < min) {
						continue;
					}
					
					min = -halfGoalWidth - postWidth;
					max = halfGoalWidth + postWidth;
					if (p1.vy > max && p0.vy > max) {
						continue;
					} else if (p1.vy < min && p0.vy < min) {
						continue;
					}
					
					if (p1.vz < goalHeight + postWidth || p0.vz < goalHeight + postWidth) {
						v3d point = new v3d(halfLength*j, halfGoalWidth, goalHeight);
						if (p1.vz > (goalHeight - postWidth) || p0.vz > (goalHeight - postWidth)) {
							// The crossbar is tested as a cylinder along y and reported as
							// postIndex 2.
							sweptSphereVAxis(p0, p1, point, 1, rad2, collide, 2);
						}
						
						// k is 1 then -1, mirroring the post to the other side of the goal; each
						// post is a vertical cylinder reported as postIndex 1 or 0, plus a sphere
						// where it meets the bar, reported as 2.
						for (int k = 1; k > -2; k -= 2) {
							point.vy *= k;
							min = point.vy - postWidth * k;
							if (p1.vy * k > min || p0.vy * k > min) {
								int boundaryAxis = (k+1)/2;
								sweptSphereVAxis(p0, p1, point, 2, rad2, collide, boundaryAxis);
								sweptSphereVSphere (p0, p1, point, rad2, collide, 2);
							}
						}
					}
				}
			}
			
			//Check sidelines
			if (p1.vx > halfLength) {
				float magnitude = p1.vx - p0.vx;
				if (magnitude > 0) {
					// Fraction of the pair where it crosses x = halfLength, clamped at 0 for a
					// pair that started beyond it.
					float ratioSideline = (halfLength - p0.vx)/magnitude;
					if (ratioSideline < 0)
						ratioSideline = 0;
					
					if (ratioSideline < collide.ratio) {
						collide.ratio = ratioSideline;
						// boundaryInfo holds axis then side: {0,1} for +x, {0,0} for −x, {1,1} for
						// +y and {1,0} for −y.
						boundaryInfo = new int[]{ 0, 1 };
						collide.postIndex = -1;
						collisionInfo.hitBoundary = true;
					}
				}
			} else if (p1.vx < -halfLength) {
				float magnitude = p1.vx - p0.vx;
				if (magnitude < 0) {
					float ratioSideline = (-halfLength - p0.vx)/magnitude;
					if (ratioSideline < 0)
						ratioSideline = 0;
					if (ratioSideline < collide.ratio) {
						collide.ratio = ratioSideline;
						boundaryInfo = new int[2];
						collide.postIndex = -1;
						collisionInfo.hitBoundary = true;
					}
				}
			}
			
			//Check goal lines
			if (p1.vy > halfWidth) {
				float magnitude = p1.vy - p0.vy;
				if (magnitude > 0) {
					float ratioGoal = (halfWidth - p0.vy)/magnitude;
					if (ratioGoal < collide.ratio) {
						collide.ratio = ratioGoal;
						boundaryInfo = new int[]{ 1, 1 };
						collide.postIndex = -1;
						collisionInfo.hitBoundary = true;
					}
				}
			} else if (p1.vy < -halfWidth) {
				float magnitude = p1.vy - p0.vy;
				if (magnitude < 0) {
					float ratioGoal = (-halfWidth - p0.vy)/magnitude;
					if (ratioGoal < collide.ratio) {
						collide.ratio = ratioGoal;
						boundaryInfo =  new int[]{ 1, 0 };
						collide.postIndex = -1;
						collisionInfo.hitBoundary = true;
					}
				}
			}
			
			if (collide.ratio < 1) {

				// Time since the samples began, plus baseTime: pair 4 at fraction 0.5 with the
				// default step gives 3.5/30 ≈ 0.117 s. A time at or below 0 is raised to 0.01
				// before baseTime is added.
				float hitTime = (i-1 + collide.ratio) * timeStep;
				
				if(hitTime <= 0.0f){
					hitTime = 0.01f;
				}
				hitTime += baseTime;
				v3d v = ball.getVelocity(hitTime);
				
				if (collide.postIndex > -1) {
					collisionInfo.t = hitTime;
					collisionInfo.pos = collide.pos;
					collisionInfo.pPos = collide.pos;
					collisionInfo.vel = v;
					collisionInfo.pVel = v3d.scale ( v3d.bounce(v, collide.normal) ,0.5f, false);
					collisionInfo.postIndex = collide.postIndex;
					collisionInfo.hitBoundary = false;
				} else {
					v3d point = v3d.@add ( p0, v3d.scale (  v3d.sub(p1, p0, true), collide.ratio, false), true );

					// A crossing of an end line inside the goal mouth and under the bar is marked
					// with 2 in place of the axis.
					if(Mathf.Abs(point.vy) < halfGoalWidth && point.vz < goalHeight)
						boundaryInfo[0] = 2;
					
					
					collisionInfo.t = hitTime;
					collisionInfo.pPos = point;
					collisionInfo.p1 = p0;
					collisionInfo.p2 = p1;
					
					collisionInfo.pVel = v;
					collisionInfo.boundaryInfo = boundaryInfo;
					collisionInfo.hitBoundary = true;
				}
				
				return collisionInfo;
			}
			
			p0 = p1;
		}
		
		return null;
	}
	
	//Intersection of a moving sphere with a static sphere
	public static void sweptSphereVSphere(v3d s0, v3d s1, v3d C, float rad2, collideData collide, int postIndex) {
		// collide is only updated when this hit comes earlier along the segment than the one it
		// already holds.
		v3d D = v3d.sub(s1, s0, true);
		float lenD = v3d.length(D);
		if (lenD == 0) {
			// Edge case, if lenD == 0, then the ball is stationary and cannot
			// intersect the test sphere unless its already intersecting.
			return; // Ball didn't move, can't hit sphere
		}
		
		v3d dir = v3d.scale(D, 1/lenD, true);
		v3d cenDir = v3d.sub(C, s0, true);
		float C2 = v3d.dot(dir, cenDir);
		if (C2 <= 0) {
			return; // There is no intersection, abort.
		}
		
		v3d n = v3d.sub(cenDir, v3d.scale(dir, C2, true), true);
		float nLen2 = v3d.dot(n, n);
		
		if (nLen2 >= rad2) {
			return; // There is no intersection, abort.
		}
		
		// Check 'in' intersection time
		float t = C2 - Mathf.Sqrt(rad2 - nLen2);
		// Edge case - Since we assume the sphere is moving, and our test sphere
		//             is stationary, we know there is no 'out' intersection time.
		//             This plane intersection would result in 'in' intersection
		//             times < 0, but we already know that we are colliding due
		//             to the edge cases tested above.  Here we clip, so that ti
		//             is always >= 0.
		if (t < 0) {
			t = 0;
		}
		
		float ratio = t/lenD;
		v3d p = v3d.scale( v3d.sub(s1, s0, true) , ratio, false);
		p = v3d.@add(p, s0, false);
		
		if (ratio < collide.ratio) {
			v3d norm = v3d.sub(p, C, true);
			v3d.normalize(norm, false);
			collide.ratio = ratio;
			collide.pos = p;
			collide.normal = norm;
			collide.postIndex = postIndex;
		}
	}
	
	public static void sweptSphereVAxis(v3d s0, v3d s1, v3d C, int axisIdx, float rad2, collideData collide, int postIndex) {
		v3d D = v3d.sub(s1, s0, true);
		// Zeroing the axis component projects the motion and the centre onto the plane across the
		// cylinder, so the cylinder test becomes the circle test of sweptSphereVSphere.
		D[axisIdx] = 0;
		float lenD = v3d.length(D);
		if (lenD == 0) {
			// Edge case, if lenD == 0, then the ball is stationary and cannot
			// intersect the test sphere unless its already intersecting.
			return; // Ball didn't move, can't hit sphere
		}
		
		v3d dir = v3d.scale(D, 1/lenD, true);
		v3d cenDir = v3d.sub(C, s0, true);
		cenDir[axisIdx] = 0;
		float C2 = v3d.dot(dir, cenDir);
		if (C2 <= 0) {
			return; // There is no intersection, abort.
		}

		v3d n = v3d.sub(cenDir, v3d.scale(dir, C2, true), false);
		float nLen2 = v3d.dot(n, n);
		
		if (nLen2 >= rad2) {
			return; // There is no intersection, abort.
		}
		
		// Check 'in' intersection time
		float t = C2 - Mathf.Sqrt(rad2 - nLen2);
		// Edge case - Since we assume the sphere is moving, and our test sphere
		//             is stationary, we know there is no 'out' intersection time.
		//             This plane intersection would result in 'in' intersection
		//             times < 0, but we already know that we are colliding due
		//             to the edge cases tested above.  Here we clip, so that ti
		//             is always >= 0.
		if (t < 0) {
			t = 0;
		}
		
		float ratio = t/lenD;
		// Hits beyond the end of this segment are ignored.
		if (ratio > 1) {
			return;
		}
		
		v3d p = v3d.scale (v3d.sub(s1, s0, true) , ratio, false);
		p = v3d.@add(p, s0, false);
		
		// The hit must lie within ±C along the cylinder axis: within the goal width for the
		// crossbar, and below the bar height for a post.
		if (p[axisIdx] > C[axisIdx] || p[axisIdx] < -C[axisIdx]) {
			return;
		}
		
		if (ratio < collide.ratio) {
			v3d norm = v3d.sub(p, C, true);
			norm[axisIdx] = 0;
			v3d.normalize(norm, false);
			collide.ratio = ratio;
			collide.pos = p;
			collide.normal = norm;
			collide.postIndex = postIndex;
		}
	}
	
	/// <summary>
	/// a and b are signed distances of the two points from the plane; a crossing from the positive
	/// to the negative side gives the fraction a/(a−b), for example 2/(2+1) ≈ 0.67. The crossing
	/// point is accepted only past the goal line and within the goal width.
	/// </summary>
	public intersectData intersectGoalPlane(v3d p0, v3d p1, v3d planePos, v3d planeNorm) {
		float halfLength = 52f;
		float halfGoalWidth = 3.67f;

		float d = v3d.dot(planePos, planeNorm); 
		float a = v3d.dot(p0, planeNorm)-d, b=v3d.dot(p1, planeNorm)-d;

		if (a > 0 && b < 0) {
			float ratio = a/(a-b);
			v3d t = v3d.@add(p0, v3d.scale(v3d.sub(p1, p0, true), ratio, false), true);
			if (Mathf.Abs(t.vx) > halfLength && Mathf.Abs(t.vy) <= halfGoalWidth) {
				return new intersectData(ratio, t);
			}
		}

		return null;
	}
	
	/// <summary>
	/// Same crossing test with no region limit.
	/// </summary>
	public intersectData intersectSidePlane(v3d p0, v3d p1, v3d planePos, v3d planeNorm) {
		float d = v3d.dot(planePos, planeNorm); 
		float a = v3d.dot(p0, planeNorm)-d, b=v3d.dot(p1, planeNorm)-d;

		if (a > 0 && b < 0) {
			float ratio = a/(a-b);
			v3d t = v3d.@add(p0, v3d.scale(v3d.sub(p1, p0, true), ratio, false), true);
			return new intersectData(ratio, t);
		}

		return null;
	}
	
	// Inner classes and structures
	
	public class intersectData
	{
		/// <summary>
		/// Fraction along the tested segment, not a time.
		/// </summary>
		public float t;
		public v3d pos;
		
		public intersectData(float t, v3d pos)
		{
			this.t = t;
			this.pos = pos;
		}
	}
}
