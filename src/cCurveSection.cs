/// <summary>
/// One piece of a ball flight (p3d): from flight time t the ball starts at pos with vel under
/// force (gravity plus any curl); a section starting on the ground with no height speed rolls.
/// </summary>
public class cCurveSection
{
	public float t;
	public v3d pos;
	public v3d vel;
	public v3d force;

	public cCurveSection(float t, v3d pos, v3d vel, v3d force)
	{
		this.t = t;
		this.pos = pos;
		this.vel = vel;
		this.force = force;
	}
}
