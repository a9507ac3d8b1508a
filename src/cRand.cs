using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The match's own random source: a Park-Miller (Lehmer) generator, seed = seed * 48271 mod
/// (2^31 - 1). Its whole state is the int seed, so saving seed with a match state and giving it
/// back to setSeed replays every later draw exactly, and the same fixture seed plays the same
/// match on any platform.
/// </summary>
public class cRand
{
	const int MODULUS = 2147483647;
	const int MULTIPLIER = 48271;

	/// <summary>
	/// Always between 1 and 2^31 - 2.
	/// </summary>
	public int seed;

	public cRand(int seed)
	{
		setSeed(seed);
	}

	/// <summary>
	/// Folds any int into the generator's range; a seed already in range is kept as it is, so
	/// setSeed(getSeed()) changes nothing.
	/// </summary>
	public void setSeed(int newSeed)
	{
		long s = (long)newSeed % MODULUS;
		if (s <= 0)
		{
			s += MODULUS - 1;
		}
		seed = (int)s;
	}

	public int getSeed()
	{
		return seed;
	}

	/// <summary>
	/// Uniform in [0, 1), in steps of 2^-24.
	/// </summary>
	public float Float()
	{
		seed = (int)((long)seed * MULTIPLIER % MODULUS);
		return ((seed - 1) >> 7) / 16777216f;
	}

	/// <summary>
	/// Whole number from 0 to max - 1.
	/// </summary>
	public int Int(int max)
	{
		return (int)(Float() * max);
	}

	public float minMax(float min, float max)
	{
		return min + (max - min) * Float();
	}

	/// <summary>
	/// Mean of count uniform draws in [-1, 1): centred on 0 and narrower the larger count is.
	/// </summary>
	public float bellCurve(int count)
	{
		float sum = 0f;
		for (int i = 0; i < count; i++)
		{
			sum += Float() * 2f - 1f;
		}
		return count > 0 ? sum / count : 0f;
	}

	/// <summary>
	/// Ground offset of the given length in a random direction.
	/// </summary>
	public v3d randXY(float radius)
	{
		float angle = Float() * 2f * Mathf.PI;
		return new v3d(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius, 0f);
	}

	/// <summary>
	/// A random entry; an empty list gives "" without drawing.
	/// </summary>
	public string list(List<string> items)
	{
		return items.Count > 0 ? items[Int(items.Count)] : string.Empty;
	}

	/// <summary>
	/// A random entry; an empty list gives 0 without drawing.
	/// </summary>
	public int list(List<int> items)
	{
		return items.Count > 0 ? items[Int(items.Count)] : 0;
	}
}
