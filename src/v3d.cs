using UnityEngine;

/// <summary>
/// Engine vector in pitch coordinates: x runs along the pitch (goals at x = -52 and 52), y across
/// it (touchlines at y = -39 and 39) and z is height above the grass.
/// The operations are static. Their trailing bool is newVec: true leaves the arguments alone and
/// returns a new vector; false writes the result into the first argument and returns that
/// argument. When it is left out, add, sub and pitchPos make a new vector (their callers pass
/// shared places such as goal or penalty spots) and scale, normalize, negate and the rotations
/// change their argument (their callers use them as statements).
/// </summary>
public class v3d
{
	public float vx;
	public float vy;
	public float vz;

	public v3d(float x, float y, float z)
	{
		vx = x;
		vy = y;
		vz = z;
	}

	/// <summary>
	/// 0 is x, 1 is y and anything else z.
	/// </summary>
	public float this[int axis]
	{
		get { return axis == 0 ? vx : (axis == 1 ? vy : vz); }
		set { if (axis == 0) vx = value; else if (axis == 1) vy = value; else vz = value; }
	}

	static v3d target(v3d v, bool newVec)
	{
		return newVec ? new v3d(v.vx, v.vy, v.vz) : v;
	}

	public static v3d clone(v3d v)
	{
		return new v3d(v.vx, v.vy, v.vz);
	}

	/// <summary>
	/// Copies from into to.
	/// </summary>
	public static void copy(v3d from, v3d to)
	{
		to.vx = from.vx;
		to.vy = from.vy;
		to.vz = from.vz;
	}

	public static void set(v3d v, float x, float y, float z)
	{
		v.vx = x;
		v.vy = y;
		v.vz = z;
	}

	public static v3d add(v3d a, v3d b, bool newVec = true)
	{
		v3d r = target(a, newVec);
		r.vx += b.vx;
		r.vy += b.vy;
		r.vz += b.vz;
		return r;
	}

	public static v3d sub(v3d a, v3d b, bool newVec = true)
	{
		v3d r = target(a, newVec);
		r.vx -= b.vx;
		r.vy -= b.vy;
		r.vz -= b.vz;
		return r;
	}

	public static v3d scale(v3d v, float s, bool newVec = false)
	{
		v3d r = target(v, newVec);
		r.vx *= s;
		r.vy *= s;
		r.vz *= s;
		return r;
	}

	public static v3d negate(v3d v, bool newVec = false)
	{
		return scale(v, -1f, newVec);
	}

	/// <summary>
	/// A zero vector is left as it is, so no NaN comes out.
	/// </summary>
	public static v3d normalize(v3d v, bool newVec = false)
	{
		float len = length(v);
		return len > 0f ? scale(v, 1f / len, newVec) : target(v, newVec);
	}

	public static v3d flattenZ(v3d v, bool newVec = false)
	{
		v3d r = target(v, newVec);
		r.vz = 0f;
		return r;
	}

	public static float dot(v3d a, v3d b)
	{
		return a.vx * b.vx + a.vy * b.vy + a.vz * b.vz;
	}

	public static float lengthSquared(v3d v)
	{
		return dot(v, v);
	}

	public static float length(v3d v)
	{
		return Mathf.Sqrt(dot(v, v));
	}

	public static float distSquared(v3d a, v3d b)
	{
		float dx = a.vx - b.vx, dy = a.vy - b.vy, dz = a.vz - b.vz;
		return dx * dx + dy * dy + dz * dz;
	}

	public static float dist(v3d a, v3d b)
	{
		return Mathf.Sqrt(distSquared(a, b));
	}

	public static float getLengthXY(v3d v)
	{
		return Mathf.Sqrt(v.vx * v.vx + v.vy * v.vy);
	}

	public static float xyDistanceTo(v3d a, v3d b)
	{
		float dx = a.vx - b.vx, dy = a.vy - b.vy;
		return Mathf.Sqrt(dx * dx + dy * dy);
	}

	/// <summary>
	/// Sets the ground length to len and keeps the height; a vector with no ground part is left
	/// as it is.
	/// </summary>
	public static v3d setLengthXY(v3d v, float len, bool newVec = false)
	{
		v3d r = target(v, newVec);
		float l = getLengthXY(r);
		if (l > 0f)
		{
			r.vx *= len / l;
			r.vy *= len / l;
		}
		return r;
	}

	/// <summary>
	/// z of the cross product a × b: positive when b lies anticlockwise of a seen from above.
	/// </summary>
	public static float xyDirectionTo(v3d a, v3d b)
	{
		return a.vx * b.vy - a.vy * b.vx;
	}

	/// <summary>
	/// Unsigned angle between a and b, 0 to pi; 0 when either has no length.
	/// </summary>
	public static float angleTo(v3d a, v3d b)
	{
		float l = length(a) * length(b);
		return l > 0f ? Mathf.Acos(Mathf.Clamp(dot(a, b) / l, -1f, 1f)) : 0f;
	}

	public static float degToRad(float deg)
	{
		return deg * Mathf.PI / 180f;
	}

	/// <summary>
	/// Turns about the vertical axis, anticlockwise seen from above.
	/// </summary>
	public static v3d rotateXY(v3d v, float angle, bool newVec = false)
	{
		v3d r = target(v, newVec);
		float c = Mathf.Cos(angle), s = Mathf.Sin(angle), x = r.vx;
		r.vx = x * c - r.vy * s;
		r.vy = x * s + r.vy * c;
		return r;
	}

	/// <summary>
	/// Turns in the x-z plane, about the y axis; a positive angle lifts a vector pointing along +x.
	/// </summary>
	public static v3d rotateXZ(v3d v, float angle, bool newVec = false)
	{
		v3d r = target(v, newVec);
		float c = Mathf.Cos(angle), s = Mathf.Sin(angle), x = r.vx;
		r.vx = x * c - r.vz * s;
		r.vz = x * s + r.vz * c;
		return r;
	}

	/// <summary>
	/// Raises the vector's elevation by angle in its own vertical plane, keeping its length and
	/// ground heading; used to give a kick its launch angle.
	/// </summary>
	public static v3d rotateZ(v3d v, float angle, bool newVec = false)
	{
		v3d r = target(v, newVec);
		float ground = getLengthXY(r);
		if (ground == 0f)
		{
			return r;
		}
		float len = length(r);
		float elevation = Mathf.Atan2(r.vz, ground) + angle;
		float newGround = len * Mathf.Cos(elevation);
		r.vx *= newGround / ground;
		r.vy *= newGround / ground;
		r.vz = len * Mathf.Sin(elevation);
		return r;
	}

	/// <summary>
	/// Turns a position or direction into the frame of a side attacking towards +x: direction -1
	/// turns it half round (x and y change sign), 1 leaves it. Applying it twice gives the
	/// original back.
	/// </summary>
	public static v3d pitchPos(float direction, v3d v, bool newVec = true)
	{
		v3d r = target(v, newVec);
		r.vx *= direction;
		r.vy *= direction;
		return r;
	}

	/// <summary>
	/// Reflects v off a surface with the given unit normal.
	/// </summary>
	public static v3d bounce(v3d v, v3d normal)
	{
		return sub(v, scale(normal, 2f * dot(v, normal), true), true);
	}

	/// <summary>
	/// Reflects v off the ground: the height speed changes sign.
	/// </summary>
	public static v3d bounceZ(v3d v)
	{
		return new v3d(v.vx, v.vy, -v.vz);
	}

	/// <summary>
	/// Shortest way from point to the line through start and end. The intercept is the foot of
	/// the perpendicular; dStartToIntercept is signed, negative when the foot lies behind start.
	/// </summary>
	public static cMinPath minPathToLine(v3d point, v3d start, v3d end, bool newVec = true)
	{
		v3d dir = normalize(sub(end, start, true), false);
		float along = dot(sub(point, start, true), dir);
		v3d startToIntercept = scale(dir, along, true);
		cMinPath path = new cMinPath();
		path.vStartToIntercept = startToIntercept;
		path.dStartToIntercept = along;
		path.dPointToIntercept = dist(add(start, startToIntercept, true), point);
		return path;
	}
}
