/*
 * RatingBanding holds position counts, an average age and an int-to-int nationality tally.
 * RatingBandingGroup keeps exactly six of them in a fixed array.
 */
using System.Collections.Generic;

public class RatingBanding
{
	public int numKeepers;

	public int numDefenders;

	public int numMidfielders;

	public int numForwards;

	public int averageAge;

	public Dictionary<int, int> nationalities;

	public RatingBanding ()
	{
		this.numKeepers = 0;
		this.numDefenders = 0;
		this.numMidfielders = 0;
		this.numForwards = 0;
		this.averageAge = 0;
		this.nationalities = new Dictionary<int, int> ();
	}
}

public class RatingBandingGroup
{
	public RatingBanding[] bandingGroup;

	public RatingBandingGroup ()
	{
		// Every slot is filled here, so indexes 0 to 5 can be read without null checks; index 6 or
		// above throws IndexOutOfRangeException.
		this.bandingGroup = new RatingBanding[6];
		this.bandingGroup [0] = new RatingBanding ();
		this.bandingGroup [1] = new RatingBanding ();
		this.bandingGroup [2] = new RatingBanding ();
		this.bandingGroup [3] = new RatingBanding ();
		this.bandingGroup [4] = new RatingBanding ();
		this.bandingGroup [5] = new RatingBanding ();
	}
}
