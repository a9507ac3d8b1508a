/// <summary>
/// One piece of a cRun: from run time t the position is pos + vel dt + acc dt^2 / 2, dt being the
/// time since t.
/// </summary>
public class cRunSection
{
	public float t;
	public v3d pos;
	public v3d vel;
	public v3d acc;

	public cRunSection(float t, v3d pos, v3d vel, v3d acc)
	{
		this.t = t;
		this.pos = pos;
		this.vel = vel;
		this.acc = acc;
	}
}
