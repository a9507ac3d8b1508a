using UnityEngine;

/// <summary>
/// The match ball. movement is its flight (a p3d) from the start of the current match state:
/// getPosition(t) and getVelocity(t) read it t seconds into the state, and prepareNextState starts
/// a new flight from where the old one has got to, keeping the ball's friction, mass, bounce and
/// curl. While player is set the ball is held or carried: it goes where that player goes, its
/// height moving from playerZPos0 at the start of the state to playerZPos1 at its end.
/// </summary>
public class cBall
{
	/// <summary>
	/// Room for 200 s of flight sampled at 1/30 s, more than any search samples.
	/// </summary>
	public const int POS_LIST_SIZE = 6000;

	public cSoccerEngine soccerEngine;
	public p3d movement;
	public cPlayer player;
	public float playerZPos0;
	public float playerZPos1;
	public v3d startPosition;
	public v3d startVelocity;
	/// <summary>
	/// Shared sample buffer that p3d.genPoints and the interception searches fill; only the first
	/// posListLength entries are current.
	/// </summary>
	public v3d[] posList;
	public int posListLength;

	bool checkGoal;
	bool checkSides;
	float startTime;

	public cBall(cSoccerEngine soccerEngine)
	{
		this.soccerEngine = soccerEngine;
		posList = new v3d[POS_LIST_SIZE];
		for (int i = 0; i < POS_LIST_SIZE; i++)
		{
			posList[i] = new v3d(0f, 0f, 0f);
		}
		initState();
	}

	float matchTime()
	{
		return soccerEngine.match != null ? soccerEngine.match.time : 0f;
	}

	/// <summary>
	/// The ball at rest on the centre spot, held by nobody.
	/// </summary>
	public void initState()
	{
		player = null;
		playerZPos0 = 0f;
		playerZPos1 = 0f;
		startTime = 0f;
		move(new v3d(0f, 0f, 0f));
	}

	/// <summary>
	/// Sends the ball on the given flight from now. checkGoal lets it hit the goal nets and
	/// checkSides the boards around the pitch (p3d.preCalcSections). The holder, if any, is kept:
	/// callers release the ball themselves.
	/// </summary>
	public void kick(p3d projectile, bool checkGoal = false, bool checkSides = false)
	{
		projectile.preCalcSections(checkGoal, checkSides);
		movement = projectile;
		this.checkGoal = checkGoal;
		this.checkSides = checkSides;
		startTime = matchTime();
		startPosition = getPosition(0f);
		startVelocity = getVelocity(0f);
	}

	/// <summary>
	/// Puts the ball down at pos, at rest.
	/// </summary>
	public void move(v3d pos)
	{
		movement = new p3d(pos, new v3d(0f, 0f, 0f));
		movement.preCalcSections(false, false);
		checkGoal = false;
		checkSides = false;
		startPosition = getPosition(0f);
		startVelocity = getVelocity(0f);
	}

	/// <summary>
	/// Takes all speed off the ball where it is now; a ball in the air drops.
	/// </summary>
	public void stop()
	{
		move(getPosition(0f));
	}

	/// <summary>
	/// Match time of the last kick.
	/// </summary>
	public float getStartTime()
	{
		return startTime;
	}

	float heldFraction(float interval)
	{
		cMatch match = soccerEngine.match;
		float duration = match != null ? match.nextStateTime - match.time : 0f;
		if (duration > 0f)
		{
			return Mathf.Clamp01(interval / duration);
		}
		return interval > 0f ? 1f : 0f;
	}

	public v3d getPosition(float interval = 0f)
	{
		if (player != null)
		{
			v3d pos = player.getPosition(interval);
			pos.vz = Mathf.Lerp(playerZPos0, playerZPos1, heldFraction(interval));
			return pos;
		}
		return movement.position(interval);
	}

	public v3d getVelocity(float interval = 0f)
	{
		if (player != null)
		{
			v3d vel = player.getVelocity(interval);
			cMatch match = soccerEngine.match;
			float duration = match != null ? match.nextStateTime - match.time : 0f;
			vel.vz = duration > 0f && interval < duration ? (playerZPos1 - playerZPos0) / duration : 0f;
			return vel;
		}
		return movement.velocity(interval);
	}

	/// <summary>
	/// Where the ball was at the start of a saved state.
	/// </summary>
	public v3d posFromMatchState(cState state)
	{
		return v3d.clone(state.ball.startPosition);
	}

	/// <summary>
	/// Moves the ball on by elapsed seconds, to the start of the next state. Players have already
	/// been moved on, so a held ball is put at its holder's new position, at the height it has
	/// reached.
	/// </summary>
	public void prepareNextState(float elapsed)
	{
		if (player != null)
		{
			playerZPos0 = Mathf.Lerp(playerZPos0, playerZPos1, heldFraction(elapsed));
			v3d pos = player.getPosition(0f);
			pos.vz = playerZPos0;
			movement = new p3d(pos, new v3d(0f, 0f, 0f));
			movement.preCalcSections(false, false);
		}
		else
		{
			p3d old = movement;
			p3d next = new p3d(old.position(elapsed), old.velocity(elapsed));
			next.vForce = v3d.clone(old.vForce);
			next.setBounce(old.bounce);
			next.setMaxBounces(old.maxBounces);
			next.setBounceRatios(new float[] { old.bounceRatios[0], old.bounceRatios[1] });
			next.setFriction(old.friction, old.frictionHeight);
			next.setAirFriction(old.airFriction);
			next.setMass(old.mass);
			if (old.stop > 0f)
			{
				if (old.stop > elapsed)
				{
					next.addStop(old.stop - elapsed);
				}
				else
				{
					next.setVelocity(new v3d(0f, 0f, 0f));
				}
			}
			next.preCalcSections(checkGoal, checkSides);
			movement = next;
		}
		startPosition = getPosition(0f);
		startVelocity = getVelocity(0f);
	}

	/// <summary>
	/// Fills oldState when given (reusing its objects), else a new state.
	/// </summary>
	public cBallState saveState(cBallState oldState = null)
	{
		cBallState state = oldState != null ? oldState : new cBallState();
		state.movement = p3d.serialize(movement, state.movement);
		state.checkGoal = checkGoal;
		state.checkSides = checkSides;
		state.player = player;
		state.playerZPos0 = playerZPos0;
		state.playerZPos1 = playerZPos1;
		state.startTime = startTime;
		state.startPosition = getPosition(0f);
		state.startVelocity = getVelocity(0f);
		return state;
	}

	public void loadState(cBallState state)
	{
		movement = p3d.deserialize(state.movement);
		checkGoal = state.checkGoal;
		checkSides = state.checkSides;
		player = state.player;
		playerZPos0 = state.playerZPos0;
		playerZPos1 = state.playerZPos1;
		startTime = state.startTime;
		startPosition = v3d.clone(state.startPosition);
		startVelocity = v3d.clone(state.startVelocity);
	}
}
