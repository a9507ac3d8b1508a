/*
 * Holds the running state of a football management simulation in one MonoBehaviour singleton,
 * mostly as public dictionaries keyed by data IDs, and drives that state. Awake registers the
 * instance. Start and GameStart authenticate against the backend and call InitGame, which parses
 * the bundled data resource once. Init then builds a new career for one managed club, and Continue
 * advances CurrentDate an hour at a time, dispatching hourly processing and matches. Each match
 * passes through PreFixture, LoadFixtureToSE, SaveFixtureFromSE and PostFixture, which share g_tm,
 * g_fixInfo and the reseeded Random, and static methods reach all of this through instance.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Runtime.InteropServices; //extern for the iOS bridge
using System.Linq;
using System;
using System.Net;
using System.IO;
using System.Xml.Linq;
using SimpleJSON;
using System.Collections;
using System.Text;
using System.Security.Cryptography.X509Certificates; // for ssl in post()
using FSG.iOSKeychain;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.Purchasing;
using UnityEngine.Analytics;

public class Game : MonoBehaviour
{

    #region singleton instance and desktop detection

    /// <summary>
    /// Set by Awake to the first Game that wakes while no game is loading. Static methods and most
    /// other code reach the shared state only through this reference, so it must be assigned before
    /// any of them run.
    /// </summary>
    public static Game instance;

    /// <summary>
    /// While Matchday.Process is running, this variable is true. 
    /// It should be used to determine DEBUG state for crash reporting.
    /// </summary>
    public bool DEBUG_TOOLS_PROCESSING = false;
    /// <summary>
    /// Base seed of the career. Init takes it from its argument or picks 0 to 999 at random, and
    /// PreFixture mixes it into every fixture's seed, so the same Seed gives the same per-fixture
    /// random streams.
    /// </summary>
    public int Seed;

    /// <summary>
    /// Static so that layout checks in ResumeGameAfterMatch and setupScreenAftermatch can read it.
    /// When it is true, Continue never shows the rate-app modal.
    /// </summary>
    public static bool isDesktop;

    #endregion
    /// <summary>
    /// Association IDs the player picked. Init drops every continental competition that has none of
    /// these associations and creates one Association per entry, and BringSeasonsUpToDate only
    /// rolls seasons over for these.
    /// </summary>
    public List<int> ChosenCountries = new List<int>();
    /// <summary>
    /// Index into ManagedClub. Init allocates an array of length one, so 0 is the only slot that
    /// exists.
    /// </summary>
    public int g_currUser = 0;
    public Game.DebugForceResults debugForceResults = Game.DebugForceResults.OFF;
    public bool debugUnlimitedTraining = false;
    public Fixture g_matchday_nextfix = null;
    public List<LiveScoresOutput> g_LiveScores;
    /// <summary>
    /// Shared generator for all simulation randomness. Init seeds it from Seed and PreFixture
    /// reseeds it for every fixture, so anything drawn after a fixture follows that fixture's seed
    /// rather than the career seed.
    /// </summary>
    public RNG Random = new RNG();
    public SeFixtureInfo g_fixInfo = new SeFixtureInfo();
    public int g_matchday_saveseed = 0;
    /// <summary>
    /// Pending messages ordered by date, earliest first. ScheduleMessage inserts in order and
    /// sendScheduledMessages removes the due ones from the front, which only works while that order
    /// holds.
    /// </summary>
    public List<ScheduledMessage> g_scheduledMessages = new List<ScheduledMessage>();
    /// <summary>
    /// Date of the earliest entry in g_scheduledMessages, or DateTime.MinValue when the queue is
    /// empty; sendScheduledMessages does no work until CurrentDate reaches it.
    /// </summary>
    public DateTime g_nextScheduledMessageDate = DateTime.MinValue;
    public UI ui;
    public bool g_bringUpToDate = false;
    /// <summary>
    /// Position in the matchday flow. When Matchday.Process stops the loop, Continue moves it from
    /// 0 to 1, resets 13 to 0 and treats 12 as a step that advances the hour counter by two.
    /// MoveManager resets it to 0 for a new club.
    /// </summary>
    public int g_matchday_flowpos = 0;
    public TacticInfo g_tacticinfo = new TacticInfo();
    public TacticAction g_tacticaction = new TacticAction();
    public int[] g_tm_aim = new int[2];
    public bool g_loadingSaveGame = false;
    public int g_managedFixturesLength = 0;
    public List<ManagedFixture> g_managedFixtures = new List<ManagedFixture>();
    public bool ClubMessagesEnabled = true;
    public Dictionary<int, int> g_thingsThatHaveHappenedThisSeason = new Dictionary<int, int>();
    public Dictionary<int, AssociationSeasonLogList> g_association_seasonlog = new Dictionary<int, AssociationSeasonLogList>();
    public Dictionary<int, ContinentalComp> g_continentalCompetitions = new Dictionary<int, ContinentalComp>();
    public List<ContinentalSeasonLogDictionary> g_continental_seasonlog = new List<ContinentalSeasonLogDictionary>();
    /// <summary>
    /// Two team slots: 0 is the home side and 1 the away side. PreFixture fills them with
    /// Team.LoadTeam and LoadFixtureToSE reads them, so the calls must run in that order and for
    /// one fixture at a time.
    /// </summary>
    public Team[] g_tm = new Team[2];
    public Season g_season = new Season();
    public Dictionary<int, Association> g_association = new Dictionary<int, Association>();
    public List<int> g_recentbans = new List<int>();
    public Dictionary<int, CountryData> g_CountryData = new Dictionary<int, CountryData>();
    public Dictionary<int, PlayerData> g_PlayerData = new Dictionary<int, PlayerData>();
    /// <summary>
    /// Maps the name-pack player ID (field 16 of a player record) to the key used in g_PlayerData.
    /// ProcessNamePackData needs it to find players. Init sets it to null once setup is done, after
    /// which playerDataIDToIndex falls back to a linear scan.
    /// </summary>
    public Dictionary<int, int> g_playerDataIDLookup = new Dictionary<int, int>();
    public InjuredPlayers g_injuredPlayers;
    /// <summary>
    /// Next ID to hand out for a newly created player. PopulateStaticData sets it to one more than
    /// the ID of the last attribute record, so a last record of 8123 gives 8124.
    /// </summary>
    public int g_PlayerData_NextPlayerID = 0;
    public Dictionary<int, Club> g_ClubData = new Dictionary<int, Club>();
    /// <summary>
    /// Maps the name-pack club ID (field 18 of a club record) to the key in g_ClubData. Init nulls
    /// it at the end, as it does g_playerDataIDLookup.
    /// </summary>
    public Dictionary<int, int> g_ClubDataIDLookup = new Dictionary<int, int>();
    /// <summary>
    /// Highest club ID read from the data file. PopulateStaticData raises it for every larger ID it
    /// meets, and ClearStaticData resets it to 0.
    /// </summary>
    public int g_ClubDataLastClubIndex = 0;
    public Dictionary<int, LeagueData> g_LeagueData = new Dictionary<int, LeagueData>();
    public Dictionary<string, CupData[]> g_CupData = new Dictionary<string, CupData[]>();
    public DateTime g_StadiumPieceConstructionFinish = DateTime.MinValue;
    public bool g_StadiumUpgradeInProgress = false;
    public int g_AddedStadiumSeats = 0;
    public int g_BuildingSeats = 0;
    public Dictionary<int, StadiumData> g_StadiumData = new Dictionary<int, StadiumData>();
    /// <summary>
    /// Maps field 7 of a stadium record to the stadium key. ProcessNamePackData and
    /// LoadStadiumsFromNamePack use it to find which stadium a name-pack row belongs to.
    /// </summary>
    public Dictionary<int, int> g_StadiumDataIDLookup = new Dictionary<int, int>();
    public bool g_instant_finishnow_inprogress = false;
    public Dictionary<int, ManagerData> g_ManagerData = new Dictionary<int, ManagerData>();
    /// <summary>
    /// Eight empty pieces until Init replaces the array with the result of Stadium.SetupStadium.
    /// </summary>
    public StadiumPiece[] g_StadiumPieces = Enumerable.Range(0, 8).Select(i => { return new StadiumPiece(); }).ToArray();
    public Dictionary<int, ClubPlayer> g_ClubPlayer = new Dictionary<int, ClubPlayer>();
    /// <summary>
    /// Club each player currently plays for. PopulateStaticData first sets the parent club, then
    /// points loaned players at their loan club, while g_playerclub_int keeps the parent club.
    /// CheckManagedClubPlayers rewrites entries that disagree with the managed squad.
    /// </summary>
    public Dictionary<int, int> g_playerclub = new Dictionary<int, int>();
    public Dictionary<int, int> g_playerclub_int = new Dictionary<int, int>();
    public Dictionary<int, TransferProfile> g_clubdata_transferprofile = new Dictionary<int, TransferProfile>();
    public Dictionary<int, ListInt> g_clubdata_transferlist = new Dictionary<int, ListInt>();
    public Dictionary<int, ListInt> g_playerdata_clubsinterested = new Dictionary<int, ListInt>();
    public Dictionary<int, DateTime> g_clubdata_lastloandate = new Dictionary<int, DateTime>();
    public Dictionary<int, ManagedRatingList> g_PlayerData_ManagedRating = new Dictionary<int, ManagedRatingList>();
    public Dictionary<int, ManagedAttributesList> g_PlayerData_ManagedAttributes = new Dictionary<int, ManagedAttributesList>();
    public List<FacilityUpgrade> g_FacilityUpgrades = new List<FacilityUpgrade>();
    public Dictionary<int, int> FacilityLevels = new Dictionary<int, int>();
    public Dictionary<int, Scout> g_Scouts = new Dictionary<int, Scout>();
    public List<ScoutSearch> g_ScoutingSearch = new List<ScoutSearch>();
    public Dictionary<int, ScoutedAttributesPlayer> g_PlayersScouted = new Dictionary<int, ScoutedAttributesPlayer>();
    public Dictionary<int, TrainingPlayer> g_TrainingPlayer = new Dictionary<int, TrainingPlayer>();
    public LastTrainingReport g_LastTrainingReport = new LastTrainingReport();
    /// <summary>
    /// Four drill slots keyed 1 to 4, each starting at -1.
    /// </summary>
    public Dictionary<int, int> g_SelectedDrills = new Dictionary<int, int>() { { 1, -1 }, { 2, -1 }, { 3, -1 }, { 4, -1 } };
    public List<RequiredYouthPlayer> g_RequiredYouthPlayer = new List<RequiredYouthPlayer>();
    public List<int> g_PromotedYouthPlayers = new List<int>();
    public int g_NewPromotedYouthPlayers = 0;
    public Dictionary<int, Staff> g_staffdata = new Dictionary<int, Staff>();
    public int g_staffdata_nextstaffid = 0;
    public List<TransferBid> g_stafftransferbids = new List<TransferBid>();
    public List<int> staffcreationqueue;
    public Dictionary<int, ArrayInt> g_staffdata_attributes = new Dictionary<int, ArrayInt>();
    /// <summary>
    /// Stays null until Club.CalculateExpectedNumGames runs; Continue calls that at 10:00 while
    /// this is null or on day 20 of a month.
    /// </summary>
    public Dictionary<int, double> g_playersExpectedGames;
    //VIP Contest variables:
    public string g_vipCountryCode = "UK";
    public bool g_vipPackage = false;
    /// <summary>
    /// 16 is also the ID that ChangeNamePack treats as the pack bundled in resources and that
    /// LoadNamePackFromResources writes back; UnloadDataPack sets -1.
    /// </summary>
    public int CurrentNamePackID = 16; // default to use our own namepack
    public int g_vip_respawnid;
    public string g_vip_respawn_firstname;
    public string g_vip_respawn_lastname;
    /// <summary>
    /// ID of the pack stored for this customer on the server. It is -1 until
    /// StartBackendSyncCallback reads DataPackID, and ChangeNamePack keeps it in step afterwards.
    /// </summary>
    public int DatabaseNamePackID = -1;
    public string CustomerCountryCode = string.Empty;
    public string CurrentNamePackName = "Ultra World Pack";
    public List<Respawn> g_RespawnHistory = new List<Respawn>();
    public PlayerRespawnProfile g_player_respawnprofile = new PlayerRespawnProfile();
    public List<EngineQuick_TmStats> g_eq_tmstats = new List<EngineQuick_TmStats>() { new EngineQuick_TmStats(), new EngineQuick_TmStats() };
    /// <summary>
    /// PostFixture moves this by 1 to 10 after each win or loss of the managed club and clamps it
    /// to 0..100; draws leave it unchanged.
    /// </summary>
    public int g_boardConfidencePercentage = 60;
    /// <summary>
    /// One dictionary per slot, 25 in all, each mapping every player key to a rating.
    /// PopulatePlayerRatingCache rebuilds them all with 0 values, so it must run after g_PlayerData
    /// is filled.
    /// </summary>
    public Dictionary<int, int>[] playerRatingCache = new Dictionary<int, int>[25];
    /// <summary>
    /// Unix epoch in UTC. StartBackendSyncCallback subtracts it from DateTime.UtcNow to get local
    /// epoch seconds, which it compares with the server's clock.
    /// </summary>
    public DateTime epochStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    /// <summary>
    /// Index into Constants.CONST_MANAGER_LEVEL_POINTS. AddManagerPoints raises it by one each time
    /// the points for the current level are reached.
    /// </summary>
    public int ManagerLevel = 1;
    //GooglePlay OAth2  and iOS gamecenter server-side authentication
    private string googleServerAuthCode = null;
    /// <summary>
    /// Login proofs for the backend. StartBackendSync sends at most one of them and checks them in
    /// a fixed order: Google, then iOS, then the Android-only WanCMS pair, then Steam, then
    /// Facebook. The first one present wins.
    /// </summary>
    private string iosCode = null;
    private string steamCode = null;
    private string facebookCode = null;
    /// <summary>
    /// 1 on Android and 3 on platforms other than Android and iPhone; the iPhone path leaves it
    /// unchanged.
    /// </summary>
    private int platformType = 0;
    private string platformID = null;
    private string steamId = null;
    private string facebookId = null;
    public string facebookName = null;
    /// <summary>
    /// Currency details from the Facebook Gameroom profile, parsed in FacebookGameStart with
    /// float.Parse from the returned currency dictionary.
    /// </summary>
    public float fbCurrencyOffset = 0f;
    public float fbUsdExchange = 0f;
    public float fbUsdExchangeInverse = 0f;
    public string fbUserCurrency = null;
    //NAME PACK DETAILS
    public string NamePackPlayerImageURL = null;
    /// <summary>
    /// Image base URLs taken from sections 8 to 11 of the name-pack data. Each one stays as it was
    /// when the pack has fewer sections.
    /// </summary>
    public string NamePackClubImageURL = null;
    public string NamePackLeagueImageURL = null;
    public string NamePackCupImageURL = null;
    //short term memory stuff
    public DateTime g_fixtureTime = new DateTime();

    // Managed club stuff
    public ManagedClub[] ManagedClub;
    /// <summary>
    /// The user's manager profile. Init creates it with a first career entry, TakeJobOffer extends
    /// its career history, and checkedManagerSackng reads its confidence and game counts.
    /// </summary>
    public ManagerProfile ManagedProfile;
    public int ManagedCountry;
    public int g_startClubID = 0;
    public int g_clubRating = 0;
    public static bool drawUnmanagedStadium = false;
    public bool matchReportVisible = false;
    public bool showLevelUpModalOnContinue;
    public bool showRateAppModalOnContinue;
    public Tutorial tutorial;
    /// <summary>
    /// Server epoch seconds minus local epoch seconds at the time of the last sync response;
    /// positive when the server clock is ahead.
    /// </summary>
    public int serverTimeDifference = 0;
    public int NumUnreadSupportMsgs = 0;
    /// <summary>
    /// Timestamp value of the next free pack, copied from FreePackDate in the backend response.
    /// </summary>
    public int freePackDate = 0;
    public enum PackState { WaitForNextPack, PackAvailable, Offline }

    public Game.PackState freePackState = Game.PackState.WaitForNextPack;
    public int ManagerPoints = 0;
    public static bool saveImages;
    public static bool saveError;
    public static bool isOutOfMemoryError;
    public static bool enableInHouseInterstitial = false;
    /// <summary>
    /// When set, the next Continue saves to Save.currentSlot after its loop and clears the flag, so
    /// one request produces one save.
    /// </summary>
    public static bool SaveNextContinue;
    /// <summary>
    /// When true, InitGame stops waiting for the data-pack preference and goes ahead with its
    /// one-time setup.
    /// </summary>
    public static bool HasInitialAjaxFailes;
    /// <summary>
    /// Set when the backend sync response cannot be parsed as JSON.
    /// </summary>
    public static bool ShowOffineText;
    public ShopPricesData shopPricesData;

    //india
    //wan cms login sign
    private string wanCMSLoginSign = null;

    /// <summary>
    /// WanCMS login sign and time, filled by WanCMSLogInSuccess. StartBackendSync sends both only
    /// on Android; on iPhone in the China build, AuthenticateUser copies the sign into iosCode
    /// instead.
    /// </summary>
    private string wanCMSLogintime = null;
    #region Caching stuff
    /// <summary>
    /// Sprite caches keyed by image name. LoadImageCache creates any that are null and leaves
    /// existing ones alone, and OnApplicationQuit persists only the club cache.
    /// </summary>
    public Dictionary<string, Cache> cachedPlayerImages;
    public Dictionary<string, Cache> cachedClubImages;
    public Dictionary<string, Cache> cachedCupImages;
    public Dictionary<string, Cache> cachedLeagueImages;
    #endregion

    /// <summary>
    /// Version required by the server, or the app's own version when the server gives none. A fixed
    /// version string is used on iPhone in that case.
    /// </summary>
    public static string latestVersion = string.Empty;
    /// <summary>
    /// Static, so it survives scene reloads. Only the first GameStart authenticates, and the flag
    /// is cleared only when AuthenticateUser returns without throwing; later GameStart calls just
    /// request the initial data.
    /// </summary>
    private static bool runAuthenticate = true;
    /// <summary>
    /// Empty in the China build and a pound sign otherwise; InitGame resets it.
    /// </summary>
    public static string CurrencySymbol = "£";

    public SaveFileUpload upload;

    public Transfers transferInstance;

    /// <summary>
    /// Set from ForceUpdateClubImages in the backend response. When true, GetClubImages downloads
    /// club images even if they are cached and replaces the cached sprites.
    /// </summary>
    public static bool forceClubImageUpdate;

    #region General helper stuff
    public bool isUltraThinDevice = false;
    #endregion

    /// <summary>
    /// Set before returning from a match scene. ResumeGameAfterMatch only acts while it is true,
    /// and setupScreenAftermatch clears it.
    /// </summary>
    public bool ReturningFromMatchday = false;
    #region Continental stuff
    /// <summary>
    /// Cup whose draw screen Continue opened (nextScreen 36); reset to null at the start of every
    /// Continue.
    /// </summary>
    [HideInInspector]
    public Cup cup;
    /// <summary>
    /// Continental competition that Continue stopped on after initialising it; reset to null at the
    /// start of every Continue.
    /// </summary>
    [HideInInspector]
    public ContinentalComp competition;
    #endregion

    #region India
    /// <summary>
    /// Native entry point resolved from __Internal, the plugin code linked into the iOS player.
    /// SendMessageToIOS passes JSON strings to it.
    /// </summary>
    [DllImport("__Internal")]
    public static extern void messageFromUnity(string message);
    #endregion

    public int ClubPoints
    {
        get
        {
            return clubPoints;
        }
    }

    /// <summary>
    /// Starts at 10. SetClubPoints, AddClubPoints, SpendClubPoints and the level rewards in
    /// AddManagerPoints change it, and ClubPoints exposes it read-only.
    /// </summary>
    private int clubPoints = 10;

    #region Timing stuff
    /// <summary>
    /// While true, Continue neither advances CurrentDate nor keeps looping: it processes the
    /// matchday once and breaks after that single pass.
    /// </summary>
    public bool timeLocked = false;
    /// <summary>
    /// The simulated clock. SetStartDate sets it to 14:00 on the day before the first season, and
    /// Continue adds one hour per loop pass.
    /// </summary>
    public DateTime CurrentDate = new DateTime();
    public DateTime StartDate = new DateTime();
    #endregion

    // Credit stuff
    public int smCredits = -1;
    /// <summary>
    /// Reads the saved credit balance the first time it is needed, using -1 as the not-loaded
    /// marker. If loading fails, it writes 0 and uses that; if writing also fails, the value stays
    /// -1 and the next read tries again.
    /// </summary>
    public int SMCredits
    {
        get
        {
            if (this.smCredits == -1)
            {
                try
                {
                    this.smCredits = ES2.Load<int>("unity_assetspolygon_count");
                }
                catch (System.Exception)
                {
                    try
                    {
                        ES2.Save<int>(0, "unity_assetspolygon_count");
                        this.smCredits = 0;
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }

            return this.smCredits;
        }
    }

    /// <summary>
    /// Trophy records keyed by competition name. AddTrophies only adds names not yet present, so
    /// calling it again after a club change keeps the old entries.
    /// </summary>
    public Dictionary<string, Trophy> g_trophies = new Dictionary<string, Trophy>();
    /// <summary>
    /// Set in Start from the app identifier before GameStart runs, because AuthenticateUser,
    /// StartBackendSync, Init and PopulateStaticData all branch on it.
    /// </summary>
    public bool IsChinaBuild { get; private set; }

    public List<int> screenStack = new List<int>();
    public List<object> screenStackOpts = new List<object>();
    public List<RandEvReaction> g_futureRespQueue = new List<RandEvReaction>();
    public Dictionary<int, ManagerList> g_ManagersOfTheMonth = new Dictionary<int, ManagerList>();
    public Dictionary<int, BestTeamDictionary> g_TeamOfTheMonth = new Dictionary<int, BestTeamDictionary>();
    public Dictionary<int, BestPlayerDictionary> g_playersOfTheMonth = new Dictionary<int, BestPlayerDictionary>();
    public Dictionary<int, BestPlayerDictionary> g_youthPlayersOfTheMonth = new Dictionary<int, BestPlayerDictionary>();
    /// <summary>
    /// Screen to open after Continue ends, -1 for none. Continue resets it at the start and sets 4
    /// or 36 when it stops for an event.
    /// </summary>
    [HideInInspector]
    public int nextScreen = -1;
    public List<Transfer> g_transferhistory = new List<Transfer>();

    /// <summary>
    /// Used when the server reports a balance: the server value replaces the local one and is
    /// written straight to storage.
    /// </summary>
    public void SaveSMCreditValue(int balance)
    {
        smCredits = balance;
        SaveSMCreditValue();
    }

    /// <summary>
    /// Write failures are swallowed, so the in-memory smCredits stays authoritative for this
    /// session even when storage is not updated.
    /// </summary>
    public void SaveSMCreditValue()
    {
        try
        {
            ES2.Save<int>(this.smCredits, "unity_assetspolygon_count");
        }
        catch (System.Exception) { }
    }

    /// <summary>
    /// Changes the field directly rather than through SMCredits, so if smCredits still holds the -1
    /// marker the amount is added to -1. The top bar is refreshed before the save, and a null
    /// source skips the flying-credits animation.
    /// </summary>
    public void AddSMCredits(int amount, GameObject source)
    {
        this.smCredits += amount;
        UI.GetInstance().UpdateTopBar();

        if (source != null)
        {
            UI.GetInstance().DrawCreditsFlying(source);
        }

        this.SaveSMCreditValue();
    }

    /// <summary>
    /// Subtracts and saves in the same order as AddSMCredits, without an animation.
    /// </summary>
    public void RemoveSMCredits(int amount)
    {
        this.smCredits -= amount;
        UI.GetInstance().UpdateTopBar();
        this.SaveSMCreditValue();
    }

    /// <summary>
    /// Callback for a credit sync request. It refreshes the top bar, writes the current local
    /// balance to storage and hides the loading overlay.
    /// </summary>
    public void SyncCreditsWithServerCallback(WWW response)
    {
        UI.GetInstance().UpdateTopBar();
        SaveSMCreditValue();
        UI.GetInstance().HideGenericLoading();

        var N = JSON.Parse(response.text);
        bool creditsVerified = N["verified"].AsBool;
    }

    /// <summary>
    /// Title used in the UI. The China build returns a localized title when the PrefLang preference
    /// is zh_CN and an English title otherwise; every other build returns one fixed title.
    /// </summary>
    public static string GameName
    {
        get
        {
            if (Application.identifier == "com.jallevik.sm2018")
            {
                return PlayerPrefs.GetString("PrefLang") == "zh_CN" ? "中超足球经理OL" : "Top Football Masters";
            }
            else
            {
                return "Soccer Manager 2018";
            }
        }
    }

    /// <summary>
    /// GameStart is skipped while Constants.isGameLoading, so loading a save does not rerun
    /// authentication and setup.
    /// </summary>
    public void Start()
    {
        IsChinaBuild = Application.identifier == "com.jallevik.sm2018";

        if (!Constants.isGameLoading)
        {
            GameStart();
        }
    }

    #region AppsFlyer
    /// <summary>
    /// Registers AppsFlyer with the app identifier; called once from the first-run branch of
    /// InitGame.
    /// </summary>
    private void SetupAppsFlyer()
    {
        AppsFlyerPluginWrapper.SetupAppsFlyer(Application.identifier);
    }
    #endregion

    /// <summary>
    /// Entry point after start-up. ES2 is initialised first because credits, saves and the image
    /// cache read from it, and the GameContainer object is kept across scene loads. On the first
    /// call, AuthenticateUser starts the backend sync; if it throws, runAuthenticate stays true and
    /// the next call retries. Later calls only ask for the initial data. InitGame always runs
    /// afterwards, whether or not the backend has answered.
    /// </summary>
    public void GameStart()
    {
        ES2.Init();
        Stadium.yourGrassCut = 0;

        GameObject ga = GameObject.Find("GameContainer").gameObject;
        DontDestroyOnLoad(ga);

        if (runAuthenticate)
        {
            try
            {
                AuthenticateUser();
                runAuthenticate = false;
            }
            catch (Exception)
            {
                //we didn't get any connection to the webserver from game launch - do the user auth after the WWW connection fails
            }
        }
        else
        {
          GetInitialData();
        }
        
        InitGame();
        
    }

    /// <summary>
    /// Facebook Gameroom start. It logs in, fetches the profile, stores the token, name and
    /// currency values, and only then authenticates and calls InitGame, so the backend sync sees
    /// facebookId and facebookCode. firstTimeLogin is worked out from preferences before logging
    /// in, and the e-mail is saved only in that case.
    /// </summary>
    public void FacebookGameStart()
    {
        // This needs to change GameObjects up
        UI.GetInstance().ShowGenericLoading();
        bool firstTimeLogin = !PlayerPrefs.HasKey("preffacebookid") || PlayerPrefs.GetString("preffacebookid") == "0";

        if (FacebookManager.Initialised)
        {
            FacebookManager.FacebookLogin(delegate (bool loginSuccess, object loginResult)
            {
                if (loginSuccess)
                {
                    FacebookManager.GetGameroomInitialData(delegate (bool dataSuccess, object dataResult)
                    {
                        Facebook.Unity.IGraphResult result = dataResult as Facebook.Unity.IGraphResult;
                        IDictionary<string, object> resultDictionary = result.ResultDictionary;

                        if (firstTimeLogin && resultDictionary.ContainsKey("email"))
                        {
                            string email = resultDictionary["email"] as string;
                            FacebookManager.SaveFacebookEmailAddress(email);
                        }
                        
                        // The current access token supplies both the Facebook user ID and the
                        // token string that StartBackendSync sends.
                        Facebook.Unity.AccessToken accessToken = Facebook.Unity.AccessToken.CurrentAccessToken;
                        facebookId = accessToken.UserId;
                        facebookCode = accessToken.TokenString;

                        string temp = resultDictionary["name"].ToString();
                        // Keeps at most the first 99 characters: a 120-character name becomes its
                        // first 99, and a 20-character name is kept whole.
                        facebookName = temp.Substring(0, temp.Length > 99 ? 99 : temp.Length);

                        // The currency dictionary must contain all four keys. A missing key throws
                        // inside this callback, and then AuthenticateUser and InitGame are not
                        // reached.
                        Dictionary<string, object> currency = (Dictionary<string, object>)resultDictionary["currency"];

                        fbCurrencyOffset = float.Parse(currency["currency_offset"].ToString());
                        fbUsdExchange = float.Parse(currency["usd_exchange"].ToString());
                        fbUsdExchangeInverse = float.Parse(currency["usd_exchange_inverse"].ToString());
                        fbUserCurrency = currency["user_currency"].ToString();

                        UI.GetInstance().HideGenericLoading();
                        AuthenticateUser();
                        runAuthenticate = false;
                        InitGame();
                    });
                }
            });
        }
        else
        {
            Debug.LogError("Facebook Gameroom was not initialised");
        }
    }

    /// <summary>
    /// Works in two modes, guarded by Constants.runOnce. On the first run it waits for the backend:
    /// until the hasdatapackchanged preference exists or the initial request has failed, it shows
    /// the loading overlay and re-enters itself one frame later. Then it runs the one-time setup in
    /// a fixed order. Every later call only rebinds the UI, creates a new uploader and makes sure
    /// the image caches exist.
    /// </summary>
    public void InitGame()
    {
        if (Constants.runOnce)
        {
            // StartBackendSyncCallback writes hasdatapackchanged whenever the response contains
            // customer data, which ends this wait; WaitForInitialResponse re-enters InitGame every
            // frame until then.
            if (!PlayerPrefs.HasKey("hasdatapackchanged") && !HasInitialAjaxFailes)
            {
                StartCoroutine(WaitForInitialResponse());
                UI.GetInstance().ShowGenericLoading();
                return;
            }
            else
            {
                UI.GetInstance().HideGenericLoading();
            }

            InitialiseInAppPurchasing();

            SetupAppsFlyer();

            NotificationController.InitialiseNotificationsPlugin();

            // Both dates start at DateTime.MinValue. Init sets the real start date through
            // SetStartDate when a career begins.
            CurrentDate = DateTime.MinValue;
            StartDate = CurrentDate;
            ui = GameObject.Find("UI").GetComponent<UI>();

            // Static data must be loaded before the name pack, because the pack finds players,
            // clubs and stadiums through the lookup tables built here. It must also come before
            // the rating cache, which needs every player key.
            this.PopulateStaticData();
            LoadImageCache();

            ImageController.LoadCountryFlags();

            // 1 means a name pack should be applied. StartBackendSyncCallback sets 1 for every
            // country except DE, where the server's value decides.
            if (PlayerPrefs.GetInt("hasdatapackchanged") == 1)
            {
                LoadNamePackFromResources();
            }

            PopulatePlayerRatingCache();
            // Placeholder manager with key 0, which stands for the user throughout. MoveManager
            // treats managerID 0 as the user, and Init points this entry at the managed club
            // before moving the club's existing manager away.
            ManagerData managerData = new ManagerData(
                                          new[] { "0", "Sam", "Rivers", "0", Extensions.GetEpochSeconds(DateTime.MinValue).ToString(), "0", "0", "1", "0", "0" }
                                      );
            g_ManagerData.Add(0, managerData);

            g_tm[0] = new Team();
            g_tm[1] = new Team();

            ui.DrawStartScreen();
            // Prompts for a name when none is stored or the stored name is the literal text null,
            // half a second after the start screen is drawn.
            if (PlayerPrefs.GetString("playerusernamekey1234").ToLower() == "null" || !PlayerPrefs.HasKey("playerusernamekey1234"))
            {
                StartCoroutine(WaitAndShowChangeNameModal(0.5f));
            }

            upload = new SaveFileUpload();

            CurrencySymbol = Application.identifier == "com.jallevik.sm2018" ? string.Empty : "£";

            // Cleared last, so an earlier wait-and-retry return in this branch leaves the one-time
            // setup still pending.
            Constants.runOnce = false;
        }
        else
        {
            ui = GameObject.Find("UI").GetComponent<UI>();
            upload = new SaveFileUpload();

            LoadImageCache();
        }
    }

    /// <summary>
    /// Waits one frame and calls InitGame again; together with the early return in InitGame, this
    /// polls once per frame.
    /// </summary>
    private IEnumerator WaitForInitialResponse()
    {
        yield return new WaitForEndOfFrame();
        InitGame();
    }

    private IEnumerator WaitAndShowChangeNameModal(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        ModalController.Instance().ShowUsernameChangeModal(true);
    }

    private void InitialiseInAppPurchasing()
    {
        Shop.Initialise();
    }

    private void TestCallback(WWW response)
    {
    }
    #region Login & Authentication

    /// <summary>
    /// Chooses how to identify the user before calling StartBackendSync. Android uses Google Play
    /// Games except in the China build. On iPhone outside the China build, a platform ID stored in
    /// the keychain takes precedence and is copied into preferences; if only preferences hold one,
    /// it is copied into the keychain. In either case iosCode becomes the text true, so
    /// StartBackendSync sends an iOS login. Other platforms go straight to the sync.
    /// </summary>
    public void AuthenticateUser()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            platformType = 1;
            if (IsChinaBuild)
            {
                StartBackendSync();
            }
            else
            {
                ActivatePlayGamesPlatformForAndroid();
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (IsChinaBuild)
            {
                // The China build on iPhone uses the WanCMS sign as its iOS proof.
                this.iosCode = wanCMSLoginSign;
                StartBackendSync();
            }
            else
            {
                string chainPlatformID = Keychain.GetValue("ioskeychainplatformid1234");
                string chainPlatformName = Keychain.GetValue("ioskeychainplatformname1234");
                if (chainPlatformID.Length > 0)
                {
                    PlayerPrefs.SetString("prefscid", chainPlatformID);
                    PlayerPrefs.SetString("prefusername", chainPlatformName);
                    this.iosCode = "true";
                }
                else if (PlayerPrefs.HasKey("prefscid"))
                {
                    Keychain.SetValue("ioskeychainplatformid1234", PlayerPrefs.GetString("prefscid"));
                    Keychain.SetValue("ioskeychainplatformname1234", PlayerPrefs.GetString("prefusername"));
                    this.iosCode = "true";
                }
                //auth through iOS
                StartBackendSync();
            }
        }
        else
        {
          platformType = 3;
          StartBackendSync();
        }
    }

    /// <summary>
    /// Builds the first backend request. With a stored session ID outside the China build, it only
    /// asks to authenticate. Otherwise, if preferences hold a platform ID and a user name and at
    /// least one login proof is set, it asks for that user; if any of these is missing, it falls
    /// back to a guest account. The request is posted through a new AjaxRequest component, and
    /// StartBackendSyncCallback handles the answer.
    /// </summary>
    public void StartBackendSync()
    {
        AjaxRequest ar = gameObject.AddComponent<AjaxRequest>();

        Dictionary<string, string> formData = new Dictionary<string, string>();
        //do we have an existing external connected platform login (Android and iOS?)
        //and a sessionID?
        if (!PlayerPrefs.HasKey("prefssessionid") || IsChinaBuild == true)
        {
            if (PlayerPrefs.HasKey("prefscid") && PlayerPrefs.HasKey("prefusername"))
            {
                // The outer test looks at the Steam and Facebook codes, while the inner branches
                // below test steamId and facebookId. The first matching branch adds its pair and
                // the rest are skipped.
                if (googleServerAuthCode != null ||
                        wanCMSLoginSign != null ||
                        iosCode != null ||
                        steamCode != null ||
                        facebookCode != null
                   )
                {
                    if (googleServerAuthCode != null)
                    {
                        formData.Add("gauthcode", googleServerAuthCode);
                    }
                    else if (iosCode != null)
                    {
                        formData.Add("icode", iosCode);
                    }
                    else if (wanCMSLoginSign != null && Application.platform == RuntimePlatform.Android)
                    {
                        formData.Add("wancmssign", wanCMSLoginSign);
                        formData.Add("wancmslogintime", wanCMSLogintime);
                    }
                    else if (steamId != null)
                    {
                        formData.Add("steamId", this.steamId);
                        formData.Add("steamCode", this.steamCode);
                    }
                    else if (facebookId != null)
                    {
                        formData.Add("facebookid", this.facebookId);
                        formData.Add("facebookCode", this.facebookCode);
                    }
                    
                    // Android or iOS Authentication
                    formData.Add("action", "getuser");
                    // Sent with every getuser request, whichever proof was chosen above.
                    formData.Add("platformid", PlayerPrefs.GetString("prefscid"));
                    formData.Add("platformuser", PlayerPrefs.GetString("prefusername"));
                    formData.Add("lang", Application.systemLanguage.ToString());
                }
                else
                {
                    // No oauth2 code so we can't check whether the android-user's 
                    // already made an account so use the guest account for now
                    string platformid = String.Empty;
                    // The guest ID is made once and stored in prefguestkey, so the same guest
                    // account is used on later launches. A new one is the word Guest followed by
                    // an upper-case GUID.
                    if (PlayerPrefs.HasKey("prefguestkey"))
                    {
                        platformid = PlayerPrefs.GetString("prefguestkey");
                    }
                    else
                    {
                        platformid = "Guest " + Guid.NewGuid().ToString().ToUpper();
                        PlayerPrefs.SetString("prefguestkey", platformid);
                    }
                    formData.Add("action", "getguest");
                    formData.Add("platformid", platformid);
                    formData.Add("lang", Application.systemLanguage.ToString());
                }
            }
            else
            {
                // Get GUID for guest account
                string platformid = String.Empty;
                // Same guest-ID logic as above, used when no platform ID or user name is stored.
                if (PlayerPrefs.HasKey("prefguestkey"))
                {
                    platformid = PlayerPrefs.GetString("prefguestkey");
                }
                else
                {
                    platformid = "Guest " + Guid.NewGuid().ToString().ToUpper();
                    PlayerPrefs.SetString("prefguestkey", platformid);
                }
                formData.Add("action", "getguest");
                formData.Add("platformid", platformid);
                formData.Add("lang", Application.systemLanguage.ToString());
            }
        }
        else
        {
            //we've already authenticated this session? just get the initial setup data
            formData.Add("action", "authenticate");
        }
        // Returns at once; all effects of the request happen in the callback.
        ar.Post(formData, StartBackendSyncCallback);
    }

    /// <summary>
    /// Handles the sync or initial-data response. Unparseable text sets ShowOffineText. Otherwise
    /// it records support messages and the server clock offset, mirrors the customer record into
    /// preferences, reconciles credits and the user name, reads version and interstitial settings,
    /// and in the China build reads shop prices. Last, it shows the data pack picker when no pack
    /// choice has been made.
    /// </summary>
    public void StartBackendSyncCallback(WWW response)
    {
        var N = JSON.Parse(response.text);

        if (N != null)
        {
            JSONNode CustomerSPData = null;
            JSONNode settingsNode = null;
            CustomerSPData = N["CustomerSPData"];
            settingsNode = N["settings"];
            this.NumUnreadSupportMsgs = Convert.ToInt32((string)N["numSupportMsgs"]);
            int gameTimestamp = (int)(DateTime.UtcNow - epochStart).TotalSeconds;
            // Offset in seconds from local to server time: a server st of 1000100 against a local
            // 1000000 gives 100.
            this.serverTimeDifference = Convert.ToInt32((string)N["st"]) - gameTimestamp;

            if (CustomerSPData != null)
            {
                this.freePackDate = Convert.ToInt32((string)CustomerSPData["FreePackDate"]);
                PlayerPrefs.SetString("prefservercid", (string)CustomerSPData["CustomerID"]);
                PlayerPrefs.SetString("prefserverplatcid", (string)CustomerSPData["PlatformUserID"]);
                PlayerPrefs.SetString("prefserverplatusername", (string)CustomerSPData["PlatformUserName"]);
                PlayerPrefs.SetString("prefsserverlang", (string)CustomerSPData["Language"]);
                PlayerPrefs.SetString("prefserverregistered", (string)CustomerSPData["Registered"]);
                PlayerPrefs.SetString("prefserversaveslots", (string)CustomerSPData["NumSaveSlots"]);
                PlayerPrefs.SetString("preffacebookid", (string)CustomerSPData["FacebookID"]);
                PlayerPrefs.SetString("prefofferdate", (string)CustomerSPData["SpecialOfferTimestamp"]);
                // The raw text of a string node carries its quotes, so they are stripped before
                // storing; CountryCode and ManagerName are handled the same way.
                PlayerPrefs.SetString("namepackname", CustomerSPData["DataPackName"].ToString().Replace("\"", String.Empty));
                this.CurrentNamePackName = PlayerPrefs.GetString("namepackname");
                this.DatabaseNamePackID = int.Parse((string)CustomerSPData["DataPackID"]);
                PlayerPrefs.SetInt("selectednamepackid", this.DatabaseNamePackID);

                this.CustomerCountryCode = CustomerSPData["CountryCode"].ToString().Replace("\"", String.Empty);

                // Only customers with country code DE keep the server's DataPackChanged value. All
                // others are marked as having a pack, which stops InitGame waiting and skips the
                // picker.
                if (CustomerCountryCode == "DE")
                {
                    PlayerPrefs.SetInt("hasdatapackchanged", int.Parse((string)CustomerSPData["DataPackChanged"]));
                }
                else{
                    PlayerPrefs.SetInt("hasdatapackchanged", 1);
                }

                if (CustomerSPData["Credits"] != null)
                {
                    // When present, the server's credit balance replaces the local one and is
                    // saved.
                    SaveSMCreditValue(CustomerSPData["Credits"].AsInt);
                }

                // A locally chosen name wins. If it differs from the server's ManagerName, it is
                // pushed to the server; the server name is only adopted when no local name exists
                // or the local name is the text null.
                if (PlayerPrefs.HasKey("playerusernamekey1234") && PlayerPrefs.GetString("playerusernamekey1234").ToLower() != "null")
                {
                    if (CustomerSPData["ManagerName"].ToString().Replace("\"", String.Empty) != PlayerPrefs.GetString("playerusernamekey1234"))
                    {
                      UsernameChange.ChangeUsername(PlayerPrefs.GetString("playerusernamekey1234"), false);
                    }
                }
                else
                {
                    PlayerPrefs.SetString("playerusernamekey1234", (string)CustomerSPData["ManagerName"]);
                }

                // A missing ForceUpdateClubImages value leaves the flag as it was.
                if (CustomerSPData["ForceUpdateClubImages"] != null)
                {
                    forceClubImageUpdate = Int32.Parse(CustomerSPData["ForceUpdateClubImages"].ToString().Replace("\"", String.Empty)) == 1;
                }

                // Analytics
                UnityEngine.Analytics.Analytics.SetUserId((string)CustomerSPData["CustomerID"]);
                AppsFlyerPluginWrapper.SetCustomerUserID((string)CustomerSPData["CustomerID"]);
            }

            if (settingsNode != null)
            {
                // A RequiredVersion setting opens the update modal and becomes latestVersion.
                // Without it, the iPhone build uses a fixed version and other platforms use their
                // own version.
                if (settingsNode["RequiredVersion"] != null)
                {
                    ModalController.Instance().showUpdateModal();
                    latestVersion = (string)settingsNode["RequiredVersion"];
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    // Hack for iOS because app hasn't updated
                    latestVersion = "1.04.03";
                }
                else
                {
                    latestVersion = Application.version;
                }

                if (settingsNode["ShowInterstitial"] != null)
                {
                    // Interstitials are enabled only for a value of 1.
                    enableInHouseInterstitial = Int32.Parse((string)settingsNode["ShowInterstitial"]) == 1;
                }
            }

            // Price order matters: GetShopPriceData maps product IDs to these positions, from
            // index 0 for the first bundle to 8 for the last credits pack.
            if (Application.identifier == "com.jallevik.sm2018")
            {
                shopPricesData = new ShopPricesData();
                shopPricesData.prices = new List<float>();
                shopPricesData.currencyCode = (string)N["ShopPricesData"]["currencyCode"];

                var prices = N["ShopPricesData"]["prices"].AsArray;

                foreach (var price in prices)
                {
                    // Each price node's text has its quotes trimmed before parsing, and
                    // float.Parse uses the current culture.
                    string num = price.ToString();
                    num = num.Trim(new Char[] { '"' });
                    float value = float.Parse(num);
                    shopPricesData.prices.Add(value);
                }
            }
        }
        else
        {
            ShowOffineText = true;
        }

        // Runs even when the response failed, so an offline first launch without a stored choice
        // still shows the pack picker.
        if (!PlayerPrefs.HasKey("hasdatapackchanged") || PlayerPrefs.GetInt("hasdatapackchanged") == 0)
        {
            ModalController.Instance().ShowDataPackModal(false);
        }
    }
    #endregion

    public void WanCMSLogin()
    {
    }

    /// <summary>
    /// Sends a setRole message with the given user ID and name to the native iOS side as JSON.
    /// </summary>
    public void SetWanCMSIosRole(string userId, string userName)
    {
        string json = MiniJson.JsonEncode(new Dictionary<string, string>() {
            { "messageType", "setRole" },
            { "userId", userId },
            { "userName", userName }
        });
        SendMessageToIOS(json);
    }

    /// <summary>
    /// Native login callback. It stores the sign and time used by StartBackendSync, uses the user
    /// name as both platform ID and user name, and then calls InitGame.
    /// </summary>
    public void WanCMSLogInSuccess(string jsonResponse)
    {
        var N = JSON.Parse(jsonResponse);
        string userName = N["userName"];
        wanCMSLogintime = N["loginTime"];
        wanCMSLoginSign = N["sign"];

        PlayerPrefs.SetString("prefusername", userName);
        PlayerPrefs.SetString("prefscid", userName);
        InitGame();
    }

    /// <summary>
    /// Native login failure callback; it offers to play offline.
    /// </summary>
    public void WanCMSLoginFail(string failResult)
    {
        ModalController.Instance().ShowPlayOfflineModal();
    }

    /// <summary>
    /// Maps a product ID to its position in shopPricesData.prices, so smc_credits_2 maps to 4. An
    /// unknown ID keeps the default index 0 and so returns the first bundle's price.
    /// </summary>
    float GetShopPriceData(string id)
    {
        int index = 0;
        switch (id)
        {
            case "smc_bundle_1":
                index = 0;
                break;
            case "smc_bundle_2":
                index = 1;
                break;
            case "smc_bundle_3":
                index = 2;
                break;
            case "smc_credits_1":
                index = 3;
                break;
            case "smc_credits_2":
                index = 4;
                break;
            case "smc_credits_3":
                index = 5;
                break;
            case "smc_credits_4":
                index = 6;
                break;
            case "smc_credits_5":
                index = 7;
                break;
            case "smc_credits_6":
                index = 8;
                break;
        }

        return shopPricesData.prices[index];
    }

    /// <summary>
    /// Starts a native payment for a product in the China build. The price is rounded to a whole
    /// number with Math.Round, which sends .5 values to the even neighbour: 4.5 becomes 4 and 5.5
    /// becomes 6. Nothing is sent when no shop prices were received.
    /// </summary>
    public void WanCMSPaymentInit(string name)
    {
        if (shopPricesData != null)
        {
            int num = (int)System.Math.Round((double)GetShopPriceData(name));
            string cid = PlayerPrefs.GetString("prefservercid");

            string json = MiniJson.JsonEncode(new Dictionary<string, string>() {
                { "messageType", "payment" },
                { "productName", name },
                { "productDesc", "test" },
                { "customerId", cid },
                { "price", num.ToString() }
            });

            SendMessageToIOS(json);
        }
    }

    /// <summary>
    /// Native payment success callback. It grants the product named in the result JSON through
    /// Shop.GivePurchasedProduct.
    /// </summary>
    public void WanCMSPaymentSuccess(string result)
    {
        var N = JSON.Parse(result);
        string message = N["message"];
        string productName = N["productName"];

        Shop.GivePurchasedProduct(productName);
    }

    public void WanCMSPaymentFail(string result)
    {

    }

    /// <summary>
    /// Thin wrapper over the imported native function.
    /// </summary>
    public void SendMessageToIOS(string json)
    {
        messageFromUnity(json);
    }

    /// <summary>
    /// Initialises Google Play Games with the profile scope and signs the user in if needed. On
    /// success, the Google user ID and name go into the same preferences the other platforms use,
    /// and a server auth code is requested for googleServerAuthCode. StartBackendSync runs after
    /// success, after failure, or when the user is already signed in. Any exception during setup is
    /// swallowed, and then no sync is started from here.
    /// </summary>
    private void ActivatePlayGamesPlatformForAndroid()
    {
        try
        {
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
                .AddOauthScope("profile") // asking for permission to see the profile of the user
                .Build();
            PlayGamesPlatform.InitializeInstance(config);
            // Activate the Google Play Games platform
            PlayGamesPlatform.DebugLogEnabled = true;
            PlayGamesPlatform.Activate();

            if (!PlayGamesPlatform.Instance.localUser.authenticated)
            {
                PlayGamesPlatform.Instance.Authenticate((bool success) =>
                {
                    if (success)
                    {
                        string googleUserId = Social.localUser.id;
                        string googleUserName = Social.localUser.userName;
                        PlayerPrefs.SetString("prefscid", googleUserId);
                        PlayerPrefs.SetString("prefusername", googleUserName);

                        PlayGamesPlatform.Instance.GetServerAuthCode((CommonStatusCodes statusCode, string authCode) =>
                        {
                            googleServerAuthCode = authCode;
                        });

                        StartBackendSync();
                    }
                    else
                    {
                        StartBackendSync();
                    }
                });
            }
            else
            {
                StartBackendSync();
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Asks the backend for the list of name packs; GetNamePackListCallback fills the pack picker
    /// with the answer.
    /// </summary>
    public void GetNamePackList()
    {
        AjaxRequest ar = gameObject.AddComponent<AjaxRequest>();
        Dictionary<string, string> formData = new Dictionary<string, string>();
        formData.Add("action", "getnamepacks");
        ar.Post(formData, GetNamePackListCallback);
    }

    /// <summary>
    /// Fills the open DataPackModal with one button per pack. The first child of the content
    /// container is the hidden template row: it is cloned for each pack, and old clones are
    /// destroyed first. Each row holds the ID, name and rating in fields 0 to 2. Any failure while
    /// building replaces the wait text with the error text. Nothing happens when the body is empty
    /// or the modal is not open.
    /// </summary>
    public void GetNamePackListCallback(WWW response)
    {
        string responseBody = response.text;

        if (responseBody != null && responseBody.Length > 0)
        {
            var N = JSON.Parse(responseBody);
            GameObject dataPackModal = null;
            dataPackModal = GameObject.Find("DataPackModal(Clone)");
            if (dataPackModal != null)
            {
                dataPackModal.transform.Find("BottomPanel/PleaseWaitText").gameObject.SetActive(false);

                try
                {
                    GameObject newsRowClone = dataPackModal.transform.Find("BottomPanel/ScrollView/Content/Btn").gameObject;
                    GameObject container = dataPackModal.transform.Find("BottomPanel/ScrollView/Content").gameObject;
                    GameObject noDataPack = dataPackModal.transform.Find("BottomPanel/NoDataPack").gameObject;
                    GameObject PleaseWaitText = dataPackModal.transform.Find("BottomPanel/PleaseWaitText").gameObject;
                    int childCount = container.transform.childCount;

                    // Remove Old Rows
                    for (int i = 1; i < childCount; i++)
                    {
                        GameObject go = container.transform.GetChild(i).gameObject;
                        Destroy(go);
                    }

                    foreach (JSONNode row in N["namepacks"].Childs)
                    {
                        int dataPackID = int.Parse((string)row[0]);
                        string dataPackName = (string)row[1];
                        string dataPackRating = (string)row[2];


                        GameObject newsRow = (GameObject)Instantiate(newsRowClone);
                        newsRow.transform.SetParent(container.transform);
                        newsRow.transform.localScale = newsRowClone.transform.localScale;
                        newsRow.transform.localPosition = newsRowClone.transform.localPosition;
                        newsRow.SetActive(true);
                        newsRow.name = (string)row[0];

                        newsRow.GetComponent<Button>().onClick.AddListener(
                            () =>
                            {
                                StartCoroutine(showDataPackLoadingCoroutine(PleaseWaitText, dataPackID, dataPackName));
                            }
                        );

                        StartCoroutine(drawDataPacks(newsRow, dataPackID, dataPackName, dataPackRating));
                    }

                    // The no-pack button loads pack 18 with the translated no-data-pack name,
                    // through the same coroutine as the list rows.
                    noDataPack.SetActive(true);
                    noDataPack.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("no-data-pack");
                    noDataPack.GetComponent<Button>().onClick.AddListener(
                      () => { StartCoroutine(showDataPackLoadingCoroutine(PleaseWaitText, 18, Translation.GetText("no-data-pack"))); }
                    );
                }
                catch
                {
                    dataPackModal.transform.Find("BottomPanel/PleaseWaitText").GetComponent<Text>().text = Translation.GetText("dialog-error");
                    dataPackModal.transform.Find("BottomPanel/PleaseWaitText").gameObject.SetActive(true);
                }

            }
        }
    }

    /// <summary>
    /// Sets a row's name and five star images from its rating, rounded to the nearest half star by
    /// doubling, rounding and halving. A rating of 3.3 becomes 6.6, then 7, then 3.5: stars 1 to 3
    /// on, star 4 half, star 5 off. Math.Round sends halves to even, so 3.25 gives 6.5, then 6,
    /// then 3 whole stars. Parsing uses the invariant culture, so a dot decimal works on every
    /// device locale.
    /// </summary>
    IEnumerator drawDataPacks(GameObject RowClone, int dataPackID, string dataPackName, string dataPackRating)
    {
        ((Text)RowClone.transform.Find("Text").GetComponent<Text>()).text = dataPackName;

        double rating = double.Parse(dataPackRating, System.Globalization.CultureInfo.InvariantCulture) * 2;
        double numStars = Math.Round(rating) / 2;

        for (int i = 1; i < 6; i++)
        {
            if (numStars >= 1)
            {
                RowClone.transform.Find("Star" + i).GetComponent<Image>().sprite = UI.GetInstance().StarOn;
            }
            else if (numStars >= 0.5)
            {
                RowClone.transform.Find("Star" + i).GetComponent<Image>().sprite = UI.GetInstance().StarHalf;
            }
            else
            {
                RowClone.transform.Find("Star" + i).GetComponent<Image>().sprite = UI.GetInstance().StarOff;
            }

            // Each star uses up one unit: 3.5 goes to 2.5, 1.5, 0.5 and -0.5, so the fourth star
            // sees 0.5 and turns half.
            numStars--;
        }

        ((RectTransform)RowClone.transform.parent.GetComponent<RectTransform>()).anchoredPosition = new Vector2(((RectTransform)RowClone.transform.parent.GetComponent<RectTransform>()).anchoredPosition.x, 0);

        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Shows the wait text and yields one frame so the text is drawn before ChangeNamePack runs,
    /// because a web pack download blocks the main thread.
    /// </summary>
    IEnumerator showDataPackLoadingCoroutine(GameObject TextObject, int packID, string packName)
    {
        TextObject.SetActive(true);
        TextObject.GetComponent<Text>().text = Translation.GetText("loading-please-wait");
        yield return new WaitForEndOfFrame();
        Game.instance.ChangeNamePack(packID, packName);
    }

    /// <summary>
    /// Requests the spdata action and reuses StartBackendSyncCallback, so the same preferences and
    /// settings are refreshed. GameStart uses it after the first launch, and Init calls it at the
    /// end of a new career.
    /// </summary>
    public void GetInitialData()
    {
        AjaxRequest ar = gameObject.AddComponent<AjaxRequest>();
        Dictionary<string, string> formData = new Dictionary<string, string>();
        formData.Add("action", "spdata");
        ar.Post(formData, StartBackendSyncCallback);
    }

    /// <summary>
    /// Rebuilds all 25 dictionaries from scratch, each holding every current player key with rating
    /// 0.
    /// </summary>
    public void PopulatePlayerRatingCache()
    {
        for (int i = 0; i < playerRatingCache.Length; i++)
        {
            playerRatingCache[i] = new Dictionary<int, int>();
            foreach (int playerDataId in g_PlayerData.Keys)
            {
                playerRatingCache[i].Add(playerDataId, 0);
            }
        }
    }


    /// <summary>
    /// Keeps the first Game as the singleton and destroys the GameObject of any later one, so a
    /// reloaded scene does not produce a second copy of the state. Nothing is done while a game is
    /// loading.
    /// </summary>
    public void Awake()
    {
        if (!Constants.isGameLoading)
        {
            if (instance == null)
            {
                instance = this;
            }
            else if (instance != this)
            {
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Returns the singleton. When none exists, it logs an error and returns a fresh Game that is
    /// not stored in instance, so state written to that object is not seen elsewhere.
    /// </summary>
    public static Game GetInstance()
    {
        if (instance != null)
        {
            return instance;
        }

        Debug.LogError("There is no Game instance object");
        return new Game();
    }

    #region Init

    /// <summary>
    /// New career with a random seed. gameLoading is false, so staff is generated and the club's
    /// current manager is moved away.
    /// </summary>
    public IEnumerator Init(int managedClubDataID)
    {
        return Init(managedClubDataID, -1, false);
    }

    /// <summary>
    /// Builds a new career for the given club as a coroutine. CielaSpike.Ninja.JumpToUnity moves
    /// execution to the main thread for UI and scene calls, and JumpBack moves it to a background
    /// thread for heavy work, so loading-screen updates must stay after a JumpToUnity. The order
    /// matters: seed and start date first, then associations, players, scouting and ratings, the
    /// ManagedClub, transfers, stadium, staff, season, the manager move, tables and profile, and
    /// finally a save.
    /// </summary>
    public IEnumerator Init(int managedClubDataId,
                            int seed, bool gameLoading
                           )
    {
        yield return CielaSpike.Ninja.JumpToUnity;
        UI.SetLoadingScreenStatus(Translation.GetText("loading-fixture-data"), 0.2f);
        yield return CielaSpike.Ninja.JumpBack;

        g_startClubID = managedClubDataId;
        ManagedCountry = Club.GetAssociationID(managedClubDataId);
        g_clubRating = Helpers.getClubPlayersRating(managedClubDataId);

        //Get appropriate seeds for this and each fixture
        if (seed != -1)
        {
            Seed = seed;
        }
        else
        {
            // Without a seed, one is drawn from 0 to 999 with System.Random, independently of the
            // game's RNG.
            System.Random rand = new System.Random();
            Seed = rand.Next(1000);
        }

        // Setup randomness such as transfers and staff follows the career seed until PreFixture
        // reseeds the generator for a fixture.
        Random.SetSeed(Seed);

        FormationData.MakeGridPos();

        List<int> invalidContinentalCompIDs = new List<int>();

        // Drops continental competitions that none of the chosen associations take part in. IDs
        // are collected first because a dictionary cannot be changed while it is being enumerated.
        foreach (int cid in g_continentalCompetitions.Keys)
        {
            ContinentalComp cc = g_continentalCompetitions[cid];
            bool isCompASelectedContinent = true;

            foreach (ContinentalCompAssocInfo assocInfo in cc.associations)
            {
                if (ChosenCountries.Contains(assocInfo.associd))
                {
                    isCompASelectedContinent = false;
                    break;
                }
            }

            if (isCompASelectedContinent)
            {
                invalidContinentalCompIDs.Add(cid);
            }
        }

        foreach (int cid in invalidContinentalCompIDs)
        {
            g_continentalCompetitions.Remove(cid);
        }

        int leagueAssoc = 0, leagueDivision = 0, leagueCountry = 0;
        // Finds the managed club's association by scanning every league's club list. The break
        // only leaves the inner loop, so the scan goes on through all leagues.
        foreach (int ld in g_LeagueData.Keys)
        {
            LeagueData l = g_LeagueData[ld];
            for (int x = l.ClubIDs.Count, i = 0; i < x; i++)
            {
                if (l.ClubIDs[i] == managedClubDataId)
                {
                    leagueAssoc = l.AssociationID;
                    leagueDivision = l.Division;
                    break;
                }
            }
        }

        // Association of the managed club's league; it is used below for transfer-window messages,
        // the season ID and the new season.
        leagueCountry = leagueAssoc;

        // Set Start Date
        SetStartDate(Club.GetLeagueDataId(managedClubDataId));
        // Clears any lock left from a previous career so that Continue can advance time.
        timeLocked = false;
        int existingManagerId = Club.GetManagerID(managedClubDataId);
        g_ManagerData[0].ClubID = managedClubDataId; // Bit of a hack to get Player_MoveClub to not sack the manager (that's done in Game_TakeJobOffer)


        yield return CielaSpike.Ninja.JumpToUnity;
        UI.SetLoadingScreenStatus(Translation.GetText("loading-fixture-data"), 0.4f);

        bool isChineseRestrictedBuild = this.IsChinaBuild;

        //We have limited the CN + HK teams to their respective league(s) to have names, the rest of the teams should be removed!
        if (isChineseRestrictedBuild)
        {
            // In the China build only league (1, 42) keeps its squads populated. Its clubs lose
            // every player for whom Player.IsChineseBuildPlayer is false, those players get club
            // 0, and all continental competitions are removed.
            LeagueData league = LeagueData.GetLeague(1, 42);

            foreach (int clubDataID in league.ClubIDs)
            {
                if (this.g_ClubData.ContainsKey(clubDataID))
                {
                    List<int> playerIDs = ClubPlayer.GetPlayers(clubDataID);

                    // Walks backwards, so removals cannot shift entries still to be visited.
                    for (int i = playerIDs.Count - 1; i >= 0; i--)
                    {
                        int pid = playerIDs[i];

                        if (!Player.IsChineseBuildPlayer(pid))
                        {
                            this.g_playerclub[pid] = 0;
                            ClubPlayer.RemovePlayer(clubDataID, pid);
                        }
                    }
                }
            }

            //Clear continental competitions!
            this.g_continentalCompetitions.Clear();
        }

        // One Association is created per chosen country before players and the managed club are
        // set up.
        foreach (int association in Game.instance.ChosenCountries)
        {
            Helpers.CreateAndInitAssociation(association);
        }

        UI.SetLoadingScreenStatus(Translation.GetText("loading-squad-data"), 0.6f);
        // Player data is prepared in this order (potential, profiles, scouting, ratings) before
        // the managed club is created.
        Player.GenerateAllPlayersPotential();
        Player.InitPlayerProfiles();

        Scouting.Init();

        ClubPlayer.RefreshRatings();

        // Only one managed-club slot exists, and g_currUser indexes it.
        ManagedClub = new ManagedClub[1];
        ManagedClub[g_currUser] = new ManagedClub();

        global::ManagedClub.Init(this.ManagedClub[g_currUser], managedClubDataId);

        UI.SetLoadingScreenStatus(Translation.GetText("loading-league"), 0.75f);
        yield return CielaSpike.Ninja.JumpBack;
        // Runs on the background thread: pre-game loans are set up and one transfer pass is
        // processed before the window messages are sent.
        Transfers.SetupPreGameLoans();
        Transfers.Process();

        yield return CielaSpike.Ninja.JumpToUnity;
        UI.SetLoadingScreenStatus(Translation.GetText("loading-transfer-data"), 0.85f);
        Transfers.SendTransferWindowInfoMessages(leagueCountry);
        Transfers.SendPlayerRetirementWarningMessages();

        // Replaces the placeholder pieces with the managed club's stadium layout.
        this.g_StadiumPieces = Stadium.SetupStadium(-1, true);


        yield return CielaSpike.Ninja.JumpBack;
        // Staff is generated only for a new game; a loaded game keeps its staff.
        if (!gameLoading)
        {
            Staff.GenerateStaff();
        }

        // The last season ID active on the start date for the managed association becomes the
        // season processed for the managed club.
        string latestSeasonID = Association.GetAllSeasonIDsForDate(leagueCountry, StartDate).Last();

        yield return CielaSpike.Ninja.JumpToUnity;
        UI.SetLoadingScreenStatus(Translation.GetText("loading-please-wait"), 0.9f);
        // Runs on the main thread after the JumpToUnity above.
        Season.processNewSeasonManagedClub(latestSeasonID, Game.instance.g_season, leagueCountry, StartDate);

        yield return CielaSpike.Ninja.JumpBack;

        // The club's previous manager (any ID other than -1) becomes unemployed, with club 0, but
        // only when starting a new game. Manager 0 already points at the club from earlier in
        // Init.
        if (existingManagerId != -1 && !gameLoading)
        {
            MoveManager(existingManagerId, 0);
        }

        yield return CielaSpike.Ninja.JumpToUnity;
        UI.SetLoadingScreenStatus(Translation.GetText("loading-please-wait"), 0.95f);

        yield return CielaSpike.Ninja.JumpBack;
        Helpers.calculateTableEntries();

        // From here on, name packs can no longer be mapped onto the data, and playerDataIDToIndex
        // scans g_PlayerData instead.
        g_playerDataIDLookup = null;
        g_ClubDataIDLookup = null;

        // The user's profile gets a fixed display name and one open career entry for the managed
        // club, starting at CurrentDate in the current season.
        instance.ManagedProfile = new ManagerProfile();
        instance.ManagedProfile.clubID = managedClubDataId;
        instance.ManagedProfile.managerName = "Mr. Manager";
        instance.ManagedProfile.CareerHistory.Add(managedClubDataId, new CareerEntry(managedClubDataId, instance.CurrentDate, instance.g_season.SeasonID));
        instance.AddTrophies();

        yield return CielaSpike.Ninja.JumpToUnity;
        GetInitialData();
        // enter the the game
        tutorial = UI.GetInstance().getTutorialObject();

        // The new career is saved to the current slot before the coroutine ends.
        Save.SaveData(Save.currentSlot, true);
        yield return CielaSpike.Ninja.JumpBack;
    }

    #region Job Offer Stuff

    /// <summary>
    /// Moves the user to another club. Transfer bids, transfer-list entries and loan-list entries
    /// are cleared for the squad of managedClubDataId and for the squad of the club currently in
    /// ManagedClub, and then ManagedClub is reinitialised for the new club. The career entry of
    /// oldClubID is closed and a new one is added; CareerHistory.Add throws if the new club already
    /// has an entry. Facilities, youth, scouts, training and the stadium are reset, the UI moves to
    /// screen 4, and the game is saved.
    /// </summary>
    public void TakeJobOffer(int managedClubDataId, int oldClubID)
    {
        ModalController.Instance().CloseAllModals();
        // All inbox and scheduled messages are dropped.
        Messages.DeleteAllMessages();
        g_scheduledMessages.Clear();

        List<int> oldClubPlayers = ClubPlayer.GetPlayers(managedClubDataId);

        for (int i = 0; i < oldClubPlayers.Count; i++)
        {
            Transfers.removeUnprocessedTransferBids(oldClubPlayers[i], 0);
            Transfers.RemoveFromTransferList(oldClubPlayers[i]);
            Transfers.removePlayerFromLoanList(oldClubPlayers[i]);
        }

        oldClubPlayers.Clear();

        List<int> newClubPlayers = ClubPlayer.GetPlayers(ManagedClub[g_currUser].ClubID);

        for (int i = 0; i < newClubPlayers.Count; i++)
        {
            Transfers.removeUnprocessedTransferBids(newClubPlayers[i], 0);
            Transfers.RemoveFromTransferList(newClubPlayers[i]);
            Transfers.removePlayerFromLoanList(newClubPlayers[i]);
        }

        instance.ManagedClub[instance.g_currUser].PlayerShortlist.Clear();

        this.ManagedCountry = Club.GetAssociationID(managedClubDataId);

        global::ManagedClub.Init(this.ManagedClub[g_currUser], managedClubDataId);
        instance.ManagedProfile.CareerHistory[oldClubID].EndDate = instance.CurrentDate;
        instance.ManagedProfile.CareerHistory.Add(managedClubDataId, new CareerEntry(managedClubDataId, instance.CurrentDate, instance.g_season.SeasonID));
        AddTrophies();

        GameObject topbarClubLogo = GameObject.Find("OverlayCanvas/TopBar/ClubLogo");
        GameObject topbarTeamName = GameObject.Find("OverlayCanvas/TopBar/TeamName");
        Club thisClubData = instance.g_ClubData[managedClubDataId];

        topbarTeamName.GetComponent<Text>().text = Club.GetName(managedClubDataId);
        string imgName = instance.g_ClubData[managedClubDataId].LogoFilename;
        // Loads the new club's logo into the top bar asynchronously through the club image cache.
        StartCoroutine(instance.LoadImage(Helpers.GetClubImageUrl(imgName), imgName, topbarClubLogo.transform.Find("ClubLogo-Img").GetComponent<Image>(), instance.cachedClubImages, "SM2018_club_image_cache", "https://img.example/images/logos/clubs/"));

        // Fresh Start
        Facilities.ResetFacilities();
        YouthAcademy.ClearYouthPlayersList();
        Scouting.ResetScouts(true);
        Training.ResetTraining();
        Stadium.SetupStadium(-1, true);

        UI.GetInstance().g_currentscreen = 4;
        UI.GetInstance().UpdateTopBar();
        UI.GetInstance().SetupNavBar();
        UI.GetInstance().ChangeScreen(4, (object)false);
        UI.GetInstance().HideSelectedSubMenu();
        // Clears the sacked flag that checkedManagerSackng sets.
        this.ManagedClub[g_currUser].sacked = false;

        Save.SaveData(Save.currentSlot, true);
    }

    /// <summary>
    /// Moves any manager to clubID, where 0 means unemployed. If the manager has a career history,
    /// its last entry is closed when still open (an EndDate of DateTime.MinValue marks an open
    /// entry). Otherwise, if the manager had a club, a one-entry history from StartDate to now is
    /// built. A non-zero clubID adds a new open entry. For manager 0, the user, the managed club is
    /// rebuilt for the new club, or on sacking is set to 0 with two inbox messages, and the old
    /// club's pending transfers are removed.
    /// </summary>
    public static void MoveManager(int managerID, int clubID)
    {
        List<CareerEntry> careerHistory = ManagerProfile.GetCareerHistory(managerID);

        if (careerHistory != null)
        {
            if (careerHistory.Count > 0 && careerHistory[careerHistory.Count - 1].EndDate == DateTime.MinValue)
            {
                careerHistory[careerHistory.Count - 1].EndDate = Game.instance.CurrentDate;
            }
        }
        else if (ManagerData.GetClubID(managerID) != 0)
        {
            careerHistory = new List<CareerEntry>();
            careerHistory.Add(new CareerEntry());
            careerHistory[0].ClubID = ManagerData.GetClubID(managerID);
            careerHistory[0].StartDate = Game.instance.StartDate;
            careerHistory[0].EndDate = Game.instance.CurrentDate;
        }

        if (clubID != 0)
        {
            int count = careerHistory.Count;
            careerHistory.Add(new CareerEntry());
            careerHistory[count].ClubID = clubID;
            careerHistory[count].StartDate = Game.instance.CurrentDate;
            careerHistory[count].EndDate = DateTime.MinValue;
        }

        // Read before the next line overwrites it, so the messages and transfer cleanup below
        // refer to the club being left.
        int oldClubID = ManagerData.GetClubID(managerID);
        instance.g_ManagerData[managerID].ClubID = clubID;

        if (managerID == 0)
        {
            if (clubID != 0)
            {
                // A new ManagedClub object replaces the slot, so per-club state from the old club
                // does not carry over, and the matchday flow restarts at 0.
                instance.ManagedClub[instance.g_currUser] = new ManagedClub();
                global::ManagedClub.Init(instance.ManagedClub[instance.g_currUser], clubID);
                instance.timeLocked = false;
                instance.g_matchday_flowpos = 0;
            }
            else
            {
                instance.ManagedClub[instance.g_currUser].ClubID = 0;
                Messages.Add(3, oldClubID);
                Messages.Add(6, oldClubID, Game.instance.Random.GetRand(2));
                Transfers.RemovePendingTransfersForClub(oldClubID, false);
            }

            instance.ui.UpdateTopBar();
        }
    }

    #endregion

    #endregion

    /// <summary>
    /// Helper for validating an SSL connection: only certificates without policy errors are accepted.
    /// </summary>
    public static bool Validator(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
    {
        // The signature matches a .NET RemoteCertificateValidationCallback. Any policy error, such
        // as a name mismatch or an untrusted chain, makes it return false and rejects the
        // connection.
        return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
    }

    /// <summary>
    /// Makes sure all four image caches exist on instance. Existing caches are kept with their
    /// sprites, so calling this again after a scene change loses nothing.
    /// </summary>
    public void LoadImageCache()
    {
        try
        {
        }
        catch (System.Exception)
        {
        }
        finally
        {
            if (instance.cachedPlayerImages == null)
            {
                instance.cachedPlayerImages = new Dictionary<string, Cache>();
            }

            if (instance.cachedClubImages == null)
            {
                instance.cachedClubImages = new Dictionary<string, Cache>();
            }

            if (instance.cachedCupImages == null)
            {
                instance.cachedCupImages = new Dictionary<string, Cache>();
            }

            if (instance.cachedLeagueImages == null)
            {
                instance.cachedLeagueImages = new Dictionary<string, Cache>();
            }
        }
    }

    /// <summary>
    /// Chooses a placeholder by the path prefix in imageUrl: club, league and cup logo paths get
    /// the missing-club image, and anything else gets the missing-player image. Callers pass the
    /// image-type prefix rather than the full URL.
    /// </summary>
    public void LoadDefaultImage(string imageUrl, Image imageToChange)
    {
        if (imageUrl.Contains("https://img.example/images/logos/clubs/") || imageUrl.Contains("https://img.example/images/logos/leagues/") || imageUrl.Contains("https://img.example/images/logos/cups/"))
        {
            imageToChange.sprite = ImageController.MissingClubImage;
        }
        else
        {
            imageToChange.sprite = ImageController.MissingPlayerImage;
        }

        imageToChange.enabled = true;
    }

    /// <summary>
    /// Downloads many club images at once. Every entry (the key is the URL, the value the cache
    /// name) gets its own coroutine; all of them are awaited, and only then are the sprites written
    /// to the cache. New names are added, and names already cached are replaced only when
    /// forceClubImageUpdate is set.
    /// </summary>
    public IEnumerator GetClubImages(Dictionary<string, string> imageInfo, Dictionary<string, Cache> clubImageCache, string saveFileName)
    {
        yield return CielaSpike.Ninja.JumpToUnity;
        var spritesToCache = new Dictionary<string, Sprite>();
        var imageRequests = new List<Coroutine>();

        foreach (KeyValuePair<string, string> kvp in imageInfo)
        {
            imageRequests.Add(StartCoroutine(FireOffImageRequest(kvp, clubImageCache, spritesToCache)));
        }

        // wait for all clubs to be loaded
        for (int i = 0; i < imageRequests.Count; i++)
        {
            yield return imageRequests[i];
        }

        foreach (KeyValuePair<string, Sprite> kvp in spritesToCache)
        {
            if (!clubImageCache.ContainsKey(kvp.Key))
            {
                Cache.AddImageToCache(kvp.Key, DateTime.Now, kvp.Value, clubImageCache);
            }
            else if (forceClubImageUpdate)
            {
                clubImageCache.Remove(kvp.Key);
                Cache.AddImageToCache(kvp.Key, DateTime.Now, kvp.Value, clubImageCache);
            }
        }
    }

    /// <summary>
    /// Downloads one image unless its name is already cached and no forced update is set. Failed
    /// requests add nothing. spritesToCache.Add throws if two entries in one batch share a cache
    /// name.
    /// </summary>
    private IEnumerator FireOffImageRequest(KeyValuePair<string, string> kvp, Dictionary<string, Cache> clubImageCache, Dictionary<string, Sprite> spritesToCache)
    {
        bool imageIsCached = clubImageCache.ContainsKey(kvp.Value);

        if (!imageIsCached || forceClubImageUpdate)
        {
            WWW www = new WWW(kvp.Key);
            www.threadPriority = UnityEngine.ThreadPriority.High;
            yield return www;

            if (Helpers.WebRequestSuccessful(www))
            {
                var texture = www.texture;
                spritesToCache.Add(kvp.Value, Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)));
            }
        }
    }

    /// <summary>
    /// Sets imageToChange from the cache when the name is cached. Otherwise it hides the image,
    /// downloads it, and shows either the new sprite or a placeholder. A .gif URL or a null name
    /// goes straight to the placeholder. A successful download is added to the cache under
    /// imageName and sets saveImages.
    /// </summary>
    public IEnumerator LoadImage(string imageUrl, string imageName, Image imageToChange, Dictionary<string, Cache> imageCache, string saveFileName, string imageType)
    {
        if (imageUrl.EndsWith(".gif") || imageName == null)
        {
            LoadDefaultImage(imageType, imageToChange);
        }
        else
        {
            bool imageIsCached = imageCache.ContainsKey(imageName);
            bool refreshCache = imageIsCached && (imageCache[imageName].dateStored - DateTime.Now).TotalDays > 1;

            if (imageIsCached && !refreshCache)
            {
                imageToChange.sprite = imageCache[imageName].sprite;
            }
            else
            {
                imageToChange.enabled = false;
                WWW www = new WWW(imageUrl);
                yield return www;

                // The Image may be destroyed while the download runs, for example after a screen
                // change. Unity's overloaded null check catches that, and the coroutine stops
                // without touching the image.
                if (imageToChange == null)
                {
                    yield break;
                }

                if (!Helpers.WebRequestSuccessful(www))
                {
                    LoadDefaultImage(imageType, imageToChange);
                }
                else
                {
                    var texture = www.texture;
                    imageToChange.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                    imageToChange.enabled = true;

                    if (refreshCache)
                    {
                        Cache.UpdateImageCache(imageName, DateTime.Now, imageToChange.sprite, imageCache);
                    }

                    if (!imageCache.ContainsKey(imageName))
                    {
                        Cache.AddImageToCache(imageName, DateTime.Now, imageToChange.sprite, imageCache);
                    }

                    saveImages = true;
                }
            }
        }
    }

    /// <summary>
    /// Same logic as LoadImage for a batch of league-table images, handled one after another with a
    /// frame between them so the table fills gradually. If any target image is destroyed during its
    /// download, the remaining requests are abandoned.
    /// </summary>
    public IEnumerator GetLeagueTableImages(List<LeagueTablesScreen.LeagueImageRequest> imageRequests, Dictionary<string, Cache> imageCache, string saveFileName)
    {
        for (int i = 0; i < imageRequests.Count; i++)
        {
            string imageName = imageRequests[i].filename;
            string imageUrl = imageRequests[i].fileURL;
            UnityEngine.UI.Image imageToChange = imageRequests[i].image;

            if (imageUrl.EndsWith(".gif"))
            {
                LoadDefaultImage("https://img.example/images/logos/leagues/", imageToChange);
            }
            else
            {
                bool imageIsCached = imageCache.ContainsKey(imageName);
                bool refreshCache = imageIsCached && (imageCache[imageName].dateStored - DateTime.Now).TotalDays > 1;

                if (imageIsCached && !refreshCache)
                {
                    imageToChange.sprite = imageCache[imageName].sprite;
                }
                else
                {
                    imageToChange.enabled = false;

                    WWW www = new WWW(imageUrl);
                    yield return www;

                    if (imageToChange == null)
                    {
                        yield break;
                    }

                    if (!Helpers.WebRequestSuccessful(www))
                    {
                        LoadDefaultImage("https://img.example/images/logos/leagues/", imageToChange);
                    }
                    else
                    {
                        var texture = www.texture;
                        imageToChange.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                        imageToChange.enabled = true;

                        if (refreshCache)
                        {
                            Cache.UpdateImageCache(imageName, DateTime.Now, imageToChange.sprite, imageCache);
                        }

                        if (!imageCache.ContainsKey(imageName))
                        {
                            Cache.AddImageToCache(imageName, DateTime.Now, imageToChange.sprite, imageCache);
                        }
                    }
                }
            }

            yield return new WaitForEndOfFrame();
        }
    }

    #region Name Pack downloader

    /// <summary>
    /// Applies only section 12, the stadium section, of the bundled NamePack resource. Records are
    /// separated by char 2 and fields by char 3, and field 0 is the name-pack stadium ID, mapped
    /// through g_StadiumDataIDLookup; unknown IDs are ignored.
    /// </summary>
    public void LoadStadiumsFromNamePack()
    {
        TextAsset resp = Resources.Load("NamePack") as TextAsset;
        string str = resp.ToString();

        string[] arr = str.Split((char)1);
        // Without a stadium section, nothing happens.
        if (arr.Length > 12)
        {
            string[] sep1 = arr[12].Split((char)2);
            for (int i = 0; i < sep1.Length; i++)
            {
                string[] data = sep1[i].Split((char)3);
                if (g_StadiumDataIDLookup.ContainsKey(int.Parse(data[0])))
                {
                    int actualKey = g_StadiumDataIDLookup[int.Parse(data[0])];

                    if (g_StadiumData.ContainsKey(actualKey))
                    {
                        g_StadiumData[actualKey].LoadNamePack(data);
                    }
                }
            }
        }
    }

    /**
     * Processes the bundled name pack resource to load in appropriate match engine data.
     * WARNING: Requires a very specific set of NamePack files
     */
    public void LoadNamePackFromResources()
    {
        // Resets the pack identity to the bundled one before applying it, so CurrentNamePackID is
        // 16 even if a web pack was active.
        CurrentNamePackID = 16; // Our namepack 
        CurrentNamePackName = "Ultra World Pack";
        TextAsset resp = Resources.Load("NamePack-2017-10") as TextAsset;
        string str = resp.ToString();
        this.ProcessNamePackData(str);
    }

    /// <summary>
    /// Applies name-pack text to the loaded data. Sections are split by char 1: 0 players, 1 clubs,
    /// 2 leagues, 3 cups, 8 to 11 image URLs, 12 stadiums; records are split by char 2 and fields
    /// by char 3. Fewer than two sections aborts. A section with at most one record counts as
    /// empty, and placeholder names go on every entry of that kind instead. Player, club and
    /// stadium rows are matched through the ID lookups, leagues directly by ID, and cups through
    /// Constants.CUP_DATA_ID_MAP.
    /// </summary>
    public void ProcessNamePackData(string data)
    {
        string[] arr = data.Split((char)1);
        if (arr.Length < 2)
        {
            Debug.LogError("ERROR - Did not get enough sections of data");
            return;
        }
        else
        {
            // Image URLs are optional sections: a pack with 10 sections sets the player and club
            // URLs and leaves the league and cup ones unchanged.
            if (arr.Length > 8)
            {
                NamePackPlayerImageURL = arr[8];
            }
            if (arr.Length > 9)
            {
                NamePackClubImageURL = arr[9];
            }
            if (arr.Length > 10)
            {
                NamePackLeagueImageURL = arr[10];
            }
            if (arr.Length > 11)
            {
                NamePackCupImageURL = arr[11];
            }
        }

        string[] sep1 = arr[0].Split((char)2);
        // A single record, including an empty section, fails this test, so players get the name
        // Player plus their ID, such as Player 5012, and no photo.
        if (sep1.Length > 1)
        {
            for (int i = 0; i < sep1.Length; i++)
            {
                string[] fields = sep1[i].Split((char)3);
                if (g_playerDataIDLookup.ContainsKey(int.Parse(fields[0])))
                {
                    int actualKey = g_playerDataIDLookup[int.Parse(fields[0])];
                    if (g_PlayerData.ContainsKey(actualKey))
                    {
                        g_PlayerData[actualKey].LoadNamePack(fields);
                    }
                }
            }
        }
        else
        {
            foreach (int pid in g_PlayerData.Keys)
            {
                g_PlayerData[pid].Forename = "Player";
                g_PlayerData[pid].Surname = g_PlayerData[pid].PlayerDataID.ToString();
                g_PlayerData[pid].PhotoFileName = string.Empty;
            }
        }

        sep1 = arr[1].Split((char)2);
        if (sep1.Length > 1)
        {
            for (int i = 0; i < sep1.Length; i++)
            {
                string[] fields = sep1[i].Split((char)3);
                if (g_ClubDataIDLookup.ContainsKey(int.Parse(fields[0])))
                {
                    int actualKey = g_ClubDataIDLookup[int.Parse(fields[0])];
                    if (g_ClubData.ContainsKey(actualKey))
                    {
                        g_ClubData[actualKey].LoadNamePack(fields);
                    }
                }
            }
        }
        else
        {
            // Placeholder club names use the club ID, such as Club 57, and the logo is cleared.
            foreach (int cid in g_ClubData.Keys)
            {
                g_ClubData[cid].Name = "Club " + g_ClubData[cid].ClubDataID;
                g_ClubData[cid].LogoFilename = string.Empty;
            }
        }

        if (arr.Length > 2)
        {
            sep1 = arr[2].Split((char)2);
            if (sep1.Length > 1)
            {
                for (int i = 0; i < sep1.Length; i++)
                {
                    string[] fields = sep1[i].Split((char)3);
                    // League rows are keyed by the league ID itself, not through a lookup, and
                    // need more than one field.
                    if (fields.Length > 1 && g_LeagueData.ContainsKey(int.Parse(fields[0])))
                    {
                        g_LeagueData[int.Parse(fields[0])].LoadNamePack(fields);
                    }
                }
            }
            else
            {
                // Placeholder league name: the nationality, the translated word league and the
                // division number, with no photo.
                foreach (KeyValuePair<int, LeagueData> ld in g_LeagueData)
                {
                    string nationality = CountryData.GetNationality(ld.Value.AssociationID);
                    int key = ld.Key;
                    g_LeagueData[key].Name = nationality + " " + Translation.GetText("league") + " " + ld.Value.Division;
                    g_LeagueData[key].PhotoFilename = string.Empty;
                }
            }
        }

        // Stadium section, handled as in LoadStadiumsFromNamePack.
        if (arr.Length > 12)
        {
            sep1 = arr[12].Split((char)2);
            if (sep1.Length > 1)
            {
                for (int i = 0; i < sep1.Length; i++)
                {
                    string[] fields = sep1[i].Split((char)3);
                    if (g_StadiumDataIDLookup.ContainsKey(int.Parse(fields[0])))
                    {
                        int actualKey = g_StadiumDataIDLookup[int.Parse(fields[0])];
                        if (g_StadiumData.ContainsKey(actualKey))
                        {
                            g_StadiumData[actualKey].LoadNamePack(fields);
                        }
                    }
                }
            }
        }

        if (arr.Length > 3)
        {

            sep1 = arr[3].Split((char)2);
            if (sep1.Length > 1)
            {
                for (int i = 0; i < sep1.Length; i++)
                {
                    string[] fields = sep1[i].Split((char)3);

                    if (Constants.CUP_DATA_ID_MAP.ContainsKey(int.Parse(fields[0])))
                    {
                        CupTypeData cupData = Constants.CUP_DATA_ID_MAP[int.Parse(fields[0])];
                        string countryCode = cupData.id;
                        int rating = cupData.rating;

                        // Domestic cups are found by country code and rating index in g_CupData;
                        // continental cups parse the same id field as an integer competition ID.
                        switch (cupData.typeId)
                        {
                            case CupTypeID.DomesticCup:
                                g_CupData[countryCode][rating].LoadNamePack(fields);
                                break;
                            case CupTypeID.ContinentalCup:
                                g_continentalCompetitions[int.Parse(countryCode)].LoadNamePack(fields);
                                break;
                        }
                    }
                }
            }
            else
            {
                foreach (KeyValuePair<string, CupData[]> cd in g_CupData)
                {

                    string nationality = CountryData.getCountryDataFromCode(cd.Key).Nationality;

                    for (int i = 0; i < cd.Value.Length; i++)
                    {
                        if (cd.Value[i] != null)
                        {
                            // Index 0 is named with the nationality plus the translated cup; any
                            // other index gets the translated shield.
                            cd.Value[i].Name = (i == 0) ? nationality + " " + Translation.GetText("cup") : nationality + " " + Translation.GetText("shield");
                            cd.Value[i].LogoFilename = string.Empty;
                        }
                    }
                }

                foreach (KeyValuePair<int, ContinentalComp> cc in g_continentalCompetitions)
                {
                    int id = cc.Key;
                    // Competition 1 is called the continental shield and all others the
                    // continental cup.
                    cc.Value.name = id != 1
                                    ? Translation.GetText("continental") + " " + Translation.GetText("cup")
                                    : Translation.GetText("continental") + " " + Translation.GetText("shield");
                    cc.Value.LogoFilename = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// Replaces every name with a generic one and clears all images: Player plus ID, Club plus ID,
    /// League plus ID, and cups named by their index. Continental competitions are numbered from 1
    /// in dictionary enumeration order. The pack ID becomes -1 and the pack name the translated
    /// no-data-pack text.
    /// </summary>
    public void UnloadDataPack()
    {
        foreach (int pid in g_PlayerData.Keys)
        {
            g_PlayerData[pid].Forename = "Player";
            g_PlayerData[pid].Surname = g_PlayerData[pid].PlayerDataID.ToString();
            g_PlayerData[pid].PhotoFileName = string.Empty;
        }

        foreach (int cid in g_ClubData.Keys)
        {
            g_ClubData[cid].Name = "Club " + g_ClubData[cid].ClubDataID.ToString();
            g_ClubData[cid].LogoFilename = string.Empty;
        }

        foreach (int ldid in g_LeagueData.Keys)
        {
            g_LeagueData[ldid].Name = "League " + ldid;
            g_LeagueData[ldid].PhotoFilename = string.Empty;
        }

        foreach (KeyValuePair<string, CupData[]> cd in g_CupData)
        {
            string nationality = CountryData.getCountryDataFromCode(cd.Key).Nationality;

            for (int i = 0; i < cd.Value.Length; i++)
            {
                if (cd.Value[i] != null)
                {
                    cd.Value[i].Name = Translation.GetText("cup") + " " + i;
                    cd.Value[i].LogoFilename = string.Empty;
                }
            }
        }

        int contCompCount = 1;

        foreach (KeyValuePair<int, ContinentalComp> cc in g_continentalCompetitions)
        {
            cc.Value.name = Translation.GetText("continental") + " " + contCompCount;
            cc.Value.LogoFilename = string.Empty;
            contCompCount++;
        }

        CurrentNamePackName = Translation.GetText("no-data-pack");
        CurrentNamePackID = -1;
    }

    /// <summary>
    /// Applies a pack unless packID equals both the loaded pack and the server's pack. Pack 16
    /// comes from resources and any other pack from the web, which blocks the main thread. The
    /// choice is stored in preferences and sent to the server as CurrentNamePackID, and
    /// DatabaseNamePackID is updated to match without waiting for the reply. All modals close even
    /// when nothing changed.
    /// </summary>
    public void ChangeNamePack(int packID, string packName)
    {
        // With current 16, database 16 and packID 16 nothing loads. With current 16, database 20
        // and packID 16 the bundled pack is reloaded.
        if (packID != CurrentNamePackID || packID != DatabaseNamePackID)
        {
            if (packName != string.Empty)
            {
                PlayerPrefs.SetString("namepackname", packName);
            }

            if (packID == 16)
            {
                LoadNamePackFromResources();
            }
            else
            {
                LoadNamePackFromWeb(packID, packName);
            }

            PlayerPrefs.SetInt("hasdatapackchanged", 1);
            PlayerPrefs.SetInt("selectednamepackid", packID);


            // send an ajax request to the server
            AjaxRequest ar = gameObject.AddComponent<AjaxRequest>();
            Dictionary<string, string> formData = new Dictionary<string, string>();
            formData.Add("action", "setdatapack");
            formData.Add("custid", PlayerPrefs.GetString("prefservercid"));
            // Sent after loading, so the server receives the pack that was actually applied.
            formData.Add("datapackid", CurrentNamePackID.ToString());
            this.DatabaseNamePackID = CurrentNamePackID;
            ar.Post(formData, (WWW response) => { return; });
        }

        ModalController.Instance().CloseAllModals();
    }

    public void LoadNamePackFromWeb(int packID, string packName)
    {
        string url = "http://www.namepacks.example/sp-name-pack-download.php?packid=" + packID;
        using (System.Net.WebClient client = new System.Net.WebClient())
        {
            string output = client.DownloadString(url);
            var N = JSON.Parse(output);
            string fileURL = ((string)N["filename"]).Replace("//", "http://");
            client.Encoding = Encoding.UTF8;

            string resp = client.DownloadString(fileURL);

            this.ProcessNamePackData(resp);
            CurrentNamePackID = packID;
            if (packName != string.Empty)
            {
                CurrentNamePackName = packName;
            }
        }
    }
    #endregion

    #region Populate static data
    /// <summary>
    /// Resets the collections that PopulateStaticData fills, plus the next player ID and the last
    /// club index. Country data and continental competitions are not reset here.
    /// </summary>
    private void ClearStaticData()
    {
        g_continental_seasonlog = new List<ContinentalSeasonLogDictionary>();
        g_CupData = new Dictionary<string, CupData[]>();
        g_LeagueData = new Dictionary<int, LeagueData>();
        g_ClubDataLastClubIndex = 0;
        g_ClubData = new Dictionary<int, Club>();
        g_ClubDataIDLookup = new Dictionary<int, int>();
        g_clubdata_transferlist = new Dictionary<int, ListInt>();
        g_StadiumData = new Dictionary<int, StadiumData>();
        g_StadiumDataIDLookup = new Dictionary<int, int>();
        g_ManagerData = new Dictionary<int, ManagerData>();
        g_PlayerData = new Dictionary<int, PlayerData>();
        g_playerDataIDLookup = new Dictionary<int, int>();
        g_PlayerData_NextPlayerID = 0;
        g_ClubPlayer = new Dictionary<int, ClubPlayer>();
        g_playerclub = new Dictionary<int, int>();
    }

    /// <summary>
    /// Parses the static data resource. The file name comes from the argument, else from the most
    /// recent save, else the default file. Chunks are split by char 1, records by char 2 and fields
    /// by char 3. Chunk order: 0 countries, 1 leagues, 2 clubs, 3 stadiums, 4 players, 5 player
    /// clubs, 7 rivals, 8 managers, 9 attributes, 10 continental competitions, 11 their clubs, 12
    /// their final stadiums, 13 cups. Clubs and players must be read before rivals, attributes and
    /// player clubs, which check that both exist.
    /// </summary>
    private void PopulateStaticData(string LoadedDataFilename = null)
    {
        string dataPackFilename = LoadedDataFilename;

        if (LoadedDataFilename == null)
        {
            dataPackFilename = Save.getMostRecentSavesDataPackFilename();

            if (dataPackFilename == null)
            {
                dataPackFilename = "DataFile-2017-10";
            }
        }

        // Loads all the static data from a static data file provided as a resource
        TextAsset resp = Resources.Load(dataPackFilename) as TextAsset;
        string str = resp.ToString();

        // Seperate into chunks
        string[] dataChunks = str.Split((char)1);


        // CountryData
        string[] arr = dataChunks[0].Split((char)2);
        string[] sep1;
        for (int i = 0; i < arr.Length; i++)
        {
            sep1 = arr[i].Split((char)3);
            // Country records are keyed by field 0, and a repeated ID replaces the earlier record.
            g_CountryData[int.Parse(sep1[0])] = new CountryData(sep1);
        }

        // Continental Competitions Data
        arr = dataChunks[10].Split((char)2);
        for (int i = 0; i < arr.Length; i++)
        {
            sep1 = arr[i].Split((char)3);
            int compid = int.Parse(sep1[0]);

            // Recreating the competition means a repeated ID replaces the earlier definition,
            // together with its clubs and associations.
            if (g_continentalCompetitions.ContainsKey(compid))
            {
                g_continentalCompetitions[compid] = new ContinentalComp();
            }
            else
            {
                g_continentalCompetitions.Add(compid, new ContinentalComp());
            }

            g_continentalCompetitions[compid].competitionid = compid;

            // Real names are used only when a name pack is active; otherwise the name is
            // Continental plus the ID.
            if (PlayerPrefs.GetInt("hasdatapackchanged") == 1)
            {
                g_continentalCompetitions[compid].name = sep1[1];
            }
            else
            {
                g_continentalCompetitions[compid].name = "Continental " + compid;
            }

            g_continentalCompetitions[compid].numclubs = int.Parse(sep1[2]);
            g_continentalCompetitions[compid].numgroups = int.Parse(sep1[3]);
            g_continentalCompetitions[compid].LogoFilename = sep1[4];

            // Start months are chosen by comparing the raw id text.
            // ReInitialiseContinentalCompetitions restarts each competition in the month before
            // its startmonth, and other IDs keep their default.
            if (sep1[0] == "2")
            {
                g_continentalCompetitions[compid].startmonth = 5;
            }
            else if (sep1[0] == "3")
            {
                g_continentalCompetitions[compid].startmonth = 4;
            }

            // hack in the new cup names for china build
            if (this.IsChinaBuild && compid == 3 && Translation.chineseBuildContiCupNames.ContainsKey(0))
            {
                g_continentalCompetitions[compid].name = Translation.chineseBuildContiCupNames[0];
            }

            // Continent IDs per competition are fixed here. ReInitialiseContinentalCompetitions
            // takes the first one added as the competition's main continent.
            switch (compid)
            {
                case 0:
                    g_continentalCompetitions[compid].continents.Add(1);
                    break;

                case 1:
                    g_continentalCompetitions[compid].continents.Add(1);
                    break;

                case 2:
                    g_continentalCompetitions[compid].continents.Add(3);
                    g_continentalCompetitions[compid].continents.Add(2);
                    break;

                case 3:
                    g_continentalCompetitions[compid].continents.Add(4);
                    g_continentalCompetitions[compid].continents.Add(6);
                    break;
            }

            // From field 5 on, fields come in pairs of association ID and minimum team count, read
            // until the fields run out; an odd trailing field makes the pair read fail. For
            // competition 1, one is taken off each minimum, never going below 0: pairs 7,3 and 9,1
            // give association 7 with 2 and association 9 with 0.
            int currentindex = 5;

            while (true)
            {
                if (sep1.Length > currentindex && sep1[currentindex] != null)
                {
                    int iterassoc = int.Parse(sep1[currentindex]);
                    ContinentalCompAssocInfo cc = new ContinentalCompAssocInfo();
                    cc.associd = iterassoc;

                    if (compid == 1)
                    {
                        cc.minteams = Math.Max(int.Parse(sep1[currentindex + 1]) - 1, 0);
                    }
                    else
                    {
                        cc.minteams = int.Parse(sep1[currentindex + 1]);
                    }

                    g_continentalCompetitions[compid].associations.Add(cc);
                    currentindex += 2;
                }
                else
                {
                    break;
                }
            }

            // One season-log entry is appended per competition record, in file order.
            g_continental_seasonlog.Add(new ContinentalSeasonLogDictionary());
        }

        // Cont comps clubs
        arr = dataChunks[11].Split((char)2);
        // Default entrants: field 0 is the competition and field 1 a club ID.
        for (int i = arr.Length, j = 0; j < i; j++)
        {
            sep1 = arr[j].Split((char)3);
            int compid = int.Parse(sep1[0]);

            if (g_continentalCompetitions[compid] != null)
            {
                g_continentalCompetitions[compid].clubs.Add(int.Parse(sep1[1]));
            }
            else
            {
                Debug.LogError("ERROR - populateStaticData() - continental cup " + sep1[0] + " was undefined when trying to add a default entrant");
            }
        }

        // Cont comps finals stadiums
        arr = dataChunks[12].Split((char)2);
        for (int i = 0; i < arr.Length; i++)
        {
            sep1 = arr[i].Split((char)3);
            int compid = int.Parse(sep1[0]);

            if (g_continentalCompetitions[compid] != null)
            {
                g_continentalCompetitions[compid].stadiums.Add(int.Parse(sep1[1]));
            }
            else
            {
                Debug.LogError("ERROR - populateStaticData() - continental cup " + sep1[0] + " was undefined when trying to add a cup final stadium for it");
            }
        }

        // CupData
        arr = dataChunks[13].Split((char)2);
        for (int i = 0; i < arr.Length; i++)
        {
            sep1 = arr[i].Split((char)3);
            string countryCode = sep1[0];
            string int1 = sep1[1];
            string int2 = sep1[2];

            // The first record for a country creates a two-slot array and fills slot 0. Any later
            // record for that country fills slot 1, so a third record would overwrite the second.
            if (!g_CupData.ContainsKey(countryCode))
            {
                g_CupData.Add(countryCode, new CupData[2]);
                g_CupData[countryCode][0] = new CupData();
                g_CupData[countryCode][0].Name = string.Empty;
                g_CupData[countryCode][0].LogoFilename = string.Empty;
            }
            else
            {
                g_CupData[countryCode][1] = new CupData();
                g_CupData[countryCode][1].Name = string.Empty;
                g_CupData[countryCode][1].LogoFilename = string.Empty;
            }

            // hack in the new cup names for china build
            if(this.IsChinaBuild && countryCode == "CHN" && Translation.chineseBuildCupNames.ContainsKey(0))
            {
                g_CupData[countryCode][0].Name = Translation.chineseBuildCupNames[0];
            }
        }

        // Leagues
        arr = dataChunks[1].Split((char)2);

        // League records come in groups of five: the header, two integer lists split by char 3,
        // and two further records that are not read here.
        for (int i = 0; i < arr.Length; i += 5)
        {
            sep1 = arr[i].Split((char)3);
            string[] int1 = arr[i + 1].Split((char)3);
            string[] int2 = arr[i + 2].Split((char)3);

            int[] a1 = new int[int1.Length];
            for (int j = 0; j < int1.Length; j++)
            {
                a1[j] = int.Parse(int1[j]);
            }

            int[] a2 = new int[int2.Length];
            for (int j = 0; j < int2.Length; j++)
            {
                a2[j] = int.Parse(int2[j]);
            }
            if (Application.identifier == "com.jallevik.sm2018")
            {
                // don't include the only lower CLUB division in this china build - to make season end better
                if (sep1[0] != "197")
                {
                    g_LeagueData[int.Parse(sep1[0])] = new LeagueData(sep1, a1, a2);
                }
            }
            else
            {
                g_LeagueData[int.Parse(sep1[0])] = new LeagueData(sep1, a1, a2);
            }

        }

        // ClubData
        arr = dataChunks[2].Split((char)2);
        for (int i = 0; i < arr.Length; i++)
        {
            sep1 = arr[i].Split((char)3);
            int clubID = int.Parse(sep1[0]);

            if (clubID > g_ClubDataLastClubIndex)
            {
                g_ClubDataLastClubIndex = clubID;
            }

            g_ClubData[clubID] = new Club(sep1);
            // Field 18 is the name-pack club ID, and every club also gets an empty transfer list.
            g_ClubDataIDLookup[int.Parse(sep1[18])] = clubID;
            if (!g_clubdata_transferlist.ContainsKey(clubID))
            {
                g_clubdata_transferlist.Add(int.Parse(sep1[0]), new ListInt());
            }
        }

        arr = dataChunks[3].Split((char)2);
        for (int i = 0; i < arr.Length; i++)
        {
            sep1 = arr[i].Split((char)3);
            g_StadiumData[int.Parse(sep1[0])] = new StadiumData(sep1);
            g_StadiumDataIDLookup[int.Parse(sep1[7])] = int.Parse(sep1[0]);
        }

        // ManagerData
        arr = dataChunks[8].Split((char)2);

        for (int i = 0; i < arr.Length; i++)
        {
            sep1 = arr[i].Split((char)3);

            // Only managers flagged 1 in field 7 are kept.
            if (sep1[7] == "1")
            {
                g_ManagerData[int.Parse(sep1[0])] = new ManagerData(sep1);
            }
        }

        // Player Data
        arr = dataChunks[4].Split((char)2);

        for (int i = 0; i < arr.Length; i++)
        {
            sep1 = arr[i].Split((char)3);
            int playerID = int.Parse(sep1[0]);

            // Records with an ID of 0 or below are skipped. Field 16 is the name-pack player ID
            // used by the lookup.
            if (playerID > 0)
            {
                g_PlayerData[playerID] = new PlayerData(sep1);

                if (sep1.Length >= 15)
                {
                    g_playerDataIDLookup[int.Parse(sep1[16])] = playerID;
                }
            }
        }

        // Player Attributes
        arr = dataChunks[9].Split((char)2);

        for (int i = 0; i < arr.Length; i++)
        {
            sep1 = arr[i].Split((char)3);
            int playerID = int.Parse(sep1[0]);

            //if attribute data exists in datapack and a playerID exists with an unhashed (savefiles/original DataFile) playerID
            if (g_PlayerData.ContainsKey(playerID))
            {
                //and assign the attributes 
                g_PlayerData[playerID].SetAttributeData(sep1);
            }
        }

        // Tomorrow's fresh players ID
        g_PlayerData_NextPlayerID = int.Parse(arr[arr.Length - 1].Split((char)3)[0]) + 1;

        // Rivalry Data
        arr = dataChunks[7].Split((char)2);

        for (int i = 0; i < arr.Length; i++)
        {
            string[] dataEntry = arr[i].Split((char)3);
            int clubID = int.Parse(dataEntry[0]);
            int rivalID = int.Parse(dataEntry[1]);

            // Rivalries are symmetric: each record adds both clubs to each other's list, so a pair
            // listed twice appears twice.
            if (Club.Exists(clubID) && Club.Exists(rivalID))
            {
                g_ClubData[clubID].Rivals.Add(rivalID);
                g_ClubData[rivalID].Rivals.Add(clubID);
            }
        }

        // Player Clubs
        arr = dataChunks[5].Split((char)2);
        // First pass: every player goes into the squad of the club in field 1, and both club maps
        // point there.
        for (int i = 0; i < arr.Length; i++)
        {
            sep1 = arr[i].Split((char)3);
            int playerid = int.Parse(sep1[0]);
            int clubid = int.Parse(sep1[1]);

            if (PlayerData.PlayerExists(playerid) && Club.Exists(clubid))
            {
                if (!g_ClubPlayer.ContainsKey(clubid))
                {
                    g_ClubPlayer.Add(clubid, new ClubPlayer());
                }

                ClubPlayer.AddPlayer(clubid, playerid, DateTime.MinValue);
                g_playerclub[playerid] = clubid;
                g_playerclub_int[playerid] = clubid;
            }
        }

        // Second pass: a non-zero field 2 is a loan club. The player is moved from the parent
        // squad to the loan squad, g_playerclub points at the loan club, g_playerclub_int keeps
        // the parent, and a history entry dated DateTime.MinValue records the move.
        for (int i = 0; i < arr.Length; i++)
        {
            sep1 = arr[i].Split((char)3);
            int playerid = int.Parse(sep1[0]);
            int clubid = int.Parse(sep1[1]);

            if (PlayerData.PlayerExists(playerid) && Club.Exists(clubid) && sep1.Count<string>() >= 3)
            {
                int onLoanClub = int.Parse(sep1[2]);

                if (onLoanClub != 0 && Club.Exists(clubid) && Club.Exists(onLoanClub))
                {
                    int clubidto = clubid;
                    Transfers.addTransferToHistory(playerid, onLoanClub, clubidto, -1, DateTime.MinValue);
                    g_playerclub[playerid] = onLoanClub;
                    ClubPlayer.RemovePlayer(clubidto, playerid);
                    ClubPlayer.AddPlayer(onLoanClub, playerid, DateTime.MinValue);
                }
            }
        }
    }

    /// <summary>
    /// Reloads only the manager chunk of the default data file and overwrites those keys in
    /// g_ManagerData; other managers are left as they are.
    /// </summary>
    public void PopulateManagerDataAfterLoad()
    {
        TextAsset resp = Resources.Load("DataFile-2017-10") as TextAsset;
        string str = resp.ToString();

        string[] dataChunks = str.Split((char)1);

        // ManagerData
        string[] arr = dataChunks[8].Split((char)2);

        for (int i = 0; i < arr.Length; i++)
        {
            string[] sep1 = arr[i].Split((char)3);

            if (sep1[7] == "1")
            {
                g_ManagerData[int.Parse(sep1[0])] = new ManagerData(sep1);
            }
        }
    }
    #endregion

    #region Trophies
    /// <summary>
    /// Ensures a trophy entry exists for every league of the managed club's association, each cup
    /// of its country and every continental competition. League entries carry their honours; cup
    /// and continental entries start empty. Entries are keyed by name and never replaced, so two
    /// competitions with the same name share one entry.
    /// </summary>
    public void AddTrophies()
    {
        foreach (int ldid in instance.g_LeagueData.Keys)
        {
            if (instance.g_LeagueData[ldid].AssociationID == GetCurrentUserClub(instance.g_currUser).AssociationID)
            {
                LeagueData d = instance.g_LeagueData[ldid];
                List<int> seasons = new List<int>();
                List<int> years = new List<int>();
                // Honours values go into seasons and their keys into years, in the same order, so
                // position i of both lists describes one honour.
                foreach (int key in d.Honours.Keys)
                {
                    seasons.Add(d.Honours[key]);
                    years.Add(key);
                }

                if (!g_trophies.ContainsKey(d.Name))
                {
                    g_trophies[d.Name] = new Trophy(seasons, years, d.Name, "League - " + ldid);
                }
            }
        }

        for (int i = 0; i < g_CupData[CountryData.GetCode(GetCurrentUserClub(instance.g_currUser).AssociationID)].Length; i++)
        {
            if (g_CupData[CountryData.GetCode(GetCurrentUserClub(instance.g_currUser).AssociationID)][i] != null)
            {
                CupData d = g_CupData[CountryData.GetCode(GetCurrentUserClub(instance.g_currUser).AssociationID)][i];
                string cup = string.Empty;

                if (i == 2)
                {
                    cup = "CommunityShield";
                }
                else if (i == 3)
                {
                    cup = "EuroSuperCup";
                }
                else
                {
                    cup = CountryData.GetCode(GetCurrentUserClub(instance.g_currUser).AssociationID) + " - " + i;
                }

                if (!g_trophies.ContainsKey(d.Name))
                {
                    g_trophies[d.Name] = new Trophy(new List<int>(), new List<int>(), d.Name, cup);
                }
            }
        }

        foreach (ContinentalComp d in Game.instance.g_continentalCompetitions.Values)
        {
            if (!g_trophies.ContainsKey(d.name))
            {
                g_trophies[d.name] = new Trophy(new List<int>(), new List<int>(), d.name, "Cont - " + d.competitionid);
            }
        }
    }
    #endregion

    #region Job stuff
    /// <summary>
    /// Runs at 06:00 in Continue and returns true when it has shown a modal, which stops the time
    /// loop. While debug processing runs it never sacks and never offers jobs.
    /// </summary>
    public bool checkedManagerSackng()
    {
        if (DEBUG_TOOLS_PROCESSING)
        {
            return false;
        }

        int currentClubID = this.ManagedClub[g_currUser].ClubID;
        // One chance in 60 per call: true only when GetRand() % 60 is 0.
        int chance = instance.Random.GetRand() % 60;

        // Sacking needs board confidence below 10 after more than 8 games at the current club, and
        // the sacked state is saved to the current slot immediately.
        if (instance.ManagedProfile.CalculateBoardConfidence() < 10d && instance.ManagedProfile.GetGamesPlayedCurrentClub() > 8)
        {
            this.ManagedClub[g_currUser].sacked = true;
            ModalController.Instance().showSackedJobOffersModal();
            Save.SaveData(Save.currentSlot, true);
            return true;
        }
        else if (instance.ManagedProfile.GetGamesPlayedCurrentClub() > 25 && chance == 0
                 && instance.ManagedProfile.CalculateCurrentClubManagerRep() > Club.GetAverageRating(this.ManagedClub[g_currUser].ClubID))
        {
            // A job offer needs more than 25 games at the club, the 1-in-60 roll, and a manager
            // reputation above the club's average rating.
            ModalController.Instance().showJobOffersModal();
            return true;
        }

        return false;
    }
    #endregion

    #region Main Continue()
    /// <summary>
    ///   << Definition of Continue >>
    /// Busts the player out of standing still waiting, you should only call Continue after interacting
    /// with something, used following a hover of the day/date in the top bar, or after resizing the screen
    /// or when simulating through time 
    /// This function sets off events for every hour of the day, for every instance 
    /// continues on, test on match day, 11am, 1am and is processing games for other leagues
    /// </summary>
    /// <returns>The continue.</returns>
    public IEnumerator Continue()
    {
        // Advances CurrentDate one hour per pass and runs the work due at that hour. It stops when
        // some step sets stopLooping, when timeLocked is set, or after 71 hours. hourOfDay is
        // tracked separately from CurrentDate and drives the switch below, and matches are
        // processed on fixture hours. After the loop, on the main thread, it refreshes the top
        // bar, saves if requested, changes screen and shows the tutorial, level-up or rate-app
        // prompts.
        yield return CielaSpike.Ninja.JumpToUnity;
        bool stopLooping = false;
        bool stopLooping2 = false;
        int counter = 0;
        // Starts from the clock's hour and is advanced alongside it; the matchday step below can
        // push it two further.
        int hourOfDay = CurrentDate.Hour;
        nextScreen = -1;
        cup = null;
        competition = null;
        int assocId = this.ManagedClub[0].AssociationID;
        DateTime seasonStartDate = Association.GetSeasonStartDate(assocId, Association.GetCurrentSeasonID(assocId));

        do
        {
            // The counter reaches 72 on the 72nd pass before any work is done, so one Continue
            // processes at most 71 hours.
            if (++counter == 72) // maximum continue press time
            {
                stopLooping = true;
                break;
            }

            if (!timeLocked)
            {
                CurrentDate = CurrentDate.AddHours(1);
                AppInterface.UpdateSpinnerDate(CurrentDate);
                // Wraps 23 back to 0 in step with the clock.
                if (hourOfDay == 23)
                {
                    hourOfDay = 0;
                }
                else
                {
                    hourOfDay++;
                }
            }

            bool processMatchDay = false;

            // Matches are processed only on the hours listed in CONST_FIXTURE_HOURS, or on every
            // pass while time is locked.
            if (Array.IndexOf(Constants.CONST_FIXTURE_HOURS, hourOfDay) != -1 || timeLocked)
            {
                processMatchDay = true;
            }

            yield return CielaSpike.Ninja.JumpToUnity;

            // Short-circuit: Matchday.Process runs only on match hours, and its result decides
            // whether the loop stops.
            stopLooping = processMatchDay && Matchday.Process();

            if (stopLooping)
            {
                // So we can view the lineup we have to set the matchflowpos back to zero.
                if (g_matchday_flowpos == 0)
                {
                    // Flow position 0 opens screen 4 and moves to 1, so the lineup can be viewed.
                    nextScreen = 4;
                    g_matchday_flowpos += 1;
                }

                if (g_matchday_flowpos == 13)
                {
                    nextScreen = 4;  // Match day
                    g_matchday_flowpos = 0;
                }

                if (g_matchday_flowpos == 12)
                {
                    hourOfDay += 2;
                }
            }

            // __ Processing hour by hour __
            sendScheduledMessages();

            // The special-offer check runs at hour 0 on the 1st and the 15th. CanHaveSpecialOffer
            // returns false, so the modal is not shown.
            if (CurrentDate.Day == 1 || CurrentDate.Day == 15)
            {
                if (hourOfDay == 0 && CanHaveSpecialOffer())
                {
                    ModalController.Instance().showLimitedTimeOffer(GetSpecialOfferDate());
                }
            }

            yield return CielaSpike.Ninja.JumpToUnity;

            // If the cup draw screen (36) is showing, it is created if needed, and a pending
            // continental draw on it is finished.
            if (UI.GetInstance().g_currentscreen == 36)
            {
                UI.GetInstance().CheckForAndCreateScreenIfNeeded(36);

                if (UI.GetInstance().cupDrawScreen.compid != -1)
                {
                    UI.GetInstance().cupDrawScreen.finishContinentalDraw();
                }
            }

            switch (hourOfDay)
            {
                // Midnight. Ratings are recalculated daily. On the 1st of the month, seasons roll
                // over, the inbox is cleaned and, between 28 days after the start and the last
                // league date, the monthly awards run. On the day after the managed country's last
                // match, the season awards are given and the monthly ones cleared.
                case 0:

                    yield return CielaSpike.Ninja.JumpToUnity;
                    UI.GetInstance().UpdateLoadingSpinnerText();
                    yield return CielaSpike.Ninja.JumpBack;
                    Helpers.ClearPlayerRatingCache();
                    Player.ProcessRatingChanges();

                    int ownClubID = this.ManagedClub[g_currUser].ClubID;
                    int division = Club.GetDivision(ownClubID);
                    DateTime endDate = Game.instance.g_season.Schedule.GetLastMatchDateForCountry(Club.GetAssociationID(ownClubID));
                    // 2,419,200 seconds is 28 days, so monthly awards only start in the second
                    // month of the career.
                    DateTime startDateForAwards = StartDate.AddSeconds(2419200);

                    if (CurrentDate.Day == 1)
                    {
                        yield return CielaSpike.Ninja.JumpToUnity;

                        BringSeasonsUpToDate();

                        yield return CielaSpike.Ninja.JumpBack;

                        yield return CielaSpike.Ninja.JumpToUnity;

                        Messages.CleanupInbox();

                        yield return CielaSpike.Ninja.JumpBack;

                        if (CurrentDate > startDateForAwards && CurrentDate <= endDate)
                        {
                            managerOfTheMonth();
                            TeamOfTheMonth();
                            BestPlayerOfTheMonth();
                        }
                    }

                    if (CurrentDate.Date == endDate.Date.AddDays(1))
                    {
                        calculateGoldenAwards();
                        resetAwards();
                    }

                    break;

                // 01:00 on Saturdays: a new weekly balance sheet is opened, wages and running
                // costs are charged, and then income is added.
                case 1:

                    if (CurrentDate.DayOfWeek == (DayOfWeek)DayOfWeek.Saturday)
                    {
                        this.ManagedClub[g_currUser].BalanceSheet.Add(new BalanceSheet());
                        this.ManagedClub[g_currUser].CurrentBalanceSheet = this.ManagedClub[g_currUser].BalanceSheet.Count - 1;
                        int wages = Club.GetWages(this.ManagedClub[g_currUser].ClubID);

                        this.ManagedClub[g_currUser].BalanceSheet[this.ManagedClub[g_currUser].CurrentBalanceSheet].PlayerWages += wages;
                        double percIncrease = 0;
                        // 0 to 2 per cent extra on every cost line this week.
                        percIncrease = (Game.instance.Random.GetRand() % 3) * 0.01;
                        float staffWagesBoost = Facilities.GetFacilityBoost(62);
                        float adminBoost = Facilities.GetFacilityBoost(64);
                        // Costs are fractions of wages plus the extra. With wages 100000, an extra
                        // of 0.01 and boosts of 1: staff 3000, training 2000, youth 3000,
                        // administration 1500 and overheads 1300, so the balance drops by 110800.
                        this.ManagedClub[g_currUser].BalanceSheet[this.ManagedClub[g_currUser].CurrentBalanceSheet].StaffWages += wages * (0.02 + percIncrease) * staffWagesBoost * adminBoost;
                        this.ManagedClub[g_currUser].BalanceSheet[this.ManagedClub[g_currUser].CurrentBalanceSheet].TrainingGround += wages * (0.01 + percIncrease);
                        this.ManagedClub[g_currUser].BalanceSheet[this.ManagedClub[g_currUser].CurrentBalanceSheet].YouthAcademy += wages * (0.02 + percIncrease);
                        this.ManagedClub[g_currUser].BalanceSheet[this.ManagedClub[g_currUser].CurrentBalanceSheet].Administration += wages * (0.005 + percIncrease) * staffWagesBoost * adminBoost;
                        this.ManagedClub[g_currUser].BalanceSheet[this.ManagedClub[g_currUser].CurrentBalanceSheet].Overheads += wages * (0.003 + percIncrease) * staffWagesBoost * adminBoost;
                        this.ManagedClub[g_currUser].Balance -=
                            wages + this.ManagedClub[g_currUser].BalanceSheet[this.ManagedClub[g_currUser].CurrentBalanceSheet].StaffWages
                            + this.ManagedClub[g_currUser].BalanceSheet[this.ManagedClub[g_currUser].CurrentBalanceSheet].TrainingGround
                            + this.ManagedClub[g_currUser].BalanceSheet[this.ManagedClub[g_currUser].CurrentBalanceSheet].YouthAcademy
                            + this.ManagedClub[g_currUser].BalanceSheet[this.ManagedClub[g_currUser].CurrentBalanceSheet].Administration
                            + this.ManagedClub[g_currUser].BalanceSheet[this.ManagedClub[g_currUser].CurrentBalanceSheet].Overheads;

                        // Check if it is a match day
                        if (GetNextFixture(this.ManagedClub[g_currUser].ClubID) == null)
                        {
                            // Taken when GetNextFixture finds no fixture for the club at or after
                            // the current date. The income factor varies by -2 to +2 per cent.
                            // With attendance 20000, ticket price 30 and no variation: tickets
                            // 30000, sponsor 180000 and merchandise 90000, plus TV money.
                            int attendance = Club.GetAttendance(this.ManagedClub[g_currUser].ClubID, this.CurrentDate);
                            percIncrease = -0.02;
                            percIncrease += (Game.instance.Random.GetRand() % 5) * 0.01;
                            //ticketIncome                            
                            double ticketIncome = attendance * this.ManagedClub[g_currUser].TicketPrice * (0.05 + percIncrease);

                            double tvMoney = this.ManagedClub[g_currUser].TvMoney;
                            double sponsor = attendance * this.ManagedClub[g_currUser].TicketPrice * (0.3 + percIncrease);
                            double merchandiseIncome = attendance * this.ManagedClub[g_currUser].TicketPrice * (0.15 + percIncrease);

                            this.ManagedClub[g_currUser].BalanceSheet[this.ManagedClub[g_currUser].CurrentBalanceSheet].SeasonTicketReceipts += ticketIncome;
                            this.ManagedClub[g_currUser].BalanceSheet[this.ManagedClub[g_currUser].CurrentBalanceSheet].TVRevenue += tvMoney;
                            this.ManagedClub[g_currUser].BalanceSheet[this.ManagedClub[g_currUser].CurrentBalanceSheet].Sponsor += sponsor;
                            this.ManagedClub[g_currUser].BalanceSheet[this.ManagedClub[g_currUser].CurrentBalanceSheet].Merchandise += merchandiseIncome;
                            double amount = ticketIncome + tvMoney + sponsor + merchandiseIncome;
                            this.ManagedClub[g_currUser].Balance += amount;
                        }
                        else
                        {
                            // Taken when the club still has a fixture ahead: merchandise at half
                            // rate scaled by a stadium facility boost, sponsorship at half rate,
                            // and box income only once the boxes facility gives a boost.
                            int attendance = Club.GetAttendance(this.ManagedClub[g_currUser].ClubID, this.CurrentDate);
                            percIncrease = -0.02;
                            percIncrease += (Game.instance.Random.GetRand() % 5) * 0.01;

                            float stadiumBoost = Facilities.GetFacilityBoost(55);
                            float boxesBoost = Facilities.GetFacilityBoost(57);

                            //check the boxes are built before allowing money
                            if (boxesBoost == 1)
                            {
                                boxesBoost = 0;
                            }

                            double merchandiseIncome = attendance * this.ManagedClub[g_currUser].TicketPrice * (0.15 + percIncrease) * 0.5 * stadiumBoost;
                            double otherIncome = attendance * this.ManagedClub[g_currUser].TicketPrice * (0.06 + percIncrease) * boxesBoost;
                            double friendlySponsor = attendance * this.ManagedClub[g_currUser].TicketPrice * (0.3 + percIncrease) * 0.5;

                            this.ManagedClub[g_currUser].BalanceSheet[this.ManagedClub[g_currUser].CurrentBalanceSheet].Merchandise += merchandiseIncome;
                            this.ManagedClub[g_currUser].BalanceSheet[this.ManagedClub[g_currUser].CurrentBalanceSheet].Sponsor += friendlySponsor;
                            this.ManagedClub[g_currUser].BalanceSheet[this.ManagedClub[g_currUser].CurrentBalanceSheet].OtherIncome += otherIncome;

                            double amount = friendlySponsor + otherIncome + merchandiseIncome;
                            this.ManagedClub[g_currUser].Balance += amount;
                        }
                    }

                    break;

                case 6:
                    // 06:00: confidence is recalculated on the 14th, or whenever results
                    // confidence has reached 0, but only after more than 8 games this season at
                    // the current club.
                    if (CurrentDate.Day == 14 || instance.ManagedProfile.resultsConfidence <= 0)
                    {
                        if (ManagedProfile.CareerHistory[this.ManagedClub[g_currUser].ClubID].seasonHistory[instance.g_season.SeasonID].gamesPlayed > 8)
                        {
                            ManagedProfile.UpdateAllConfidence();
                        }
                    }

                    // The result replaces any earlier stop decision made in this pass.
                    stopLooping = checkedManagerSackng();

                    if (stopLooping)
                    {
                        nextScreen = 4;
                    }

                    break;

                case 7:
                    //for players to go to injury from the training
                    if (CurrentDate.Day == 1)
                    {
                        // 07:00: morale is processed on the 1st, and Player.Process runs every
                        // day, stopping the loop when it returns true.
                        Player.ProcessMorale();
                    }
                    stopLooping = Player.Process();

                    if (stopLooping)
                    {
                        nextScreen = 4;
                    } // injurys

                    break;

                case 8:
                    stopLooping = Scouting.Process();
                    // Physio runs even when scouting has already asked to stop, and either one
                    // stops the loop.
                    stopLooping = Physio.Process() || stopLooping;

                    if (stopLooping)
                    {
                        nextScreen = 4;
                    }

                    break;

                case 9:

                    // 09:00: transfers and staff transfers are processed with the squad check
                    // between them, and either result stops the loop.
                    stopLooping = Transfers.Process();

                    // Refills the managed squad with generated players when keepers or numbers run
                    // short.
                    SquadHealthCheck();

                    stopLooping2 = Staff.ProcessTransfers();

                    if (stopLooping || stopLooping2)
                    {
                        nextScreen = 4;
                    } // transfer

                    break;

                case 10:

                    YouthAcademy.Process();
                    Training.Process();

                    // 10:00, on days 1 to 28 up to the last league date: expected games are
                    // computed when missing or on the 20th, and morale is processed for a rotating
                    // slice of the squad.
                    if (CurrentDate.Day <= 28
                        && CurrentDate <= Game.instance.g_season.Schedule.GetLastMatchDateForCountry(this.ManagedClub[0].AssociationID))
                    {
                        //only calculate the expected games for the following season (if we don't have any existing values for it)
                        if (Game.instance.g_playersExpectedGames == null || Game.instance.CurrentDate.Day == 20)
                        {
                            Club.CalculateExpectedNumGames(this.ManagedClub[0].ClubID);
                        }

                        // The slice is the players whose ID modulo 28 equals the day: on day 5,
                        // IDs 5, 33, 61 and so on.
                        List<int> participatingPlayers = Club.GetPlayers(this.ManagedClub[0].ClubID).Where(i => i % 28 == CurrentDate.Day).ToList();

                        Club.ProcessClubMorale(this.ManagedClub[0].ClubID, participatingPlayers);
                    }

                    break;

                case 11:

                    // 11:00: training injuries are rolled unless the club's next fixture falls on
                    // today's day of the year.
                    if (GetNextFixture(this.ManagedClub[g_currUser].ClubID) == null)
                    {
                        // if not a matchday randomly injury players in training
                        Training.randomlyInjuryPlayerTraining();
                    }
                    else if (GetNextFixture(this
                                            .ManagedClub[g_currUser].ClubID).date.DayOfYear != CurrentDate.DayOfYear)
                    {
                        // if matchday is not today do we still injury people in training
                        Training.randomlyInjuryPlayerTraining();
                    }

                    // Random low-balance and discipline events are rolled every day at this hour.
                    RandomEvent.isLowBalanceEvent();
                    RandomEvent.isDisciplineEvent();

                    DateTime midSeasonTransferWindowDate = Transfers.GetMidSeasonTransferWindowDate(CurrentDate, this.ManagedClub[g_currUser].AssociationID);

                    // The progress message goes out on the day and month of the mid-season window
                    // date returned for the managed association; a DateTime.MinValue result means
                    // no window.
                    if (midSeasonTransferWindowDate != DateTime.MinValue
                        && CurrentDate.Day == midSeasonTransferWindowDate.Day
                        && CurrentDate.Month == midSeasonTransferWindowDate.Month)
                    {
                        sendUserProgressMessage();
                    }

                    if (stopLooping || stopLooping2)
                    {
                        nextScreen = 4;
                    }

                    // Build-up processing runs last and can also stop the loop.
                    stopLooping = Matchday.BuildUpProcess() || stopLooping;

                    break;

                // 12:00 on Sundays and Thursdays: due cup draws for the season are made. The loop
                // stops on the draw screen when the cup belongs to the managed association and has
                // more than two clubs left.
                case 12:
                    // Check for cup draw days - assuming only 2 cups/wk days (wednesday and saturday, orginally monday and thursday)
                    if (CurrentDate.DayOfWeek == (DayOfWeek)DayOfWeek.Sunday || CurrentDate.DayOfWeek == (DayOfWeek)DayOfWeek.Thursday)
                    {
                        if (this.ManagedClub[g_currUser].ClubID != 0)
                        {
                            int clubid = this.ManagedClub[g_currUser].ClubID;
                            int associd = this.ManagedClub[g_currUser].AssociationID;
                            Association assoc = g_association[associd];
                            Season thiscompseason = instance.g_season;

                            for (int j = thiscompseason.Cups.Count, i = 0; i < j; i++)
                            {
                                // && binds tighter than ||, so this reads as (competition 0 and
                                // Sunday) or (competition 1 and Thursday).
                                if (thiscompseason.Cups[i].CompetitionID == 0 &&
                                        CurrentDate.DayOfWeek == DayOfWeek.Sunday ||
                                        thiscompseason.Cups[i].CompetitionID == 1 &&
                                        CurrentDate.DayOfWeek == DayOfWeek.Thursday
                                   )
                                {
                                    if (thiscompseason.Cups[i].DrawIsDue)
                                    {
                                        Cup.DrawNextRound(thiscompseason.Cups[i].AssocID, thiscompseason, thiscompseason.Cups[i]);

                                        // Check if the draw should be done
                                        if (thiscompseason.Cups[i].AssocID == this
                                                .ManagedClub[instance.g_currUser].AssociationID && thiscompseason.Cups[i].InCup.Count > 2)
                                        {
                                            stopLooping = true;
                                            nextScreen = 36;
                                            cup = thiscompseason.Cups[i];
                                        }
                                    }
                                }
                            }
                        }
                    }

                    break;

                // 20:00: each continental competition moves on by its status. Competitions not yet
                // initialised are set up for the current season, finished group stages are drawn
                // into a cup, and pending rounds are drawn.
                case 20:

                    foreach (ContinentalComp cc in g_continentalCompetitions.Values)
                    {
                        switch (cc.Status)
                        {
                            case ContinentalCompStatus.NotInitialised:
                                ContinentalComp.InitCompetition(cc, this.g_season.SeasonID);

                                // The loop stops on the draw screen only when the managed club is
                                // an entrant and continent 1 is among the competition's
                                // continents.
                                if (cc.clubs.Contains(this.ManagedClub[g_currUser].ClubID) && cc.continents.Contains(1))
                                {
                                    nextScreen = 36;
                                    competition = cc;
                                    stopLooping = true;
                                }

                                break;

                            case ContinentalCompStatus.GroupStageComplete:
                                ContinentalComp.DrawCupFromGroups(cc.competitionid);
                                break;

                            case ContinentalCompStatus.AwaitingCupDraw:
                                ContinentalComp.DrawNextRound(cc.competitionid, this.g_season.SeasonID, cc.CurrentCupTurnID);
                                break;
                        }
                    }

                    break;

                case 23:

                    //because we're waiting for daytimes 0->24 we need to catch the before midnight case.
                    if (Transfers.TransferWindowClosesToday(this.ManagedClub[g_currUser].AssociationID))
                    {
                        Transfers.Process();
                    }

                    break;

                default:
                    break;
            }

            //hack to make rejected players restart their contract talks on the users first day in a new club
            if (this.ManagedClub[g_currUser].ClubID == 0 && CurrentDate.DayOfWeek == DayOfWeek.Saturday && CurrentDate.Hour == 12)
            {
                // While the user has no club, the loop stops at 12:00 every Saturday and opens
                // screen 4.
                stopLooping = true;
                nextScreen = 4;
            }

            // With time locked, only this single pass runs.
            if (timeLocked)
            {
                break;
            }

            // Once the construction date has passed, all pieces finish together: the seats being
            // built become added seats, attendance is recalculated, an inbox message is sent and
            // the stadium achievement is set.
            if (g_StadiumUpgradeInProgress && DateTime.Compare(g_StadiumPieceConstructionFinish, CurrentDate) <= 0)
            {
                for (int s = 0; s < Stadium.yourStadium.Length; s++)
                {
                    Stadium.yourStadium[s].underConstruction = false;
                }

                g_AddedStadiumSeats += g_BuildingSeats;
                g_StadiumUpgradeInProgress = false;
                g_BuildingSeats = 0;

                int clubId = instance.ManagedClub[instance.g_currUser].ClubID;
                ManagedClub mClub = instance.ManagedClub[instance.g_currUser];
                mClub.Attendance = Economy.CalcClubAttendance(clubId, instance.CurrentDate);
                Messages.Add(707);
                Achievements.SetUpradeStadium();
            }
        }
        while (!stopLooping);

        yield return CielaSpike.Ninja.JumpToUnity;

        ui.UpdateTopBar();

        // The save runs on the main thread after the loop, so it records the state at the hour
        // where time stopped.
        if (SaveNextContinue)
        {
            Save.SaveData(Save.currentSlot, false);
            SaveNextContinue = false;
        }

        UI.GetInstance().ChangeScreen();

        //tutorial is on if the screen needs a tutorial control screen
        if (tutorial.getEnableTutorial())
        {
            if (tutorial.getWaitForMatch()
                && g_matchday_flowpos == 1
                && tutorial.showPreMatchTutorial())
            {
                tutorial.DrawCurrentStage();
                tutorial.showTutorialOnNextContinue = false;
            }
            else if (tutorial.shouldHideHighlights())
            {
                tutorial.DisableActiveHighlightImages();
            }
        }

        // The level-up modal takes priority over the rate-app modal, which waits for a later
        // Continue and is never shown on desktop.
        if (showLevelUpModalOnContinue)
        {
            showLevelUpModalOnContinue = false;
            ModalController.Instance().ShowLevelUpModal(this.ManagerLevel);
            UI.GetInstance().UpdateTopBar();
            UI.GetInstance().UpdateClubPointsBlobs();
        }
        else if (showRateAppModalOnContinue && !isDesktop)
        {
            showRateAppModalOnContinue = false;
            ModalController.Instance().ShowRateAppModal(false);
        }
    }

    #endregion

    #region Board Expectations

    /// <summary>
    /// Returns an expectation code from 1 to 5 by ranking the managed club's shop rating within its
    /// league. The rank is 1 plus the number of other clubs rated strictly higher, so ties share
    /// the better rank. A DateTime.MinValue date becomes StartDate.
    /// </summary>
    public int CalculateBoardExpectations(DateTime thedate)
    {
        if (thedate == DateTime.MinValue)
        {
            thedate = StartDate;
        }

        int clubid = this.ManagedClub[g_currUser].ClubID;
        int leaguedataid = Club.GetLeagueDataId(clubid);
        int rank = 1;
        int numclubsinleague = g_LeagueData[leaguedataid].ClubIDs.Count;
        int clubrating = Club.GetAverageTeamRatingForShopPrices(clubid);

        List<int> clubs = new List<int>();
        clubs = instance.g_LeagueData[leaguedataid].ClubIDs;

        for (int i = 0; i < clubs.Count; i++)
        {
            if (clubs[i] != clubid && Club.GetAverageTeamRatingForShopPrices(clubs[i]) > clubrating)
            {
                rank++;
            }
        }

        // Top-rated club: 1 in the first division; below it, GetRand(1) decides between 1 and 5.
        if (rank == 1)
        {
            if (g_LeagueData[leaguedataid].Division == 1)
            {
                return 1;
            }
            else
            {
                if (Random.GetRand(1) == 0)
                {
                    return 1;
                }
                else
                {
                    return 5;
                }
            }
        }
        else if (rank <= System.Math.Floor(numclubsinleague / 4d))
        {
            // Top quarter, up to rank floor(n/4): 5 outside the first division and 2 in it. With
            // 18 clubs, that is ranks 2 to 4.
            if (g_LeagueData[leaguedataid].Division > 1)
            {
                return 5;
            }
            else
            {
                return 2;
            }
        }
        else if (rank >= System.Math.Ceiling(numclubsinleague / 4d) && rank <= System.Math.Floor(numclubsinleague / 4 * 3d))
        {
            // Middle band from ceil(n/4) to floor(n/4*3), where n/4 is integer division. With 18
            // clubs, 18/4 is 4, so ranks 5 to 12 get 3 and ranks 13 to 18 get 4.
            return 3;
        }
        else
        {
            return 4;
        }
    }

    #endregion

    /// <summary>
    /// Returns the user's ManagedClub, or null when the array or the slot is missing; an argument
    /// of 0 is replaced by g_currUser.
    /// </summary>
    public static ManagedClub GetCurrentUserClub(int currUser)
    {
        if (currUser == 0)
        {
            currUser = instance.g_currUser;
        }

        if (instance == null || instance.ManagedClub == null || instance.ManagedClub.Length == 0 || instance.ManagedClub[currUser] == null)
        {
            return null;
        }


        return instance.ManagedClub[currUser];
    }

    /// <summary>
    /// 0 means no club, the same value used for an unemployed manager.
    /// </summary>
    public static int GetCurrentUserClubID()
    {
        ManagedClub c = GetCurrentUserClub(instance.g_currUser);

        if (c != null)
        {
            return c.ClubID;
        }

        return 0;
    }

    #region helper stuff
    /// <summary>
    /// Continent IDs 1 to 6.
    /// </summary>
    public List<int> GetAllContinents()
    {
        List<int> continents = new List<int>();

        for (int i = 1; i <= 6; i++)
        {
            continents.Add(i);
        }

        return continents;
    }

    /// <summary>
    /// Countries of a continent that have a division-1 league, ordered by country name; countries
    /// without such a league are left out.
    /// </summary>
    public List<int> GetCountriesFromContinent(int continentid)
    {
        List<int> countries = new List<int>();
        Dictionary<int, string> countriesWithName = new Dictionary<int, string>();
        List<int> countriesList = new List<int>();


        foreach (KeyValuePair<int, CountryData> cd in g_CountryData)
        {
            if (cd.Value.Continent == continentid)
            {

                countries.Add(cd.Key);
            }
        }

        foreach (KeyValuePair<int, LeagueData> ld in g_LeagueData)
        {

            for (int i = 0; i < countries.Count; i++)
            {
                if (ld.Value.AssociationID == countries[i] && ld.Value.Division == 1)
                {
                    countriesWithName[countries[i]] = g_CountryData[countries[i]].Name;
                    break;
                }
            }
        }

        foreach (KeyValuePair<int, string> key in countriesWithName.OrderBy(key => key.Value))
        {
            countriesList.Add(key.Key);
        }

        return countriesList;
    }

    /// <summary>
    /// Keeps g_scheduledMessages sorted by date. With an empty queue, or a date earlier than the
    /// current first one, the message goes to the front and its date becomes
    /// g_nextScheduledMessageDate. Otherwise it goes before the first entry whose date is equal or
    /// later, or at the end. Queue [1 Mar, 5 Mar] plus 3 Mar gives index 1; a new 5 Mar goes before
    /// the existing 5 Mar.
    /// </summary>
    public void ScheduleMessage(object[] msgTypeAndParams, DateTime date)
    {
        ScheduledMessage m = new ScheduledMessage(msgTypeAndParams, date);

        if (instance.g_nextScheduledMessageDate == DateTime.MinValue || instance.g_nextScheduledMessageDate > date)
        {
            g_nextScheduledMessageDate = date;
            g_scheduledMessages.Insert(0, m);
        }
        else
        {
            for (int i = g_scheduledMessages.Count, j = 0; j <= i; j++)
            {
                if (j == i || g_scheduledMessages[j].date >= date)
                {
                    g_scheduledMessages.Insert(j, m);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Lists rival fixtures of type 2 for the club from the sixth fixture set on, skipping the
    /// first five, with home or away taken from the club's slot; at most one per fixture set.
    /// </summary>
    public List<FirstFixtureDetails> GetImportantFixtures(int clubid)
    {
        List<FirstFixtureDetails> fixtures = new List<FirstFixtureDetails>();

        Schedule s = g_season.Schedule;
        for (int i = s.schedule.Count(), j = 5; j < i; j++)
        {
            for (int k = s.schedule[j].Fixtures.Count, l = 0; l < k; l++)
            {
                Fixture f = s.schedule[j].Fixtures[l];

                if (f.competitiontype == 2)
                {
                    if (f.clubid[0] == clubid || f.clubid[1] == clubid)
                    {
                        if (Club.AreRivals(f.clubid[0], f.clubid[1]))
                        {
                            if (f.clubid[0] == clubid)
                            {
                                FirstFixtureDetails ffd = new FirstFixtureDetails();
                                ffd.Date = s.schedule[j].Date;
                                ffd.Opponent = f.clubid[1];
                                ffd.Venue = "home";
                                fixtures.Add(ffd);
                                break;
                            }

                            FirstFixtureDetails ffd2 = new FirstFixtureDetails();
                            ffd2.Date = s.schedule[j].Date;
                            ffd2.Opponent = f.clubid[0];
                            ffd2.Venue = "away";
                            fixtures.Add(ffd2);
                            break;
                        }
                    }
                }
            }
        }

        return fixtures;
    }

    /// <summary>
    /// Friendly fixtures (type 5) for the club in schedule order, at most one per fixture set; the
    /// list is empty when there is no schedule.
    /// </summary>
    public List<FirstFixtureDetails> GetFriendlyFixtures(int clubID)
    {
        List<FirstFixtureDetails> fixtures = new List<FirstFixtureDetails>();

        FixtureSetList fSet = g_season.Schedule.schedule;

        if (fSet != null)
        {
            for (int i = fSet.Count(), j = 0; j < i; j++)
            {
                for (int k = fSet[j].Fixtures.Count, l = 0; l < k; l++)
                {
                    Fixture f = fSet[j].Fixtures[l];

                    if (f.competitiontype == 5)
                    {
                        if (f.clubid[0] == clubID)
                        {
                            FirstFixtureDetails ffd = new FirstFixtureDetails();
                            ffd.Date = fSet[j].Date;
                            ffd.Opponent = f.clubid[1];
                            ffd.Venue = "home";
                            fixtures.Add(ffd);

                            break;
                        }
                        else if (f.clubid[1] == clubID)
                        {
                            FirstFixtureDetails ffd = new FirstFixtureDetails();
                            ffd.Date = fSet[j].Date;
                            ffd.Opponent = f.clubid[0];
                            ffd.Venue = "away";
                            fixtures.Add(ffd);

                            break;
                        }
                    }
                }
            }
        }

        return fixtures;
    }

    #region helper for league tables


    /// <summary>
    /// League IDs of every league in the association, in dictionary order.
    /// </summary>
    public List<int> getLeagueIDsForAssoc(int associd)
    {
        List<int> leagues = new List<int>();

        foreach (LeagueData ld in g_LeagueData.Values)
        {
            if (ld.AssociationID == associd)
            {
                leagues.Add(ld.LeagueID);
            }
        }

        return leagues;
    }
    #endregion

    /// <summary>
    /// Sends all the scheduled messages queued up in g_scheduledmessages, populated in
    /// UI.setupschedule - generally out the upater notification bar 
    /// </summary>
    public void sendScheduledMessages()
    {
        // Sends all messages due by CurrentDate. Because the queue is sorted, the due ones form a
        // prefix whose length is counted and removed with one RemoveRange. Type 17 takes its two
        // parameters directly; other types get every parameter after the type.
        int removeamount = 0;
        DateTime tempdate = CurrentDate;

        if (g_nextScheduledMessageDate <= tempdate)
        {
            for (int i = g_scheduledMessages.Count, j = 0; j < i; j++)
            {
                if (g_scheduledMessages[j].date <= tempdate)
                {
                    if ((int)g_scheduledMessages[j].typeAndParams[0] == 17)
                    {
                        Messages.Add((int)g_scheduledMessages[j].typeAndParams[0], g_scheduledMessages[j].typeAndParams[1], g_scheduledMessages[j].typeAndParams[2]);
                    }
                    else
                    {
                        Messages.Add((int)g_scheduledMessages[j].typeAndParams[0], Extensions.Slice<object>(g_scheduledMessages[j].typeAndParams, 1, g_scheduledMessages[j].typeAndParams.Count - 1).ToArray());
                    }

                    removeamount++;
                }
            }

            g_scheduledMessages.RemoveRange(0, removeamount);

            // The next date comes from the new head of the queue, or is MinValue when the queue is
            // empty.
            if (g_scheduledMessages.Count == 0)
            {
                g_nextScheduledMessageDate = DateTime.MinValue;
            }
            else
            {
                g_nextScheduledMessageDate = g_scheduledMessages[0].date;
            }
        }
    }
    #endregion

    #region scheduled messages

    #region userprogress

    /// <summary>
    /// Sends one progress message in the mid-season window. Positions below half the team count (1
    /// to 9 of 20) get one of three upper-half texts chosen by division, continent and position;
    /// every other position gets the relegation-zone text.
    /// </summary>
    public void sendUserProgressMessage()
    {
        int clubid = GetCurrentUserClubID();
        int associd = Club.GetAssociationID(clubid);
        int position = Club.GetLeaguePosition(clubid);
        int division = Club.GetDivision(clubid); // 1st/2nd etc
        int continentID = CountryData.GetContinent(Club.GetAssociationID(clubid));
        int leagueid = Club.GetLeagueDataId(clubid);
        int teamCount = g_LeagueData[leagueid].NumTeams;
        string msg = null;

        if (position < teamCount / 2)
        {
            if (division == 0 && continentID == 1)
            {
                msg = Translation.GetText("string-msg-progress-top-half-top-table-europe");
            }
            else if (position <= 5)
            {
                msg = Translation.GetText("string-msg-progress-top-5-january-window");
            }
            else
            {
                msg = Translation.GetText("string-msg-progress-promotion-place-not-top-league");
            }
        }
        else
        {
            msg = Translation.GetText("string-msg-progress-relegation-zone");
        }

        if (msg != null)
        {
            Messages.Add(21, msg);
        }
    }
    #endregion

    #region bring seasons up to date

    /// <summary>
    /// Bring seasons up to date works on being passed associations that have a season that has just finished to
    /// then process their seasonlogs, and create a new seasonID and init static schedule data
    /// if it finds the right country for it
    /// </summary>
    public void BringSeasonsUpToDate()
    {
        // Called at midnight on the 1st of each month. For every chosen association whose top
        // division's season starts this month, it processes the season log of the season active
        // one hour earlier, adds a season-history entry for the managed club if missing, and
        // starts the next season. Tables are then recalculated, retirements and respawns are
        // processed, and continental competitions are restarted.
        Helpers.NotFullyPorted();
        DateTime hourAgo = CurrentDate;
        int thisMonth = hourAgo.Month;
        // One hour back is the last hour of the previous month, so the season found below is the
        // one that has just ended.
        hourAgo = hourAgo.AddHours(-1);
        List<int> assocsToProcess = new List<int>();

        for (int i = ChosenCountries.Count, j = 0; j < i; j++)
        {
            int k = ChosenCountries[j];
            LeagueData l = Association.GetTopDivision(k);

            if (l == null)
            {
                continue;
            }

            int seasonStart = l.SeasonOneStart;
            int seasonEnd = l.SeasonOneEnd;

            if (thisMonth == seasonStart)
            {
                assocsToProcess.Add(k);
            }
        }

        for (int i = assocsToProcess.Count, j = 0; j < i; j++)
        {
            int associd = assocsToProcess[j];
            // The last season ID active an hour ago is the one being closed.
            List<string> allassocseasons = Association.GetAllSeasonIDsForDate(associd, hourAgo);
            string prevseasonid = string.Empty;

            if (allassocseasons.Count > 0)
            {
                prevseasonid = allassocseasons[allassocseasons.Count - 1];

                // A missing season log is only logged; the next season is still initialised.
                if (Season.SeasonLogExists(associd, prevseasonid))
                {
                    Season.ProcessSeasonLog(associd, Season.CreateOrGetSeasonLog(associd, prevseasonid));
                }
                else
                {
                    Debug.LogError("Game::BringSeasonsUpToDate() - no seasonlog existed for season " + prevseasonid + " of assoc " + associd + " - pretty sure this is bad");
                }
            }

            // With no earlier season, the ID stays empty and GetNextSeasonID receives an empty
            // string.
            string nextseasonid = Season.GetNextSeasonID(prevseasonid);

            if (!instance.ManagedProfile.CareerHistory[instance.ManagedClub[instance.g_currUser].ClubID].seasonHistory.ContainsKey(nextseasonid))
            {
                instance.ManagedProfile.CareerHistory[instance.ManagedClub[instance.g_currUser].ClubID].seasonHistory.Add(nextseasonid, new SeasonHistory());
            }

            // The new season is initialised into the shared g_season, starting on the
            // association's start date for that season.
            Season.Init(nextseasonid, g_season, associd, Association.GetSeasonStartDate(associd, nextseasonid), false);
        }

        Helpers.calculateTableEntries();

        ProcessMonthsRetirementsAndRespawns(thisMonth);

        // hourAgo is passed on, so continental seasons are looked up one month after the last hour
        // of the previous month.
        ReInitialiseContinentalCompetitions(hourAgo, thisMonth);
    }
    #endregion

    #region Retirement and player respawn

    /// <summary>
    /// Calculates which assocciations need to look to retire their players, calls
    /// Player.retireassoc() which generates a list of new players which then needs
    /// filling in the available jobless players list
    /// </summary>
    /// <param name="currentMonth">Current month.</param>
    public void ProcessMonthsRetirementsAndRespawns(int currentMonth)
    {
        // Builds the list of associations that retire players this month: those whose division-1
        // season starts in this month, using the managed association's current season ID for every
        // association, plus association 2 in August. Player.RetireAssoc fills playersToRespawn,
        // and Player.Respawn then processes that list.
        g_player_respawnprofile.FillRespawnProfile();
        List<int> assocsToRetire = new List<int>();
        List<int> playersToRespawn = new List<int>();

        foreach (int ldid in g_LeagueData.Keys)
        {
            LeagueData ld = g_LeagueData[ldid];
            int assoc = ld.AssociationID;
            string currentseason = instance.g_association[this.ManagedClub[g_currUser].AssociationID].CurrentSeason;

            // An association with more than one division-1 league is added once per such league.
            if (ld.Division == 1)
            {
                DateTime seasonStart = Association.GetSeasonStartDate(assoc, currentseason);

                if (currentMonth == seasonStart.Month)
                {
                    DebugTools.AddRespawnLogMessage("Game::ProcessMonthsRetirementsAndRespawns() Adding Country to assocsToRetire List: " + CountryData.GetName(assoc) + " (" + assoc + ")");
                    assocsToRetire.Add(assoc);
                }
            }
        }

        // Players in the free agency etc
        if (currentMonth == 8)
        {
            DebugTools.AddRespawnLogMessage("Game::ProcessMonthsRetirementsAndRespawns() Adding Free Agents to assocsToRetire List: code " + 2);
            assocsToRetire.Add(2);
        }

        DebugTools.AddRespawnLogMessage("Game::ProcessMonthsRetirementsAndRespawns() assocsToRetire Array: " + Helpers.ObjectStringify(assocsToRetire));

        for (int i = 0; i < assocsToRetire.Count; i++)
        {
            // Each association is retired in turn, all appending to the same respawn list.
            Player.RetireAssoc(assocsToRetire[i], playersToRespawn);
        }

        //add retired players to jobless players ready for respawn
        DebugTools.AddRespawnLogMessage(
            "Game::ProcessMonthsRetirementsAndRespawns() playersToRespawn: (retired players) count = " + playersToRespawn.Count()
            + " Array = " + Helpers.ObjectStringify(playersToRespawn)
        );

        //process respawned players now
        Player.Respawn(playersToRespawn);

        DebugTools.AddRespawnLogMessage("Game::ProcessMonthsRetirementsAndRespawns() finished.");
    }

    #endregion

    #region Global Season

    /// <summary>
    /// Updates the global season with the details for the associd season
    /// </summary>
    /// <param name="associd">Associd.</param>
    /// <param name="seasonid">Seasonid.</param>
    public void UpdateGlobalSeason(int associd, string seasonid)
    {
        Helpers.Deprecated();
    }
    #endregion

    /// <summary>
    /// Result type of GetNextFixture; leaguedataid is always set to null there.
    /// </summary>
    public class NextFixtureInfo
    {
        public int? leaguedataid;

        public DateTime date;

        public Fixture fixture;
    }

    /// <summary>
    /// Any competition type.
    /// </summary>
    public NextFixtureInfo GetNextFixture(int clubid)
    {
        return GetNextFixture(clubid, null);
    }

    /// <summary>
    /// Returns the first fixture, in schedule list order, that is dated at or after CurrentDate and
    /// involves the club, optionally of one competition type only. Returns null for club 0 or when
    /// none remains.
    /// </summary>
    public NextFixtureInfo GetNextFixture(int clubid, int? comptype)
    {
        if (clubid == 0)
        {
            return null;
        }

        int associd = Club.GetAssociationID(clubid);
        DateTime date = CurrentDate;
        FixtureSetList f = g_season.Schedule.schedule;

        for (int i = f.Count(), j = 0; j < i; j++)
        {
            if (f[j].Date >= date)
            {
                for (int k = f[j].Fixtures.Count, l = 0; l < k; l++)
                {
                    if (f[j].Fixtures[l].clubid[0] == clubid || f[j].Fixtures[l].clubid[1] == clubid)
                    {
                        if (comptype != null)
                        {
                            if (!(f[j].Fixtures[l].competitiontype == comptype.GetValueOrDefault() && comptype != null))
                            {
                                continue;
                            }
                        }

                        return new NextFixtureInfo()
                        {
                            leaguedataid = null,
                            date = f[j].Date,
                            fixture = f[j].Fixtures[l]
                        };
                    }
                }
            }
        }

        return null;
    }

    #region Set start date

    /// <summary>
    /// Starts the clock at 14:00 on the day before the association's first season: a first season
    /// starting on 10 August gives 9 August, 14:00. CurrentDate is set to the same value.
    /// </summary>
    public void SetStartDate(int LeagueDataID)
    {
        StartDate = DateTime.MinValue;
        StartDate = Association.GetFirstSeasonDetails(g_LeagueData[LeagueDataID].AssociationID).StartDate;
        StartDate = StartDate.AddDays(-1);
        StartDate = new DateTime(StartDate.Year, StartDate.Month, StartDate.Day, 14, 0, 0);
        CurrentDate = StartDate;
    }
    #endregion

    #region reinitialising continental competitions
    /// <summary>
    /// Reinitialises the continental competitions if the time passed is the start of the
    /// quarter of the year containing august (i.e., early september)
    /// </summary>
    /// <param name="currentdate">Currentdate.</param>
    /// <param name="currentMonth">Current month.</param>
    public static void ReInitialiseContinentalCompetitions(DateTime currentdate, int currentMonth)
    {
        //find out which contcups need to restart this month
        foreach (ContinentalComp continentalCompitition in instance.g_continentalCompetitions.Values)
        {
            // Restarts each competition whose startmonth is next month. The season ID comes from
            // the first popular country on the competition's first continent that has a season a
            // month ahead, and only a change of season ID triggers InitCompetition. With
            // currentMonth 4, only competitions with startmonth 5 qualify.
            if (continentalCompitition != null && continentalCompitition.startmonth == currentMonth + 1)
            {
                //assuming first continent is the big one
                int continent = continentalCompitition.continents[0];

                foreach (int countryId in instance.g_CountryData.Keys)
                {
                    if (instance.g_CountryData[countryId].Popular && CountryData.GetContinent(countryId) == continent)
                    {
                        //succeeding with the assumption
                        List<string> seasonIds = Association.GetAllSeasonIDsForDate(countryId, currentdate.AddMonths(1));

                        if (seasonIds.Count > 0)
                        {
                            string newSeasonId = seasonIds[seasonIds.Count - 1];

                            if (continentalCompitition.SeasonID != newSeasonId)
                            {
                                ContinentalComp.InitCompetition(continentalCompitition, newSeasonId);
                            }

                            break;
                        }
                    }
                }
            }
        }
    }

    #endregion
    #endregion

    #region simulation
    #region pre/post functions

    /// <summary>
    /// Normal fixture: teams are loaded.
    /// </summary>
    public static void PreFixture(Fixture fixture, DateTime fixturetime)
    {
        Game.PreFixture(fixture, fixturetime, false);
    }

    /// <summary>
    /// Prepares a fixture. It checks that both clubs of a league fixture share an association, tops
    /// up squads, seeds the RNG for this fixture, loads both teams unless replaying, counts down
    /// bans and sets the attendance. It must run before LoadFixtureToSE, which reads g_tm.
    /// </summary>
    public static void PreFixture(Fixture fixture, DateTime fixturetime, bool replay)
    {
        if (fixture.competitiontype == 2)
        {
            // Check that we are playing in the same country league
            int assocA = Club.GetAssociationID(fixture.clubid[0]), assocB = Club.GetAssociationID(fixture.clubid[1]);

            if (assocA != assocB)
            {
                Debug.LogError("ERROR - GAME_prefixture() - " +
                               fixture.clubid[0] + " v " + fixture.clubid[1] +
                               " assocs do not match (please tell Dana)!!");
            }
        }

        // Both clubs get generated players if they cannot field a keeper and 20 available players,
        // before lineups are picked.
        instance.MatchClubsSquadHealthCheck(fixture.clubid, Club.GetAssociationID(fixture.clubid[0]),
                                            fixture.competitiontype, fixture.competitionid);

        if (fixture.clubid[0] == 0 || fixture.clubid[1] == 0)
        {
            Debug.LogError("Game::prefixture - attempted to play game between undefined clubs (" +
                           fixture.clubid[0] + "v" + fixture.clubid[1] + ")");
        }

        // Generate seed
        int seed = (instance.Seed + Extensions.GetEpochSeconds(fixturetime) +
                    fixture.clubid[0] + fixture.clubid[1]) * 1234 % 32768; // Pretty ugly seed generation

        // Set seed
        instance.Random.SetSeed(seed);

        // The seed above depends only on the base seed, kick-off time and the two club IDs, so
        // replaying a fixture gives the same random stream. The int arithmetic wraps on overflow
        // and % keeps the sign, so the seed lies between -32767 and 32767. Replays keep the teams
        // already loaded.
        if (!replay)
        {
            bool managersClub = false;
            int[] starsuggestion = new int[2];
            int[] targetsuggestion = new int[2];

            starsuggestion[0] = 1;
            targetsuggestion[0] = 1;
            starsuggestion[1] = 1;
            targetsuggestion[1] = 1;

            // managersClub ends up false when the user's club plays and true for all other
            // fixtures.
            if (fixture.clubid[0] == instance.ManagedClub[instance.g_currUser].ClubID ||
                    fixture.clubid[1] == instance.ManagedClub[instance.g_currUser].ClubID)
            {
                managersClub = false; // do a load of this stuff in matchday.process
            }
            else
            {
                managersClub = true;
            }

            // Custom stuff for cups and continental competitions
            if (fixture.competitiontype == 4)
            {
                // Continental fixtures (type 4) and friendlies (type 5) get fixed suggestions.
                // Otherwise, a strength gap of more than 60 shifts the suggestions in favour of
                // the stronger side.
                starsuggestion[0] = 1;
                targetsuggestion[0] = 0;
                starsuggestion[1] = 1;
                targetsuggestion[1] = 0;
            }
            else if (fixture.competitiontype == 5)
            {
                starsuggestion[0] = 0;
                targetsuggestion[0] = 2;
                starsuggestion[1] = 0;
                targetsuggestion[1] = 2;
            }
            else
            {
                int st = Team.GetStrength(fixture.clubid[0]);
                int at = Team.GetStrength(fixture.clubid[1]);

                if (st + 60 < at)
                {
                    starsuggestion[0] = 0;
                    targetsuggestion[0] = 1;
                    starsuggestion[1] = 1;
                    targetsuggestion[1] = 2;
                }
                else if (st > at + 60)
                {
                    starsuggestion[0] = 1;
                    targetsuggestion[0] = 2;
                    starsuggestion[1] = 0;
                    targetsuggestion[1] = 1;
                }
            }

            Team.LoadTeam(instance.g_tm[0], 0, fixture.clubid[0], fixturetime, managersClub, targetsuggestion[0], starsuggestion[0], fixture.competitiontype, fixture.competitionid);
            Team.LoadTeam(instance.g_tm[1], 1, fixture.clubid[1], fixturetime, managersClub, targetsuggestion[1], starsuggestion[1], fixture.competitiontype, fixture.competitionid);
        }


        // Update bans
        for (int k = 0; k < 2; k++)
        {
            // Bans count down before the match for every registered player of both clubs, whether
            // or not they are picked. Type 4 uses continental bans per competition; all other
            // types except friendlies use association bans. A ban that reaches 0 is removed.
            int clubid = fixture.clubid[k];
            int[] temporaryPlayers = ClubPlayer.GetPlayers(clubid).ToArray();
            int totalPlayersInTeam = instance.g_ClubPlayer[clubid].NumPlys;

            if (fixture.competitiontype == 4)
            {
                // Only the first NumPlys entries of the squad are visited.
                for (int j = 0; j < totalPlayersInTeam; j++)
                {
                    int pid = temporaryPlayers[j];

                    if (instance.g_continentalCompetitions[(int)fixture.competitionid].matchban.ContainsKey(pid))
                    {
                        if (instance.g_continentalCompetitions[(int)fixture.competitionid].matchban[pid] > 0)
                        {
                            instance.g_continentalCompetitions[(int)fixture.competitionid].matchban[pid]--;
                        }

                        if (instance.g_continentalCompetitions[(int)fixture.competitionid].matchban[pid] == 0)
                        {
                            instance.g_continentalCompetitions[(int)fixture.competitionid].matchban.Remove(pid);
                        }
                    }
                }
            }
            else if (fixture.competitiontype != 5)
            {
                for (int j = 0; j < totalPlayersInTeam; j++)
                {
                    int pid = temporaryPlayers[j];

                    if (instance.g_association.ContainsKey(fixture.countryid))
                    {
                        if (instance.g_association[fixture.countryid].MatchBan.ContainsKey(pid))
                        {
                            if (instance.g_association[fixture.countryid].MatchBan[pid] > 0)
                            {
                                instance.g_association[fixture.countryid].MatchBan[pid]--;
                            }

                            if (instance.g_association[fixture.countryid].MatchBan[pid] == 0)
                            {
                                instance.g_association[fixture.countryid].MatchBan.Remove(pid);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError("WTF");
                    }
                }
            }
        }

        // Attendance by competition. League games use the home club's attendance. Cup ties at a
        // neutral ground fill 99 to 100 per cent of capacity, and home cup ties add a quarter of a
        // larger away following. Continental games take 1.4 times the home figure plus the same
        // away bonus, and friendlies take a quarter.
        int totalseats = 0;

        if (fixture.competitiontype == 2)
        {
            fixture.attendance = Club.GetAttendance(fixture.clubid[0], fixturetime);

            fixture.stadiumid = Club.GetStadiumDataID(fixture.clubid[0]);
            totalseats = StadiumData.GetSize(fixture.stadiumid);
            int position = Club.GetLeaguePosition(fixture.clubid[0]);
        }
        else if (fixture.competitiontype == 3)
        {
            if (fixture.stadiumid != Club.GetStadiumDataID(fixture.clubid[0]))
            {
                totalseats = StadiumData.GetSize(fixture.stadiumid);
                fixture.attendance = (int)(totalseats * instance.Random.GetRand(0.99, 1));
            }
            else
            {
                fixture.attendance = Club.GetAttendance(fixture.clubid[0], fixturetime);
                totalseats = StadiumData.GetSize(fixture.stadiumid);

                if (Club.GetAttendance(fixture.clubid[1], fixturetime) > fixture.attendance)
                {
                    int oppoClubAttendDifference = Club.GetAttendance(fixture.clubid[1], fixturetime) / 4;
                    fixture.attendance = fixture.attendance + oppoClubAttendDifference;
                }
            }
        }
        else if (fixture.competitiontype == 4)
        {
            fixture.attendance = (int)(Club.GetAttendance(fixture.clubid[0], fixturetime) * 1.4);
            totalseats = StadiumData.GetSize(fixture.stadiumid);

            if (Club.GetAttendance(fixture.clubid[1], fixturetime) > fixture.attendance)
            {
                int oppoClubAttendDifference = Club.GetAttendance(fixture.clubid[1], fixturetime) / 4;
                fixture.attendance = fixture.attendance + oppoClubAttendDifference;
            }
        }
        else if (fixture.competitiontype == 5)
        {
            fixture.attendance = Club.GetAttendance(fixture.clubid[0], fixturetime) / 4;
            fixture.stadiumid = Club.GetStadiumDataID(fixture.clubid[0]);
            totalseats = StadiumData.GetSize(fixture.stadiumid);
        }

        // Minor random factor
        fixture.attendance = fixture.attendance + 750;
        // Random spread of -750 to +750.
        fixture.attendance = fixture.attendance - instance.Random.GetRand() % 1501;

        // The user's home games adjust by fan confidence, capped at 100: above 80 adds 10 per
        // cent, 50 to 80 adds 5, above 20 takes off 5, and anything lower takes off 10. Two
        // facility boosts are then applied as whole percentages.
        if (fixture.clubid[0] == instance.ManagedClub[instance.g_currUser].ClubID)
        {
            float confidence = ((float)instance.ManagedProfile.fansConfidence > 100 ? 100 : (float)instance.ManagedProfile.fansConfidence);

            if (confidence > 80)
            {
                fixture.attendance = fixture.attendance + fixture.attendance / 10;
            }
            else if (confidence >= 50)
            {
                fixture.attendance = fixture.attendance + fixture.attendance / 20;
            }
            else if (confidence > 20)
            {
                fixture.attendance = fixture.attendance - fixture.attendance / 20;
            }
            else
            {
                fixture.attendance = fixture.attendance - fixture.attendance / 10;
            }

            // stadium improvmentes
            float attendancemultp = Facilities.GetFacilityBoost(63);
            // The boost is cut to a whole percentage: 1.157 becomes 115, so 33000 becomes 37950.
            fixture.attendance = (fixture.attendance * (int)(100 * attendancemultp)) / 100;
            float stadMultp = Facilities.GetFacilityBoost(66);
            fixture.attendance = (fixture.attendance * (int)(100 * stadMultp)) / 100; // always stadium development
        }

        // Capacity caps attendance, less 0 to 50 seats, and anything under 500 is replaced by
        // GetRand(500, 600). For example, 36300 in a 35000 ground becomes 34950 to 35000.
        if (fixture.attendance >= totalseats)
        {
            fixture.attendance = totalseats;
            fixture.attendance = fixture.attendance - instance.Random.GetRand() % 51;
        }

        if (fixture.attendance < 500)
        {
            fixture.attendance = instance.Random.GetRand(500, 600);
        }
    }

    /// <summary>
    /// Saves the fixture from SE.
    /// </summary>
    /// <param name="fixture">Fixture.</param>
    /// <param name="matchStats">Match stats as returned by the Stat Engine</param>
    /// <param name="matchSetup">Match setup to get count of players etc</param>
    public static void SaveFixtureFromSE(ref Fixture fixture, cMatchStats matchStats, cMatchSetup matchSetup)
    {
        // Copies the stat engine's result into the fixture, but only while possession[0] is 0, the
        // marker of an unplayed fixture used throughout this class. Engine player indices are
        // 1-based, matching the players array that LoadTeamToSE builds with slot 0 empty. Times
        // arrive in seconds and are rounded up to minutes.
        SeFixtureInfo fi = instance.g_fixInfo;
        cPlayerStats[][] playerStats = new cPlayerStats[2][];
        SeFixtureInfo.SeFixtureInfoTeamData[] teams = new SeFixtureInfo.SeFixtureInfoTeamData[] { fi.fixtureInfo.home, fi.fixtureInfo.away };
        int homeID = fi.fixtureInfo.home.clubDataID;
        int awayID = fi.fixtureInfo.away.clubDataID;
        float countTotalPoss = 0;
        string[] homeAway = new string[] { "home", "away" };
        float[] possPer = new float[2];
        int countGoals = 0, countAssists = 0, countYellows = 0, countReds = 0, countInjs = 0,
            countSubs = 0, countFormations = 0, countPens = 0;
        int goalType = 0;
        int injLength = 0, injType = 0, injMax = 0, injTime = 0;

        if (fixture.possession[0] == 0)
        {
            for (int i = 0; i < homeAway.Length; i++)
            {
                // matchStats.teams is keyed by the strings home and away, in the same order as
                // teams and possPer.
                countTotalPoss += matchStats.teams[homeAway[i]].poss;
                possPer[i] = matchStats.teams[homeAway[i]].poss;
            }

            // Possession becomes percentages: the home value is rounded and away gets the
            // remainder, so 620 and 380 give 62 and 38, and two zeros give 50 each.
            if (countTotalPoss != 0)
            {
                possPer[0] = (float)System.Math.Round(possPer[0] / countTotalPoss * 100);
                possPer[1] = 100f - possPer[0];
            }
            else
            {
                possPer[0] = possPer[1] = 50f;
            }

            // Update fitness
            for (int i = 0; i < homeAway.Length; i++)
            {
                playerStats[i] = matchStats.teams[homeAway[i]].playerStats;

                for (int j = 0; j < playerStats[i].Length; j++)
                {
                    // Checks null, checks ID is not 0 and checks player is a manager player.
                    if (playerStats[i][j] != null && Player.GetClubID(teams[i].players[j].id) == instance.ManagedClub[instance.g_currUser].ClubID)
                    {
                        // Only the managed club's players keep their end-of-match fitness.
                        Player.GetStatus(teams[i].players[j].id).fitness = (int)playerStats[i][j].fitness;
                    }
                }
            }

            // Read match results
            for (int i = 0; i < homeAway.Length; i++)
            {
                cTeamStats ts = matchStats.teams[homeAway[i]];

                fixture.score[i] = ts.score;

                for (int j = 0; j < ts.scorerIDs.Count; j++)
                {
                    int scorerIndex = ts.scorerIDs[j];
                    List<cScorerInfo> sci = ts.scorerInfo[scorerIndex];

                    for (int k = 0; k < sci.Count; k++)
                    {
                        Goal g = new Goal();
                        // Seconds become the match minute rounded up: 61 seconds is minute 2 and
                        // 60 seconds is minute 1.
                        int goalMinute = (int)Mathf.Ceil(sci[k].time / 60f);
                        g.time = goalMinute;
                        g.playerid = teams[i].players[scorerIndex].id;
                        // Engine goal types map to stored types: 2 to 1, 300 to 4, and everything
                        // else, including 1, to 0.
                        switch (sci[k].goalType)
                        {
                            case 2:
                                g.type = 1;
                                break;

                            case 300:
                                g.type = 4;
                                break;

                            case 1:
                            default:
                                g.type = 0;
                                break;
                        }

                        fixture.goal.Add(g);
                        countGoals++;

                        int assister = sci[k].assister;

                        // Assister 0 is the unused slot 0 and means no assist.
                        if (assister != 0)
                        {
                            Assist a = new Assist();
                            a.playerid = teams[i].players[assister].id;
                            a.time = goalMinute;
                            a.type = 0;
                            fixture.assist.Add(a);
                            countAssists++;
                        }
                    }
                }

                for (int j = 0; j < ts.ycIDs.Count; j++)
                {
                    int ycIndex = ts.ycIDs[j];
                    List<float> yci = ts.ycInfo[ycIndex];

                    for (int k = 0; k < yci.Count; k++)
                    {
                        int yellowTime = (int)Mathf.Ceil(yci[k] / 60f);
                        GameEvent y = new GameEvent();
                        y.time = yellowTime;
                        y.playerid = teams[i].players[ycIndex].id;
                        fixture.yellow.Add(y);
                        countYellows++;
                    }
                }

                for (int j = 0; j < ts.rcIDs.Count; j++)
                {
                    int rcIndex = ts.rcIDs[j];
                    float red = ts.rcInfo[rcIndex];
                    int redTime = (int)Mathf.Ceil(red / 60f);
                    GameEvent r = new GameEvent();
                    r.time = redTime;
                    r.playerid = teams[i].players[rcIndex].id;
                    fixture.red.Add(r);
                    countReds++;
                }

                for (int j = 0; j < ts.injIDs.Count; j++)
                {
                    int injIndex = ts.injIDs[j];
                    List<cInjInfo> injInfo = ts.injInfo[injIndex];
                    injMax = 0;
                    injTime = -1;
                    injType = 0;
                    injLength = 0;

                    // Of several injury entries for one player, the one with the longest length
                    // wins, and its minute and type are stored.
                    for (int k = 0; k < injInfo.Count; k++)
                    {
                        if (injInfo[k].injLen > injLength)
                        {
                            injMax = (int)Mathf.Ceil(injInfo[k].time / 60f);
                            injTime = injInfo[k].injLen;
                            injType = injInfo[k].injType;
                            injLength = injTime;
                        }
                    }

                    Injury inj = new Injury();
                    inj.playerid = teams[i].players[injIndex].id;
                    inj.time = injMax;

                    // The level of facility 64 shortens injuries using integer division: a 30-day
                    // injury stays 30 at level 0 and becomes 27 at level 1, 25 at level 2 and 23
                    // at level 3.
                    switch (Facilities.GetFacilityLevel(64))
                    {
                        case 0:
                            inj.length = injTime;
                            break;

                        case 1:
                            inj.length = injTime - injTime / 10;
                            break;

                        case 2:
                            inj.length = injTime - injTime / 6;
                            break;

                        case 3:
                            inj.length = injTime - injTime / 4;
                            break;
                    }

                    inj.type = injType;
                    fixture.injury.Add(inj);
                    countInjs++;
                }

                for (int j = 0; j < ts.sub.Count; j++)
                {
                    Sub s = new Sub();
                    // Substitution indices are engine slots, so they map through the same 1-based
                    // players array.
                    s.playeronid = teams[i].players[ts.sub[j].playerOn].id;
                    s.playeroffid = teams[i].players[ts.sub[j].playerOff].id;
                    s.time = (int)Mathf.Ceil(ts.sub[j].time / 60f);
                    fixture.sub.Add(s);
                    countSubs++;
                }

                fixture.possession[i] = (int)possPer[i];
                fixture.shotsongoal[i] = ts.shot;
                fixture.shotsontarget[i] = ts.shotot;
                fixture.corners[i] = ts.corner;

                Formation fo = new Formation();
                fo.formationid = teams[i].inst.formationid;
                fo.clubid = teams[i].clubDataID;
                fo.time = 0;
                fixture.formation[i] = fo;
                countFormations++;
            }

            // Penalties are stored for drawn type 3 matches and for continental second legs that
            // required them.
            if (fixture.competitiontype == 3  //Shielded match - only shootout activates
                    && matchStats.teams["home"].score == matchStats.teams["away"].score)
            {
                fixture.pen[0] = matchStats.teams["home"].shootout;
                fixture.pen[1] = matchStats.teams["away"].shootout;
            }
            else if (fixture.competitiontype == 4)
            {
                EngineQuick.ContinentalSecondLegDetails continentalDetails = EngineQuick.IsContinentalSecondLeg(fixture);

                if (continentalDetails.isSecondLeg)
                {
                    if (continentalDetails.penaltiesRequired)
                    {
                        fixture.pen[0] = matchStats.teams["home"].shootout;
                        fixture.pen[1] = matchStats.teams["away"].shootout;
                    }
                }
            }

            // One row per matchday slot. The first playerSetup.starting slots start at minute 0;
            // later slots count as starting only if a substitution brought them on. Players who
            // started finish at 90 unless subbed off, and ratings outside 0 to 10 become 5 before
            // truncation. Unused substitutes get -1, -1 and performance 0.
            for (int i = 0; i < matchSetup.playerSetup.starting + matchSetup.playerSetup.subs; i++)
            {
                #region Home team players
                // Slot i of the fixture takes engine player i+1.
                fixture.tm1_playerid[i] = fi.fixtureInfo.home.players[i + 1].id;

                bool playerstarted = false;
                bool playerfinished = false;
                RNG homegenerator = new RNG();

                if (i < matchSetup.playerSetup.starting)
                {
                    fixture.tm1_timestarted[i] = 0;
                    playerstarted = true;
                }
                else
                {
                    // Only for actual subs

                    for (int j = 0; j < matchStats.teams["home"].sub.Count; j++)
                    {
                        if (matchStats.teams["home"].sub[j].playerOn == i + 1)
                        {
                            fixture.tm1_timestarted[i] = (int)Mathf.Ceil(matchStats.teams["home"].sub[j].time / 60f);
                            playerstarted = true;
                            break;
                        }
                    }
                }

                if (playerstarted)
                {
                    // Check if player has been subbed off
                    for (int j = 0; j < matchStats.teams["home"].sub.Count; j++)
                    {
                        if (matchStats.teams["home"].sub[j].playerOff == i + 1)
                        {
                            fixture.tm1_timefinished[i] = (int)Mathf.Ceil(matchStats.teams["home"].sub[j].time / 60f);
                            playerfinished = true;
                            break;
                        }
                    }

                    // Otherwise set to be the end of the match.
                    if (!playerfinished)
                    {
                        fixture.tm1_timefinished[i] = 90;
                    }

                    // Get player rating   
                    float playerrating = 0f;

                    if (matchStats.teams["home"].playerStats[i + 1] != null)
                    {
                        playerrating = matchStats.teams["home"].playerStats[i + 1].perf;
                    }

                    if (playerrating < 0 || playerrating > 10)
                    {
                        playerrating = 5;
                    }

                    fixture.tm1_performance[i] = (int)playerrating;
                }
                else
                {
                    fixture.tm1_timestarted[i] = -1;
                    fixture.tm1_timefinished[i] = -1;
                    fixture.tm1_performance[i] = 0;
                }
                #endregion
                #region Away team players
                fixture.tm2_playerid[i] = fi.fixtureInfo.away.players[i + 1].id;
                playerstarted = false;
                playerfinished = false;

                if (i < matchSetup.playerSetup.starting)
                {
                    fixture.tm2_timestarted[i] = 0;
                    playerstarted = true;
                }
                else
                {
                    for (int j = 0; j < matchStats.teams["away"].sub.Count; j++)
                    {
                        if (matchStats.teams["away"].sub[j].playerOn == i + 1)
                        {
                            fixture.tm2_timestarted[i] = (int)Mathf.Ceil(matchStats.teams["away"].sub[j].time / 60f);
                            playerstarted = true;
                            break;
                        }
                    }
                }

                if (playerstarted)
                {
                    for (int j = 0; j < matchStats.teams["away"].sub.Count; j++)
                    {
                        if (matchStats.teams["away"].sub[j].playerOff == i + 1)
                        {
                            fixture.tm2_timefinished[i] = (int)Mathf.Ceil(matchStats.teams["away"].sub[j].time / 60f);
                            playerfinished = true;
                            break;
                        }
                    }

                    if (!playerfinished)
                    {
                        fixture.tm2_timefinished[i] = 90; // Till the end of the match
                    }

                    float playerrating = 0f;

                    if (matchStats.teams["away"].playerStats[i + 1] != null)
                    {
                        playerrating = matchStats.teams["away"].playerStats[i + 1].perf;
                    }

                    if (playerrating < 0 || playerrating > 10)
                    {
                        playerrating = 5;
                    }

                    fixture.tm2_performance[i] = (int)playerrating;
                }
                else
                {
                    fixture.tm2_timestarted[i] = -1;
                    fixture.tm2_timefinished[i] = -1;
                    fixture.tm2_performance[i] = 0;
                }
                #endregion
            }

            // The man of the match is picked from the rows just filled.
            fixture.manofmatch = FindSeMoM(fixture);
        }
    }

    /// <summary>
    /// Picks the player of either side with the highest performance who played at least 45 minutes.
    /// Ties go to more goals, and remaining ties to the earlier slot and the home side. Performance
    /// 0 never wins, and 0 is returned when nobody qualifies. Two players on 8, with one and two
    /// goals, give the second.
    /// </summary>
    public static int FindSeMoM(Fixture fixture)
    {
        int matchday_players = 18; //QU/SE constants have to be the same
        int i, j;
        int home_away, playerid, mom_playerid = 0;
        int playerstart = 0, playerend = 0, timeplayed = 0;
        int mom_ratingscore = 0, mom_goals = 0;

        for (i = 0; i < 2; i++)
        {
            for (j = 0; j < matchday_players; j++)
            {
                if (i == 0)
                {
                    home_away = 0;
                    playerstart = fixture.tm1_timestarted[j];
                    playerend = fixture.tm1_timefinished[j];
                    timeplayed = playerend - playerstart;
                    playerid = fixture.tm1_playerid[j];

                    if (playerid == 0)
                    {
                        continue;
                    }

                    int goals = GetGoalsFromFixtureForPlayer(fixture, playerid);

                    if (fixture.tm1_performance[j] > mom_ratingscore && timeplayed >= 45)
                    {
                        mom_playerid = playerid;
                        mom_ratingscore = fixture.tm1_performance[j];
                        mom_goals = goals;
                    }
                    else if (fixture.tm1_performance[j] == mom_ratingscore && timeplayed >= 45 && goals > mom_goals)
                    {
                        mom_playerid = playerid;
                        mom_ratingscore = fixture.tm1_performance[j];
                        mom_goals = goals;
                    }

                    //added condition so that player in match for less than 45 mins can't be MoM
                }
                else
                {
                    home_away = 1;
                    playerstart = fixture.tm2_timestarted[j];
                    playerend = fixture.tm2_timefinished[j];
                    timeplayed = playerend - playerstart;
                    playerid = fixture.tm2_playerid[j];

                    if (playerid == 0)
                    {
                        continue;
                    }

                    int goals = GetGoalsFromFixtureForPlayer(fixture, playerid);

                    if (fixture.tm2_performance[j] > mom_ratingscore && timeplayed >= 45)
                    {
                        mom_playerid = playerid;
                        mom_ratingscore = fixture.tm2_performance[j];
                        mom_goals = goals;
                    }
                    else if (fixture.tm2_performance[j] == mom_ratingscore && timeplayed >= 45 && goals > mom_goals)
                    {
                        mom_playerid = playerid;
                        mom_ratingscore = fixture.tm2_performance[j];
                        mom_goals = goals;
                    }
                }
            }
        }

        return mom_playerid;
    }

    /// <summary>
    /// Counts every goal credited to the player in this fixture, whatever its type.
    /// </summary>
    private static int GetGoalsFromFixtureForPlayer(Fixture fixture, int playerID)
    {
        int goalCount = 0;

        for (int i = 0; i < fixture.goal.Count; i++)
        {
            if (fixture.goal[i].playerid == playerID)
            {
                goalCount++;
            }
        }

        return goalCount;
    }

    /// <summary>
    /// Fills the shared g_fixInfo with seed, date, stadium, attendance and both teams from g_tm.
    /// Cup ties (type 3) always allow extra time and penalties. Continental games allow them for
    /// the final or a second leg, and pass on the first-leg score.
    /// </summary>
    public static void LoadFixtureToSE(Fixture fixture, DateTime fixturetime, int fixtureseed)
    {
        SeFixtureInfo.SeFixtureInfoData inst = instance.g_fixInfo.fixtureInfo;
        inst.seed = fixtureseed;
        inst.date = fixturetime.ToString();
        int stadiumDataId = fixture.stadiumid;
        // Stadium name and capacity come from the fixture's stadium ID, which PreFixture sets for
        // league games and friendlies.
        inst.stadium = StadiumData.GetName(stadiumDataId);
        inst.capacity = StadiumData.GetSize(stadiumDataId);
        inst.attendance = fixture.attendance;
        inst.home = LoadTeamToSE(instance.g_tm[0], "home", fixture);
        inst.away = LoadTeamToSE(instance.g_tm[1], "away", fixture);

        inst.extraTime = false;
        inst.penalties = false;

        if (fixture.competitiontype == 3)
        {
            inst.extraTime = true;
            inst.penalties = true;
        }
        else if (fixture.competitiontype == 4)
        {
            bool finalRequeired = EngineQuick.IsContinentalFinal(fixture);
            EngineQuick.ContinentalSecondLegDetails continentalDetails = EngineQuick.IsContinentalSecondLeg(fixture);
            inst.isLeg2 = continentalDetails.isSecondLeg;

            if (continentalDetails.firstLegFix != null)
            {
                inst.leg1HomeScore = continentalDetails.firstLegFix.score[0];
                inst.leg1AwayScore = continentalDetails.firstLegFix.score[1];
            }

            if (finalRequeired || continentalDetails.isSecondLeg)
            {
                inst.penalties = true;
                inst.extraTime = true;
            }
        }
        else
        {
            inst.isLeg2 = false;
        }
    }

    /// <summary>
    /// Converts a Team into the engine's team record. players has one more slot than the lineup and
    /// slot 0 stays empty, so engine index i+1 is lineup position i. Role indices such as captain,
    /// and the plyrinst entries, are shifted by one for the same reason.
    /// </summary>
    public static SeFixtureInfo.SeFixtureInfoTeamData LoadTeamToSE(Team tm, string homeAway, Fixture fixture)
    {
        SeFixtureInfo.SeFixtureInfoTeamData inst = new SeFixtureInfo.SeFixtureInfoTeamData();
        inst.players = new SeFixtureInfo.SePlayerInfo[tm.lineup.Length + 1];
        int clubid = tm.clubid;
        int managerid = Club.GetManagerID(clubid);
        Club thisClub = instance.g_ClubData[clubid];
        inst.clubDataID = clubid;
        inst.name = Club.GetName(clubid);
        // Clubs without a manager (an ID of 0 or below) send an empty manager name.
        inst.manager = managerid > 0 ? ManagerData.GetName(managerid) : string.Empty;
        inst.kitID = thisClub.KitID.ToString();
        inst.kitIDAway = thisClub.AwayKitID.ToString();
        inst.colour = thisClub.HomeColour1;
        inst.numberColour = thisClub.HomeColour2;
        inst.colourAway = thisClub.AwayColour1;
        inst.numberColourAway = thisClub.AwayColour2;
        // Every club other than the managed one is flagged as AI.
        inst.isAI = !(clubid == instance.ManagedClub[instance.g_currUser].ClubID);

        float facilityBoostPassing = 1f;
        float facilityBoostMoral = 1f;
        float facilityBoostStamina = 1f;

        float facilityBoostConcentration = 1f;
        float facilityBoostComposure = 1f;

        // At home the managed club gets passing, morale and stamina boosts; away it gets a morale
        // and stamina boost from a single facility. Any other club playing away gets concentration
        // and composure scaled by 2 minus a boost, so a boost of 1.1 gives 0.9.
        if (clubid == instance.ManagedClub[instance.g_currUser].ClubID)
        {
            if (homeAway == "home")
            {
                facilityBoostPassing = Facilities.GetFacilityBoost(67);
                facilityBoostMoral = Facilities.GetFacilityBoost(68);
                facilityBoostStamina = Facilities.GetFacilityBoost(69);
            }
            else
            {
                facilityBoostMoral = Facilities.GetFacilityBoost(72);
                facilityBoostStamina = Facilities.GetFacilityBoost(72);
            }
        }
        else if (homeAway == "away")
        {
            facilityBoostConcentration = 2f - Facilities.GetFacilityBoost(70);
            facilityBoostComposure = 2f - Facilities.GetFacilityBoost(71);
        }

        for (int i = 0; i < tm.lineup.Length; i++)
        {
            int playerid = tm.lineup[i];
            inst.players[i + 1] = new SeFixtureInfo.SePlayerInfo();

            SeFixtureInfo.SePlayerInfo player = inst.players[i + 1];
            player.id = playerid;

            // Morale factor from 0.75 upward: a morale of 10 with no boost gives 1.0, 6 gives 0.9
            // and 0 gives 0.75.
            float moral = Player.GetMorale(playerid, instance.CurrentDate) * facilityBoostMoral / 10f * 0.25f + 0.75f;
            player.foreName = PlayerData.GetForename(playerid);
            player.surName = PlayerData.GetSurname(playerid);
            player.pos = PlayerData.GetPosition(playerid);

            player.injType = 0;
            // GetFoot values 0, 1 and 2 map to r, l and b.
            player.foot = new string[] { "r", "l", "b" }[PlayerData.GetFoot(playerid)];
            player.rating = Player.GetMatchDayRating(playerid);
            player.fitness = Player.GetFitness(playerid, DateTime.MinValue);
            int playerheight = PlayerData.GetHeight(playerid);

            // Height in centimetres becomes metres, so 185 gives 1.85; values of 0 or below leave
            // the default.
            if (playerheight > 0)
            {
                player.height = playerheight / 100f;
            }

            int weight = PlayerData.GetWeight(playerid);

            if (weight > 0)
            {
                player.weight = weight;
            }

            // Attribute indices are fixed positions in att.attrs, and the same index feeds
            // different skills for keepers and outfield players.
            PlayerAttributes att = Attributes.GetAttributesForMatchEngine(playerid, null);
            //Aggression
            player.aggression = (float)att.attrs[0];
            //Composure
            player.composure = (float)att.attrs[1] * facilityBoostComposure * moral;
            //Concentration
            player.concentration = (float)att.attrs[2] * facilityBoostConcentration * moral;
            //Pace
            player.pace = (float)att.attrs[4];
            //Strength
            player.strength = (float)att.attrs[5];
            //aerial ability
            player.aerialAbility = (float)att.attrs[6];
            //Leadership
            player.leadership = (float)att.attrs[8] * moral;

            // Index 15 feeds keeper positioning and index 12 outfield positioning; the keeper
            // branch below also reads 12 for handling.
            if (att.isKeeper)
            {
                player.positioning = (float)att.attrs[15] * moral;
            }
            else
            {
                player.positioning = (float)att.attrs[12] * moral;
            }

            if (att.isKeeper)
            {
                //Keeper specific abilities
                player.commandOfArea = (float)att.attrs[10] * moral;
                player.distribution = (float)att.attrs[11] * moral * facilityBoostPassing;
                player.handling = (float)att.attrs[12] * moral;
                player.oneOnOnes = (float)att.attrs[13] * moral;
                player.shotStopping = (float)att.attrs[14] * moral;
                player.savingPenalties = (float)att.attrs[16] * moral;

                // Keepers send zero for every outfield skill, and outfield players send zero for
                // every keeper skill.
                player.flair = 0f;
                player.marking = 0f;
                player.tackling = 0f;
                player.creativity = 0f;
                player.movement = 0f;
                player.finishing = 0f;
                player.dribbling = 0f;
                player.longshots = 0f;
                player.crossing = 0f;
                player.control = 0f;
                player.longPassing = 0f;
                player.passing = 0f;
                player.corners = 0f;
                player.freekicks = 0f;
                player.penalties = 0f;
                player.stamina = 0f;
                player.workRate = 0f;
            }
            else
            {
                player.commandOfArea = 0f;
                player.distribution = 0f;
                player.handling = 0f;
                player.oneOnOnes = 0f;
                player.shotStopping = 0f;
                player.savingPenalties = 0f;

                //Out own stuff
                player.flair = (float)att.attrs[7] * moral;

                //out defender stuff
                player.marking = (float)att.attrs[10] * moral;
                player.tackling = (float)att.attrs[11] * moral;

                //our midfielder stuff
                player.creativity = (float)att.attrs[13] * moral;

                //our forward stuff
                player.movement = (float)att.attrs[14] * moral;
                player.finishing = (float)att.attrs[15] * moral;
                // Dribbling is scaled by morale twice, so a factor of 0.9 gives 0.81.
                player.dribbling = (float)att.attrs[16] * moral * moral;
                player.longshots = (float)att.attrs[17];

                //our midfield and forward stuff
                player.crossing = (float)att.attrs[18] * moral * facilityBoostPassing;
                player.control = (float)att.attrs[19] * moral;

                //our defender and midfielder stuff
                player.longPassing = (float)att.attrs[20] * moral * facilityBoostPassing;
                player.passing = (float)att.attrs[21] * moral * facilityBoostPassing;

                //our whole player stuff
                player.corners = (float)att.attrs[22] * moral * facilityBoostPassing;
                player.freekicks = (float)att.attrs[23] * moral;
                player.penalties = (float)att.attrs[24] * moral;
                player.stamina = (float)att.attrs[25] * moral * facilityBoostStamina;
                player.workRate = (float)att.attrs[27] * moral * facilityBoostStamina;
            }
        }

        inst.formationID = tm.formationid;

        inst.inst = new cInstructions();

        cInstructions instructions = inst.inst;
        instructions.attackingstyle = tm.attackingstyle;
        instructions.captain = tm.captain + 1;
        instructions.cornertaker = tm.cornertaker + 1;
        instructions.counterattack = tm.counterattack;
        instructions.deadballtaker = tm.deadballtaker + 1;
        instructions.formationid = tm.formationid;
        instructions.menbehindball = tm.menbehindball;
        instructions.mentality = tm.mentality;
        instructions.passingstyleid = tm.passingstyleid;
        instructions.penaltytaker = tm.penaltytaker + 1;
        instructions.playmaker = tm.playmaker + 1;
        instructions.playoffside = tm.playoffside;
        instructions.pressingid = tm.pressingid;
        instructions.tacklingstyle = tm.tacklingstyle;
        instructions.targetman = tm.targetman + 1;
        instructions.tempoid = tm.tempoid;
        instructions.tightmarking = tm.tightmarking;
        instructions.useplaymaker = tm.useplaymaker;
        instructions.usetargetman = tm.usetargetman;
        // The instruction array is shifted by one, like the players array.
        instructions.plyrinst = new int[tm.plyrinst.Length + 1];

        for (int i = 0; i < tm.plyrinst.Length; i++)
        {
            instructions.plyrinst[i + 1] = tm.plyrinst[i];
        }

        return inst;
    }
    #endregion
    #endregion

    /// <summary>
    /// Posts the fixture. Checks if the players are injured or not during the game or suspended. Also this function calculates the match morale.
    /// </summary>
    /// <param name="fixture">Fixture.</param>
    /// <param name="fixturetime">Fixturetime.</param>
    public static void PostFixture(Fixture fixture, DateTime fixturetime)
    {
        // Normal, non-replay post-processing.
        PostFixture(fixture, fixturetime, false);
    }

    /// <summary>
    /// Applies the consequences of a played fixture: injuries, bans, the user's match finances,
    /// board confidence and morale, then cup or continental progress. Messages and money are
    /// limited to the managed club, to non-replays and to fixtures within 180 minutes of
    /// CurrentDate, so reprocessing an older fixture does not repeat them.
    /// </summary>
    public static void PostFixture(Fixture fixture, DateTime fixturetime, bool replay)
    {
        if (fixture.possession[0] == 0 || fixture.possession[1] == 0)
        {
            Debug.LogError("Game::PostFixture() - called for a fixture that has not yet been played");

            // hack to add: possession = 50,50, score = 5-0 for userclub, 0 for the other side
            // if only against the guys
            if (fixture.clubid[0] == instance.ManagedClub[instance.g_currUser].ClubID ||
                    fixture.clubid[1] == instance.ManagedClub[instance.g_currUser].ClubID)
            {
                fixture.possession[0] = 50;
                fixture.possession[1] = 50;
                int ix = fixture.clubid[0] == instance.ManagedClub[instance.g_currUser].ClubID ? 0 : 1;
                fixture.score[ix] = 5;
                fixture.score[1 - ix] = 0;
            }
        }

        bool friendlyMatch = false;

        if (fixture.competitiontype == 5)
        {
            friendlyMatch = true;
        }

        #region Player Injury

        int managedClubID = instance.ManagedClub[instance.g_currUser].ClubID;
        int managerhome_away = -1;
        int managerhome_away2 = -1;

        if (fixture.clubid[0] == managedClubID)
        {
            managerhome_away = 0;
            managerhome_away2 = 1;
        }
        else if (fixture.clubid[1] == managedClubID)
        {
            managerhome_away = 1;
            managerhome_away2 = 0;
        } // away

        List<int> currentPlayers = null;

        // Dealing with match morale
        bool saveMatchMorale = true;

        // Association of the managed club; only injuries to players of this association are
        // recorded below.
        int associd = Club.GetAssociationID(managedClubID);

        if (managerhome_away != -1)
        {
            // Squad as of the fixture time, used for messages and the morale pass.
            currentPlayers = Club.GetPlayers(managedClubID, fixturetime);

            // Fixtures older than the latest one already played do not move
            // LatestFixturePlayedDate.
            if (fixturetime < instance.ManagedClub[instance.g_currUser].LatestFixturePlayedDate)
            {
                saveMatchMorale = false;
            }
            else
            {
                instance.ManagedClub[instance.g_currUser].LatestFixturePlayedDate = fixturetime;
            }
        }

        // Home away in fixture
        for (int i = 0; i < fixture.injury.Count; i++)
        {
            int injuryPlayerDataID = fixture.injury[i].playerid;

            if (Player.GetAssociationID(injuryPlayerDataID) == associd) // By playing, injury is the associations problem
            {
                System.DateTime injuryEnd = fixturetime.AddDays(fixture.injury[i].length);
                int injuryType = fixture.injury[i].type;

                // Injuries are kept as parallel start, end and type lists per player, and a second
                // injury at the same fixture time is ignored.
                if (!instance.g_injuredPlayers.InjuryStart.ContainsKey(injuryPlayerDataID))
                {
                    instance.g_injuredPlayers.InjuryStart.Add(injuryPlayerDataID, new ListDate());

                    instance.g_injuredPlayers.InjuryStart[injuryPlayerDataID].Add(fixturetime);

                    instance.g_injuredPlayers.InjuryEnd.Add(injuryPlayerDataID, new ListDate());

                    instance.g_injuredPlayers.InjuryEnd[injuryPlayerDataID].Add(injuryEnd);

                    instance.g_injuredPlayers.InjuryType.Add(injuryPlayerDataID, new ListInt());

                    instance.g_injuredPlayers.InjuryType[injuryPlayerDataID].Add(injuryType);
                }
                else
                {
                    if (!instance.g_injuredPlayers.InjuryStart[injuryPlayerDataID].Contains(fixturetime))
                    {
                        instance.g_injuredPlayers.InjuryStart[injuryPlayerDataID].Add(fixturetime);

                        instance.g_injuredPlayers.InjuryEnd[injuryPlayerDataID].Add(injuryEnd);

                        instance.g_injuredPlayers.InjuryType[injuryPlayerDataID].Add(injuryType);
                    }
                }

                // Injury messages reach the user only for players in the managed squad, outside
                // replays and within 180 minutes of CurrentDate.
                if (managerhome_away != -1 && replay == false && currentPlayers.Contains(injuryPlayerDataID))
                {
                    if ((instance.CurrentDate - fixturetime).TotalMinutes < 180) // probably added this in to stop pre-season friendly injury/red card/ban messages? // AH yes because the managed fixtures aren't deleted fast enough
                    {
                        Messages.Add(105, (object)injuryPlayerDataID, fixture.clubid[managerhome_away2], fixture.injury[i].length, injuryEnd, injuryType);
                        // add an additional message to say the Team Doctor believes the player should rest for 2-4 weeks and then starts back in training instead of in team.
                        if (fixture.injury[i].length > 60)
                        {
                            Messages.Add(220, (object)injuryPlayerDataID);
                        }

                        //worsen players fitness level but not very much - manager's fault for not
                        //asking doc to monitor each players fitness between matches
                        PlayerStatusInfo psi = Player.GetStatus(injuryPlayerDataID);

                        // Fitness above 50 loses 10 plus the injury length plus one, and anything
                        // below 40 becomes 40 to 49. Fitness 80 with a 14-day injury gives 55;
                        // fitness 60 with 20 days gives 29, which becomes 40 to 49.
                        if (psi.fitness > 50)
                        {
                            psi.fitness -= 10; //match effort  
                            psi.fitness -= (fixture.injury[i].length + 1);

                            if (psi.fitness < 40)
                            {
                                psi.fitness = 40 + instance.Random.GetRand() % 10;
                            }
                        }
                    }
                }
            }
        }

        #endregion
        #region Player Suspension
        if (!friendlyMatch)
        {
            // Recent bans are cleared and refilled for each non-friendly fixture.
            instance.g_recentbans = new List<int>();
            for (int i = 0; i < fixture.red.Count; i++)
            {
                int redpid = fixture.red[i].playerid;
                // A red card bans for 3 matches, or for 1 when the player also had two yellows in
                // the fixture. The ban overwrites any ban already held in that competition or
                // association.
                int suspensionLength = 3;
                int cardCount = 0;

                for (int j = 0; j < fixture.yellow.Count; j++)
                {
                    if (fixture.yellow[j].playerid == redpid)
                    {
                        if (++cardCount >= 2)
                        {
                            suspensionLength = 1;
                            break;
                        }
                    }
                }

                if (fixture.competitiontype == 4)
                {
                    if (instance.g_continentalCompetitions[fixture.competitionid].matchban.ContainsKey(redpid))
                    {
                        instance.g_continentalCompetitions[fixture.competitionid].matchban[redpid] = suspensionLength;
                    }
                    else
                    {
                        instance.g_continentalCompetitions[fixture.competitionid].matchban.Add(redpid, suspensionLength);
                    }

                    instance.g_recentbans.Add(redpid);
                }
                else //leagues & domestic cups
                {
                    if (instance.g_association[fixture.countryid].MatchBan.ContainsKey(redpid))
                    {
                        instance.g_association[fixture.countryid].MatchBan[redpid] = suspensionLength;
                    }
                    else
                    {
                        instance.g_association[fixture.countryid].MatchBan.Add(redpid, suspensionLength);
                    }

                    instance.g_recentbans.Add(redpid);
                }

                // Ban messages follow the same rules as injury messages: managed squad only, no
                // replays, and within 180 minutes.
                if (managerhome_away != -1 && replay == false && currentPlayers.IndexOf(redpid) != -1)
                {
                    if ((instance.CurrentDate - fixturetime).TotalMinutes < 180)
                    {
                        Messages.Add(106, (object)redpid, fixture.clubid[managerhome_away2], suspensionLength, fixture.competitiontype);
                    }
                }
            }
        }
        #endregion

        #region Cleanup

        // Match finances apply to the user's club only. Home games earn gate, sponsorship,
        // merchandise and other income and pay maintenance. With attendance 20000, ticket price 30
        // and all boosts at 1, that is 960000, 336000, 96000 and 30000, less 138000, a net
        // 1284000. Away games earn nothing here except league TV money.
        if (managerhome_away != -1 && replay == false && (instance.CurrentDate - fixturetime).TotalMinutes < 180)
            //it's to stop prematch save presenting attendance/maint costs a second time
            //add on one day match income
        {
            double homegate, tvmoney, sponsor, merchandise, othersources;
            double maintenanceoutgoing;
            if (fixture.clubid[0] == managedClubID)
            {
                float merchBoost = Facilities.GetFacilityBoost(56);
                float corporateHospitalityBoost = Facilities.GetFacilityBoost(59);
                float moneymultp0 = Facilities.GetFacilityBoost(63);
                homegate = fixture.attendance * (instance.ManagedClub[instance.g_currUser].TicketPrice * moneymultp0) * 1.6 * corporateHospitalityBoost;
                sponsor = (fixture.attendance * instance.ManagedClub[instance.g_currUser].TicketPrice * 0.56) *
                          merchBoost;
                merchandise = (fixture.attendance * instance.ManagedClub[instance.g_currUser].TicketPrice * 0.16) *
                          merchBoost * corporateHospitalityBoost;
                othersources = (fixture.attendance * instance.ManagedClub[instance.g_currUser].TicketPrice * 0.05) * corporateHospitalityBoost;
                tvmoney = 0;
                float maintenanceRepairsBoost = Facilities.GetFacilityBoost(72);
                maintenanceoutgoing = fixture.attendance * instance.ManagedClub[instance.g_currUser].TicketPrice * 0.23 * maintenanceRepairsBoost;
                // Each facility boost above 1 cuts maintenance by that fraction: boosts of 1.2 and
                // 1.1 leave 0.8 times 0.9, which is 72 per cent.
                maintenanceoutgoing -= maintenanceoutgoing * (Facilities.GetFacilityBoost(66) - 1);
                maintenanceoutgoing -= maintenanceoutgoing * (Facilities.GetFacilityBoost(65) - 1);
            }
            else
            {
                homegate = 0;
                tvmoney = 0;
                sponsor = 0;
                merchandise = 0;
                othersources = 0;
                maintenanceoutgoing = 0;
            }

            if (fixture.competitiontype == 2)
            {
                float clubChannelBoost = Facilities.GetFacilityBoost(58);
                float globalBrandingBoost = Facilities.GetFacilityBoost(60);

                sponsor = sponsor * clubChannelBoost * globalBrandingBoost;
                tvmoney = instance.ManagedClub[instance.g_currUser].TvMoney * clubChannelBoost * globalBrandingBoost;
            }
            else if (fixture.competitiontype == 3)
            {
                // Cup ties replace gate income with 0.4 times attendance times ticket price.
                homegate = fixture.attendance * instance.ManagedClub[instance.g_currUser].TicketPrice * 0.4;
            }

            double amount = homegate + tvmoney + sponsor + merchandise + othersources;
            amount -= maintenanceoutgoing;

            if (instance.ManagedClub[instance.g_currUser].BalanceSheet != null && instance.ManagedClub[instance.g_currUser].BalanceSheet[instance.ManagedClub[instance.g_currUser].CurrentBalanceSheet] != null)
            {
                instance.ManagedClub[instance.g_currUser].BalanceSheet[instance.ManagedClub[instance.g_currUser].CurrentBalanceSheet].GateReceipts += homegate;
                instance.ManagedClub[instance.g_currUser].BalanceSheet[instance.ManagedClub[instance.g_currUser].CurrentBalanceSheet].TVRevenue += tvmoney;
                instance.ManagedClub[instance.g_currUser].BalanceSheet[instance.ManagedClub[instance.g_currUser].CurrentBalanceSheet].Sponsor += sponsor;
                instance.ManagedClub[instance.g_currUser].BalanceSheet[instance.ManagedClub[instance.g_currUser].CurrentBalanceSheet].Merchandise += merchandise;
                instance.ManagedClub[instance.g_currUser].BalanceSheet[instance.ManagedClub[instance.g_currUser].CurrentBalanceSheet].OtherIncome += othersources;
                instance.ManagedClub[instance.g_currUser].BalanceSheet[instance.ManagedClub[instance.g_currUser].CurrentBalanceSheet].GroundMaintenance += maintenanceoutgoing;

                instance.ManagedClub[instance.g_currUser].Balance += amount;
            }

            // Manager confidence on results
            if (fixture.score[managerhome_away] > fixture.score[managerhome_away2])
            {
                // Board confidence moves by 1 to 10 per win or loss and is clamped to 0..100.
                instance.g_boardConfidencePercentage += Game.instance.Random.GetRand(1, 10);
            }
            else if (fixture.score[managerhome_away] < fixture.score[managerhome_away2])
            {
                instance.g_boardConfidencePercentage -= Game.instance.Random.GetRand(1, 10);
            }

            if (instance.g_boardConfidencePercentage > 100)
            {
                instance.g_boardConfidencePercentage = 100;
            }
            else if (instance.g_boardConfidencePercentage < 0)
            {
                instance.g_boardConfidencePercentage = 0;
            }

            // Morale update for the squad in competitive games. The top 15 by rating count as top
            // players. Players who took part start from +1 for a win and -1 for a loss. In a big
            // match, an available top player who did not play gets -1, and a non-top player who
            // played without losing gets +1.
            if (fixture.competitiontype != 5)
            {
                // Changes with match results
                int playerCount = currentPlayers.Count;
                Constants.MatchOutcome theresult = Constants.MatchOutcome.Drawn;

                if (fixture.score[0] != fixture.score[1])
                {
                    if (fixture.score[0] > fixture.score[1])
                    {
                        // The outcome is seen from the managed club's side: a home win is Won when
                        // the club plays at home and Lost when it plays away.
                        theresult = (Constants.MatchOutcome)(managerhome_away == 0 ? Constants.MatchOutcome.Won : Constants.MatchOutcome.Lost);
                    }
                    else
                    {
                        theresult = (Constants.MatchOutcome)(managerhome_away == 1 ? Constants.MatchOutcome.Won : Constants.MatchOutcome.Lost);
                    }
                }

                bool bigMatch = Fixture.IsBigMatch(fixture);

                // The squad is sorted by rating, so Take(15) gives the top players.
                currentPlayers.Sort(CustomSort.SortByRatingDesc);
                List<int> topPlayers = currentPlayers.Take(15).ToList();
                for (int i = 0; i < playerCount; i++)
                {
                    int playerid = currentPlayers[i]; // Getting playerid, now need to find the index.
                    int index;

                    if (managerhome_away == 0)
                    {
                        index = System.Array.IndexOf(fixture.tm1_playerid, playerid);
                    }
                    else
                    {
                        index = System.Array.IndexOf(fixture.tm2_playerid, playerid);
                    }

                    bool isTopPlayer = topPlayers.IndexOf(playerid) > -1;

                    bool isAvailable = true;
                    int performance = 0; // if the user checks into the history of the match
                    int moraleChange = 0; // if there is no save yet and the user hangs onto the club and the players, the club can become unhappy for no reason

                    if (index > -1)
                    {
                        // An index of -1 means the player was not in the matchday squad, leaving
                        // performance at 0.
                        performance = (managerhome_away == 0 ? fixture.tm1_performance[index] : fixture.tm2_performance[index]);
                    }

                    if (performance > 0)
                    {
                        moraleChange = theresult == Constants.MatchOutcome.Drawn
                                       ? 0
                                       : (int)theresult == (int)Constants.MatchOutcome.Won ? 1 : -1;
                    }

                    if (bigMatch)
                    {
                        if (isTopPlayer && performance == 0)
                        {
                            isAvailable = Player.IsInjured(playerid, instance.CurrentDate) == false &&
                                Player.IsSuspended(playerid, instance.ManagedClub[0].AssociationID, fixture.competitiontype, (int)fixture.competitionid) == false;

                            if (isAvailable)
                            {
                                moraleChange = -1;
                            }
                        }
                        else if (!isTopPlayer && performance > 0 && theresult != Constants.MatchOutcome.Lost)
                        {
                            moraleChange = 1;
                        }
                    }

                    // Participants: a red card gives -2, an injury -1, performance 9 or more +1, 4
                    // or less -1, and 5 a one-in-three chance of -1. Otherwise the result-based
                    // change applies with a one-in-ten chance; in big matches the chance is one in
                    // two for top players and certain for the others.
                    if (performance > 0)
                    {
                        bool EventRedThisMatch = false;
                        bool EventInjuryThisMatch = false;

                        foreach (GameEvent gameEvent in fixture.red)
                        {
                            if (gameEvent.playerid == playerid)
                            {
                                EventRedThisMatch = true;
                                break;
                            }
                        }

                        foreach (Injury injury in fixture.injury)
                        {
                            if (injury.playerid == playerid)
                            {
                                EventInjuryThisMatch = true;
                                break;
                            }
                        }

                        if (EventRedThisMatch)
                        {
                            Player.ChangeMorale(currentPlayers[i], -2, true);
                        }
                        else if (EventInjuryThisMatch)
                        {
                            Player.ChangeMorale(currentPlayers[i], -1, true);
                        }
                        else if (performance >= 9)
                        {
                            Player.ChangeMorale(currentPlayers[i], 1, true);
                        }
                        else if (performance > 0 && performance < 6)
                        {
                            if (performance <= 4)
                            {
                                Player.ChangeMorale(currentPlayers[i], -1, true);
                            }
                            else if (instance.Random.GetRand() % 3 == 0)
                            {
                                Player.ChangeMorale(currentPlayers[i], -1, true);
                            }
                        }
                        else if (moraleChange != 0)
                        {
                            //IF PLAYED?, determine faster morale deterioration of team players
                            int percPenalty = 10; //moral decreases more often after a bad result for top team players
                            if (bigMatch)
                            {
                                percPenalty = isTopPlayer ? 2 : 1;
                            }
                            if (instance.Random.GetRand() % percPenalty == 0)
                            {
                                Player.ChangeMorale(currentPlayers[i], moraleChange, true);
                            }
                        }
                    }
                    else
                    {
                        // Non-participants get any change set for them with a 50 per cent chance.
                        if (moraleChange != 0 && instance.Random.GetRand() % 2 == 0)
                        {
                            Player.ChangeMorale(currentPlayers[i], moraleChange, true);
                        }
                    }
                }
            }
        }
        #endregion

        #region cups and continental comps

        // Cup and continental progress are handled after money and morale.
        if (fixture.competitiontype == 3)
        {
            Cup.PostFixture(fixture, fixturetime, replay);
        }
        else if (fixture.competitiontype == 4)
        {
            ContinentalComp.PostFixture(fixture, fixturetime);
        }
        #endregion
        // Random-event messages are cleared only after the user's own fixtures.
        if (replay == false && Fixture.IsFixtureForClub(fixture, Game.GetCurrentUserClubID()))
        {
            RandomEvent.ClearOldMessages();
        }
    }

    /// <summary>
    /// Builds text explaining one morale decision from the same inputs PostFixture uses.
    /// matchEventMorale values 1 to 5 correspond to the red card, injury, great, awful and bad game
    /// cases, and 0 explains result or big-match reasons. The text is kept in a local variable.
    /// </summary>
    private static void _DebugMatchDayMoraleChange(int playerId, bool isAvailable, int moraleChange, bool isTopPlayer,
            bool isBigMatch, Constants.MatchOutcome outcome, int performance, int matchEventMorale)
    {
        string message = string.Empty;

        if (matchEventMorale == 0)
        {
            message = performance == 0
                      ? "Did not participate in match, so is no change in morale. "
                      : "Played in match which is the team " + (outcome == Constants.MatchOutcome.Drawn
                              ? "Drawn, so no change in morale (" + moraleChange + ")"
                              : (int)outcome == (int)Constants.MatchOutcome.Won
                              ? "Won, so chance to increase in morale (" + moraleChange + ")"
                              : "Lost, so chance to decrease in morale (" + moraleChange + ")");

            if (isBigMatch && performance == 0 && isTopPlayer && isAvailable)
            {
                message =
                    "Is a top player who did not participate in a big game, so chance to decrease in morale (" + moraleChange + ")";
            }
            else if (isBigMatch && performance > 0 && outcome != Constants.MatchOutcome.Lost && !isTopPlayer)
            {
                message =
                    "Is not a top player who played a part in a big game, which wasn't a defeat, so increase in morale (" + moraleChange + ")";
            }
        }
        else
        {
            switch (matchEventMorale)
            {
                case 1:
                    message = "Player was sent off in the match, so decrease morale (" + moraleChange + ")";
                    break;
                case 2:
                    message = "Player was injured in the match, so decrease morale (" + moraleChange + ")";
                    break;
                case 3:
                    message = "Player had a great game, so increase morale (" + moraleChange + ")";
                    break;
                case 4:
                    message = "Player had an awful game, so decrease morale (" + moraleChange + ")";
                    break;
                case 5:
                    message = "Player had an bad game, so POSSIBLY decrease morale (" + moraleChange + ")";
                    break;
                default:
                    message = "Error";
                    break;
            }
        }
    }

    /// <summary>
    /// Tells us if the passed club has a match today
    /// ( ! during the normal loop of simulating / selecting continue )
    /// </summary>
    public static Fixture ClubHasUnplayedMatchToday(int clubid)
    {
        // Any unplayed fixture of the club on the current calendar day.
        return ClubHasUnplayedMatchOnDate(clubid, instance.CurrentDate);
    }

    /// <summary>
    /// Looks from midnight of thedate up to midnight of the next day for an unplayed fixture of the
    /// club. It stops at the first fixture set dated on or after the next midnight, which relies on
    /// the schedule being in date order.
    /// </summary>
    public static Fixture ClubHasUnplayedMatchOnDate(int clubid, DateTime thedate)
    {
        if (clubid == 0)
        {
            return null;
        }

        DateTime date = Helpers.TruncateDate(thedate);
        DateTime tomorrow = date.AddDays(1);
        tomorrow.AddSeconds(-60);

        FixtureSetList fixtureSetList = instance.g_season.Schedule.schedule;
        for (int i = fixtureSetList.Count(), j = 0; j < i; j++)
        {
            if (fixtureSetList[j].Date >= tomorrow)
            {
                return null;
            }
            else if (fixtureSetList[j].Date >= date && fixtureSetList[j].Date <= tomorrow)
            {
                List<Fixture> fList = fixtureSetList[j].Fixtures;

                for (int k = fList.Count, l = 0; l < k; l++)
                {
                    Fixture f = fList[l];

                    if (f.possession[0] == 0)
                    {
                        if (f.clubid[0] == clubid || f.clubid[1] == clubid)
                        {
                            return f;
                        }
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first unplayed fixture of any club in a fixture set dated from one day before
    /// thedate up to thedate.
    /// </summary>
    public static Fixture AssociationHasUnplayedMatchToday(DateTime thedate)
    {
        DateTime tomorrow = thedate.AddDays(-1);
        tomorrow.AddSeconds(-60);
        FixtureSetList fixtureSetList = instance.g_season.Schedule.schedule;

        for (int i = fixtureSetList.Count(), j = 0; j < i; j++)
        {
            if (fixtureSetList[j].Date >= tomorrow && fixtureSetList[j].Date <= thedate)
            {
                List<Fixture> fList = fixtureSetList[j].Fixtures;

                for (int k = fList.Count, l = 0; l < k; l++)
                {
                    Fixture f = fList[l];

                    if (f.possession[0] == 0)
                    {
                        return f;
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Checks the current date.
    /// </summary>
    public static bool AssociationHasUnplayedMatch(int associd)
    {
        return AssociationHasUnplayedMatch(associd, DateTime.MinValue);
    }

    public static bool AssociationHasUnplayedMatch(int associd, DateTime thedate)
    {
        return AssociationHasUnplayedMatch(associd, thedate, null);
    }

    /// <summary>
    /// True when the fixture set for the date holds an unplayed fixture, skipping continental ones
    /// when includeContinentalComps is false. associd only decides whether to search at all:
    /// unknown associations give false, and fixtures of any association count. A null flag means
    /// true, and DateTime.MinValue means CurrentDate.
    /// </summary>
    public static bool AssociationHasUnplayedMatch(int associd, DateTime thedate, bool? includeContinentalComps)
    {
        if (!instance.g_association.ContainsKey(associd))
        {
            return false;
        }

        if (!(includeContinentalComps != null))
        {
            includeContinentalComps = true;
        }

        if (thedate == DateTime.MinValue)
        {
            thedate = instance.CurrentDate;
        }

        FixtureSet m_FixtureSet = Season.FindFixturesForDate(instance.g_season.Schedule.schedule, thedate);

        if (m_FixtureSet == null)
        {
            return false;
        }

        for (int k = m_FixtureSet.Fixtures.Count, l = 0; l < k; l++)
        {
            if (m_FixtureSet.Fixtures[l].possession[0] == 0)
            {
                if (m_FixtureSet.Fixtures[l].competitiontype == 4 && !includeContinentalComps.Value)
                {
                    continue;
                }

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns game/not game by searching for unplayed matches for the singular fixture day being played now
    /// </summary>
    /// <returns>The has unplayed match now.</returns>
    /// <param name="clubid">Clubid.</param>
    /// <param name="thedate">Thedate.</param>
    public static Fixture ClubHasUnplayedMatchNow(int clubid, DateTime thedate)
    {
        // Like ClubHasUnplayedMatchOnDate, but the fixture set's date must equal thedate exactly,
        // time of day included.
        if (clubid == 0)
        {
            return null;
        }

        DateTime date = Helpers.TruncateDate(thedate);
        DateTime tomorrow = date.AddDays(1);
        tomorrow.AddSeconds(-60);
        FixtureSetList fixtureSetList = instance.g_season.Schedule.schedule;

        for (int i = fixtureSetList.Count(), j = 0; j < i; j++)
        {
            if (fixtureSetList[j].Date >= tomorrow)
            {
                return null;
            }
            else if (fixtureSetList[j].Date == thedate)
            {
                List<Fixture> fList = fixtureSetList[j].Fixtures;

                for (int k = fList.Count, l = 0; l < k; l++)
                {
                    Fixture f = fList[l];

                    if (f.possession[0] == 0)
                    {
                        if (f.clubid[0] == clubid || f.clubid[1] == clubid)
                        {
                            return f;
                        }
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns null when the club has no transfer profile.
    /// </summary>
    public TransferProfile getTransferProfile(int clubid)
    {
        TransferProfile t = null;

        if (g_clubdata_transferprofile.ContainsKey(clubid))
        {
            t = g_clubdata_transferprofile[clubid];
        }

        return t;
    }

    /// <summary>
    /// Returns DateTime.MinValue when the club has no recorded loan date.
    /// </summary>
    public DateTime getLastLoanDate(int id)
    {
        if (g_clubdata_lastloandate.ContainsKey(id))
        {
            return g_clubdata_lastloandate[id];
        }

        return DateTime.MinValue;
    }
    #region Award Games

    /// <summary>
    /// Manager of the month, keyed by the month of the date 28 days ago. A month already present is
    /// skipped, so it runs once per month key until resetAwards. League fixtures in the window
    /// score points per club through calculatePointsForManagerAward, grouped by competitionid, and
    /// the highest total in each group wins.
    /// </summary>
    private void managerOfTheMonth()
    {
        DateTime monthAgo = CurrentDate.AddSeconds(-2419200);
        int month = monthAgo.Month;

        if (!g_ManagersOfTheMonth.ContainsKey(month))
        {
            g_ManagersOfTheMonth.Add(month, new ManagerList());
        }
        else
        {
            return;
        }

        Dictionary<int, Dictionary<int, int>> scoreManager = new Dictionary<int, Dictionary<int, int>>();

        for (int i = 0; i < g_season.Schedule.schedule.Count(); i++)
        {
            FixtureSet fs = g_season.Schedule.schedule[i];

            if (fs.Date >= monthAgo && fs.Date <= CurrentDate)
            {
                for (int j = 0; j < fs.Fixtures.Count; j++)
                {
                    if (Fixture.IsLeague(fs.Fixtures[j]))
                    {
                        int divisionID = fs.Fixtures[j].competitionid;

                        if (!scoreManager.ContainsKey(divisionID))
                        {
                            scoreManager.Add(divisionID, new Dictionary<int, int>());
                        }

                        int club1ID = fs.Fixtures[j].clubid[0];
                        int club2Id = fs.Fixtures[j].clubid[1];

                        int club1Score = fs.Fixtures[j].score[0];
                        int club2Score = fs.Fixtures[j].score[1];

                        int club1Rating = Club.GetAverageRating(club1ID);
                        int club2Rating = Club.GetAverageRating(club2Id);

                        List<int> points = calculatePointsForManagerAward(club1Rating, club2Rating, club1Score, club2Score);

                        if (!scoreManager[divisionID].ContainsKey(club1ID))
                        {
                            scoreManager[divisionID].Add(club1ID, 0);
                        }

                        if (!scoreManager[divisionID].ContainsKey(club2Id))
                        {
                            scoreManager[divisionID].Add(club2Id, 0);
                        }

                        scoreManager[divisionID][club1ID] =
                            scoreManager[divisionID][club1ID] + points[0];
                        scoreManager[divisionID][club2Id] =
                            scoreManager[divisionID][club2Id] + points[1];
                    }
                }
            }
        }

        foreach (int division in scoreManager.Keys)
        {
            Manager m = new Manager();
            int score = 0;

            // Strict > means the first club to reach the top score keeps the award on a tie, and a
            // group in which no club scored gets an empty Manager.
            foreach (int clubId in scoreManager[division].Keys)
            {
                if (scoreManager[division][clubId] > score)
                {
                    int managerId = Club.GetManagerID(clubId);
                    string managerName = ManagerData.GetName(managerId);
                    int leaguedivision = Club.GetDivision(clubId);
                    m.division = leaguedivision;
                    m.clubID = clubId;
                    m.points = scoreManager[division][clubId];
                    m.managerName = managerName;
                    score = scoreManager[division][clubId];
                }
            }

            g_ManagersOfTheMonth[month].Add(m);
        }

        // Add message
        Messages.Add(902, g_ManagersOfTheMonth[month]);
    }

    /// <summary>
    /// Returns [club1, club2] points weighted by rating. When club 1 is rated higher, it gets 3 for
    /// a win and 1 for a draw, while club 2 gets 5 for a win and 2 for a draw; the mirror applies
    /// when club 2 is higher. Equal ratings give 3, 1 and 0. Ratings 70 and 65 with a score of 1-2
    /// give [0, 5].
    /// </summary>
    private List<int> calculatePointsForManagerAward(int club1Rating, int club2Rating, int club1Score, int club2Score)
    {
        // Points are also suppossed to be differentiated by ratings
        int club1Points, club2Points;

        if (club1Rating > club2Rating)
        {
            // Favourite
            if (club1Score > club2Score)
            {
                club1Points = 3;
                club2Points = 0;
            }
            else if (club2Score > club1Score)
            {
                club1Points = 0;
                club2Points = 5;
            }
            else
            {
                club1Points = 1;
                club2Points = 2;
            } // draw
        }
        else if (club2Rating > club1Rating)
        {
            if (club2Score > club1Score)
            {
                club1Points = 0;
                club2Points = 3;
            }
            else if (club1Score > club2Score)
            {
                club1Points = 5;
                club2Points = 0;
            }
            else
            {
                club2Points = 1;
                club1Points = 2;
            } // draw
        }
        else if (club1Score > club2Score) // equal ratings
        {
            club1Points = 3;
            club2Points = 0;
        }
        else if (club2Score > club1Score)
        {
            club1Points = 0;
            club2Points = 3;
        }
        else
        {
            club1Points = 1;
            club2Points = 1;
        } // draw

        return new List<int> { club1Points, club2Points };
    }

    /// <summary>
    /// Team of the month for the managed club's league. Each player with at least three form
    /// entries gets their average form and is grouped by position mask into gk, def, mid or
    /// forward, checked in that order; each group is sorted best first. Picks: one keeper; for def
    /// and mid, one left, one right and two centre by preferred position; up to two forwards. The
    /// month key works as in managerOfTheMonth.
    /// </summary>
    private void TeamOfTheMonth()
    {
        DateTime monthAgo = CurrentDate.AddSeconds(-2419200);
        int month = monthAgo.Month;

        if (!g_TeamOfTheMonth.ContainsKey(month))
        {
            g_TeamOfTheMonth.Add(month, new BestTeamDictionary());
        }
        else
        {
            return;
        }

        // Take the managed club's league
        int clubId = GetCurrentUserClubID();
        League thisLeague = Helpers.GetLeagueFromSeason(Club.GetLeagueDataId(clubId));

        int clubCount = thisLeague.NumClubs;
        Dictionary<string, Dictionary<int, float>> orderedPlayersByPostition = new Dictionary<string, Dictionary<int, float>>();

        for (int i = 0; i < clubCount; i++)
        {
            // ClubIX gives the order of clubs in the league, and every club of the league is
            // visited.
            int clubDataId = thisLeague.ClubID[thisLeague.ClubIX[i]];
            List<int> clubPlayers = Club.GetPlayers(clubDataId);
            Dictionary<int, PlayerStats> clubCurrentStats = Club.GetCurrentSeasonStats(clubDataId);

            for (int j = 0; j < clubPlayers.Count; j++)
            {
                int playerId = clubPlayers[j];
                float averagePoints = 0;
                int playerPosition = PlayerData.GetPosition(playerId);
                string formPosition = string.Empty;

                if ((playerPosition & 1) != 0)
                {
                    formPosition = "gk";
                }
                else if ((playerPosition & 14) != 0)
                {
                    formPosition = "def";
                }
                else if ((playerPosition & 8176) != 0)
                {
                    formPosition = "mid";
                }
                else if ((playerPosition & 57344) != 0)
                {
                    formPosition = "forward";
                }


                // Fewer than three form entries leave the average at 0, and such players are not
                // considered.
                if (clubCurrentStats.ContainsKey(playerId) && clubCurrentStats[playerId].form.Count >= 3)
                {
                    for (int k = 0; k < clubCurrentStats[playerId].form.Count; k++)
                    {
                        averagePoints += clubCurrentStats[playerId].form[k];
                    }

                    averagePoints /= clubCurrentStats[playerId].form.Count;
                }

                if (averagePoints > 0)
                {
                    if (!orderedPlayersByPostition.ContainsKey(formPosition))
                    {
                        orderedPlayersByPostition.Add(formPosition, new Dictionary<int, float>());
                    }

                    if (!orderedPlayersByPostition[formPosition].ContainsKey(playerId))
                    {
                        orderedPlayersByPostition[formPosition].Add(playerId, averagePoints);
                    }
                    else
                    {
                        orderedPlayersByPostition[formPosition][playerId] = averagePoints;
                    }
                }
            }
        }

        // Order
        foreach (string position in orderedPlayersByPostition.Keys.ToList())
        {
            // Each group is rebuilt as a dictionary in descending order of average, and the
            // selection below takes players in that enumeration order.
            orderedPlayersByPostition[position] = orderedPlayersByPostition[position]
                                                  .OrderByDescending(kv => kv.Value).ToDictionary(kv => kv.Key, kv => kv.Value);
        }

        BestTeamDictionary teamOfMonth = new BestTeamDictionary();
        foreach (string position in orderedPlayersByPostition.Keys)
        {
            teamOfMonth.Add(position, new PlayerForBestTeamList());
            int assignedCentreDef = 0;
            int assignedLeftDef = 0;
            int assignedRightDef = 0;
            int assignedPlayers = 0;

            foreach (int playerId in orderedPlayersByPostition[position].Keys)
            {
                int playerPos = PlayerData.GetPreferredPosition(playerId);
                float avPoints = orderedPlayersByPostition[position][playerId];

                if (position == "def" || position == "mid")
                {
                    if ((playerPos & 9362) != 0 && assignedLeftDef == 0)
                    {
                        PlayerForBestTeam t = new PlayerForBestTeam();
                        t.playerID = playerId;
                        t.playerPosition = playerPos;
                        t.posString = position + "-left";
                        t.playerAvg = avPoints;
                        teamOfMonth[position].Add(t);
                        assignedPlayers++;
                        assignedLeftDef++;
                    }
                    else if ((playerPos & 37448) != 0 && assignedRightDef == 0)
                    {
                        PlayerForBestTeam t = new PlayerForBestTeam();
                        t.playerID = playerId;
                        t.playerPosition = playerPos;
                        t.posString = position + "-right";
                        t.playerAvg = avPoints;
                        teamOfMonth[position].Add(t);
                        assignedPlayers++;
                        assignedRightDef++;
                    }
                    else if ((playerPos & 18724) != 0 && assignedCentreDef < 2)
                    {
                        PlayerForBestTeam t = new PlayerForBestTeam();
                        t.playerID = playerId;
                        t.playerPosition = playerPos;
                        t.posString = position + "-centre-" + assignedCentreDef;
                        t.playerAvg = avPoints;
                        teamOfMonth[position].Add(t);
                        assignedPlayers++;
                        assignedCentreDef++;
                    }
                    else if (assignedPlayers == 4) //break once all 4 specific positions found
                    {
                        break;
                    }
                }
                else
                {
                    if (position == "gk")
                    {
                        PlayerForBestTeam t = new PlayerForBestTeam();
                        t.playerID = playerId;
                        t.playerPosition = playerPos;
                        t.posString = position;
                        t.playerAvg = avPoints;
                        teamOfMonth[position].Add(t);
                        break;
                    }

                    if (position == "forward" && assignedCentreDef < 2)
                    {
                        PlayerForBestTeam t = new PlayerForBestTeam();
                        t.playerID = playerId;
                        t.playerPosition = playerPos;
                        t.posString = position + "-" + assignedCentreDef;
                        t.playerAvg = avPoints;
                        teamOfMonth[position].Add(t);
                        assignedCentreDef++;
                    }
                    else if (assignedPlayers == 2)
                    {
                        break;
                    }
                }
            }
        }

        // Add scheduled message
        g_TeamOfTheMonth[month] = teamOfMonth;
        Messages.Add(904, teamOfMonth);
    }

    /// <summary>
    /// Best player of the month - i process with averages calculate the averages of each form points for each player in each division for the top and bottom - this still
    /// could be quite process intesive!!
    /// </summary>
    private void BestPlayerOfTheMonth()
    {
        DateTime monthAgo = CurrentDate.AddSeconds(-2419200);
        int month = monthAgo.Month;

        BestPlayerDictionary divBestPlayer = new BestPlayerDictionary();
        if (!g_playersOfTheMonth.ContainsKey(month))
        {
            g_playersOfTheMonth.Add(month, new BestPlayerDictionary());
        }
        else
        {
            return;
        }

        for (int i = 0; i < g_season.Leagues.Count; i++)
        {
            League leag = g_season.Leagues[i];
            if (leag.AssocID != ManagedClub[g_currUser].AssociationID) continue; // a division number keys the awards
            string leagueName = LeagueData.GetName(leag.LeagueDataID);
            divBestPlayer.Add(leag.Division, new BestPlayer());
            int teams = leag.NumClubs;
            int maxPointsOverAll = 0;
            int maxPointsOverAllU23 = 0;

            for (int x = 0; x < teams; x++)
            {
                int clubDataID = leag.ClubID[leag.ClubIX[x]];
                List<int> playersForThisClub = Club.GetPlayers(clubDataID);
                Dictionary<int, PlayerStats> clubPlayerStats = Club.GetCurrentSeasonStats(clubDataID); //is constant for team not player

                for (int y = 0; y < playersForThisClub.Count; y++)
                {
                    int playerId = playersForThisClub[y];
                    int totalSum = 0, maxPoints = 0;
                    int totalSumU23 = 0, maxPointsU23 = 0;
                    int playerAge = Player.GetAge(playerId);

                    if (clubPlayerStats.ContainsKey(playerId) && clubPlayerStats[playerId].form.Count >= 3)
                    {
                        for (int z = 0; z < clubPlayerStats[playerId].form.Count; z++)
                        {
                            totalSum += clubPlayerStats[playerId].form[z];
                        }

                        if (playerAge <= 23)
                        {
                            maxPointsU23 = totalSum / clubPlayerStats[playerId].form.Count;

                            if (maxPointsU23 > maxPointsOverAllU23)
                            {
                                BestPlayer bP = new BestPlayer();
                                bP.playerID = playerId;
                                bP.clubID = clubDataID;
                                bP.averagePoints = maxPointsU23;
                                bP.leagueName = leagueName;
                                maxPointsOverAllU23 = maxPointsU23;
                            }
                        }
                        else
                        {
                            maxPoints = totalSum / clubPlayerStats[playerId].form.Count;

                            if (maxPoints > maxPointsOverAll)
                            {
                                BestPlayer bP = new BestPlayer();
                                bP.playerID = playerId;
                                bP.clubID = clubDataID;
                                bP.averagePoints = maxPoints;
                                bP.leagueName = leagueName;
                                divBestPlayer[leag.Division] = bP;
                                maxPointsOverAll = maxPoints;
                            }
                        }
                    }
                }
            }
        }

        g_playersOfTheMonth[month] = divBestPlayer;
        Messages.Add(905, divBestPlayer);
    }

    /// <summary>
    /// Calculates the golden awards.
    /// At the moment in a season there is only going to be a max of two seasons calculated
    /// </summary>
    public void calculateGoldenAwards()
    {
        Dictionary<int, List<GoldenAwardsPlayer>> leagueGames = new Dictionary<int, List<GoldenAwardsPlayer>>();
        Dictionary<int, List<GoldenAwardsPlayer>> leagueCleanSheets = new Dictionary<int, List<GoldenAwardsPlayer>>();

        for (int i = 0; i < g_season.Leagues.Count; i++)
        {
            int playerMaxStats = 0;
            League leag = g_season.Leagues[i];
            if (leag.AssocID != ManagedClub[g_currUser].AssociationID) continue; // awarded at the end of the managed country's season
            string leagueName = LeagueData.GetName(leag.LeagueDataID);
            int cleanSheetCount = 0;
            leagueCleanSheets.Add(leag.Division, new List<GoldenAwardsPlayer>());
            leagueGames.Add(leag.Division, new List<GoldenAwardsPlayer>());

            for (int x = 0; x < leag.NumClubs; x++)
            {
                int clubDataID = leag.ClubID[leag.ClubIX[x]];
                List<int> playersForThisClub = Club.GetPlayers(clubDataID);

                for (int y = 0; y < playersForThisClub.Count; y++)
                {
                    int playerId = playersForThisClub[y];
                    List<int> clubIdsForPlayer = Transfers.getPlayerClubIds(playerId);
                    Dictionary<float, PlayerStats> playerTotalSeason = Player.GetCurrentLeagueStats(playerId, clubIdsForPlayer.ToArray());
                    int playerPos = Player.GetPosition(playerId);

                    for (int z = 0; z < playerTotalSeason.Count; z++)
                    {
                        if ((playerPos & 1) == 0) // outfield players score, goalkeepers keep clean sheets
                        {
                            if (playerTotalSeason[z].GS >= playerMaxStats)
                            {
                                string playerName = Player.GetName(playerId, false);
                                GoldenAwardsPlayer gAP = new GoldenAwardsPlayer();
                                gAP.playerID = playerId;
                                gAP.totalGoals = playerTotalSeason[z].GS;
                                gAP.leagueDivision = leag.Division;
                                gAP.playerName = playerName;
                                gAP.leagueName = leagueName;
                                leagueGames[leag.Division].Add(gAP);
                                playerMaxStats = playerTotalSeason[z].GS;
                            }
                        }
                        else if (playerTotalSeason[z].CS >= cleanSheetCount)
                        {
                            string playerName = Player.GetName(playerId, false);
                            GoldenAwardsPlayer gAPCS = new GoldenAwardsPlayer();
                            gAPCS.playerID = playerId;
                            gAPCS.totalCleanSheets = playerTotalSeason[z].CS;
                            gAPCS.leagueDivision = leag.Division;
                            gAPCS.playerName = playerName;
                            gAPCS.leagueName = leagueName;
                            leagueCleanSheets[leag.Division].Add(gAPCS);
                            cleanSheetCount = playerTotalSeason[z].CS;
                        }
                    }
                }
            }

            // Strip out right list
            leagueGames[leag.Division] = leagueGames[leag.Division]
                                         .OrderByDescending(kv => kv.totalGoals).ToList();
            leagueCleanSheets[leag.Division] =
                leagueCleanSheets[leag.Division].OrderByDescending(kv => kv.totalCleanSheets).ToList();

            int bestGoalCount = leagueGames[leag.Division][0].totalGoals;
            int bestCleanSheetCount = leagueCleanSheets[leag.Division][0].totalCleanSheets;

            // Strip out players not equal to above
            for (int k = leagueGames[leag.Division].Count - 1; k > 0; k--)
            {
                if (leagueGames[leag.Division][k].totalGoals < bestGoalCount)
                {
                    leagueGames[leag.Division].RemoveAt(k);
                }
            }

            for (int k = leagueCleanSheets[leag.Division].Count - 1; k > 0; k--)
            {
                if (leagueCleanSheets[leag.Division][k].totalCleanSheets < bestCleanSheetCount)
                {
                    leagueCleanSheets[leag.Division].RemoveAt(k);
                }
            }
        }

        Messages.Add(900, leagueGames); // Goal scores
        Messages.Add(901, leagueCleanSheets); // Clean sheets
    }

    public void resetAwards()
    {
        g_TeamOfTheMonth = new Dictionary<int, BestTeamDictionary>();
        g_playersOfTheMonth = new Dictionary<int, BestPlayerDictionary>();
        g_ManagersOfTheMonth = new Dictionary<int, ManagerList>();
        g_youthPlayersOfTheMonth = new Dictionary<int, BestPlayerDictionary>();
    }
    #endregion

    public List<int> getTransferList(int id)
    {
        if (g_clubdata_transferlist.ContainsKey(id))
        {
            return g_clubdata_transferlist[id].List;
        }

        return null;
    }

    public void SetClubPoints(int points)
    {
        this.clubPoints = points;
    }

    public void AddClubPoints(int points)
    {
        this.clubPoints += points;
    }

    public void SpendClubPoints(int points)
    {
        this.clubPoints -= points;
    }

    public void AddManagerPoints(ManagerPointAward award)
    {
        this.ManagerPoints += award.ManagerPoints;

        if (this.ManagerLevel < (int)Constants.CONST_MANAGER_LEVEL_POINTS.Length
            && this.ManagerPoints >= (int)Constants.CONST_MANAGER_LEVEL_POINTS[this.ManagerLevel])
        {
            int myclubid = instance.ManagedClub[instance.g_currUser].ClubID;
            ManagerLevelReward levelReward = Constants.CONST_MANAGER_LEVEL_REWARDS[this.ManagerLevel + 1];
            this.clubPoints += levelReward.ClubPoints;

            int rewardMoney = Helpers.GetManagerLevelCashReward(this.ManagerLevel + 1, Club.GetClubsLeagueReputation(myclubid));
            this.ManagedClub[this.g_currUser].Balance += rewardMoney;
            this.ManagedClub[this.g_currUser].BalanceSheet[this.ManagedClub[this.g_currUser].CurrentBalanceSheet].OtherIncome += rewardMoney;
            this.ManagerPoints -= Constants.CONST_MANAGER_LEVEL_POINTS[this.ManagerLevel];
            ManagerLevel++;

            if (!instance.DEBUG_TOOLS_PROCESSING)
            {
                showLevelUpModalOnContinue = true;
            }
        }

        if (ManagerLevel != (int)Constants.CONST_MANAGER_LEVEL_POINTS.Length)
        {
            if (award.ReasonTextKey != null)
                ModalController.Instance().showXPToast(Translation.GetText(award.ReasonTextKey) + " ",
                                                       award.ManagerPoints);
            else
                ModalController.Instance().showXPToast(string.Empty, award.ManagerPoints);
        }

        ui.UpdateTopBar();
    }

    public float GetCashAmount(int cashAmount)
    {
        int formation = instance.ManagedClub[instance.g_currUser].FormationID;

        Team team = new Team();
        team.clubid = instance.ManagedClub[instance.g_currUser].ClubID;
        int avgTeamRating = (int)Shop.AverageTeamRatingForShopPrices(15);
        float cashValue = cashAmount * Mathf.Pow((float)(((float)avgTeamRating + 7) / 100f), 15.0f);

        double roundedValue = Math.Round((double)cashValue / (double)250000) * (double)250000;

        if (roundedValue < 500000)
        {
            roundedValue = 500000;
        }

        cashValue = (float)roundedValue;

        return cashValue;
    }

    public void ResumeGameAfterMatch()
    {
        if (ReturningFromMatchday)
        {
            ui = GameObject.Find("UI").GetComponent<UI>();
            tutorial = ui.getTutorialObject();
            tutorial.setSkipMatch(false);

            ui.CheckForOverlayElement(Constants.OverlayElement.TOP_BAR);
            ui.CheckForOverlayElement(Constants.OverlayElement.SIDE_BAR);
            matchReportVisible = true;

            Matchday.ProcessAfterMatchDay();

            if (Game.isDesktop)
            {
                ui.topBar.gameObject.SetActive(true);
            }

            StartCoroutine(setupScreenAftermatch());
        }
    }

    public IEnumerator setupScreenAftermatch()
    {
        yield return new WaitForSeconds(3);
        ui = GameObject.Find("UI").GetComponent<UI>();
        ui.DrawInGameUI();

        if (Game.isDesktop)
        {
            ui.topBar.gameObject.SetActive(true);
        }

        ui.ChangeScreen(35);
        ReturningFromMatchday = false;

        UI.GetInstance().CheckForAndCreateScreenIfNeeded(35);
        GameObject matchReportScreen = UI.screens[35];

        if (!Game.isDesktop)
        {
            matchReportScreen.transform.Find("TopPanel/ContinueBtn").gameObject.SetActive(true);
            matchReportScreen.transform.Find("TopPanel/ContinueBtnDisabled").gameObject.SetActive(false);
        }
        else
        {
            matchReportScreen.transform.Find("Continue/ContinueBtn").gameObject.SetActive(true);
            matchReportScreen.transform.Find("Continue/ContinueBtnDisabled").gameObject.SetActive(false);
        }

        yield return null;
    }

    #region Indexing
    public int playerDataIDToIndex(int playerDataID)
    {
        int found = 0;

        if (g_playerDataIDLookup != null && g_playerDataIDLookup.Count > 0)
        {
            found = g_playerDataIDLookup[playerDataID];
        }
        else
        {
            foreach (KeyValuePair<int, PlayerData> pd in g_PlayerData)
            {
                if (playerDataID == pd.Value.PlayerDataID)
                {
                    found = pd.Key;
                    break;
                }
            }
        }

        return found;
    }
    #endregion

    public void SquadHealthCheck()
    {
        int clubId = GetCurrentUserClubID();
        List<int> players = Club.GetPlayers(clubId);
        List<int> firstTeamPlayers = new List<int>();
        var nextFixture = instance.GetNextFixture(clubId);
        int squadSize = players.Count;
        int fit = 0;
        int gk = 0;
        int gk2 = 0;
        int managedClubAvailableGoalkeepers = 0;
        int managedClubLoanGoalkeepers = 0;

        foreach (int pid in players)
        {
            if (Player.IsInjured(pid, CurrentDate) == false && (nextFixture == null || Player.IsSuspended(pid, Player.GetAssociationID(pid), nextFixture.fixture.competitiontype, nextFixture.fixture.competitionid) == false))
            {
                if (Player.GetFirstTeam(pid))
                {
                    if (Player.GetPosition(pid) == 1)
                    {
                        gk2++;
                    }

                    fit++;
                }
                else
                {
                    firstTeamPlayers.Add(pid);
                }
                if (Player.GetPosition(pid) == 1)
                {
                    gk++;
                }
            }
            if (PlayerData.GetOnLoan(pid))
            {
                managedClubLoanGoalkeepers++;
                if (Player.GetPosition(pid) == 1)
                {
                    managedClubAvailableGoalkeepers++;
                }
            }
        }

        firstTeamPlayers.Sort((int x, int y) => Player.GetRatingQuick(y, Game.instance.CurrentDate).CompareTo(Player.GetRatingQuick(x, Game.instance.CurrentDate)));

        if (gk - managedClubAvailableGoalkeepers < 2)
        {
            int pid = Transfers.giveRespawnToManagedClub(clubId, 1);
            firstTeamPlayers.Add(pid);
            squadSize++;
        }

        if (gk2 < 2)
        {
            for (int i = 0; i < firstTeamPlayers.Count; i++)
            {
                int pid = firstTeamPlayers[i];

                if (Player.GetPosition(pid) == 1)
                {
                    Player.SetFirstTeam(pid, false);
                    firstTeamPlayers.Remove(pid);
                    fit++;
                    break;
                }
            }
        }

        if (squadSize - managedClubLoanGoalkeepers < 22)
        {
            int numberOfAdditions = 22 - (squadSize - managedClubLoanGoalkeepers);
            int[] positionTypes = { 14, 8176, 57344 };

            for (int i = 0; i < numberOfAdditions; i++)
            {
                int pid = Transfers.giveRespawnToManagedClub(clubId, positionTypes[Random.GetRand() % 3]);
                firstTeamPlayers.Add(pid);
            }
        }

        if (fit < 20)
        {
            int requiredFit = 20 - fit;

            for (int i = 0; i < requiredFit; i++)
            {
                if (firstTeamPlayers.Count > 0)
                {
                    Player.SetFirstTeam(firstTeamPlayers[0], false);
                    firstTeamPlayers.RemoveAt(0);
                }
            }
        }
    }

    public void MatchClubsSquadHealthCheck(int[] clubIds, int associationId, int competitionType, int competitionId)
    {
        DateTime referenceDate = Game.instance.CurrentDate;

        for (int i = 0; i < clubIds.Length; i++)
        {
            int clubId = clubIds[i];
            if (g_ClubPlayer.ContainsKey(clubId))
            {
                int numberOfGoalkeepers = 0;
                int numberOfPlayingPlayers = 0;
                for (int j = 0; j < g_ClubPlayer[clubId].players.Length; j++)
                {
                    int playerId = g_ClubPlayer[clubId].players[j];
                    if (playerId == 0)
                    {
                        break;
                    }

                    bool isPlayerInjured = Player.IsInjured(playerId, referenceDate);
                    bool isPlayerSuspended = Player.IsSuspended(playerId, associationId, competitionType, competitionId);
                    bool isPlayerGk = Player.GetPosition(g_ClubPlayer[clubId].players[j]) == 1;

                    if (!isPlayerInjured && !isPlayerSuspended)
                    {
                        numberOfPlayingPlayers++;
                        if (isPlayerGk)
                        {
                            numberOfGoalkeepers++;
                        }
                    }
                }

                if (numberOfGoalkeepers == 0)
                {
                    Transfers.giveRespawnToClub(clubId, 1, 75);
                    numberOfPlayingPlayers++; //set to minimum needed to field a team
                }

                if (numberOfPlayingPlayers < 20)
                {
                    for (; numberOfPlayingPlayers < 20; numberOfPlayingPlayers++)
                    {
                        int[] positionTypes = { 14, 8176, 57344 };
                        int pid = Transfers.giveRespawnToClub(clubId, positionTypes[Random.GetRand() % 3], 75);
                        Player.SetFirstTeam(pid, true);
                    }
                }
            }
        }
    }

    /// <summary>
    ///  Sorts the managed club players list after shuffling them to having the club id matches the owner id.
    /// Fixes any errors after the continue for players joining and leaving clubs
    /// </summary>

    public static void CheckManagedClubPlayers()

    {
        int managedclubid = GetCurrentUserClubID();
        List<int> currentplayers = Club.GetPlayers(managedclubid);

        foreach (int pid in currentplayers)
        {
            if (instance.g_playerclub.ContainsKey(pid) && instance.g_playerclub[pid] != managedclubid)
            {
                int oldclubid = instance.g_playerclub[pid];
                ClubPlayer.RemovePlayer(oldclubid, pid);
                instance.g_playerclub[pid] = managedclubid;
                Transfer t = null;

                // Remove from the transfer history
                foreach (Transfer tr in instance.g_transferhistory)
                {
                    if (tr.PlayersIn[0] == pid && tr.ClubIDNew == oldclubid)
                    {
                        t = tr;
                        break;
                    }
                }

                if (t != null)
                {
                    instance.g_transferhistory.Remove(t);
                }
            }
        }
    }

    /// <summary>
    /// Checks for managed retired players.
    /// </summary>
    public static void CheckManagedRetiredPlayers()
    {
        int clubid = GetCurrentUserClubID();
        List<int> players = Club.GetPlayers(clubid);

        for (int i = 0; i < players.Count; i++)
        {
            int pid = players[i];

            if (PlayerData.GetRetired(pid))
            {
                instance.g_PlayerData[pid].Status = 0;
            }
        }
    }

    /// <summary>
    /// Determines if a special offer can be given to the user. Currently always disabled.
    /// </summary>
    /// <returns><c>true</c>, if have special offer was caned, <c>false</c> otherwise.</returns>
    public static bool CanHaveSpecialOffer()
    {
        return false;
    }

    /// <summary>
    /// Gets the special offer date from prefs, to then be able to open a time+ounts sensitive window message without triggering 
    /// a generic limited time message asking for money...
    /// </summary>
    /// <returns>The special offer date.</returns>
    public static DateTime GetSpecialOfferDate()
    {
        DateTime result = DateTime.MinValue;
        DateTime offerDate = DateTime.MinValue;

        if (PlayerPrefs.GetString("prefofferdate") != "0000-00-00 00:00:00")
        {
            offerDate = DateTime.Parse(PlayerPrefs.GetString("prefofferdate"));
        }

        if (offerDate.AddDays(1) > DateTime.UtcNow)
        {
            result = offerDate;
        }

        return result;
    }

    private void OnApplicationQuit()
    {
        try
        {
            ES2.Save<string, Cache>(instance.cachedClubImages, "SM2018_club_image_cache");
        }
        catch{}
    }

    public enum DebugForceResults
    {
        OFF  = 0,
        WIN  = 1,
        LOSE = 2
    }

    public struct PlayedGameInfo
    {
        public int homeScore;

        public int awayScore;
    }
}
