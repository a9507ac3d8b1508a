/*
 * Counts the game's active players by basic position, youth age group and potential-rating band,
 * recording how many come from each country data id. Init captures the player base once into the
 * original profiles and summary, orders each cell's nationalities by count, and turns the all-ages
 * cells into {nationality, count} weight lists. FillRespawnProfile later rebuilds only the current
 * profiles and summary, at most once per game date. FillSummaryForRequiredRespawns compares the
 * current youth counts with the original ones and stores each shortfall in diffsummary, which
 * CheckSummaryForRequiredRespawns then reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PlayerRespawnProfile {
	
	/// <summary>
	/// Age categories index the profiles' second dimension; U18 and U21 also index the summaries'
	/// second dimension, which holds only the two youth categories, while ALL exists only in the
	/// profiles.
	/// </summary>
	public const int CONST_AGECAT_U18       =0;
	public const int CONST_AGECAT_U21       =1;
	public const int CONST_AGECAT_ALL       =2;
	
	public const int CONST_NUM_AGE_CATEGORIES=3;
	
	public const int CONST_NUM_YOUTH_AGE_CATEGORIES=2;

	/// <summary>
	/// Bands of potential rating; band 0 also takes every rating below 70, including those under
	/// 60, because GetRespawnProfileRatingBrand falls through to it.
	/// </summary>
	public const int CONST_NUM_RATING_BANDINGS      =6;
	public const int CONST_RATING_BANDING_60_69     =0;
	public const int CONST_RATING_BANDING_70_79     =1;
	public const int CONST_RATING_BANDING_80_84     =2;
	public const int CONST_RATING_BANDING_85_89     =3;
	public const int CONST_RATING_BANDING_90_94     =4;
	public const int CONST_RATING_BANDING_95_99     =5;

	/// <summary>
	/// Set by Init and ReInit; while it is false, a refill through the public FillRespawnProfile
	/// rebuilds the nationality chances before counting.
	/// </summary>
	private bool isInitialised=false;
	/// <summary>
	/// Game date of the last refill; MinValue lets the first fill go ahead.
	/// </summary>
	public DateTime lastupdate=DateTime.MinValue;

	/// <summary>
	/// Summaries are counts indexed [band, youth age category]: orig comes from Init, curr from
	/// every refill, and diff is the shortfall set by FillSummaryForRequiredRespawns.
	/// </summary>
	public int[,] origsummary;
	public int[,] currsummary;
	public int[,] diffsummary;

	/// <summary>
	/// Profiles are indexed [basic position 0-3 as Helpers.GetPlayerBasicPosition returns it, age
	/// category, band]; each cell counts players per country data id.
	/// </summary>
	public PlayerNationalityProfile[,,] origprofile;
	public PlayerNationalityProfile[,,] currprofile;

	/// <summary>
	/// Ids of the popular countries plus id 2, ordered by player count with the largest first; set
	/// by Init.
	/// </summary>
	public List<int> orderedAssociationIds = new List<int>();
	public int lastassocrespawn           = -1;

	/// <summary>
	/// Weight lists indexed [basic position, band], built from the original all-ages cells.
	/// </summary>
	public PlayerNationalityChance[,] nationalitychance;

	/// <summary>
	/// The next player id the game would hand out at the moment Init ran.
	/// </summary>
	public int firstRespawnPlayerId;

	// Constructor
	public PlayerRespawnProfile() {
		lastupdate=DateTime.MinValue;

		// The first dimension of 4 holds goalkeeper, defender, midfielder and forward.
		origprofile=new PlayerNationalityProfile[ 4, CONST_NUM_AGE_CATEGORIES, CONST_NUM_RATING_BANDINGS ];
		currprofile=new PlayerNationalityProfile[ 4, CONST_NUM_AGE_CATEGORIES, CONST_NUM_RATING_BANDINGS ];
		for(int i=0;i<4;++i) {
			for(int j=0;j<CONST_NUM_AGE_CATEGORIES;++j) {
				for(int k=0;k<CONST_NUM_RATING_BANDINGS;++k) {
					origprofile[i,j,k]=new PlayerNationalityProfile();
					currprofile[i,j,k]=new PlayerNationalityProfile();
				}
			}
		}

		// Band comes first here, the reverse of the profiles' age-then-band order.
		origsummary=new int[CONST_NUM_RATING_BANDINGS,CONST_NUM_YOUTH_AGE_CATEGORIES];	// [brand,age] 
		currsummary=new int[CONST_NUM_RATING_BANDINGS,CONST_NUM_YOUTH_AGE_CATEGORIES];	// [brand,age]
		diffsummary=new int[CONST_NUM_RATING_BANDINGS,CONST_NUM_YOUTH_AGE_CATEGORIES];	// [brand, age]

		orderedAssociationIds = new List<int>();

		lastassocrespawn      = -1;

		// Every cell is constructed, so RespawnProfileSetNationalityChance can call Add on it
		// directly.
		nationalitychance = Helpers.Initialize2DArray<PlayerNationalityChance>(4, CONST_NUM_RATING_BANDINGS);
	}

	public void Init() {
		firstRespawnPlayerId = Game.instance.g_PlayerData_NextPlayerID;

		// create a list to share info about those associations with the most popular players of our 
		// more popular players
		List<int[]> assocplayers                              = GetAssociationsPlayerCount();
		// Sorts by player count, largest first: {5,300} and {2,120} put id 5 before id 2.
		assocplayers.Sort( delegate(int[] p1, int[] p2) { return p2[1]-p1[1]; } );
		orderedAssociationIds = new List<int>();
		for(int i=0;i<assocplayers.Count;++i) {
			orderedAssociationIds.Add( assocplayers[i][0] );
		}

		// The order matters: the fill with true sets the original profiles, the ordering builds
		// each cell's nationalityList from those counts, and the chance lists read that
		// nationalityList.
		FillRespawnProfile(true);
		RespawnProfileOrderNationalitiesByQuantity();
		RespawnProfileSetNationalityChance();
		isInitialised=true;
	}

	/// <summary>
	/// Rebuilds only the chance lists from the stored original profiles, appending to whatever they
	/// already hold; it neither refills nor reorders the profiles.
	/// </summary>
	public void ReInit() {
		RespawnProfileSetNationalityChance();
		isInitialised=true;
	}

	/// <summary>
	/// The public refill leaves the original profiles and summary untouched.
	/// </summary>
	public void FillRespawnProfile() {
		FillRespawnProfile(false);
    }

	private void FillRespawnProfile(bool setOriginalRatings) {

		// no need to update if last update after last player change date (i.e. player removed or added)
		if (Game.instance.CurrentDate <= lastupdate) return;
		
		// Only the public path runs this check; Init passes true and sets isInitialised itself
		// afterwards.
		if (!isInitialised && !setOriginalRatings) ReInit();
		
		// The current counts are zeroed first so that repeated refills don't add up.
		ResetRespawnProfile();
		
		lastupdate = Game.instance.CurrentDate;
		
		Dictionary<int, PlayerData> players = Game.instance.g_PlayerData;
		foreach (KeyValuePair<int, PlayerData> kvp in players)
		{
			int playerID = kvp.Key;
			// Retired players aren't counted.
			if (!players.ContainsKey(playerID) || PlayerData.GetRetired(playerID)) continue;
			int age             = Player.GetAge(playerID);
			int countrydataid   = PlayerData.GetCountryDataID(playerID);
			int rating          = PlayerData.GetPotential(playerID);	// getpotential better than getoverall as well as location, there's every chance of getting someone good.

			// preferred position *always* used now, if none then position is used
			int position        = PlayerData.GetPreferredPosition( playerID );
			// A preferred position of 0 means none is set, so the player's own position mask is
			// used.
			if (position==0) position = PlayerData.GetPosition( playerID );

			// add to overall summary first which gets percentages for overall - this needs to be kept separate as we're trying to keep
			// the profiles by position to a balanced set. 
			if (setOriginalRatings) {
				// Only Init's fill reaches here, so the original snapshot is taken once.
				RespawnProfileAddPlayer( origprofile, position, age, rating, countrydataid );
				RespawnProfileAddPlayerSummary( origsummary, age, rating );
			}
			RespawnProfileAddPlayer( currprofile, position, age, rating, countrydataid);
			RespawnProfileAddPlayerSummary( currsummary, age, rating );
		}
	}

	/// <summary>
	/// Zeroes the counts in the current profiles but keeps their keys; the keys are copied into a
	/// list first so the values can be set without enumerating the dictionary they change.
	/// </summary>
	public void ResetRespawnProfile() {
		Dictionary<int,int> nat;
		List<int> keys;

		for(int i=0;i<4;++i) {
			for(int j=0;j<CONST_NUM_AGE_CATEGORIES;++j) {
				for(int k=0;k<CONST_NUM_RATING_BANDINGS;++k) {
					PlayerNationalityProfile prof=currprofile[i,j,k];
					nat= prof.nationalityCount;
					
					keys = new List<int>(nat.Keys);
					for(int z=0; z<keys.Count;++z)
						nat[keys[z]] = 0;

					// The current cells get an empty ordered list; only the original profiles'
					// lists are filled by the ordering step.
					prof.nationalityList = new List<int>();
				}
			}
		}

		// Only the current summary is cleared; the original stays as the reference point.
		for(int k=0;k<CONST_NUM_RATING_BANDINGS;++k) {
			currsummary[k,CONST_AGECAT_U18]=0;
			currsummary[k,CONST_AGECAT_U21]=0;
		}
	}

	public void RespawnProfileSetNationalityChance() {
		PlayerNationalityProfile[,,] _finalprofile = this.origprofile;
		PlayerNationalityChance[,] nationalitychance = this.nationalitychance;
		for(int position=0;position<4;++position) {
			for(int specificrg=0; specificrg < CONST_NUM_RATING_BANDINGS; specificrg++)
			{
				// Only the all-ages cells are read, so the weights cover players of every age.
				int num = _finalprofile[position, CONST_AGECAT_ALL, specificrg].nationalityList.Count;
				for(int i = 0; i< num;++i) {
					int key = _finalprofile[position, CONST_AGECAT_ALL, specificrg].nationalityList[i];
					int val = _finalprofile[position, CONST_AGECAT_ALL, specificrg].nationalityCount[key];
					// Each entry is {country data id, count} in nationalityList order, the {value,
					// weight} pair form that Helpers.WeightedRand reads; counts of 12 and 3 give
					// that country weights of 12 and 3.
					nationalitychance[position, specificrg].Add(new int[]{key, val});
				}
			}
		}
	}

	public void RespawnProfileOrderNationalitiesByQuantity() {
		PlayerNationalityProfile[,,] _finalprofile = this.origprofile;
		for(int i = 0; i < 4; ++i)
		{
			for(int j = 0; j < CONST_NUM_AGE_CATEGORIES; ++j)
			{
				for(int k = 0; k < CONST_NUM_RATING_BANDINGS; ++k)
				{		
					Dictionary<int, int> nat = _finalprofile[i, j, k].nationalityCount;
					List<int> natlist = _finalprofile[i, j, k].nationalityList;
			
					List<int[]> tempNationalityList = new List<int[]>();

					foreach(KeyValuePair<int, int> kvp in nat)
					{
						tempNationalityList.Add(new int[] { kvp.Key, kvp.Value });
					}

					// Largest count first; List.Sort is unstable, so nationalities with equal
					// counts may come out in any order.
					tempNationalityList.Sort(delegate(int[] p1, int[] p2) { return p2[1] - p1[1]; });
					
					for(int l = 0; l<tempNationalityList.Count; ++l)
					{
						natlist.Add(tempNationalityList[l][0]);
					}
				}
			}
		}
	}

	/// <summary>
	/// Each player is counted twice: in the youth age cell when aged 21 or under, and always in the
	/// ALL cell. A 19-year-old midfielder with potential 83 adds 1 to [2, U21, band 2] and 1 to [2,
	/// ALL, band 2].
	/// </summary>
	public void RespawnProfileAddPlayer(PlayerNationalityProfile[,,] profile, int position, int age, int rating, int countrydataid) {
		PlayerNationalityProfile prof;
		Dictionary<int,int> nat;
		int posbasic = Helpers.GetPlayerBasicPosition( position );
		int agecat       = GetRespawnProfileAgeCategory(age);
		int ratingbanding   = GetRespawnProfileRatingBrand(rating);

		if(agecat != -1) {
			prof=profile[posbasic,agecat,ratingbanding];
			nat=prof.nationalityCount;
			if (!nat.ContainsKey(countrydataid)) {
				nat[countrydataid]=1;
			} else {
				nat[countrydataid]++;
			}	
		}

		prof=profile[posbasic,CONST_AGECAT_ALL,ratingbanding];
		nat=prof.nationalityCount;
		if (!nat.ContainsKey(countrydataid)) {
			nat[countrydataid]=1;
		} else {
			nat[countrydataid]++;
		}	
	}

	/// <summary>
	/// Players over 21 get age category -1 and are left out of the summary.
	/// </summary>
	public void RespawnProfileAddPlayerSummary(int[,] profile, int age, int rating) {
		int ratingbanding= GetRespawnProfileRatingBrand(rating);
		int agecat = GetRespawnProfileAgeCategory(age);
		if (agecat != -1) profile[ratingbanding,agecat]++;
	}

	/// <summary>
	/// For each youth cell with an original count, a fall to 80% or less records the shortfall.
	/// With orig 10, curr 8 gives 0.8 and diff 2, so respawns becomes true; curr 9 gives 0.9 and
	/// diff 0.
	/// </summary>
	public bool FillSummaryForRequiredRespawns() {
		bool respawns=false;
		for(int i=0;i<CONST_NUM_RATING_BANDINGS;++i) {
			for(int j=0;j<CONST_NUM_YOUTH_AGE_CATEGORIES;++j) {
				// Cells with an original count of 0 are skipped, which also keeps the division
				// from dividing by zero.
				if (origsummary[i,j]>0 && (double)currsummary[i,j]/(double)origsummary[i,j]<=0.8) {
					diffsummary[i,j]=origsummary[i,j]-currsummary[i,j];
					respawns=true;
				} else {
					diffsummary[i,j]=0;
				}
			}
		}
		return respawns;
	}

	/// <summary>
	/// Reads diffsummary as the last FillSummaryForRequiredRespawns left it, so that method has to
	/// run first; true as soon as any band shows a youth shortfall.
	/// </summary>
	public bool CheckSummaryForRequiredRespawns() {
		bool respawns=false;
		for(int i=0;i<CONST_NUM_RATING_BANDINGS;++i) {
			if (diffsummary[i,CONST_AGECAT_U18]>0 || diffsummary[i,CONST_AGECAT_U21]>0) {
				respawns=true;
				break;
			}
		}
		return respawns;
	}
	
	/// <summary>
	/// Ages up to 18 are U18, 19 to 21 are U21, and older players get -1.
	/// </summary>
	public static int GetRespawnProfileAgeCategory( int age ) {
		if( age <= 18 )
			return CONST_AGECAT_U18;
		if( age <= 21 )
			return CONST_AGECAT_U21;
		return -1;
	}

	public static int GetRespawnProfileRatingBrand(int rating) {
		if (rating>=95) return PlayerRespawnProfile.CONST_RATING_BANDING_95_99;
		if (rating>=90) return PlayerRespawnProfile.CONST_RATING_BANDING_90_94;
		if (rating>=85) return PlayerRespawnProfile.CONST_RATING_BANDING_85_89;
		if (rating>=80) return PlayerRespawnProfile.CONST_RATING_BANDING_80_84;
		if (rating>=70) return PlayerRespawnProfile.CONST_RATING_BANDING_70_79;
		return PlayerRespawnProfile.CONST_RATING_BANDING_60_69;
	}

	// countryinfo
	public static List<int[]> GetAssociationsPlayerCount() {
		// Returns {id, player count} pairs for each country flagged Popular, followed by id 2,
		// with the counts taken from Association.GetPlayerList.
		Dictionary<int, CountryData> countrydata=Game.instance.g_CountryData; 	
		List<int> natids=new List<int>();
		List<int[]> assocplayers = new List<int[]>();

		foreach(KeyValuePair<int,CountryData> kvp in countrydata) {
			if (kvp.Value.Popular) natids.Add( kvp.Key );
		}
		// Id 2 is added after the popular ones whether or not it is popular itself.
		natids.Add(2);

		for(int i=0;i<natids.Count;++i) {
			int natid                     = natids[i];
			List<int> playerlist          = Association.GetPlayerList(natid);

			assocplayers.Add( new int[] { natid, playerlist.Count }  );
		}
		
		return assocplayers;
	}

	// a faster lookup than comparing rating numbers/ranges
	public static string GetRatingBandString(int band) {
		// Any band outside 0-5 gives "Unknown".
		switch( band ) {
			case CONST_RATING_BANDING_60_69: return "[60-69]";
			case CONST_RATING_BANDING_70_79: return "[70-79]";
			case CONST_RATING_BANDING_80_84: return "[80-84]";
			case CONST_RATING_BANDING_85_89: return "[85-89]";
			case CONST_RATING_BANDING_90_94: return "[90-94]";
			case CONST_RATING_BANDING_95_99: return "[95-99]";
			default: return "Unknown";
		}
	}
}

[System.Serializable]
public class PlayerNationalityProfile {
	/// <summary>
	/// Player count per country data id.
	/// </summary>
	public Dictionary<int,int> nationalityCount = new Dictionary<int,int>();
	/// <summary>
	/// Country data ids ordered by count, filled only by
	/// RespawnProfileOrderNationalitiesByQuantity.
	/// </summary>
	public List<int> nationalityList = new List<int>();
}

[System.Serializable]
public class PlayerNationalityChance
{
	/// <summary>
	/// Holds {country data id, weight} pairs; Get returns this list itself, so a caller that
	/// changes it changes the stored weights.
	/// </summary>
	public List<int[]> list;
	public PlayerNationalityChance()
	{
		list = new List<int[]>();
	}

	public void Add(int[]val)
	{
		list.Add(val);
	}

	public List<int[]> Get()
	{
		return list;
	}
}
