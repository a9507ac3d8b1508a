using System.Collections.Generic;

/// <summary>
/// Saved copy of a p3d ball flight (p3d.serialize / p3d.deserialize) for the match's state
/// history.
/// </summary>
public class p3dState
{
	public v3d vInitPosition;
	public v3d vInitVelocity;
	public v3d vForce;
	public bool bounce;
	public int maxBounces;
	public float[] bounceRatios;
	public float friction;
	public float airFriction;
	public float frictionHeight;
	public float mass;
	public float stop;
	public int numSections;
	public List<cCurveSection> curveSections;
}
