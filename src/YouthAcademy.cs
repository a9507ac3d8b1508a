/*
 * Supplies academy players to the managed club. On day 15 of the month, Process turns a random
 * intake, limited by free academy capacity, into pending RequiredYouthPlayer requests, each with a
 * position and a quality class. It then fills each request with a player whose potential lies in
 * that class's band; the bands are rebuilt from the club's ratings just before. A new player gets
 * attribute boosts and a rating rise set by facility levels, and ProcessAttributeBoosts wears
 * those boosts down on every call. Requests and promoted players live on Game.instance, while the
 * band table lives on the shared instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class YouthAcademy {
    /// <summary>
    /// Quality classes are ordered best first, so a lower number means a higher potential band. The
    /// first four also serve as row keys in ACADEMY_PLAYER_QUALITY_CHANCE and as indexes into the
    /// cumulative ranges.
    /// </summary>
    public const int WORLD_CLASS_ACADEMY_PLAYER = 0;
    public const int INTERNATIONAL_ACADEMY_PLAYER = 1;
    public const int GOOD_LEAGUE_ACADEMY_PLAYER = 2;
    public const int OK_LEAGUE_ACADEMY_PLAYER = 3;
    public const int NOT_GOOD_ENOUGH_ACADEMY_PLAYER = 4;

    private static YouthAcademy _instance = null;

    /// <summary>
    /// The monthly intake is indexed by the level of facility type 38, and a fractional entry gives
    /// a chance of one extra player.
    /// </summary>
    public double[] ACADEMY_PLAYERS_PER_MONTH = new double[] { 1, 1.5, 2 };

    // Size of promoted players list
    public int[] ACADEMY_CAPACITY = new int[] { 5, 10, 15 };

    // U18 (1 Level) / U21 (2 Levels) / Senior (3 Levels)
    public int ACADEMY_STARTING_ATTRIBUTE_INCREASES_PER_LEVEL = 5;

    // Determines nice increases / Academy (1 Level)
    public int ACADEMY_STARTING_RATING_INCREASES_PER_LEVEL = 1;

    // probability at level 0, level 1, level 2....
    public Dictionary<int, double[]> ACADEMY_PLAYER_QUALITY_CHANCE = new Dictionary<int, double[]> () {
		{0, new double[] {0.0003125, 0.000625, 0.00125, 0.0025, 0.005, 0.01 }},
		{1, new double[] {0.0009375, 0.001875, 0.00375, 0.0075, 0.015, 0.03 }},
		{2, new double[] {0.0025, 0.005, 0.01, 0.02, 0.04, 0.08 }},
		{3, new double[] {0.00375, 0.0075, 0.015, 0.03, 0.06, 0.12 }}
	};

    /// <summary>
    /// Holds each class's lower bound; its upper bound is the lower bound of the class one better,
    /// or 100 for the best class. The defaults give World class [94,100), International [91,94),
    /// Good league [88,91), OK [85,88) and Not good enough [80,85). SetPotentialRatingBands
    /// overwrites all five.
    /// </summary>
    private Dictionary<int, int> potentialTypeMinRating = new Dictionary<int, int> () {
		{ YouthAcademy.WORLD_CLASS_ACADEMY_PLAYER,                  94 },
		{ YouthAcademy.INTERNATIONAL_ACADEMY_PLAYER,                91 },
		{ YouthAcademy.GOOD_LEAGUE_ACADEMY_PLAYER,                  88 },
		{ YouthAcademy.OK_LEAGUE_ACADEMY_PLAYER,                    85 },
		{ YouthAcademy.NOT_GOOD_ENOUGH_ACADEMY_PLAYER,              80 }
	};

    /// <summary>
    /// Caps the first maximum read in SetPotentialRatingBands, so International never starts above
    /// 91 and World class never starts above 94.
    /// </summary>
    private int MAX_GOOD_LEAGUE_ACADEMY_PLAYER = 90;
    /// <summary>
    /// Bit masks over a position value. This mask covers bits 0 to 9 and the attacking mask covers
    /// bits 4 to 15, so bits 4 to 9 fall in both.
    /// </summary>
    public static int DEFENSIVE_DRILL_POSITION_MASK = (1 << 0) | (1 << 1) | (1 << 2) | (1 << 3) | (1 << 4) |
											   (1 << 5) | (1 << 6) | (1 << 7) | (1 << 8) | (1 << 9);
    public static int ATTACKING_DRILL_POSITION_MASK = (1 << 4) | (1 << 5) | (1 << 6) | (1 << 7) | (1 << 8) | 
                                               (1 << 9) | (1 << 10) | (1 << 11) | (1 << 12) | (1 << 13) | (1 << 14) | (1 << 15);

    public double GetNumberOfPlayersPerMonth() {
		if (Game.instance.IsChinaBuild)
			return 0;
		int academyLevel = Facilities.GetFacilityLevel (38);
		// Any level past the end of the array uses the last entry, so level 5 gives 2 players.
		return ACADEMY_PLAYERS_PER_MONTH [academyLevel < ACADEMY_PLAYERS_PER_MONTH.Length ? academyLevel : ACADEMY_PLAYERS_PER_MONTH.Length - 1];
	}

	/// <summary>
	/// Capacity counts promoted players and is clamped like the intake. For example, level 7 gives
	/// 15.
	/// </summary>
	public int GetYouthAcademyCapacity() {
		int youthAcademyCapacityLevel = Facilities.GetFacilityLevel(44);
		return ACADEMY_CAPACITY [youthAcademyCapacityLevel < ACADEMY_CAPACITY.Length ? youthAcademyCapacityLevel : ACADEMY_CAPACITY.Length - 1];
	}

	public int GetPositionSpecialistLevel( int position ) {
		int facilityType = -1;
		switch (position) {
		case 0:
			facilityType = 39; //<- GK Observer
			break;
		case 1:
			facilityType = 40; //<- Defender Observer
			break;
		case 2:
			facilityType = 41; //<- Midfielder Observer
			break;
		case 3:
			facilityType = 42; //<- Attacker Observer
			break;
		}
		if (facilityType != -1) {
			return Facilities.GetFacilityLevel (facilityType);
		} else {
			return -1;
		}
	}

	/// <summary>
	/// Example: if the first query returns max 92 and min 85 and the second returns min 80, the
	/// capped max is 90. Good league then starts at 85, OK at 80 (below the interim bound 84),
	/// International at 91, World class at 94 and Not good enough at 75.
	/// </summary>
	public void SetPotentialRatingBands() {
		int clubId = Game.instance.ManagedClub [Game.instance.g_currUser].ClubID;

		var ratingsOutfieldTU21 = Club.GetPlayersMaxMinRating (clubId, 0, 10);
		int maxOutfieldTU21AcademyPlayer = ratingsOutfieldTU21.Max > MAX_GOOD_LEAGUE_ACADEMY_PLAYER ? MAX_GOOD_LEAGUE_ACADEMY_PLAYER : ratingsOutfieldTU21.Max;
		// Good league starts at most two below the capped max, so its band spans at least three
		// values. Likewise, OK starts at least three below Good league.
		int minGoodLeagueAcademyPlayer = ratingsOutfieldTU21.Min > maxOutfieldTU21AcademyPlayer - 2 ? maxOutfieldTU21AcademyPlayer - 2 : ratingsOutfieldTU21.Min;

		var ratingsGKU21 = Club.GetPlayersMaxMinRating (clubId, 11, 17);
		int maxGoalkeeperU21AcademyPlayer = minGoodLeagueAcademyPlayer - 1;
		int minOKClubAcademyPlayer = ratingsGKU21.Min > maxGoalkeeperU21AcademyPlayer - 2 ? maxGoalkeeperU21AcademyPlayer - 2 : ratingsGKU21.Min;

		int minInternationnalAcademyPlayer = maxOutfieldTU21AcademyPlayer + 1;
		int minWorldClassAcademyPlayer = minInternationnalAcademyPlayer + 3;

		potentialTypeMinRating [YouthAcademy.WORLD_CLASS_ACADEMY_PLAYER] = minWorldClassAcademyPlayer;
		potentialTypeMinRating [YouthAcademy.INTERNATIONAL_ACADEMY_PLAYER] = minInternationnalAcademyPlayer;
		potentialTypeMinRating [YouthAcademy.GOOD_LEAGUE_ACADEMY_PLAYER] = minGoodLeagueAcademyPlayer;
		potentialTypeMinRating [YouthAcademy.OK_LEAGUE_ACADEMY_PLAYER] = minOKClubAcademyPlayer;
		potentialTypeMinRating [YouthAcademy.NOT_GOOD_ENOUGH_ACADEMY_PLAYER] = minOKClubAcademyPlayer - 5;
	}

	public bool DoesPlayerPotentialMeetRequirement( int potential, int type ) {
		int min = GetPotentialBandingMinPotential (type);
		int max = GetPotentialBandingMaxPotential (type);
		// Lower bound inclusive, upper bound exclusive: with the default bands, a potential of 91
		// counts as International, not Good league.
		return (potential >= min) && (potential < max);
	}

	public int GetPotentialBandingMinPotential( int type ) {
		return potentialTypeMinRating.ContainsKey (type) ? potentialTypeMinRating [type] : 60;
	}

	public int GetPotentialBandingMaxPotential( int type ) {
		// Looks up type - 1, the next better class. There is no key -1, so World class reaches up
		// to 100 but excludes it.
		return potentialTypeMinRating.ContainsKey (type - 1) ? potentialTypeMinRating [type - 1] : 100;
	}

	public int CalculateNumNewYouthPlayersForMonth() {
		double numPlayers = GetNumberOfPlayersPerMonth ();
		// Example: an intake of 1.5 gives 1 for certain, plus one more when the roll falls below
		// the 0.5 remainder. Whole intakes such as 2 skip the roll.
		int result = (int)Math.Floor (numPlayers);
		double mod = numPlayers - result;
		if (mod > 0 && Game.instance.Random.GetRand (0.0, 1.0) < mod) {
			result++;
		}
		return result;
	}

	public int GetRemainingCapacityOfAcademy() {
		return GetYouthAcademyCapacity () - Game.instance.g_PromotedYouthPlayers.Count;
	}

	public int GetRandomPlayerPosition() { // top position 0: GK , 1 : DEF, 2 : MID , 3 : ATT
		double rand = Game.instance.Random.GetRand (0.0, 1.0);
		// These thresholds give about 3/33 for 0 and 10/33 each for 1, 2 and 3. Rolls below 0.0909
		// give 0, below 0.3939 give 1, and below 0.6970 give 2.
		double posGoalie = 0.09090909091;
		double posOutfield = 0.303030303;
		if (rand < posGoalie) {
			return 0;
		} else if (rand < posGoalie + posOutfield) {
			return 1;
		} else if (rand < posGoalie + posOutfield + posOutfield) {
			return 2;
		} else {
			return 3;
		}
	}

	public int GetRandomAcademyPlayerPotential( int position ) {
		int positionSpecialistLevel = GetPositionSpecialistLevel (position);
		List<double> ranges = new List<double> ();
		double margin = 0;
		// from the data, create ranges that are incremental, so say we have "0.3, 0.2, 0.1, 0.05, 0.02, 0.01" for 6 levels,
		// we want ranges to be "0.3, 0.5, 0.6, 0.65, 0.67, 0.68"
		// then we can roll a random, if its within the first range thats the highest class academy player
		// else if its in the 2nd range that'sthe 2nd highest class etc.
		for (int i = 0; i < 4; i++) {
			// The specialist level picks a column, and row values double from one column to the
			// next. At level 0 the ranges are 0.0003125, 0.00125, 0.00375 and 0.0075, so 99.25% of
			// rolls land on Not good enough. At level 5 they are 0.01, 0.04, 0.12 and 0.24.
			ranges.Add (margin + ACADEMY_PLAYER_QUALITY_CHANCE [i] [positionSpecialistLevel]);
			margin = ranges [i];
		}
		double playerRand = Game.instance.Random.GetRand (0.0, 1.0);
		if (playerRand < ranges [WORLD_CLASS_ACADEMY_PLAYER]) {
			return WORLD_CLASS_ACADEMY_PLAYER;
		} else if (playerRand < ranges [INTERNATIONAL_ACADEMY_PLAYER]) {
			return INTERNATIONAL_ACADEMY_PLAYER;
		} else if (playerRand < ranges [GOOD_LEAGUE_ACADEMY_PLAYER]) {
			return GOOD_LEAGUE_ACADEMY_PLAYER;
		} else if (playerRand < ranges [OK_LEAGUE_ACADEMY_PLAYER]) {
			return OK_LEAGUE_ACADEMY_PLAYER;
		} 
        else {
			return NOT_GOOD_ENOUGH_ACADEMY_PLAYER;
		}
	}

	public void CalculateYouthPlayerRequirements() {
		// calculate for monthly
		int numNewYouthPlayersForMonth = CalculateNumNewYouthPlayersForMonth ();
		// Vacancies subtract both promoted players and still-pending requests. If the result is
		// zero or less, the loop below adds nothing.
		int numVacanciesAtYouthAcademy = GetRemainingCapacityOfAcademy() - Game.instance.g_RequiredYouthPlayer.Count;
		
		int newAcademyPlayers = numNewYouthPlayersForMonth > numVacanciesAtYouthAcademy ? numVacanciesAtYouthAcademy : numNewYouthPlayersForMonth;
		for (int i = 0; i < newAcademyPlayers; i++) {
			int playerPosition = GetRandomPlayerPosition ();
			int playerPotential = GetRandomAcademyPlayerPotential (playerPosition);
			Game.instance.g_RequiredYouthPlayer.Add ( new RequiredYouthPlayer() {
				position = playerPosition,
				potential = playerPotential,
				time = Game.instance.CurrentDate
			});
		}
	}

	/// <summary>
	/// Meets each pending request with a new young player at the managed club, made from a player
	/// of the requested position whose potential is in the requested band; a request that no
	/// player fits, or that comes while the squad is at the cap, stays pending.
	/// </summary>
	public void ProcessRequiredYouthPlayers() {
		int clubId = Game.instance.ManagedClub [Game.instance.g_currUser].ClubID;
		if (Club.GetNumPlayers (clubId) >= Constants.CONST_SQUAD_CAP)
			return;
		SetPotentialRatingBands ();
		// The bands are rebuilt first because the predicate uses them. ToList iterates over a
		// copy, so removing a met request from the live list inside the loop is allowed.
		foreach (RequiredYouthPlayer required in Game.instance.g_RequiredYouthPlayer.ToList ()) {
			// Every position bit: the player's basic position, as the respawn code reads it, must be the one asked for.
			int playerId = Transfers.giveRespawnToClub (clubId, -1, 0,
				p => Helpers.GetPlayerBasicPosition (Player.GetPosition (p, true)) == required.position
					&& DoesPlayerPotentialMeetRequirement (PlayerData.GetPotential (p), required.potential));
			if (playerId == 0)
				continue;
			// This call comes first because it creates the training entry that the boosts are
			// stored in.
			ProcessNewAcademyPlayer (playerId);
			AddPlayerToYouthPlayersList (playerId);
			Game.instance.g_RequiredYouthPlayer.Remove (required);
			Messages.Add (Constants.CONST_MESSAGE_TYPE_PLAYER_YOUTH_PROMOTION, new object[] { playerId });
		}
	}

	/// <summary>
	/// Facility types 45, 46 and 47 feed attribute groups 0, 2 and 1, adding five random increments
	/// per level, and type 48 adds one rating point per level. For example, levels 2, 0, 1 and 3
	/// give 10 increments in group 0, 5 in group 1 and a rating rise of 3.
	/// </summary>
	public void ProcessNewAcademyPlayer( int playerId ) {
		int u18Level = Facilities.GetFacilityLevel (45);
		int u21Level = Facilities.GetFacilityLevel (46);
		int seniorLevel = Facilities.GetFacilityLevel (47);
		int nicenessLevel = Facilities.GetFacilityLevel (48);

		if (!Game.instance.g_TrainingPlayer.ContainsKey (playerId)) {
			Training.AddTrainingPlayer (playerId);
		}

		if (u18Level > 0)
			IncreaseYouthPlayerStartingAttributes (playerId, 0, u18Level * ACADEMY_STARTING_ATTRIBUTE_INCREASES_PER_LEVEL);
		if (u21Level > 0)
			IncreaseYouthPlayerStartingAttributes (playerId, 2, u21Level * ACADEMY_STARTING_ATTRIBUTE_INCREASES_PER_LEVEL);
		if (seniorLevel > 0)
			IncreaseYouthPlayerStartingAttributes (playerId, 1, seniorLevel * ACADEMY_STARTING_ATTRIBUTE_INCREASES_PER_LEVEL);
		if (nicenessLevel > 0)
			IncreaseYouthPlayerStartingRating (playerId, nicenessLevel * ACADEMY_STARTING_RATING_INCREASES_PER_LEVEL);
	}

	public void IncreaseYouthPlayerStartingAttributes( int playerId, int attributeType, int numIncreases ) {
		TrainingPlayer tp = Game.instance.g_TrainingPlayer [playerId];
		int position = PlayerData.GetPosition (playerId);
		List<int> possibleAttributes = GetPossibleAttributesForAcademyBoost (position, attributeType);

		// Picks are independent, so one attribute can receive several increments.
		for (int i = 0; i < numIncreases; ++i) {
			int randomAttribute = possibleAttributes [Game.instance.Random.GetRand (possibleAttributes.Count - 1)];
			tp.youthAcademyBoosts [randomAttribute]++;
		}
	}

	public List<int> GetPossibleAttributesForAcademyBoost( int position, int attributeType ) {
		// Position 1 (bit 0) lies in the defensive mask only, so attacker-only attributes are
		// dropped. A value of 0, or one with bits only above 15, loses both defender-only and
		// attacker-only attributes.
		bool defenceAttributesMask = (DEFENSIVE_DRILL_POSITION_MASK & position) > 0;
		bool attackAttributesMask = (ATTACKING_DRILL_POSITION_MASK & position) > 0;
		List<int> attr = AttributesFunctions.GetAllAttrributesOfType (attributeType, position == 1);
		if (!defenceAttributesMask) {
			attr = attr.Except (Attributes.defenderOnlyAttributes).ToList ();
		}
		if (!attackAttributesMask) {
			attr = attr.Except (Attributes.attackerOnlyAttributes).ToList ();
		}
		return attr;
	}

	public void IncreaseYouthPlayerStartingRating( int playerId, int increase ) {
		int rating = Player.GetRating (playerId);
		int potential = Player.GetPotential (playerId);
		int newRating = rating + increase;
		// Example: rating 70, potential 72 and an increase of 3 give 72, not 73.
		newRating = newRating > potential ? potential : newRating;
		Game.instance.g_PlayerData [playerId].Rating = newRating;
		Player.FillPlayerRatingCache (playerId);
	}

	public static void AddPlayerToYouthPlayersList( int playerId ) {
		Game.instance.g_PromotedYouthPlayers.Add (playerId);
		Game.instance.g_NewPromotedYouthPlayers++;
	}

	public static bool IsPlayerInYouthAcademy( int playerId ) {
		return Game.instance.g_PromotedYouthPlayers.IndexOf (playerId) > -1;
	}

	public static void RemovePlayerFromYouthPlayersList( int playerId ) {
		int i = Game.instance.g_PromotedYouthPlayers.IndexOf (playerId);
		if (i > -1)
			Game.instance.g_PromotedYouthPlayers.RemoveAt (i);
	}

	public static List<int> GetPromotedYouthPlayers() {
		// Returns the live list held on Game.instance, so any change a caller makes changes game
		// state.
		return Game.instance.g_PromotedYouthPlayers;
	}

	public static void ClearYouthPlayersList() {
		Game.instance.g_PromotedYouthPlayers = new List<int> ();
		SetAllYouthPlayersViewed ();
	}

	public static int GetNumUnviewedYouthPlayers() {
		return Game.instance.g_NewPromotedYouthPlayers;
	}

	public static void SetAllYouthPlayersViewed() {
		Game.instance.g_NewPromotedYouthPlayers = 0;
		UI.GetInstance().UpdateFacilitiesSideBarBlobs();
	}

	public static void ProcessAttributeBoosts() {

		int clubId = Game.instance.ManagedClub [Game.instance.g_currUser].ClubID;
		AttrOpts TrainingAttrOpts = new AttrOpts ();
		TrainingAttrOpts.SetDefaultAttrOpts ();
		TrainingAttrOpts.youthBoosts = false;
		TrainingAttrOpts.playertrainingon = false;
		DateTime date = Game.instance.CurrentDate;
		DateTime datePrevDay = date.AddDays (-1);

		foreach (var training in Game.instance.g_TrainingPlayer) {
			int playerId = training.Key;
			TrainingPlayer tp = training.Value;
			if(Player.GetClubID (playerId) == clubId || (PlayerData.GetOnLoan(playerId) && Transfers.GetLoanPlayerParentClubID (playerId) == clubId)) {
				if ((Player.GetRating (playerId) != Player.GetRating (playerId, datePrevDay)) && tp.youthAcademyBoosts.Sum () > 0) { 
					TrainingAttrOpts.date = date;
					// The same options object is reused, so its date is set right before each
					// call. Today's attributes are computed first, then the previous day's, both
					// with youth boosts and player training off.
					PlayerAttributes attr = Attributes.SetAttributesForPlayer (playerId, TrainingAttrOpts);
					TrainingAttrOpts.date = datePrevDay;
					PlayerAttributes attrDayBefore = Attributes.SetAttributesForPlayer (playerId, TrainingAttrOpts);
					for (int i = 0; i < attr.attrsDisplay.Length; i++) {
						int tAttrDiff = (int)attr.attrsDisplay [i] - attrDayBefore.attrsDisplay [i];
						if (tAttrDiff > 0) {
							if (tp.youthAcademyBoosts [i] > 0 ) {
								// Each attribute that rose spends that much of its boost, never
								// going below zero. A boost of 3 with a rise of 2 leaves 1; a
								// boost of 1 with a rise of 2 leaves 0.
								tp.youthAcademyBoosts [i] -= tAttrDiff > tp.youthAcademyBoosts [i] ? tp.youthAcademyBoosts [i] : tAttrDiff;
							}
						}
					}
				}
			}
			else if (date.Month % 6 == 1 && date.Day == 1) {
				// every 6 months remove 1 boost from all not managed club players regardless of if player changing ratings
				for (int i = 0; i < tp.youthAcademyBoosts.Length; i++) {
					// This branch runs on the first of January and July, since only months 1 and 7
					// leave a remainder of 1 when divided by 6.
					if(tp.youthAcademyBoosts[i] > 0) {
						tp.youthAcademyBoosts[i]--;
					}
				}
			}
		}
	}

	public static void Process ()
	{
		// Requests are created and filled only on day 15, while the boost wear-down below runs on
		// every call.
		if (Game.instance.CurrentDate.Day == 15) {
			YouthAcademy academyInstance = YouthAcademy.GetInstance ();
			academyInstance.CalculateYouthPlayerRequirements ();
			academyInstance.ProcessRequiredYouthPlayers ();

			// Check size of squad
			int clubId = Game.instance.ManagedClub [0].ClubID;
			int clubPlayers = Club.GetNumPlayers (clubId);

			// If 100 or more then user should get a warning
			if (clubPlayers >= 100)
				Messages.Add (245, new object[] {}); 
		}

		YouthAcademy.ProcessAttributeBoosts ();
	}

	/// <summary>
	/// Lazily creates one shared instance. The band table set by SetPotentialRatingBands lives on
	/// it and carries over between calls.
	/// </summary>
	public static YouthAcademy GetInstance() {
		if (_instance != null)
			return _instance;
		return _instance = new YouthAcademy ();
	}
}
