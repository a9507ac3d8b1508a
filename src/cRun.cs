using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A piecewise run of position over time, as players, referee, medics and physio move. Time 0 is
/// the start of the run (the current match state); sections are kept in time order and each one
/// holds from its t until the next starts. stop is the time the run ends: from then on the
/// position stays where the run was at stop and the velocity is zero. A stop of 0 means the run
/// never ends, so a run made of one section at zero speed stands still for good.
/// </summary>
public class cRun
{
	public List<cRunSection> sections;
	public int numSections;
	public float stop;

	public cRun(v3d pos, v3d vel, float stop = 0f, v3d acc = null)
	{
		sections = new List<cRunSection>();
		numSections = 0;
		this.stop = stop;
		addSection(this, 0f, pos, vel, acc);
	}

	/// <summary>
	/// Appends a section starting at run time t (after the existing ones); a null acc is no
	/// acceleration. The vectors are copied.
	/// </summary>
	public static void addSection(cRun run, float t, v3d pos, v3d vel, v3d acc)
	{
		run.sections.Add(new cRunSection(t, v3d.clone(pos), v3d.clone(vel), acc != null ? v3d.clone(acc) : new v3d(0f, 0f, 0f)));
		run.numSections = run.sections.Count;
	}

	public static void addStop(cRun run, float time)
	{
		run.stop = time;
	}

	static cRunSection sectionAt(cRun run, float t)
	{
		cRunSection section = run.sections[0];
		for (int i = 1; i < run.numSections && run.sections[i].t <= t; i++)
		{
			section = run.sections[i];
		}
		return section;
	}

	static v3d rawVelocity(cRun run, float t)
	{
		cRunSection s = sectionAt(run, t);
		float dt = t - s.t;
		return new v3d(s.vel.vx + s.acc.vx * dt, s.vel.vy + s.acc.vy * dt, s.vel.vz + s.acc.vz * dt);
	}

	/// <summary>
	/// Where the run is t seconds after its start; after stop it stays at the stop point.
	/// </summary>
	public static v3d position(cRun run, float t)
	{
		if (run.stop > 0f && t > run.stop)
		{
			t = run.stop;
		}
		cRunSection s = sectionAt(run, t);
		float dt = t - s.t;
		float h = 0.5f * dt * dt;
		return new v3d(s.pos.vx + s.vel.vx * dt + s.acc.vx * h, s.pos.vy + s.vel.vy * dt + s.acc.vy * h, s.pos.vz + s.vel.vz * dt + s.acc.vz * h);
	}

	/// <summary>
	/// Velocity t seconds after the start, zero from stop on. newVec has v3d's meaning; the result
	/// is always a new vector, so both settings are safe to change.
	/// </summary>
	public static v3d velocity(cRun run, float t, bool newVec)
	{
		if (run.stop > 0f && t >= run.stop)
		{
			return new v3d(0f, 0f, 0f);
		}
		return rawVelocity(run, t);
	}

	public static v3d vel(cRun run, float t)
	{
		return velocity(run, t, true);
	}

	public v3d vel(float t)
	{
		return velocity(this, t, true);
	}

	/// <summary>
	/// Deep copy of run, written into into (reusing its section objects) when one is given.
	/// </summary>
	public static cRun copy(cRun run, cRun into = null)
	{
		if (into == null)
		{
			into = new cRun(run.sections[0].pos, run.sections[0].vel, run.stop, run.sections[0].acc);
			into.sections.Clear();
		}
		into.stop = run.stop;
		for (int i = 0; i < run.numSections; i++)
		{
			cRunSection s = run.sections[i];
			if (i < into.sections.Count)
			{
				cRunSection d = into.sections[i];
				d.t = s.t;
				d.pos = v3d.clone(s.pos);
				d.vel = v3d.clone(s.vel);
				d.acc = v3d.clone(s.acc);
			}
			else
			{
				into.sections.Add(new cRunSection(s.t, v3d.clone(s.pos), v3d.clone(s.vel), v3d.clone(s.acc)));
			}
		}
		if (into.sections.Count > run.numSections)
		{
			into.sections.RemoveRange(run.numSections, into.sections.Count - run.numSections);
		}
		into.numSections = run.numSections;
		return into;
	}

	/// <summary>
	/// Runs the given runs one after another: each starts when the ones before have stopped, so
	/// the stop of the result is the sum of their stops.
	/// </summary>
	public static cRun combine(List<cRun> runs)
	{
		cRun result = copy(runs[0], null);
		float offset = runs[0].stop;
		for (int i = 1; i < runs.Count; i++)
		{
			cRun run = runs[i];
			for (int j = 0; j < run.numSections; j++)
			{
				cRunSection s = run.sections[j];
				addSection(result, s.t + offset, s.pos, s.vel, s.acc);
			}
			offset += run.stop;
		}
		result.stop = offset;
		return result;
	}

	/// <summary>
	/// Stretches the run in time by factor (2 takes twice as long over the same path): times grow
	/// by factor, speeds shrink by it and accelerations by its square.
	/// </summary>
	public static void scale(cRun run, float factor)
	{
		if (factor <= 0f || float.IsNaN(factor) || float.IsInfinity(factor))
		{
			return;
		}
		float inv = 1f / factor;
		for (int i = 0; i < run.numSections; i++)
		{
			cRunSection s = run.sections[i];
			s.t *= factor;
			v3d.scale(s.vel, inv, false);
			v3d.scale(s.acc, inv * inv, false);
		}
		run.stop *= factor;
	}

	/// <summary>
	/// Replaces the dead stop at the end of the run with braking at deceleration (m/s^2) from the
	/// speed the run ends with; stop moves on by the braking time. A run without a stop is left.
	/// </summary>
	public static void stopAtEnd(cRun run, float deceleration)
	{
		if (run.stop <= 0f || deceleration <= 0f)
		{
			return;
		}
		v3d endVel = rawVelocity(run, run.stop);
		float speed = v3d.length(endVel);
		if (speed <= 0f)
		{
			return;
		}
		while (run.numSections > 1 && run.sections[run.numSections - 1].t > run.stop)
		{
			run.sections.RemoveAt(run.numSections - 1);
			run.numSections--;
		}
		addSection(run, run.stop, position(run, run.stop), endVel, v3d.scale(endVel, -deceleration / speed, true));
		run.stop += speed / deceleration;
	}

	/// <summary>
	/// Repairs a run that a division by zero has spoilt: NaN components become 0 and a NaN stop
	/// becomes 0, with a warning.
	/// </summary>
	public static void checkNaN(cRun run)
	{
		bool found = float.IsNaN(run.stop);
		if (found)
		{
			run.stop = 0f;
		}
		for (int i = 0; i < run.numSections; i++)
		{
			cRunSection s = run.sections[i];
			if (float.IsNaN(s.t))
			{
				s.t = 0f;
				found = true;
			}
			found |= fixNaN(s.pos) | fixNaN(s.vel) | fixNaN(s.acc);
		}
		if (found)
		{
			Debug.LogWarning("cRun.checkNaN: NaN found in run");
		}
	}

	static bool fixNaN(v3d v)
	{
		bool found = false;
		for (int axis = 0; axis < 3; axis++)
		{
			if (float.IsNaN(v[axis]))
			{
				v[axis] = 0f;
				found = true;
			}
		}
		return found;
	}
}
