/*
 * Holds the fixed settings a match reads: pitch measurements, kick ranges, restart timings, squad
 * sizes, AI thresholds, movement speeds, decision weights and corner positioning tables. Nothing
 * is computed; every value comes from a field initializer or from a constructor that only copies
 * its arguments. The three dictionaries are static, so all cMatchSetup instances share one mutable
 * copy, while the nested setting objects and both corner tables are built anew for each instance.
 * Corner data nests three deep: a cCorner lists cCornerPlayer entries, and each of those holds
 * cCornerPos offsets paired with a rel label and a plusYDir label.
 */
using System.Collections.Generic;

public class cMatchSetup
{
	/// <summary>
	/// Each instance creates its own five setting objects, so changing one instance's dimensions or
	/// timings leaves every other instance as it was.
	/// </summary>
	public cPeriods periods = new cPeriods();
	public cDimensions dimensions = new cDimensions();
	public cKick kick = new cKick();
	public cTimings timings = new cTimings();
	public cPlayerSetup playerSetup = new cPlayerSetup();
	/// <summary>
	/// Codes 1 to 3 map to goal labels, and the indexer throws KeyNotFoundException for any other
	/// code, so a code that may fall outside that set needs TryGetValue. Each static dictionary is
	/// filled through Add, so a repeated key would throw during type initialization and surface as
	/// a TypeInitializationException on first use of cMatchSetup.
	/// </summary>
	public static Dictionary<int, string> goalTypes = new Dictionary<int, string>()
	{
		{ 1, "openplay" },
		{ 2, "header" },
		{ 3, "corner" }
	};
	/// <summary>
	/// Keys are compared by the default ordinal, case-sensitive string comparer, so a lookup must
	/// match a key here character for character. Some entries come in pairs: directFKDistMin at 25
	/// is below directFKDistMax at 30, and shotsOutsideBoxSavedMin at 0.7 is below
	/// shotsOutisdeBoxSavedMax at 1. The four shotsOutBox outcome shares add to exactly 1.00 (0.45
	/// + 0.31 + 0.21 + 0.03), so raising one alters that total unless another drops by the same
	/// amount.
	/// </summary>
	public static Dictionary<string, float> aiDefines = new Dictionary<string, float>()
	{
		{ "crossFKDistX", 20f },
		{ "crossFKDistY", 25f },
		{ "directFKDistMin", 25f },
		{ "directFKDistMax", 30f },
		{ "maxHeightKick", 0.2f },
		{ "maxHeightVolley", 1.2f },
		{ "maxDistTapIn", 2f },
		{ "outPostTapIn", 1f },
		{ "inPostAimTapIn", 1f },
		{ "noCurlDistX", 5f },
		{ "maxDistPlaced", 20f },
		{ "maxDistShot", 30f },
		{ "maxDistVolley", 20f },
		{ "maxAboveHeadHeader", 0.3f },
		{ "maxDistHeader", 12f },
		{ "maxShotDist", 28f },
		{ "maxShotWidth", 15f },
		{ "maxHeaderDist", 12f },
		{ "maxHeaderWidth", 9f },
		{ "narrowShotDist", 2f },
		{ "narrowShotAllowedWidth", 8f },
		{ "neverShootNarrowDist", 0.3f },
		{ "maxShotErrH", 0.3926991f },
		{ "maxShotErrV", 0.19634955f },
		{ "maxHeadedShotErrV", 1.0471976f },
		{ "maxShotErrPower", 0.5f },
		{ "percShotsOutBox", 0.45f },
		{ "shotsOutBoxOffTarget", 0.45f },
		{ "shotsOutBoxBlocked", 0.31f },
		{ "shotsOutBoxSaved", 0.21f },
		{ "shotsOutBoxScored", 0.03f },
		{ "shotsOutsideBoxSavedMin", 0.7f },
		{ "shotsOutisdeBoxSavedMax", 1f },
		{ "maxTackleReachDistance", 1f },
		{ "challengeWinChance", 0.2f }
	};
	/// <summary>
	/// Walk, jog and sprint rise through 2, 6 and 12, while back is the only negative entry at -5,
	/// so any code that compares or scales these values meets a sign change there.
	/// </summary>
	public static Dictionary<string, float> movements = new Dictionary<string, float>()
	{
		{ "walk", 2f },
		{ "jog", 6f },
		{ "sprint", 12f },
		{ "back", -5f }
	};
	/// <summary>
	/// Because these are const, their values are copied into each caller at compile time, so an
	/// edit here reaches another assembly only after that assembly is rebuilt. The weights span
	/// from 0.3 for LONGBALL_WEIGHT to 20000 for HOLD_WEIGHT.
	/// </summary>
	public const float CROSS_WEIGHT = 95f;
	public const float CLEAR_WEIGHT = 565f;
	public const float CLEAR_PANIC_WEIGHT = 65f;
	public const float CLEAR_PANIC_CHANCE = 0.3f;
	public const float PASS_WEIGHT = 20f;
	public const float BACKPASS_WEIGHT = 2300f;
	public const float LONGBALL_WEIGHT = 0.3f;
	public const float SPACEBALL_WEIGHT = 100.5f;
	public const float HOLD_WEIGHT = 20000f;
	public const float STANDOFF_WEIGHT = 1500f;
	public const float CATCH_WEIGHT = 1f;
	public const float DRIBBLE_WEIGHT = 1800f;
	public const float SHOOT_WEIGHT = 550f;
	public const float HEADER_HEIGHT = 2.5f;
	public const float SKILL_SKEW = 2f;
	/// <summary>
	/// MIN_FRESHNESS at 0.82 sits 0.03 below MAX_FRESHNESS at 0.85.
	/// </summary>
	public const float MIN_FRESHNESS = 0.82f;
	public const float MAX_FRESHNESS = 0.85f;
	public const float FRESHNESS_UPDATE_TICK = 60f;
	/// <summary>
	/// Six distinct float codes, 1 through 6, in the order KO, HT, FT, ETKO, ETHT, ETFT. Whole
	/// numbers this small are stored exactly in float, so equality tests against them see no
	/// rounding.
	/// </summary>
	public const float CONST_TIMING_KO = 1f;
	public const float CONST_TIMING_HT = 2f;
	public const float CONST_TIMING_FT = 3f;
	public const float CONST_TIMING_ETKO = 4f;
	public const float CONST_TIMING_ETHT = 5f;
	public const float CONST_TIMING_ETFT = 6f;
    /// <summary>
    /// Eleven inner lists, the same count as cPlayerSetup.starting, each holding three identical
    /// cCornerPos entries. An outer index above 10 or an inner index above 2 throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public List<List<cCornerPos>> cornerDefencePos = new List<List<cCornerPos>> {
        new List<cCornerPos>{
            // Rows vary only in their offsets and labels: two use frontPost, one uses backPost,
            // seven use penaltySpot (the two awayFromBall rows are identical), and the last uses
            // centreSpot with towardRight.
            new cCornerPos( 0.5f, 0.25f, "frontPost", "towardBall" ),
            new cCornerPos( 0.5f, 0.25f, "frontPost", "towardBall" ),
            new cCornerPos( 0.5f, 0.25f, "frontPost", "towardBall" ),
        },
        new List<cCornerPos>{
            new cCornerPos( 2, 3, "frontPost", "towardBall" ),
            new cCornerPos( 2, 3, "frontPost", "towardBall" ),
            new cCornerPos( 2, 3, "frontPost", "towardBall" ),
        },
        new List<cCornerPos>{
            new cCornerPos( 0.5f, 0.25f, "backPost", "towardBall" ),
            new cCornerPos( 0.5f, 0.25f, "backPost", "towardBall" ),
            new cCornerPos( 0.5f, 0.25f, "backPost", "towardBall" ),
        },
        new List<cCornerPos>{
            new cCornerPos( -5, 1, "penaltySpot", "towardBall" ),
            new cCornerPos( -5, 1, "penaltySpot", "towardBall" ),
            new cCornerPos( -5, 1, "penaltySpot", "towardBall" ),
        },
        new List<cCornerPos>{
            new cCornerPos( -5, 1, "penaltySpot", "awayFromBall" ),
            new cCornerPos( -5, 1, "penaltySpot", "awayFromBall" ),
            new cCornerPos( -5, 1, "penaltySpot", "awayFromBall" ),
        },
        new List<cCornerPos>{
            new cCornerPos( -5, 1, "penaltySpot", "awayFromBall" ),
            new cCornerPos( -5, 1, "penaltySpot", "awayFromBall" ),
            new cCornerPos( -5, 1, "penaltySpot", "awayFromBall" ),
        },
        new List<cCornerPos>{
            new cCornerPos( 0, 5, "penaltySpot", "towardBall" ),
            new cCornerPos( 0, 5, "penaltySpot", "towardBall" ),
            new cCornerPos( 0, 5, "penaltySpot", "towardBall" ),
        },
        new List<cCornerPos>{
            new cCornerPos( 1, 4, "penaltySpot", "towardBall" ),
            new cCornerPos( 1, 4, "penaltySpot", "towardBall" ),
            new cCornerPos( 1, 4, "penaltySpot", "towardBall" ),
        },
        new List<cCornerPos>{
            new cCornerPos( 2, 5, "penaltySpot", "towardBall" ),
            new cCornerPos( 2, 5, "penaltySpot", "towardBall" ),
            new cCornerPos( 2, 5, "penaltySpot", "towardBall" ),
        },
        new List<cCornerPos>{
            new cCornerPos( 0, 6, "penaltySpot", "towardBall" ),
            new cCornerPos( 0, 6, "penaltySpot", "towardBall" ),
            new cCornerPos( 0, 6, "penaltySpot", "towardBall" ),
        },
        new List<cCornerPos>{
            new cCornerPos( -2, 3, "centreSpot", "towardRight" ),
            new cCornerPos( -2, 3, "centreSpot", "towardRight" ),
            new cCornerPos( -2, 3, "centreSpot", "towardRight" ),
        },
    };
	/// <summary>
	/// These are plain fields with no checks. pitchmin stays below pitchmax in both components: 90
	/// is under 120, and 41.8 is under 90.
	/// </summary>
	public class cDimensions
	{
		public v2d pitchmin = new v2d( 90, 41.8f );
		public v2d pitchmax = new v2d( 120, 90 );
		public v2d penaltyarea = new v2d( 16.5f, 40.3f );
		public v2d goalarea = new v2d( 5.5f, 18.3f );
		public float penaltyspot = 11;
		public v3d goal = new v3d( 2, 7.32f, 2.44f );
		public float post = 0.05f;
		/// <summary>
		/// centreCircle, wall, cornerwall and penwall are four separate fields that each hold 9.15,
		/// and cornerarc at 0.915 is one tenth of that, so editing one leaves the others unchanged.
		/// </summary>
		public float centreCircle = 9.15f;
		public float wall = 9.15f;
		public float cornerwall = 9.15f;
		public float penwall = 9.15f;
		public float cornerarc = 0.915f;
		/// <summary>
		/// The second component, -41.8, is the negative of pitchmin's second component, yet the two
		/// are separate literals, so moving one does not move the other.
		/// </summary>
		public v3d tunnel = new v3d( 0, -41.8f, 0 );
	}
	public class cKick
	{
		/// <summary>
		/// Each pair goes to cRange in the same order. touch and roll share the value 5, and strike
		/// and drive are separate objects built from the identical pair 25 and 36, so they can be
		/// tuned apart.
		/// </summary>
		public cRange touch = new cRange( 0, 5 );
		public cRange roll = new cRange( 5, 12 );
		public cRange place = new cRange( 15, 22 );
		public cRange strike = new cRange( 25, 36 );
		public cRange drive = new cRange( 25, 36 );
		public cRange head = new cRange( 8, 16 );
		public float maxCurl = 0.08726647f;
	}
	public class cTimings
	{
		/// <summary>
		/// Each restart array holds two floats, read at index 0 or 1; cornerReturn's second value
		/// is 0.
		/// </summary>
		public float[] goalKickReturn = new float[] { 7f, 5f };
		public float[] cornerReturn = new float[] { 3f, 0f };
		public float[] throwInReturn = new float[] { 3f, 5f };
		public float replayMaxTime = 6f;
		/// <summary>
		/// subStoppageTime is 40, while goalStoppageTime and redCardStoppageTime are both 30, each
		/// an independent field.
		/// </summary>
		public float subStoppageTime = 40f;
		public float goalStoppageTime = 30f;
		public float redCardStoppageTime = 30f;
	}
	public class cPlayerSetup
	{
		/// <summary>
		/// starting (11) plus subs (7) sums to 18, and subsPermitted (3) is less than subs.
		/// </summary>
		public int starting = 11;
		public int subs = 7;
		public int subsPermitted = 3;
	}
	/// <summary>
	/// Holds two float offsets with two labels. Across the tables, rel is penaltySpot, frontPost,
	/// backPost or centreSpot, and plusYDir is towardBall, awayFromBall, towardLeft, towardRight or
	/// empty.
	/// </summary>
	public class cCornerPos
	{
		public float x;
		public float y;
		public string rel;
		public string plusYDir;
		/// <summary>
		/// plusYDir is optional, yet every call in this class passes all four arguments, with
		/// string.Empty where no direction label is given.
		/// </summary>
		public cCornerPos( float x, float y, string rel, string plusYDir = "" )
		{
			this.x = x;
			this.y = y;
			this.rel = rel;
			this.plusYDir = plusYDir;
		}
	}

	/// <summary>
	/// The constructor stores the caller's list reference, not a copy, so later edits to that list
	/// show through pos.
	/// </summary>
	public class cCornerPlayer
	{
		public int playerNum;
		public List<cCornerPos> pos;
		public cCornerPlayer( int playerNum, List<cCornerPos> pos )
		{
			this.playerNum = playerNum;
			this.pos = pos;
		}
	}
	/// <summary>
	/// All three table entries use takerL 7 and takerR 11, and both numbers also appear among their
	/// own players.
	/// </summary>
	public class cCorner
	{
		public int takerL;
		public int takerR;
		public List<cCornerPlayer> players;
		public cCorner( int takerL, int takerR, List<cCornerPlayer> players )
		{
			this.takerL = takerL;
			this.takerR = takerR;
			this.players = players;
		}
	}
	/// <summary>
	/// Three setups, each listing players 2 to 11 (never 1) with three positions apiece. The first
	/// two differ only in a few second or third offsets for players 2, 3, 5, 6 and 7. The third
	/// moves position sets between players: player 6 takes the frontPost set player 10 has in the
	/// first two, player 7 takes player 11's set, player 10 takes player 6's repeated (0, -5) set
	/// from the second, and player 11 takes player 7's set from the second.
	/// </summary>
	public List<cCorner> corners = new List<cCorner> {
		new cCorner( 7, 11, new List<cCornerPlayer> {
			new cCornerPlayer( 2, new List<cCornerPos> {
					new cCornerPos( 0, 5, "centreSpot", "towardRight" ),
					new cCornerPos( 0, 6, "centreSpot", "towardRight" ),
					new cCornerPos( 0, 5, "centreSpot", "towardRight" ),
				}
			),
			new cCornerPlayer( 3, new List<cCornerPos> {
					new cCornerPos( 5, 2, "penaltySpot", "awayFromBall" ),
					new cCornerPos( 0, 1, "penaltySpot", "awayFromBall" ),
					new cCornerPos( 0, 2, "penaltySpot", "awayFromBall" ),
				}
			),
			new cCornerPlayer( 4, new List<cCornerPos> {
					new cCornerPos( 4, 5, "penaltySpot", "awayFromBall" ),
					new cCornerPos( -1, -2, "penaltySpot", string.Empty ),
					new cCornerPos( 1, 1, "frontPost", string.Empty ),
				}
			),
			new cCornerPlayer( 5, new List<cCornerPos> {
					new cCornerPos( 0, 5, "centreSpot", "towardLeft" ),
					new cCornerPos( 0, 6, "centreSpot", "towardLeft" ),
					new cCornerPos( 0, 5, "centreSpot", "towardLeft" ),
				}
			),
			new cCornerPlayer( 6, new List<cCornerPos> {
					new cCornerPos( 0, -5, "penaltySpot", string.Empty ),
					new cCornerPos( 0, -6, "penaltySpot", string.Empty ),
					new cCornerPos( 0, -5, "penaltySpot", string.Empty ),
				}
			),
			new cCornerPlayer( 7, new List<cCornerPos> {
					new cCornerPos( 0, -8, "penaltySpot", string.Empty ),
					new cCornerPos( 0, -4, "penaltySpot", string.Empty ),
					new cCornerPos( 0, -3, "penaltySpot", string.Empty ),
				}
			),
			new cCornerPlayer( 8, new List<cCornerPos> {
					new cCornerPos( 0, -8, "penaltySpot", string.Empty ),
					new cCornerPos( 0, -4, "penaltySpot", string.Empty ),
					new cCornerPos( 0, -1, "penaltySpot", string.Empty ),
				}
			),
			new cCornerPlayer( 9, new List<cCornerPos> {
					new cCornerPos( -7, 1, "penaltySpot", string.Empty ),
					new cCornerPos( 0, 2, "penaltySpot", string.Empty ),
					new cCornerPos( -6, 8, "penaltySpot", string.Empty ),
				}
			),
			new cCornerPlayer( 10, new List<cCornerPos> {
					new cCornerPos( 8, -2, "frontPost", "towardBall" ),
					new cCornerPos( 5, 2, "frontPost", "towardBall" ),
					new cCornerPos( 2, 4, "frontPost", "towardBall" ),
				}
			),
			new cCornerPlayer( 11, new List<cCornerPos> {
					new cCornerPos( -10, -4, "penaltySpot", string.Empty ),
					new cCornerPos( -10, -4, "penaltySpot", string.Empty ),
					new cCornerPos( -8, 3, "penaltySpot", "towardBall" ),
				}
			),
		}),
		new cCorner( 7, 11, new List<cCornerPlayer> {
			new cCornerPlayer( 2, new List<cCornerPos> {
					new cCornerPos( 0, 5, "centreSpot", "towardRight" ),
					new cCornerPos( 0, 5, "centreSpot", "towardRight" ),
					new cCornerPos( 0, 5, "centreSpot", "towardRight" ),
				}
			),
			new cCornerPlayer( 3, new List<cCornerPos> {
					new cCornerPos( 5, 2, "penaltySpot", "awayFromBall" ),
					new cCornerPos( 0, 1, "penaltySpot", "awayFromBall" ),
					new cCornerPos( 0, 1, "penaltySpot", "awayFromBall" ),
				}
			),
			new cCornerPlayer( 4, new List<cCornerPos> {
					new cCornerPos( 4, 5, "penaltySpot", "awayFromBall" ),
					new cCornerPos( -1, -2, "penaltySpot", string.Empty ),
					new cCornerPos( 1, 1, "frontPost", string.Empty ),
				}
			),
			new cCornerPlayer( 5, new List<cCornerPos> {
					new cCornerPos( 0, 5, "centreSpot", "towardLeft" ),
					new cCornerPos( 0, 5, "centreSpot", "towardLeft" ),
					new cCornerPos( 0, 5, "centreSpot", "towardLeft" ),
				}
			),
			new cCornerPlayer( 6, new List<cCornerPos> {
					new cCornerPos( 0, -5, "penaltySpot", string.Empty ),
					new cCornerPos( 0, -5, "penaltySpot", string.Empty ),
					new cCornerPos( 0, -5, "penaltySpot", string.Empty ),
				}
			),
			new cCornerPlayer( 7, new List<cCornerPos> {
					new cCornerPos( 0, -8, "penaltySpot", string.Empty ),
					new cCornerPos( 0, -4, "penaltySpot", string.Empty ),
					new cCornerPos( 0, -4, "penaltySpot", string.Empty ),
				}
			),
			new cCornerPlayer( 8, new List<cCornerPos> {
					new cCornerPos( 0, -8, "penaltySpot", string.Empty ),
					new cCornerPos( 0, -4, "penaltySpot", string.Empty ),
					new cCornerPos( 0, -1, "penaltySpot", string.Empty ),
				}
			),
			new cCornerPlayer( 9, new List<cCornerPos> {
					new cCornerPos( -7, 1, "penaltySpot", string.Empty ),
					new cCornerPos( 0, 2, "penaltySpot", string.Empty ),
					new cCornerPos( -6, 8, "penaltySpot", string.Empty ),
				}
			),
			new cCornerPlayer( 10, new List<cCornerPos> {
					new cCornerPos( 8, -2, "frontPost", "towardBall" ),
					new cCornerPos( 5, 2, "frontPost", "towardBall" ),
					new cCornerPos( 2, 4, "frontPost", "towardBall" ),
				}
			),
			new cCornerPlayer( 11, new List<cCornerPos> {
					new cCornerPos( -10, -4, "penaltySpot", string.Empty ),
					new cCornerPos( -10, -4, "penaltySpot", string.Empty ),
					new cCornerPos( -8, 3, "penaltySpot", "towardBall" ),
				}
			),
		}),
		new cCorner( 7, 11, new List<cCornerPlayer> {
			new cCornerPlayer( 2, new List<cCornerPos> {
					new cCornerPos( 0, 5, "centreSpot", "towardRight" ),
					new cCornerPos( 0, 5, "centreSpot", "towardRight" ),
					new cCornerPos( 0, 5, "centreSpot", "towardRight" ),
				}
			),
			new cCornerPlayer( 3, new List<cCornerPos> {
					new cCornerPos( 5, 2, "penaltySpot", "awayFromBall" ),
					new cCornerPos( 0, 1, "penaltySpot", "awayFromBall" ),
					new cCornerPos( 0, 1, "penaltySpot", "awayFromBall" ),
				}
			),
			new cCornerPlayer( 4, new List<cCornerPos> {
					new cCornerPos( 4, 5, "penaltySpot", "awayFromBall" ),
					new cCornerPos( -1, -2, "penaltySpot", string.Empty ),
					new cCornerPos( 1, 1, "frontPost", string.Empty ),
				}
			),
			new cCornerPlayer( 5, new List<cCornerPos> {
					new cCornerPos( 0, 5, "centreSpot", "towardLeft" ),
					new cCornerPos( 0, 5, "centreSpot", "towardLeft" ),
					new cCornerPos( 0, 5, "centreSpot", "towardLeft" ),
				}
			),
			new cCornerPlayer( 6, new List<cCornerPos> {
					new cCornerPos( 8, -2, "frontPost", "towardBall" ),
					new cCornerPos( 5, 2, "frontPost", "towardBall" ),
					new cCornerPos( 2, 4, "frontPost", "towardBall" ),
				}
			),
			new cCornerPlayer( 7, new List<cCornerPos> {
					new cCornerPos( -10, -4, "penaltySpot", string.Empty ),
					new cCornerPos( -10, -4, "penaltySpot", string.Empty ),
					new cCornerPos( -8, 3, "penaltySpot", "towardBall" ),
				}
			),
			new cCornerPlayer( 8, new List<cCornerPos> {
					new cCornerPos( 0, -8, "penaltySpot", string.Empty ),
					new cCornerPos( 0, -4, "penaltySpot", string.Empty ),
					new cCornerPos( 0, -1, "penaltySpot", string.Empty ),
				}
			),
			new cCornerPlayer( 9, new List<cCornerPos> {
					new cCornerPos( -7, 1, "penaltySpot", string.Empty ),
					new cCornerPos( 0, 2, "penaltySpot", string.Empty ),
					new cCornerPos( -6, 8, "penaltySpot", string.Empty ),
				}
			),
			new cCornerPlayer( 10, new List<cCornerPos> {
					new cCornerPos( 0, -5, "penaltySpot", string.Empty ),
					new cCornerPos( 0, -5, "penaltySpot", string.Empty ),
					new cCornerPos( 0, -5, "penaltySpot", string.Empty ),
				}
			),
			new cCornerPlayer( 11, new List<cCornerPos> {
					new cCornerPos( 0, -8, "penaltySpot", string.Empty ),
					new cCornerPos( 0, -4, "penaltySpot", string.Empty ),
					new cCornerPos( 0, -4, "penaltySpot", string.Empty ),
				}
			),
		}),
	};
}
