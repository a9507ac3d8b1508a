using UnityEngine;

/// <summary>
/// Picks the kit colours of a fixture: the home side wears its home kit, the away side its home
/// kit too unless that clashes with the home side's, in which case it changes to its away kit.
/// </summary>
public class FixtureKitHelper
{
	public Color homeColour1;
	public Color awayColour1;
	public Color awayColour2;

	/// <summary>
	/// Colours closer than this (distance in RGB, 0 to about 1.7) count as a clash.
	/// </summary>
	const float CLASH_DISTANCE = 0.3f;

	/// <summary>
	/// Takes the hex colours of the home club's home kit and the away club's home and away kits.
	/// </summary>
	public void SetFixtureKits(string homeHomeColour1, string homeHomeColour2, string awayHomeColour1, string awayHomeColour2, string awayAwayColour1, string awayAwayColour2)
	{
		homeColour1 = ToColour(homeHomeColour1, Color.white);

		awayColour1 = ToColour(awayHomeColour1, Color.white);
		awayColour2 = ToColour(awayHomeColour2, awayColour1);

		if (Clash(homeColour1, awayColour1) && !string.IsNullOrEmpty(awayAwayColour1))
		{
			awayColour1 = ToColour(awayAwayColour1, awayColour1);
			awayColour2 = ToColour(awayAwayColour2, awayColour1);
		}
	}

	static bool Clash(Color a, Color b)
	{
		float dr = a.r - b.r, dg = a.g - b.g, db = a.b - b.b;
		return Mathf.Sqrt(dr * dr + dg * dg + db * db) < CLASH_DISTANCE;
	}

	static Color ToColour(string hex, Color fallback)
	{
		return string.IsNullOrEmpty(hex) ? fallback : Helpers.HexToColour(hex);
	}
}
