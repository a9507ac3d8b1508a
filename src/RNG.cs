using System;

public class RNG {
	private Random rng;
	private int m_seed;

	public RNG() {
		m_seed = Environment.TickCount;
		rng = new Random(m_seed);
	}

	/// <summary>
	/// With a seed, the whole sequence is reproducible. The parameterless constructor takes m_seed
	/// from the system tick count.
	/// </summary>
	public RNG(int seed) {
		m_seed = seed;
		rng = new Random(m_seed);
	}

	public int GetSeed() {
		return m_seed;
	}

	public void SetSeed(int seed) {
		m_seed = seed;
		rng = new Random(m_seed);
	}

	public int GetRand() {
		return GetRand(Int32.MaxValue-1);
	}

	public int GetRand(int max) {
		return GetRand(0, max);
	}

	public int GetRand(int min, int max) {
		// Both bounds are inclusive, and max must be below Int32.MaxValue. Afterwards the
		// generator is reseeded with seed+1, so each value is the first draw of a fresh seed.
		int num = rng.Next(min, max+1);
		rng = new Random(m_seed+=1);
		return num;
	}

	public double GetRand(double min, double max) {
		double num = rng.NextDouble()*(max-min)+min;
		rng = new Random(m_seed+=1);
		return num;
	}
}
