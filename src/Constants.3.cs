using System;
using System.Collections.Generic;
using UnityEngine;
using Date = SerializableDateTime;

public static partial class Constants
{
	//#################################################################
	//##
	//##                        Startup 
	//##
	//#################################################################

	public static Dictionary<string,string> AVAILABLE_LANGUAGES = new Dictionary<string, string>{
		{"en_EN", "English"},
		{"es_ES", "Español"},
		{"fr_FR", "Français"},
		{"de_DE", "Deutsch"},
		{"it_IT", "Italiano"},
		{"nl_NL", "Nederlands"},
		{"pt_PT", "Português"},
		{"tr_TR", "Türkçe"} 
	};

	/// <summary>
	/// Account ids matched against this list. 8071005 appears twice, so a membership test is
	/// unaffected but a count of entries is one higher than the number of distinct ids.
	/// </summary>
	public static int[] STAFF_IDS = { 2, 3, 4, 8, 9, 16, 41, 261, 43808, 49051, 50659, 8071005, 430237, 520502, 654661, 1444089, 2150248, 2596984, 2933715, 3034117, 3370947, 3373068, 4618999, 4759491, 4884559, 1393808, 7355409, 8730415, 8071005, 8169915, 3062483, 9308449, 9343493, 9343429,9333467,9343352,864894,7487147,10576938,11669059,14156855,10546407};


	//#################################################################
	//##
	//##                        MANAGER
	//##
	//#################################################################
	/// Managers

	public static int[] CONST_MANAGER_LEVEL_POINTS = { 0, 100, 300, 400, 600, 1000, 2000, 3500, 6000, 10000};

	/// <summary>
	/// Rewards handed out on reaching a manager level, keyed by level 1 to 10, one key for each
	/// entry of CONST_MANAGER_LEVEL_POINTS. Every Cash value is zero, so a level-up pays club
	/// points only, for example 10 at level 1 and 4 at level 2. A lookup for a level above 10 has
	/// no key here.
	/// </summary>
	public static Dictionary<int, ManagerLevelReward> CONST_MANAGER_LEVEL_REWARDS = new Dictionary<int, ManagerLevelReward> () {
		{ 1, new ManagerLevelReward {ClubPoints = 10, Cash = 0}},
		{ 2, new ManagerLevelReward {ClubPoints = 4, Cash = 0}},
		{ 3, new ManagerLevelReward {ClubPoints = 6, Cash = 0}},
		{ 4, new ManagerLevelReward {ClubPoints = 8, Cash = 0}},
		{ 5, new ManagerLevelReward {ClubPoints = 10, Cash = 0}},
		{ 6, new ManagerLevelReward {ClubPoints = 12, Cash = 0}},
		{ 7, new ManagerLevelReward {ClubPoints = 14, Cash = 0}},
		{ 8, new ManagerLevelReward {ClubPoints = 16, Cash = 0}},
		{ 9, new ManagerLevelReward {ClubPoints = 18, Cash = 0}},
		{ 10, new ManagerLevelReward {ClubPoints = 20, Cash = 0}},
	};

	/// <summary>
	/// A fixed award for a match win. ReasonTextKey is a localisation key shown as the reason, and
	/// ManagerPoints adds to the running total compared against CONST_MANAGER_LEVEL_POINTS.
	/// </summary>
	public static ManagerPointAward CONST_MANAGER_REWARD_WIN_MATCH = new ManagerPointAward { ReasonTextKey = "won-game", ManagerPoints = 50};
	/// <summary>
	/// A trophy is worth 100 manager points, twice a match win. The reason key reuses
	/// "CompetitionWinners" rather than a key of the "won-..." form.
	/// </summary>
	public static ManagerPointAward CONST_MANAGER_REWARD_WON_TROPHY = new ManagerPointAward { ReasonTextKey = "CompetitionWinners", ManagerPoints = 100};


	//#################################################################
	//##
	//##                        FIXTURE
	//##
	//#################################################################


	//Match Preview
	// What hours of the day are alloed for fixtures
	public static int[] CONST_FIXTURE_HOURS = { 12, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24 };
	/// <summary>
	/// One prize per entry, four entries of 10,000,000 each. The count lines up with the four
	/// ContinentalCup ids 0 to 3 in CUP_DATA_ID_MAP, so adding a continental cup there means adding
	/// a prize here.
	/// </summary>
	public static int[] CONST_CONTINENTAL_CUP_PRIZE_MONEY = {10000000,10000000,10000000,10000000};

	//#################################################################
	//##
	//##                         ALLOCATION GAME
	//##
	//#################################################################


	// Starting Allocation
	public static string[] CONST_RATING_BANDING_NAMES = { "60-69", "70-79", "80-84", "85-89", "90-94", "95-99"};

	/// <summary>
	/// Keys are potential ratings and values are counts in the starting allocation, rising as the
	/// rating falls. Several keys and one value are named constants from other parts of Constants
	/// and read as numbers here. Changing one of those constants moves this table too, and two keys
	/// resolving to the same number would throw when the class is first used.
	/// </summary>
	public static Dictionary<int, int> CONST_POTENTIAL_RATING_ALLOCATION_GUIDE = new Dictionary<int, int>{
		{CONST_PLAYER_MAX_RATING,    0},
		{98,    0},
		{97,    1},
		{96,    1},
		{95,    2},
		{94,    3},
		{93,    3},
		{CONST_TRANSFER_UNMANAGED_BID_RATING_THRESHOLD,    7},
		{91,    14},
		{CONST_FACILITY_TRAINING_GROUND_PHYSICAL_BOOST,    21},
		{89,    38},
		{CONST_FACILITY_SCOUTING_NETWORK_ATTRIBUTES_SELECTIONS,    CONST_FACILITY_STADIUM_CORPORATE_HOSPITALITY},
		{87,    87},
		{CONST_FACILITY_SCOUTING_NETWORK_EXTRA_RESULTS,    CONST_MESSAGE_TYPE_FRIENDLY_ARRANGED},
		{CONST_FACILITY_SCOUTING_NETWORK_ABILITY_JUDGER,    142}
	};

	// Extra Cup Country Codes
	public static List<String> CONST_EXTRA_CUP_COUNTRY_CODES = new List<String>{"ENG","FRA","SCO","POR"};

	/// <summary>
	/// Facility upgrade trees keyed by facility id (1, 2, 0 and 4, not in numeric order). Each tree
	/// holds branches of unlockables, and each unlockable's first argument is its id. Many ids come
	/// from named constants that other tables in this class also use as plain numbers, so
	/// renumbering one changes those tables as well. All sprites load through Resources.Load while
	/// the static fields initialise, so this runs on first access to Constants, and a missing asset
	/// path gives a null sprite rather than an error.
	/// </summary>
	public static Dictionary<int, FacilityTree> CONST_FACILITY_TECH_TREES = new Dictionary<int, FacilityTree> () {
		{ 1, new FacilityTree (new List<FacilityBranch> {
				new FacilityBranch ("potential-rating",new List<FacilityUnlockable> {
					new FacilityUnlockable(38,1,"academy-network", "academy-network-desc",1,2,new List<FacilityBenefit>{new FacilityBenefit("academy-network-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/youth/academynetwork")),
					new FacilityUnlockable(39,2,"academy-position-gk","academy-position-gk-desc",1,5,new List<FacilityBenefit>{new FacilityBenefit("academy-position-gk-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/youth/gkcoach")),
					new FacilityUnlockable(40,2,"academy-position-d","academy-position-d-desc",1,5,new List<FacilityBenefit>{new FacilityBenefit("academy-position-d-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/youth/defendspecial")),
					new FacilityUnlockable(41,2,"academy-position-m","academy-position-m-desc",1,5,new List<FacilityBenefit>{new FacilityBenefit("academy-position-m-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/youth/midcoach")),
					new FacilityUnlockable(42,2,"academy-position-a","academy-position-a-desc",1,5,new List<FacilityBenefit>{new FacilityBenefit("academy-position-a-benefit-1")}, Resources.Load<Sprite>("TechTrees/youth/strikerspecial")),
					new FacilityUnlockable(43,3,"academy-potential-player","academy-potential-player-desc",10,1,new List<FacilityBenefit>{new FacilityBenefit("academy-potential-player-benefit-1a",1)}, Resources.Load<Sprite>("TechTrees/youth/starplayer"))
				}),
				new FacilityBranch ("starting-attributes",new List<FacilityUnlockable> {
					new FacilityUnlockable(44,1,"academy-size","academy-size-desc",1,2,new List<FacilityBenefit>{new FacilityBenefit("academy-size-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/youth/academysize")),
					new FacilityUnlockable(45,2,"academy-technical-specialist","academy-technical-specialist-desc",1,5,new List<FacilityBenefit>{new FacilityBenefit("academy-technical-specialist-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/youth/technicalspecialist")),
					new FacilityUnlockable(46,2,"academy-physical-specialist","academy-physical-specialist-desc",1,5,new List<FacilityBenefit>{new FacilityBenefit("academy-physical-specialist-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/youth/physicalspecialist")),
					new FacilityUnlockable(47,2,"academy-mentality-specialist","academy-mentality-specialist-desc",1,5,new List<FacilityBenefit>{new FacilityBenefit("academy-mentality-specialist-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/youth/mentalspecial")),
					new FacilityUnlockable(48,3,"academy-youth-boost","academy-youth-boost-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("academy-youth-boost-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/youth/contractnegotiate"))
				})
			}) },
		{ 2, new FacilityTree (new List<FacilityBranch> {
				new FacilityBranch ("attacking",new List<FacilityUnlockable> {
					new FacilityUnlockable(2,1,"set-pieces","set-pieces-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("training-drill-benefit-desc","set-pieces"),new FacilityBenefit("training-benefit","attr-penalties"),new FacilityBenefit("training-benefit","attr-freekicks"),new FacilityBenefit("training-benefit","attr-corners")}, Resources.Load<Sprite>("TechTrees/Training/setpiece")),
					new FacilityUnlockable(3,2,"technical-training","technical-training-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("training-drill-benefit-desc","technical-training"),new FacilityBenefit("training-benefit","attr-control"),new FacilityBenefit("training-benefit","attr-creativity")}, Resources.Load<Sprite>("TechTrees/Training/technical")),
					new FacilityUnlockable(4,3,"shooting","shooting-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("training-drill-benefit-desc","shooting"),new FacilityBenefit("training-benefit","attr-finishing"),new FacilityBenefit("training-benefit","attr-longshots"),new FacilityBenefit("training-benefit","attr-composure")}, Resources.Load<Sprite>("TechTrees/Training/shooting")),
					new FacilityUnlockable(5,3,"passing","passing-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("training-drill-benefit-desc","passing"),new FacilityBenefit("training-benefit","attr-crossing"),new FacilityBenefit("training-benefit","attr-passing"),new FacilityBenefit("training-benefit","attr-longPassing")}, Resources.Load<Sprite>("TechTrees/Training/passing")),
					new FacilityUnlockable(6,3,"dribbling","dribbling-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("training-drill-benefit-desc","dribbling"),new FacilityBenefit("training-benefit","attr-movement"),new FacilityBenefit("training-benefit","attr-dribbling"),new FacilityBenefit("training-benefit","attr-flair"), new FacilityBenefit("training-benefit","attr-pace")}, Resources.Load<Sprite>("TechTrees/Training/dribbling")),
					new FacilityUnlockable(7,4,"attacking-boost","attacking-boost-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("training-boost-benefit-desc","attacking")}, Resources.Load<Sprite>("TechTrees/Training/bestattack"))
				}),
				new FacilityBranch ("defending",new List<FacilityUnlockable> {
					new FacilityUnlockable(8,1,"positioning","positioning-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("training-drill-benefit-desc","positioning"),new FacilityBenefit("training-benefit","attr-positioning")}, Resources.Load<Sprite>("TechTrees/Training/positioning")),
					new FacilityUnlockable(9,2,"tackling","tackling-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("training-drill-benefit-desc","tackling"),new FacilityBenefit("training-benefit","attr-tackling"),new FacilityBenefit("training-benefit","attr-aggression")}, Resources.Load<Sprite>("TechTrees/Training/tackling")),
					new FacilityUnlockable(10,3,"art-of-defending","art-of-defending-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("training-drill-benefit-desc","art-of-defending"),new FacilityBenefit("training-benefit","attr-marking"),new FacilityBenefit("training-benefit","attr-composure"),new FacilityBenefit("training-benefit","attr-concentration")}, Resources.Load<Sprite>("TechTrees/Training/artofdefending")),
					new FacilityUnlockable(11,3,"defending-characteristics","defending-characteristics-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("training-drill-benefit-desc","defending-characteristics"),new FacilityBenefit("training-benefit","attr-positioning"),new FacilityBenefit("training-benefit","attr-aerialAbility"),new FacilityBenefit("training-benefit","attr-strength")}, Resources.Load<Sprite>("TechTrees/Training/defendingcharacteristics")),
					new FacilityUnlockable(12,3,"advanced-goalkeeping","advanced-goalkeeping-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("training-drill-benefit-desc","advanced-goalkeeping"),new FacilityBenefit("training-benefit","attr-commandOfArea"),new FacilityBenefit("training-benefit","attr-oneOnOnes"), new FacilityBenefit("training-benefit","attr-distribution"),new FacilityBenefit("training-benefit","attr-shotStopping")}, Resources.Load<Sprite>("TechTrees/Training/goalkeeping")),
					new FacilityUnlockable(13,4,"defending-boost","defending-boost-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("training-boost-benefit-desc","defending")}, Resources.Load<Sprite>("TechTrees/Training/bestdefending"))
				}),
				new FacilityBranch ("physical",new List<FacilityUnlockable> {
					new FacilityUnlockable(14,1,"laps-of-the-pitch","laps-of-the-pitch-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("training-drill-benefit-desc","laps-of-the-pitch"),new FacilityBenefit("training-benefit","attr-stamina")}, Resources.Load<Sprite>("TechTrees/Training/lapsofthepitch")),
					new FacilityUnlockable(15,2,"bleep-test","bleep-test-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("training-drill-benefit-desc","bleep-test"),new FacilityBenefit("training-benefit","attr-workrate")}, Resources.Load<Sprite>("TechTrees/Training/bleeptest")),
					new FacilityUnlockable(16,3,"weights","weights-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("training-drill-benefit-desc","weights"),new FacilityBenefit("training-benefit","attr-strength")}, Resources.Load<Sprite>("TechTrees/Training/weights")),
					new FacilityUnlockable(17,3,"jumping","jumping-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("training-drill-benefit-desc","jumping"),new FacilityBenefit("training-benefit","attr-aerialAbility")}, Resources.Load<Sprite>("TechTrees/Training/jumping")),
					new FacilityUnlockable(18,3,"shuttle-runs","shuttle-runs-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("training-drill-benefit-desc","shuttle-runs"),new FacilityBenefit("training-benefit","attr-pace")}, Resources.Load<Sprite>("TechTrees/Training/shuttleruns")),
					new FacilityUnlockable(CONST_FACILITY_TRAINING_GROUND_PHYSICAL_BOOST,4,"physical-boost","physical-boost-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("training-boost-benefit-desc","physical-boost")}, Resources.Load<Sprite>("TechTrees/Training/bestfitness"))
				})
			}) },
		{ 0, new FacilityTree (new List<FacilityBranch> {
				new FacilityBranch ("revenue",new List<FacilityUnlockable> {
					new FacilityUnlockable(CONST_FACILITY_STADIUM_CLUB_SHOP,1,"stadium-club-shop","stadium-club-shop-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("stadium-club-shop-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/stadium/clubshop")),
					new FacilityUnlockable(CONST_FACILITY_STADIUM_FRANCHISING,2,"stadium-franchising","stadium-franchising-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("stadium-franchising-benefit-1",1),new FacilityBenefit("stadium-franchising-benefit-2",1)}, Resources.Load<Sprite>("TechTrees/stadium/franchising")),
					new FacilityUnlockable(CONST_FACILITY_STADIUM_HOSPITALITY,2,"stadium-hospitality","stadium-hospitality-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("stadium-hospitality-benefit-1",1),new FacilityBenefit("stadium-hospitality-benefit-2",1)}, Resources.Load<Sprite>("TechTrees/stadium/hospitality")),
					new FacilityUnlockable(CONST_FACILITY_STADIUM_CLUB_CHANNEL,3,"stadium-club-channel","stadium-club-channel-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("stadium-club-channel-benefit-1",1),new FacilityBenefit("stadium-club-channel-benefit-2",1)}, Resources.Load<Sprite>("TechTrees/stadium/clubchannel")),
					new FacilityUnlockable(CONST_FACILITY_STADIUM_CORPORATE_HOSPITALITY,3,"stadium-corporate-hospitality","stadium-corporate-hospitality-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("stadium-corporate-hospitality-benefit-1",1),new FacilityBenefit("stadium-corporate-hospitality-benefit-2",1),new FacilityBenefit("stadium-corporate-hospitality-benefit-3",1)}, Resources.Load<Sprite>("TechTrees/stadium/corporatehosp")),
					new FacilityUnlockable(60,4,"stadium-global-branding","stadium-global-branding-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("stadium-global-branding-benefit-1",1),new FacilityBenefit("stadium-global-branding-benefit-2",1)}, Resources.Load<Sprite>("TechTrees/stadium/global"))
				}),
				new FacilityBranch ("maintenance",new List<FacilityUnlockable> {
					new FacilityUnlockable(CONST_FACILITY_STADIUM_REDEVELOPMENT,1,"stadium-redevelopment","stadium-redevelopment-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("build-time",10)}, Resources.Load<Sprite>("TechTrees/stadium/redevelopment")),
					new FacilityUnlockable(CONST_FACILITY_STADIUM_MEDICAL_CENTRE,2,"stadium-medical-centre","stadium-medical-centre-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("stadium-medical-centre-benefit-1",1),new FacilityBenefit("stadium-medical-centre-benefit-2",1)}, Resources.Load<Sprite>("TechTrees/stadium/med")),
					new FacilityUnlockable(CONST_FACILITY_STADIUM_ACCESSIBILITY,2,"stadium-accessibility","stadium-accessibility-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("stadium-accessibility-benefit-1",1),new FacilityBenefit("stadium-accessibility-benefit-2",1)}, Resources.Load<Sprite>("TechTrees/stadium/access")),
					new FacilityUnlockable(CONST_FACILITY_STADIUM_ADVANCED_MEDICAL_CENTRE,3,"stadium-advanced-medical-centre","stadium-advanced-medical-centre-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("stadium-advanced-medical-centre-benefit-1",1),new FacilityBenefit("stadium-advanced-medical-centre-benefit-2",1)}, Resources.Load<Sprite>("TechTrees/stadium/advancedmed")),
					new FacilityUnlockable(CONST_FACILITY_STADIUM_GROUNDSMAN,3,"stadium-groundsman","stadium-groundsman-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("stadium-groundsman-benefit-1",1),new FacilityBenefit("stadium-groundsman-benefit-2",1)}, Resources.Load<Sprite>("TechTrees/stadium/groundskeeper")),
					new FacilityUnlockable(66,4,"stadium-modernisation","stadium-modernisation-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("stadium-modernisation-benefit-1",1),new FacilityBenefit("stadium-modernisation-benefit-2",1)}, Resources.Load<Sprite>("TechTrees/stadium/modernisation"))
				}),
				new FacilityBranch ("home-advantage",new List<FacilityUnlockable> {
					new FacilityUnlockable(CONST_FACILITY_STADIUM_HOME_TURF,1,"stadium-home-turf","stadium-home-turf-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("stadium-home-turf-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/stadium/hometurf")),
					new FacilityUnlockable(CONST_FACILITY_STADIUM_SUPERIOR_CHANGING_ROOM,2,"stadium-superior-changing-room","stadium-superior-changing-room-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("stadium-superior-changing-room-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/stadium/changingroom")),
					new FacilityUnlockable(CONST_FACILITY_STADIUM_12TH_MAN,2,"stadium-12th-man","stadium-12th-man-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("stadium-12th-man-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/stadium/12thman")),
					new FacilityUnlockable(CONST_FACILITY_STADIUM_FORTRESS,3,"stadium-fortress","stadium-fortress-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("stadium-fortress-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/stadium/fortress")),
					new FacilityUnlockable(CONST_FACILITY_STADIUM_WALL_OF_SOUND,3,"stadium-wall-of-sound","stadium-wall-of-sound-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("stadium-wall-of-sound-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/stadium/wallofsound")),
					new FacilityUnlockable(CONST_FACILITY_STADIUM_AWAY_DAYS,4,"stadium-away-days","stadium-away-days-desc",1,3,new List<FacilityBenefit>{new FacilityBenefit("away-game",1),new FacilityBenefit("stadium-superior-changing-room-benefit-1",1),new FacilityBenefit("stadium-12th-man-benefit-1",1),new FacilityBenefit("stadium-away-days-benefit-2",1)}, Resources.Load<Sprite>("TechTrees/stadium/awaydays"))
				})
			}) },
		{ 4, new FacilityTree (new List<FacilityBranch> {
				new FacilityBranch ("networking",new List<FacilityUnlockable> {
					new FacilityUnlockable(CONST_FACILITY_SCOUTING_NETWORK_CONTINENTAL_NETWORK,1,"scouting-continental-network","scouting-continental-network-desc",1,2,new List<FacilityBenefit>{new FacilityBenefit("scouting-continental-network-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/Scout/continentalnetwork")),
					new FacilityUnlockable(CONST_FACILITY_SCOUTING_NETWORK_SQUAD_SELECTIONS,2,"scouting-squad-selections","scouting-squad-selections-desc",1,1,new List<FacilityBenefit>{new FacilityBenefit("scouting-squad-selections-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/Scout/squadselection")),
					new FacilityUnlockable(CONST_FACILITY_SCOUTING_NETWORK_EFFICIENT,3,"scouting-efficient","scouting-efficient-desc",1,4,new List<FacilityBenefit>{new FacilityBenefit("scouting-efficient-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/Scout/efficient")),
					new FacilityUnlockable(CONST_FACILITY_SCOUTING_NETWORK_POSITION_SELECTIONS,3,"scouting-position-selections","scouting-position-selections-desc",1,2,new List<FacilityBenefit>{new FacilityBenefit("scouting-position-selections-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/Scout/positions")),
					new FacilityUnlockable(CONST_FACILITY_SCOUTING_NETWORK_ATTRIBUTES_SELECTIONS,3,"scouting-attributes-selections","scouting-attributes-selections-desc",1,2,new List<FacilityBenefit>{new FacilityBenefit("scouting-attributes-selections-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/Scout/attributes")),
					new FacilityUnlockable(80,4,"scouting-world-network","scouting-world-network-desc",10,1,new List<FacilityBenefit>{new FacilityBenefit("scouting-world-network-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/Scout/worldnetwork"))
				}),
				new FacilityBranch ("staff",new List<FacilityUnlockable> {
					new FacilityUnlockable(81,1,"scouting-report-size","scouting-report-size-desc",1,2,new List<FacilityBenefit>{new FacilityBenefit("scouting-report-size-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/Scout/reportsize")),
					new FacilityUnlockable(82,2,"scouting-number-scouts","scouting-number-scouts-desc",1,2,new List<FacilityBenefit>{new FacilityBenefit("scouting-number-scouts-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/Scout/numberscouts")),
					new FacilityUnlockable(CONST_FACILITY_SCOUTING_NETWORK_YOUTH_SPECIALIST,3,"scouting-youth-specialist","scouting-youth-specialist-desc",1,5,new List<FacilityBenefit>{new FacilityBenefit("scouting-youth-specialist-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/Scout/youth")),
					new FacilityUnlockable(CONST_FACILITY_SCOUTING_NETWORK_SENIOR_SPECIALIST,3,"scouting-senior-specialist","scouting-senior-specialist-desc",1,5,new List<FacilityBenefit>{new FacilityBenefit("scouting-senior-specialist-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/Scout/senior")),
					new FacilityUnlockable(CONST_FACILITY_SCOUTING_NETWORK_ABILITY_JUDGER,3,"scouting-ability-judger","scouting-ability-judger-desc",1,5,new List<FacilityBenefit>{new FacilityBenefit("scouting-ability-judger-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/Scout/abilityjudge")),
					new FacilityUnlockable(CONST_FACILITY_SCOUTING_NETWORK_EXTRA_RESULTS,4,"scouting-extra-results","scouting-extra-results-desc",1,2,new List<FacilityBenefit>{new FacilityBenefit("scouting-extra-results-benefit-1",1)}, Resources.Load<Sprite>("TechTrees/Scout/extraresults"))
				})
			}) }
	};


	// Random Player generator
	public static List<Dictionary<string, int[]>> CONST_RATING_DECREASE_CHANCE = new List<Dictionary<string, int[]>>
	{new Dictionary<string, int[]> {{"20", new int[] {0, 0, 0, 1}}, {"21", new int[] {0, 0, 0, 1}}, {"22", new int[] {0, 0, 0, 1}}, {"23", new int[] {0, 0, 1, 1}}, {"24", new int[] {0, 0, 1, 1}}, {"25", new int[] {0, 0, 1, 1}}, {"26", new int[] {0, 0, 1, 1}}, {"27", new int[] {0, 0, 1, 1}}, {"28", new int[] {0, 0, 1, 1}}, {"29", new int[] {0, 1, 1, 1}}, {"30", new int[] {0, 1, 1, 1}}, {"31", new int[] {0, 1, 1, 1}}, {"32", new int[] {0, 1, 1, 1}}, {"33", new int[] {0, 1, 1, 2}}, {"34", new int[] {0, 1, 1, 2}}, {"35", new int[] {0, 1, 1, 2}}, {"36", new int[] {0, 1, 1, 2}}, {"37", new int[] {0, 1, 1, 2}}, {"38", new int[] {0, 1, 1, 2}}, {"39", new int[] {0, 1, 1, 2}}, {"40", new int[] {0, 1, 1, 2}}, {"40+", new int[] {0, 1, 1, 2}}
	}, new Dictionary<string, int[]> {{"20", new int[] {0, 0, 0, 1}}, {"21", new int[] {0, 1, 1, 1}}, {"22", new int[] {0, 0, 0, 1}}, {"23", new int[] {0, 1, 1, 1}}, {"24", new int[] {0, 1, 1, 1}}, {"25", new int[] {0, 1, 1, 1}}, {"26", new int[] {0, 0, 1, 2}}, {"27", new int[] {0, 0, 1, 2}}, {"28", new int[] {0, 0, 1, 2}}, {"29", new int[] {0, 1, 1, 2}}, {"30", new int[] {0, 1, 1, 2}}, {"31", new int[] {0, 1, 1, 2}}, {"32", new int[] {0, 1, 1, 2}}, {"33", new int[] {1, 1, 1, 2}}, {"34", new int[] {1, 1, 1, 2}}, {"35", new int[] {1, 1, 1, 2}}, {"36", new int[] {1, 1, 1, 2}}, {"37", new int[] {1, 1, 1, 2}}, {"38", new int[] {1, 1, 1, 2}}, {"39", new int[] {1, 1, 1, 2}}, {"40", new int[] {1, 1, 1, 2}}, {"40+", new int[] {1, 1, 1, 2}}
	}};

	//
	//  Player Development
	//

	// Determine the age of Retirement per position
	public static Dictionary<int, PlayerRetirementData> CONST_PLAYER_RETIREMENT_DATA = new Dictionary<int, PlayerRetirementData> {
		{1, new PlayerRetirementData(33, new Dictionary<string, int[]> {{"[60-89]", new int[] {33, 42}}, {"[90-99]", new int[] {33, 42}}})},
		{10, new PlayerRetirementData(33, new Dictionary<string, int[]> {{"[60-89]", new int[] {33, 40}}, {"[90-99]", new int[] {34, 40}}})},
		{11, new PlayerRetirementData(33, new Dictionary<string, int[]> {{"[60-89]", new int[] {33, 38}}, {"[90-99]", new int[] {33, 38}}})},
		{12, new PlayerRetirementData(33, new Dictionary<string, int[]> {{"[60-89]", new int[] {33, 40}}, {"[90-99]", new int[] {33, 40}}})},
		{13, new PlayerRetirementData(33, new Dictionary<string, int[]> {{"[60-89]", new int[] {33, 40}}, {"[90-99]", new int[] {35, 40}}})},
		{14, new PlayerRetirementData(33, new Dictionary<string, int[]> {{"[60-89]", new int[] {33, 40}}, {"[90-99]", new int[] {35, 40}}})},
		{20, new PlayerRetirementData(33, new Dictionary<string, int[]> {{"[60-89]", new int[] {33, 40}}, {"[90-99]", new int[] {34, 38}}})},
		{21, new PlayerRetirementData(33, new Dictionary<string, int[]> {{"[60-89]", new int[] {33, 40}}, {"[90-99]", new int[] {34, 38}}})},
		{22, new PlayerRetirementData(35, new Dictionary<string, int[]> {{"[60-89]", new int[] {33, 38}}, {"[90-99]", new int[] {33, 38}}})},
		{23, new PlayerRetirementData(35, new Dictionary<string, int[]> {{"[60-89]", new int[] {33, 38}}, {"[90-99]", new int[] {33, 38}}})},
		{24, new PlayerRetirementData(33, new Dictionary<string, int[]> {{"[60-89]", new int[] {33, 40}}, {"[90-99]", new int[] {33, 40}}})},
		{25, new PlayerRetirementData(35, new Dictionary<string, int[]> {{"[60-89]", new int[] {34, 39}}, {"[90-99]", new int[] {35, 37}}})},
		{27, new PlayerRetirementData(35, new Dictionary<string, int[]> {{"[60-89]", new int[] {33, 38}}, {"[90-99]", new int[] {34, 37}}})},
		{28, new PlayerRetirementData(33, new Dictionary<string, int[]> {{"[60-89]", new int[] {33, 41}}, {"[90-99]", new int[] {35, 39}}})},
		{40, new PlayerRetirementData(33, new Dictionary<string, int[]> {{"[60-89]", new int[] {33, 41}}, {"[90-99]", new int[] {33, 39}}})},
		{41, new PlayerRetirementData(33, new Dictionary<string, int[]> {{"[60-89]", new int[] {33, 41}}, {"[90-99]", new int[] {33, 39}}})},
		{42, new PlayerRetirementData(35, new Dictionary<string, int[]> {{"[60-89]", new int[] {33, 38}}, {"[90-99]", new int[] {34, 37}}})},
		{43, new PlayerRetirementData(33, new Dictionary<string, int[]> {{"[60-89]", new int[] {33, 41}}, {"[90-99]", new int[] {35, 39}}})},
		{44, new PlayerRetirementData(33, new Dictionary<string, int[]> {{"[60-89]", new int[] {33, 40}}, {"[90-99]", new int[] {35, 38}}})},
	};


 
	// Attribute Development - Peak Age -> Age, weights
	public static Dictionary<int, int[][][]> CONST_PLAYER_PEAK_AGE_DATA = new Dictionary<int, int[][][]> {
		{ 1, new [] {new [] { new[] {25,11},  new[] {26,11}, new[] {27,21}, new[] {28,33}, new[] {29,43}, new[] {30,41}, new[] {31,26},new[] {32,13}}, 
						new [] { new[] {25,11},  new[] {26,11}, new[] {27,21}, new[] {28,33}, new[] {29,43}, new[] {30,41},new[] {31,26},new[] {32,13}}, 
						new [] { new[] {25,5},  new[] {26,17}, new[] {27,27}, new[] {28,31}, new[] {29,17}, new[] {30,19}, new[] {31,7},new[] {32,3}}, 
						new [] { new[] {25,9},  new[] {26,17}, new[] {27,18}, new[] {28,22}, new[] {29,32}, new[] {30,18}, new[] {31,9},new[] {32,2}}, 
						new [] { new[] {26,1}, new[] {27,1}, new[] {28,3}, new[] {29,4},new[] {30,3}, new[] {31,3},new[] {32,1}}, 
						new [] { new[] {26,1}, new[] {27,1}, new[] {28,3}, new[] {29,4},new[] {30,3}, new[] {31,3},new[] {32,1}}, } 
		},
		{ 10, new [] {new [] { new[] {25,9},  new[] {26,16}, new[] {27,26}, new[] {28,27}, new[] {29,44}, new[] {30,39}, new[] {31,8}}, 
						new [] { new[] {25,9},  new[] {26,16}, new[] {27,26}, new[] {28,27}, new[] {29,44}, new[] {30,39}, new[] {31,8}}, 
						new [] { new[] {25,16},  new[] {26,40}, new[] {27,48}, new[] {28,CONST_FACILITY_STADIUM_HOSPITALITY}, new[] {29,34}, new[] {30,27}, new[] {31,5},new[] {32,2}}, 
						new [] { new[] {24,1},  new[] {25,12}, new[] {26,23}, new[] {27,27}, new[] {28,30}, new[] {29,18}, new[] {30,14},new[] {31,2}}, 
						new [] { new[] {26,1}, new[] {27,1}, new[] {28,1}, new[] {29,4},new[] {30,5}, new[] {31,1}}, 
						new [] { new[] {26,1}, new[] {27,1}, new[] {28,1}, new[] {29,4},new[] {30,5}, new[] {31,1}} }
		},
		{ 11, new [] {new [] { new[] {25,4},  new[] {26,11}, new[] {27,13}, new[] {28,19}, new[] {29,20}, new[] {30,16}, new[] {31,2}}, 
						new [] { new[] {25,4},  new[] {26,11}, new[] {27,13}, new[] {28,19}, new[] {29,20}, new[] {30,16}, new[] {31,2}}, 
						new [] { new[] {24,1},  new[] {25,13}, new[] {26,18}, new[] {27,24}, new[] {28,17}, new[] {29,17}, new[] {30,5},new[] {31,5}}, 
						new [] { new[] {25,3},  new[] {26,7}, new[] {27,12}, new[] {28,9}, new[] {29,3}, new[] {30,3},new[] {31,1}}, 
						new [] { new[] {25,3}, new[] {26,10}, new[] {27,25}, new[] {28,100},new[] {29,25}, new[] {30,10},new[] {31,3}}, 
						new [] { new[] {25,3}, new[] {26,10}, new[] {27,25}, new[] {28,100},new[] {29,25}, new[] {30,10},new[] {31,3}} }
		},
		{ 12, new [] {new [] { new[] {25,3}, new[] {26,10}, new[] {27,25}, new[] {28,100}, new[] {29,25}, new[] {30,10},new[] {31,3}}, 
						new [] { new[] {26,3}, new[] {27,10}, new[] {28,25}, new[] {29,100}, new[] {30,25}, new[] {31,10}, new[] {32,3}}, 
						new [] { new[] {27,3}, new[] {28,10}, new[] {29,25}, new[] {30,100}, new[] {31,25}, new[] {32,10}}, 
						new [] { new[] {27,3}, new[] {28,10}, new[] {29,25}, new[] {30,100}, new[] {31,25}, new[] {32,10}}, 
						new [] { new[] {27,3}, new[] {28,10}, new[] {29,25}, new[] {30,100}, new[] {31,25}, new[] {32,10}}, 
						new [] { new[] {27,3}, new[] {28,10}, new[] {29,25}, new[] {30,100}, new[] {31,25}, new[] {32,10}} }
		},
		{ 13, new [] {new [] { new[] {24,1},  new[] {25,5}, new[] {26,8}, new[] {27,8},new[] {28,12}, new[] {29,19}, new[] {30,18}, new[] {31,2}, new[] {32,2}}, 
						new [] { new[] {24,1},  new[] {25,5}, new[] {26,8}, new[] {27,8},new[] {28,12}, new[] {29,19}, new[] {30,18}, new[] {31,2}, new[] {32,2}}, 
						new [] { new[] {25,16},  new[] {26,20}, new[] {27,40}, new[] {28,35},new[] {29,20}, new[] {30,8}, new[] {31,3}, new[] {32,1}}, 
						new [] { new[] {24,1},  new[] {25,6}, new[] {26,9}, new[] {27,5}, new[] {28,20},new[] {29,14}, new[] {30,11},new[] {31,2}}, 
						new [] { new[] {26,6},  new[] {27,9}, new[] {28,5}, new[] {29,20}, new[] {30,14}, new[] {31,11}, new[] {32,2}}, 
						new [] { new[] {26,6},  new[] {27,9}, new[] {28,5}, new[] {29,20}, new[] {30,14}, new[] {31,11}, new[] {32,2}} }
		},
		{ 14, new [] {new [] { new[] {25,4},  new[] {26,10}, new[] {27,6}, new[] {28,10}, new[] {29,7}, new[] {30,13}, new[] {31,2}}, 
						new [] { new[] {25,4},  new[] {26,10}, new[] {27,6}, new[] {28,10}, new[] {29,7}, new[] {30,13}, new[] {31,2}}, 
						new [] { new[] {25,7},  new[] {26,22}, new[] {27,23}, new[] {28,19}, new[] {29,17}, new[] {30,4}, new[] {31,4}}, 
						new [] { new[] {25,8},  new[] {26,6}, new[] {27,17}, new[] {28,11}, new[] {29,12}, new[] {30,7}, new[] {31,3}}, 
						new [] { new[] {25,8},  new[] {26,6}, new[] {27,17}, new[] {28,11}, new[] {29,12},new[] {30,7}, new[] {31,3}}, 
						new [] { new[] {25,8}, new[] {26,6}, new[] {27,17}, new[] {28,11}, new[] {29,12}, new[] {30,7}, new[] {31,3}} }
		},
		{ 20, new [] {new [] { new[] {25,3},  new[] {26,8}, new[] {27,15}, new[] {28,17}, new[] {29,16}, new[] {30,23}, new[] {31,4}, new[] {32,2}}, 
						new [] { new[] {25,3},  new[] {26,8}, new[] {27,15}, new[] {28,17}, new[] {29,16}, new[] {30,23}, new[] {31,4}, new[] {32,2}}, 
						new [] { new[] {25,21},  new[] {26,17}, new[] {27,31}, new[] {28,25}, new[] {29,26}, new[] {30,11}, new[] {31,2}, new[] {32,1}}, 
						new [] { new[] {25,13},  new[] {26,12}, new[] {27,25}, new[] {28,14}, new[] {29,16}, new[] {30,9}, new[] {31,4}, new[] {32,1}}, 
						new [] { new[] {26,1}, new[] {28,1}, new[] {29,3}, new[] {30,1}, new[] {31,1}}, 
						new [] { new[] {28,1}, new[] {29,3}, new[] {30,1}, new[] {31,1}} }
		},
		{ 21, new [] {new [] { new[] {25,3}, new[] {26,10}, new[] {27,25}, new[] {28,100}, new[] {29,25}, new[] {30,10},new[] {31,3}}, 
						new [] { new[] {25,3}, new[] {26,10}, new[] {27,25}, new[] {28,100}, new[] {29,25}, new[] {30,10},new[] {31,3}}, 
						new [] { new[] {26,3}, new[] {27,10}, new[] {28,25}, new[] {29,100}, new[] {30,25}, new[] {31,10}, new[] {32,3}}, 
						new [] { new[] {27,3}, new[] {28,10}, new[] {29,25}, new[] {30,100}, new[] {31,25}, new[] {32,10}, new[] {33,3}}, 
						new [] { new[] {28,3}, new[] {29,10}, new[] {30,25}, new[] {31,100}, new[] {32,25}, new[] {33,10}}, 
						new [] { new[] {28,3}, new[] {29,10}, new[] {30,25}, new[] {31,100}, new[] {32,25}, new[] {33,10}} }
		},
		{ 22, new [] {new [] { new[] {25,1},  new[] {26,3}, new[] {27,1}, new[] {28,1}, new[] {29,1},  new[] {30,1}, new[] {31,1}}, 
						new [] { new[] {25,1},  new[] {26,3}, new[] {27,1}, new[] {28,1}, new[] {29,1},  new[] {30,1}, new[] {31,1}}, 
						new [] { new[] {25,1},  new[] {26,3}, new[] {27,1}, new[] {28,1}, new[] {29,1},  new[] {30,1}, new[] {31,1}}, 
						new [] { new[] {25,3}, new[] {26,10}, new[] {27,25}, new[] {28,100}, new[] {29,25}, new[] {30,10},new[] {31,3}}, 
						new [] { new[] {25,3}, new[] {26,10}, new[] {27,25}, new[] {28,100}, new[] {29,25}, new[] {30,10},new[] {31,3}}, 
						new [] { new[] {25,3}, new[] {26,10}, new[] {27,25}, new[] {28,100}, new[] {29,25}, new[] {30,10},new[] {31,3}} }
		},
		{ 23, new [] {new [] { new[] {25,6},  new[] {26,7}, new[] {27,9}, new[] {28,14}, new[] {29,21}, new[] {30,22}, new[] {31,3}, new[] {32,2}}, 
						new [] { new[] {25,6},  new[] {26,7}, new[] {27,9}, new[] {28,14}, new[] {29,21}, new[] {30,22}, new[] {31,3}, new[] {32,2}}, 
						new [] { new[] {24,1},  new[] {25,7}, new[] {26,8}, new[] {27,18}, new[] {28,12}, new[] {29,15}, new[] {30,6}, new[] {31,3}, new[] {32,1}}, 
						new [] { new[] {25,3},  new[] {26,5}, new[] {27,10}, new[] {28,13}, new[] {29,8}, new[] {30,5},new[] {31,2}}, 
						new [] { new[] {25,3},  new[] {26,5}, new[] {27,10}, new[] {28,13}, new[] {29,8}, new[] {30,5}, new[] {31,2}}, 
						new [] { new[] {25,3}, new[] {26,5}, new[] {27,10}, new[] {28,13}, new[] {29,8}, new[] {30,5}, new[] {31,2}} }
		},
		{ 24 , new [] {new [] { new[] {27,10, },  new[] {28,25}, new[] {29,100}, new[] {30,100}, new[] {31,100}, new[] {32,25}}, 
						new [] { new[] {27,10},  new[] {28,25}, new[] {29,100}, new[] {30,100}, new[] {31,100}, new[] {32,25}}, 
						new [] { new[] {27,10},  new[] {28,25}, new[] {29,100}, new[] {30,100}, new[] {31,100}, new[] {32,25}}, 
						new [] { new[] {27,3},  new[] {28,100},new[] {29,100}, new[] {30,100}, new[] {31,50}, new[] {32,25}}, 
						new [] { new[] {27,3},  new[] {28,100}, new[] {29,100}, new[] {30,100}, new[] {31,50}, new[] {32,25}}, 
						new [] { new[] {27,3},  new[] {28,100}, new[] {29,100}, new[] {30,100}, new[] {31,50}, new[] {32,25}} }
		},
		{ 25, new [] {new [] { new[] {25,1},  new[] {26,1}, new[] {27,1}, new[] {28,1}, new[] {29,2},  new[] {30,2}}, 
						new [] { new[] {25,1},  new[] {26,1}, new[] {27,1}, new[] {28,1}, new[] {29,2},  new[] {30,2}}, 
						new [] { new[] {25,2},  new[] {26,3}, new[] {27,3}, new[] {28,4}, new[] {29,2},  new[] {30,3}, new[] {31,1}}, 
						new [] { new[] {26,2},  new[] {27,2}, new[] {28,6}, new[] {29,3}, new[] {30,1}, new[] {31,1}, new[] {32,1}}, 
						new [] { new[] {26,2},  new[] {27,2}, new[] {28,6}, new[] {29,3}, new[] {30,1}, new[] {31,1}, new[] {32,1}}, 
						new [] { new[] {26,2}, new[] {27,2}, new[] {28,6}, new[] {29,3}, new[] {30,1}, new[] {31,1}, new[] {32,1}} }
		},
		{ 27, new [] {new [] { new[] {24,2},  new[] {25,4}, new[] {26,12}, new[] {27,21}, new[] {28,11}, new[] {29,18}, new[] {30,16}, new[] {31,8}, new[] {32,2}}, 
						new [] { new[] {24,2},  new[] {25,4}, new[] {26,12}, new[] {27,21}, new[] {28,11}, new[] {29,18}, new[] {30,16}, new[] {31,8}, new[] {32,2}}, 
						new [] { new[] {25,7},  new[] {26,22}, new[] {27,21}, new[] {28,26}, new[] {29,15}, new[] {30,11}, new[] {31,4}}, 
						new [] { new[] {25,3},  new[] {26,10}, new[] {27,15}, new[] {28,9}, new[] {29,11}, new[] {30,5}, new[] {31,2}}, 
						new [] { new[] {25,3},  new[] {26,10}, new[] {27,15}, new[] {28,9}, new[] {29,11},new[] {30,5}, new[] {31,2}}, 
						new [] { new[] {27,3}, new[] {28,10}, new[] {29,25}, new[] {30,100}, new[] {31,25}}  }
		},
		{ 28, new [] {new [] { new[] {24,2},  new[] {25,2}, new[] {26,8}, new[] {27,12}, new[] {28,11}, new[] {29,17}, new[] {30,21}, new[] {31,8}, new[] {32,2}}, 
						new [] { new[] {24,2},  new[] {25,2}, new[] {26,8}, new[] {27,12}, new[] {28,11}, new[] {29,17}, new[] {30,21}, new[] {31,8}, new[] {32,2}}, 
						new [] { new[] {25,9},  new[] {26,20}, new[] {27,35}, new[] {28,25}, new[] {29,14}, new[] {30,11}, new[] {31,7}, new[] {32,2}}, 
						new [] { new[] {24,1},  new[] {25,7}, new[] {26,13}, new[] {27,11}, new[] {28,25}, new[] {29,18}, new[] {30,10}, new[] {31,2}}, 
						new [] { new[] {26,1}, new[] {27,2}, new[] {28,1}, new[] {29,2},new[] {30,1}, new[] {31,1}}, 
						new [] { new[] {26,2}, new[] {27,2}, new[] {28,1}, new[] {29,2},new[] {30,1}, new[] {31,1}} }
		},
		{ 40, new [] {new [] { new[] {25,11},  new[] {26,8}, new[] {27,13}, new[] {28,19}, new[] {29,28}, new[] {30,37},new[] {31,8}, new[] {32,3}}, 
						new [] { new[] {25,11},  new[] {26,8}, new[] {27,13}, new[] {28,19}, new[] {29,28}, new[] {30,37},new[] {31,8}, new[] {32,3}}, 
						new [] { new[] {25,11},  new[] {26,30}, new[] {27,46}, new[] {28,35}, new[] {29,30}, new[] {30,23}, new[] {31,11}, new[] {32,2}}, 
						new [] { new[] {24,1},  new[] {25,5}, new[] {26,24}, new[] {27,23}, new[] {28,27}, new[] {29,25}, new[] {30,16},new[] {31,7}, new[] {32,3}}, 
						new [] { new[] {26,1}, new[] {27,1}, new[] {28,1}, new[] {29,2},new[] {30,1}}, 
						new [] { new[] {27,1}, new[] {28,1}, new[] {29,5},new[] {30,1}} }
		},
		{ 41, new [] {new [] { new[] {25,1}, new[] {26,1}, new[] {27,1}, new[] {28,1}, new[] {29,1}}, 
						new [] { new[] {25,1}, new[] {26,1}, new[] {27,1}, new[] {28,1}, new[] {29,1}}, 
						new [] { new[] {25,1}, new[] {26,1}, new[] {27,1}, new[] {28,1}, new[] {29,1}}, 
						new [] { new[] {25,1}, new[] {26,2}, new[] {27,4}, new[] {28,1}, new[] {29,2}}, 
						new [] { new[] {26,2}, new[] {27,4}, new[] {28,1}, new[] {29,1}, new[] {30,1}}, 
						new [] { new[] {26,2}, new[] {27,4}, new[] {28,1}, new[] {29,1}, new[] {30,1}} }
		},
		{ 42, new [] {new [] { new[] {25,1},  new[] {28,2}, new[] {29,1}, new[] {30,1}}, 
						new [] { new[] {25,1},  new[] {28,2}, new[] {29,1}, new[] {30,1}}, 
						new [] { new[] {25,2},  new[] {26,1}, new[] {27,2}, new[] {28,2}, new[] {29,3}, new[] {30,2}, new[] {31,1}}, 
						new [] { new[] {25,1},  new[] {26,1}, new[] {27,1}, new[] {28,1},new[] {29,2}, new[] {30,1},new[] {31,1}}, 
						new [] { new[] {26,1}, new[] {27,1}, new[] {28,1}, new[] {29,1}, new[] {30,2},new[] {31,1}}, 
						new [] { new[] {26,1}, new[] {27,1}, new[] {28,1}, new[] {29,1}, new[] {30,2},new[] {31,1}} }
		},
		{ 43, new [] {new [] { new[] {25,3},  new[] {26,3}, new[] {27,5}, new[] {28,4}, new[] {29,7}, new[] {30,5}, new[] {31,2},new[] {32,2}}, 
						new [] { new[] {25,3},  new[] {26,3}, new[] {27,5}, new[] {28,4}, new[] {29,7}, new[] {30,5}, new[] {31,2},new[] {32,2}}, 
						new [] { new[] {25,1},  new[] {26,2}, new[] {27,11}, new[] {28,10}, new[] {29,4}, new[] {30,4}, new[] {31,4}}, 
						new [] { new[] {25,6},  new[] {26,1}, new[] {27,3}, new[] {28,2}, new[] {29,3}, new[] {30,2},new[] {31,1}}, 
						new [] { new[] {26,3},  new[] {27,1}, new[] {28,1}, new[] {29,1}, new[] {30,1},new[] {31,1}}, 
						new [] { new[] {26,3},  new[] {27,1}, new[] {28,1}, new[] {29,1}, new[] {30,1},new[] {31,1}} }
		},
		{ 44, new [] {new [] { new[] {25,2},  new[] {26,5}, new[] {27,12}, new[] {28,10}, new[] {29,15}, new[] {30,7}}, 
						new [] { new[] {25,2},  new[] {26,5}, new[] {27,12}, new[] {28,10}, new[] {29,15}, new[] {30,7}}, 
						new [] { new[] {25,12},  new[] {26,9}, new[] {27,9}, new[] {28,10}, new[] {29,8}, new[] {30,2}, new[] {31,4},new[] {32,1}}, 
						new [] { new[] {26,10},  new[] {27,2}, new[] {28,10}, new[] {29,6}, new[] {30,6}}, 
						new [] { new[] {26,3},  new[] {27,10}, new[] {28,25}, new[] {29,100}, new[] {30,25}}, 
						new [] { new[] {26,3}, new[] {27,10}, new[] {28,25}, new[] {29,100}, new[] {30,25}} }
		}
		
	};

	// Attribute Development - Decline Age -> Age, weights
	public static Dictionary<int, int[][][]> CONST_PLAYER_DECLINE_AGE_DATA = new Dictionary<int, int[][][]> {
		{ 1, new [] {new [] { new[] {27,2},  new[] {28,3}, new[] {29,5}, new[] {30,7}, new[] {31,4},new[] {32,2}}, 
						new [] { new[] {27,2},  new[] {28,3}, new[] {29,5}, new[] {30,7}, new[] {31,4},new[] {32,2}}, 
						new [] { new[] {26,5},  new[] {27,7}, new[] {28,10}, new[] {29,11}, new[] {30,12}, new[] {31,11}, new[] {32,1}}, 
						new [] { new[] {26,2},  new[] {27,7}, new[] {28,10}, new[] {29,8}, new[] {30,7},new[] {31,3},new[] {32,3}}, 
						new [] { new[] {27,7}, new[] {28,10}, new[] {29,8}, new[] {30,100}, new[] {31,100}, new[] {32,3}}, 
						new [] { new[] {27,7}, new[] {28,10}, new[] {29,8}, new[] {30,100}, new[] {31,100}, new[] {32,3}} }
		},
		{ 10, new [] {new [] { new[] {28,3},  new[] {29,9}, new[] {30,5}, new[] {31,5},new[] {32,4}}, 
						new [] { new[] {28,3},  new[] {29,9}, new[] {30,5}, new[] {31,5},new[] {32,4}}, 
						new [] { new[] {25,3},  new[] {26,1}, new[] {27,7}, new[] {28,16}, new[] {29,22}, new[] {30,22},new[] {31,17}, new[] {32,2}}, 
						new [] { new[] {26,2},  new[] {27,8}, new[] {28,12}, new[] {29,9}, new[] {30,9},new[] {31,7}}, 
						new [] { new[] {27,8},  new[] {28,12}, new[] {29,9}, new[] {30,9}, new[] {31,100}, new[] {32,100}}, 
						new [] { new[] {27,8}, new[] {28,12}, new[] {29,9}, new[] {30,9}, new[] {31,100}, new[] {32,100}} }
		},
		{ 11, new [] {new [] { new[] {28,3},  new[] {29,4}, new[] {30,3}, new[] {31,2}}, 
						new [] { new[] {28,3},  new[] {29,4}, new[] {30,3}, new[] {31,2}}, 
						new [] { new[] {26,1},  new[] {27,5}, new[] {28,9}, new[] {29,11}, new[] {30,13}, new[] {31,4}, new[] {32,2}}, 
						new [] { new[] {26,1},  new[] {27,2}, new[] {28,2}, new[] {29,8}, new[] {30,4}, new[] {31,4}, new[] {32,2}}, 
						new [] { new[] {28,2},  new[] {29,8}, new[] {30,4}, new[] {31,4}, new[] {32,2}, new[] {33,2}}, 
						new [] { new[] {28,2}, new[] {29,8}, new[] {30,4}, new[] {31,4}, new[] {32,2}, new[] {33,2}} }
		},
		{ 12, new [] {new [] { new[] {29,4},  new[] {30,3}, new[] {31,2}, new[] {32,3}}, 
						new [] { new[] {29,4},  new[] {30,3}, new[] {31,2}, new[] {32,3}}, 
						new [] { new[] {28,9},  new[] {29,11}, new[] {30,13}, new[] {31,4}, new[] {32,2}, new[] {33,5}}, 
						new [] { new[] {28,2},  new[] {29,8}, new[] {30,4}, new[] {31,4}, new[] {32,2}, new[] {33,2}}, 
						new [] { new[] {29,8}, new[] {30,4}, new[] {31,4}, new[] {32,2}, new[] {33,2}, new[] {34,2}}, 
						new [] { new[] {29,8}, new[] {30,4}, new[] {31,4}, new[] {32,2}, new[] {33,2}, new[] {34,2}} }
		},
		{ 13, new [] {new [] { new[] {26,1},  new[] {27,5}, new[] {28,17}, new[] {29,24}, new[] {30,16}, new[] {31,9}, new[] {32,3}}, 
						new [] { new[] {26,1},  new[] {27,5}, new[] {28,17}, new[] {29,24}, new[] {30,16}, new[] {31,9}, new[] {32,3}}, 
						new [] { new[] {26,1},  new[] {27,5}, new[] {28,17}, new[] {29,24}, new[] {30,16}, new[] {31,9}, new[] {32,3}}, 
						new [] { new[] {27,4},  new[] {28,4}, new[] {29,13}, new[] {30,3},new[] {31,3}}, 
						new [] { new[] {27,4},  new[] {28,4}, new[] {29,13}, new[] {30,3},new[] {31,3}}, 
						new [] { new[] {27,4}, new[] {28,4}, new[] {29,13}, new[] {30,3},new[] {31,3}} }
		},
		{ 14, new [] {new [] { new[] {26,1},  new[] {27,1}, new[] {28,2}, new[] {29,2},new[] {30,2}, new[] {31,2}}, 
						new [] { new[] {26,1},  new[] {27,1}, new[] {28,2}, new[] {29,2}, new[] {30,2}, new[] {31,2}}, 
						new [] { new[] {26,1},  new[] {27,7}, new[] {28,11}, new[] {29,13}, new[] {30,7}, new[] {31,4}, new[] {32,1}}, 
						new [] { new[] {26,2},  new[] {27,4}, new[] {28,5}, new[] {29,11}, new[] {30,8},new[] {31,3}}, 
						new [] { new[] {27,4}, new[] {28,5}, new[] {29,11}, new[] {30,8}, new[] {31,3}, new[] {32,2}}, 
						new [] { new[] {27,4}, new[] {28,5}, new[] {29,11}, new[] {30,8}, new[] {31,3}, new[] {32,2}} }
		},
		{ 20, new [] {new [] { new[] {25,1},  new[] {26,1}, new[] {27,2}, new[] {28,13}, new[] {29,13}, new[] {30,14},new[] {31,4}, new[] {32,1}}, 
						new [] { new[] {25,1},  new[] {26,1}, new[] {27,2}, new[] {28,13}, new[] {29,13}, new[] {30,14},new[] {31,4}, new[] {32,1}}, 
						new [] { new[] {25,1},  new[] {26,1}, new[] {27,2}, new[] {28,13}, new[] {29,13}, new[] {30,14},new[] {31,4}, new[] {32,1}}, 
						new [] { new[] {26,1},  new[] {27,5}, new[] {28,6}, new[] {29,13}, new[] {30,11}, new[] {31,5}, new[] {32,1}}, 
						new [] { new[] {28,5},  new[] {29,6}, new[] {30,13}, new[] {31,11}, new[] {32,5},new[] {33,1}}, 
						new [] { new[] {28,5}, new[] {29,6}, new[] {30,13}, new[] {31,11}, new[] {32,5}, new[] {33,1}} }
		},
		{ 21, new [] {new [] { new[] {29,10}, new[] {30,25}, new[] {31,100}, new[] {32,25}, new[] {33,10}, new[] {34,3}}, 
						new [] { new[] {29,10}, new[] {30,25}, new[] {31,100}, new[] {32,25}, new[] {33,10}, new[] {34,3}}, 
						new [] { new[] {29,10}, new[] {30,25}, new[] {31,100}, new[] {32,25}, new[] {33,10}, new[] {34,3}}, 
						new [] { new[] {29,10}, new[] {30,25}, new[] {31,100}, new[] {32,25}, new[] {33,10}, new[] {34,3}}, 
						new [] { new[] {29,10}, new[] {30,25}, new[] {31,100}, new[] {32,25}, new[] {33,10}, new[] {34,3}}, 
						new [] { new[] {29,10}, new[] {30,25}, new[] {31,100}, new[] {32,25}, new[] {33,10}, new[] {34,3}} }
		},
		{ 22, new [] {new [] { new[] {28,25}, new[] {29,100}, new[] {30,100}, new[] {31,100}, new[] {32,25}}, 
						new [] { new[] {28,25}, new[] {29,100}, new[] {30,100}, new[] {31,100}, new[] {32,25}}, 
						new [] { new[] {28,25}, new[] {29,100}, new[] {30,100}, new[] {31,100}, new[] {32,25}}, 
						new [] { new[] {28,25}, new[] {29,100}, new[] {30,100}, new[] {31,100}, new[] {32,25}}, 
						new [] { new[] {28,25}, new[] {29,100}, new[] {30,100}, new[] {31,100}, new[] {32,25}}, 
						new [] { new[] {28,25}, new[] {29,100}, new[] {30,100}, new[] {31,100}, new[] {32,25}} }
		},
		{ 23, new [] {new [] { new[] {25,2},  new[] {26,3}, new[] {27,1}, new[] {28,10}, new[] {29,7}, new[] {30,9}, new[] {31,6}, new[] {32,1}}, 
						new [] { new[] {25,2},  new[] {26,3}, new[] {27,1}, new[] {28,10}, new[] {29,7}, new[] {30,9}, new[] {31,6}, new[] {32,1}}, 
						new [] { new[] {25,2},  new[] {26,3}, new[] {27,1}, new[] {28,10}, new[] {29,7}, new[] {30,9}, new[] {31,6}, new[] {32,1}}, 
						new [] { new[] {27,2},  new[] {28,1}, new[] {29,4}, new[] {30,3}, new[] {31,4}}, 
						new [] { new[] {28,2},  new[] {29,1}, new[] {30,4}, new[] {31,3},new[] {32,4}}, 
						new [] { new[] {28,2}, new[] {29,1}, new[] {30,4}, new[] {31,3}, new[] {32,4}} }
		},
		{ 24, new [] {new [] { new[] {29,10}, new[] {30,25}, new[] {31,100}, new[] {32,25}, new[] {33,10}, new[] {34,3}}, 
						new [] { new[] {29,10}, new[] {30,25}, new[] {31,100}, new[] {32,25}, new[] {33,10}, new[] {34,3}}, 
						new [] { new[] {29,10}, new[] {30,25}, new[] {31,100}, new[] {32,25}, new[] {33,10}, new[] {34,3}}, 
						new [] { new[] {29,10}, new[] {30,25}, new[] {31,100}, new[] {32,25}, new[] {33,10}, new[] {34,3}}, 
						new [] { new[] {29,10}, new[] {30,25}, new[] {31,100}, new[] {32,25}, new[] {33,10}, new[] {34,3}}, 
						new [] { new[] {29,10}, new[] {30,25}, new[] {31,100}, new[] {32,25}, new[] {33,10}, new[] {34,3}} }
		},
		{ 25, new [] {new [] { new[] {26,1},  new[] {27,1}, new[] {28,2}, new[] {29,2}, new[] {30,2}, new[] {31,2},new[] {32,2}}, 
						new [] { new[] {26,1},  new[] {27,1}, new[] {28,2}, new[] {29,2}, new[] {30,2}, new[] {31,2},new[] {32,2}}, 
						new [] { new[] {26,1},  new[] {27,1}, new[] {28,2}, new[] {29,2}, new[] {30,2}, new[] {31,2},new[] {32,2}}, 
						new [] { new[] {28,2},  new[] {29,1}, new[] {30,1}, new[] {31,1}, new[] {32,1}}, 
						new [] { new[] {29,2},  new[] {30,1}, new[] {31,1}, new[] {32,1}, new[] {33,1}}, 
						new [] { new[] {29,2}, new[] {30,1}, new[] {31,1}, new[] {32,1}, new[] {33,1}} }
		},
		{ 27, new [] {new [] { new[] {26,1},  new[] {27,5}, new[] {28,9}, new[] {29,9}, new[] {30,11}, new[] {31,11},new[] {32,1}}, 
						new [] { new[] {26,1},  new[] {27,5}, new[] {28,9}, new[] {29,9}, new[] {30,11}, new[] {31,11}, new[] {32,1}}, 
						new [] { new[] {26,1},  new[] {27,5}, new[] {28,9}, new[] {29,9}, new[] {30,11}, new[] {31,11}, new[] {32,1}}, 
						new [] { new[] {27,2},  new[] {28,7}, new[] {29,3}, new[] {30,5}, new[] {31,2},new[] {32,3}}, 
						new [] { new[] {27,2},  new[] {28,7}, new[] {29,3}, new[] {30,5}, new[] {31,2},new[] {32,3}}, 
						new [] { new[] {27,2}, new[] {28,7}, new[] {29,3}, new[] {30,5}, new[] {31,2},new[] {32,3}} }
		},
		{ 28, new [] {new [] { new[] {26,1},  new[] {27,6}, new[] {28,15}, new[] {29,17}, new[] {30,12}, new[] {31,5}}, 
						new [] { new[] {26,1},  new[] {27,6}, new[] {28,15}, new[] {29,17}, new[] {30,12}, new[] {31,5}}, 
						new [] { new[] {26,1},  new[] {27,6}, new[] {28,15}, new[] {29,17}, new[] {30,12}, new[] {31,5}}, 
						new [] { new[] {26,3},  new[] {27,6}, new[] {28,5}, new[] {29,12}, new[] {30,5}, new[] {31,8}, new[] {32,3}}, 
						new [] { new[] {26,3},  new[] {27,6}, new[] {28,5}, new[] {29,12}, new[] {30,5}, new[] {31,8}, new[] {32,3}}, 
						new [] { new[] {26,3}, new[] {27,6}, new[] {28,5}, new[] {29,12}, new[] {30,5}, new[] {31,8}, new[] {32,3}} }
		},
		{ 40, new [] {new [] { new[] {27,4},  new[] {28,3}, new[] {29,8}, new[] {30,6}, new[] {31,4}, new[] {32,3}}, 
						new [] { new[] {27,4},  new[] {28,3}, new[] {29,8}, new[] {30,6}, new[] {31,4}, new[] {32,3}}, 
						new [] { new[] {25,1},  new[] {27,12}, new[] {28,17}, new[] {29,29}, new[] {30,24}, new[] {31,8}, new[] {32,2}}, 
						new [] { new[] {25,1},  new[] {27,8},new[] {28,16},new[] {29,9},new[] {30,12},new[] {31,7}, new[] {32,3}}, 
						new [] { new[] {27,8},  new[] {28,16},new[] {29,9},new[] {30,12},new[] {31,7}, new[] {32,3}}, 
						new [] { new[] {27,8}, new[] {28,16},new[] {29,9},new[] {30,12},new[] {31,7}, new[] {32,3}} }
		},
		{ 41, new [] {new [] { new[] {27,25}, new[] {28,100}, new[] {29,25}, new[] {30,10}, new[] {31,3}, new[] {32,1}}, 
						new [] { new[] {27,25}, new[] {28,100}, new[] {29,25}, new[] {30,10}, new[] {31,3}, new[] {32,1}}, 
						new [] { new[] {27,25}, new[] {28,100}, new[] {29,25}, new[] {30,10}, new[] {31,3}, new[] {32,1}}, 
						new [] { new[] {27,25}, new[] {28,100}, new[] {29,25}, new[] {30,10}, new[] {31,3}}, 
						new [] { new[] {28,100}, new[] {29,25}, new[] {30,10}, new[] {31,3}}, 
						new [] { new[] {28,100}, new[] {29,25}, new[] {30,10}, new[] {31,3}} }
		},
		{ 42, new [] {new [] { new[] {28,1},  new[] {29,2},new[] {30,1}, new[] {31,2}}, 
						new [] { new[] {28,1},  new[] {29,2}, new[] {30,1}, new[] {31,2}}, 
						new [] { new[] {25,1},  new[] {28,1}, new[] {29,2}, new[] {30,1}, new[] {31,2}}, 
						new [] { new[] {28,1},  new[] {29,2}, new[] {30,1}, new[] {31,2}}, 
						new [] { new[] {29,1}, new[] {30,2},new[] {31,1}, new[] {32,2}}, 
						new [] { new[] {29,1}, new[] {30,2},new[] {31,1}, new[] {32,2}} }
		},
		{ 43, new [] {new [] { new[] {26,1},  new[] {28,4}, new[] {29,6}, new[] {30,4}, new[] {32,2}}, 
						new [] { new[] {26,1},  new[] {28,4}, new[] {29,6}, new[] {30,4}, new[] {32,2}}, 
						new [] { new[] {26,1},  new[] {28,4}, new[] {29,6}, new[] {30,4}, new[] {32,2}}, 
						new [] { new[] {26,1},  new[] {27,3}, new[] {28,4}, new[] {29,6}, new[] {30,4}, new[] {32,2}}, 
						new [] { new[] {27,2},  new[] {28,4}, new[] {29,6}, new[] {30,4}, new[] {32,2}}, 
						new [] { new[] {27,2}, new[] {28,4}, new[] {29,6}, new[] {30,4}, new[] {32,2}}  }
		},
		{ 44, new [] {new [] { new[] {26,3},  new[] {27,5}, new[] {28,6}, new[] {29,5}, new[] {30,9}, new[] {31,3},new[] {32,1}}, 
						new [] { new[] {26,3},  new[] {27,5}, new[] {28,6}, new[] {29,5}, new[] {30,9}, new[] {31,3},new[] {32,1}}, 
						new [] { new[] {26,3},  new[] {27,5}, new[] {28,6}, new[] {29,5}, new[] {30,9}, new[] {31,3},new[] {32,1}}, 
						new [] { new[] {27,2},  new[] {28,2}, new[] {29,4}, new[] {30,7}}, 
						new [] { new[] {28,2},  new[] {29,2}, new[] {30,4}, new[] {31,7}}, 
						new [] { new[] {28,2},  new[] {29,2}, new[] {30,4}, new[] {31,7}}  }
		}
	};





	// Training Gains
	public static int[][] g_team_aims_drawok = new int[][] {
		new[] {-1,0,0},
		new[] {-1,0,0},
		new[] {-2,-1,1},
		new[] {-2,-1,1}
	};
	/// <summary>
	/// Training changes when the team aim is a win. There are four rows, one per level, and each
	/// row holds three values. Only the later rows carry non-zero changes.
	/// </summary>
	public static int[][] g_team_aims_win = new int[][] {
		new[] {0,0,0},
		new[] {0,0,0},
		new[] {0,0,1},
		new[] {-1,1,1}
	};
	/// <summary>
	/// Training changes for the must-win aim. These are the largest values of the three aim tables
	/// and are never negative, compared with the draw-ok table, which is mostly zero or below.
	/// </summary>
	public static int[][] g_team_aims_mustwin = new int[][] {
		new[] {0,1,1},
		new[] {0,1,2},
		new[] {0,2,2},
		new[] {0,2,2}
	};



	//
	// Colouring
	//
	// Selected Item
	public static Color32 selectedBackgroundColour = new Color32(0x08, 0x42, 0x78, 0xff);
	// Default BG colour
	public static Color32 unselectedBackgroundColour = new Color32(0xff, 0xff, 0xff, 0xff);

	// Attribute Colours
	public static Color32 attributeRedColour = new Color32(0xff, 0x00, 0x00, 0xff);
	/// <summary>
	/// Attribute colour scale, running from red through orange, yellow and green. The value bands
	/// that pick each colour are set where these are used.
	/// </summary>
	public static Color32 attributeOrangeColour = new Color32(0xff, 0x84, 0x00, 0xff);
	public static Color32 attributeYellowColour = new Color32(0xe6, 0xb7, 0x00, 0xff);
	public static Color32 attributeGreenColour = new Color32(0x00, 0xff, 0x2c, 0xff);

	/// <summary>
	/// Note that the "dark" green, at 0x5d 0xff 0x00, is not darker than attributeGreenColour. Both
	/// have a full green channel.
	/// </summary>
	public static Color32 attributeDarkGreenColour = new Color32(0x5d, 0xff, 0x00, 0xff);
	/// <summary>
	/// Mid grey, separate from the red-to-green scale.
	/// </summary>
	public static Color32 attributeGreyColour = new Color32(0x42, 0x42, 0x42, 0xff);



	/// <summary>
	/// Country codes a player can pick. Each code except AUT, SUI, CZE, MEX, KOR, DEN, SWE and EGY
	/// has two DomesticCup entries (rating 0 and 1) in CUP_DATA_ID_MAP, and those eight have one. A
	/// code added here needs matching cup entries there.
	/// </summary>
	public static List<string> g_countrydata_playable_list = new List<string>{"ENG","ESP","ITA","GER",
	  "FRA","NED","POR","RUS",
	  "SCO","TUR","GRE","BEL",
	  "SUI","AUT","UKR","ROM",
	  "CRO","POL","CZE","SCG",
	  "DEN","SWE","NOR","USA",
	  "MEX","BRA","ARG","COL",
	  "CHI","URU","JPN","KOR",
	  "CHN","AUS","EGY"};

	// Debounce
	public static bool runOnce = true;

	/// <summary>
	/// A process-wide flag, because the field is static. It keeps its value across scene loads
	/// until code resets it.
	/// </summary>
	public static bool isGameLoading = false;

	// Hack for cups
	public static Dictionary<int, CupTypeData> CUP_DATA_ID_MAP = new Dictionary<int, CupTypeData>{
	  {2, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="ENG",rating=0}},
	  {3, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="ENG",rating=1}},
	  {4, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="ENG",rating=2}},
	  {23, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="ESP",rating=0}},
	  {66, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="ESP",rating=1}},
	  {5, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="ITA",rating=0}},
	  {80, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="ITA",rating=1}},
	  {42, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="GER",rating=0}},
	  {CONST_TRANSFER_UNMANAGED_BID_RATING_THRESHOLD, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="GER",rating=1}},
	  {20, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="FRA",rating=0}},
	  {24, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="FRA",rating=1}},
	  {38, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="NED",rating=0}},
	  {46, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="NED",rating=1}},
	  {7, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="POR",rating=0}},
	  {12, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="POR",rating=1}},
	  {CONST_FACILITY_STADIUM_CORPORATE_HOSPITALITY, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="RUS",rating=0}},
	  {161, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="RUS",rating=1}},
	  {CUP_DRAW_SCREEN, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="SCO",rating=0}},
	  {100, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="SCO",rating=1}},
	  {11, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="TUR",rating=0}},
	  {138, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="TUR",rating=1}},
	  {17, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="GRE",rating=0}},
	  {140, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="GRE",rating=1}},
	  {CONST_FACILITY_STADIUM_CLUB_CHANNEL, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="BEL",rating=0}},
	  {155, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="BEL",rating=1}},
	  {74, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="SUI",rating=0}},
	  {CONST_FACILITY_STADIUM_REDEVELOPMENT, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="AUT",rating=0}},
	  {190, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="UKR",rating=0}},
	  {CONST_MESSAGE_TYPE_TRANSFER_SHORTLIST_BID_ACCEPTED, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="UKR",rating=1}},
	  {18, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="ROM",rating=0}},
	  {40, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="ROM",rating=1}},
	  {27, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="CRO",rating=0}},
	  {156, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="CRO",rating=1}},
	  {45, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="POL",rating=0}},
	  {CONST_FACILITY_SCOUTING_NETWORK_SQUAD_SELECTIONS, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="POL",rating=1}},
	  {153, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="CZE",rating=0}},
	  {29, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="SCG",rating=0}},
	  {44, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="SCG",rating=1}},
	  {CONST_FACILITY_STADIUM_GROUNDSMAN, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="DEN",rating=0}},
	  {CONST_FACILITY_STADIUM_FORTRESS, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="SWE",rating=0}},
	  {CONST_FACILITY_SCOUTING_NETWORK_YOUTH_SPECIALIST, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="NOR",rating=0}},
	  {135, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="NOR",rating=1}},
	  {128, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="USA",rating=0}},
	  {137, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="USA",rating=1}},
	  {87, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="MEX",rating=0}},
	  {9, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="BRA",rating=0}},
	  {CONST_MESSAGE_TYPE_TRANSFER_BID_RECEIVED, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="BRA",rating=1}},
	  {32, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="ARG",rating=0}},
	  {131, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="ARG",rating=1}},
	  {43, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="COL",rating=0}},
	  {CONST_FACILITY_STADIUM_FRANCHISING, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="COL",rating=1}},
	  {53, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="CHI",rating=0}},
	  {169, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="CHI",rating=1}},
	  {14, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="JPN",rating=0}},
	  {CONST_FACILITY_STADIUM_WALL_OF_SOUND, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="JPN",rating=1}},
	  {126, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="KOR",rating=0}},
	  {82, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="CHN",rating=0}},
	  {CONST_PLAYER_MAX_RATING, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="CHN",rating=1}},
	  {110, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="AUS",rating=0}},
	  {CONST_MESSAGE_TYPE_TRANSFER_BID_SENT, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="AUS",rating=1}},
	  {CONST_FACILITY_SCOUTING_NETWORK_CONTINENTAL_NETWORK, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="EGY",rating=0}},
	  {30, new CupTypeData(){typeId=CupTypeID.ContinentalCup, id=0.ToString(),rating=0}},
	  {94, new CupTypeData(){typeId=CupTypeID.ContinentalCup, id=1.ToString(),rating=1}},
	  {28, new CupTypeData(){typeId=CupTypeID.ContinentalCup, id=2.ToString(),rating=0}},
	  {34, new CupTypeData(){typeId=CupTypeID.ContinentalCup, id=3.ToString(),rating=0}}
	};

}
