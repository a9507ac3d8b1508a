/*
 * Holds the game's shared configuration as one static class of values: build switches, server and
 * image addresses, PlayerPrefs and save-file keys, data-file section numbers and delimiters,
 * numbered code sets for messages, transfers, tactics, facilities and screens, and lookup tables
 * for manager levels, facility trees, player ageing and cups. The const members are folded into
 * every caller at compile time, so changing one means rebuilding all code that reads it. The
 * static fields are built once, when Constants is first touched, and then shared by the whole
 * process. Several tables use other members' values as keys or weights instead of writing the
 * numbers out, so renumbering one constant can re-key or reweight a table far from where it is
 * declared.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using Date = SerializableDateTime;

public static partial class Constants
{
    /*
	 *  Build constants
	 */
    public const PlatformType PLATFORM_TYPE = PlatformType.Mobile;
    /// <summary>
    /// This is a separate member from VERSION_NUMBER further down, which holds a text label rather
    /// than dotted numbers, so neither value is derived from the other and each has to be edited on
    /// its own.
    /// </summary>
    public const string iOS_BUILD_VERSION = "1.04.03";
    /// <summary>
    /// This agrees with PLATFORM_TYPE being Mobile just above, but both are independent constants
    /// and nothing ties them together, so flipping one for a desktop build leaves the other as it
    /// was.
    /// </summary>
    public const bool IS_DESKTOP = false;
    /// <summary>
    /// Every switch in this block is const, so a test such as if (DEVELOPMENT_MODE) is settled when
    /// the code is compiled: a branch under a false switch is reported as unreachable and never
    /// runs, and changing a switch needs every reader rebuilt.
    /// </summary>
    public const bool DEVELOPMENT_MODE = false;
    public const bool ZULU_MODE = false;
    /// <summary>
    /// This switch is separate from DEBUG_LOG further down, which is true in this build, so turning
    /// this one off does not silence code that tests DEBUG_LOG, and the reverse also holds.
    /// </summary>
    public const bool LOGGING_ENABLED = false;
    public const bool LIVE_SCORES_ENABLED = false;
    public const bool NEW_CUPS_ENABLED = false;
    /// <summary>
    /// Steam has its own platform number, PLATFORM_STEAM = 4, in the platform ids further down;
    /// this debug switch is a different member and does not change that number.
    /// </summary>
    public const bool STEAM_DEBUG = false;
    public const bool USE_YEN_FOR_CHINA_BUILD = false;



    /*
	 *  Server-related constants
	 */

    public const string SP_URL = "https://www.game-portal.example/sp-ajax.php";

    /// <summary>
    /// Languages keyed by PrefLang code, the suffix of their Translation_File_ resource.
    /// </summary>
    public static Dictionary<string, string> AVAILABLE_LANGUAGES = new Dictionary<string, string>
	{
		{"en_EN", "English"},
		{"es_ES", "Español"},
		{"fr_FR", "Français"},
		{"de_DE", "Deutsch"},
		{"it_IT", "Italiano"},
		{"nl_NL", "Nederlands"},
		{"pt_PT", "Português"},
		{"tr_TR", "Türkçe"} 
	};



    /*
	 * Game name
	 */
    public const string CONST_WEST_GAME_NAME_LONG = "Football Boss 2018";
    /// <summary>
    /// The value holds non-ASCII characters, as do some language names in AVAILABLE_LANGUAGES, so
    /// the source file has to stay in an encoding such as UTF-8 that keeps them; saving it in a
    /// narrower encoding would change the compiled strings.
    /// </summary>
    public const string CONST_CHINA_GAME_NAME_CHINESE = "中超足球经理OL";
    public const string CONST_CHINA_GAME_NAME_ENGLISH = "Top Football Masters";

    /*
	 * Same or different, for China and International
	 */
    public const string APP_ID_CHINA = "com.example.china2018";
    /// <summary>
    /// Both app ids use reverse-domain form, and each is the kind of value GOOGLE_PLAY_LINK_PREFIX
    /// expects straight after its closing 'id=' when a store address is built.
    /// </summary>
    public const string APP_ID_DEFAULT = "com.example.game2018";

    // iOS Authentication and Keychain retries
    public const int IOS_AUTHENTICATION_RETRY = 3;

    /*
	 * Keychain Keys
	 */
    public const string IOS_HAS_DEVICE_ID = "ioshasdeviceid1234";
    /// <summary>
    /// The keychain looks entries up by exact key, so editing any of these three strings does not
    /// move stored entries: values saved under the old key stay under it and reads under the new
    /// key find nothing.
    /// </summary>
    public const string IOS_KEYCHAIN_PLATFORM_ID = "ioskeychainplatformid1234";
    public const string IOS_KEYCHAIN_PLATFORM_NAME = "ioskeychainplatformname1234";

    // Seed values
    public const int MAX_SEED = 32768;

    /*
	 * PlayerPref Keys
	 * @NOTE If you change some, you must change keys in Plugins/iOS/KeychainTools too
	 */
    public const string PLAYER_USERNAME_KEY = "playerusernamekey1234";
    /// <summary>
    /// Each stored key has to be a unique string. Two constants with the same text would read and
    /// write one shared slot, which is why the aliases further down are declared as other constants
    /// rather than copied text.
    /// </summary>
    public const string SHOW_TUTORIAL_KEY = "showtutorial";
    public const string HAS_BOUGHT_LIMITED_OFFER = "hasboughtlimitedoffer";

    /// <summary>
    /// The start seed, 20,479, lies below MAX_SEED, 32,768 (2 to the power 15), so it sits inside
    /// any range that MAX_SEED caps.
    /// </summary>
    public const int START_SEED = 20479;

    /// <summary>
    /// This is a text label with no digits, unlike iOS_BUILD_VERSION, so code that compares or
    /// parses version numbers cannot take one from this value.
    /// </summary>
    public const string VERSION_NUMBER = "DEV";


    /*
	 * Facebook
	 */
    public const long FACEBOOK_ID = 0;

    // Big Data Keys

    public const string GLOBAL_DATA_FILENAME = "unity_assets";
    /// <summary>
    /// The stored tag text differs from the constant's name. Data is read and written by the string
    /// value, so renaming the constant leaves stored data alone, while changing the string points
    /// reads at a different entry.
    /// </summary>
    public const string GLOBAL_DATA_TAG_SMCREDITS = "polygon_count";

    // The value to multiple by to get the amount shown in Chinace Yen
    public const double CONST_CHINESE_CONVERSION = 8.55;

    /// <summary>
    /// The start year and CONST_DEFAULT_START_DATE below are separate values, and nothing in this
    /// class computes one from the other, so changing the year leaves the start date as it is.
    /// </summary>
    public const int CONST_GAME_START_YEAR = 2017;
    public const long CONST_DEFAULT_START_DATE = 1502460000;

    //Manager Details
    public const string DEFAULT_MANAGER_NAME = "Mr. Manager";

    public const bool DEBUG_LOG = true;
    public const int DEBUG_SET_RESULT = 0; // 0 = VANILLA, 1 = WIN, 2 = LOSE
    public const bool SCROLL_TO_TOP_ENABLED = true;
    public const string ZULU_STRING = "xxxx";

    //Audio - background music and match sounds

    public const float MUSIC_VOLUME = 0.12F;
    /// <summary>
    /// On a 0-to-1 volume scale, music plays at 12 percent of full level and match sounds at 20
    /// percent; both are float literals, hence the F and f suffixes.
    /// </summary>
    public const float MATCH_SOUNDS_VOLUME = 0.2f;

    //UI Actions
    public const string BUTTON_ON_COLOUR = "25B800FF";
    /// <summary>
    /// Both strings are eight hex digits. BUTTON_OFF_COLOUR has the same text as COLOUR_RED further
    /// down, but the two are separate constants and stay equal only while both are edited together.
    /// </summary>
    public const string BUTTON_OFF_COLOUR = "FF0000FF";

    /*
	 * Costs
	 */
    public const int PLAYER_BOOST_COST_HEAL = 200;
    /// <summary>
    /// Healing costs 200, twice the 100 charged for each of the fitness, morale and scout boosts.
    /// No currency is named for these costs anywhere in this class.
    /// </summary>
    public const int PLAYER_BOOST_COST_FITNESS = 100;
    public const int PLAYER_BOOST_COST_MORALE = 100;
    public const int PLAYER_BOOST_COST_SCOUT = 100;

    public const int RESET_FACILITIES_COST = 500;

    /*
	 * Intervals
	 */
    public const int CONST_AUTOMATIC_SAVE_INTERVAL_MILLISECS = 300000; // every 5 minutes
    /// <summary>
    /// One millisecond, against an automatic save interval of 300,000 ms, which is 300 s. A timer
    /// set to this spinner duration fires almost at once.
    /// </summary>
    public const int CONST_2DPITCH_SPINNER_DURATION_MILLISECS = 1;

    //Webservice - AJAX Related
    public const string AJAX_REQUEST_URL = "projectx-ajax.php";

    //Name Packs
    public const int DEFAULT_NAME_PACK_ID = 16;
    /// <summary>
    /// The default pack (16) and the empty pack (18) have different ids, so a stored selection of
    /// 18 can be told apart from the default, and neither can be mistaken for the other.
    /// </summary>
    public const int EMPTY_NAME_PACK_ID = 18;
    public const string DEFAULT_NAME_PACK_NAME = "Ultra World Pack";
    /// <summary>
    /// The string stops right after the packid parameter, so a pack number is appended with nothing
    /// in between; appending DEFAULT_NAME_PACK_ID produces a query that ends in packid=16.
    /// </summary>
    public const string AJAX_NAME_PACK_DOWNLOAD = "http://www.game-portal.example/sp-name-pack-download.php?packid=";

    // Facebook Invites
    public const string FACEBOOK_INVITES_URL = "facebook-request-save-ajax.php";

    /// <summary>
    /// Like AJAX_REQUEST_URL and FACEBOOK_INVITES_URL, these are bare script names with no scheme
    /// or host, whereas SP_URL is absolute, so these resolve only against a base address.
    /// </summary>
    public const string HELP_AJAX_URL = "help-ajax-mobile.php";
    public const string SHOP_AJAX_URL = "shop-mobile.php";
    public const string PROFILE_AJAX_URL = "profile-ajax.php";

    //Google Chart API
    public const string GOOGLE_CHART_API_URL = "https://chart.googleapis.com/";

    //Data File
    public const string DATA_FILE_DOWNLOAD = "//static-cdn.example/spdata/projxdata-09-2016-03.js";
    /// <summary>
    /// These are plain names with no path or extension, unlike DATA_FILE_DOWNLOAD above, which is a
    /// full address starting with two slashes and no scheme.
    /// </summary>
    public const string DATA_FILE_NAME = "DataFile-2017-10";
    public const string NAME_PACK_FILE_NAME = "NamePack-2017-10";

    /// <summary>
    /// The container address ends in a slash, so an object name is appended directly, with no
    /// separator to add, to form the full path of one stored save.
    /// </summary>
    public const string SAVE_GAME_CONTAINER = "https://storage.googleapis.com/save_games/";

    /// <summary>
    /// 20,000 ms is 20 s. With MAX_WEB_REQUEST_ATTEMPTS at 2, two attempts that both time out take
    /// about 40 s when they run one after the other.
    /// </summary>
    public const int CONST_AJAX_REQUEST_TIMEOUT_MILLIS = 20000;

    //Arrays

    public static readonly int[] STAFF_IDS = { 2, 3, 4, 8, 9, 16, 41, 261, 43808, 49051, 50659, 8071005, 430237, 520502, 654661, 1444089, 2150248, 2596984, 2933715, 3034117, 3370947, 3373068, 4618999, 4759491, 4884559, 1393808, 7355409, 8730415, 8071005, 8169915, 3062483, 9308449, 9343493, 9343429,9333467,9343352,864894,7487147,10576938,11669059,14156855,10546407};

    /// <summary>
    /// At most four countries are picked at once, out of the 35 codes in
    /// g_countrydata_playable_list.
    /// </summary>
    public const int CONST_MAX_NUM_COUNTRIES_SELECTABLE = 4;
    /// <summary>
    /// Country lists start at id 3: id 1 is the "Friendly" placeholder row and id 2 the free agents.
    /// </summary>
    public const int IDX_FIRST_COUNTRY = 3;

    /*
	 *  PlayerPref keys
	 */

    public const string PREFS_LOCAL_PLATFORM_CID = "prefscid";
    /// <summary>
    /// Local-platform keys are kept apart from the PREFS_SERVER_PLATFORM_* keys below, so the local
    /// id and the server's copy of it sit in different stored slots and can differ.
    /// </summary>
    public const string PREFS_LOCAL_PLATFORM_USERNAME = "prefusername";

    /// <summary>
    /// PLAYER_PREFS_SERVER_ID is declared as this constant rather than as its own text, so both
    /// names read and write the same stored value and cannot drift apart.
    /// </summary>
    public const string PREFS_SERVER_CID = "prefservercid";
    public const string PREFS_GUEST_KEY = "prefguestkey";
    public const string PREFS_SESSION_ID = "prefssessionid";

    public const string PREFS_SERVER_PLATFORM_CID = "prefserverplatcid";
    public const string PREFS_SERVER_PLATFORM_USERNAME = "prefserverplatusername";
    /// <summary>
    /// This is a different key from PREF_LANG, so the server language and the language chosen in
    /// the app are stored separately and can hold different codes at the same time.
    /// </summary>
    public const string PREFS_SERVER_LANG = "prefsserverlang";
    public const string PREFS_SERVER_REGISTERED = "prefserverregistered";

    /// <summary>
    /// PLAYER_PREFS_OFFER_DATE is declared as this constant, so either name reaches the same stored
    /// date.
    /// </summary>
    public const string PREFS_SERVER_OFFER_DATE = "prefofferdate";

    /// <summary>
    /// These keys are capitalised words rather than the lower-case runs used above. Keys are
    /// compared exactly, so 'MatchSpeed' and 'matchspeed' would be two different slots.
    /// </summary>
    public const string PREFS_HIGHLIGHT_MODE = "HighlightMode";
    public const string PREFS_MATCH_SPEED = "MatchSpeed";
    /// <summary>
    /// The stored value is a language code such as en_EN, the form used as the keys of
    /// AVAILABLE_LANGUAGES. PLAYER_PREFS_LANGUAGE is declared as this constant.
    /// </summary>
    public const string PREF_LANG = "PrefLang";

    public const string PREFS_FACEBOOK_USER_ID = "preffacebookid";

    public const string PREFS_SERVER_SAVE_SLOTS = "prefserversaveslots";

    /// <summary>
    /// The selected pack id and the pack name are stored under two keys, so writing one does not
    /// update the other; both need writing together to stay consistent.
    /// </summary>
    public const string PREFS_HAS_DATAPACK_CHANGED = "hasdatapackchanged";

    public const string PREFS_SELECTED_NAME_PACK_ID = "selectednamepackid";
    public const string PREFS_NAME_PACK_NAME = "namepackname";

    // Analytics
    public const string PREFS_ANALYTICS_TUTORIAL_COMPLETE = "prefanalyticstutorialcomplete";
    /// <summary>
    /// Every analytics key begins with 'prefanalytics', which keeps them in a separate family from
    /// the gameplay keys held in the same key-value store.
    /// </summary>
    public const string PREFS_ANALYTICS_MATCH_COMPLETE = "prefanalyticsmatchcomplete";
    public const string PREFS_ANALYTICS_FACEBOOK_LOGIN = "prefanalyticsfacebooklogin";

    public const string PREFS_ANALYTICS_VISITED_SHOP = "prefanalyticsvisitedshop";
    public const string PREFS_ANALYTICS_VISITED_SHOP_SPOTLIGHT = "prefanalyticsvisitedshopspotlight";
    public const string PREFS_ANALYTICS_VISITED_FACILITIES = "prefanalyticsvisitedfacilities";

    public const string PREFS_ANALYTICS_RUN_TRAINING = "prefanalyticsruntraining";
    public const string PREFS_ANALYTICS_RUN_SCOUT = "prefanalyticsrunscout";
    public const string PREFS_ANALYTICS_RUN_STADIUM_BUILDING = "prefanalyticsrunstadiumbuilding";
    public const string PREFS_ANALYTICS_SPENT_CLUB_POINTS = "prefanalyticsspentclubpoints";
    public const string PREFS_ANALYTICS_COMPLETED_TRANSFER = "prefanalyticscompletedtransfer";
    public const string PREFS_ANALYTICS_SIGNED_PLAYER = "prefanalyticssignedplayer";

    public const string PREF_HAS_SCHEDULED_NOTIFICATIONS = "HasScheduledNotifications";

    // Settings and cache keys, the same strings that Settings, Game and the screens read and write.
    public const string PLAYER_PREFS_MUSIC = "Music";
    /// <summary>
    /// The music and SFX keys hold the on and off numbers defined by VALUE_MUSIC_OPTION_* and
    /// VALUE_SFX_OPTION_* further down, not booleans.
    /// </summary>
    public const string PLAYER_PREFS_SFX = "SFX";
    public const string PLAYER_PREFS_SHADOWS = "ShadowsEnabled";
    /// <summary>
    /// These three aliases are declared as other key constants rather than as new text, so each
    /// stays identical to its original through any edit of that original.
    /// </summary>
    public const string PLAYER_PREFS_LANGUAGE = PREF_LANG;
    public const string PLAYER_PREFS_SERVER_ID = PREFS_SERVER_CID;
    public const string PLAYER_PREFS_OFFER_DATE = PREFS_SERVER_OFFER_DATE;
    /// <summary>
    /// These two strings equal SAVE_CLUB_IMAGE_CACHE_FILENAME and SAVE_LEAGUE_IMAGE_CACHE_FILENAME
    /// in the save section, so the pref key and the file name coincide; editing only one of a pair
    /// separates them.
    /// </summary>
    public const string PLAYER_PREFS_CLUB_IMAGE_CACHE = "SM2018_club_image_cache";
    public const string PLAYER_PREFS_LEAGUE_IMAGE_CACHE = "SM2018_league_image_cache";
    /// <summary>
    /// Logo paths; Game.LoadDefaultImage gives these the missing-club image.
    /// </summary>
    public const string CLUB_CACHE_PATH = "https://img.example/images/logos/clubs/";
    public const string LEAGUE_CACHE_PATH = "https://img.example/images/logos/leagues/";
    /// <summary>
    /// Music and SFX prefs hold 0 for on and 1 for off, as Settings.ToggleMusic and ToggleSFX store them.
    /// </summary>
    public const int VALUE_MUSIC_OPTION_ON = 0, VALUE_MUSIC_OPTION_OFF = 1;
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key when no default is passed, and 0 is the on
    /// value here, so a pref that was never written reads as on.
    /// </summary>
    public const int VALUE_SFX_OPTION_ON = 0, VALUE_SFX_OPTION_OFF = 1;

    /*
	 *  CSV Delimiters
	 */

    public const char SECTION_DELIMITER = '\x0001'; // 0x01
    /// <summary>
    /// Characters 1, 2 and 3 are non-printing control characters that ordinary names and numbers do
    /// not contain, so fields need no escaping against them. A field that did contain one would
    /// split at the wrong place.
    /// </summary>
    public const char ROW_DELIMITER = '\x0002'; // 0x02
    public const char FIELD_DELIMITER = '\x0003'; // 0x03
    public const char SAVE_SPACER = '\x2502'; // special character since we know its not in the compressed base 64 data. Unicode for '│'

    public const int CONST_SAVE_POINTER_AFTER_CHECKSUM = 66; //File Key, Version, Uncompressed, Compressed, Timestamp + Four Seperators

    /// <summary>
    /// 102,400 bytes is 100 × 1,024. A 250,000-byte save therefore splits into two full chunks of
    /// 102,400 and a last one of 45,600.
    /// </summary>
    public const int CONST_SAVE_FILE_CHUNK_SIZE = 102400; //100kb

    // Save
    public const int CONST_SAVE_TYPE_UNKNOWN = 0;
    /// <summary>
    /// Unknown is 0, so a save-type field left at its zero default reads as unset rather than as
    /// cloud or local.
    /// </summary>
    public const int CONST_SAVE_TYPE_CLOUD = 1;
    public const int CONST_SAVE_TYPE_LOCAL = 2;
    public const int MAX_WEB_REQUEST_ATTEMPTS = 2; // the maximum numebr of times we should attempt to send a web request before displaying an error
    /// <summary>
    /// The RETURN set and the CODE set agree that 0 means in progress and 1 means success, but 2 is
    /// ERROR_RETURN in one set and SESSION_ERROR_CODE in the other, so a 2 has to be read against
    /// the set it came from.
    /// </summary>
    public const int CONST_SAVE_IN_PROGRESS_RETURN = 0;
    public const int CONST_SAVE_SUCCESS_RETURN = 1;
    public const int CONST_SAVE_ERROR_RETURN = 2;
    public const int CONST_SAVE_IN_PROGRESS_CODE = 0;
    public const int CONST_SAVE_SUCCESS_CODE = 1;
    /// <summary>
    /// Codes 2 to 8 each name one kind of failure, while 0 and 1 mean still running and done, so a
    /// test of code &gt;= 2 picks out every failure in this set.
    /// </summary>
    public const int CONST_SAVE_SESSION_ERROR_CODE = 2;
    public const int CONST_SAVE_WRITE_ERROR_CODE = 3;
    public const int CONST_SAVE_GENERIC_ERROR_CODE = 4;
    public const int CONST_SAVE_INTERNAL_ERROR_CODE = 5;
    public const int CONST_SAVE_TIMEOUT_ERROR_CODE = 6;
    public const int CONST_SAVE_OVERWRITTEN_ERROR_CODE = 7;
    public const int CONST_SAVE_CANCELLED_ERROR_CODE = 8;

    //Game Wide Logic Constants
    public const int FACEBOOK_CONNECT_NUM_SLOTS_REWARD = 2;
    public const int CONST_CROSS_PROMOTE_POPUP_GAMES_INTERVAL = 20;
    /// <summary>
    /// 1,500,000,000 fits in int, whose largest value is 2,147,483,647. Adding
    /// DEFAULT_CASH_BUNDLE6_AMOUNT (1,000,000,000) gives 2,500,000,000, which does not fit, so int
    /// sums near this cap overflow.
    /// </summary>
    public const int CONST_CASH_INJECTION_BALANCE_CAP = 1500000000;

    // Some constants to help read the datafile
    public const int CONST_COUNTRYDATA_SECTION = 0;
    /// <summary>
    /// Section numbers run from 0 to 13 with no gaps, fourteen in all. Inserting a number in the
    /// middle would shift every later section and every reader that picks sections by these values.
    /// </summary>
    public const int CONST_LEAGUEDATA_SECTION = 1;
    public const int CONST_CLUBDATA_SECTION = 2;
    public const int CONST_STADIUMDATA_SECTION = 3;
    public const int CONST_PLAYERDATA_SECTION = 4;
    public const int CONST_PLAYERCLUBDATA_SECTION = 5;
    public const int CONST_PLAYERATTRIBUTES_SECTION = 6;
    public const int CONST_CLUBRIVALSDATA_SECTION = 7;
    public const int CONST_MANAGERDATA_SECTION = 8;
    public const int CONST_PLAYERATTRIBUTESRANK_SECTION = 9;
    public const int CONST_CONTINENTALCOMPNAMES_SECTION = 10;
    public const int CONST_CONTINENTALCOMPENTRANTS_SECTION = 11;
    public const int CONST_CONTINENTALCOMPSTADIUM_SECTION = 12;
    /// <summary>
    /// 13 is the highest section number, so a new section added at the end takes 14 and leaves the
    /// existing numbers unchanged.
    /// </summary>
    public const int CONST_CUPDATA_SECTION = 13;

    /// <summary>
    /// Gameplay switches. Every one in this block is true except CONST_AWARDS_ENABLED, and because
    /// they are const, each is fixed for a given build.
    /// </summary>
    public const bool CONTINENTAL_COMPS_ENABLED = true;
    public const bool SUSPENSIONS_ENABLED = true;
    public const bool INJURIES_ENABLED = true;
    public const bool PLAYER_RETIREMENT_ENABLED = true;
    public const bool RESTING_PLAYERS_ENABLED = true;
    public const bool CONST_TRANSFERS_ENABLED = true;
    public const bool CONST_AWARDS_ENABLED = false; // Disabled as we don't have enough data to make this reliable
    public const bool CONST_STADIUM_BUILDER_ENABLED = true;

    public const bool MANUAL_SAVE_ONLY = false;

    /// <summary>
    /// Manager point thresholds indexed by level, with index 0 at zero points. The values must stay
    /// non-decreasing, or a higher level would need fewer points than the one before it. The array
    /// holds 10 entries, so any index from 10 up is out of range.
    /// </summary>
    public static readonly int[] CONST_MANAGER_LEVEL_POINTS =
	{
		0, 100, 300, 400, 600, 1000, 2000, 3500, 6000, 10000
	};

    /// <summary>
	/// Rewards handed out on reaching a manager level, keyed by level 1 to 10, one key for each
	/// entry of CONST_MANAGER_LEVEL_POINTS. Every Cash value is zero, so a level-up pays club
	/// points only, for example 10 at level 1 and 4 at level 2. A lookup for a level above 10 has
	/// no key here.
    /// Readonly fixes only the reference, so code elsewhere can still add to or edit these entries.
    /// </summary>
    public static readonly Dictionary<int, ManagerLevelReward> CONST_MANAGER_LEVEL_REWARDS =
		new Dictionary<int, ManagerLevelReward>
		{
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

    /* ----------------------------------------------------------------------------------
	 * Manager point awards
	 * ---------------------------------------------------------------------------------- */

    public static readonly ManagerPointAward CONST_MANAGER_REWARD_WIN_MATCH =
		new ManagerPointAward { ReasonTextKey = "won-game", ManagerPoints = 50};

    /// <summary>
    /// A trophy is worth 100 manager points, double the 50 for a win. Against
    /// CONST_MANAGER_LEVEL_POINTS, two wins (100) reach the entry at index 1, and six wins plus one
    /// trophy (300 + 100 = 400) reach index 3.
    /// </summary>
    public static readonly ManagerPointAward CONST_MANAGER_REWARD_WON_TROPHY =
        new ManagerPointAward { ReasonTextKey = "CompetitionWinners", ManagerPoints = 100};

    /// <summary>
    /// These values are declared out of order (2, 1, 0, 3). CHANCE_* further down agrees on 0
    /// scored, 1 saved and 2 missed, but 3 is blocked here and offside there, so a 3 means
    /// different things in the two sets.
    /// </summary>
    public const int CHANCE_TYPE_MISSED = 2;
    public const int CHANCE_TYPE_SAVED = 1;
    public const int CHANCE_TYPE_SCORED = 0;
    public const int CHANCE_TYPE_BLOCKED = 3;

    /// <summary>
    /// None is 0 in this set, so a missed-position field left at zero reads as no position
    /// recorded.
    /// </summary>
    public const int CHANCE_MISSED_POS_NONE = 0;
    public const int CHANCE_MISSED_POS_OVER = 1;
    public const int CHANCE_MISSED_POS_POST = 2;
    public const int CHANCE_MISSED_POS_BAR = 3;
    public const int CHANCE_MISSED_POS_WIDE = 4;
    public const int CHANCE_MISSED_POS_WIDE_LEFT = 5;
    public const int CHANCE_MISSED_POS_WIDE_RIGHT = 6;
    public const int CHANCE_MISSED_POS_HIGH_WIDE = 7;

    /// <summary>
    /// Unlike CHANCE_MISSED_POS_NONE, the 'none' value of this set is 13, the last one. Here 0 is a
    /// real placement, and a field left at zero does not mean none.
    /// </summary>
    public const int CHANCE_SCORED_POST = 0;
    public const int CHANCE_SCORED_BAR = 1;
    public const int CHANCE_SCORED_POST_BAR = 2;
    public const int CHANCE_SCORED_SIDE = 3;
    public const int CHANCE_SCORED_LOW = 4;
    public const int CHANCE_SCORED_HIGH = 5;
    public const int CHANCE_SCORED_BOTTOM_CORNER = 6;
    public const int CHANCE_SCORED_TOP_CORNER = 7;
    public const int CHANCE_SCORED_DIPPING = 8;
    public const int CHANCE_SCORED_OFF_KEEPER = 9;
    public const int CHANCE_SCORED_NEAR_KEEPER = 10;
    public const int CHANCE_SCORED_MIDDLE = 11;
    public const int CHANCE_SCORED_CORNER = 12;
    public const int CHANCE_SCORED_NONE = 13;

    /// <summary>
    /// Only the 0 value is defined for ball position and shot type, so 0 is the one code these two
    /// sets give a meaning to.
    /// </summary>
    public const int CHANCE_BALL_POS_NONE = 0;

    public const int CHANCE_SHOT_TYPE_SHOT = 0;

    /// <summary>
    /// CHANCE_GOAL and CHANCE_SCORED are both 0, two names for one value, so code that tests either
    /// one matches the same results.
    /// </summary>
    public const int CHANCE_GOAL = 0;
    public const int CHANCE_SCORED = 0;
    public const int CHANCE_SAVED = 1;
    public const int CHANCE_MISSED = 2;
    public const int CHANCE_OFFSIDE = 3;

    /// <summary>
    /// These match CHANCE_SCORED, CHANCE_SAVED, CHANCE_MISSED and CHANCE_OFFSIDE one for one (0 to
    /// 3), so a chance result works directly as a commentary code as long as both sets keep these
    /// numbers.
    /// </summary>
    public const int CHANCE_COMM_SCORED = 0;
    public const int CHANCE_COMM_SAVED = 1;
    public const int CHANCE_COMM_MISSED = 2;
    public const int CHANCE_COMM_OFFSIDE = 3;

    public const int CHANCE_SETUP_TYPE_NONE = 0;

    //Possible Match Outcomes
    //Defined as constants to ease big score mod for testing
    public const int EQ_MATCH_TM1_WIN = 0;
    /// <summary>
    /// 0 and 1 name the winning side by team position and 2 a draw; EQ_BIG_SCORE_WIN, 3, follows as
    /// a fourth outcome.
    /// </summary>
    public const int EQ_MATCH_TM2_WIN = 1;
    public const int EQ_MATCH_DRAW = 2;
    public const int EQ_BIG_SCORE_WIN = 3 /* big score win */;

    /// <summary>
    /// Yellow card and substitution both hold 6, but as separate constants, so one can be retuned
    /// without touching the other.
    /// </summary>
    public const int EQ_CHANCE_RED = 160;
    public const int EQ_CHANCE_YELLOW = 6;
    public const int EQ_CHANCE_INJURY = 24;
    public const int EQ_CHANCE_OWNGOAL = 240;
    public const int EQ_CHANCE_SUB = 6;

    public const int EQ_RED_INCREASE = 20;
    public const int EQ_YELLOW_INCREASE = 2;

    /// <summary>
    /// Penalty goal and corner assist share 25, and set-piece goal and set-piece assist share 10.
    /// Each is still its own constant and changes alone.
    /// </summary>
    public const int EQ_CHANCE_PENALTY_GOAL = 25;
    public const int EQ_CHANCE_SETPIECE_GOAL = 10;
    public const int EQ_CHANCE_CORNER_GOAL = 4000;
    public const int EQ_CHANCE_SETPIECE_ASSIST = 10;
    public const int EQ_CHANCE_CORNER_ASSIST = 25;

    /// <summary>
    /// The categories are distinct powers of two from 1 to 32, so several fit in one int when ORed
    /// together: a red card plus a goal gives 1 | 8 = 9, and ANDing with 8 then gives 8, a nonzero
    /// result that shows the goal is present.
    /// </summary>
    public const int EQ_CAT_EVENT_RED = 1;
    public const int EQ_CAT_EVENT_YELLOW = 2;
    public const int EQ_CAT_EVENT_INJURY = 4;
    public const int EQ_CAT_EVENT_GOAL = 8;
    public const int EQ_CAT_EVENT_OWNGOAL = 16;
    public const int EQ_CAT_EVENT_SUB = 32;

    public const int EQ_MAX_EVENTS = 91; //a lot

    //Status Constants
    public const int CONST_PLAYER_DATA_STATUS_NORMAL = 0;
    /// <summary>
    /// Normal is 0, so a status left at its zero default means an ordinary player who has neither
    /// retired nor respawned.
    /// </summary>
    public const int CONST_PLAYER_DATA_STATUS_RETIRED = 1;
    public const int CONST_PLAYER_DATA_STATUS_RESPAWNED = 2;

    public const int CONST_SEARCH_TYPE_ALL = 0;
    public const int CONST_SEARCH_TYPE_CLUB = 1;

    /// <summary>
    /// Quick search stops at 5 results and the club picker at 10, both far below
    /// CONST_MAX_SEARCH_RESULTS of 1,000.
    /// </summary>
    public const int CONST_QUICK_SEARCH_MAX_RESULTS = 5;
    public const int CONST_CLUB_PICKER_SEARCH_MAX_RESULTS = 10;

    //Images
    public const string CONST_IMG = "//images-cdn.example/images/";
    /// <summary>
    /// These addresses start with two slashes and have no scheme, so they take the scheme of
    /// whatever they are resolved against and need one added before use as an absolute address.
    /// CONST_IMG_ASSETS is CONST_IMG with 'assets/' appended.
    /// </summary>
    public const string CONST_IMG_ASSETS = "//images-cdn.example/images/assets/";
    public const string CONST_IMG_SAVE_ICON = "//images-cdn.example/images/bullets/save.png";
    /// <summary>
    /// The throbber is under the CONST_IMG_ASSETS folder, while the save icon and the drop arrow
    /// are under a 'bullets' folder of CONST_IMG.
    /// </summary>
    public const string CONST_IMG_SAVE_THROBBER = "//images-cdn.example/images/assets/spinner3.gif";
    public const string CONST_IMG_SUB_DROP_ARROW = "//images-cdn.example/images/bullets/tactic-down-arrow2.svg";

    /// <summary>
    /// Each prefix ends in a slash, so a file name is appended directly. The league prefix has the
    /// same path as LEAGUE_IMAGE_URL, minus that constant's scheme.
    /// </summary>
    public const string CONST_IMG_PLAYER_PREFIX = "//images-cdn.example/images/player/";
    public const string CONST_IMG_CUP_PREFIX = "//images-cdn.example/images/logos/cup/";
    public const string CONST_IMG_LEAGUE_PREFIX = "//images-cdn.example/images/logos/leagues/";

    public const string CONST_IMG_MISSING_LOGO = "//images-cdn.example/images/logos/clubs/wiki_missing_logo.jpg";

    /// <summary>
    /// The profile picture is square, 130 by 130, so its width and height can be swapped without
    /// changing anything.
    /// </summary>
    public const int CONST_PROFILE_PICTURE_HEIGHT = 130;
    public const int CONST_PROFILE_PICTURE_WIDTH = 130;

    //Pack Constants
    public const int CONST_PACK_TYPE_BASE = 0;
    /// <summary>
    /// Pack type is 0 or 1, and URL type runs from 0 to 3. The two sets overlap in value, so each
    /// number only means something within its own set.
    /// </summary>
    public const int CONST_PACK_TYPE_SUB = 1;
    public const int CONST_PACK_URL_TYPE_PLAYER_DATA = 0;
    public const int CONST_PACK_URL_TYPE_CLUB_DATA = 1;
    public const int CONST_PACK_URL_TYPE_LEAGUE_DATA = 2;
    public const int CONST_PACK_URL_TYPE_CUP_DATA = 3;

    //Settings
    public const int CONST_MAX_MANAGER_NAME_LENGTH_FOR_DISPLAY = 30;

    //Manager Regulatory Functions
    public const int CONST_UTC_DAY_SUNDAY = 0;
    /// <summary>
    /// Sunday 0 through Saturday 6 matches .NET's DayOfWeek numbering, so (int)DayOfWeek.Wednesday
    /// equals CONST_UTC_DAY_WEDNESDAY, 3, and no mapping table is needed.
    /// </summary>
    public const int CONST_UTC_DAY_MONDAY = 1;
    public const int CONST_UTC_DAY_TUESDAY = 2;
    public const int CONST_UTC_DAY_WEDNESDAY = 3;
    public const int CONST_UTC_DAY_THURSDAY = 4;
    public const int CONST_UTC_DAY_FRIDAY = 5;
    public const int CONST_UTC_DAY_SATURDAY = 6;

    /// <summary>
    /// 86,400 is 24 hours × 3,600 seconds.
    /// </summary>
    public const int CONST_SECS_IN_DAY = 86400;
    /// <summary>
    /// 365 × 86,400 = 31,536,000. This year length leaves out the leap day, so it is 86,400 shorter
    /// than a 366-day year.
    /// </summary>
    public const int CONST_SECS_IN_YEAR = 31536000;
    /// <summary>
    /// 365.25 × 86,400 = 31,557,600, which is 21,600 seconds (a quarter day) more than
    /// CONST_SECS_IN_YEAR and spreads one leap day over four years.
    /// </summary>
    public const int CONST_AVG_SECS_IN_YEAR = 31557600;
    /// <summary>
    /// 7 × 86,400 = 604,800.
    /// </summary>
    public const int CONST_SECS_IN_WEEK = 604800;

    //Continue Button Types
    public const int CONST_CONTINUE_BUTTON_TYPE_CONTINUE = 0;
    public const int CONST_CONTINUE_BUTTON_TYPE_MESSAGE_RESPONSE_REQUIRED = 1;
    public const int CONST_CONTINUE_BUTTON_TYPE_SET_TACTICS = 2;
    public const int CONST_CONTINUE_BUTTON_TYPE_SUBMIT_TACTICS = 3;
    public const int CONST_CONTINUE_BUTTON_TYPE_PLAY_FIXTURES = 4;
    public const int CONST_CONTINUE_BUTTON_TYPE_PLAY_MATCH = 5;

    //Constant for Approval Rating
    public const int CONST_MANAGER_APPROVAL_RATING_NUM_FIXTURES = 20;

    //Constants for Player Screen Swiping
    public const int CONSTANT_PLAYERSCREEN_SWIPE_OVERVIEW = 0;
    /// <summary>
    /// Player screen pages run from 0 to 6 with no gaps, seven in all, so a new page added at the
    /// end takes 7.
    /// </summary>
    public const int CONSTANT_PLAYERSCREEN_SWIPE_ATTRIBUTES = 1;
    public const int CONSTANT_PLAYERSCREEN_SWIPE_POSITION = 2;
    public const int CONSTANT_PLAYERSCREEN_SWIPE_STATS = 3;
    public const int CONSTANT_PLAYERSCREEN_SWIPE_RATINGHISTORY = 4;
    public const int CONSTANT_PLAYERSCREEN_SWIPE_TRANSFERHISTORY = 5;
    public const int CONSTANT_PLAYERSCREEN_SWIPE_TRANSFER = 6;

    public const int NUM_PLAYER_RATING_CACHE_ELEMENTS = 25;

    //Constants for Platform
    public const int PLATFORM_ANDROID = 1;
    /// <summary>
    /// Platform ids start at 1, so 0 matches no platform and can hold an unset value.
    /// </summary>
    public const int PLATFORM_IOS = 2;
    public const int PLATFORM_OTHER = 3;
    public const int PLATFORM_STEAM = 4;
    public const int PLATFORM_FACEBOOK = 5;

    /*
	 * Responses to Bulletpoint Responses
	 */
    public const int CONST_COMM_RESP_NONE = 0;

    /// <summary>
    /// Defence responses take 1 to 9 and midfield responses 20 to 27, with none at 0, so the two
    /// groups sit in separate ranges and a value identifies its group.
    /// </summary>
    public const int CONST_COMM_RESP_DEF_HEADAWAY = 1;
    public const int CONST_COMM_RESP_DEF_HEADINTER = 2;
    public const int CONST_COMM_RESP_DEF_BLOCK = 3;
    public const int CONST_COMM_RESP_DEF_TACKLE = 4;
    public const int CONST_COMM_RESP_DEF_INTER = 5;
    public const int CONST_COMM_RESP_DEF_CLEAR = 6;
    public const int CONST_COMM_RESP_DEF_HEADAWAYOT = 7;
    public const int CONST_COMM_RESP_DEF_CLEAROT = 8;
    public const int CONST_COMM_RESP_DEF_BLOCKWALL = 9;

    public const int CONST_COMM_RESP_MID_HEADAWAY = 20;
    public const int CONST_COMM_RESP_MID_HEADINTER = 21;
    public const int CONST_COMM_RESP_MID_INTER = 22;
    public const int CONST_COMM_RESP_MID_CLEAR = 23;
    public const int CONST_COMM_RESP_MID_TACKLE = 24;
    public const int CONST_COMM_RESP_MID_BLOCK = 25;
    public const int CONST_COMM_RESP_MID_HEADAWAYOT = 26;
    public const int CONST_COMM_RESP_MID_CLEAROT = 27;

    /*
	 * Summary Bulletpoints
	 */
    public const int CONST_COMM_SUMMARY_DEF_SOLID = 1;
    public const int CONST_COMM_SUMMARY_DEF_BATTLE = 2;
    public const int CONST_COMM_SUMMARY_DEF_AERIAL = 3;
    public const int CONST_COMM_SUMMARY_MID_INTER_ANY_TIME = 4;
    public const int CONST_COMM_SUMMARY_MID_INTER_2ND_HALF = 5;
    public const int CONST_COMM_SUMMARY_HAT_TRICK = 6;
    public const int CONST_COMM_SUMMARY_DOUBLE_HAT_TRICK = 7;
    public const int CONST_COMM_SUMMARY_GOAL = 8;

    /// <summary>
    /// The season goal milestones run from 9 to 13 in steps of ten goals, so each value is 8 plus
    /// goals divided by 10: 30 goals gives 8 + 3 = 11, the value of
    /// CONST_COMM_SUMMARY_30_GOAL_SEASON.
    /// </summary>
    public const int CONST_COMM_SUMMARY_10_GOAL_SEASON = 9;
    public const int CONST_COMM_SUMMARY_20_GOAL_SEASON = 10;
    public const int CONST_COMM_SUMMARY_30_GOAL_SEASON = 11;
    public const int CONST_COMM_SUMMARY_40_GOAL_SEASON = 12;
    public const int CONST_COMM_SUMMARY_50_GOAL_SEASON = 13;
    /// <summary>
    /// The yellow-card summaries take 14 to 16, right after the last goal milestone at 13.
    /// </summary>
    public const int CONST_COMM_SUMMARY_YC_1 = 14;
    public const int CONST_COMM_SUMMARY_YC_2 = 15;
    public const int CONST_COMM_SUMMARY_YC_3 = 16;

    public const int CONST_COMM_AVAIL_TYPE_ASSIST = 1;
    public const int CONST_COMM_AVAIL_TYPE_SHOT = 2;

    //Person Type
    public const int CONST_PERSON_TYPE_PLAYER = 0;
    /// <summary>
    /// Physio is 3 both here and in CONST_STAFF_TYPE_PHYSIO, but scout is 4 here and 2 in
    /// CONST_STAFF_TYPE_SCOUT, so person types and staff types cannot be used in place of one
    /// another.
    /// </summary>
    public const int CONST_PERSON_TYPE_MANAGER = 1;
    public const int CONST_PERSON_TYPE_CHAIRMAN = 2;
    public const int CONST_PERSON_TYPE_PHYSIO = 3;
    public const int CONST_PERSON_TYPE_SCOUT = 4;


	//Match Preview
	// What hours of the day are alloed for fixtures
    public static readonly int[] CONST_FIXTURE_HOURS = { 12, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24 };
    /// <summary>
    /// All three of these kick-off hours, 15, 16 and 20, are also entries in CONST_FIXTURE_HOURS
    /// just above.
    /// </summary>
    public const int CONST_FIXTURE_HOUR_SATURDAY = 15;
    public const int CONST_FIXTURE_HOUR_SUNDAY = 16;
    public const int CONST_FIXTURE_HOUR_WEEKDAY = 20;

    // These constants control when the manager sees optional pop-ups
    public const int CONST_FACILITY_UPGRADE_PROMPT_CHANCE = 50;
    /// <summary>
    /// All four prompt chances are 50 but are separate constants, so one prompt can be made rarer
    /// or more frequent without changing the others.
    /// </summary>
    public const int CONST_LOW_BALANCE_PROMPT_CHANCE = 50;
    public const int CONST_SCOUTS_IDLE_PROMPT_CHANCE = 50;
    public const int CONST_TRAINING_IDLE_PROMPT_CHANCE = 50;

    //Continental Prize Info
	/// <summary>
	/// One prize per entry, four entries of 10,000,000 each. The count lines up with the four
	/// ContinentalCup ids 0 to 3 in CUP_DATA_ID_MAP, so adding a continental cup there means adding
	/// a prize here.
	/// </summary>
    public static readonly int[] CONST_CONTINENTAL_CUP_PRIZE_MONEY =
	{
		10000000,10000000,10000000,10000000
	};

    /// <summary>
    /// As a share of one 10,000,000 continental prize, 0.1 comes to 1,000,000.
    /// </summary>
    public const double CONST_CONTINENTAL_CUP_PRIZE_MONEY_RANDOM_MULTIPLIER = 0.1;

    /*
	 * Player Rating Banding and other information for clubs
	 */
    public const int CONST_NUM_RATING_BANDINGS = 6;

    /// <summary>
    /// Bands 0 and 1 are ten ratings wide and bands 2 to 5 five wide, together covering 60 to 99,
    /// the values of CONST_PLAYER_MIN_RATING and CONST_PLAYER_MAX_RATING. A rating of 83 falls in
    /// band 2, 80-84.
    /// </summary>
    public const int CONST_RATING_BANDING_60_69 = 0;
    public const int CONST_RATING_BANDING_70_79 = 1;
    public const int CONST_RATING_BANDING_80_84 = 2;
    public const int CONST_RATING_BANDING_85_89 = 3;
    public const int CONST_RATING_BANDING_90_94 = 4;
    public const int CONST_RATING_BANDING_95_99 = 5;

    /// <summary>
    /// The name at position i belongs to band i, so index 2 is '80-84', matching
    /// CONST_RATING_BANDING_80_84. Its six entries match CONST_NUM_RATING_BANDINGS, so a new band
    /// needs both a name here and a larger count.
    /// </summary>
    public static readonly string[] CONST_RATING_BANDING_NAMES = {"60-69", "70-79", "80-84", "85-89", "90-94", "95-99"};


    /*
	 * Key Constants for Transfers
	 * (others are in cs_PlayerRetirementData.js)
	 */

    public const int CONST_TRANSFERS_MAX_DOMESTIC_PER_ASSOC = 10;
    /// <summary>
    /// Domestic transfers are limited to 10 per association and 1 per club.
    /// </summary>
    public const int CONST_TRANSFERS_MAX_DOMESTIC_PER_CLUB = 1;
    public const int CONST_TRANSFERS_PLAYER_TRANSFER_BAN_DAYS = 274;
    /// <summary>
    /// 1,209,600 seconds is 14 × 86,400, or 2 × CONST_SECS_IN_WEEK.
    /// </summary>
    public const int CONST_TRANSFERS_BID_RESPONSE_DEADLINE_SECS = 1209600; // 2 weeks
    /// <summary>
    /// The free-release cap of 80 equals CONST_TRANSFERS_PLAYER_RATING_TRIGGER_COMPETING_BIDS, but
    /// the two are separate constants and do not move together.
    /// </summary>
    public const int CONST_TRANSFERS_RELEASE_FREE_MAX_RATING = 80;
    public const int CONST_TRANSFERS_PLAYER_LOAN_CONSIDERATION_AGE = 33;
    public const int CONST_TRANSFERS_PLAYER_RATING_TRIGGER_COMPETING_BIDS = 80;
    /// <summary>
    /// The potential trigger, 87, equals CONST_TRANSFERS_TRANSFER_LIST_MAX_RATING further down,
    /// again as a separate value.
    /// </summary>
    public const int CONST_TRANSFERS_PLAYER_POTENTIAL_TRIGGER_COMPETING_BIDS = 87;
    /// <summary>
    /// The managed club receives at most 3 transfer bids and 3 loan bids over a 1-week window, and
    /// they are handled 1 per run.
    /// </summary>
    public const int CONST_TRANSFERS_MANAGED_CLUB_MAX_BIDS_RECEIEVED = 3;
    public const int CONST_TRANSFERS_MANAGED_CLUB_MAX_LOAN_BIDS_RECEIVED = 3;
    public const int CONST_TRANSFERS_MANAGED_CLUB_MAX_BIDS_RECEIVED_WEEKS = 1;
    public const int CONST_TRANSFERS_MANAGED_CLUB_MAX_BIDS_PER_RUN = 1;
    public const int CONST_TRANSFERS_MAX_UNPROCESSED_BIDS_PER_PLAYER = 3;
    /// <summary>
    /// Young players have a lower listing cap, 81 against 87, six points down.
    /// </summary>
    public const int CONST_TRANSFERS_TRANSFER_LIST_MAX_RATING = 87;
    public const int CONST_TRANSFERS_TRANSFER_LIST_MAX_RATING_FOR_YOUNG_PLAYERS = 81;
    /// <summary>
    /// The banding cut-offs: 23 as the young age, 2 added years, 2 years to retirement and 30
    /// injury days.
    /// </summary>
    public const int CONST_TRANSFERS_BANDINGS_PLAYER_YOUNG_AGE = 23;
    public const int CONST_TRANSFERS_BANDINGS_PLAYER_YOUNG_ADD_YEARS = 2;
    public const int CONST_TRANSFERS_BANDINGS_RETIREMENT_YEARS_CUTOFF = 2;
    public const int CONST_TRANSFERS_BANDINGS_INJURY_DAYS_CUTOFF = 30;
    public const int CONST_TRANSFERS_BANDINGS_NATIONALITY_VARIANCE_PERCENTAGE = 5;
    public const int CONST_TRANSFERS_NUMBER_OF_TOP_PLAYERS = 18;
    public const int CONST_TRANSFERS_TOP_PLAYERS_FOR_TOP_CLUB_LOAN_CANDIDATES = 25; // can change
    public const int CONST_TRANSFERS_SHORT_CONTRACT_YEARS = 1;
    /// <summary>
    /// As a factor, 0.25 turns 1,000,000 into 250,000.
    /// </summary>
    public const double CONST_TRANSFERS_SHORT_CONTRACT_MULTIPLIER = 0.25;
    public const int CONST_TRANSFERS_REQUIRED_BID_RIVALS_ADJUSTMENT = 1;
    /// <summary>
    /// As factors, 1.5 and 1.6 raise 1,000,000 to 1,500,000 and 1,600,000 respectively.
    /// </summary>
    public const double CONST_TRANSFERS_YOUNG_PLAYER_MULTIPLIER = 1.5; // to tweak, can make more even though young player factors
    public const int CONST_TRANSFERS_GREAT_POTENTIAL_DIFFERENCE = 5;
    public const double CONST_TRANSFERS_GREAT_POTENTIAL_MULTIPLIER = 1.6;
    /// <summary>
    /// As a factor, 0.8 lowers a required bid by a fifth: 1,000,000 becomes 800,000.
    /// </summary>
    public const double CONST_TRANSFERS_REQUIRED_BID_TRANSFER_LISTED_ADJUSTMENT = 0.8;
    /// <summary>
    /// At 50 percent, a 2,000,000 amount gives a 1,000,000 signing fee.
    /// </summary>
    public const int CONST_TRANSFERS_FREE_AGENT_SIGNING_FEE_PERCENTAGE = 50;
    /// <summary>
    /// The starting score of 50 sits 5 above the required 45 and 10 above the loan acceptance score
    /// of 40, so net adjustments worth more than 5 against a move bring it under the required
    /// score.
    /// </summary>
    public const int CONST_TRANSFERS_PLAYER_TALK_TO_CLUB_INITIAL_SCORE = 50;
    public const int CONST_TRANSFERS_PLAYER_TALK_TO_CLUB_REQUIRED_SCORE = 45;
    public const int CONST_TRANSFERS_PLAYER_ACCEPT_LOAN_BID_SCORE = 40;
    /// <summary>
    /// Adjustments depend on how the new club's average compares: 5 when lower, 6 when equal, 10
    /// when higher.
    /// </summary>
    public const int CONST_TRANSFERS_NEW_CLUB_AVERAGE_LOWER_SCORE_ADJUSTMENT = 5;
    public const int CONST_TRANSFERS_NEW_CLUB_AVERAGE_EQUAL_SCORE_ADJUSTMENT = 6;
    public const int CONST_TRANSFERS_NEW_CLUB_AVERAGE_HIGHER_SCORE_ADJUSTMENT = 10;
    public const int CONST_TRANSFERS_FREE_AGENT_SCORE_ADJUSTMENT = 5;
    /// <summary>
    /// Just past peak spans 2 years with an adjustment of 5, well past peak 6 years with 10, and
    /// close to retirement 3 years with 10.
    /// </summary>
    public const int CONST_TRANSFERS_PLAYER_JUST_PAST_PEAK_NUM_YEARS = 2;
    public const int CONST_TRANSFERS_PLAYER_JUST_PAST_PEAK_SCORE_ADJUSTMENT = 5;
    public const int CONST_TRANSFERS_PLAYER_WELL_PAST_PEAK_NUM_YEARS = 6;
    public const int CONST_TRANSFERS_PLAYER_WELL_PAST_PEAK_SCORE_ADJUSTMENT = 10;
    public const int CONST_TRANSFERS_PLAYER_CLOSE_TO_RETIREMENT_YEARS = 3;
    public const int CONST_TRANSFERS_PLAYER_CLOSE_TO_RETIREMENT_SCORE_ADJUSTMENT = 10;
    public const int CONST_TRANSFERS_PLAYER_LISTED_SCORE_ADJUSTMENT = 10;
    public const int CONST_TRANSFERS_TOP_DIVISION_TOP_COUNTRY_ADJUSTMENT = 5;
    /// <summary>
    /// Keepers need a 5-point rating gap to be loaned, while every outfield line needs 2.
    /// </summary>
    public const int CONST_TRANSFERS_RATING_DIFFERENCE_FOR_LOANS_KEEPERS = 5;
    public const int CONST_TRANSFERS_RATING_DIFFERENCE_FOR_LOANS_DEFENDERS = 2;
    public const int CONST_TRANSFERS_RATING_DIFFERENCE_FOR_LOANS_MIDFIELDERS = 2;
    public const int CONST_TRANSFERS_RATING_DIFFERENCE_FOR_LOANS_FORWARDS = 2;
    /// <summary>
    /// The four minimums add up to 2 + 5 + 5 + 4 = 16 players, two fewer than
    /// CONST_MINIMUM_NUMBER_OF_AVAILABLE_PLAYERS_POST_MATCH (18). The keeper minimum of 2 equals
    /// CONST_MINIMUM_NUMBER_OF_AVAILABLE_GOALKEEPERS_POST_MATCH.
    /// </summary>
    public const int CONST_TRANSFERS_MIN_NUM_GOALKEEPERS = 2;
    public const int CONST_TRANSFERS_MIN_NUM_DEFENDERS = 5;
    public const int CONST_TRANSFERS_MIN_NUM_MIDFIELDERS = 5;
    public const int CONST_TRANSFERS_MIN_NUM_FORWARDS = 4;

    public const int CONST_TRANSFERS_INSTANT_RESPAWN_AGE = 18; // youngest age at which we also want to instantly respawn the respawned players

    /// <summary>
    /// The bid buffer is 21 to 35 days, three to five weeks, a span of 14 days.
    /// </summary>
    public const int CONST_TRANSFERS_MANAGED_CLUB_PLAYER_BID_BUFFER_DAYS_MIN = 21;
    public const int CONST_TRANSFERS_MANAGED_CLUB_PLAYER_BID_BUFFER_DAYS_MAX = 35;

    /// <summary>
    /// These four negative markers share the amount field with real fees. Any real fee is zero or
    /// more, so no marker can be read as a paid amount, and -1 to -4 stay distinct from one
    /// another.
    /// </summary>
    public const int CONST_TRANSFER_LOAN_AMOUNT = -1;
    public const int CONST_TRANSFER_LOAN_RETURN_AMOUNT = -2;
    public const int CONST_TRANSFER_RESPAWN_AMOUNT = -3;
    public const int CONST_TRANSFER_RETIRED_AMOUNT = -4;

    // Maximum number of transfers the manager can do per period
    public const int CONST_TRANSFERS_MAXIMUM_CLUB_TRANSFERS_FROM_MANAGED_CLUB = 2;
    /// <summary>
    /// At most two transfers out of the managed club in any 30-day period.
    /// </summary>
    public const int CONST_TRANSFERS_MAXIMUM_CLUB_TRANSFERS_FROM_MANAGED_CLUB_PERIOD_DAYS = 30;

    // Player contract outline: Squad Status (the 4th possible outline is reserved for the Manager Preference)
    public const int CONST_TRANSFER_CONTRACT_SQUAD_STATUS_KEY = 0;
    /// <summary>
    /// Status runs from 0, key, to 3, backup. The expected-games values below follow the same order
    /// for outfield players and for keepers.
    /// </summary>
    public const int CONST_TRANSFER_CONTRACT_SQUAD_STATUS_FIRST_TEAM = 1;
    public const int CONST_TRANSFER_CONTRACT_SQUAD_STATUS_SQUAD_ROTATION = 2;
    public const int CONST_TRANSFER_CONTRACT_SQUAD_STATUS_SQUAD_BACKUP = 3;

    // Expected games inv
    public const float CONST_OUTFIELD_EXPECTED_GAMES_KEY = 0.7f;
    /// <summary>
    /// Outfield shares fall from 0.7 for a key player to 0.15 for a backup; over a 40-match season
    /// that is 28 matches against 6.
    /// </summary>
    public const float CONST_OUTFIELD_EXPECTED_GAMES_FIRST_TEAM = 0.55f;
    public const float CONST_OUTFIELD_EXPECTED_GAMES_SQUAD_ROTATION = 0.35f;
    public const float CONST_OUTFIELD_EXPECTED_GAMES_SQUAD_BACKUP = 0.15f;
    /// <summary>
    /// Both minimums sit below every status share: 0.1 for a senior and 0.05 for a graduate.
    /// </summary>
    public const float CONST_OUTFIELD_EXPECTED_GAMES_MIN_SENIOR = 0.1f;
    public const float CONST_OUTFIELD_EXPECTED_GAMES_MIN_GRADUATE = 0.05f;

    /// <summary>
    /// Keeper shares drop sharply after first team, from 0.85 to 0.1, so a rotation keeper and a
    /// backup keeper share one figure, and a graduate keeper's minimum is 0.
    /// </summary>
    public const float CONST_GOALKEEPER_EXPECTED_GAMES_KEY = 0.9f;
    public const float CONST_GOALKEEPER_EXPECTED_GAMES_FIRST_TEAM = 0.85f;
    public const float CONST_GOALKEEPER_EXPECTED_GAMES_SQUAD_ROTATION = 0.1f;
    public const float CONST_GOALKEEPER_EXPECTED_GAMES_SQUAD_BACKUP = 0.1f;
    public const float CONST_GOALKEEPER_EXPECTED_GAMES_MIN_SENIOR = 0.05f;
    public const float CONST_GOALKEEPER_EXPECTED_GAMES_MIN_GRADUATE = 0f;


    // Involvement happiness
    public const int CONST_GAME_INVOLVEMENT_HAPPINESS_POOR = -1;
    /// <summary>
    /// A signed scale: -1 poor, 0 unknown, 1 normal, 2 good. A field left at zero therefore reads
    /// as unknown, not as unhappy.
    /// </summary>
    public const int CONST_GAME_INVOLVEMENT_HAPPINESS_UNKNOWN = 0;
    public const int CONST_GAME_INVOLVEMENT_HAPPINESS_NORMAL = 1;
    public const int CONST_GAME_INVOLVEMENT_HAPPINESS_GOOD = 2;

    // League performance
    public const int CONST_CLUB_LEAGUE_PERFORMANCE_WORSE_THAN_EXPECTED = -1;
    /// <summary>
    /// The sign gives the direction, below 0 worse and above 0 better, with 0 meaning as expected,
    /// so a comparison with 0 is enough to classify.
    /// </summary>
    public const int CONST_CLUB_LEAGUE_PERFORMANCE_AS_EXPECTED = 0;
    public const int CONST_CLUB_LEAGUE_PERFORMANCE_BETTER_THAN_EXPECTED = 1;


    /*
	 * Key values for the messages the manager receives
	 */
    public const int CONST_MAX_INBOX_MESSAGE_AGE_DAYS = 14;

    /// <summary>
    /// (int)DayOfWeek.Saturday is 6, the value of CONST_UTC_DAY_SATURDAY above, so the two can be
    /// compared after a cast.
    /// </summary>
    public const DayOfWeek CONST_FIRST_DAY_OF_SEASON_DAY_OF_WEEK = DayOfWeek.Saturday;
    public const int
        CONST_FIRST_DAY_OF_SEASON_INDEX = 3; // Note the number of days from the first monday in August to the first day of the season should be 3 (for the index lookup)

    /* ----------------------------------------------------------------------------------
	 *  Message information box types
	 * ---------------------------------------------------------------------------------- */

    public const int CONST_MESSAGE_INFO_BOX_TYPE_CLUB = 1;
    /// <summary>
    /// Info box types run from 1 to 11 with no gaps, so 0 names no box.
    /// </summary>
    public const int CONST_MESSAGE_INFO_BOX_TYPE_PLAYER = 2;
    public const int CONST_MESSAGE_INFO_BOX_TYPE_VERSUS = 3;

    public const int CONST_MESSAGE_INFO_BOX_TYPE_TEAM_OF_MONTH = 4;
    public const int CONST_MESSAGE_INFO_BOX_TYPE_CASH_INJECTION = 5;
    public const int CONST_MESSAGE_INFO_BOX_TYPE_TRAINING_REPORT = 6;

    public const int CONST_MESSAGE_INFO_BOX_TYPE_TRANSFER_BID = 7;
    public const int CONST_MESSAGE_INFO_BOX_TYPE_LOAN_BID = 8;

    public const int CONST_MESSAGE_INFO_BOX_TYPE_CONTRACT = 9;

    public const int CONST_MESSAGE_INFO_BOX_TYPE_SCOUT_REPORT = 10;
    public const int CONST_MESSAGE_INFO_BOX_TYPE_SIGNED_PLAYER = 11;

    /* ----------------------------------------------------------------------------------
	 *  Message Types
	 * ---------------------------------------------------------------------------------- */

    public const int CONST_MESSAGE_TYPE_NEW_APPOINTMENT = 1;
    public const int CONST_MESSAGE_TYPE_BOARD_EXPECTATIONS = 2;

    public const int CONST_MESSAGE_TYPE_MANAGER_RESIGNED = 3;
    public const int CONST_MESSAGE_TYPE_THIS_MANAGER_SACKED = 4;
    public const int CONST_MESSAGE_TYPE_MANAGER_SACKED = 5;
    public const int CONST_MESSAGE_TYPE_MANAGER_RESIGNED_FAN_REACTION = 6;
    public const int CONST_MESSAGE_TYPE_UNEMPLOYED = 7;

    public const int CONST_MESSAGE_TYPE_JOB_OFFER = 8;
    public const int CONST_MESSAGE_TYPE_JOB_APPLICATION = 9;
    public const int CONST_MESSAGE_TYPE_JOB_APPLICATION_ACCEPTED = 10;
    public const int CONST_MESSAGE_TYPE_JOB_APPLICATION_REJECTED = 11;

    public const int CONST_MESSAGE_TYPE_FIXTURE_LIST_PUBLISHED = 12;
    public const int CONST_MESSAGE_TYPE_TV_MONEY_ANNOUNCED = 13;

    public const int CONST_MESSAGE_TYPE_LOANED_OUT_PLAYERS = 14;
    public const int CONST_MESSAGE_TYPE_FRIENDLIES_ANNOUNCED = 15;
    public const int CONST_MESSAGE_TYPE_SEASON_TICKET_REVENUE = 16;
    public const int CONST_MESSAGE_TYPE_SEASON_STARTING_SOON = 17;
    public const int CONST_MESSAGE_TYPE_SEASON_FINISHED = 18;
    public const int CONST_MESSAGE_TYPE_SEASON_FINISHED_BOARD_HAPPY = 19;
    public const int CONST_MESSAGE_TYPE_SEASON_FINISHED_BOARD_UNHAPPY = 20;

    public const int CONST_MESSAGE_TYPE_BOARD_STATEMENT = 21;

    public const int CONST_MESSAGE_TYPE_INSTANT_PURCHASE_CONFIRMATION = 22;
    public const int MESSAGE_JOB_OFFER_REJECTED = 23;

    /// <summary>
    /// Message codes are grouped by range: general 1 to 23, match from 100, transfers from 201,
    /// staff transfers 293 to 299, scouting from 300, training from 400, cups from 500, random
    /// events from 600, facilities from 700, competitions from 800, awards from 900 and squad
    /// happiness from 1000.
    /// </summary>
    public const int CONST_MESSAGE_TYPE_MATCH_TODAY = 100;
    public const int CONST_MESSAGE_TYPE_MATCH_RESULT_IN = 101;
    /// <summary>
    /// 102 is also the count stored for key 86 in CONST_POTENTIAL_RATING_ALLOCATION_GUIDE, so
    /// changing this number changes that table's entry as well.
    /// </summary>
    public const int CONST_MESSAGE_TYPE_FRIENDLY_ARRANGED = 102;

    public const int CONST_MESSAGE_TYPE_BOARD_HAPPY_WITH_RESULT = 103;
    public const int CONST_MESSAGE_TYPE_BOARD_UNHAPPY_WITH_RESULT = 104;

    public const int CONST_MESSAGE_TYPE_PLAYER_INJURED_FROM_LAST_MATCH = 105;
    public const int CONST_MESSAGE_TYPE_PLAYER_BANNED_FROM_LAST_MATCH = 106;

    public const int CONST_MESSAGE_TYPE_PLAYER_INJURED_FROM_TRAINING = 107;

    /// <summary>
    /// Transfer message codes run from 201 to 245, and 210 is not assigned.
    /// </summary>
    public const int CONST_MESSAGE_TYPE_TRANSFER_BID_ACCEPTED = 201;
    public const int CONST_MESSAGE_TYPE_TRANSFER_BID_REJECTED = 202;
    /// <summary>
    /// 203 is also the CUP_DATA_ID_MAP key for the BRA rating-1 cup, so renumbering this message
    /// re-keys that cup.
    /// </summary>
    public const int CONST_MESSAGE_TYPE_TRANSFER_BID_RECEIVED = 203;
    /// <summary>
    /// 204 is also the CUP_DATA_ID_MAP key for the AUS rating-1 cup.
    /// </summary>
    public const int CONST_MESSAGE_TYPE_TRANSFER_BID_SENT = 204;
    public const int CONST_MESSAGE_TYPE_TRANSFER_SHORTLIST_BID_RECEIVED = 205;
    /// <summary>
    /// 206 is also the CUP_DATA_ID_MAP key for the UKR rating-1 cup.
    /// </summary>
    public const int CONST_MESSAGE_TYPE_TRANSFER_SHORTLIST_BID_ACCEPTED = 206;
    public const int CONST_MESSAGE_TYPE_TRANSFER_SHORTLIST_TRANSFER_LISTED = 207;
    public const int CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_NEGOTIATIONS = 208;
    public const int CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_ACCEPTED = 209;
    public const int CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_REJECTED = 211;
    public const int CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_RECEIVED = 212;
    public const int CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_WITHDRAWN = 213;
    public const int CONST_MESSAGE_TYPE_TRANSFER_BID_ACCEPTED_PLAYER_REJECT = 214;
    public const int CONST_MESSAGE_TYPE_PLAYER_RETIRED = 215;
    public const int CONST_MESSAGE_TYPE_PLAYER_RATING_INCREASE = 216;
    public const int CONST_MESSAGE_TYPE_PLAYER_RATING_DECREASE = 217;
    public const int CONST_MESSAGE_TYPE_PLAYER_YOUTH_PROMOTION = 218;
    public const int CONST_MESSAGE_TYPE_TRANSFERS_PLAYER_RETIRING_SOON = 219;
    public const int CONST_MESSAGE_TYPE_TRANSFERS_PLAYER_LONG_TERM_INJURED = 220;
    public const int CONST_MESSAGE_TYPE_TRANSFERS_PLAYER_SHORTAGE = 221;
    public const int CONST_MESSAGE_TYPE_TRANSFERS_CHAIRMAN_ACCEPTS_BID = 222;
    public const int CONST_MESSAGE_TYPE_TRANSFER_BID_WITHDRAWN = 223;
    public const int CONST_MESSAGE_TYPE_PLAYER_RECALLED_FROM_LOAN = 224;
    public const int CONST_MESSAGE_TYPE_TRANSFER_WINDOW_INFO = 225;

    public const int CONST_MESSAGE_TYPE_INCOMING_PENDING_TRANSFER_CREATED = 226;
    public const int CONST_MESSAGE_TYPE_OUTGOING_PENDING_TRANSFER_CREATED = 227;
    public const int CONST_MESSAGE_TYPE_PENDING_TRANSFER_COMPLETED = 228; // when the player is updated to the new manager
    public const int CONST_MESSAGE_TYPE_PENDING_TRANSFER_FALLEN_THROUGH = 229;
    public const int CONST_MESSAGE_TYPE_TRANSFER_FAILED_LACK_OF_FUNDS = 230;

    public const int CONST_MESSAGE_TYPE_TRANSFERS_LOAN_BID_ACCEPTED = 231;
    public const int CONST_MESSAGE_TYPE_TRANSFERS_LOAN_BID_REJECTED = 232;
    public const int CONST_MESSAGE_TYPE_LOAN_BID_RECEIVED = 233;
    public const int CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_CANCELLED = 234;
    public const int CONST_MESSAGE_TYPE_UNMANAGED_TRANSFER_BID_PLACED = 235;
    public const int CONST_MESSAGE_TYPE_TRANSFER_CAUSED_LINEUP_CHANGE = 236;

    public const int CONST_MESSAGE_TYPE_TRANSFER_WINDOW_OPEN_SOON = 237;
    public const int CONST_MESSAGE_TYPE_TRANSFER_WINDOW_CLOSED_SOON = 238;
    public const int CONST_MESSAGE_TYPE_TRANSFERS_PLAYER_RELEASED = 239;
    public const int CONST_MESSAGE_TYPE_LOAN_BID_SENT = 240;
    public const int CONST_MESSAGE_TYPE_INCOMING_PENDING_TRANSFER_REMINDER = 241;
    public const int CONST_MESSAGE_TYPE_UNMANAGED_TRANSFER_COMPLETED = 242;
    public const int CONST_MESSAGE_TYPE_UNMANAGED_TRANSFER_BID_REJECTED = 243;
    public const int CONST_MESSAGE_TYPE_CHAIRMAN_SIGNS_PLAYER = 244;
    public const int CONST_MESSAGE_TYPE_NO_YOUTH_PLAYERS_SQUAD_FULL = 245;

    /// <summary>
    /// Staff transfer codes count down from 299 to 293 and sit just below the scouting block, which
    /// starts at 300.
    /// </summary>
    public const int CONST_MESSAGE_TYPE_STAFFTRANSFER_RELEASED = 293;
    public const int CONST_MESSAGE_TYPE_STAFFTRANSFER_COMPLETED = 294;
    public const int CONST_MESSAGE_TYPE_STAFFTRANSFER_CONFIRMED = 295;
    public const int CONST_MESSAGE_TYPE_STAFFTRANSFER_BROKE_DOWN = 296;
    public const int CONST_MESSAGE_TYPE_STAFFTRANSFER_CONTRACT_NEGOTIATIONS = 297;
    public const int CONST_MESSAGE_TYPE_STAFFTRANSFER_BID_REJECTED = 298;
    public const int CONST_MESSAGE_TYPE_STAFFTRANSFER_BID_SENT = 299;

    public const int CONST_MESSAGE_TYPE_SCOUT_IDLE = 300;
    public const int CONST_MESSAGE_TYPE_SCOUT_REPORT_REQUESTED = 301;
    public const int CONST_MESSAGE_TYPE_SCOUT_REPORT_RECEIVED = 302;
    public const int CONST_MESSAGE_TYPE_SCOUT_SEARCH_BEGUN = 303;
    public const int CONST_MESSAGE_TYPE_SCOUT_SEARCH_COMPLETED = 304;
    public const int CONST_MESSAGE_TYPE_SCOUT_SEARCH_CANCELLED = 305;
    public const int CONST_MESSAGE_TYPE_SCOUT_VIP_RESPAWN = 306;
    public const int CONST_MESSAGE_TYPE_PLAYER_SCOUT_SEARCH_BEGUN = 307;

    public const int CONST_MESSAGE_TYPE_TRAINING_IDLE = 400;
    public const int CONST_MESSAGE_TYPE_TRAINING_LAST_CHANCE_1 = 401;
    public const int CONST_MESSAGE_TYPE_TRAINING_PLAYER_INJURED = 405;

    public const int CONST_MESSAGE_TYPE_CUP_BYE_RECEIVED = 500;
    public const int CONST_MESSAGE_TYPE_CUP_PROGRESS = 501;
    public const int CONST_MESSAGE_TYPE_CUP_KNOCKED_OUT = 502;
    public const int CONST_MESSAGE_TYPE_CUP_FINAL_WON = 503;
    public const int CONST_MESSAGE_TYPE_CUP_FINAL_LOST = 504;
    public const int CONST_MESSAGE_TYPE_CUP_DRAWN = 505;
    public const int CONST_MESSAGE_TYPE_CUP_FINAL_RESULT = 506;
    public const int CONST_MESSAGE_TYPE_CUP_DRAW_DUE = 507;
    public const int CONST_MESSAGE_TYPE_CONTINENTAL_CUP_GROUPS_DRAWN = 508;
    public const int CONST_MESSAGE_TYPE_CONTINENTAL_CUP_ROUND_DRAWN = 509;
    public const int CONST_MESSAGE_TYPE_CONTINENTAL_CUP_FINAL_RESULT = 510;
    public const int CONST_MESSAGE_TYPE_CONTINENTAL_CUP_FINAL_WON = 511;

    /// <summary>
    /// 512 comes right after the cup block, 500 to 511, though it concerns training, so grouping
    /// codes by hundreds would put it with the cups.
    /// </summary>
    public const int CONST_MESSAGE_TYPE_TRAINING_ATTRIBUTES_CHANGE = 512;

    /*
	 *  Random Events and Responses
	 */

    public const string CONST_RANDEV_ANSWER_ID_SEPARATOR = ",";

    /// <summary>
    /// Random-event codes start at 600. Joining answer ids with CONST_RANDEV_ANSWER_ID_SEPARATOR
    /// gives text such as '601,602', and splitting that text on ',' gives the two ids back.
    /// </summary>
    public const int CONST_MESSAGE_RANDEV_SIGNING_EXPENSIVE = 600;
    public const int CONST_MESSAGE_RANDEV_SIGNING_EXPENSIVE_RESP_0 = 601;
    public const int CONST_MESSAGE_RANDEV_SIGNING_EXPENSIVE_RESP_3 = 602;
    public const int CONST_MESSAGE_RANDEV_SIGNING_PLEASED = 603;

    public const int CONST_MESSAGE_RANDEV_RIVALGAME_GENERAL = 604;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_CHALLENGE = 605;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_FAVOURITES = 606;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_UNDERPERFORMING_PLAYER = 607;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER = 608;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_DROP_PLAYER = 609;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_PERFORMANCE = 610;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_INTERESTING_RESULTS = 611;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_GENERAL_RESP_4 = 612;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_GENERAL_RESP_4_F1 = 613;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_GENERAL_RESP_4_F2 = 614;


    /// <summary>
    /// 615 and 616 fall inside the 600 random-event range, though they name training outcomes.
    /// </summary>
    public const int CONST_MESSAGE_TRAINING_IMPROVED = 615;
    public const int CONST_MESSAGE_TRAINING_WORSE = 616;

    public const int CONST_MESSAGE_RANDEV_RIVALGAME_CHALLENGE_RESP_3 = 617;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_CHALLENGE_RESP_3_F1 = 618;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_FAVOURITES_RESP_0 = 619;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_UNDERPERFORMING_RESP_0 = 620;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_UNDERPERFORMING_RESP_0_F1 = 621;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_UNDERPERFORMING_RESP_2 = 622;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_UNDERPERFORMING_RESP_2_F1 = 623;

    public const int CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_0 = 624;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_1 = 625;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_3 = 626;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_4 = 627;

    public const int CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_0_F1 = 628;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_1_F1 = 629;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_3_F1 = 630;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_4_F1 = 631;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_1_F2 = 632;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_3_F2 = 633;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_4_F2 = 634;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_3_F3 = 635;

    public const int CONST_MESSAGE_RANDEV_RIVALGAME_DROP_PLAYER_RESP_0 = 636;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_DROP_PLAYER_RESP_3 = 637;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_DROP_PLAYER_RESP_4 = 638;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_DROP_PLAYER_RESP_0_F1 = 639;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_DROP_PLAYER_RESP_3_F1 = 640;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_DROP_PLAYER_RESP_4_F1 = 641;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_DROP_PLAYER_RESP_0_F2 = 642;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_DROP_PLAYER_RESP_3_F2 = 643;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_DROP_PLAYER_RESP_4_F2 = 644;

    public const int CONST_MESSAGE_RANDEV_RIVALGAME_PERFORMANCE_RESP_3 = 645;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_PERFORMANCE_RESP_3_F1 = 646;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_INTERESTING_RESULTS_RESP_0 = 647;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_INTERESTING_RESULTS_RESP_2 = 648;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_INTERESTING_RESULTS_RESP_0_F1 = 649;
    public const int CONST_MESSAGE_RANDEV_RIVALGAME_INTERESTING_RESULTS_RESP_2_F1 = 650;

    public const int CONST_MESSAGE_RANDEV_CUP_DRAW = 651;
    public const int CONST_MESSAGE_RANDEV_CUP_DRAW_0_4 = 652;
    public const int CONST_MESSAGE_RANDEV_CUP_DRAW_1_4 = 654;
    public const int CONST_MESSAGE_RANDEV_CUP_DRAW_7_0 = 655;
    public const int CONST_MESSAGE_RANDEV_CUP_DRAW_8_0 = 657;

    public const int CONST_MESSAGE_RANDEV_GOALS = 658;
    public const int CONST_MESSAGE_RANDEV_GOALS_2_4 = 659;

    public const int CONST_MESSAGE_RANDEV_DISCIPLINE_RESP_0 = 660;
    public const int CONST_MESSAGE_RANDEV_DISCIPLINE_RESP_3 = 661;
    public const int CONST_MESSAGE_RANDEV_DISCIPLINE_RESP_4 = 662;
    public const int CONST_MESSAGE_RANDEV_DISCIPLINE_RESP_0_F1 = 663;
    public const int CONST_MESSAGE_RANDEV_DISCIPLINE_RESP_3_F1 = 664;
    public const int CONST_MESSAGE_RANDEV_DISCIPLINE_RESP_4_F1 = 665;
    public const int CONST_MESSAGE_RANDEV_DISCIPLINE_RESP_0_F2 = 666;
    public const int CONST_MESSAGE_RANDEV_DISCIPLINE_RESP_3_F2 = 667;
    public const int CONST_MESSAGE_RANDEV_DISCIPLINE_RESP_4_F2 = 668;
    public const int CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING = 669;
    public const int CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB = 670;
    public const int CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING_RESP_0 = 671;
    public const int CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING_RESP_1 = 672;
    public const int CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING_RESP_2 = 673;
    public const int CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING_RESP_3 = 674;
    public const int CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING_RESP_4 = 675;
    public const int CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING_RESP_5 = 676;
    public const int CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB_RESP_0 = 677;
    public const int CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB_RESP_1 = 678;
    public const int CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB_RESP_2 = 679;
    public const int CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB_RESP_3 = 680;
    public const int CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB_RESP_4 = 681;
    public const int CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB_RESP_5 = 682;

    public const int CONST_MESSAGE_RANDEV_LOW_BALANCE = 683;

    /// <summary>
    /// Facility messages come in pairs, agreement on an even code and completion on the next odd
    /// one, so completion is agreement + 1: 700 and 701 through 708 and 709.
    /// </summary>
    public const int CONST_MESSAGE_TYPE_MEDICAL_CENTRE_AGREEMENT = 700;
    public const int CONST_MESSAGE_TYPE_MEDICAL_CENTRE_COMPLETION = 701;
    public const int CONST_MESSAGE_TYPE_YOUTH_ACADEMY_AGREEMENT = 702;
    public const int CONST_MESSAGE_TYPE_YOUTH_ACADEMY_COMPLETION = 703;
    public const int CONST_MESSAGE_TYPE_TRAINING_COMPLEX_AGREEMENT = 704;
    public const int CONST_MESSAGE_TYPE_TRAINING_COMPLEX_COMPLETION = 705;
    public const int CONST_MESSAGE_TYPE_STADIUM_EXPANSION_AGREEMENT = 706;
    public const int CONST_MESSAGE_TYPE_STADIUM_EXPANSION_COMPLETION = 707;
    public const int CONST_MESSAGE_TYPE_SCOUTING_NETWORK_AGREEMENT = 708;
    public const int CONST_MESSAGE_TYPE_SCOUTING_NETWORK_COMPLETION = 709;
    public const int CONST_MESSAGE_TYPE_FACILITY_UPGRADE_PROMPT = 710;

    public const int CONST_MESSAGE_TYPE_CHECK_APPROVAL_RATING_PROMPT = 711;

    public const int CONST_MESSAGE_TYPE_COMPS_PROMOTED = 800;
    public const int CONST_MESSAGE_TYPE_COMPS_RELEGATED = 801;
    public const int CONST_MESSAGE_TYPE_COMPS_WON_LEAGUE = 802;
    public const int CONST_MESSAGE_TYPE_COMPS_WON_CUP = 803;
    public const int CONST_MESSAGE_TYPE_CHAIRMAN_INVESTS_1 = 806;
    public const int CONST_MESSAGE_TYPE_LAST_SEASON_WARNING = 810;

    public const int CONST_MESSAGE_TYPE_GOLDEN_BOOT = 900;
    public const int CONST_MESSAGE_TYPE_GOLDEN_GLOVE = 901;
    public const int CONST_MESSAGE_TYPE_MANAGER_MONTH = 902;
    public const int CONST_MESSAGE_TYPE_MANAGER_YEAR = 903;
    public const int CONST_MESSAGE_TYPE_TEAM_MONTH = 904;
    public const int CONST_MESSAGE_TYPE_PLAYER_MONTH = 905;
    public const int CONST_MESSAGE_TYPE_YOUNG_PLAYER_MONTH = 906;

    public const int CONST_MESSAGE_TYPE_PLAYERS_WANT_MORE_GAMES = 1000;
    public const int CONST_MESSAGE_TYPE_PLAYERS_UPSET_WITH_NUM_GAMES = 1001;
    public const int CONST_MESSAGE_TYPE_PLAYERS_NOT_HAPPY_WITH_NUM_GAMES = 1002;
    public const int CONST_MESSAGE_TYPE_PLAYERS_ANGRY_WITH_NUM_GAMES = 1003;

    /* ----------------------------------------------------------------------------------
	 * Manager randev reactions
	 * ---------------------------------------------------------------------------------- */
    public const int CONST_RANDEV_REACTION_IMPROVED_TRAINING = 1;
    public const int CONST_RANDEV_REACTION_WORSE_TRAINING = 2;

    /* ----------------------------------------------------------------------------------
	* Board expectation aims
	* ---------------------------------------------------------------------------------- */
    public const int CONST_BOARD_EXPECTATION_WIN_LEAGUE = 1;
    /// <summary>
    /// Board aims run from 1 to 5, so 0 names no aim.
    /// </summary>
    public const int CONST_BOARD_EXPECTATION_TOP_FEW = 2;
    public const int CONST_BOARD_EXPECTATION_MID_TABLE = 3;
    public const int CONST_BOARD_EXPECTATION_SURVIVE = 4;
    public const int CONST_BOARD_EXPECTATION_PROMOTION = 5;

    /* ----------------------------------------------------------------------------------
	 * Manager Resignations
	 * ---------------------------------------------------------------------------------- */

    public const int CONST_MANAGER_RESIGNED_FAN_REACTION_SHOCKED = 0;
    public const int CONST_MANAGER_RESIGNED_FAN_REACTION_DISAPPOINTED = 1;
    public const int CONST_MANAGER_RESIGNED_FAN_REACTION_HAPPY = 2;

    /* ----------------------------------------------------------------------------------
	 * Job offer rejections
	 * ---------------------------------------------------------------------------------- */

    public const int CONST_JOB_OFFER_REJECTED_MANAGED_BEFORE = 0;
    public const int CONST_JOB_OFFER_REJECTED_CLUB_IS_ALREADY_MANAGED = 1;
    public const int CONST_JOB_OFFER_REJECTED_EXPERIENCE = 2;

    /* ----------------------------------------------------------------------------------
	 * Competition Types
	 * ---------------------------------------------------------------------------------- */

    public const int CONST_COMPETITION_TYPE_INTERNATIONAL = 1;
    /// <summary>
    /// Competition types start at 1 while cup types start at 0, so 0 is a valid cup type but not a
    /// competition type.
    /// </summary>
    public const int CONST_COMPETITION_TYPE_LEAGUE = 2;
    public const int CONST_COMPETITION_TYPE_CUP = 3;
    public const int CONST_COMPETITION_TYPE_CONTINENTAL = 4;
    public const int CONST_COMPETITION_TYPE_FRIENDLY = 5;

    public const int CONST_CUP_TYPE_KNOCKOUT_CUP = 0;
    public const int CONST_CUP_TYPE_WINNERS_CUP = 1;

    /// <summary>
    /// Within one game day, transfers are handled at 9, before cup draws at 12 and continental
    /// draws at 20.
    /// </summary>
    public const int CONST_TRANSFERS_PROCESSED_HOUR_OF_DAY = 9; // 9am
    public const int CONST_CUP_DRAW_HOUR_OF_DAY = 12; // 12pm
    public const int CONST_CONTINENTAL_CUP_DRAW_HOUR_OF_DAY = 20; // 8pm

    //Messages Related
    public const int CONST_SUSPENSION_MATCHES_TWO_YELLOWS = 1;
    /// <summary>
    /// A red card brings a 3-match ban, two yellows a 1-match ban.
    /// </summary>
    public const int CONST_SUSPENSION_MATCHES_RED_CARD = 3;

    // Constants for FormPlayer - to calculate what the arrow and text in the Player Form Block
    public const int CONST_OFF_FORM_PLAYER_INDEX = 0;
    /// <summary>
    /// Positions 0 and 1 in a two-slot form record: first the player, then the amount.
    /// </summary>
    public const int CONST_OFF_FORM_AMOUNT_INDEX = 1;

    /* ----------------------------------------------------------------------------------
	 * Indexes for Types of Calendar Events
	 * ---------------------------------------------------------------------------------- */

    public const int CONST_CALENDAR_EVENT_TYPE_NONE = 0;
    public const int CONST_CALENDAR_EVENT_TYPE_LEAGUE_GAME = 1;
    public const int CONST_CALENDAR_EVENT_TYPE_CUP_GAME = 2;
    public const int CONST_CALENDAR_EVENT_TYPE_FRIENDLY_GAME = 3;

    /* ----------------------------------------------------------------------------------
	 * Constants for the budget prefix indicator
	 * ---------------------------------------------------------------------------------- */
    public const int CONST_FINANCES_VERY_RICH_AMOUNT = 100000000;
    /// <summary>
    /// The thresholds fall from 100,000,000 through 50,000,000 and 5,000,000 to 1,000,000. A
    /// balance of 20,000,000 is above the OK line but below the rich line.
    /// </summary>
    public const int CONST_FINANCES_RICH_AMOUNT = 50000000;
    public const int CONST_FINANCES_OK_AMOUNT = 5000000;
    public const int CONST_FINANCES_POOR_AMOUNT = 1000000;

    //Rating grades
    public const int CONST_RATING_A = 91;
    /// <summary>
    /// The grade lines fall from 91 to 75, so a rating of 88 clears B's 87 but not A's 91.
    /// </summary>
    public const int CONST_RATING_B = 87;
    public const int CONST_RATING_C = 82;
    public const int CONST_RATING_D = 75;

    //Matchday flow positions
    public const int CONST_MATCHDAY_FLOW_POS_OFF = 0;
    /// <summary>
    /// Positions 0 to 6 form one block and 11 to 13 another, so 7 to 10 are not assigned.
    /// </summary>
    public const int CONST_MATCHDAY_FLOW_POS_FIXTURES = 1;
    public const int CONST_MATCHDAY_FLOW_POS_PREVIEW = 2;
    public const int CONST_MATCHDAY_FLOW_POS_TACTICS = 3;
    public const int CONST_MATCHDAY_FLOW_POS_MATCHDAY = 4;
    public const int CONST_MATCHDAY_FLOW_POS_PLAY = 5;
    public const int CONST_MATCHDAY_FLOW_POS_MATCHDAY_TYPE_SELECTA = 6;
    public const int CONST_MATCHDAY_FLOW_POS_BRINGUPTODATE = 11;
    public const int CONST_MATCHDAY_FLOW_POS_FINISH = 12;
    public const int CONST_MATCHDAY_FLOW_POS_BREAKOUT = 13;

    public const int CONST_MANAGER_SACKED_REASON_POOR_FORM = 0;
    public const int CONST_MANAGER_SACKED_REASON_OBJECTIVE_FAILED = 1;

    /// <summary>
    /// 60 and 99 are the ends of the six rating bands above.
    /// </summary>
    public const int CONST_PLAYER_MIN_RATING = 60;
    /// <summary>
    /// 99 is also the first key of CONST_POTENTIAL_RATING_ALLOCATION_GUIDE and the CUP_DATA_ID_MAP
    /// key for the CHN rating-1 cup, so changing it re-keys both tables, and a clash with an
    /// existing key would throw when Constants first loads.
    /// </summary>
    public const int CONST_PLAYER_MAX_RATING = 99;

    //Respawn profiles
    public const int CONST_RESPAWNPROFILE_AGECAT_U18 = 0;
    /// <summary>
    /// Age categories 0 to 2 are counted by CONST_RESPAWNPROFILE_NUMAGE_CATEGORIES = 3, so a loop
    /// from 0 below that count visits each category once.
    /// </summary>
    public const int CONST_RESPAWNPROFILE_AGECAT_U21 = 1;
    public const int CONST_RESPAWNPROFILE_AGECAT_ALL = 2;
    public const int CONST_RESPAWNPROFILE_NUMAGE_CATEGORIES = 3;
    /// <summary>
    /// The minimum age of 14 equals CONST_POTENTIAL_RATING_ALLOCATION_MIN_AGE, and the maximum of
    /// 21 equals CONST_SCOUT_YOUTH_TEAM_MAX_AGE. Each is still a separate constant.
    /// </summary>
    public const int CONST_PLAYER_RESPAWN_MINAGE = 14;
    public const int CONST_PLAYER_RESPAWN_MAXAGE = 21;

    /// <summary>
    /// Readonly fixes only the reference; entries can still be changed.
	/// Keys are potential ratings and values are counts in the starting allocation, rising as the
	/// rating falls. Several keys and one value are named constants from other parts of Constants
	/// and read as numbers here. Changing one of those constants moves this table too, and two keys
	/// resolving to the same number would throw when the class is first used.
    /// </summary>
    public static readonly Dictionary<int, int> CONST_POTENTIAL_RATING_ALLOCATION_GUIDE = new Dictionary<int, int>{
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
    /// <summary>
    /// Counting both ends, ages 14 to 27 cover fourteen years.
    /// </summary>
    public const int CONST_POTENTIAL_RATING_ALLOCATION_MIN_AGE = 14;
    public const int CONST_POTENTIAL_RATING_ALLOCATION_MAX_AGE = 27;

    public const int CONST_PLAYER_MANAGED_RATINGCHANGE_AS_EXPECTED = 0;
    public const int CONST_PLAYER_MANAGED_RATINGCHANGE_EXCEED_EXPECTED = 1;
    public const int CONST_PLAYER_MANAGED_RATINGCHANGE_DECEED_EXPECTED = 2;
    public const int CONST_PLAYER_MANAGED_RATINGCHANGE_REVERSION = 3;
    public const int CONST_PLAYER_MANAGED_RATINGCHANGE_PERSIST = 4;

    public const string CONST_TACTICS_STORED_MATCHDAY = "storedTactics-MatchDay";

    //Training
    public const int CONST_TRAINING_RECENT_HISTORY_DAYS = 30;
    /// <summary>
    /// Two sessions a day over the 30-day history window make 60 sessions.
    /// </summary>
    public const int CONST_TRAINING_NUMBER_OF_DAILY_SESSIONS = 2;
    /// <summary>
    /// 0.75 is three in four, the highest chance of an attribute change.
    /// </summary>
    public const float CONST_TRAINING_MAX_ATTRIBUTE_CHANGE_CHANCE = 0.75f;
    /// <summary>
    /// -1 is outside every attribute index, 0 to 28, so it cannot be confused with a real
    /// attribute.
    /// </summary>
    public const int CONST_TRAINING_NO_ATTRIBUTE_CHANGE = -1;
    /// <summary>
    /// Training types 0 and 1 are for keepers and 2 to 7 for outfield players, so a type below 2
    /// marks keeper training.
    /// </summary>
    public const int CONST_TRAINING_TYPE_GK_GOALKEEPING = 0;
    public const int CONST_TRAINING_TYPE_GK_PHYSICAL = 1;
    public const int CONST_TRAINING_TYPE_OUTFIELD_DEFENSIVE = 2;
    public const int CONST_TRAINING_TYPE_OUTFIELD_TECHNICAL = 3;
    public const int CONST_TRAINING_TYPE_OUTFIELD_ATTACKING = 4;
    public const int CONST_TRAINING_TYPE_OUTFIELD_PHYSICAL = 5;
    public const int CONST_TRAINING_TYPE_OUTFIELD_FITNESS = 6;
    public const int CONST_TRAINING_TYPE_OUTFIELD_SETPIECES = 7;

    //Transfer processing
    public const int CONST_TRANSFER_REASON_PLAYER_REQUEST = 1;
    public const int CONST_TRANSFER_REASON_CLUB_REQUEST = 2;
    /// <summary>
    /// Bid results: 0 unprocessed, 1 to 4 stages of acceptance, then 5 up to 25 for rejections and
    /// holds.
    /// </summary>
    public const int CONST_TRANSFER_UNPROCESSED = 0;
    public const int CONST_TRANSFER_PROCESSED_ACCEPTED = 1;
    public const int CONST_TRANSFER_PROCESSED_ACCEPTED_FINALISED = 2;
    public const int CONST_TRANSFER_PROCESSED_ACCEPTED_TRANSFER_SOON = 3;
    public const int CONST_TRANSFER_PROCESSED_ACCEPTED_TRANSFER_NOW = 4;
    public const int CONST_TRANSFER_PROCESSED_CLUB_REJECTED_IMPORTANT_PLAYER = 5;
    public const int CONST_TRANSFER_PROCESSED_CLUB_REJECTED_BID_TOO_LOW = 6;
    public const int CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_HAPPY_AT_CLUB = 7;
    public const int CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_CLUB_RATING = 8;
    public const int CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_MOVE_COUNTRY = 9;
    public const int CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_COUNTRY_RATING = 10;
    public const int CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_NO_REPLACEMENT = 11;
    public const int CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_CLUB_RECENT_RESULTS = 12;
    public const int CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_CONTRACT = 13;
    public const int CONST_TRANSFER_PROCESSED_CLUB_REJECTED_DEADLINE_PASSED = 14;
    public const int CONST_TRANSFER_PROCESSED_UNMANAGED_CONSIDERING = 15;
    public const int CONST_TRANSFER_PROCESSED_INSUFFICIENT_FUNDS = 16;
    public const int CONST_TRANSFER_PROCESSED_CLUB_REJECTED_HAD_BETTER_OFFER = 17;
    public const int CONST_TRANSFER_PROCESSED_CLUB_REJECTED_SELL_TO_RIVALS = 18;
    public const int CONST_TRANSFER_PROCESSED_CLUB_REJECTED_NO_REASON_GIVEN = 19;
    public const int CONST_TRANSFER_PROCESSED_CLUB_REJECTED_NO_MORE_NEGOTIATIONS = 20;
    public const int CONST_TRANSFER_PROCESSED_CLUB_REJECTED_NEGOTIATION_UNACCEPTABLE = 21;
    public const int CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_CLUB_RATING_TOO_HIGH = 22;
    public const int CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_UPSET = 23;
    public const int CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_RETIRING_SOON = 24;
    public const int CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_SEEING_OUT_CAREER = 25;

    public const int CONST_LAST_DAY_PHASE_NONE = 0;
    public const int CONST_LAST_DAY_PHASE_MORNING = 1;
    public const int CONST_LAST_DAY_PHASE_AFTERNOON = 2;
    public const int CONST_LAST_DAY_PHASE_LATE = 3;

    //Staff transfers
    public const int CONST_STAFFTRANSFER_UNPROCESSED = 0;
    public const int CONST_STAFFTRANSFER_CONSIDERING_TRANSFER = 1;
    public const int CONST_STAFFTRANSFER_PROCESSED_REJECTED_HAPPY_AT_CLUB = 2;
    public const int CONST_STAFFTRANSFER_PROCESSED_REJECTED_MOVE_COUNTRY = 3;
    public const int CONST_STAFFTRANSFER_PROCESSED_REJECTED_CLUB_RATING = 4;
    public const int CONST_STAFFTRANSFER_NEGOTIATIONS_OPEN_TO_MOVE = 5;
    public const int CONST_STAFFTRANSFER_NEGOTIATIONS_KEEN_TO_MOVE = 6;
    public const int CONST_STAFFTRANSFER_PROCESSED_NEGOTIATIONS_BROKE_DOWN = 7;
    public const int CONST_STAFFTRANSFER_PROCESSED_BID_CANCELLED = 8;
    public const int CONST_STAFFTRANSFER_AGREEMENT_REACHED = 9;
    public const int CONST_STAFFTRANSFER_PROCESSED_INSUFFICIENT_FUNDS = 10;
    public const int CONST_STAFFTRANSFER_PROCESSED_TOO_MANY_STAFF_TYPE = 11;
    public const int CONST_STAFFTRANSFER_PROCESSED_FINALISED = 12;
    public const int CONST_STAFFTRANSFER_RELEASED = 13;

    public const int CONST_MINIMUM_NUMBER_OF_AVAILABLE_PLAYERS_POST_MATCH = 18;
    public const int CONST_MINIMUM_NUMBER_OF_AVAILABLE_GOALKEEPERS_POST_MATCH = 2;

    /// <summary>
    /// Both negotiation percentages are 30, held as separate constants.
    /// </summary>
    public const int CONST_TRANSFER_BID_NEGOTIATE_PERCENTAGE = 30;
    public const int CONST_TRANSFER_CONTRACT_WAGES_NEGOTIATE_PERCENTAGE = 30;
    /// <summary>
    /// 94,608,000 seconds is 3 × CONST_SECS_IN_YEAR (31,536,000), so it counts 365-day years rather
    /// than CONST_AVG_SECS_IN_YEAR.
    /// </summary>
    public const int CONST_TRANSFER_RESPAWNED_PLAYER_INVISIBLE_SECS = 94608000;
    /// <summary>
    /// 92 is also a key of CONST_POTENTIAL_RATING_ALLOCATION_GUIDE and the CUP_DATA_ID_MAP key for
    /// the GER rating-1 cup. A new value re-keys both, and one that clashed with another key there
    /// would throw when Constants first loads.
    /// </summary>
    public const int CONST_TRANSFER_UNMANAGED_BID_RATING_THRESHOLD = 92;
    /// <summary>
    /// Four big transfers a year, each at least 10 days after the last, means at least 3 × 10 = 30
    /// days between the first and the fourth.
    /// </summary>
    public const int CONST_TRANSFER_BIG_TRANSFERS_PER_YEAR_MAX = 4;
    public const int CONST_TRANSFER_BIG_TRANSFER_MINIMUM_GAP_DAYS = 10;
    public const int CONST_TRANSFER_BIG_TRANSFER_MIN_PLAYER_SCORE_FOR_CLUB = 45;

    public const int CONST_TRANSFER_CONTRACT_REJECT_REASON_TOO_LONG = 0;
    public const int CONST_TRANSFER_CONTRACT_REJECT_REASON_TOO_SHORT = 1;
    public const int CONST_TRANSFER_CONTRACT_REJECT_REASON_WAGES = 2;
    public const int CONST_TRANSFER_CONTRACT_REJECT_REASON_BONUSES = 3;
    public const int CONST_TRANSFER_CONTRACT_REJECT_REASON_SQUAD_STATUS = 4;
    public const int CONST_TRANSFER_CONTRACT_REJECT_REASON_SIGNING_FEE = 5;
    public const int CONST_TRANSFER_CONTRACT_REJECT_REASON_NEGOTIATIONS = 6;
    public const int CONST_TRANSFER_CONTRACT_REJECT_REASON_INSULTED = 7;
    /// <summary>
    /// Three years, the same number as CONST_TRANSFERS_PLAYER_CLOSE_TO_RETIREMENT_YEARS, though
    /// each is its own constant.
    /// </summary>
    public const int CONST_TRANSFER_BID_BLOCKED_RETIRING_SOON_YEARS = 3;

    /// <summary>
    /// Codes 1 and 2 have the same numbers as the friendly and free-agent rows that
    /// IDX_FIRST_COUNTRY skips.
    /// </summary>
    public const int CONST_FRIENDLY_ASSOCIATION_CODE = 1;
    public const int CONST_NO_ASSOCIATION_CODE = 2;
    public const int CONST_RESPAWNED_ASSOCIATION_CODE = 3;

    //Continents
    public const int CONST_CONTINENT_WORLD = 0;
    /// <summary>
    /// World is 0, so a continent field left at zero reads as world-wide.
    /// </summary>
    public const int CONST_CONTINENT_EUROPE = 1;
    public const int CONST_CONTINENT_SOUTH_AMERICA = 2;
    public const int CONST_CONTINENT_NORTH_AMERICA = 3;
    public const int CONST_CONTINENT_ASIA = 4;
    public const int CONST_CONTINENT_AFRICA = 5;
    public const int CONST_CONTINENT_AUSTRALIA = 6;

    //String keys
    public const string CONST_STRING_TOOLTIP_PREFIX = "string-DidYouKnow";
    /// <summary>
    /// These are lookup keys for translated text, written in a prefixed, dash-separated form, not
    /// the words players see.
    /// </summary>
    public const string CONST_STRING_CLUB_INJURED_TRAINING = "clubMessage-InjuredInTraining";
    public const string CONST_STRING_CLUBMESSAGE_SCOUT_FOUND_PLAYER = "clubMessage-ScoutFoundPlayer";
    public const string CONST_STRING_CLUBMESSAGE_GAME_TODAY_SET_TACTICS = "clubMessage-GameTodaySetTactics";
    public const string CONST_STRING_CLUBMESSAGE_RESULT_NOW_IN = "clubMessage-ResultNowIn";
    public const string CONST_STRING_CLUBMESSAGE_SHORTLISTED_PLAYER_TRANSFER_LISTED = "clubMessage-ShortlistedPlayerListed";
    public const string CONST_STRING_CLUBMESSAGE_SHORTLISTED_PLAYER_BID = "clubMessage-ShortlistedPlayerBid";
    public const string CONST_STRING_CLUBMESSAGE_SHORTLISTED_PLAYER_TRANSFERRED = "clubMessage-ShortlistedPlayerTransferred";
    public const string CONST_STRING_CLUBMESSAGE_TRANSFER_BID_REJECTED = "clubMessage-TransferBidRejected";
    public const string CONST_STRING_CLUBMESSAGE_TRANSFER_BID_ACCEPTED = "clubMessage-TransferBidAccepted";
    public const string CONST_STRING_CLUBMESSAGE_TRANSFER_BID_RECEIVED = "clubMessage-TransferBidReceived";
    public const string CONST_STRING_CLUBMESSAGE_TRANSFER_BID_NEEDS_RESPONSE = "clubMessage-TransferBidNeedsResponse";
    public const string CONST_STRING_ACCEPT_OFFER = "string-accept-offer";
    public const string CONST_STRING_TAKE_OVER = "string-take-over";
    public const string CONST_STRING_NEGOTIATE_CONTRACT = "string-negotiate-contract";
    public const string CONST_STRING_MENTAL = "string-mental";
    public const string CONST_STRING_AERIAL_ABILITY = "string-aerial-ability";
    public const string CONST_STRING_STRENGTH = "string-strength";
    public const string CONST_STRING_PACE = "string-pace";
    public const string CONST_STRING_TECHNICAL = "string-technical";
    public const string CONST_STRING_SEARCH_RESULTS_CLOSE = "string-search-results-close";
    public const string CONST_STRING_SEARCH_RESULTS_VIEW_MORE = "string-search-results-view-more";
    public const string CONST_STRING_SEARCH_PREVIOUS_SEARCHES = "string-search-previous-searches";
    public const string CONST_STRING_ALREADY_SUBMITTED_TEAMSHEET = "string-already-submitted-teamsheet";

    //Purchases
    public const int CONST_PURCHASE_EVENT_TYPE = 0;
    /// <summary>
    /// Event slots 0 to 2 and purchase kinds 0 to 14 both start at 0, so 2 is the player-id slot in
    /// one set and heal injury in the other.
    /// </summary>
    public const int CONST_PURCHASE_EVENT_GAMETIME = 1;
    public const int CONST_PURCHASE_EVENT_PLAYERID = 2;
    public const int CONST_PURCHASE_CONVINCE_PLAYER = 0;
    public const int CONST_PURCHASE_OUTSIDE_TRANSFER_WINDOW = 1;
    public const int CONST_PURCHASE_HEAL_INJURY = 2;
    public const int CONST_PURCHASE_APPEAL_SUSPENSION = 3;
    public const int CONST_PURCHASE_BOOST_MORALE = 4;
    public const int CONST_PURCHASE_BOOST_FITNESS = 5;
    public const int CONST_PURCHASE_APPEAL_SUSPENSION_FREE_LEAGUE = 6;
    public const int CONST_PURCHASE_APPEAL_SUSPENSION_PAID_LEAGUE = 7;
    public const int CONST_PURCHASE_APPEAL_SUSPENSION_FREE_CONTINENTAL = 8;
    public const int CONST_PURCHASE_APPEAL_SUSPENSION_PAID_CONTINENTAL = 9;
    public const int CONST_PURCHASE_PLAYER = 10;
    public const int CONST_PURCHASE_SCOUT_REPORT = 11;
    public const int CONST_PURCHASE_INSTANT_SCOUT = 12;
    public const int CONST_PURCHASE_FACILITY = 13;
    public const int CONST_PURCHASE_LIFE_CONTRACT = 14;

    //Dialogs
    public const int CONST_DIALOG_TYPE_OK = 1;
    /// <summary>
    /// Icon types 0 and 1 are confirm and error, while the dialog type set defines only OK, as 1.
    /// </summary>
    public const int CONST_DIALOG_ICON_TYPE_CONFIRM = 0;
    public const int CONST_DIALOG_ICON_TYPE_ERROR = 1;
    public const string CONST_STRING_DIALOG_ALREADY_APPLIED_FOR_JOB = "string-dialog-already-applied-for-job";
    public const string CONST_STRING_DIALOG_JOB_APPLICATION_SUBMITTED = "string-dialog-job-application-submitted";
    public const string CONST_STRING_DIALOG_ADDED_TO_SHORTLIST = "string-dialog-added-to-shortlist";
    public const string CONST_STRING_DIALOG_REMOVED_FROM_SHORTLIST = "string-dialog-removed-from-shortlist";
    public const string CONST_STRING_DIALOG_PLAYER_RELEASED = "string-dialog-player-released";
    public const string CONST_STRING_DIALOG_TOO_FEW_PLAYERS_TO_RELEASE = "string-dialog-too-few-players-to-release";
    public const string CONST_STRING_DIALOG_RESIGN_DONE = "string-dialog-resign-done";
    public const string CONST_STRING_DIALOG_NOT_IMPLEMENTED = "string-dialog-not-implemented";
    public const string CONST_STRING_DIALOG_ERROR = "string-dialog-error";
    public const string CONST_STRING_ADD_TO_SHORTLIST = "string-add-to-shortlist";
    public const string CONST_STRING_REMOVE_FROM_SHORTLIST = "string-remove-from-shortlist";
    public const string CONST_STRING_NO_COMPETITION_WINNERS = "string-NoCompetitionWinners";
    public const string CONST_STRING_NO_LEAGUES = "string-NoLeagues";
    public const string CONST_STRING_NO_CUPS = "string-NoCups";
    public const string CONST_STRING_NO_INBOX_MESSAGES = "string-NoInboxMessages";
    public const string CONST_STRING_UNKNOWN = "string-Unknown";
    public const string CONST_STRING_NONE = "string-None";
    public const string CONST_STRING_UNDISCLOSED = "string-Undisclosed";
    public const string CONST_STRING_ALL_LEAGUES = "string-AllLeagues";
    public const string CONST_STRING_CUP_COMPETITIONS = "string-CupCompetitions";
    public const string CONST_STRING_UNEMPLOYED = "string-unemployed";
    public const string CONST_STRING_SQUAD_NUMBER = "string-Squad-Number";
    public const string CONST_STRING_SQUAD_SELECT = "string-Squad-Select";
    public const string CONST_STRING_SQUAD_INFO = "string-Squad-Info";
    public const string CONST_STRING_SQUAD_NAME = "string-Squad-Name";
    public const string CONST_STRING_SQUAD_POSITION = "string-Squad-Position";
    public const string CONST_STRING_SQUAD_RAT = "string-Squad-Rat";
    public const string CONST_STRING_SQUAD_FORM = "string-Squad-Form";
    public const string CONST_STRING_SQUAD_APPS = "string-Squad-Apps";
    public const string CONST_STRING_SQUAD_GOALSSCORED = "string-Squad-GoalsScored";
    public const string CONST_STRING_SQUAD_ASSISTS = "string-Squad-Assists";
    public const string CONST_STRING_SQUAD_AVGPERFORMANCE = "string-Squad-AvgPerformance";
    public const string CONST_STRING_SQUAD_FOOT = "string-Squad-Foot";
    public const string CONST_STRING_SQUAD_AGE = "string-Squad-Age";
    public const string CONST_STRING_SQUAD_VALUE = "string-Squad-Value";
    public const string CONST_STRING_MATCH_PREVIEW = "string-MatchPreview";

    //Player attributes
    public const int CONST_NUM_ATTRIBUTES = 29;
    /// <summary>
    /// Scores go up to 20. Indexes run from 0 to CONST_NUM_ATTRIBUTES − 1, which is 0 to 28, and
    /// the hidden fitness attribute is last at 28.
    /// </summary>
    public const int CONST_MAX_ATTRIBUTE_SCORE = 20;
    public const int CONST_ATTRIBUTE_AGGRESSION = 0;
    public const int CONST_ATTRIBUTE_COMPOSURE = 1;
    public const int CONST_ATTRIBUTE_CONCENTRATION = 2;
    public const int CONST_ATTRIBUTE_DETERMINATION = 3;
    public const int CONST_ATTRIBUTE_PACE = 4;
    public const int CONST_ATTRIBUTE_STRENGTH = 5;
    public const int CONST_ATTRIBUTE_AERIALABILITY = 6;
    public const int CONST_ATTRIBUTE_FLAIR = 7;
    public const int CONST_ATTRIBUTE_LEADERSHIP = 8;
    public const int CONST_ATTRIBUTE_LONGTHROWS = 9;
    public const int CONST_ATTRIBUTE_HIDDEN_FITNESS = 28;
    /// <summary>
    /// Keeper attributes reuse outfield indexes 10 to 16, so index 12 means positioning for an
    /// outfield player and handling for a keeper. The player kind, CONST_PLAYER_OUTFIELD_ATTRIBUTE
    /// or CONST_PLAYER_KEEPER_ATTRIBUTE, tells which reading applies.
    /// </summary>
    public const int CONST_ATTRIBUTE_MARKING = 10;
    public const int CONST_ATTRIBUTE_TACKLING = 11;
    public const int CONST_ATTRIBUTE_POSITIONING = 12;
    public const int CONST_ATTRIBUTE_CREATIVITY = 13;
    public const int CONST_ATTRIBUTE_MOVEMENT = 14;
    public const int CONST_ATTRIBUTE_FINISHING = 15;
    public const int CONST_ATTRIBUTE_DRIBBLING = 16;
    public const int CONST_ATTRIBUTE_LONGSHOTS = 17;
    public const int CONST_ATTRIBUTE_CROSSING = 18;
    public const int CONST_ATTRIBUTE_CONTROL = 19;
    public const int CONST_ATTRIBUTE_LONGPASSING = 20;
    public const int CONST_ATTRIBUTE_PASSING = 21;
    public const int CONST_ATTRIBUTE_CORNERS = 22;
    public const int CONST_ATTRIBUTE_FREEKICKS = 23;
    public const int CONST_ATTRIBUTE_PENALTIES = 24;
    public const int CONST_ATTRIBUTE_STAMINA = 25;
    public const int CONST_ATTRIBUTE_VOLLEYING = 26;
    public const int CONST_ATTRIBUTE_WORKRATE = 27;
    public const int CONST_ATTRIBUTE_KEEPER_COMMANDOFAREA = 10;
    public const int CONST_ATTRIBUTE_KEEPER_DISTRIBUTION = 11;
    public const int CONST_ATTRIBUTE_KEEPER_HANDLING = 12;
    public const int CONST_ATTRIBUTE_KEEPER_ONEONONES = 13;
    public const int CONST_ATTRIBUTE_KEEPER_SHOTSTOPPING = 14;
    public const int CONST_ATTRIBUTE_KEEPER_POSITIONING = 15;
    public const int CONST_ATTRIBUTE_KEEPER_SAVINGPENALTIES = 16;
    /// <summary>
    /// Position groups run from 1 to 11, so 0 names no group.
    /// </summary>
    public const int CONST_ATTRIBUTE_POS_GROUP_GK = 1;
    public const int CONST_ATTRIBUTE_POS_GROUP_DLR = 2;
    public const int CONST_ATTRIBUTE_POS_GROUP_DC = 3;
    public const int CONST_ATTRIBUTE_POS_GROUP_DMLR = 4;
    public const int CONST_ATTRIBUTE_POS_GROUP_DMC = 5;
    public const int CONST_ATTRIBUTE_POS_GROUP_MC = 6;
    public const int CONST_ATTRIBUTE_POS_GROUP_MLR = 7;
    public const int CONST_ATTRIBUTE_POS_GROUP_AMC = 8;
    public const int CONST_ATTRIBUTE_POS_GROUP_AMLR = 9;
    public const int CONST_ATTRIBUTE_POS_GROUP_FLR = 10;
    public const int CONST_ATTRIBUTE_POS_GROUP_FC = 11;
    /// <summary>
    /// Attribute types run from 0 to 3, with hidden last.
    /// </summary>
    public const int CONST_ATTRIBUTE_TYPE_TECHNICAL = 0;
    public const int CONST_ATTRIBUTE_TYPE_MENTAL = 1;
    public const int CONST_ATTRIBUTE_TYPE_PHYSICAL = 2;
    public const int CONST_ATTRIBUTE_TYPE_HIDDEN = 3;
    public const int CONST_PLAYER_OUTFIELD_ATTRIBUTE = 0;
    public const int CONST_PLAYER_KEEPER_ATTRIBUTE = 1;

    //Positions
    public const int CONST_BASIC_POSITION_KEEPER = 0;
    /// <summary>
    /// Basic positions run from 0 to 3 and are counted by CONST_NUM_BASIC_POSITIONS.
    /// </summary>
    public const int CONST_BASIC_POSITION_DEFENDER = 1;
    public const int CONST_BASIC_POSITION_MIDFIELDER = 2;
    public const int CONST_BASIC_POSITION_FORWARD = 3;
    public const int CONST_NUM_BASIC_POSITIONS = 4;
    /// <summary>
    /// Descriptive positions are grouped by tens: keeper 1, defenders 10 to 14, midfielders 20 to
    /// 28, forwards 40 to 44. These same numbers key CONST_PLAYER_RETIREMENT_DATA,
    /// CONST_PLAYER_PEAK_AGE_DATA and CONST_PLAYER_DECLINE_AGE_DATA, so a new position needs an
    /// entry in all three.
    /// </summary>
    public const int CONST_POSITION_DESC_KEEPER = 1;
    /// <summary>
    /// The tens digit is not the basic position: forwards are in the 40s while
    /// CONST_BASIC_POSITION_FORWARD is 3.
    /// </summary>
    public const int CONST_POSITION_DESC_STOPPER = 10;
    public const int CONST_POSITION_DESC_GENERAL_DEF = 11;
    public const int CONST_POSITION_DESC_BALL_PLAYING_DEF = 12;
    public const int CONST_POSITION_DESC_FULLBACK = 13;
    public const int CONST_POSITION_DESC_WINGBACK = 14;
    public const int CONST_POSITION_DESC_BALL_WINNING_MID = 20;
    public const int CONST_POSITION_DESC_DEEP_PLAYMAKER = 21;
    public const int CONST_POSITION_DESC_BOX_TO_BOX_MID = 22;
    public const int CONST_POSITION_DESC_GENERAL_MID = 23;
    public const int CONST_POSITION_DESC_PLAY_MAKER = 24;
    public const int CONST_POSITION_DESC_WIDE_MID = 25;
    public const int CONST_POSITION_DESC_WINGER = 27;
    public const int CONST_POSITION_DESC_ADV_PLAYMAKER = 28;
    public const int CONST_POSITION_DESC_TARGET_MAN = 40;
    public const int CONST_POSITION_DESC_FINISHER = 41;
    public const int CONST_POSITION_DESC_WIDE_FWD = 42;
    public const int CONST_POSITION_DESC_DEEP_FWD = 43;
    public const int CONST_POSITION_DESC_GENERAL_FWD = 44;

    //Team sheet
    public const int CONST_NUM_OUTFIELD_PLYS = 11;
    public const int CONST_NUM_SUB_PLYS = 7;
    public const int CONST_NUM_TEAM_PLYS = 18;
    public const int NUM_SQUAD_PLYS = 18;
    /// <summary>
    /// At most 3 of the 7 substitutes can be used.
    /// </summary>
    public const int CONST_MAX_NUM_SUBS = 3;
    public const int CONST_NUMBER_OF_SQUAD_PLAYERS = 18;

    /// <summary>
    /// Goal types and assist types number the same kinds differently: a set piece is goal type 2
    /// but assist type 1, and a corner is goal type 3 but assist type 2.
    /// </summary>
    public const int CONST_GOALTYPE_OPENPLAY = 0;
    public const int CONST_GOALTYPE_PENALTY = 1;
    public const int CONST_GOALTYPE_SETPIECE = 2;
    public const int CONST_GOALTYPE_CORNER = 3;
    public const int CONST_GOALTYPE_OWNGOAL = 4;
    public const int CONST_ASSISTTYPE_OPENPLAY = 0;
    public const int CONST_ASSISTTYPE_SETPIECE = 1;
    public const int CONST_ASSISTTYPE_CORNER = 2;

    //Tactics
    public const string CONST_DEFAULT_FORMATION = "4-2-3-1";
    /// <summary>
    /// Pick modes 0 to 3, aims 0 to 3 and match states 0 to 2 all start at 0, so a field left at
    /// zero reads as strongest, draw and winning.
    /// </summary>
    public const int CONST_TEAM_PICK_STRONGEST = 0;
    public const int CONST_TEAM_PICK_NORMAL = 1;
    public const int CONST_TEAM_PICK_REST = 2;
    public const int CONST_TEAM_PICK_RESTALL = 3;
    public const int CONST_TEAM_AIM_DRAW = 0;
    public const int CONST_TEAM_AIM_WIN = 1;
    public const int CONST_TEAM_AIM_MUSTWIN = 2;
    public const int CONST_TEAM_AIM_GIVENUP = 3;
    public const int CONST_TEAM_WINNING = 0;
    public const int CONST_TEAM_DRAWING = 1;
    public const int CONST_TEAM_LOSING = 2;
    /// <summary>
    /// These scales start at 1 and put normal in the middle: 3 on the 1-to-5 tackling and mentality
    /// scales and 2 on the 1-to-3 tempo scale. Passing style runs 1 to 4 and has no normal value.
    /// </summary>
    public const int CONST_TACTICS_TACKLINGSTYLE_TIMID = 1;
    public const int CONST_TACTICS_TACKLINGSTYLE_SOFT = 2;
    public const int CONST_TACTICS_TACKLINGSTYLE_NORMAL = 3;
    public const int CONST_TACTICS_TACKLINGSTYLE_HARD = 4;
    public const int CONST_TACTICS_TACKLINGSTYLE_AGGRESSIVE = 5;
    public const int CONST_TACTICS_MENTALITY_VDEF = 1;
    public const int CONST_TACTICS_MENTALITY_DEF = 2;
    public const int CONST_TACTICS_MENTALITY_NORMAL = 3;
    public const int CONST_TACTICS_MENTALITY_ATT = 4;
    public const int CONST_TACTICS_MENTALITY_VATT = 5;
    public const int CONST_TACTICS_PASSINGSTYLE_SHORT = 1;
    public const int CONST_TACTICS_PASSINGSTYLE_MIXED = 2;
    public const int CONST_TACTICS_PASSINGSTYLE_DIRECT = 3;
    public const int CONST_TACTICS_PASSINGSTYLE_LONGBALL = 4;
    public const int CONST_TACTICS_ATTACKINGSTYLE_MIXED = 1;
    public const int CONST_TACTICS_ATTACKINGSTYLE_BOTHFLANKS = 2;
    public const int CONST_TACTICS_ATTACKINGSTYLE_LEFTFLANK = 3;
    public const int CONST_TACTICS_ATTACKINGSTYLE_RIGHTFLANK = 4;
    public const int CONST_TACTICS_ATTACKINGSTYLE_MIDDLE = 5;
    public const int CONST_TACTICS_TEMPO_SLOW = 1;
    public const int CONST_TACTICS_TEMPO_NORMAL = 2;
    public const int CONST_TACTICS_TEMPO_FAST = 3;
    public const int CONST_TACTICS_PRESSING_OWNAREA = 1;
    public const int CONST_TACTICS_PRESSING_OWNHALF = 2;
    public const int CONST_TACTICS_PRESSING_ALLOVER = 3;
    /// <summary>
    /// Instruction slots 0 to 17 are consecutive, and formation jumps to 20, which leaves 18 and 19
    /// unused.
    /// </summary>
    public const int CONST_TACTICS_INST_AGGRESSION = 0;
    public const int CONST_TACTICS_INST_ATTACKINGSTYLE = 1;
    public const int CONST_TACTICS_INST_PASSINGSTYLE = 2;
    public const int CONST_TACTICS_INST_FOCUSPASSING = 3;
    public const int CONST_TACTICS_INST_TEMPO = 4;
    public const int CONST_TACTICS_INST_PRESSING = 5;
    public const int CONST_TACTICS_INST_COUNTERATTACK = 6;
    public const int CONST_TACTICS_INST_MENBEHINDBALL = 7;
    public const int CONST_TACTICS_INST_TIGHTMARKING = 8;
    public const int CONST_TACTICS_INST_PLAYOFFSIDE = 9;
    public const int CONST_TACTICS_INST_USEPLAYMAKER = 10;
    public const int CONST_TACTICS_INST_USETARGETMAN = 11;
    public const int CONST_TACTICS_INST_CAPTAIN = 12;
    public const int CONST_TACTICS_INST_PENALTYTAKER = 13;
    public const int CONST_TACTICS_INST_DEADBALLTAKER = 14;
    public const int CONST_TACTICS_INST_CORNERTAKER = 15;
    public const int CONST_TACTICS_INST_PLAYMAKER = 16;
    public const int CONST_TACTICS_INST_TARGETMAN = 17;
    public const int CONST_TACTICS_INST_FORMATION = 20;
    public const int CONST_TACTICS_UNCONFIRMED_SUB = 1;
    public const int CONST_TACTICS_CONFIRMED_SUB = 2;

    //Season and squad limits
    public const int CONST_LEAGUE_FORM_GAMES_NUM = 6;
    public const int CONST_SEASON_HAPPEN_NUM_GOALS_10 = 1;
    public const int CONST_SEASON_HAPPEN_NUM_GOALS_20 = 2;
    public const int CONST_SEASON_HAPPEN_GPG = 3;
    public const int CONST_NUM_PRE_SEASON_FRIENDLIES = 3;
    public const int CONST_SCHEDULE_MIN_DAYS_BETWEEN_FIXTURES = 2;
    /// <summary>
    /// A squad needs at least 22 players, the first team between 20 and 25, and the total may not
    /// exceed 150; CONST_SQUAD_CAP is 100.
    /// </summary>
    public const int CONST_MIN_SQUADSIZE = 22;
    public const int CONST_NUM_FIRST_TEAM_PLAYERS = 25;
    public const int CONST_MIN_NUM_FIRST_TEAM_PLAYERS = 20;
    public const int CONST_MAX_NUM_LOANED_IN_PLAYERS = 5;
    public const int CONST_MAX_SQUADSIZE = 150;
    public const int CONST_SQUAD_CAP = 100;
    /// <summary>
    /// Capacity figures: 50,000 players, 10,000 staff, 1,050 clubs, 2,000 stadia and 6,500
    /// managers.
    /// </summary>
    public const int CONST_MAX_PLAYERS = 50000;
    public const int CONST_MAX_STAFF = 10000;
    public const int CONST_MAX_CLUBS = 1050;
    public const int CONST_MAX_STADIA = 2000;
    public const int CONST_MAX_MANAGERS = 6500;
	// Extra Cup Country Codes
    /// <summary>
    /// Readonly fixes only the reference; items can still be added.
    /// </summary>
    public static readonly List<string> CONST_EXTRA_CUP_COUNTRY_CODES = new List<String>{"ENG","FRA","SCO","POR"};
    /// <summary>
    /// CUP_DATA_ID_MAP has two entries for most countries, but ENG has three (ratings 0 to 2),
    /// while SUI, AUT, CZE, DEN, SWE, MEX, KOR and EGY have one each.
    /// </summary>
    public const int CONST_NUM_CUPS_PER_ASSOC = 2;
    /// <summary>
    /// With 24 clubs meeting home and away, each club plays 2 × 23 = 46 rounds, within
    /// CONST_MAX_TURNS_PER_LEAGUE of 50, and each round has 12 fixtures, which is
    /// CONST_MAX_FIXTURES_PER_TURN.
    /// </summary>
    public const int CONST_MAX_CLUBS_PER_LEAGUE = 24;
    public const int CONST_MAX_CLUBS_PER_CUPGROUP = 4;
    public const int CONST_MAX_TURNS_PER_LEAGUE = 50;
    /// <summary>
    /// A 4-club group played home and away needs 2 × 3 = 6 rounds of 2 fixtures, the values of this
    /// constant and CONST_MAX_CONTINENTAL_GROUP_FIXTURES_PER_TURN.
    /// </summary>
    public const int CONST_MAX_TURNS_PER_CUPGROUP = 6;
    public const int CONST_MAX_FIXTURES_PER_TURN = 12;
    public const int CONST_MAX_CONTINENTAL_GROUP_FIXTURES_PER_TURN = 2;
    public const int CONST_NUM_SEASON_LOGS = 20;
    public const int CONST_MAX_TEAMS_RELEGATED_PER_LEAGUE = 4;
    public const string CONST_UNDERSCORE_ONE = "_1";
    public const int CONST_MAX_SEASONS = 15;
    public const int CONST_CAREER_OVER_SEASON_NUMBER = 20;
    public const int CONST_CLUB_PLAYER_ASSOC_SIZE = 1000;
    public const int CONST_NUM_TEAMS_TO_STORE_IN_TOP_DIV_PROMOTION_LOG = 7;
    public const int CONST_MAX_CLUBS_INTERESTED_IN_PLAYER = 5;
    public const int CONST_MAX_SEARCH_RESULTS = 1000;
    /// <summary>
    /// Available is 0, so a match status left at zero reads as available.
    /// </summary>
    public const int CONST_PLAYER_MATCH_STATUS_AVAILABLE = 0;
    public const int CONST_PLAYER_MATCH_STATUS_INJURED = 1;
    public const int CONST_PLAYER_MATCH_STATUS_SENT_OFF = 2;

    //Staff
    public const int CONST_STAFF_TYPE_ALL = -1;
    public const int CONST_STAFF_TYPE_ASSISTANT_MANAGER = 0;
    public const int CONST_STAFF_TYPE_COACH = 1;
    public const int CONST_STAFF_TYPE_SCOUT = 2;
    public const int CONST_STAFF_TYPE_PHYSIO = 3;
    /// <summary>
    /// Between 1 and 7 coaches, 1 and 10 scouts, and exactly one physio.
    /// </summary>
    public const int CONST_STAFF_MAX_COACHES = 7;
    public const int CONST_STAFF_MIN_COACHES = 1;
    public const int CONST_STAFF_MAX_SCOUTS = 10;
    public const int CONST_STAFF_MIN_SCOUTS = 1;
    public const int CONST_STAFF_MAX_PHYSIOS = 1;
    public const int CONST_STAFF_MIN_PHYSIOS = 1;
    /// <summary>
    /// 246 countries, within CONST_MAX_COUNTRIES of 300.
    /// </summary>
    public const int CONST_NUM_COUNTRIES = 246;
    public const int CONST_STAFF_ATTRIBUTE_DEFENSIVE_COACHING = 0;
    public const int CONST_STAFF_ATTRIBUTE_ATTACKING_COACHING = 1;
    public const int CONST_STAFF_ATTRIBUTE_TECHNICAL_COACHING = 2;
    public const int CONST_STAFF_ATTRIBUTE_PHYSICAL_COACHING = 3;
    public const int CONST_STAFF_ATTRIBUTE_FITNESS_COACHING = 4;
    public const int CONST_STAFF_ATTRIBUTE_SETPIECE_COACHING = 5;
    public const int CONST_STAFF_ATTRIBUTE_GOALKEEPER_COACHING = 6;
    public const int CONST_STAFF_ATTRIBUTE_JUDGING_PLAYER_ABILITY = 7;
    public const int CONST_STAFF_ATTRIBUTE_JUDGING_PLAYER_POTENTIAL = 8;
    public const int CONST_STAFF_ATTRIBUTE_PHYSIOTHERAPHY = 9;
    public const int CONST_STAFF_NUM_ATTRIBUTES = 10;
    /// <summary>
    /// The offset and count pairs cover the attribute list exactly: coaching 0 + 7 = 7 is the
    /// scouting offset, 7 + 2 = 9 the physio offset, and 9 + 1 = 10 is CONST_STAFF_NUM_ATTRIBUTES.
    /// GOALKEEPER_COACHING at 6 is the last coaching slot.
    /// </summary>
    public const int CONST_STAFF_COACHING_ATTRIBUTE_OFFSET = 0;
    public const int CONST_STAFF_NUM_COACHING_ATTRIBUTES = 7;
    public const int CONST_STAFF_SCOUTING_ATTRIBUTE_OFFSET = 7;
    public const int CONST_STAFF_NUM_SCOUTING_ATTRIBUTES = 2;
    public const int CONST_STAFF_PHYSIO_ATTRIBUTE_OFFSET = 9;
    public const int CONST_STAFF_NUM_PHYSIO_ATTRIBUTES = 1;

    //Scouting
    public const int CONST_SCOUT_ALL_COUNTRIES = 9999;
    /// <summary>
    /// Search ranges widen from 0, national, to 2, worldwide.
    /// </summary>
    public const int CONST_SCOUT_SEARCH_RANGE_NATIONAL = 0;
    public const int CONST_SCOUT_SEARCH_RANGE_CONTINENTAL = 1;
    public const int CONST_SCOUT_SEARCH_RANGE_WORLDWIDE = 2;
    /// <summary>
    /// Report grades run from 1, the best, to 5.
    /// </summary>
    public const int CONST_SCOUT_REPORT_WORLD_CLASS = 1;
    public const int CONST_SCOUT_REPORT_EXCELLENT = 2;
    public const int CONST_SCOUT_REPORT_VERY_GOOD = 3;
    public const int CONST_SCOUT_REPORT_GOOD = 4;
    public const int CONST_SCOUT_REPORT_DECENT = 5;
    /// <summary>
    /// The negative values, -2 and -1, fall outside the scouting purposes, which start at 0, so a
    /// single sign test separates them.
    /// </summary>
    public const int CONST_SCOUT_TOO_GOOD_FOR_CLUB = -2;
    public const int CONST_SCOUT_NOT_GOOD_ENOUGH = -1;
    public const int CONST_SCOUT_FOR_STARTING_LINEUP = 0;
    public const int CONST_SCOUT_FOR_SQUAD = 1;
    public const int CONST_SCOUT_FOR_YOUTH_TEAM = 2;
    /// <summary>
    /// 21 equals the respawn maximum age, CONST_PLAYER_RESPAWN_MAXAGE.
    /// </summary>
    public const int CONST_SCOUT_YOUTH_TEAM_MAX_AGE = 21;
    /// <summary>
    /// An assignment lasts 28 days, four weeks.
    /// </summary>
    public const int CONST_SCOUT_ASSIGNMENT_DAYS = 28;

    //Facilities
    public const int CONST_FACILITY_TRAINING_GROUND_UNVEIL = 1;
    /// <summary>
    /// CONST_FACILITY_TECH_TREES writes drill ids 2 to 18 as plain numbers rather than through
    /// these names, so renumbering a constant here leaves its tree entry on the old number.
    /// </summary>
    public const int CONST_FACILITY_TRAINING_GROUND_SET_PIECES = 2;
    public const int CONST_FACILITY_TRAINING_GROUND_TECHNICAL_TRAINING = 3;
    public const int CONST_FACILITY_TRAINING_GROUND_SHOOTING = 4;
    public const int CONST_FACILITY_TRAINING_GROUND_PASSING = 5;
    public const int CONST_FACILITY_TRAINING_GROUND_DRIBBLING = 6;
    public const int CONST_FACILITY_TRAINING_GROUND_ATTACKING_BOOST = 7;
    public const int CONST_FACILITY_TRAINING_GROUND_POSITIONING = 8;
    public const int CONST_FACILITY_TRAINING_GROUND_TACKLING = 9;
    public const int CONST_FACILITY_TRAINING_GROUND_ART_OF_DEFENDING = 10;
    public const int CONST_FACILITY_TRAINING_GROUND_DEFENDING_CHARACTERISTICS = 11;
    public const int CONST_FACILITY_TRAINING_GROUND_GOALKEEPING = 12;
    public const int CONST_FACILITY_TRAINING_GROUND_DEFENDING_BOOST = 13;
    public const int CONST_FACILITY_TRAINING_GROUND_LAPS_OF_THE_PITCH = 14;
    public const int CONST_FACILITY_TRAINING_GROUND_BLEEP_TEST = 15;
    public const int CONST_FACILITY_TRAINING_GROUND_WEIGHTS = 16;
    public const int CONST_FACILITY_TRAINING_GROUND_JUMPING = 17;
    public const int CONST_FACILITY_TRAINING_GROUND_SHUTTLE_RUNS = 18;
    /// <summary>
    /// 90 is the physical-boost unlockable in CONST_FACILITY_TECH_TREES and also a key of
    /// CONST_POTENTIAL_RATING_ALLOCATION_GUIDE, so a new value changes both tables.
    /// </summary>
    public const int CONST_FACILITY_TRAINING_GROUND_PHYSICAL_BOOST = 90;
    public const int CONST_FACILITY_YOUTH_ACADEMY_UNVEIL = 37;
    /// <summary>
    /// The tech tree also writes youth academy ids 38 to 48 as plain numbers, not through these
    /// names.
    /// </summary>
    public const int CONST_FACILITY_YOUTH_ACADEMY_ACADEMY_NETWORK = 38;
    public const int CONST_FACILITY_YOUTH_ACADEMY_POSITION_SPECIALIST_GK = 39;
    public const int CONST_FACILITY_YOUTH_ACADEMY_POSITION_SPECIALIST_D = 40;
    public const int CONST_FACILITY_YOUTH_ACADEMY_POSITION_SPECIALIST_M = 41;
    public const int CONST_FACILITY_YOUTH_ACADEMY_POSITION_SPECIALIST_A = 42;
    public const int CONST_FACILITY_YOUTH_ACADEMY_POTENTIAL_PLAYER = 43;
    public const int CONST_FACILITY_YOUTH_ACADEMY_ACADEMY_SIZE = 44;
    public const int CONST_FACILITY_YOUTH_ACADEMY_TECHNICAL_SPECIALIST = 45;
    public const int CONST_FACILITY_YOUTH_ACADEMY_PHYSICAL_SPECIALIST = 46;
    public const int CONST_FACILITY_YOUTH_ACADEMY_MENTALITY_SPECIALIST = 47;
    public const int CONST_FACILITY_YOUTH_ACADEMY_YOUTH_BOOST = 48;
    /// <summary>
    /// CONST_FACILITY_TECH_TREES uses stadium ids 55 to 72 by name, except 60 and 66, which it
    /// writes as plain numbers.
    /// </summary>
    public const int CONST_FACILITY_STADIUM_CLUB_SHOP = 55;
    /// <summary>
    /// 56 is also the CUP_DATA_ID_MAP key for the COL rating-1 cup.
    /// </summary>
    public const int CONST_FACILITY_STADIUM_FRANCHISING = 56;
    /// <summary>
    /// 57 is also a weight in CONST_PLAYER_PEAK_AGE_DATA, for age 28 in the third row of position
    /// 10, so a new value changes that weight as well.
    /// </summary>
    public const int CONST_FACILITY_STADIUM_HOSPITALITY = 57;
    /// <summary>
    /// 58 is also the CUP_DATA_ID_MAP key for the BEL rating-0 cup.
    /// </summary>
    public const int CONST_FACILITY_STADIUM_CLUB_CHANNEL = 58;
    /// <summary>
    /// 59 is also the RUS rating-0 key in CUP_DATA_ID_MAP and the count stored for key 88 in
    /// CONST_POTENTIAL_RATING_ALLOCATION_GUIDE.
    /// </summary>
    public const int CONST_FACILITY_STADIUM_CORPORATE_HOSPITALITY = 59;
    /// <summary>
    /// The tech tree writes global branding as a plain 60 rather than this name, so the two have to
    /// be changed together.
    /// </summary>
    public const int CONST_FACILITY_STADIUM_GLOBAL_BRANDING = 60;
    /// <summary>
    /// 61 is also the CUP_DATA_ID_MAP key for the AUT rating-0 cup.
    /// </summary>
    public const int CONST_FACILITY_STADIUM_REDEVELOPMENT = 61;
    public const int CONST_FACILITY_STADIUM_MEDICAL_CENTRE = 62;
    public const int CONST_FACILITY_STADIUM_ACCESSIBILITY = 63;
    public const int CONST_FACILITY_STADIUM_ADVANCED_MEDICAL_CENTRE = 64;
    /// <summary>
    /// 65 is also the CUP_DATA_ID_MAP key for the DEN rating-0 cup.
    /// </summary>
    public const int CONST_FACILITY_STADIUM_GROUNDSMAN = 65;
    /// <summary>
    /// The tech tree writes modernisation as a plain 66 rather than through this name.
    /// </summary>
    public const int CONST_FACILITY_STADIUM_MODERNISATION = 66;
    public const int CONST_FACILITY_STADIUM_HOME_TURF = 67;
    public const int CONST_FACILITY_STADIUM_SUPERIOR_CHANGING_ROOM = 68;
    public const int CONST_FACILITY_STADIUM_12TH_MAN = 69;
    /// <summary>
    /// 70 is also the CUP_DATA_ID_MAP key for the SWE rating-0 cup.
    /// </summary>
    public const int CONST_FACILITY_STADIUM_FORTRESS = 70;
    /// <summary>
    /// 71 is also the CUP_DATA_ID_MAP key for the JPN rating-1 cup.
    /// </summary>
    public const int CONST_FACILITY_STADIUM_WALL_OF_SOUND = 71;
    public const int CONST_FACILITY_STADIUM_AWAY_DAYS = 72;
    public const int CONST_TRAINING_INJURY_CHANCE = 400;
    /// <summary>
    /// A club can have at most 5 training injuries.
    /// </summary>
    public const int CONST_TRAINING_MAX_INJURIES_PER_CLUB = 5;
    public const int CONST_TRAINING_INJURY_SERIOUS_PROPORTION = 20;
    /// <summary>
    /// 76 is also the CUP_DATA_ID_MAP key for the EGY rating-0 cup.
    /// </summary>
    public const int CONST_FACILITY_SCOUTING_NETWORK_CONTINENTAL_NETWORK = 76;
    /// <summary>
    /// 77 is also the CUP_DATA_ID_MAP key for the POL rating-1 cup.
    /// </summary>
    public const int CONST_FACILITY_SCOUTING_NETWORK_SQUAD_SELECTIONS = 77;
    public const int CONST_FACILITY_SCOUTING_NETWORK_EFFICIENT = 78;
    public const int CONST_FACILITY_SCOUTING_NETWORK_POSITION_SELECTIONS = 79;
    /// <summary>
    /// The tech tree writes world network, report size and number of scouts as plain 80, 81 and 82
    /// rather than through these names.
    /// </summary>
    public const int CONST_FACILITY_SCOUTING_NETWORK_WORLD_NETWORK = 80;
    public const int CONST_FACILITY_SCOUTING_NETWORK_REPORT_SIZE = 81;
    public const int CONST_FACILITY_SCOUTING_NETWORK_NUMBER_SCOUTS = 82;
    /// <summary>
    /// 83 is also the CUP_DATA_ID_MAP key for the NOR rating-0 cup.
    /// </summary>
    public const int CONST_FACILITY_SCOUTING_NETWORK_YOUTH_SPECIALIST = 83;
    public const int CONST_FACILITY_SCOUTING_NETWORK_SENIOR_SPECIALIST = 84;
    /// <summary>
    /// 85 and 86 are also keys of CONST_POTENTIAL_RATING_ALLOCATION_GUIDE, as is 88 three lines
    /// down.
    /// </summary>
    public const int CONST_FACILITY_SCOUTING_NETWORK_ABILITY_JUDGER = 85;
    public const int CONST_FACILITY_SCOUTING_NETWORK_EXTRA_RESULTS = 86;
    public const int CONST_FACILITY_SCOUTING_NETWORK_EXTRA_SCOUTS = 87;
    public const int CONST_FACILITY_SCOUTING_NETWORK_ATTRIBUTES_SELECTIONS = 88;
    public const int CONST_FACILITY_TECH_TREE_SCREEN = 1;
    public const int CONST_FACILITY_ACTIVITY_SCREEN = 2;
    /// <summary>
    /// Cast from an enum member, so the value follows Facilities.Ids.TRAINING and no number is
    /// written here; this is still a compile-time constant.
    /// </summary>
    public const int CONST_FACILITY_BRANCH_IDX_PLAYER_TRAINING = (int)Facilities.Ids.TRAINING;
    /// <summary>
    /// Squad views run from 0 to 2.
    /// </summary>
    public const int CONST_SQUAD_GENERAL_VIEW = 0;
    public const int CONST_SQUAD_STATS_VIEW = 1;
    public const int CONST_SQUAD_ATTR_VIEW = 2;
    /// <summary>
    /// Readonly fixes only the reference; entries can still be changed.
	/// Facility upgrade trees keyed by facility id (1, 2, 0 and 4, not in numeric order). Each tree
	/// holds branches of unlockables, and each unlockable's first argument is its id. Many ids come
	/// from named constants that other tables in this class also use as plain numbers, so
	/// renumbering one changes those tables as well. All sprites load through Resources.Load while
	/// the static fields initialise, so this runs on first access to Constants, and a missing asset
	/// path gives a null sprite rather than an error.
    /// </summary>
    public static readonly Dictionary<int, FacilityTree> CONST_FACILITY_TECH_TREES = new Dictionary<int, FacilityTree> () {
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
    /// <summary>
    /// A scout assignment targets a player, a club or a country, 0 to 2.
    /// </summary>
    public const int CONST_SCOUT_ASSIGNMENT_TYPE_PLAYER = 0;
    public const int CONST_SCOUT_ASSIGNMENT_TYPE_CLUB = 1;
    public const int CONST_SCOUT_ASSIGNMENT_TYPE_COUNTRY = 2;
    /// <summary>
    /// Five facilities means ids 0 to 4; ASSISTANT_MANAGER at 5 is past that count, so a loop from
    /// 0 up to but not including it stops at 4.
    /// </summary>
    public const int CONST_FACILITIES_NUMBER_OF_FACILITIES = 5;
    /// <summary>
    /// CONST_FACILITY_TECH_TREES is keyed by these ids written as plain 0, 1, 2 and 4. The medical
    /// centre, 3, has no tree, so a lookup with it finds no key.
    /// </summary>
    public const int CONST_FACILITIES_STADIUM_CAPACITY = 0;
    public const int CONST_FACILITIES_YOUTH_ACADEMY = 1;
    public const int CONST_FACILITIES_TRAINING_GROUND = 2;
    public const int CONST_FACILITIES_MEDICAL_CENTRE = 3;
    public const int CONST_FACILITIES_SCOUTING_NETWORK = 4;
    public const int CONST_FACILITIES_ASSISTANT_MANAGER = 5;
    /// <summary>
    /// 0 means success; the two failure kinds, general and cost, are 1 and 2.
    /// </summary>
    public const int CONST_FACILITIES_UPGRADE_SUCCESS = 0;
    public const int CONST_FACILITIES_UPGRADE_FAIL = 1;
    public const int CONST_FACILITIES_UPGRADE_FAIL_COST = 2;

    //Sharing
    public const int CONST_SHARE_DEFAULT = -1;
    /// <summary>
    /// Share kinds run from 0 to 17, with the default, -1, below them.
    /// </summary>
    public const int CONST_SHARE_TAKE_CONTROL_CLUB = 0;
    public const int CONST_SHARE_WON_CUP = 1;
    public const int CONST_SHARE_WON_EUROPEAN_CUP = 2;
    public const int CONST_SHARE_WON_LEAGUE = 3;
    public const int CONST_SHARE_LEAGUE_POSITION = 4;
    public const int CONST_SHARE_LOAN_SIGNING = 5;
    public const int CONST_SHARE_TRANSFER_SIGNING = 6;
    public const int CONST_SHARE_PENDING_TRANSFER_SIGNING = 7;
    public const int CONST_SHARE_WON_MATCH = 8;
    public const int CONST_SHARE_DRAW_MATCH = 9;
    public const int CONST_SHARE_LOSE_MATCH = 10;
    public const int CONST_SHARE_WON_PENALTIES_MATCH = 11;
    public const int CONST_SHARE_LOSE_PENALTIES_MATCH = 12;
    public const int CONST_SHARE_REWARD = 13;
    public const int CONST_SHARE_WIN_HEADTOHEAD = 14;
    public const int CONST_SHARE_INVALID_MATCH_RESULT = 15;
    public const int CONST_SHARE_SEASON_END = 16;
    public const int CONST_SHARE_GAME_END = 17;

    /// <summary>
    /// Rating trend runs from 1 to 3, so 0 names no trend.
    /// </summary>
    public const int CONST_PLAYER_RATING_INCREASING = 1;
    public const int CONST_PLAYER_RATING_AT_POTENTIAL = 2;
    public const int CONST_PLAYER_RATING_IN_DECLINE = 3;
    /// <summary>
    /// As an index offset, 100 lifts an index above the 18 team places: 5 becomes 105, and
    /// subtracting 100 gives 5 back.
    /// </summary>
    public const int OG_PLAYER_INDEX_MODIFIER = 100;

    //Match incidents
    public const int CONST_INCIDENT_TYPE_G = 0;
    /// <summary>
    /// Incident types run from 0 to 9, and the timing marks that follow run from 1 to 6.
    /// </summary>
    public const int CONST_INCIDENT_TYPE_ASST = 1;
    public const int CONST_INCIDENT_TYPE_RC = 2;
    public const int CONST_INCIDENT_TYPE_YC = 3;
    public const int CONST_INCIDENT_TYPE_SUB = 4;
    public const int CONST_INCIDENT_TYPE_INJ = 5;
    public const int CONST_INCIDENT_TYPE_SUB_ON = 6;
    public const int CONST_INCIDENT_TYPE_SUB_OFF = 7;
    public const int CONST_INCIDENT_TYPE_YC2 = 8;
    public const int CONST_INCIDENT_TYPE_TIME = 9;
    public const int CONST_TIMING_KO = 1;
    public const int CONST_TIMING_HT = 2;
    public const int CONST_TIMING_FT = 3;
    public const int CONST_TIMING_ETKO = 4;
    public const int CONST_TIMING_ETHT = 5;
    public const int CONST_TIMING_ETFT = 6;

    //Push notifications
    public const int CONST_PUSH_NOTIF_NEXT_MATCH_REMINDER = 1;
    /// <summary>
    /// Push notification kinds run from 1 to 7, so 0 names none.
    /// </summary>
    public const int CONST_PUSH_NOTIF_OUTGOING_TRANSFER_BID = 2;
    public const int CONST_PUSH_NOTIF_INCOMING_TRANSFER_BID = 3;
    public const int CONST_PUSH_NOTIF_FACILITY_UNDER_CONSTRUCTION = 4;
    public const int CONST_PUSH_NOTIF_PLAYER_REPORT = 5;
    public const int CONST_PUSH_NOTIF_MEDIA_QUESTION = 6;
    public const int CONST_PUSH_NOTIF_INCIDENT = 7;

    //Adverts
    public const string CONST_ADVERT_LEFT_COL_DIV_ID = "div-gpt-ad-1450266213391-0";
    public const string CONST_ADVERT_RIGHT_RECTANGLE_DIV_ID = "div-gpt-ad-1450266442870-0";
    public const string CONST_ADVERT_FOOTER_DIV_ID = "div-gpt-ad-1450266492240-0";
    public const string CONST_ADVERT_TACTICS_728X90_DIV_ID = "div-gpt-ad-1459950447492-0";
    public const string CONST_ADVERT_TACTICS_468X60_DIV_ID = "div-gpt-ad-1459950286545-0";
    public const string CONST_ADVERT_PLAYER_728X90_DIV_ID = "div-gpt-ad-1459959382919-1";
    public const string CONST_ADVERT_PLAYER_468X60_DIV_ID = "div-gpt-ad-1459959382919-0";

    public const int MATCHDAY_ENGINE_QUICK = 0;
    public const int MATCHDAY_ENGINE_2DPITCH = 1;
    public const int MATCHDAY_ENGINE_V4 = 2;
    public const int CONST_MAX_COUNTRIES = 300;
    /// <summary>
    /// Both are 0.5, a half, while PRIZEMONEY_PERC is the whole number 14 rather than a fraction.
    /// </summary>
    public const float TV_PREC = 0.5f;
    public const float GATE_PERC = 0.5f;
    public const int PRIZEMONEY_PERC = 14;
    /// <summary>
    /// As a factor, 0.6 turns a 1,000,000 valuation into a 600,000 minimum bid.
    /// </summary>
    public const float CONST_MIN_TRANSFER_BID_MODIFIER = 0.6f;
    public const int CONST_ACHIEVEMENT_TOTAL_SHOTS_1 = 25;
    public const int CONST_ACHIEVEMENT_TOTAL_SHOTS_ON_TARGET_1 = 15;

    /// <summary>
    /// These tables are not readonly, so any code can replace them at run time.
    /// </summary>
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
	/// Same shape as the draw table above, four rows of three. Each table is a jagged array of
	/// separate int rows, so a row is taken whole by its first index and the second index picks one
	/// of its three values.
	/// </summary>
	public static int[][] g_team_aims_win = new int[][] {
		new[] {0,0,0},
		new[] {0,0,0},
		new[] {0,0,1},
		new[] {-1,1,1}
	};
	/// <summary>
	/// Values here run from 0 to 2, where the draw table runs from -2 to 1. The last row, for
	/// example, is {0,2,2} here, {-2,-1,1} in the draw table and {-1,1,1} in the win table.
	/// </summary>
	public static int[][] g_team_aims_mustwin = new int[][] {
		new[] {0,1,1},
		new[] {0,1,2},
		new[] {0,2,2},
		new[] {0,2,2}
	};

    //UI colours
	// Selected Item
	public static Color32 selectedBackgroundColour = new Color32(0x08, 0x42, 0x78, 0xff);
	// Default BG colour
	public static Color32 unselectedBackgroundColour = new Color32(0xff, 0xff, 0xff, 0xff);

	// Attribute Colours
	public static Color32 attributeRedColour = new Color32(0xff, 0x00, 0x00, 0xff);
	/// <summary>
	/// Red, orange, yellow and green, given as RGBA bytes with alpha 0xff, fully opaque.
	/// </summary>
	public static Color32 attributeOrangeColour = new Color32(0xff, 0x84, 0x00, 0xff);
	public static Color32 attributeYellowColour = new Color32(0xe6, 0xb7, 0x00, 0xff);
	public static Color32 attributeGreenColour = new Color32(0x00, 0xff, 0x2c, 0xff);

	/// <summary>
	/// Both are opaque too; the grey has equal red, green and blue at 0x42.
	/// </summary>
	public static Color32 attributeDarkGreenColour = new Color32(0x5d, 0xff, 0x00, 0xff);
	public static Color32 attributeGreyColour = new Color32(0x42, 0x42, 0x42, 0xff);

	/// <summary>
	/// The same 35 country codes, in the same order, as the domestic cups in CUP_DATA_ID_MAP, so
	/// the two lists line up only while both are edited together.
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

    /* ----------------------------------------------------------------------------------
	 * Indexes for screens in the Game State Manager
	 * ---------------------------------------------------------------------------------- */
    public const int NUM_OF_SCREENS = 27;
    /// <summary>
    /// Screen ids run from 0 to 51 with no 31; NUM_OF_SCREENS, 27, equals the number of ids from 0
    /// to 26.
    /// </summary>
    public const int SPLASH_SCREEN = 0;
    public const int FINANACE_SCREEN = 1;
    public const int CLUB_PICKER_SCREEN = 2;
    public const int CLUB_INBOX_SCREEN = 3;
    public const int CLUB_OVERVIEW_SCREEN = 4;
    public const int WORLD_SCREEN = 5;
    public const int SEARCH_SCREEN = 6;
    public const int CLUB_SCREEN = 7;
    public const int SHOP_SCREEN = 8;
    public const int SQUAD_SCREEN = 9;
    public const int PLAYER_SCREEN = 10;
    public const int SCHEDULE_SCREEN = 11;
    public const int LEAGUE_TABLES_SCREEN = 12;
    public const int TRAINING_SCREEN = 13;
    public const int TACTICS_SCREEN = 14;
    public const int MANAGER_SCREEN = 15;
    public const int PLAYER_COMPARE_SCREEN = 16;
    public const int CONTINENTAL_COMP_SCREEN = 17;
    public const int SAVE_LOAD_SCREEN = 18;
    public const int MATCHDAY_RESULTS_SCREEN = 19;
    public const int SCOUT_SCREEN = 20;
    public const int PLAYER_PROFILE_SCREEN = 21;
    public const int COUNTRY_PICKER_SCREEN = 22;
    public const int MANAGER_TRAITS_SCREEN = 23;
    public const int UNMANAGEABLE_CLUB_OVERVIEW_SCREEN = 24;
    public const int PLAYER_TRAITS_SCREEN = 25;
    public const int INBOX_CONTENT_SCREEN = 26;
    public const int UNMANAGED_SQUAD_SCREEN = 27;
    public const int MATCHDAY_PREVIEW_SCREEN = 28;
    public const int MATCHDAY_LINEUPS_SCREEN = 29;
    public const int UNMANAGED_PLAYER_PROFILE_SCREEN = 30;
    public const int TROPHY_SCREEN = 32;
    public const int CLUB_LIST_SCREEEN = 33;
    public const int MATCH_PREVIEW_SCREEEN = 34;
    public const int MATCH_REPORT_SCREEEN = 35;
    /// <summary>
    /// 36 is also the CUP_DATA_ID_MAP key for the SCO rating-0 cup, so renumbering this screen
    /// re-keys that cup.
    /// </summary>
    public const int CUP_DRAW_SCREEN = 36;
    public const int UNMANAGED_OVERVIEW_SCREEN = 37;
    public const int UNMANAGED_SCHEDULE_SCREEN = 38;
    public const int UNMANAGED_TRANSFERS_SCREEN = 39;
    public const int CLUB_TRANSFERS_SCREEN = 40;
    public const int YOUTH_SCREEN = 41;
    public const int MEDICAL_SCREEN = 42;
    public const int STADIUM_SCREEN = 43;
    public const int ASSISTANT_SCREEN = 44;
    public const int FACILITIES_OVERVIEW_SCREEN = 45;
    public const int SHORT_LIST_SCREEN = 46;
    public const int TRANSFER_SCREEN = 47;
    public const int CUP_SCREEN = 48;
    public const int UNMANAGED_STADIUM_SCREEN = 49;
    public const int CLUB_SEARCH_SCREEN = 50;
    public const int COMMUNITY_SCREEN = 51;

    /// <summary>
    /// The debug screens use 100 and 101, far from the regular ids.
    /// </summary>
    public const int SCHEDULE_DEBUG_SCREEN = 100;
    public const int DEBUG_TOOLS_PANEL = 101;

    /* ----------------------------------------------------------------------------------
	 * Constants for saving to persistent data
	 * ---------------------------------------------------------------------------------- */
    public const string SAVE_GAME_TEMP_FILENAME = "SM2018_save_TEMP";
    /// <summary>
    /// The temp file name and SAVE_GAME_INFO_FILENAME also start with this prefix, so a search for
    /// files by prefix matches them as well as the slot saves.
    /// </summary>
    public const string SAVE_GAME_FILENAME_PREFIX = "SM2018_save_";
    public const string SAVE_PLAYER_IMAGE_CACHE_FILENAME = "SM2018_player_image_cache";
    /// <summary>
    /// The club and league cache names are the same strings as PLAYER_PREFS_CLUB_IMAGE_CACHE and
    /// PLAYER_PREFS_LEAGUE_IMAGE_CACHE.
    /// </summary>
    public const string SAVE_CLUB_IMAGE_CACHE_FILENAME = "SM2018_club_image_cache";
    public const string SAVE_CUP_IMAGE_CACHE_FILENAME = "SM2018_cup_image_cache";
    public const string SAVE_LEAGUE_IMAGE_CACHE_FILENAME = "SM2018_league_image_cache";
    public const string SAVE_GAME_INFO_FILENAME = "SM2018_save_info";

    /// <summary>
    /// A tag name is appended after the prefix, so with SAVE_GAME_TAG_METADATA the query reads
    /// '?tag=metadata'.
    /// </summary>
    public const string SAVE_GAME_TAG_PREFIX = "?tag=";
    public const string SAVE_GAME_TAG_METADATA = "metadata";
    public const string SAVE_GAME_TAG_TRANSFER_HISTORY = "transferhistory";
    public const string SAVE_GAME_TAG_SEASON = "season";
    public const string SAVE_GAME_TAG_GAME = "game";
    public const string SAVE_GAME_TAG_MANAGED_CLUB = "managedclub";
    public const string SAVE_GAME_TAG_CONTINENTAL_COMPS = "continentalcomps";
    public const string SAVE_GAME_TAG_PLAYER_DATA = "playerdata";

    /// <summary>
    /// Eight save slots; FACEBOOK_CONNECT_NUM_SLOTS_REWARD is 2.
    /// </summary>
    public const int SAVE_GAME_NUM_SLOTS = 8;

    /// <summary>
    /// The note on CONST_SAVE_POINTER_AFTER_CHECKSUM lists a version among the header fields; 2 is
    /// the newest format number defined here.
    /// </summary>
    public const int LATEST_SAVE_FILE_VERSION = 2;

    /// <summary>
    /// These addresses include a scheme and end in a slash, so a file name is appended directly,
    /// unlike the schemeless CONST_IMG prefixes.
    /// </summary>
    public const string PLAYER_IMAGE_URL = "https://cdn.player-wiki.example/images/player/";
    public const string CLUB_IMAGE_URL = "https://images-cdn.example/images/logos/clubs/";
    public const string LEAGUE_IMAGE_URL = "https://images-cdn.example/images/logos/leagues/";
    public const string CUP_IMAGE_URL = "https://images-cdn.example/images/logos/cups/";

    /// <summary>
    /// Image types 1 to 4 follow the address order above: player, club, league, cup.
    /// </summary>
    public const int IMAGE_TYPE_PLAYER = 1;
    public const int IMAGE_TYPE_CLUB = 2;
    public const int IMAGE_TYPE_LEAGUE = 3;
    public const int IMAGE_TYPE_CUP = 4;
    /// <summary>
    /// A cached image is refreshed after one day.
    /// </summary>
    public const int REFRESH_CACHE_DAYS = 1;

    /// <summary>
    /// Eight hex digits each; every colour ends in FF except COLOUR_GREEN, whose last pair is 88.
    /// </summary>
    public const string COLOUR_BLACK = "5E4F4FFF";
    public const string COLOUR_GREY = "898989FF";
    public const string COLOUR_WHITE = "FFFFFFFF";
    public const string COLOUR_RED = "FF0000FF";
    public const string COLOUR_GREEN = "00FF2188";


    /* ----------------------------------------------------------------------------------
	 * Unity. Singleton instances, paths and other constants.
	 * ---------------------------------------------------------------------------------- */
	// Debounce
    public static bool runOnce = true;
    /// <summary>
    /// Shared run-time flags.
	/// A process-wide flag, because the field is static. It keeps its value across scene loads
	/// until code resets it.
    /// </summary>
    public static bool isGameLoading = false;

    /* ----------------------------------------------------------------------------------
	 * PR messages that are going out on IMs
	 * ---------------------------------------------------------------------------------- */
    public const int MESSAGE_LENGTH = 40;

    //STORE::::::
    /* ----------------------------------------------------------------------------------
	 * Quick Packs (Store)
	 * ---------------------------------------------------------------------------------- */
    public const int FREE_PACK_CREDITS = 1;
    /// <summary>
    /// Free pack kinds run from 1 to 6, so 0 names no pack.
    /// </summary>
    public const int FREE_PACK_CLUBPOINTS = 2;
    public const int FREE_PACK_CASH = 3;
    public const int FREE_PACK_MANAGERXP = 4;
    public const int FREE_PACK_FTINESS = 5;
    public const int FREE_PACK_MORALE = 6;

    /// <summary>
    /// The first two values, 500 and 1,200, match the credit amounts noted beside
    /// PRODUCT_ID_BUNDLE_1 and _2, and the 3,500 beside PRODUCT_ID_BUNDLE_3 matches
    /// CREDIT_AMOUNT_CASH_BUNDLE_4.
    /// </summary>
    public const int CREDIT_AMOUNT_CASH_BUNDLE_1 = 500;
    public const int CREDIT_AMOUNT_CASH_BUNDLE_2 = 1200;
    public const int CREDIT_AMOUNT_CASH_BUNDLE_3 = 1800;
    public const int CREDIT_AMOUNT_CASH_BUNDLE_4 = 3500;
    public const int CREDIT_AMOUNT_CASH_BUNDLE_5 = 6500;
    public const int CREDIT_AMOUNT_CASH_BUNDLE_6 = 10000;
    //New

    public const int CREDIT_AMOUNT_PURCHASE_1 = 1000;
    /// <summary>
    /// The same six values as AMOUNT_CREDIT_1 to 6 further down, but separate constants that stay
    /// equal only when edited together; there are six of them, as there are PRODUCT_ID_CREDITS_1 to
    /// 6.
    /// </summary>
    public const int CREDIT_AMOUNT_PURCHASE_2 = 3000;
    public const int CREDIT_AMOUNT_PURCHASE_3 = 5000;
    public const int CREDIT_AMOUNT_PURCHASE_4 = 11500;
    public const int CREDIT_AMOUNT_PURCHASE_5 = 17500;
    public const int CREDIT_AMOUNT_PURCHASE_6 = 35000;

    //OLD
    public const int CREDIT_AMOUNT_BUNDLE_1 = 1000;
    /// <summary>
    /// These repeat the first three purchase amounts: 1,000, 3,000 and 5,000.
    /// </summary>
    public const int CREDIT_AMOUNT_BUNDLE_2 = 3000;
    public const int CREDIT_AMOUNT_BUNDLE_3 = 5000;
    /// <summary>
    /// Club-point bundles of 10, 20 and 50 match the CP amounts beside PRODUCT_ID_BUNDLE_1 to 3 and
    /// AMOUNT_BUNDLE_CP_1 to 3.
    /// </summary>
    public const int CLUB_POINTS_AMOUNT_BUNDLE_1 = 10;
    public const int CLUB_POINTS_AMOUNT_BUNDLE_2 = 20;
    public const int CLUB_POINTS_AMOUNT_BUNDLE_3 = 50;
    /// <summary>
    /// Credit costs for club-point bundles rise from 100 to 3,500.
    /// </summary>
    public const int CREDIT_AMOUNT_CP_BUNDLE_1 = 100;
    public const int CREDIT_AMOUNT_CP_BUNDLE_2 = 400;
    public const int CREDIT_AMOUNT_CP_BUNDLE_3 = 600;
    public const int CREDIT_AMOUNT_CP_BUNDLE_4 = 1000;
    public const int CREDIT_AMOUNT_CP_BUNDLE_5 = 2000;
    public const int CREDIT_AMOUNT_CP_BUNDLE_6 = 3500;

    //OLD
    public const int AMOUNT_CP_BUNDLE_1 = 1;
    /// <summary>
    /// Together with the three below, the club-point amounts run 1, 5, 10, 20, 50 and 100.
    /// </summary>
    public const int AMOUNT_CP_BUNDLE_2 = 5;
    public const int AMOUNT_CP_BUNDLE_3 = 10;
    //New
    public const int AMOUNT_CP_BUNDLE_4 = 20;
    public const int AMOUNT_CP_BUNDLE_5 = 50;
    public const int AMOUNT_CP_BUNDLE_6 = 100;

    ///OLD
    public const int DEFAULT_CASH_BUNDLE1_AMOUNT = 25000000;
    /// <summary>
    /// The old cash bundles are 25, 75, 125 and 255 million.
    /// </summary>
    public const int DEFAULT_CASH_BUNDLE2_AMOUNT = 75000000;
    public const int DEFAULT_CASH_BUNDLE3_AMOUNT = 125000000;
    public const int DEFAULT_CASH_BUNDLE4_AMOUNT = 255000000;

    //New
    public const int DEFAULT_CASH_BUNDLE5_AMOUNT = 500000000;
    /// <summary>
    /// 1,000,000,000 is the largest cash amount here and still fits in int, whose limit is
    /// 2,147,483,647.
    /// </summary>
    public const int DEFAULT_CASH_BUNDLE6_AMOUNT = 1000000000;

    //New

    public const int AMOUNT_CREDIT_1 = 1000;
    public const int AMOUNT_CREDIT_2 = 3000;
    public const int AMOUNT_CREDIT_3 = 5000;
    public const int AMOUNT_CREDIT_4 = 11500;
    public const int AMOUNT_CREDIT_5 = 17500;
    public const int AMOUNT_CREDIT_6 = 35000;

    /// <summary>
    /// Bundle credits of 1,000, 3,000 and 10,000 go with club points of 10, 20 and 50.
    /// </summary>
    public const int AMOUNT_BUNDLE_CREDIT_1 = 1000;
    public const int AMOUNT_BUNDLE_CREDIT_2 = 3000;
    public const int AMOUNT_BUNDLE_CREDIT_3 = 10000;
    public const int AMOUNT_BUNDLE_CP_1 = 10;
    public const int AMOUNT_BUNDLE_CP_2 = 20;
    public const int AMOUNT_BUNDLE_CP_3 = 50;

    /* ----------------------------------------------------------------------------------
	 * Bug Report
	 * ---------------------------------------------------------------------------------- */
    public const int MIN_BUG_REPORT_LENGTH = 50;
    /// <summary>
    /// A bug report must be at least 50 and at most 1,000 long.
    /// </summary>
    public const int CONST_MAX_BUG_REPORT_SIZE = 1000;

    /* ----------------------------------------------------------------------------------
	 * Store Page
	 * ---------------------------------------------------------------------------------- */

    public const string RATE_DONT_SHOW_STATUS_KEY = "RATE_DONT_SHOW_STATUS";
    /// <summary>
    /// Declared as RATE_DONT_SHOW_STATUS_KEY, so both names reach one stored flag.
    /// </summary>
    public const string PROMPT_USER_TO_RATE_DISABLED = RATE_DONT_SHOW_STATUS_KEY;
    public const int RATE_REDIRECT_LIMIT = 4;

    /// <summary>
    /// An app id such as APP_ID_DEFAULT is appended straight after 'id=' to complete the store
    /// query.
    /// </summary>
    public const string GOOGLE_PLAY_LINK_PREFIX = "market://details?id=";
    public const string APPLE_STORE_LINK = "https://itunes.apple.com/app/football-boss-2018/idYOUR_APP_ID";

    /* ----------------------------------------------------------------------------------
	 * Computer Competitions
	 * ---------------------------------------------------------------------------------- */

    public const int CONTICOMP_UEFA_CHAMPIONS_LEAGUE = 0;
    /// <summary>
    /// Ids 0 to 3 match the ContinentalCup entries of CUP_DATA_ID_MAP and the four entries of
    /// CONST_CONTINENTAL_CUP_PRIZE_MONEY. The map stores these ids as text from ToString, so 1 has
    /// to become '1' before comparing.
    /// </summary>
    public const int CONTICOMP_UEFA_EUROPA_LEAGUE = 1;
    public const int CONTICOMP_COPA_LIBERTADORES = 2;
    public const int CONTICOMP_AFC_CHAMPIONS_LEAGUE = 3;

    /* ----------------------------------------------------------------------------------
	 * Cup Cards
	 * ---------------------------------------------------------------------------------- */
	// Hack for cups
    public static readonly Dictionary<int, CupTypeData> CUP_DATA_ID_MAP = new Dictionary<int, CupTypeData>
    {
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
	  {6, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="URU",rating=0}},
	  {8, new CupTypeData(){typeId=CupTypeID.DomesticCup,id="URU",rating=1}},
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

    /* ----------------------------------------------------------------------------------
	 * Store Items
	 * ---------------------------------------------------------------------------------- */

    // Consumables
    public const string PRODUCT_ID_BUNDLE_1_0 = "smc_credits_1_0"; // special consumable for 1 SMC
    public const string PRODUCT_ID_BUNDLE_1 = "smc_bundle_1"; // 500 SMC + 10 CP
    public const string PRODUCT_ID_BUNDLE_2 = "smc_bundle_2"; // 1,200 SMC + 20 CP
    public const string PRODUCT_ID_BUNDLE_3 = "smc_bundle_3"; // 3,500 SMC + 50 CP

    /// <summary>
    /// Six credit products, numbered 1 to 6, as many as CREDIT_AMOUNT_PURCHASE_1 to 6.
    /// </summary>
    public const string PRODUCT_ID_CREDITS_1 = "smc_credits_1";
    public const string PRODUCT_ID_CREDITS_2 = "smc_credits_2";
    public const string PRODUCT_ID_CREDITS_3 = "smc_credits_3";
    public const string PRODUCT_ID_CREDITS_4 = "smc_credits_4";
    public const string PRODUCT_ID_CREDITS_5 = "smc_credits_5";
    public const string PRODUCT_ID_CREDITS_6 = "smc_credits_6";
    /// <summary>
    /// Store products: the six credit packs and three bundles.
    /// </summary>
    public const int NUM_SHOP_ITEMS = 9;
}
