/*
 * Container pairing original and current squad figures: average age, player count, int-keyed
 * nationality tallies and RatingBanding maps. It also holds top-player counts and rating averages
 * per position, and a list of loan candidate ids. Every number starts at zero and every collection
 * starts empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class TransferProfile
{
	public int originalAverageAge;
	public int originalNumPlayers;
	public Dictionary<int, int> originalNationalities;

	public int averageAge;

	public int numPlayers;
	public Dictionary<int, int> nationalities;

	/// <summary>
	/// The original and current banding maps are separate dictionaries, so adding to one does not
	/// change the other.
	/// </summary>
	public Dictionary<int, RatingBanding> originalRatingBandings;

	public Dictionary<int, RatingBanding> ratingBandings;

	public int numTopKeepers;

	public int numTopDefenders;

	public int numTopMidfielders;

	public int numTopForwards;

	public int topPlayersRatingAverage;

	public int topKeeperRatingAverage;

	public int topDefenderRatingAverage;

	public int topMidfielderRatingAverage;

	public int topForwardRatingAverage;

	public List<int> loanCandidates;

	public TransferProfile ()
	{
		this.originalAverageAge = 0;
		this.originalNumPlayers = 0;
		this.originalNationalities = new Dictionary<int, int> ();
		this.averageAge = 0;
		this.numPlayers = 0;
		this.nationalities = new Dictionary<int, int> ();
		this.originalRatingBandings = new Dictionary<int, RatingBanding> ();
		this.ratingBandings = new Dictionary<int, RatingBanding> ();
		this.numTopKeepers = 0;
		this.numTopDefenders = 0;
		this.numTopMidfielders = 0;
		this.numTopForwards = 0;
		this.topPlayersRatingAverage = 0;
		this.topKeeperRatingAverage = 0;
		this.topDefenderRatingAverage = 0;
		this.topMidfielderRatingAverage = 0;
		this.topForwardRatingAverage = 0;
		this.loanCandidates = new List<int> ();
	}
}
