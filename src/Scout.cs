using System.Linq;
public class Scout
{
	public int id;//identifier of the scout in the game
    // skills:
    //  length of time the scout can tell whether a player will become their max potential
    protected int ratingForesightMonths;
    //  max margin of error for estimating a player's rating (determines min and max rating)
	protected int ratingMarginOfError;
    //  max margin of error for estimating a player's potential (determines min and max potential)
	protected int potentialMarginOfError;
    //  bounds for determining if a player is of significant quality to warrant attention
    protected int startingMaxRating;
	protected int startingMinRating;
	protected int squadMaxRating;
	protected int squadMinRating;
	protected int youthMaxRating;

    public Scout(int id = -1)
	{
		if (id != -1)
		{
			this.id = id;
		}
	}

	public string GetName()
	{
		int club = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
		int countryDataId = Club.GetCountryDataID(club);

		if(!Game.instance.IsChinaBuild)
		{
			// The name is generated from scout id plus club id, so the same scout shows a
			// different name at another club. The generated name is expected to be "first,last",
			// shown as an initial and the surname.
			string[] name = Generator.GetPlayerName(id+club, System.DateTime.MinValue, countryDataId).Split(',');
			return name[0][0]+". "+name[1];
		}

		return Generator.GetPlayerName(id+club, System.DateTime.MinValue, countryDataId);
	}

	//  table of scout data defaults for each assignment type, which roughly contains [duration, num searchable countries, num results]
	public static readonly System.Collections.Generic.Dictionary<ScoutAssignmentTypes, ScoutAssignmentTypeDefaults> scoutAssignmentTypeDefaults = new System.Collections.Generic.Dictionary<ScoutAssignmentTypes, ScoutAssignmentTypeDefaults>
	{
		{ ScoutAssignmentTypes.Player, new ScoutAssignmentTypeDefaults(15, 1, 1) },
		{ ScoutAssignmentTypes.Club, new ScoutAssignmentTypeDefaults(30, 2, 30) },
		{ ScoutAssignmentTypes.Country, new ScoutAssignmentTypeDefaults(30, 4, 30) },
	};

	public int GetCurrentAssignmentIndex()
	{
		/*
		 * looks for any current scout assignments by checking their dates of completion
		 * if no results are found it returns -1
		 */

		System.Collections.Generic.List<ScoutSearch> reports = Game.instance.g_ScoutingSearch;
		int idx = -1;

		for (int i = 0; i < reports.Count; i++)
		{
			ScoutSearch ss = reports[i];
			// Only the first search still running for this scout is returned. Finished searches
			// stay in the list with a past or current end date.
			if (ss.staffid == id && ss.dateend > Game.instance.CurrentDate)
			{
				idx = i;
				break;
			}
		}

		return idx;
	}

	public int CreateScoutReport(ScoutAssignmentTypes type, System.Collections.Generic.List<int> countries, bool[] scoutFor, System.Collections.Generic.List<int> positions, System.Collections.Generic.List<int> attributes)
	{
		/*
		 * setup search for the scout to perform
		 */

		// only setup a report if the scout is available right now
		if (GetCurrentAssignmentIndex() != -1)
			return -1;

		// check that the counts for countries and position are available from current facility stats
		int maxCountriesToSearch = GetAvailableNumSearchableCountries();
		int maxPositionsToSearch = GetAvailableNumSearchablePositions();
		// The counts are checked against the current facility levels when the search is created,
		// and are not checked again later.
		if (countries.Count > maxCountriesToSearch || positions.Count > maxPositionsToSearch)
			return -1;

		// get a unique search id based on anything which is app specific as well as the current size of the list
		System.Collections.Generic.List<ScoutSearch> reports = Game.instance.g_ScoutingSearch;
		// The id adds the list size, the scout id and the game date in seconds, then turns the sum
		// into a string. It is only unique while those sums differ.
		string searchid = (reports.Count + id + Game.instance.CurrentDate.Subtract(new System.DateTime(1970, 1, 1)).TotalSeconds).ToString();

		// get the display index of each position searched for
		int positionBin = 0;
		// Each position is treated as a bit flag. ORing them into one mask lets
		// ProcessCountryAssignment test a player's position with a single &.
		System.Array.ForEach(positions.ToArray(), (i) => { positionBin |= i; });

		ScoutSearch ss = new ScoutSearch();
		ss.FillNewScoutSearch(
			searchid,
			id,//scout id
			(int)type,
			countries.ToArray(),
			positionBin,
			scoutFor,
			attributes.ToArray());
		
		reports.Add(ss);

		ListInt li = new ListInt();
		li.List = ss.id.ToList();
		Messages.Add(303, new object[] { li, ss.positions, ss.staffid });
		return reports.Count - 1;//index of the search which was added
	}

	public int CreatePlayerScoutReport(int playerId)
	{
		// only setup a report if the scout is available right now
		if (GetCurrentAssignmentIndex() != -1)
			return -1;

		// check that there is a club that owns the player in an area which is elligable to be searched
		int[] searchContinentIds = GetAvailableSearchContinents();
		int clubId = Player.GetClubID(playerId);
		// The player must belong to a club (id above 0) in one of the continents this scout can
		// search. Otherwise -1 is returned and no search is added.
		if (clubId > 0 && System.Array.IndexOf(searchContinentIds, CountryData.GetContinent(Club.GetCountryDataID(clubId))) > -1)
		{
			// get a unique search id based on anything which is app specific as well as the current size of the list
			System.Collections.Generic.List<ScoutSearch> reports = Game.instance.g_ScoutingSearch;
			string searchid = (reports.Count + id + Game.instance.CurrentDate.Subtract(new System.DateTime(1970, 1, 1)).TotalSeconds).ToString();

			ScoutSearch ss = new ScoutSearch();
			ss.FillNewScoutSearch(
				searchid,
				id,//scout id
				(int)ScoutAssignmentTypes.Player,
				new int[] { playerId },
				0,
				null,
				null);

			reports.Add(ss);

			ListInt li = new ListInt();
			li.List = ss.id.ToList();
			Messages.Add(307, new object[] { li, ss.staffid });
			return reports.Count - 1;//index of the search which was added
		}

		return -1;
	}

	public bool RecallScout(bool addClubMessage = true)
	{
		/*
		 * returns true if the scout was recalled (assuming there was an assignment at all)
		 * returns false if there was no assignment which could be recalled
		 */

		int assignIdx = GetCurrentAssignmentIndex();
		if (assignIdx > -1)
		{
			ScoutSearch ss = Game.instance.g_ScoutingSearch[assignIdx];
			// The message reads ss before it is deleted. ss stays usable after the RemoveAt
			// because it is still referenced locally.
			if (addClubMessage)
			{
				ListInt li = new ListInt();
				li.List = ss.id.ToList();
				Messages.Add(305, new object[] { ss.staffid, li });
			}

			DeleteScoutReport(Game.instance.g_ScoutingSearch[assignIdx].searchid);
			return true;
		}

		return false;
	}

	public void ProcessAssignment()
	{
		/*
		 * update the scout if they have an assignment
		 * finds the assignment and runs through the data
		 * generates an analysis on each player in the search and reveals their attributes if required by the scout skill
		 */

		int assignmentIdx = GetCurrentAssignmentIndex();
		if (assignmentIdx == -1)
			return;

		CalculateScoutSkills();
		CalculateClubRatingBoundaries();
		
		// The search is read only after the skill and boundary fields are refreshed, because
		// AnalysePlayer and the recommendation bands depend on both being current for this
		// facility state and managed club.
		ScoutSearch ss = Game.instance.g_ScoutingSearch[assignmentIdx];
		switch ((ScoutAssignmentTypes)ss.type)
		{
			case ScoutAssignmentTypes.Country:
				ProcessCountryAssignment(assignmentIdx);
				break;

			case ScoutAssignmentTypes.Player:
				ProcessPlayerAssignment(assignmentIdx);
				break;
		}
	}

	public void ProcessPlayerAssignment(int idx)
	{
		ScoutSearch ss = Game.instance.g_ScoutingSearch[idx];
		if (ss.id.Length < 1)
			return;
		int playerId = ss.id[0];
		ScoutSearchPlayer parsedPlayerReport = AnalysePlayer(playerId); //analyses even the attributes of this player

		// Setting the end date to today makes GetCurrentAssignmentIndex stop finding this search,
		// because it needs dateend to be later than the current date. The assignment therefore
		// finishes in this call and the scout becomes free.
		ss.dateend = Game.instance.CurrentDate;//sets the search to finished
		ss.results = new System.Collections.Generic.List<ScoutSearchPlayer> { parsedPlayerReport };//parses results into the search

		// Results must be stored before this call, because it walks ss.results.
		RevealScoutReportPlayerAttributes(idx);
		Messages.Add(304, new object[] { ss.staffid, ss.searchid });
	}

	public void ProcessCountryAssignment(int idx)
	{
		ScoutSearch ss = Game.instance.g_ScoutingSearch[idx];
		System.Collections.Generic.List<ScoutSearchPlayer> nonRequiredPlayers = new System.Collections.Generic.List<ScoutSearchPlayer>();
		System.Collections.Generic.List<ScoutSearchPlayer> requiredPlayers = new System.Collections.Generic.List<ScoutSearchPlayer>();
		System.Collections.Generic.Dictionary<int, int> numResultsPerCat = new System.Collections.Generic.Dictionary<int, int>();

		// add a new entry to the dictionary for each thing we are scouting for in each category
		System.Array.ForEach(ss.scoutfor
				.Select((bool b, int i) => { return b ? i : -1; })
				.Where(i => !(i == -1))
				.ToArray(),
			i => numResultsPerCat.Add(i, 0));

		// first collect all players in all provided countries corresponding with one of the categories to scout for
		System.Collections.Generic.List<int> playerIds = new System.Collections.Generic.List<int>();
		System.Array.ForEach(ss.id, i => playerIds.AddRange(Association.GetPlayerList(i)));
		((System.Collections.Generic.List<int>)playerIds).Shuffle();

		int maxPerCat = GetAssignmentNumberOfPlayersFound((ScoutAssignmentTypes)ss.type);

		// simulate the search and parse each payer seen (this will reveal their attributes if required by the skillset)
		for (int i = 0; i < playerIds.Count; i++)
		{
			int playerId = playerIds[i];
			int playerPosition = Player.GetPosition(playerId);
			// players on loan at a club shouldn't be included in scouting reports for the club as they aren't part of the squad
			int playerClub = PlayerData.GetOnLoan(playerId) ? Transfers.GetLoanPlayerParentClubID(playerId) : Player.GetClubID(playerId);

			// positions is the OR of the requested position bits, so a player matches when any bit
			// they hold was requested.
			if ((playerPosition & ss.positions) > 0 && playerClub != Game.instance.ManagedClub[Game.instance.g_currUser].ClubID)
			{
				ScoutSearchPlayer parsedPlayerReport = AnalysePlayer(playerId, ss.attributes);
				int recCategory = parsedPlayerReport.recommendation;
				// a player has preferred attributes concept if any preferred attributes were requested to be searched for and the player has them
				bool playerHasPreferredAttributes = parsedPlayerReport.recommendationAttributes || ss.attributes.Length == 0;
				// a player's prediction is valuable if their potential or their rating in the category is within the top bands
				int[] decodedRecPrediction = Scouting.DecodeRatingAndPotentialDescriptions(parsedPlayerReport.prediction);
				// The first decoded value is compared by category. Category 0 also accepts 0, but
				// category 1 needs 1 to 3. A second decoded value from 1 to 3 qualifies the player
				// whatever the category.
				bool playerHasNullablePrediction = (
					(decodedRecPrediction[1] <= 3 && decodedRecPrediction[1] > 0) ||
					(recCategory == 0 && decodedRecPrediction[0] <= 3 && decodedRecPrediction[0] >= 0) ||
					(recCategory == 1 && decodedRecPrediction[0] <= 3 && decodedRecPrediction[0] > 0));

				bool isGoodPlayer = playerHasPreferredAttributes && playerHasNullablePrediction;

				// Only categories switched on in scoutfor are keys, so -1 and -2 recommendations
				// and unrequested categories are never added. Players are only kept while their
				// category is below maxPerCat.
				if (recCategory != -1 && numResultsPerCat.ContainsKey(recCategory) && numResultsPerCat[recCategory] < maxPerCat)
				{
					if (!isGoodPlayer)
					{
						// add to the results if the current category isn't at it's max capacity
						nonRequiredPlayers.Add(parsedPlayerReport);
					}
					else
					{
						// add to the results if player is not nullable but also has required attributes
						requiredPlayers.Add(parsedPlayerReport);
						numResultsPerCat[recCategory]++;

						// check if each category has been fulfilled according to the maximum found per category
						bool anyCategoryIsUnmaximized = true;
						// The loop ends only when every requested category has reached maxPerCat;
						// one category still below it keeps the search going.
						foreach (System.Collections.Generic.KeyValuePair<int, int> entry in numResultsPerCat)
						{
							if (entry.Value < maxPerCat)
								anyCategoryIsUnmaximized = false;
						}

						if (anyCategoryIsUnmaximized)
						{
							// every category has been filled
							break;
						}
					}
				}
			}
		}

		// generate the results from the required players and populate any remaining in the array with players who weren't categorised as such
		System.Collections.Generic.List<ScoutSearchPlayer> results = requiredPlayers.Take(maxPerCat).ToList();
		if (results.Count < maxPerCat)
			results.AddRange(nonRequiredPlayers.Take(maxPerCat - results.Count).ToList());

		// Results must be stored before RevealScoutReportPlayerAttributes runs, because it reads
		// ss.results.
		ss.dateend = Game.instance.CurrentDate;//sets the search to finished
		ss.results = results;//parses results into the search

		RevealScoutReportPlayerAttributes(idx);
		Messages.Add(304, new object[] { ss.staffid, ss.searchid });
	}

	public void RevealScoutReportPlayerAttributes(int idx)
	{
		/*
		 * based on the scouting report given, find each player and assign the scout's
		 * attribute judging score to them
		 */

		if (Game.instance.g_ScoutingSearch.Count <= idx)
			return;
		ScoutSearch ss = Game.instance.g_ScoutingSearch[idx];
		foreach (ScoutSearchPlayer parsedPlayerReport in ss.results)
		{
			ScoutedAttributesPlayer scoutedAttributesPlayer = new ScoutedAttributesPlayer();
			scoutedAttributesPlayer.date = Game.instance.CurrentDate;
			scoutedAttributesPlayer.attributeEffect = GetJudgingPlayerAttributesScore();
			// Each scouted player gets one entry that is overwritten, so the latest report's date
			// and judging score replace any earlier one.
			Game.instance.g_PlayersScouted[parsedPlayerReport.playerid] = scoutedAttributesPlayer;
		}
	}

	public void CalculateScoutSkills()
	{
		/*
		 * skill based on facilities, the scout uses this skill when analysing players
		 */
		
		ratingForesightMonths = (int)(GetJudgingPlayerAbilityScore() * 12);//between 0 - 12 months
		ratingMarginOfError = 5 - (int)(GetJudgingPlayerAbilityScore() * 5);//between 5 - 0
		potentialMarginOfError = 6 - (int)(GetJudgingPlayerPotentialScore() * 5);//between 6 - 1
	}

	public void CalculateClubRatingBoundaries()
	{
		/*
		 * skill based on managed club, the scout uses this skill when seeing how a player's rating compares to what the club currently has in a category
		 */

		//main
		int clubId = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
		Club.ClubMinMaxRating minMaxClub = Club.GetPlayersMaxMinRating(clubId, 0, 11);
		startingMinRating = minMaxClub.Min;
		// Example: a first-team spread of 70 to 75 gives a band of 70 to 78. With 72 to 72, the
		// max of 75 is raised to min + 5 = 77.
		startingMaxRating = minMaxClub.Max + 3;
		int minSuggestedMax = startingMinRating + 5;//suggest the min rating min + 5 too in case someone is super strong
		startingMaxRating = minSuggestedMax > startingMaxRating ? minSuggestedMax : startingMaxRating;

		//squad
		int maxOfFirstTeamOrSquadIdx = System.Math.Min(24, Club.GetNumPlayers(clubId));
		minMaxClub = Club.GetPlayersMaxMinRating(clubId, 11, maxOfFirstTeamOrSquadIdx);
		squadMinRating = minMaxClub.Min;
		squadMaxRating = minMaxClub.Max;

		//youth
		minMaxClub = Club.GetPlayersMaxMinRating(clubId, 0, 1);
		youthMaxRating = minMaxClub.Max + 4;//suggest the max rating of the youth team + 4 so it's a bit stronger than normal
	}

	public ScoutSearchPlayer AnalysePlayer(int playerId, int[] preferredAttributes = null)
	{
		/*
		 * this generates a report based on the player's rating, potential and my margin of error
		 */
		
		// save the current seed so it can be returned to after, we want attribute checks to be deterministic across routines for each user
		int tempSeed = Game.instance.Random.GetSeed();
		// Reseeding from player and scout makes the same scout give the same estimates for the
		// same player every time they are analysed; the previous seed is restored at the end so
		// other random sequences are not shifted.
		Game.instance.Random.SetSeed((playerId + id) * 1234 % 32768);

		ScoutSearchPlayer spsp = new ScoutSearchPlayer();

		// the player's actual rating after the scout's foresight period (dependant on this scout's skillset)
		int playerRatingRaw = Player.GetRating(playerId, Game.instance.CurrentDate.AddMonths(ratingForesightMonths));

		// for the remaining analyses the raw data should be approximated based on the scout's skillset
		int playerPotential = Player.GetPotential(playerId);
		int playerPosition = Player.GetPosition(playerId);
		int playerAge = Player.GetApproxAge(playerId);

		int playerRatingEstimate = GetRatingEstimate(playerRatingRaw);
		int playerPotentialEstimate = GetPotentialEstimate(playerRatingRaw, playerPotential, playerPosition, playerAge);

		spsp.playerid = playerId;
		int[] recommendationWithRating = GetDetailedPlayerRecommendation(playerRatingEstimate, playerPotentialEstimate, playerAge);
		spsp.recommendation = recommendationWithRating[0];
		spsp.prediction = recommendationWithRating[1];

		// determine if the player has any preferred attributes present
		if (spsp.recommendation > -1)
		{
			// analyse the preferred attributes to ensure that the player is a player worth showing by card
			// whether or not to show the player depends a lot on how the player fits stats wise for the club
			spsp.recommendationAttributes = preferredAttributes == null;
			if (preferredAttributes != null)
			{
				// check if the player has any preferred attributes
				if (PlayerHasRequiredAttributes(playerId, preferredAttributes))
				{
					spsp.recommendationAttributes = true;
				}
			}
		}

		//returns seed to previous setting to keep other randomness as previously expected
		Game.instance.Random.SetSeed(tempSeed);

		return spsp;
	}

	public int GetRatingEstimate(int playerRating)
	{
		/*
		 * the estimated rating that the scout sees after their vision skill is taken into account (can't see beyond the margin of error)
		 */

		// calculate the scout's estimated bounds based on their skill
		return playerRating - ratingMarginOfError + Game.instance.Random.GetRand() % ((ratingMarginOfError * 2) + 1);
	}

	public int GetPotentialEstimate(int playerRating, int playerPotential, int playerPosition, int playerAge)
	{
		/*
		 * the estimated potential that the scout sees after their vision skill is taken into account (can't see beyond the margin of error)
		 * the minimum potential must be at least their rating and the max is a calculation derived from age, rating, margin of error and position
		 * a max cap of 99 is enforced
		 */

		// calculate the max potential of a player based on their rating, position and age
		int maxFromRatingPositionAndAge = GetMaxPotentialEstimate(playerRating, playerPosition, playerAge);

		// get the min and max estimates based on the scout, rating and position
		int playerPotentialEstimateInRange = (playerPotential - potentialMarginOfError) + Game.instance.Random.GetRand() % ((potentialMarginOfError * 2) + 1);
		// The lower bound is tested first, so a potential below the rating is raised to the rating
		// and is never then capped.
		if (playerPotentialEstimateInRange < playerRating)
			playerPotentialEstimateInRange = playerRating;//max of the range from the rating given
		else if (playerPotentialEstimateInRange > maxFromRatingPositionAndAge)
			playerPotentialEstimateInRange = maxFromRatingPositionAndAge;//cap the potential to not explode

		return playerPotentialEstimateInRange;
	}

	public int GetPlayerRecommendation(int ratingEstimate, int potentialEstimate, int playerAge)
	{
		// The bands may overlap, so the order of these checks decides the category: first team,
		// then squad, then youth. Only players aged 23 or under reach youth.
		if (ratingEstimate >= startingMinRating && ratingEstimate <= startingMaxRating)
		{
			// player is close to the club minimum first team standard and nothing more is needed to establish
			// they are already into the squad to decide anything about them
			return 0;
		}
		else if (ratingEstimate >= squadMinRating && ratingEstimate <= squadMaxRating)
		{
			// the player is already well into the squad and has the possible chance to break through the starting eleven
			return 1;
		}
		else if (potentialEstimate >= startingMinRating && potentialEstimate <= youthMaxRating && playerAge <= 23)
		{
			// the player is at a youth stage, needs more development but potential is higher
			return 2;
		}
		else if (ratingEstimate > startingMaxRating || potentialEstimate > youthMaxRating)
		{
			// the player is above the required rating
			return -2;
		}

		return -1;
	}

	public int[] GetDetailedPlayerRecommendation(int ratingEstimate, int potentialEstimate, int playerAge)
	{
		/*
		 * find out if a player is elligable in terms of rating
		 * we will grade the player provided they are elligable to provide stats about them
		 * 
		 * @returns an array of [categoryId, temporaryRatingValueOrNull] signifying that the player is worth showing along with some extra information
		 */

		int recCategory = GetPlayerRecommendation(ratingEstimate, potentialEstimate, playerAge);
		
		int ratingRelativeStrengthOfCategory = 0;
		int  potentialRelativeStrengthOfCategory = 0;
		int prediction = 0;

		if (recCategory != -1)
		{
			// determine substandard ratings for player
			if (recCategory == 2 || playerAge <= 26)
			{
				// only work out the potential relative strength of players who have high potential or are under 27 years old
				// as it does not make sense for a 33 year old with a mediocre rating to have highly relative potential
				if (potentialEstimate >= startingMinRating)
				{
					potentialRelativeStrengthOfCategory = GetPlayerRatingRelativeStrength(potentialEstimate, startingMinRating, startingMaxRating);
				}
			}

			// work out how the player fits into each potential team standard
			// 1+ means they exceed the category
			// other positive numbers mean they are of good standard
			// -1 means they are substandard for the category
			if (recCategory == 0)
			{
				ratingRelativeStrengthOfCategory = GetPlayerRatingRelativeStrength(ratingEstimate, startingMinRating, startingMaxRating);
			}
			else if (recCategory == 1)
			{
				ratingRelativeStrengthOfCategory = GetPlayerRatingRelativeStrength(ratingEstimate, squadMinRating, squadMaxRating);
			}

			// scout should probably try to convey that it will never make sense to buy a player who is at undesirable rating
			// but who also has a highly relative potential level - because the player will not overtake his club
			// it doesn't quite make sense scouting wise though, as a player with rating below club minimum (first squad)
			// but higher potential would just increase upside, because potential the player has no reason not to be encouraged to reach
			// their potential
			// however I will continue to implement this as a check
			if (recCategory == 0 && ratingRelativeStrengthOfCategory <= potentialRelativeStrengthOfCategory)
			{
				// index 2 in the category list is the first team min, so this portrays that someone who is at youth level should be comparable to first team starters at best
				potentialRelativeStrengthOfCategory = 0;
			}

			// encode the potential category with the (better relative for the present category rating, as well as the better potential value)
			prediction = Scouting.EncodeRatingAndPotentialDescriptions(ratingRelativeStrengthOfCategory, potentialRelativeStrengthOfCategory);
		}

		return new int[] { recCategory, prediction };
	}

	public static int GetPlayerRatingRelativeStrength(int ratingEstimate, int catMinRating, int catMaxRating)
	{
		/*
		* there are 4 categories in the scouting report to group players together
		* 	these functions predict whether the player is upto the standard and if so what level of standard
		*	the groups are meant to relay how much attention the manager should be placing on a certain player relative to their peers
		*	if one has a superior parameter to the other player then it makes sense for the manager to prioritise that player over the other one
		* 	the manager *may* not be interested in the other player because their will be a certain standard which must be met before a player can be listed in the results from a scouting search
		*
		* @returns category of the relative strength, ex minimum subject to starting will be 2, the max category is 5
		* @returns 1 if the rating is 94 or more
		* @returns -1 if a rating below the category minimum is given as this should be considered LOW overall quality in the club overall
		*/

		int idxOfCurCat = -1;

		// Ratings below the band minimum keep -1. Ratings from 94 upward return 1 whatever the
		// band.
		if (ratingEstimate >= catMinRating)
		{
			// players rated 94 or more are of sufficient quality regardless of the club's current players
			if (ratingEstimate >= 94)
				return 1;

			// make sure the rating is above or equal to the min rating here as otherwise this data means nothing for targetting players
			float incrementor = (catMaxRating - catMinRating) / 4.0f;//there are currently 4 categories
			float idxOfCatHandler = catMaxRating - incrementor;
			idxOfCurCat = 2;//now it's in the second index which means it's in the first category above the minimum rating
			// Example with a band of 70 to 80: the step is 2.5 and the thresholds are 77.5, 75 and
			// 72.5, rounded by Mathf.Round to 78, 75 and 72. A rating of 79 gives 2, 76 gives 3
			// and 70 gives 5. When the minimum equals the maximum the step is 0, so any rating at
			// or above it gives 2.
			while (ratingEstimate < UnityEngine.Mathf.Round(idxOfCatHandler))
			{
				// find the category the player rating is as start as the 2nd eleven player and go to 5 one is a key target transfer target
				idxOfCurCat++;
				// The threshold keeps its unrounded value and is rounded only in the comparison,
				// so rounding errors do not build up from band to band.
				idxOfCatHandler -= incrementor;//decrement this outside of the loop as otherwise the number will be recalc'd and determined off of a rounded value
			}
		}

		return idxOfCurCat;
	}

	public bool PlayerHasRequiredAttributes(int playerId, int[] preferredAttributes, PlayerAttributes attributes = null)
	{
		/*
		 * determines if the player has "preferred attributes"
		 * an attribute is preferred if the player has a greater than average stat out of all of their attributes
		 */

		if (attributes == null)
		{
			// load the attributes and work over any fog of war
			attributes = Attributes.SetAttributesForPlayer(playerId, null);
            System.Collections.Generic.List<int> hiddenAttrs = Attributes.GetAttributesAffectedByFogOfWar(playerId, Player.GetRating(playerId), attributes.isKeeper, GetJudgingPlayerAttributesScore());
			foreach (int i in hiddenAttrs)
			{
				// Attributes hidden at this scout's attribute judging score are marked -1 in the
				// display array and are then treated as not present.
				attributes.attrsDisplay[i] = -1;
			}
		}
		bool hasPreferredAttributes = true;

        float attrSum = (float)System.Linq.Enumerable.Sum(attributes.attrs), attrMax = (float)System.Linq.Enumerable.Max(attributes.attrs);
        float attrNum = attributes.isKeeper ? Attributes.allAttributesKeeper.Length : Attributes.allAttributesOutfield.Length;
        // The average divides by the full attribute count for keepers or outfield players and is
        // rounded up. Example: a sum of 700 over 14 attributes gives 50. Every preferred attribute
        // must be at least that and must not be hidden, or the check fails.
        float attrAvg = UnityEngine.Mathf.Ceil((attrSum) / attrNum);
        float attrPreferred = attrAvg;

        // An empty preferred list returns true.
        foreach (int attrIdx in preferredAttributes)
		{
			if (((attributes.attrs)[attrIdx] < attrPreferred) || ((attributes.attrsDisplay)[attrIdx] < 0))
			{
				// if the attrs array doesn't have the index of one of the preferred attributes then this player is not of interest
				hasPreferredAttributes = false;
				break;
			}
		}

		return hasPreferredAttributes;
	}

	public int GetMaxPotentialEstimate(int rating, int position, int age)
	{
		/*
		 * calculates how much potential is limited by if the player's rating is prime or decays
		 * goalkeepers can start decaying later but there isnt much we can do about this without proper age categories
		 * 
		 * @returns the maximum possible overall that a player can possibly become
		 */

		int thresholdLimit = 99;

		// if the player has passed into the later stages of their career there will be an increased limiter from the potential
		if (age >= 30)
		{
			// keepers keep more potential than outfield players
			thresholdLimit = ((position & 1) > 0 ? 5 : 4);//keeper : outfield
		}
		else if (age >= 28)
		{
			thresholdLimit = ((position & 1) > 0 ? 7 : 5);
		}
		else if (age >= 27)
		{
			thresholdLimit = ((position & 1) > 0 ? 8 : 6);
		}
		else if (age >= 26)
		{
			thresholdLimit = ((position & 1) > 0 ? 9 : 7);
		}

		// if the player is already a rank which is rather high their potential will have to be limited to other considerations like the rating
		if (rating >= 90)
		{
			thresholdLimit -= 3;
		}
		else if (rating >= 85)
		{
			thresholdLimit -= 2;
		}
		else if (rating >= 80)
		{
			thresholdLimit -= 1;
		}

		// Example: an outfield player aged 27 rated 82 gets 6 - 1 = 5 headroom, so 87. The result
		// is capped at 99.
		int prediction = (rating + thresholdLimit);
		return (prediction > 99 ? 99 : prediction);
	}

    public static void Init()
    {
        CreateAnyMissingScouts();
    }

    public static void CreateAnyMissingScouts()
    {
        int requiredNumberOfScouts = Scout.GetNumberOfScouts();
        // Only missing scouts are created up to the facility count. Existing scouts are never
        // removed when the count falls.
        for (int k = Game.instance.g_Scouts.Count; k < requiredNumberOfScouts; k++)
        {
            Scout.CreateScout();
        }
    }

    public static int CreateScout()
    {
        int
            seed = Game.instance.Random.GetSeed(),
            scoutId;
        bool
            scoutHasUniqueId;
        System.Collections.Generic.List<int>
            existingScoutIds = new System.Collections.Generic.List<int>(Game.instance.g_Scouts.Keys);

        // Seeding from the game seed and club makes scout ids repeat for the same game, and the
        // caller's seed is restored afterwards.
        Game.instance.Random.SetSeed(Game.instance.Seed + ((Game.instance.ManagedClub != null) ? Game.instance.ManagedClub[0].ClubID : Game.instance.g_startClubID));
        do
        {
            scoutHasUniqueId = true;
            scoutId = Game.instance.Random.GetRand(0, int.MaxValue - 1);
            if (existingScoutIds.Contains(scoutId))
                scoutHasUniqueId = false;
        } while (!scoutHasUniqueId);
        Game.instance.g_Scouts[scoutId] = new Scout(scoutId);

        Game.instance.Random.SetSeed(seed);

        return scoutId;
    }

    public static int FindScoutReportById(string reportId)
    {
        System.Collections.Generic.List<ScoutSearch> reports = Game.instance.g_ScoutingSearch;
        int idx = -1;
        for (int i = 0; i < reports.Count; i++)
        {
            if (reports[i].searchid == reportId)
            {
                idx = i;
                break;
            }
        }
        return idx;
    }

    public static void DeleteScoutReport(string reportId)
    {
        System.Collections.Generic.List<ScoutSearch> reports = Game.instance.g_ScoutingSearch;
        int idx = FindScoutReportById(reportId);
        if (idx > -1)
        {
            reports.RemoveAt(idx);
        }
    }

    // gives expected duration of an assignment covering all items
    public static float GetTotalAssignmentDuration(int scoutId, int[] items, ScoutAssignmentTypes type)
    {
        int assignmentDuration = Game.instance.g_Scouts[scoutId].GetAssignmentDuration(type);
        int numberOfPositions = items.Length;
        // The duration is per item, so it grows in a straight line with the number of items. No
        // items gives 0.
        return ((float)assignmentDuration) * numberOfPositions;
    }

    public static int GetNumberOfScouts()
	{
		/*
		 * 0 : 2 scouts
		 * 1 : 3 scouts
		 * 2 : 4 scouts
		 * 3 : 5 scouts
		 */
		int numScouts = Facilities.GetFacilityLevel(82);
		int minScouts = 2;
		return (minScouts + numScouts);
	}

	public int[] GetAvailableSearchContinents()
	{
		/*
		 * 0 : 1 continent
		 * 1 : all continents
		 */

		int isGlobal = Facilities.GetFacilityLevel(80);

		if (isGlobal == 0)
		{
			int continent = CountryData.GetContinent(Club.GetCountryDataID(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID));
			return new int[] { continent };
		}

		// At the global level, continent ids 1 to 6 are all allowed.
		return new int[] { 1, 2, 3, 4, 5, 6 };
	}

	public int GetAvailableNumSearchableRoles()
	{
		/*
		 * 0 : 1 role only 
		 * 1 : 3 roles
		 * 	the combined facility of ability and potential determine how many roles a player can search for
		 */
		int levelOfRoles = Facilities.GetFacilityLevel(77);
		int numRolesWithoutImprovement = 1;
		int numRolesWithImprovement = 3;
		return (levelOfRoles == 0 ? numRolesWithoutImprovement : numRolesWithImprovement);
	}

	public int GetAvailableNumSearchablePositions()
	{
		/*
		 * 0 : 1 position
		 * 1 : 3 positions
		 * 2 : 15 positions (all)
		 */

		int levelOfRoles = Facilities.GetFacilityLevel(79);
		if (levelOfRoles == 2)
		{
			return 15;//ALL
		}
		else if (levelOfRoles == 1)
		{
			return 3;//THREE
		}
		else
		{
			return 1;//ONE
		}
	}

	public int GetAvailableNumSearchableCountries()
	{
		/*
		 * sums the number of searchable countries available
		 * each level provides a +1 bonus to the stat
		 */
		int levelOfCountries = Facilities.GetFacilityLevel(76);
		// Level 0 still allows one country.
		return (levelOfCountries + 1);
	}

	public int GetAvailableNumSearchableAttributes()
	{
		/*
		 * sums the number of searchable attributes available
		 * each level provides a +1 bonus to the stat
		 */
		int facilityLevel = Facilities.GetFacilityLevel(88);
		return (facilityLevel + 1);
	}

	public int GetAssignmentDuration(ScoutAssignmentTypes type)
	{
		// calcs 50% max on a 100% facility + mandated defaults given from the table
		int defaultDuration = scoutAssignmentTypeDefaults[type].duration;
		int improvementLevel = Facilities.GetFacilityLevel(78);
		int improvementNumLevels = Facilities.GetFacilityNumLevels(78);
		float improvementFactor = (((float)improvementLevel / improvementNumLevels) * 0.5f);
		// Example: a default of 30 at level 2 of 4 gives a factor of 0.25, so 22.5, which
		// RoundToInt turns into 22. The highest level at most halves the duration.
		return UnityEngine.Mathf.RoundToInt(defaultDuration * (1.0f - improvementFactor));
	}

	public int GetAssignmentNumberOfPlayersFound(ScoutAssignmentTypes type)
	{
		/*
		 * 5 per level of the results facility (starting at 5)
		 * +10 per level of the reputation facility
		 */
		int facilityLevel = Facilities.GetFacilityLevel(81);
		int scalarLevel1 = 5;
		int facilityLevelReputation = Facilities.GetFacilityLevel(86);
		int scalarLevel2 = 10;//bonus for a high reputation club
		// Example: level 1 with reputation level 2 gives 5 * 2 + 10 * 2 = 30 results.
		int numResults = (scalarLevel1 * (facilityLevel + 1)) + (scalarLevel2 * facilityLevelReputation);
		return numResults;
	}

	public float GetJudgingPlayerAbilityScore()
	{
		/*
		 * how well the scout performs when judging the player's ability
		 */
		int abilityLevel = Facilities.GetFacilityLevel(84);
		int abilityNumLevels = Facilities.GetFacilityNumLevels(84);
		// The score is the fraction of levels reached, from 0 up to 1 at the top level.
		return ((float)abilityLevel / abilityNumLevels);
	}

	public float GetJudgingPlayerPotentialScore()
	{
		/*
		 * how well the scout performs when judging the player's potential
		 */
		int abilityLevel = Facilities.GetFacilityLevel(83);
		int abilityNumLevels = Facilities.GetFacilityNumLevels(83);
		return ((float)abilityLevel / abilityNumLevels);
	}

	public float GetJudgingPlayerAttributesScore()
	{
		/*
		 * how well the scout performs when judging the player's attributes
		 */
		int abilityLevel = Facilities.GetFacilityLevel(85);
		int abilityNumLevels = Facilities.GetFacilityNumLevels(85);
		return ((float)abilityLevel / abilityNumLevels);
	}
}

public class ScoutAssignmentTypeDefaults
{
	public int duration;
	public int numResults;
	public int maxResults;

	public ScoutAssignmentTypeDefaults(int duration, int numResults, int maxResults)
	{
		this.duration = duration;
		this.numResults = numResults;
		this.maxResults = maxResults;
	}
}
