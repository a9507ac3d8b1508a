/*
 * Simulates a match as a chain of discrete engine states kept in a time-indexed history.
 * generateState loads a saved cState if needed, prepareNextState advances every actor to
 * nextStateTime and promotes the next* fields, runState picks what follows, and saveState records
 * the result along with the random seed. update and generateStatesToTime keep the history
 * aheadTime seconds ahead of the requested time, free old entries, and pass each state to
 * doLiveUpdates for scores, statistics, commentary and the possession bar. Highlight windows in
 * minorityReport can move the requested time back. init must run first, since other methods read
 * what it builds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class cMatch
{
	private cMatchSetup seSetup;

	/// <summary>
	/// Fixture data taken from Game.instance when one exists, otherwise from a new SeFixtureInfo;
	/// it supplies the seed, both sides, the extra-time and penalty switches and the first-leg
	/// scores.
	/// </summary>
	public SeFixtureInfo.SeFixtureInfoData fixtureInfo;

	public float timeTaken;

	/// <summary>
	/// One-shot request read by update: when set, history after the requested time is cut, both
	/// squads drop future changes, and the flag is cleared.
	/// </summary>
	public bool rollback;

	/// <summary>
	/// Compared against the constants below by checkMinorityReport: 0 turns on the normal-play
	/// highlight rules, and 2 lowers the shot threshold and adds the direct free-kick rule.
	/// </summary>
	public int highlightMode;

	public const int NORMAL_PLAY = 0;

	public const int IN_HIGHLIGHT = 1;

	public const int IN_REPLAY = 2;

	public int highlightState;

	public debugMatch debugMatchScript;

	public float debugStopTime;

	public float debugTime;

	/// <summary>
	/// Running counter stamped onto each state by saveState; doLiveUpdates compares it with
	/// liveMatchStateCount so that each state is handled live only once.
	/// </summary>
	public int stateCount;

	public float debugPos;

	public v3d debugFreekickPos;

	/// <summary>
	/// Pending highlight window: setMinorityReport widens it, checkHighlightTime consumes
	/// hasChanges, and enabled gates checkMinorityReport.
	/// </summary>
	public cMinorityReport minorityReport = new cMinorityReport();

	public cMatchStats matchStats;

	private RectTransform rt;

	private RectTransform rtH;

	/// <summary>
	/// Multiplier applied by simTimeToMatchTime to the converted match time; initTiming resets it
	/// to 1.
	/// </summary>
	public float speedUpFactor = 1f;

	public cCommentary commentary;

	public bool commentaryEnabled;

	public GameObject commBar;

	/// <summary>
	/// 80 lists of charge-rule indices, one for each cell of a 10 by 8 grid over the pitch, filled
	/// by initPitchSectors; the cell index is column * 8 + row.
	/// </summary>
	public List<int>[] pitchSectors;

	public float getBallTime;

	public float ballTimeCount;

	public float[] ballTime;

	/// <summary>
	/// Makes subAllowed accept any engine state; runState clears it once it reaches the instruction
	/// check.
	/// </summary>
	public bool forceSub;

	/// <summary>
	/// While false, generateStatesToTime stops extending history at state 212 and processEndOfHalf
	/// keeps repeating 212; processEndOfHalf clears it on state 211.
	/// </summary>
	public bool halfTimeRun;

	public float kickTime;

	/// <summary>
	/// Keyed "home" and "away"; teams holds the matching cTeam built on each squad.
	/// </summary>
	public Dictionary<string, cSquad> squads;

	/// <summary>
	/// Simulation time in seconds of the loaded state; the periods table converts it to match time.
	/// </summary>
	public float time;

	/// <summary>
	/// Index into periods: 0 and 1 use the half-time and full-time bounds, 2 and 3 the extra-time
	/// bounds, and 4 is entered directly for a shootout.
	/// </summary>
	public int currentPeriod;

	public int playerOnBall;

	public Dictionary<string, cTeam> teams;

	public v3d prevBallPos = new v3d(0f, 0f, 0f);

	/// <summary>
	/// Away when the fixture marks the home side as AI, otherwise home; it is the default side for
	/// setTeamTactics and is skipped by the AI tactic changes in doLiveUpdates.
	/// </summary>
	public string managedTeam;

	public List<string> randList = new List<string>();

	public cBall ball;

	public cReferee referee;

	public cPhysio physio;

	public cMedic medics;

	/// <summary>
	/// Current engine state code that runState and doLiveUpdates branch on; _initState replaces the
	/// initial 101 with 250.
	/// </summary>
	public int engineState = 101;

	public Dictionary<string, object> engineStateInfo;

	public string teamInPlay = "home";

	public int action;

	/// <summary>
	/// The next* fields describe the state that runState has scheduled; prepareNextState promotes
	/// them and then resets them to zero or null.
	/// </summary>
	public int nextEngineState = 6;

	public float nextStateTime;

	public Dictionary<string, object> nextEngineStateInfo;

	public string nextTeamInPlay = "home";

	public int nextPlayerOnBall;

	/// <summary>
	/// The prev* fields hold the previous state's values, filled by prepareNextState and read by
	/// runState, processHittingPost and doLiveUpdates.
	/// </summary>
	public int prevEngineState;

	public Dictionary<string, object> prevEngineStateInfo;

	public string prevTeamInPlay = "home";

	/// <summary>
	/// The side other than this one is put in play after the half-time break; _initState draws it
	/// at random and triggerPeriodEndState redraws it at the end of period 1.
	/// </summary>
	public string kickoffTeam = "home";

	public int prevPlayerOnBall;

	public int prevAction;

	public float prevStateTime;

	/// <summary>
	/// Set by _initState and by processEndOfHalf before a kickoff; it opens kickoff highlight
	/// windows and sends pending instructions to halftimeInstructions.
	/// </summary>
	public bool halfStart;

	/// <summary>
	/// Set on each update call; doLiveUpdates records statistics only when it is true and counts
	/// look-ahead goals only when it is false.
	/// </summary>
	public bool isLive;

	/// <summary>
	/// Throttles updateDominationBar so the bar is redrawn on every sixth call.
	/// </summary>
	public int domBarCounter;

	/// <summary>
	/// Set to 1 by doLiveUpdates when a live state has engine state 210.
	/// </summary>
	public int finished;

	public string debugAction = string.Empty;

	/// <summary>
	/// Seconds of simulation that generateStatesToTime keeps ahead of the requested time.
	/// </summary>
	public float aheadTime = 15f;

	public List<string> debugPrint = new List<string>();

	/// <summary>
	/// Suggestion set by doLiveUpdates (halfTime, extraTime, extraHalfTime, injury or sendingOff)
	/// and cleared by clearSuggestedTacticsChange; empty means none.
	/// </summary>
	public string tacticsChangeSuggested = string.Empty;

	/// <summary>
	/// Latest time passed to update in live play; it bounds highlight windows and stamps tactic
	/// requests.
	/// </summary>
	public float liveMatchTime;

	/// <summary>
	/// The state last saved or loaded; prepareNextState reads the scheduled values from it, and
	/// stateLoaded compares against it.
	/// </summary>
	public cState currentState;

	/// <summary>
	/// Saved states in time order. Only the first historyLength entries are valid, and saveState
	/// reuses the objects past that point.
	/// </summary>
	public List<cState> stateHistory;

	/// <summary>
	/// Pool that freeOneUIState moves into stateHistory one entry at a time.
	/// </summary>
	public List<cState> UIstateHistory;

	/// <summary>
	/// States appended by debugSaveState; read when debugReplay is set and by the disc helpers.
	/// </summary>
	public List<cState> debugStateHistory;

	public bool debugReplay;

	/// <summary>
	/// Ring of stateHistoryCacheLength preallocated states handed out by getDefaultState.
	/// </summary>
	public cState[] stateHistoryCache;

	public int stateHistoryCacheIndex;

	/// <summary>
	/// Number of valid entries at the front of stateHistory.
	/// </summary>
	public int historyLength;

	public cSoccerEngine soccerEngine;

	/// <summary>
	/// Goals counted while states are generated ahead of live play; the live score is held in
	/// matchStats.
	/// </summary>
	public int homeScore;

	public int awayScore;

	/// <summary>
	/// Time of the newest state already scanned for look-ahead goals, so that each goal state is
	/// counted once; -1 before any scan.
	/// </summary>
	public float lookAheadStateTime = -1f;

	/// <summary>
	/// stateCount of the newest state handled live by doLiveUpdates; -1 before any.
	/// </summary>
	public int liveMatchStateCount = -1;

	/// <summary>
	/// Five rows of [match start, match end, simulation start, simulation end, time marked ended].
	/// initTiming builds them, endCurrentPeriod rewrites the simulation columns, and column 4 stays
	/// 0 until the period's whistle.
	/// </summary>
	public float[][] periods;

	/// <summary>
	/// Debug tallies, with index 0 for home and 1 for away.
	/// </summary>
	public int[] debugPens = new int[2];

	public int[] debugOwnGoals = new int[2];

	public int[] debugPensOT = new int[2];

	public int[] debugThrows = new int[2];

	public int[] debugCatches = new int[2];

	public int[] debugSaves = new int[2];

	public int[] debugPost = new int[2];

	public int[] debugCepts = new int[2];

	/// <summary>
	/// Ring size, read only by initStateHistoryCache, so a new value takes effect after the next
	/// call to it.
	/// </summary>
	public int stateHistoryCacheLength = 300;

	/// <summary>
	/// Hex text built by the squish methods and read back by the unsquish methods; each byte is two
	/// hex digits, with the low digit first.
	/// </summary>
	public string squishArray = string.Empty;

	/// <summary>
	/// Read position in squishArray; unsquishState resets it to 0.
	/// </summary>
	public int squishIdx;

	/// <summary>
	/// Fixed path used by the disc load, save and delete helpers.
	/// </summary>
	public const string debugLoadFile = "C:\\Users\\devuser\\Downloads\\testdl.txt";

	/// <summary>
	/// Preallocates every cache slot so that getDefaultState hands out objects without allocating,
	/// and resets the ring position to 0.
	/// </summary>
	public void initStateHistoryCache()
	{
		stateHistoryCache = new cState[stateHistoryCacheLength];
		for (int i = 0; i < stateHistoryCacheLength; i++)
		{
			cState state = new cState();
			stateHistoryCache[i] = state;
		}
		stateHistoryCacheIndex = 0;
	}

	/// <summary>
	/// Hands out cache slots in a ring: after slot stateHistoryCacheLength - 1 the index wraps to
	/// 0, so with 300 slots the 301st call returns the same object as the first.
	/// initStateHistoryCache must run first.
	/// </summary>
	public cState getDefaultState()
	{
		int index = stateHistoryCacheIndex;
		cState result = stateHistoryCache[index];
		stateHistoryCacheIndex++;
		if (stateHistoryCacheIndex > stateHistoryCacheLength - 1)
		{
			stateHistoryCacheIndex = 0;
		}
		return result;
	}

	/// <summary>
	/// Builds the match in a fixed order. The seed is set from the fixture before anything else, so
	/// later random draws such as the kickoff side and directions follow from it. Squads are built
	/// before teams, because each cTeam wraps its squad. Stats and timing are set up before
	/// _initState, which saves and processes the first state. Pitch sectors come last, because they
	/// read the home team's charge rules.
	/// </summary>
	public void init(cMatchSetup setup, cSoccerEngine soccerEngine)
	{
		this.soccerEngine = soccerEngine;
		GameObject debugTextObject = GameObject.Find("debugMatchText");
		if (debugTextObject != null)
		{
			debugMatchScript = debugTextObject.GetComponent<debugMatch>();
		}
		commentary = new cCommentary(soccerEngine);
		seSetup = setup;
		SeFixtureInfo seFixtureInfo = new SeFixtureInfo();
		// Without a Game instance, the fixture info of a newly constructed SeFixtureInfo is used.
		if (Game.instance != null)
		{
			seFixtureInfo = Game.instance.g_fixInfo;
		}
		fixtureInfo = seFixtureInfo.fixtureInfo;
		soccerEngine.rand.setSeed(fixtureInfo.seed);
		squads = new Dictionary<string, cSquad>();
		squads.Add("home", new cSquad("home", fixtureInfo.home, soccerEngine));
		squads["home"].init(setup);
		squads.Add("away", new cSquad("away", fixtureInfo.away, soccerEngine));
		squads["away"].init(setup);
		// initDomBar needs a scene object named Last5Possesion with Home and Away children.
		initDomBar();
		teams = new Dictionary<string, cTeam>();
		teams.Add("home", new cTeam("home", fixtureInfo.home, squads["home"], soccerEngine));
		teams.Add("away", new cTeam("away", fixtureInfo.away, squads["away"], soccerEngine));
		if (fixtureInfo.home.isAI)
		{
			managedTeam = "away";
		}
		else
		{
			managedTeam = "home";
		}
		ball = new cBall(soccerEngine);
		referee = new cReferee(soccerEngine);
		physio = new cPhysio(soccerEngine);
		medics = new cMedic(soccerEngine);
		finished = 0;
		liveMatchStateCount = -1;
		lookAheadStateTime = -1f;
		liveMatchTime = 0f;
		stateHistory = new List<cState>();
		UIstateHistory = new List<cState>();
		debugStateHistory = new List<cState>();
		historyLength = 0;
		currentState = null;
		isLive = false;
		matchStats = soccerEngine.matchStats;
		matchStats.init(soccerEngine);
		initEngineStats();
		initTiming();
		minorityReport.hasChanges = false;
		minorityReport.startTime = 0f;
		minorityReport.endTime = 0f;
		_initState();
		initPitchSectors();
		if (!commBar)
		{
			commBar = GameObject.Find("CommentryBox");
		}
	}

	/// <summary>
	/// Maps each charge rule that has a ball box onto a 10 by 8 grid of 10.4 by 9.75 metre cells
	/// covering the 104 by 78 pitch. Only the home team's rules are read, starting at index 1. For
	/// a box with x from 0 to 20 and y from -10 to 10, the columns run from floor(52/10.4)=5 up to
	/// floor(72/10.4)+1=7 exclusive and the rows from floor(29/9.75)=2 up to floor(49/9.75)+1=6
	/// exclusive, so rule j lands in cells 42 to 45 and 50 to 53.
	/// </summary>
	public void initPitchSectors()
	{
		float halfLength = 52f;
		float halfWidth = 39f;
		pitchSectors = new List<int>[80];
		for (int i = 0; i < 80; i++)
		{
			pitchSectors[i] = new List<int>();
		}
		List<cChargeRule> chargeRules = teams["home"].chargeRules;
		int count = chargeRules.Count;
		for (int j = 1; j < count; j++)
		{
			cChargeRule rule = chargeRules[j];
			if (rule.ballBox == null)
			{
				continue;
			}
			v2d[] ballBox = rule.ballBox;
			float[][] bounds = new float[2][]
			{
				new float[2],
				new float[2]
			};
			float sectorWidth = halfLength * 2f / 10f;
			float sectorHeight = halfWidth * 2f / 8f;
			bounds[0][0] = Mathf.Floor((Mathf.Min(ballBox[0].x, ballBox[1].x) * halfLength / 52f + halfLength) / sectorWidth);
			bounds[0][1] = Mathf.Floor((Mathf.Min(ballBox[0].y, ballBox[1].y) * halfWidth / 39f + halfWidth) / sectorHeight);
			bounds[1][0] = Mathf.Floor((Mathf.Max(ballBox[0].x, ballBox[1].x) * halfLength / 52f + halfLength) / sectorWidth) + 1f;
			bounds[1][1] = Mathf.Floor((Mathf.Max(ballBox[0].y, ballBox[1].y) * halfWidth / 39f + halfWidth) / sectorHeight) + 1f;
			for (int k = (int)bounds[0][1]; k < (int)bounds[1][1]; k++)
			{
				for (int l = (int)bounds[0][0]; l < (int)bounds[1][0]; l++)
				{
					pitchSectors[l * 8 + k].Add(j);
				}
			}
		}
	}

	/// <summary>
	/// Resets time and period and puts the match into state 250 with kickOffPrepare info. It then
	/// draws the kickoff side and the home defending direction from the seeded generator, giving
	/// away the opposite direction. The first state is saved and passed to doLiveUpdates, and a
	/// highlight window from 0 to 4 seconds is opened.
	/// </summary>
	public void _initState()
	{
		time = 0f;
		currentPeriod = 0;
		engineState = 250;
		halfStart = true;
		prevEngineState = 0;
		engineStateInfo = new Dictionary<string, object>
		{
			{ "type", "kickOffPrepare" },
			{ "phase", 0 }
		};
		ball.initState();
		referee.initState();
		physio.initState();
		medics.initState();
		List<string> sides = new List<string> { "home", "away" };
		string firstTeam = soccerEngine.rand.list(sides);
		teamInPlay = firstTeam;
		nextTeamInPlay = firstTeam;
		prevTeamInPlay = firstTeam;
		kickoffTeam = firstTeam;
		List<int> directions = new List<int> { -1, 1 };
		int defendingDir = soccerEngine.rand.list(directions);
		teams["home"].initState(defendingDir);
		teams["away"].initState(-defendingDir);
		nextEngineState = 250;
		// The first scheduled transition comes 0.1 seconds in, into state 250 again.
		nextStateTime = 0.1f;
		saveState();
		doLiveUpdates(historyLength - 1);
		setMinorityReport(0f, 4f);
	}

	/// <summary>
	/// Returns null for null, a new empty dictionary when there is no "type" key, and otherwise the
	/// same dictionary object. A saved state therefore shares its info with the live fields, and
	/// writes through either one are seen by both.
	/// </summary>
	public Dictionary<string, object> engineStateInfoSerialize(Dictionary<string, object> engineStateInfo = null)
	{
		if (engineStateInfo == null)
		{
			return null;
		}
		if (!engineStateInfo.ContainsKey("type"))
		{
			return new Dictionary<string, object>();
		}
		return engineStateInfo;
	}

	/// <summary>
	/// Identity: states hold their info dictionaries as they are, matching
	/// engineStateInfoSerialize.
	/// </summary>
	public Dictionary<string, object> engineStateInfoDeserialize(Dictionary<string, object> data)
	{
		return data;
	}

	/// <summary>
	/// Adds the x and y start coordinates of every player in team into one number for debugging.
	/// </summary>
	public float debugPlayerPos(cTeam team)
	{
		float total = 0f;
		foreach (KeyValuePair<int, cPlayer> player in team.players)
		{
			cPlayer value = player.Value;
			total += value.startPosition.vx;
			total += value.startPosition.vy;
		}
		return total;
	}

	/// <summary>
	/// Snapshots the live fields into stateHistory[historyLength], reusing an entry left past
	/// historyLength by chopHistory or freeOneUIState before appending a new one. Each save bumps
	/// stateCount and stores the current seed, which prepareNextState restores, so generation
	/// resumed from a saved state starts the generator from the same seed. When the reused entry
	/// already has sub-states, each actor's saveState is given the old object to fill.
	/// </summary>
	public cState saveState()
	{
		cState state;
		if (historyLength < stateHistory.Count)
		{
			state = stateHistory[historyLength];
		}
		else
		{
			state = new cState();
			stateHistory.Add(state);
		}
		stateCount++;
		state.stateCount = stateCount;
		state.time = time;
		state.currentPeriod = currentPeriod;
		state.engineState = engineState;
		state.nextStateTime = nextStateTime;
		state.nextEngineState = nextEngineState;
		state.teamInPlay = teamInPlay;
		state.nextTeamInPlay = nextTeamInPlay;
		state.seed = soccerEngine.rand.seed;
		state.playerOnBall = playerOnBall;
		state.nextPlayerOnBall = nextPlayerOnBall;
		state.engineStateInfo = engineStateInfoSerialize(engineStateInfo);
		state.nextEngineStateInfo = engineStateInfoSerialize(nextEngineStateInfo);
		state.action = action;
		state.prevPlayerOnBall = prevPlayerOnBall;
		state.prevTeamInPlay = prevTeamInPlay;
		state.prevAction = prevAction;
		state.prevStateTime = prevStateTime;
		state.prevEngineState = prevEngineState;
		state.prevEngineStateInfo = engineStateInfoSerialize(prevEngineStateInfo);
		if (state.teams != null)
		{
			state.teams["home"] = teams["home"].saveState(state.teams["home"]);
			state.teams["away"] = teams["away"].saveState(state.teams["away"]);
			state.referee = referee.saveState(state.referee);
			state.physio = physio.saveState(state.physio);
			state.medics = medics.saveState(state.medics);
			state.ball = ball.saveState(state.ball);
		}
		else
		{
			state.teams = new Dictionary<string, cTeamState>();
			state.teams["home"] = teams["home"].saveState();
			state.teams["away"] = teams["away"].saveState();
			state.referee = referee.saveState();
			state.physio = physio.saveState();
			state.medics = medics.saveState();
			state.ball = ball.saveState();
		}
		historyLength++;
		currentState = state;
		return state;
	}

	/// <summary>
	/// Takes the same snapshot as saveState, but always into a new object appended to
	/// debugStateHistory; stateCount, historyLength and currentState are left alone.
	/// </summary>
	public cState debugSaveState()
	{
		cState state = new cState();
		debugStateHistory.Add(state);
		state.stateCount = stateCount;
		state.time = time;
		state.currentPeriod = currentPeriod;
		state.engineState = engineState;
		state.nextStateTime = nextStateTime;
		state.nextEngineState = nextEngineState;
		state.teamInPlay = teamInPlay;
		state.nextTeamInPlay = nextTeamInPlay;
		state.seed = soccerEngine.rand.seed;
		state.playerOnBall = playerOnBall;
		state.nextPlayerOnBall = nextPlayerOnBall;
		state.engineStateInfo = engineStateInfoSerialize(engineStateInfo);
		state.nextEngineStateInfo = engineStateInfoSerialize(nextEngineStateInfo);
		state.action = action;
		state.prevPlayerOnBall = prevPlayerOnBall;
		state.prevTeamInPlay = prevTeamInPlay;
		state.prevAction = prevAction;
		state.prevStateTime = prevStateTime;
		state.prevEngineState = prevEngineState;
		state.prevEngineStateInfo = engineStateInfoSerialize(prevEngineStateInfo);
		if (state.teams != null)
		{
			state.teams["home"] = teams["home"].saveState(state.teams["home"]);
			state.teams["away"] = teams["away"].saveState(state.teams["away"]);
			state.referee = referee.saveState(state.referee);
			state.physio = physio.saveState(state.physio);
			state.medics = medics.saveState(state.medics);
			state.ball = ball.saveState(state.ball);
		}
		else
		{
			state.teams = new Dictionary<string, cTeamState>();
			state.teams["home"] = teams["home"].saveState();
			state.teams["away"] = teams["away"].saveState();
			state.referee = referee.saveState();
			state.physio = physio.saveState();
			state.medics = medics.saveState();
			state.ball = ball.saveState();
		}
		return state;
	}

	/// <summary>
	/// Removes the entry at index 1, so index 0, the oldest state, stays in place;
	/// generateStatesToTime runs doLiveUpdates on an entry before freeing it.
	/// </summary>
	public void freeOneState()
	{
		stateHistory.RemoveAt(1);
		historyLength--;
	}

	/// <summary>
	/// Moves the oldest UI state to the end of stateHistory, past historyLength, where saveState
	/// can reuse it.
	/// </summary>
	public void freeOneUIState()
	{
		cState item = UIstateHistory[0];
		UIstateHistory.RemoveAt(0);
		stateHistory.Add(item);
	}

	/// <summary>
	/// Restores every live field from state. Squads are updated to its time before the teams load,
	/// and the seed is restored so the simulation continues from the saved seed. currentState is
	/// set first so that stateLoaded and prepareNextState see this state.
	/// </summary>
	public void loadState(cState state)
	{
		currentState = state;
		stateCount = state.stateCount;
		time = state.time;
		currentPeriod = state.currentPeriod;
		squads["home"].update(time);
		squads["away"].update(time);
		engineState = state.engineState;
		nextStateTime = state.nextStateTime;
		nextEngineState = state.nextEngineState;
		teamInPlay = state.teamInPlay;
		nextTeamInPlay = state.nextTeamInPlay;
		teams["home"].loadState(state.teams["home"]);
		teams["away"].loadState(state.teams["away"]);
		ball.loadState(state.ball);
		setSeed(state.seed);
		referee.loadState(state.referee);
		physio.loadState(state.physio);
		medics.loadState(state.medics);
		playerOnBall = state.playerOnBall;
		nextPlayerOnBall = state.nextPlayerOnBall;
		engineStateInfo = engineStateInfoDeserialize(state.engineStateInfo);
		nextEngineStateInfo = engineStateInfoDeserialize(state.nextEngineStateInfo);
		action = state.action;
		prevPlayerOnBall = state.prevPlayerOnBall;
		prevTeamInPlay = state.prevTeamInPlay;
		prevAction = state.prevAction;
		prevStateTime = state.prevStateTime;
		prevEngineState = state.prevEngineState;
		prevEngineStateInfo = engineStateInfoDeserialize(state.prevEngineStateInfo);
	}

	/// <summary>
	/// Moves from currentState to the state it scheduled. Every actor advances by elapsed =
	/// nextStateTime - time, with the squads updated to nextStateTime first. The scheduled values
	/// of currentState become current, the next* fields are cleared for runState to fill, and
	/// currentState's own values become prev*. currentState must match the live fields, which
	/// generateState ensures.
	/// </summary>
	public void prepareNextState()
	{
		float elapsed = nextStateTime - time;
		cState state = currentState;
		squads["home"].update(nextStateTime);
		teams["home"].prepareNextState(elapsed);
		squads["away"].update(nextStateTime);
		teams["away"].prepareNextState(elapsed);
		ball.prepareNextState(elapsed);
		referee.prepareNextState(elapsed);
		physio.prepareNextState(elapsed);
		medics.prepareNextState(elapsed);
		time = state.nextStateTime;
		currentPeriod = state.currentPeriod;
		engineState = state.nextEngineState;
		engineStateInfo = engineStateInfoDeserialize(state.nextEngineStateInfo);
		setSeed(state.seed);
		teamInPlay = state.nextTeamInPlay;
		playerOnBall = state.nextPlayerOnBall;
		nextStateTime = 0f;
		nextEngineState = 0;
		nextEngineStateInfo = null;
		nextTeamInPlay = null;
		nextPlayerOnBall = 0;
		action = 0;
		// prevPlayerOnBall normally takes currentState's player. It keeps its older value when
		// prevTeamInPlay still equals currentState's team, currentState's player is also its next
		// player, and the scheduled state is 1.
		int savedPrevPlayerOnBall = prevPlayerOnBall;
		prevPlayerOnBall = state.playerOnBall;
		if (prevTeamInPlay == state.teamInPlay && state.playerOnBall == state.nextPlayerOnBall && state.nextEngineState == 1)
		{
			prevPlayerOnBall = savedPrevPlayerOnBall;
		}
		prevTeamInPlay = state.teamInPlay;
		prevAction = state.action;
		prevStateTime = state.time;
		prevEngineState = state.engineState;
		prevEngineStateInfo = engineStateInfoDeserialize(state.engineStateInfo);
	}

	/// <summary>
	/// Decides the next state and fills the next* fields, either directly or from the cPlayResult
	/// of a process method. Match time is period[0] + (time - period[2]): with a period starting at
	/// match time 2700 and simulation time 2730, time 2800 gives 2770. After a repeat of 210 or the
	/// shootout, the checks run as follows: the whistle or instruction trigger first, then exactly
	/// one of end of half, out of play, post or team play, and finally the referee, physio and
	/// medics.
	/// </summary>
	public void runState()
	{
		cPlayResult result = null;
		float[] period = periods[currentPeriod];
		float matchTime = period[0] + (time - period[2]);
		float periodEnd = period[1];
		float periodEndedAt = period[4];
		teams["home"].checkCharge();
		teams["away"].checkCharge();
		if (prevEngineState == 210)
		{
			// Once the previous state was 210, no play is simulated: the ball keeps its current
			// path and 210 repeats every 5 seconds.
			ball.kick(new p3d(ball.getPosition(0f), ball.getVelocity(0f)));
			nextEngineState = 210;
			nextEngineStateInfo = engineStateInfo;
			nextStateTime = time + 5f;
			nextTeamInPlay = teamInPlay;
			nextPlayerOnBall = playerOnBall;
		}
		else if (engineState >= 600)
		{
			processShootout();
		}
		else
		{
			if (matchTime >= periodEnd)
			{
				// The period ends once match time passes its end plus the referee's stoppage,
				// converted from minutes to seconds. This happens only if the period is not
				// already marked ended, only in state 1, and not while in 210.
				float stoppage = referee.getStoppageMinutes(time, currentPeriod) * 60f;
				if (periodEndedAt == 0f && matchTime >= periodEnd + stoppage && engineState != 210 && goodTimeToBlowWhistle())
				{
					triggerPeriodEndState();
				}
			}
			else if (subAllowed(engineState) && periodEndedAt == 0f && !isSubState(prevEngineState))
			{
				forceSub = false;
				if (squads["home"].hasPendingInstructions() || squads["away"].hasPendingInstructions())
				{
					triggerInstructionState();
				}
			}
			if (endOfHalf())
			{
				result = processEndOfHalf();
			}
			else if (ballOutOfPlay())
			{
				result = processOutOfPlay();
			}
			else if (engineState == 3)
			{
				result = processHittingPost();
			}
			else
			{
				teams["home"].runState();
				teams["away"].runState();
			}
			// A non-null result replaces the next* values, including any set by the trigger
			// methods above.
			if (result != null)
			{
				nextEngineState = result.engineState;
				nextEngineStateInfo = result.engineStateInfo;
				nextStateTime = time + result.t;
				nextTeamInPlay = result.teamInPlay;
				nextPlayerOnBall = result.playerOnBall;
			}
			referee.runState();
			physio.runState();
			medics.runState();
			// Timing events here use the floor of the simulation time in seconds.
			if (engineState == 6)
			{
				matchStats.registerTimingEvent(Mathf.Floor(time), 1);
			}
			else if (engineState == 52 || engineState == 210)
			{
				if (engineStateInfo != null && engineStateInfo.ContainsKey("order") && engineStateInfo.ContainsKey("goals"))
				{
					matchStats.updateShootout((string[])engineStateInfo["order"], (int[])engineStateInfo["goals"]);
				}
				matchStats.registerTimingEvent(Mathf.Floor(time), 3);
			}
		}
	}

	public void setSeed(int seed)
	{
		soccerEngine.rand.setSeed(seed);
	}

	/// <summary>
	/// True when time lies in [currentState.time, currentState.nextStateTime).
	/// </summary>
	public bool stateLoadedForTime(float time)
	{
		if (currentState != null && time >= currentState.time)
		{
			return time < currentState.nextStateTime;
		}
		return false;
	}

	/// <summary>
	/// Searches the valid history in order for the state covering time; it loads that state and
	/// returns true, or returns false and leaves the live fields untouched.
	/// </summary>
	public bool loadStateFromHistory(float time)
	{
		cState state = null;
		for (int i = 0; i < historyLength; i++)
		{
			state = stateHistory[i];
			if (time >= state.time && time < state.nextStateTime)
			{
				loadState(state);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Truncates the valid history after the state covering time by shrinking historyLength; the
	/// later objects stay in the list for saveState to reuse. Every stored entry is searched, and
	/// nothing changes when none covers time.
	/// </summary>
	public void chopHistory(float time)
	{
		cState state = null;
		for (int i = 0; i < stateHistory.Count; i++)
		{
			state = stateHistory[i];
			if (time >= state.time && time < state.nextStateTime)
			{
				historyLength = i + 1;
				break;
			}
		}
	}

	/// <summary>
	/// Loads the covering debug state; when none covers time, it loads the last entry and returns
	/// false.
	/// </summary>
	public bool loadStateFromDebugHistory(float time)
	{
		cState state = null;
		for (int i = 0; i < debugStateHistory.Count; i++)
		{
			state = debugStateHistory[i];
			if (time >= state.time && time < state.nextStateTime)
			{
				loadState(state);
				return true;
			}
		}
		loadState(state);
		return false;
	}

	/// <summary>
	/// Deletes the covering debug state and every later one, then resets the history to entry 0
	/// plus a fresh save of the live fields at index 1.
	/// </summary>
	public void chopDebugHistory(float time)
	{
		cState state = null;
		for (int i = 0; i < debugStateHistory.Count; i++)
		{
			state = debugStateHistory[i];
			if (time >= state.time && time < state.nextStateTime)
			{
				while (i < debugStateHistory.Count)
				{
					debugStateHistory.RemoveAt(i);
				}
				historyLength = 1;
				saveState();
				break;
			}
		}
	}

	/// <summary>
	/// Extends the history from its last valid state until that state ends at least aheadTime past
	/// time, or until it reaches state 212 while halfTimeRun is false. After each new state,
	/// entries from index 1 that ended before min(time - 0.1, latest end - aheadTime - 10) go
	/// through doLiveUpdates and are then freed; with time 100, aheadTime 15 and a latest end of
	/// 115.2, that limit is 90.2. Afterwards, every remaining state from index 1 that starts before
	/// time is passed to doLiveUpdates, whose counters skip repeats.
	/// </summary>
	public float generateStatesToTime(float time)
	{
		cState state = stateHistory[historyLength - 1];
		time = checkHighlightTime(time);
		while (state.nextStateTime < time + aheadTime && (state.engineState != 212 || halfTimeRun))
		{
			state = generateState(state);
			time = checkHighlightTime(time);
			float freeBefore = Mathf.Min(time - 0.1f, state.nextStateTime - aheadTime - 10f);
			while (stateHistory[1] != null && stateHistory[1].nextStateTime < freeBefore)
			{
				doLiveUpdates(1);
				freeOneState();
			}
		}
		for (int i = 1; i < historyLength && stateHistory[i].time < time; i++)
		{
			doLiveUpdates(i);
		}
		return time;
	}

	/// <summary>
	/// When a highlight window is pending and time has passed its start, time is moved back to just
	/// after the start. If that start is already behind liveMatchTime, time moves to liveMatchTime
	/// + 0.06667 instead. With live time 300, a window start of 305 and a request for 310, it
	/// returns 305.01. The pending flag is cleared either way, so a window moves time only once
	/// until setMinorityReport sets the flag again.
	/// </summary>
	public float checkHighlightTime(float time)
	{
		if (minorityReport.hasChanges && time > minorityReport.startTime)
		{
			if (minorityReport.startTime >= liveMatchTime)
			{
				time = minorityReport.startTime + 0.01f;
			}
			else
			{
				time = liveMatchTime + 0.06667f;
			}
			minorityReport.hasChanges = false;
		}
		return time;
	}

	/// <summary>
	/// Compares both times exactly; generateState uses it to skip reloading the state it has just
	/// saved.
	/// </summary>
	public bool stateLoaded(cState state)
	{
		if (currentState != null && currentState.time == state.time && currentState.nextStateTime == state.nextStateTime)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Produces and saves the successor of prevState. Loading is skipped when prevState is already
	/// current, as it is when generateStatesToTime chains calls. checkMinorityReport runs after the
	/// save and reads the new live fields.
	/// </summary>
	public cState generateState(cState prevState)
	{
		if (!stateLoaded(prevState))
		{
			loadState(prevState);
		}
		prepareNextState();
		runState();
		cState result = saveState();
		prevBallPos = ball.getPosition(0f);
		checkMinorityReport();
		return result;
	}

	/// <summary>
	/// Searches the valid history for an exact start time; returns null when there is none.
	/// </summary>
	public cState findStateInHistory(float time)
	{
		cState state = null;
		for (int i = 0; i < historyLength; i++)
		{
			state = stateHistory[i];
			if (state.time == time)
			{
				return state;
			}
		}
		return null;
	}

	/// <summary>
	/// Like findStateInHistory but returns the index, and returns 0 when nothing matches, the same
	/// value as a match at index 0.
	/// </summary>
	public int findStateIndexInHistory(float time)
	{
		cState state = null;
		for (int i = 0; i < historyLength; i++)
		{
			state = stateHistory[i];
			if (state.time == time)
			{
				return i;
			}
		}
		return 0;
	}

	public float getNextStateTime()
	{
		return nextStateTime;
	}

	public void initEngineStats()
	{
		homeScore = 0;
		awayScore = 0;
	}

	/// <summary>
	/// Builds a cTactics from the squad's current line-up and instructions, replaced by any pending
	/// changes unless ignorePending is set. pending is true whenever pending changes exist and are
	/// not ignored, even if they hold neither a line-up nor instructions. Line-up slots 1 to
	/// totalPlayers are copied into a new array; slot 0 stays 0.
	/// </summary>
	public cTactics getTeamTactics(string homeAway, bool ignorePending)
	{
		cSquad squad = teams[homeAway].squad;
		int totalPlayers = teams[homeAway].totalPlayers;
		int[] lineUp = squad.currentLineUp;
		int[] lineUpCopy = new int[totalPlayers + 1];
		cInstructions instructions = squad.getCurrentInstStringKeys();
		bool pending = false;
		cTactics pendingChangesStringKeys = squad.getPendingChangesStringKeys();
		if (pendingChangesStringKeys != null && !ignorePending)
		{
			pending = true;
			if (pendingChangesStringKeys.lineUp != null)
			{
				lineUp = pendingChangesStringKeys.lineUp;
			}
			if (pendingChangesStringKeys.inst != null)
			{
				instructions = pendingChangesStringKeys.inst;
			}
		}
		for (int i = 1; i <= totalPlayers; i++)
		{
			lineUpCopy[i] = lineUp[i];
		}
		cTactics tactics = new cTactics(0f, instructions, lineUpCopy, pending);
		tactics.lineUp = lineUpCopy;
		tactics.inst = instructions;
		tactics.pending = pending;
		return tactics;
	}

	/// <summary>
	/// An empty homeAway means managedTeam. Instructions with a non-zero captain are converted to
	/// string keys first; the request is stamped with liveMatchTime, and the squad's cChanges
	/// result is returned.
	/// </summary>
	public cSquad.cChanges setTeamTactics(cTactics tactics, string homeAway = "")
	{
		if (homeAway == string.Empty)
		{
			homeAway = managedTeam;
		}
		cSquad squad = teams[homeAway].squad;
		if (tactics.inst.captain != 0)
		{
			tactics.inst = squad.instructionDataToStringKeys(tactics.inst);
		}
		return squad.requestChanges(tactics, liveMatchTime);
	}

	/// <summary>
	/// Builds the periods table from the setup's times. Without extra time, both extra-time bounds
	/// equal fullTime, so periods 2 and 3 have zero length; period 4 runs for 3600 seconds from
	/// etFullTime. The simulation columns start equal to the match columns and are moved by
	/// endCurrentPeriod.
	/// </summary>
	public void initTiming()
	{
		cPeriods timePeriods = soccerEngine.matchSetup.periods;
		float etHalfTime = timePeriods.etHalfTime;
		float etFullTime = timePeriods.etFullTime;
		if (!fixtureInfo.extraTime)
		{
			etHalfTime = timePeriods.fullTime;
			etFullTime = timePeriods.fullTime;
		}
		periods = new float[5][];
		periods[0] = new float[5] { 0f, timePeriods.halfTime, 0f, timePeriods.halfTime, 0f };
		periods[1] = new float[5] { timePeriods.halfTime, timePeriods.fullTime, timePeriods.halfTime, timePeriods.fullTime, 0f };
		periods[2] = new float[5] { timePeriods.fullTime, etHalfTime, timePeriods.fullTime, etHalfTime, 0f };
		periods[3] = new float[5] { etHalfTime, etFullTime, etHalfTime, etFullTime, 0f };
		periods[4] = new float[5]
		{
			etFullTime,
			etFullTime + 3600f,
			etFullTime,
			etFullTime + 3600f,
			0f
		};
		currentPeriod = 0;
		speedUpFactor = 1f;
	}

	/// <summary>
	/// Records when the current period's whistle went; runState then stops checking for the
	/// whistle, and update skips chopHistory on rollback.
	/// </summary>
	public void markCurrentPeriodAsEnded(float t)
	{
		periods[currentPeriod][4] = t;
	}

	/// <summary>
	/// Sets the ended period's simulation end and the new period's simulation start to t, so
	/// simTimeToMatchTime resumes match time from the new period's start. A shootout jumps to
	/// period 4 without changing ends; otherwise the period advances and both teams change ends. A
	/// timing event is registered for new periods 1, 3 and 4.
	/// </summary>
	public void endCurrentPeriod(float t, bool shootout = false)
	{
		float[] endedPeriod = periods[currentPeriod];
		endedPeriod[3] = t;
		if (shootout)
		{
			currentPeriod = 4;
		}
		else
		{
			currentPeriod++;
			teams["home"].changeEnds();
			teams["away"].changeEnds();
		}
		float[] newPeriod = periods[currentPeriod];
		if (newPeriod != null)
		{
			newPeriod[2] = t;
		}
		switch (currentPeriod)
		{
		case 1:
			matchStats.registerTimingEvent(Mathf.Floor(time), 2);
			break;
		case 3:
			matchStats.registerTimingEvent(Mathf.Floor(time), 4);
			break;
		case 4:
			matchStats.registerTimingEvent(Mathf.Floor(time), 5);
			break;
		case 5:
			matchStats.registerTimingEvent(Mathf.Floor(time), 6);
			break;
		}
	}

	/// <summary>
	/// Finds the first period, up to the current one, whose simulation end is after t, or else the
	/// current period; it raises t to that period's start if t is earlier, maps it to match time
	/// and scales by speedUpFactor. With period 0 simulated from 0 to 2700, period 1 starting at
	/// 2730 and current period 1, t = 2710 skips period 0, is raised to 2730 and gives 2700.
	/// Returns 0 when every period up to the current one is null.
	/// </summary>
	public float simTimeToMatchTime(float t)
	{
		float[] period = null;
		bool found = false;
		float matchTime = 0f;
		for (int i = 0; i < currentPeriod + 1; i++)
		{
			period = periods[i];
			if (period == null)
			{
				continue;
			}
			if (t < period[2])
			{
				t = period[2];
			}
			if (!(t < period[3]) && i != currentPeriod)
			{
				continue;
			}
			found = true;
			break;
		}
		if (found)
		{
			matchTime = period[0] + (t - period[2]);
		}
		matchTime *= speedUpFactor;
		return matchTime;
	}

	/// <summary>
	/// Classifies a free kick from its position relative to kickDirection, folded so that y is
	/// non-negative. Inside 25 of the centre line across and short of 44 along, it is direct when x
	/// exceeds 52 - range, where range = 25 + 5 * skill and skill averages long shots and free
	/// kicks; skill 0.6 gives 28, so direct beyond 24. Otherwise x beyond 32 gives wide, which also
	/// covers central kicks past 44. Everything else is indirect.
	/// </summary>
	public string getFreeKickType(v3d pos, cPlayer iAttrSelector, int kickDirection)
	{
		float halfLength = 52f;
		v3d pitchPos = v3d.pitchPos(kickDirection, pos);
		if (pitchPos.vy < 0f)
		{
			pitchPos.vy *= -1f;
		}
		string result = "indirect";
		if (pitchPos.vy < 25f && pitchPos.vx < halfLength - 8f)
		{
			int minRange = 25;
			int maxRange = 30;
			float skill = ((float)iAttrSelector.attributes.longshots + (float)iAttrSelector.attributes.freekicks) * 0.5f;
			float range = (float)minRange + ((float)maxRange - (float)minRange) * skill;
			if (pitchPos.vx > halfLength - range)
			{
				result = "direct";
			}
		}
		else if (pitchPos.vx > halfLength - 20f)
		{
			result = "wide";
		}
		return result;
	}

	/// <summary>
	/// Places the kicker a random run length, between half and all of maxRunLength, behind the ball
	/// on the line from the goal, turned by a random angle of 0.0873 to 0.1745 radians.
	/// Left-footers turn the other way, and a foot of "b" picks left or right at random.
	/// </summary>
	public v3d getKickerPos(v3d vKickPos, int goalDirection, cPlayer iAttrSelector, float maxRunLength)
	{
		float runLength = soccerEngine.rand.minMax(maxRunLength / 2f, maxRunLength);
		float angle = soccerEngine.rand.minMax(0.08726647f, 0.17453294f);
		int goalIdx = cGameutil.convertGoalDir(goalDirection, 1);
		v3d goal = soccerEngine.places.goal[goalIdx];
		v3d direction = v3d.normalize(v3d.sub(goal, vKickPos));
		v3d.scale(direction, runLength);
		v3d offset = v3d.negate(direction);
		string foot = iAttrSelector.attributes.foot;
		if (foot == "b")
		{
			List<string> feet = new List<string> { "r", "l" };
			foot = soccerEngine.rand.list(feet);
		}
		if (foot == "l")
		{
			angle = -angle;
		}
		v3d.rotateXY(offset, angle);
		return v3d.add(vKickPos, offset);
	}

	/// <summary>
	/// Walks back from the state starting at time over states joined end to start, stopping at a
	/// gap or at index 0, and notes the earliest state 2 among them as goalTime. The replay starts
	/// at the first of those states, but no earlier than goalTime - replayMaxTime. For time 500, a
	/// run back to 470, a goal state at 495 and replayMaxTime 10, the start is 485. When time is
	/// not an exact state start, the walk begins at index 0.
	/// </summary>
	public float getReplayStartTime()
	{
		int index = findStateIndexInHistory(time);
		cState state = stateHistory[0];
		float replayMaxTime = soccerEngine.matchSetup.timings.replayMaxTime;
		float earliestStart = 0f;
		float goalTime = time;
		for (int i = index; i >= 0; i--)
		{
			state = stateHistory[i];
			if (state.engineState == 2)
			{
				goalTime = stateHistory[i].time;
			}
			if (i < 1 || stateHistory[i].time != stateHistory[i - 1].nextStateTime)
			{
				break;
			}
		}
		float startTime = state.time;
		float duration = time - startTime;
		earliestStart = goalTime - replayMaxTime;
		if (duration > time - earliestStart)
		{
			startTime = earliestStart;
		}
		return startTime;
	}

	/// <summary>
	/// Finds the most recent valid state in state 2 and returns its end time, or -1 when there is
	/// none.
	/// </summary>
	public float getReplayEndTime()
	{
		int count = historyLength;
		bool found = false;
		cState state = stateHistory[0];
		for (int i = count - 1; i >= 0; i--)
		{
			state = stateHistory[i];
			if (state.engineState == 2)
			{
				found = true;
				break;
			}
		}
		if (found)
		{
			return state.nextStateTime;
		}
		return -1f;
	}

	/// <summary>
	/// Decides the winner from this match's score, adding the first leg when isLeg2 with
	/// leg1AwayScore counted for home. A level aggregate in leg 2 is broken by away goals and
	/// marked awayGoals; a level aggregate with equal away goals, or a level single match, is tied.
	/// A first leg of 2-1 and this leg 1-0 make 2-2, and away's 0 against 1 gives home the win.
	/// </summary>
	public Dictionary<string, object> scoresTied(int homeScore, int awayScore, bool isLeg2, int leg1HomeScore, int leg1AwayScore)
	{
		string winner = string.Empty;
		bool tied = false;
		string extra = string.Empty;
		int homeTotal = homeScore;
		int awayTotal = awayScore;
		if (isLeg2)
		{
			homeTotal += leg1AwayScore;
			awayTotal += leg1HomeScore;
		}
		if (homeTotal == awayTotal)
		{
			if (isLeg2)
			{
				if (awayScore == leg1AwayScore)
				{
					tied = true;
				}
				else if (awayScore > leg1AwayScore)
				{
					winner = "away";
					extra = "awayGoals";
				}
				else if (leg1AwayScore > awayScore)
				{
					winner = "home";
					extra = "awayGoals";
				}
			}
			else
			{
				tied = true;
			}
		}
		else if (homeTotal > awayTotal)
		{
			winner = "home";
		}
		else
		{
			winner = "away";
		}
		return new Dictionary<string, object>
		{
			{ "tied", tied },
			{ "winner", winner },
			{ "extra", extra }
		};
	}

	/// <summary>
	/// The game can end only after periods 1 and 3, and a decided score ends it. A tie after period
	/// 1 gives et when there is extra time, and otherwise pens or an end depending on
	/// fixtureInfo.penalties; a tie after period 3 with extra time is settled the same way. A tie
	/// after period 3 without extra time leaves ends false and reason empty. Scores come from
	/// matchStats, not from homeScore and awayScore.
	/// </summary>
	public Dictionary<string, object> gameEndsInThisHalf()
	{
		bool ends = false;
		string reason = string.Empty;
		Dictionary<string, object> tiedResult = new Dictionary<string, object>();
		int homeGoals = matchStats.teams["home"].score;
		int awayGoals = matchStats.teams["away"].score;
		if (currentPeriod != 1 && currentPeriod != 3)
		{
			reason = "notEndHalf";
		}
		else
		{
			tiedResult = scoresTied(homeGoals, awayGoals, fixtureInfo.isLeg2, fixtureInfo.leg1HomeScore, fixtureInfo.leg1AwayScore);
			if (!(bool)tiedResult["tied"])
			{
				if (currentPeriod == 1 || currentPeriod == 3)
				{
					ends = true;
				}
			}
			else if (fixtureInfo.extraTime)
			{
				if (currentPeriod == 1)
				{
					reason = "et";
				}
				else if (currentPeriod == 3)
				{
					if (fixtureInfo.penalties)
					{
						reason = "pens";
					}
					else
					{
						ends = true;
					}
				}
			}
			else if (currentPeriod == 1)
			{
				if (fixtureInfo.penalties)
				{
					reason = "pens";
				}
				else
				{
					ends = true;
				}
			}
		}
		return new Dictionary<string, object>
		{
			{ "ends", ends },
			{ "reason", reason },
			{ "tiedResult", tiedResult }
		};
	}

	/// <summary>
	/// The period-end whistle is allowed only in state 1.
	/// </summary>
	public bool goodTimeToBlowWhistle()
	{
		return engineState == 1;
	}

	/// <summary>
	/// Processes one history entry. Outside live play, it only counts goals ahead of time into
	/// homeScore and awayScore, once per state, using lookAheadStateTime. In live play, each state
	/// newer than liveMatchStateCount is handled once: its engine state is copied into the live
	/// engineState field, events, cards, injuries, substitutions, shootout goals, possession and
	/// form go to matchStats, tactic suggestions are set, and the commentary and possession bar are
	/// updated. seController.liveUpdate is called for every entry in both modes.
	/// </summary>
	public void doLiveUpdates(int idx)
	{
		cState state = stateHistory[idx];
		cState nextState = null;
		if (idx + 1 < stateHistory.Count)
		{
			nextState = stateHistory[idx + 1];
		}
		float stateTime = state.time;
		string homeAway;
		cMatchStats stats = matchStats;
		int goalType = 1;
		v3d ballPos = null;
		if (!isLive && state.time > lookAheadStateTime)
		{
			if (state.engineState == 2)
			{
				int goalDirection = state.teams["home"].goalDirection;
				ballPos = ball.posFromMatchState(state);
				// The goal side comes from the sign of the ball's x times home's goal direction: a
				// positive product credits home.
				if (ballPos.vx * (float)goalDirection > 0f)
				{
					homeScore++;
				}
				else
				{
					awayScore++;
				}
			}
			lookAheadStateTime = stateTime;
		}
		if (isLive)
		{
			if (state.stateCount > liveMatchStateCount)
			{
				engineState = state.engineState;
				string stateTeam = state.teamInPlay;
				int statePlayer = state.playerOnBall;
				int stateAction = state.action;
				int homeGoalDirection = state.teams["home"].goalDirection;
				if (engineState == 6)
				{
					matchStats.registerTimingEvent(Mathf.Floor(time), 1);
				}
				else if (engineState == 52 || engineState == 210)
				{
					matchStats.registerTimingEvent(Mathf.Floor(time), 3);
				}
				string statePrevTeam = state.prevTeamInPlay;
				int statePrevPlayer = state.prevPlayerOnBall;
				int statePrevAction = state.prevAction;
				int eventPlayer = 0;
				Dictionary<string, object> info = state.engineStateInfo;
				if (engineState == 210)
				{
					finished = 1;
				}
				else if (engineState == 212)
				{
					// Minutes of simulation time choose the suggestion. 5460 seconds is 91 minutes
					// and gives extraTime; above 103 minutes gives extraHalfTime; anything lower
					// gives halfTime. Nothing is set once halfTimeRun is true.
					float minutes = time / 60f;
					if (minutes > 103f)
					{
						if (!halfTimeRun)
						{
							tacticsChangeSuggested = "extraHalfTime";
						}
					}
					else if (minutes > 89f)
					{
						if (!halfTimeRun)
						{
							tacticsChangeSuggested = "extraTime";
						}
					}
					else if (!halfTimeRun)
					{
						tacticsChangeSuggested = "halfTime";
					}
				}
				else if (engineState == 2)
				{
					cPlayerID[] players = (cPlayerID[])info["players"];
					int scorerNum = players[0].playerNum;
					string scorerTeam = players[0].team;
					int assistNum = players[1].playerNum;
					string assistTeam = players[1].team;
					homeAway = "home";
					ballPos = ball.posFromMatchState(state);
					if (ballPos.vx * (float)homeGoalDirection < 0f)
					{
						homeAway = "away";
					}
					if (info.ContainsKey("shotInfo"))
					{
						goalType = (int)info["shotInfo"];
					}
					// When the recorded scorer is not on the credited side: with scorer number 1,
					// the assister becomes the scorer, and the goal becomes type 300 if the
					// assister is also on the other side. Otherwise, type 300 is kept on the
					// scorer when the assister is on the other side as well, and if the assister
					// is on the scoring side, the assister is credited as scorer with no assist.
					if (homeAway != scorerTeam)
					{
						if (scorerNum == 1)
						{
							scorerNum = assistNum;
							scorerTeam = assistTeam;
							assistNum = 0;
							assistTeam = string.Empty;
							if (scorerTeam != homeAway)
							{
								goalType = 300;
							}
						}
						else if (assistTeam != homeAway)
						{
							goalType = 300;
						}
						else
						{
							scorerNum = assistNum;
							scorerTeam = assistTeam;
							assistNum = 0;
							assistTeam = string.Empty;
						}
					}
					matchStats.registerGoal(homeAway, scorerTeam, scorerNum, goalType, Mathf.Floor(stateTime), assistTeam, assistNum, statePrevAction);
					// The corrected scorer, assister and goal type are written back into the
					// state's info, so other readers of this state see them.
					players[0].playerNum = scorerNum;
					players[0].team = scorerTeam;
					players[1].playerNum = assistNum;
					players[1].team = assistTeam;
					info["goalType"] = goalType;
				}
				else if (engineState == 605)
				{
					int shotState = (int)info["state"];
					if (shotState == 2)
					{
						matchStats.updateShootout((string[])info["order"], (int[])info["goals"]);
					}
				}
				else if (engineState == 9)
				{
					ballPos = ball.posFromMatchState(state);
					if (ballPos.vx * (float)homeGoalDirection > 0f)
					{
						homeAway = "home";
					}
					else
					{
						homeAway = "away";
					}
					matchStats.registerEvent(homeAway, statePlayer, "corner");
				}
				else
				{
					string eventName = string.Empty;
					eventPlayer = statePrevPlayer;
					string eventTeam = statePrevTeam;
					// Events for the previous action go to the previous player. A pass received by
					// the same team is a cpass, one received by the other team is a pass, and in
					// state 1 that team's current player also gets an interception. A shot counts
					// only when the info marks countAsShot.
					switch (statePrevAction)
					{
					case 1:
						if (statePrevTeam == stateTeam)
						{
							eventName = "cpass";
						}
						else
						{
							eventName = "pass";
							if (engineState == 1)
							{
								matchStats.registerEvent(stateTeam, statePlayer, "inter");
							}
						}
						break;
					case 5:
					{
						Dictionary<string, object> shotInfo = state.engineStateInfo;
						if (shotInfo != null && shotInfo.ContainsKey("countAsShot") && (bool)shotInfo["countAsShot"])
						{
							if ((bool)shotInfo["shotOnTarget"])
							{
								eventName = "shotot";
							}
							else
							{
								eventName = "shot";
							}
						}
						break;
					}
					}
					// Injury states record the injury, drop the injured squad's pending changes,
					// and suggest a change to a human squad.
					if (soccerEngine.injuries.isInjuryRecordState(engineState))
					{
						cSquad injuredSquad = squads[(string)info["team"]];
						matchStats.registerInjury((string)info["team"], (int)info["playerNum"], (int)info["injID"], (int)info["injLen"], Mathf.Floor(stateTime));
						injuredSquad.clearPendingChanges();
						if (!injuredSquad.isAI)
						{
							tacticsChangeSuggested = "injury";
						}
					}
					// Both AI tactic cases skip managedTeam: 303 adjusts the team other than
					// managedTeam, and 405 adjusts the team in play only when it is not
					// managedTeam.
					switch (engineState)
					{
					case 303:
					{
						string aiTeam = soccerEngine.otherTeam(managedTeam);
						teams[aiTeam].manageAITactics(aiTeam, engineState);
						break;
					}
					case 405:
						if (stateTeam != managedTeam)
						{
							teams[stateTeam].manageAITactics(stateTeam, engineState);
						}
						break;
					}
					if (engineState == 301)
					{
						matchStats.registerCard((string)info["team"], (int)info["playerNum"], "yc", Mathf.Floor(stateTime));
					}
					else if (engineState == 307)
					{
						matchStats.registerCard((string)info["team"], (int)info["playerNum"], "yc", Mathf.Floor(stateTime));
					}
					else if (engineState == 302)
					{
						matchStats.registerCard((string)info["team"], (int)info["playerNum"], "rc", Mathf.Floor(stateTime));
					}
					// In state 303, the side opposite the team in play loses its pending changes
					// and, if human, gets a sendingOff suggestion.
					if (engineState == 303)
					{
						string otherTeam = soccerEngine.otherTeam(stateTeam);
						if (!squads[otherTeam].isAI)
						{
							tacticsChangeSuggested = "sendingOff";
						}
						squads[otherTeam].clearPendingChanges();
					}
					// playersOn and playersOff are paired by index, one substitution per pair.
					if (engineState == 505)
					{
						List<int> playersOn = (List<int>)info["playersOn"];
						List<int> playersOff = (List<int>)info["playersOff"];
						int i = 0;
						for (int count = playersOn.Count; i < count; i++)
						{
							matchStats.registerSub((string)info["team"], playersOn[i], playersOff[i], Mathf.Floor(stateTime));
						}
					}
					if (eventName != string.Empty)
					{
						matchStats.registerEvent(eventTeam, eventPlayer, eventName);
					}
					string actionEvent = string.Empty;
					switch (stateAction)
					{
					case 4:
						actionEvent = "inter";
						break;
					case 3:
						actionEvent = "wtackle";
						break;
					case 9:
						actionEvent = "tackle";
						break;
					}
					if (actionEvent != string.Empty)
					{
						matchStats.registerEvent(stateTeam, statePlayer, actionEvent);
					}
				}
				switch (engineState)
				{
				case 52:
				case 210:
					break;
				default:
					// Possession accrues for states below 101 except 60. It counts double when the
					// ball's start x has the same sign as the team's goal direction, so a 2-second
					// state there adds 4.
					if (engineState < 101 && engineState != 60)
					{
						float possessionTime = state.nextStateTime - state.time;
						if (ball.startPosition.vx * (float)teams[stateTeam].goalDirection > 0f)
						{
							possessionTime *= 2f;
						}
						matchStats.updatePossession(stateTeam, possessionTime);
					}
					break;
				}
				Dictionary<string, cTeam> allTeams = teams;
				// Form is updated for shirt numbers 1 to 18 wherever they are present in each
				// team.
				for (int playerNum = 1; playerNum <= 18; playerNum++)
				{
					if (allTeams["home"].players.ContainsKey(playerNum))
					{
						cPlayer homePlayer = allTeams["home"].players[playerNum];
						stats.updatePerf("home", playerNum, homePlayer.getForm(stateTime));
					}
					if (allTeams["away"].players.ContainsKey(playerNum))
					{
						cPlayer awayPlayer = allTeams["away"].players[playerNum];
						stats.updatePerf("away", playerNum, awayPlayer.getForm(stateTime));
					}
				}
				commentary.gt = goalType;
				commentary.setSoundData(this, state, nextState);
				liveMatchStateCount = state.stateCount;
				updateDominationBar(matchStats);
			}
			ballPos = ball.posFromMatchState(state);
		}
		soccerEngine.seController.liveUpdate(state);
	}

	/// <summary>
	/// Recomputes on every sixth call: counter values 0 to 4 return early, and 5 proceeds and
	/// resets. With more than five domination entries, the home share of their time is rounded to a
	/// percent, so 45 of 60 seconds gives 75; otherwise 50 is shown.
	/// </summary>
	public void updateDominationBar(cMatchStats matchStats)
	{
		if (domBarCounter++ < 5)
		{
			return;
		}
		domBarCounter = 0;
		double homeTime = 0.0;
		double totalTime = 0.0;
		double homeDom = 50.0;
		List<cDomination> domination = matchStats.domination;
		int count = domination.Count;
		if (count > 5)
		{
			for (int i = 0; i < count; i++)
			{
				cDomination entry = domination[i];
				totalTime += (double)entry.time;
				if (entry.homeAway == "home")
				{
					homeTime += (double)entry.time;
				}
			}
			homeDom = (int)Math.Round(homeTime / totalTime * 100.0);
		}
		setDomBar(homeDom);
		if (!commBar)
		{
			commBar = GameObject.Find("CommentryBox");
		}
	}

	/// <summary>
	/// Caches the RectTransforms of the Away and Home children of Last5Possesion for setDomBar to
	/// resize.
	/// </summary>
	public void initDomBar()
	{
		domBarCounter = 0;
		GameObject possessionBar = GameObject.Find("Last5Possesion");
		Transform awayTransform = possessionBar.transform.Find("Away");
		rt = awayTransform.gameObject.GetComponent<RectTransform>();
		Transform homeTransform = possessionBar.transform.Find("Home");
		rtH = homeTransform.gameObject.GetComponent<RectTransform>();
	}

	/// <summary>
	/// Splits the width left after the bar's own size delta and a 40-unit margin: away gets
	/// available * (1 - homeDom/100) and home gets the rest. With 400 available and homeDom 75,
	/// away gets 100 and home 300.
	/// </summary>
	public void setDomBar(double homeDom)
	{
		RectTransform barRect = GameObject.Find("Last5Possesion").GetComponent<RectTransform>();
		RectTransform overlayRect = GameObject.Find("MatchOverlay").GetComponent<RectTransform>();
		double available = overlayRect.rect.width - Mathf.Abs(barRect.sizeDelta.x) - 40f;
		double awayWidth = available * (1.0 - homeDom / 100.0);
		rt.sizeDelta = new Vector2((float)awayWidth, rt.sizeDelta.y);
		rtH.sizeDelta = new Vector2((float)(available - awayWidth), rtH.sizeDelta.y);
	}

	public void enableCommentary(bool trueFalse)
	{
		commentaryEnabled = trueFalse;
	}

	public void clearPendingTactics(string homeAway)
	{
		cSquad squad = teams[homeAway].squad;
		squad.clearPendingChanges();
	}

	public string isTacticsChangeSuggested()
	{
		return tacticsChangeSuggested;
	}

	public void clearSuggestedTacticsChange()
	{
		tacticsChangeSuggested = string.Empty;
	}

	/// <summary>
	/// Handles a pending rollback, replays debug history when debugReplay is set, and otherwise
	/// generates states around time, records liveMatchTime in live play, and makes sure the state
	/// covering time is loaded. Returns the time actually used, which checkHighlightTime may have
	/// moved back.
	/// </summary>
	public float update(float time, bool live)
	{
		isLive = live;
		if (rollback)
		{
			rollback = false;
			float[] period = periods[currentPeriod];
			float periodEndedAt = period[4];
			// A period whose whistle has already gone keeps its history; only the squads' future
			// changes are dropped.
			if (periodEndedAt == 0f)
			{
				chopHistory(time);
			}
			teams["home"].squad.invalidateFuture(time);
			teams["away"].squad.invalidateFuture(time);
		}
		if (debugReplay)
		{
			loadStateFromDebugHistory(time);
			return time;
		}
		time = generateStatesToTime(time);
		if (isLive)
		{
			liveMatchTime = time;
		}
		if (!stateLoadedForTime(time))
		{
			loadStateFromHistory(time);
		}
		return time;
	}

	/// <summary>
	/// Opens a window from time + start to time + end. If the stored window still ends after
	/// liveMatchTime, the two merge: the earlier start, but not before liveMatchTime, and the later
	/// end. With time 100, a stored window from 95 to 104, live time 98 and offsets -5 and 5, the
	/// result runs from 98 to 105.
	/// </summary>
	public void setMinorityReport(float start, float end)
	{
		float startTime = time + start;
		float endTime = time + end;
		if (minorityReport.endTime > liveMatchTime)
		{
			startTime = Mathf.Max(Mathf.Min(minorityReport.startTime, startTime), liveMatchTime);
			endTime = Mathf.Max(minorityReport.endTime, endTime);
		}
		minorityReport.startTime = startTime;
		minorityReport.endTime = endTime;
		minorityReport.hasChanges = true;
	}

	/// <summary>
	/// Opens highlight windows relative to the state just generated. Four independent groups run:
	/// kickoff, goal and transition rules; cards, shootout states and one foul case; the direct
	/// free-kick rule in replay mode; and the normal-play rules. Each match calls
	/// setMinorityReport, which merges with a window still ahead of live time, so several matches
	/// widen one window. Nothing is opened while the report is disabled.
	/// </summary>
	public void checkMinorityReport()
	{
		int currentEngineState = engineState;
		int upcomingEngineState = nextEngineState;
		int currentAction = action;
		bool normalPlay = false;
		bool inReplay = false;
		float shotThreshold = 0.7f;
		if (highlightMode == 2)
		{
			inReplay = true;
			shotThreshold = 0.5f;
		}
		if (highlightMode == 0)
		{
			normalPlay = true;
		}
		if (!minorityReport.enabled)
		{
			return;
		}
		if (currentEngineState == 250)
		{
			if (halfStart)
			{
				setMinorityReport(-2f, 8f);
			}
		}
		else if (currentEngineState == 101 && halfStart)
		{
			setMinorityReport(-2f, 8f);
		}
		if (currentEngineState == 2)
		{
			setMinorityReport(-6f, 10f);
		}
		if (currentEngineState == 504)
		{
			// The window for state 504 comes from its info, running from one second before
			// meetTimeMin to three seconds after meetTimeMax.
			setMinorityReport((float)engineStateInfo["meetTimeMin"] - 1f, (float)engineStateInfo["meetTimeMax"] + 3f);
		}
		else if (upcomingEngineState == 211)
		{
			setMinorityReport(-5f, 5f);
		}
		else if (upcomingEngineState == 210 && currentEngineState != 210)
		{
			setMinorityReport(-5f, 5f);
		}
		else if (upcomingEngineState == 106)
		{
			setMinorityReport(-15f, 8f);
		}
		else if (currentEngineState == 11)
		{
			setMinorityReport(-6f, 4f);
		}
		else if (currentAction == 5)
		{
			// A shot followed by state 3 or 62 is highlighted only when a random draw beats the
			// threshold, 0.7 normally and 0.5 in replay mode. The next prepareNextState resets the
			// generator to the seed saved before this draw.
			float roll = soccerEngine.rand.Float();
			if (roll > shotThreshold && (upcomingEngineState == 3 || upcomingEngineState == 62))
			{
				setMinorityReport(-5f, 5f);
			}
		}
		if (currentEngineState == 302)
		{
			setMinorityReport(-9.8f, 6f);
		}
		else if (currentEngineState == 307)
		{
			setMinorityReport(-9.8f, 6f);
		}
		else if (currentEngineState == 305)
		{
			if (upcomingEngineState == 301 && teams[teamInPlay].squad.isAI)
			{
				setMinorityReport(-7f, 8f);
			}
		}
		else if (currentEngineState == 604)
		{
			setMinorityReport(-5f, 5f);
		}
		else if (currentEngineState == 607)
		{
			setMinorityReport(-5f, 5f);
		}
		if (inReplay && engineState == 10)
		{
			v3d pos = ball.getPosition();
			cTeam team = teams[teamInPlay];
			cPlayer iAttrSelector = team.players[playerOnBall];
			int goalDirection = team.goalDirection;
			string freeKickType = getFreeKickType(pos, iAttrSelector, goalDirection);
			if (freeKickType == "direct")
			{
				setMinorityReport(-9.8f, 3f);
			}
		}
		if (normalPlay)
		{
			if (currentAction == 5)
			{
				setMinorityReport(-5f, 5f);
			}
			else if (currentEngineState == 9)
			{
				setMinorityReport(-5f, 5f);
			}
			else if (currentEngineState == 505)
			{
				setMinorityReport(-5f, 5f);
			}
			else if (currentEngineState == 401)
			{
				setMinorityReport(-6f, 8f);
			}
			else if (currentEngineState == 402 || currentEngineState == 404 || currentEngineState == 406 || currentEngineState == 405)
			{
				setMinorityReport(-4f, 8f);
			}
			else if (currentEngineState < 600)
			{
				v3d ballPos = ball.getPosition();
				cTeam team = teams[teamInPlay];
				if (team.players.ContainsKey(playerOnBall))
				{
					if (team.players[playerOnBall].teamPos != 1)
					{
						// Measures distance from the centre of the nearer goal line: x becomes 52
						// - |x|, and a squared length under 169 means within 13 metres. Play by
						// the player at team position 1 is excluded.
						float halfLength = 52f;
						ballPos.vx = halfLength - Mathf.Abs(ballPos.vx);
						float distSquared = v3d.lengthSquared(ballPos);
						if (distSquared < 13f * 13f)
						{
							setMinorityReport(-4f, 4f);
						}
					}
				}
			}
		}
	}

	public void adjustRunSpeeds(float timeTaken)
	{
		teams["home"].adjustRunSpeeds(timeTaken);
		teams["away"].adjustRunSpeeds(timeTaken);
	}

	/// <summary>
	/// Time until both teams stand still, taking the larger of the two.
	/// </summary>
	public float formationsToStandstill(List<int> playersToIgnore = null, float randDist = 0f)
	{
		cTeam team = teams[teamInPlay];
		string homeAway = soccerEngine.otherTeam(team.homeAway);
		cTeam otherTeam = teams[homeAway];
		float standstillTime = team.standstill(playersToIgnore, randDist);
		return Mathf.Max(otherTeam.standstill(playersToIgnore, randDist), standstillTime);
	}

	/// <summary>
	/// Switches to a period-end state (53 to 56 for periods 0 to 3) with empty info, and schedules
	/// the following state, carrying the old info, once both teams stand still. The following state
	/// is 211 by default, 210 with the ball re-kicked when gameEndsInThisHalf says the game ends,
	/// or 600 after moving straight into period 4 when it says pens. Ending period 1 also redraws
	/// kickoffTeam.
	/// </summary>
	public void triggerPeriodEndState()
	{
		int followingState = 211;
		Dictionary<string, object> savedInfo = null;
		Dictionary<string, object> endInfo = null;
		float standstillTime = 3f;
		savedInfo = engineStateInfo;
		engineStateInfo = new Dictionary<string, object>();
		if (currentPeriod == 0)
		{
			engineState = 53;
		}
		else if (currentPeriod == 1)
		{
			engineState = 54;
			List<string> sides = new List<string> { "home", "away" };
			kickoffTeam = soccerEngine.rand.list(sides);
			endInfo = gameEndsInThisHalf();
		}
		else if (currentPeriod == 2)
		{
			engineState = 55;
		}
		else if (currentPeriod == 3)
		{
			engineState = 56;
			endInfo = gameEndsInThisHalf();
		}
		if (endInfo != null && endInfo.ContainsKey("ends") && (bool)endInfo["ends"])
		{
			ball.kick(new p3d(ball.getPosition(), ball.getVelocity()));
			followingState = 210;
		}
		else if (endInfo != null && (string)endInfo["reason"] == "pens")
		{
			endCurrentPeriod(time + 0.1f, shootout: true);
			followingState = 600;
		}
		markCurrentPeriodAsEnded(time);
		standstillTime = formationsToStandstill(null, 10f);
		nextEngineState = followingState;
		nextEngineStateInfo = savedInfo;
		nextStateTime = time + standstillTime;
		nextTeamInPlay = teamInPlay;
		nextPlayerOnBall = playerOnBall;
	}

	/// <summary>
	/// True when forceSub is set or the state is one of 101 to 104, 106, 107, 108 or 205.
	/// </summary>
	public bool subAllowed(int engineState)
	{
		if (!forceSub && engineState != 101 && engineState != 102 && engineState != 107 && engineState != 103 && engineState != 108 && engineState != 104 && engineState != 205)
		{
			return engineState == 106;
		}
		return true;
	}

	/// <summary>
	/// True for states 501 to 509.
	/// </summary>
	public bool isSubState(int engineState)
	{
		if (engineState != 501 && engineState != 502 && engineState != 503 && engineState != 504 && engineState != 505 && engineState != 506 && engineState != 507 && engineState != 508)
		{
			return engineState == 509;
		}
		return true;
	}

	/// <summary>
	/// Disabling also clears any pending window.
	/// </summary>
	public void enableMinorityReport(bool trueFalse)
	{
		if (!trueFalse)
		{
			minorityReport.hasChanges = false;
			minorityReport.startTime = 0f;
			minorityReport.endTime = 0f;
		}
		minorityReport.enabled = trueFalse;
	}

	/// <summary>
	/// True for 52, 210, 211 and 212, the states handled by processEndOfHalf.
	/// </summary>
	public bool endOfHalf()
	{
		if (engineState != 52 && engineState != 210 && engineState != 211)
		{
			return engineState == 212;
		}
		return true;
	}

	/// <summary>
	/// True for 2, 100, 200, 201 and 224, the states routed to processOutOfPlay.
	/// </summary>
	public bool ballOutOfPlay()
	{
		if (engineState != 100 && engineState != 2 && engineState != 200 && engineState != 201)
		{
			return engineState == 224;
		}
		return true;
	}

	/// <summary>
	/// Returns home for boundary 1 when home's goalDirection is positive and for boundary 0 when it
	/// is negative, away in the other cases, and null for any other boundary.
	/// </summary>
	public string whoseGoal(int boundary)
	{
		switch (boundary)
		{
		case 1:
			if (teams["home"].goalDirection > 0)
			{
				return "home";
			}
			return "away";
		case 0:
			if (teams["home"].goalDirection < 0)
			{
				return "home";
			}
			return "away";
		default:
			return null;
		}
	}

	/// <summary>
	/// Tests each side's pending instructions and clears the pending changes of sides whose test
	/// fails or holds no changes. It then applies one qualifying side's changes through states 501
	/// onward: the ball stops, the info records the substitutions, swaps, line-up and the
	/// pre-instruction state and info, and the next state follows 2 seconds later.
	/// </summary>
	public void triggerInstructionState()
	{
		int currentEngineState = engineState;
		Dictionary<string, object> currentInfo = engineStateInfo;
		int followingState = 504;
		Dictionary<string, object> followingInfo = null;
		int preInstState = 0;
		Dictionary<string, object> preInstInfo = null;
		Dictionary<string, cSquad.cPendingRes> pendingResults = new Dictionary<string, cSquad.cPendingRes>();
		string changingTeam = "home";
		List<string> changingTeams = new List<string>();
		List<int> playersOff = new List<int>();
		List<int> playersOn = new List<int>();
		List<int> swapsOff = new List<int>();
		List<int> swapsOn = new List<int>();
		float timeToStandstill = 2f;
		int index = 0;
		preInstState = currentEngineState;
		preInstInfo = currentInfo;
		List<string> sides = new List<string> { "home", "away" };
		for (int i = 0; i < 2; i++)
		{
			string side = sides[i];
			cSquad squad = squads[side];
			if (!squad.hasPendingInstructions())
			{
				continue;
			}
			cSquad.cPendingRes pendingRes = squad.testPendingInstructions();
			if (!pendingRes.success || !pendingRes.hasChanges)
			{
				if (squad.isAI)
				{
					squad.clearPendingChanges();
				}
				else
				{
					squad.clearPendingChanges();
				}
				continue;
			}
			changingTeams.Add(side);
			pendingResults[side] = pendingRes;
		}
		// The seed is read before the team is picked and set back afterwards, so the pick leaves
		// the generator where it was.
		int seed = soccerEngine.rand.getSeed();
		changingTeam = soccerEngine.rand.list(changingTeams);
		soccerEngine.rand.setSeed(seed);
		if (!pendingResults.ContainsKey(changingTeam))
		{
			return;
		}
		cSquad.cPendingRes pending = pendingResults[changingTeam];
		// At a half start, each qualifying side's changes go straight to halftimeInstructions and
		// no state change is scheduled.
		if (halfStart)
		{
			for (int sideIdx = 0; sideIdx < 2; sideIdx++)
			{
				string side = sides[sideIdx];
				if (pendingResults.ContainsKey(side))
				{
					teams[side].halftimeInstructions(pendingResults[side]);
				}
			}
			return;
		}
		if (pending.subs[0].Count > 0)
		{
			for (index = 0; index < pending.subs[0].Count; index++)
			{
				playersOff.Add(pending.subs[0][index]);
				playersOn.Add(pending.subs[1][index]);
			}
		}
		if (pending.swaps[0].Count > 0)
		{
			for (index = 0; index < pending.swaps[0].Count; index++)
			{
				swapsOff.Add(pending.swaps[0][index]);
				swapsOn.Add(pending.swaps[1][index]);
			}
		}
		ball.stop();
		engineState = 501;
		engineStateInfo = new Dictionary<string, object>
		{
			{ "type", "inst" },
			{ "team", changingTeam },
			{ "doneTeam", changingTeam },
			{ "playersOff", playersOff },
			{ "playersOn", playersOn },
			{ "swapsOff", swapsOff },
			{ "swapsOn", swapsOn },
			{ "instChanges", pending.instChanges },
			{ "preInstEs", preInstState },
			{ "preInstEsi", preInstInfo },
			{ "lineUp", pending.lineUp }
		};
		// Substitutions or swaps lead to 504, instruction-only changes (instChanges above -1) lead
		// to 508, and anything else leads to 502.
		if (playersOff.Count > 0 || swapsOff.Count > 0)
		{
			followingState = 504;
		}
		else if (pending.instChanges > -1)
		{
			followingState = 508;
		}
		else
		{
			followingState = 502;
		}
		followingInfo = engineStateInfo;
		v3d pos = ball.getPosition();
		// From state 101 all players simply stop; otherwise both teams move into formation around
		// the ball at speed 4.
		if (preInstState == 101)
		{
			List<int> playersOnPitch = teams["home"].getPlayersOnPitch();
			int count = playersOnPitch.Count;
			for (int j = 0; j < count; j++)
			{
				cPlayer homePlayer = teams["home"].players[playersOnPitch[j]];
				homePlayer.removeRun();
				homePlayer.standStill();
			}
			playersOnPitch = teams["away"].getPlayersOnPitch();
			count = playersOnPitch.Count;
			for (int j = 0; j < count; j++)
			{
				cPlayer awayPlayer = teams["away"].players[playersOnPitch[j]];
				awayPlayer.removeRun();
				awayPlayer.standStill();
			}
		}
		else
		{
			cFormationOptions formationOptions = new cFormationOptions();
			formationOptions.speed = 4f;
			teams["home"].formationToBallPos(pos, teamInPlay, formationOptions);
			teams["away"].formationToBallPos(pos, teamInPlay, formationOptions);
		}
		nextEngineState = followingState;
		nextEngineStateInfo = followingInfo;
		nextStateTime = time + timeToStandstill;
		nextTeamInPlay = teamInPlay;
		nextPlayerOnBall = playerOnBall;
	}

	/// <summary>
	/// Builds the result for the four end-of-half states; in every case the ball is then re-kicked
	/// from where it is with its current velocity.
	/// </summary>
	public cPlayResult processEndOfHalf()
	{
		cPlayResult result = new cPlayResult();
		float delay = 0f;
		float tunnelTime = 0f;
		// 52 leads to 210 after 0.1 seconds, with info whose type is empty.
		if (engineState == 52)
		{
			delay = 0.1f;
			result.t = delay;
			result.engineState = 210;
			result.engineStateInfo = new Dictionary<string, object>
			{
				{ "type", string.Empty }
			};
			result.teamInPlay = teamInPlay;
			result.action = 0;
			result.playerOnBall = playerOnBall;
		}
		else if (engineState == 211)
		{
			halfTimeRun = false;
			float breakTime = 15f;
			tunnelTime = teams[teamInPlay].returnPlayersToTunnel(1f);
			breakTime = Mathf.Max(tunnelTime, breakTime);
			tunnelTime = teams[soccerEngine.otherTeam(teamInPlay)].returnPlayersToTunnel(1f);
			breakTime = Mathf.Max(tunnelTime, breakTime);
			endCurrentPeriod(time + breakTime + 0.1f);
			result.t = breakTime + 0.1f;
			result.engineState = 212;
			result.teamInPlay = teamInPlay;
			result.action = 0;
			result.playerOnBall = playerOnBall;
		}
		else if (engineState == 212)
		{
			// 212 repeats every half second until halfTimeRun is set. Then 101 follows with
			// kickOffPrepare info, phase set to currentPeriod, and the side other than kickoffTeam
			// in play.
			if (!halfTimeRun)
			{
				result.t = 0.5f;
				result.engineState = 212;
				result.teamInPlay = teamInPlay;
				result.action = 0;
				result.playerOnBall = playerOnBall;
			}
			else
			{
				halfStart = true;
				result.t = 0.1f;
				result.engineState = 101;
				result.engineStateInfo = new Dictionary<string, object>
				{
					{ "type", "kickOffPrepare" },
					{ "phase", currentPeriod }
				};
				result.teamInPlay = soccerEngine.otherTeam(kickoffTeam);
				result.action = 0;
				result.playerOnBall = playerOnBall;
			}
		}
		else if (engineState == 210)
		{
			// 210 keeps repeating while both teams walk off, at least 1.1 seconds apart.
			float exitTime = 1f;
			tunnelTime = teams[teamInPlay].returnPlayersToTunnel(1f);
			exitTime = Mathf.Max(tunnelTime, exitTime);
			tunnelTime = teams[soccerEngine.otherTeam(teamInPlay)].returnPlayersToTunnel(1f);
			exitTime = Mathf.Max(tunnelTime, exitTime);
			result.t = exitTime + 0.1f;
			result.engineState = 210;
			result.engineStateInfo = new Dictionary<string, object>
			{
				{ "type", string.Empty }
			};
			result.teamInPlay = teamInPlay;
			result.action = 0;
			result.playerOnBall = playerOnBall;
		}
		ball.kick(new p3d(ball.getPosition(), ball.getVelocity()));
		return result;
	}

	/// <summary>
	/// Builds the result for the states that ballOutOfPlay accepts, defaulting to 0.1 seconds, info
	/// with an empty type, and player 1. A goal (2) leads to 201 or 224, 201 leads to 224, and 224
	/// leads to 101. State 100 leads to a corner, goal-kick or throw-in setup for dead balls, and
	/// to state 1 otherwise.
	/// </summary>
	public cPlayResult processOutOfPlay()
	{
		string homeAway = null;
		cPlayResult result = new cPlayResult();
		int followingState = 0;
		string otherTeam = soccerEngine.otherTeam(teamInPlay);
		cMatchSetup matchSetup = soccerEngine.matchSetup;
		cMatchSetup.cTimings timings = matchSetup.timings;
		float randomDelay = 0f;
		Dictionary<string, object> defaultInfo = new Dictionary<string, object>();
		defaultInfo.Add("type", string.Empty);
		Dictionary<string, object> resultInfo = defaultInfo;
		int resultPlayer = 1;
		float resultTime = 0.1f;
		float[] data = new float[1];
		ball.player = null;
		cMatchSetup.cDimensions dimensions = matchSetup.dimensions;
		Dictionary<string, object> stateInfo = engineStateInfo;
		if (engineState == 2)
		{
			ball.player = null;
			v3d deadBallPos = null;
			v3d deadBallVel = null;
			p3d deadBall = null;
			cPlayerID[] players = (cPlayerID[])stateInfo["players"];
			int scorerNum = players[0].playerNum;
			string scoringTeam = players[0].team;
			// The scoring side is recomputed from the ball's x against home's goal direction and
			// can differ from players[0].team.
			if (ball.getPosition().vx * (float)teams["home"].goalDirection > 0f)
			{
				scoringTeam = "home";
			}
			else
			{
				scoringTeam = "away";
			}
			string concedingTeam = soccerEngine.otherTeam(scoringTeam);
			cTeam kickoffSide = teams[concedingTeam];
			// A dead-ball goal replays the ball's recorded path from copies of pPos and pVel.
			if ((string)stateInfo["type"] == "deadBall")
			{
				deadBallPos = v3d.clone((v3d)stateInfo["pPos"]);
				deadBallVel = v3d.clone((v3d)stateInfo["pVel"]);
				deadBall = new p3d(deadBallPos, deadBallVel);
				ball.kick(deadBall, true, false);
			}
			int celebrator = 0;
			if (scoringTeam == players[0].team)
			{
				celebrator = scorerNum;
			}
			resultInfo["celebrator"] = celebrator;
			resultInfo["goalDirection"] = teams[scoringTeam].goalDirection;
			resultInfo["type"] = "celebrate";
			resultInfo["team"] = scoringTeam;
			resultInfo["players"] = stateInfo["players"];
			// Celebration happens while the scoring team's goal difference is above -2. Without
			// it, both teams head to kickoff positions and the result time is set to 1 second
			// after the maxima are computed.
			bool celebrating = teams[scoringTeam].getGoalDifference() > -2;
			if (celebrating)
			{
				resultTime = teams[scoringTeam].celebrateGoal(resultInfo);
				teams[scoringTeam].returnPlayersToKickOffPositions(1, concedingTeam);
				teams[concedingTeam].returnPlayersToKickOffPositions(1, concedingTeam);
				adjustRunSpeeds(resultTime);
			}
			else
			{
				teams[scoringTeam].returnPlayersToKickOffPositions(2, concedingTeam, data);
				resultTime = Math.Max(0.1f, data[0]);
				teams[concedingTeam].returnPlayersToKickOffPositions(3, concedingTeam, data);
				resultTime = Math.Max(resultTime, data[0]);
				resultTime = 1f;
			}
			v3d pos = ball.getPosition(resultTime);
			// The ball fetcher is the conceding side's position-1 player, or, when celebrating,
			// the player closest to where the ball will be. If that player is also the kickoff
			// taker, the next state is 224 and 201 is skipped.
			int fetcherNum = kickoffSide.teamPos[1].playerNum;
			if (celebrating)
			{
				fetcherNum = kickoffSide.getClosePlayer(pos, 0f, null);
			}
			cPlayer fetcher = kickoffSide.players[fetcherNum];
			fetcher.removeRun();
			fetcher.move(pos, 1, soccerEngine.movement.jogSpeed);
			cRun.stopAtEnd(fetcher.run, 9f);
			referee.recordStoppage(time + resultTime, soccerEngine.matchSetup.timings.goalStoppageTime, currentPeriod);
			cPlayer kickoffTaker = kickoffSide.getKickoffTaker();
			if (kickoffTaker == fetcher)
			{
				followingState = 224;
			}
			else
			{
				followingState = 201;
			}
			result.t = resultTime;
			result.engineState = followingState;
			result.engineStateInfo = resultInfo;
			result.teamInPlay = scoringTeam;
			result.action = 0;
			result.playerOnBall = scorerNum;
			cPlayer scorer = teams[players[0].team].playerCache[players[0].playerNum];
			// Form add-ons: for a goal by the scorer's own side, the scorer gets 1 and the
			// conceding side's position-1 player gets 3; a scorer credited to the other side gets
			// 3; an assister on the scoring side gets 1.
			if (scoringTeam == players[0].team)
			{
				scorer.updateFormAddons(1);
				cPlayer keeper = teams[concedingTeam].teamPos[1];
				keeper.updateFormAddons(3);
			}
			else
			{
				scorer.updateFormAddons(3);
			}
			if (scoringTeam == players[1].team)
			{
				cPlayer assister = teams[scoringTeam].playerCache[players[1].playerNum];
				assister.updateFormAddons(1);
			}
		}
		else if (engineState == 201)
		{
			// The side other than teamInPlay takes the kickoff, and its taker's interception of
			// the centre spot sets how long this state lasts.
			cTeam kickingTeam = teams[soccerEngine.otherTeam(teamInPlay)];
			float interceptTime = 0.01f;
			v3d centreSpot = new v3d(0f, 0f, 0f);
			cPlayer kickoffTaker2 = kickingTeam.getKickoffTaker();
			interceptTime = kickingTeam.kickerIntercept(kickoffTaker2, centreSpot, interceptTime);
			teams[teamInPlay].returnPlayersToKickOffPositions(3, otherTeam);
			teams[otherTeam].returnPlayersToKickOffPositions(3, otherTeam);
			result.t = interceptTime;
			result.engineState = 224;
			result.engineStateInfo = resultInfo;
			result.teamInPlay = teamInPlay;
			result.action = 0;
			result.playerOnBall = kickoffTaker2.playerNum;
		}
		else if (engineState == 224)
		{
			cTeam kickingTeam = teams[soccerEngine.otherTeam(teamInPlay)];
			float runTime = 0f;
			v3d centreSpot = new v3d(0f, 0f, 0f);
			// The player whose own-half formation spot is nearest the centre spot carries the ball
			// there at heights 0 and 1.2. The state lasts until that run and both teams' returns
			// finish, and then 101 follows with phase 4 for the other side.
			v2d[] ownHalf = kickingTeam.formationToOwnHalf(kickingTeam.formationMetres);
			float bestDist = 1000f;
			cPlayer nearest = null;
			List<int> playersOnPitch = kickingTeam.getPlayersOnPitch();
			int count = playersOnPitch.Count;
			for (int i = 0; i < count; i++)
			{
				cPlayer candidate = kickingTeam.players[playersOnPitch[i]];
				int teamPos = candidate.teamPos;
				v3d formationPos = new v3d(ownHalf[teamPos - 1].x, ownHalf[teamPos - 1].y, 0f);
				float dist = v3d.dist(formationPos, centreSpot);
				if (dist < bestDist)
				{
					bestDist = dist;
					nearest = candidate;
				}
			}
			ball.player = nearest;
			ball.playerZPos0 = 0f;
			ball.playerZPos1 = 1.2f;
			nearest.move(centreSpot, 1, soccerEngine.movement.jogSpeed);
			cRun.stopAtEnd(nearest.run, 9f);
			runTime = nearest.run.stop;
			teams[teamInPlay].returnPlayersToKickOffPositions(3, otherTeam, data);
			runTime = Mathf.Max(data[0], runTime);
			teams[otherTeam].returnPlayersToKickOffPositions(3, otherTeam, data);
			runTime = Mathf.Max(data[0], runTime);
			adjustRunSpeeds(runTime);
			result.t = runTime;
			result.engineState = 101;
			result.engineStateInfo = new Dictionary<string, object>
			{
				{ "type", "kickOffPrepare" },
				{ "phase", 4 }
			};
			result.teamInPlay = otherTeam;
			result.action = 0;
			result.playerOnBall = 1;
		}
		else if (engineState == 100)
		{
			followingState = 1;
			// Dead balls split on boundaryInfo[0]. With 0, whoseGoal(boundaryInfo[1]) decides: the
			// corner-taker setup (state 104) when teamInPlay is not that side, otherwise the
			// goal-kick timings (state 103). With 1, a throw-in is set up (state 107). Each delay
			// is the base timing plus a random share of the second timing value.
			if ((string)stateInfo["type"] == "deadBall")
			{
				int[] boundaryInfo = (int[])stateInfo["boundaryInfo"];
				if (boundaryInfo[0] == 0)
				{
					string goalOwner = whoseGoal(boundaryInfo[1]);
					if (teamInPlay != goalOwner)
					{
						followingState = 104;
						randomDelay = soccerEngine.rand.Float() * timings.cornerReturn[1];
						resultTime = timings.cornerReturn[0] + randomDelay;
						homeAway = otherTeam;
						resultInfo = stateInfo;
						cTeam cornerTeam = teams[homeAway];
						cTeam defendingTeam = cornerTeam.getOtherTeam();
						otherTeam = defendingTeam.homeAway;
						// Both sides form around the penalty spot indexed by 1 - dirIndex of the
						// corner team, at speed 4.
						v3d penaltySpot = soccerEngine.places.penaltySpot[1 - cornerTeam.dirIndex];
						v3d kickPos = (v3d)stateInfo["pPos"];
						cornerTeam.getCornerTaker(kickPos);
						cFormationOptions formationOptions = new cFormationOptions();
						formationOptions.speed = 4f;
						cornerTeam.formationToBallPos(penaltySpot, homeAway, formationOptions);
						defendingTeam.formationToBallPos(penaltySpot, homeAway, formationOptions);
					}
					else
					{
						followingState = 103;
						randomDelay = soccerEngine.rand.Float() * timings.goalKickReturn[1];
						resultTime = timings.goalKickReturn[0] + randomDelay;
						homeAway = otherTeam;
						resultPlayer = 1;
						v3d centrePos = new v3d(0f, 0f, 0f);
						cFormationOptions formationOptions2 = new cFormationOptions();
						formationOptions2.speed = 4f;
						formationOptions2.destOffside = true;
						// For a goal kick, both teams form on the centre spot with destOffside at
						// speed 4, and the state waits for the slowest of the delay and the two
						// formations.
						resultTime = Mathf.Max(resultTime, teams[teamInPlay].formationToBallPos(centrePos, homeAway, formationOptions2));
						resultTime = Mathf.Max(resultTime, teams[otherTeam].formationToBallPos(centrePos, homeAway, formationOptions2));
						adjustRunSpeeds(resultTime);
					}
					// The ball's recorded path is replayed, with speedUp set when it left wider
					// than half the goal width. cornerIdx is drawn with rand.Int(2) and written
					// into the current info dictionary, which resultInfo shares.
					bool speedUp = false;
					if (Mathf.Abs(((v3d)stateInfo["pPos"]).vy) > dimensions.goal.vy / 2f)
					{
						speedUp = true;
					}
					ball.kick(new p3d((v3d)stateInfo["pPos"], (v3d)stateInfo["pVel"]), speedUp, true);
					resultInfo = stateInfo;
					resultInfo["cornerIdx"] = soccerEngine.rand.Int(2);
				}
				else if (boundaryInfo[0] == 1)
				{
					followingState = 107;
					randomDelay = soccerEngine.rand.Float() * timings.throwInReturn[1];
					resultTime = timings.throwInReturn[0] + randomDelay;
					homeAway = otherTeam;
					if (homeAway == "home")
					{
						debugThrows[0]++;
					}
					else
					{
						debugThrows[1]++;
					}
					v3d pos = (v3d)stateInfo["pPos"];
					List<int> roles = new List<int> { 1 };
					// The receiving side's taker is the first player returned by getClosestPlayers
					// for role list {1}.
					int[] closestPlayers = teams[homeAway].getClosestPlayers(pos, roles);
					resultPlayer = closestPlayers[0];
					cFormationOptions formationOptions3 = new cFormationOptions();
					formationOptions3.speed = 4f;
					formationOptions3.pullScale = 1f;
					resultTime = Mathf.Max(resultTime, teams[teamInPlay].formationToBallPos(pos, homeAway, formationOptions3));
					resultTime = Mathf.Max(resultTime, teams[otherTeam].formationToBallPos(pos, homeAway, formationOptions3));
					adjustRunSpeeds(resultTime);
					resultInfo = stateInfo;
					ball.kick(new p3d((v3d)stateInfo["pPos"], (v3d)stateInfo["pVel"]), false, true);
				}
			}
			result.t = resultTime;
			result.engineState = followingState;
			result.engineStateInfo = resultInfo;
			result.teamInPlay = homeAway;
			result.action = 0;
			result.playerOnBall = resultPlayer;
		}
		return result;
	}

	/// <summary>
	/// Runs one step of a penalty shootout: 600 sets it up, states 601 to 606 cycle, and 607 leads
	/// to 52. The info dictionary carries from step to step the order, goal end, count of completed
	/// rounds, leg (0 for the first side of a round, 1 for the second), goals per side, maxShots
	/// and toss. Each branch sets the following state and step time, and the method writes them
	/// into the next* fields itself instead of returning a result.
	/// </summary>
	public void processShootout()
	{
		cMatch match = soccerEngine.match;
		float moveTime = 0f;
		float stepTime = 0f;
		Dictionary<string, object> stateInfo = match.engineStateInfo;
		Dictionary<string, object> shootoutInfo = stateInfo;
		v3d penaltySpot = null;
		cPlayer keeper = null;
		cPlayer taker = null;
		cPlayResult playResult = null;
		v3d kickerPos = null;
		int followingState = 0;
		int nextPlayer = match.playerOnBall;
		string nextTeam = match.teamInPlay;
		cTeam homeTeam = teams["home"];
		cTeam awayTeam = teams["away"];
		cTeam shootingTeam = null;
		int goalDir = 1;
		bool waitForPlayers = true;
		cTeam defendingTeam = null;
		float halfLength = 52f;
		if (match.engineState == 600)
		{
			waitForPlayers = false;
			// The goal end, kicking order, maxShots (5 plus rand.Int(2)) and toss are drawn once
			// here and kept in the info.
			if (soccerEngine.rand.Float() > 0.5f)
			{
				goalDir = -1;
			}
			string[] order = new string[2] { "home", "away" };
			if (soccerEngine.rand.Float() > 0.5f)
			{
				order = new string[2] { "away", "home" };
			}
			shootingTeam = teams[order[0]];
			int takerNum = shootingTeam.getShootoutTakerNum(0);
			taker = shootingTeam.players[takerNum];
			defendingTeam = shootingTeam.getOtherTeam();
			keeper = defendingTeam.teamPos[1];
			v3d[] penaltyBallAndKickerPos = shootingTeam.getPenaltyBallAndKickerPos(taker, goalDir);
			penaltySpot = penaltyBallAndKickerPos[1];
			cDeadballPlayerNum selection = shootingTeam.deadballPlayerSelect(taker, penaltySpot, penaltySpot, "shootout");
			stepTime = selection.time;
			nextPlayer = selection.playerNum;
			nextTeam = order[0];
			followingState = 601;
			shootoutInfo = new Dictionary<string, object>
			{
				{ "type", "shootout" },
				{ "goalDir", goalDir },
				{ "order", order },
				{ "count", 0 },
				{ "leg", 0 },
				{
					"goals",
					new int[2]
				},
				{ "takerNum", takerNum },
				{
					"maxShots",
					5 + soccerEngine.rand.Int(2)
				},
				{
					"toss",
					soccerEngine.rand.Int(2)
				}
			};
		}
		else
		{
			// Later steps reload order, leg, goal end and count from the info and pick the current
			// taker; prevState keeps the last shot outcome.
			string[] order = (string[])shootoutInfo["order"];
			shootingTeam = teams[order[(int)shootoutInfo["leg"]]];
			nextTeam = shootingTeam.homeAway;
			goalDir = (int)shootoutInfo["goalDir"];
			int shotCount = (int)shootoutInfo["count"];
			int takerNum = shootingTeam.getShootoutTakerNum(shotCount);
			taker = shootingTeam.players[takerNum];
			defendingTeam = shootingTeam.getOtherTeam();
			keeper = defendingTeam.teamPos[1];
			v3d[] penaltyBallAndKickerPos = shootingTeam.getPenaltyBallAndKickerPos(taker, goalDir);
			penaltySpot = penaltyBallAndKickerPos[1];
			if (shootoutInfo.ContainsKey("state"))
			{
				shootoutInfo["prevState"] = shootoutInfo["state"];
			}
			if (match.engineState == 601)
			{
				waitForPlayers = false;
				// Repeats 601 until deadballReturn reports a non-zero state, then moves to 602.
				cDeadballPlayerNum returnInfo = shootingTeam.deadballReturn(penaltySpot, penaltySpot, "shootout");
				if (returnInfo.state == 0)
				{
					followingState = 601;
				}
				else
				{
					followingState = 602;
				}
				stepTime = returnInfo.time;
				nextPlayer = returnInfo.playerNum;
				shootoutInfo = stateInfo;
			}
			else if (match.engineState == 602)
			{
				match.ball.player = null;
				match.ball.move(penaltySpot);
				kickerPos = getKickerPos(penaltySpot, goalDir, taker, 5f);
				stepTime = taker.move(kickerPos, 1, soccerEngine.movement.walkSpeed);
				// The walk time is overwritten: the wait before the run-up is a random 2 to 5
				// seconds.
				stepTime = 2f + 3f * soccerEngine.rand.Float();
				followingState = 603;
			}
			else if (match.engineState == 603)
			{
				waitForPlayers = false;
				taker.startVelocity = new v3d(0f, 0f, 0f);
				stepTime = taker.move(penaltySpot, 1, shootingTeam.mov.randSpeed("sprint"));
				keeper.startVelocity = new v3d(0f, 0f, 0f);
				keeper.move(keeper.startPosition, 1, shootingTeam.mov.randSpeed("sprint"));
				followingState = 604;
			}
			else if (match.engineState == 604)
			{
				waitForPlayers = false;
				bool forceMiss = false;
				// Kicks beyond maxShots are forced to miss on the leg that equals toss.
				if (shotCount > (int)shootoutInfo["maxShots"] && (int)shootoutInfo["leg"] == (int)shootoutInfo["toss"])
				{
					forceMiss = true;
				}
				Dictionary<string, object> shotOptions = new Dictionary<string, object>
				{
					{
						"specialType",
						cSoccerEngine.specialShotTypes.PEN
					},
					{ "goalDirection", goalDir },
					{ "shootout", true },
					{ "forceMiss", forceMiss }
				};
				playResult = taker.shoot(shotOptions);
				// The shot's outcome and path are copied into the info so that the 605 step can
				// replay them.
				shootoutInfo["state"] = playResult.engineState;
				if (playResult.engineStateInfo.ContainsKey("pPos"))
				{
					shootoutInfo["pPos"] = playResult.engineStateInfo["pPos"];
				}
				if (playResult.engineStateInfo.ContainsKey("pVel"))
				{
					shootoutInfo["pVel"] = playResult.engineStateInfo["pVel"];
				}
				if (playResult.engineStateInfo.ContainsKey("boundaryInfo"))
				{
					shootoutInfo["boundaryInfo"] = playResult.engineStateInfo["boundaryInfo"];
				}
				stepTime = playResult.t;
				followingState = 605;
			}
			else if (match.engineState == 605)
			{
				stepTime = 0.5f;
				followingState = 606;
				int shotState = (int)shootoutInfo["state"];
				if (shotState == 2)
				{
					ball.kick(new p3d((v3d)stateInfo["pPos"], (v3d)stateInfo["pVel"]), true, false);
					int[] goals = (int[])shootoutInfo["goals"];
					goals[(int)shootoutInfo["leg"]]++;
					shootoutInfo["goals"] = goals;
					stepTime = keeper.move(keeper.getPosition(), 1, shootingTeam.mov.jogSpeed);
					cRun.stopAtEnd(keeper.run, 9f);
				}
				else if (shotState == 100)
				{
					bool speedUp = false;
					if (Mathf.Abs(((v3d)stateInfo["pPos"]).vy) > 3.66f)
					{
						speedUp = true;
					}
					ball.kick(new p3d((v3d)stateInfo["pPos"], (v3d)stateInfo["pVel"]), speedUp, true);
					stepTime = keeper.move(keeper.getPosition(), 1, shootingTeam.mov.jogSpeed);
					cRun.stopAtEnd(keeper.run, 9f);
				}
				else if (shotState == 62)
				{
					// A keeper save is resolved by the keeper and loops back to 605 with the new
					// outcome.
					playResult = keeper.processKeeperMakingSave(true, -goalDir);
					shootoutInfo["state"] = playResult.engineState;
					if (playResult.engineStateInfo.ContainsKey("pPos"))
					{
						shootoutInfo["pPos"] = playResult.engineStateInfo["pPos"];
					}
					if (playResult.engineStateInfo.ContainsKey("pVel"))
					{
						shootoutInfo["pVel"] = playResult.engineStateInfo["pVel"];
					}
					if (playResult.engineStateInfo.ContainsKey("boundaryInfo"))
					{
						shootoutInfo["boundaryInfo"] = playResult.engineStateInfo["boundaryInfo"];
					}
					waitForPlayers = false;
					stepTime = playResult.t;
					followingState = 605;
				}
				else
				{
					// Other outcomes become a free ball the keeper tries to intercept; outcome 3
					// loops back to 605.
					v3d velocity = ball.getVelocity();
					if (shootoutInfo.ContainsKey("pVel"))
					{
						velocity = (v3d)stateInfo["pVel"];
					}
					p3d freeBall = taker.calcFreeBall(velocity);
					ball.kick(freeBall);
					playResult = keeper.interceptFreeBallNew(freeBall);
					cPlayer receiver = teams[playResult.teamInPlay].players[playResult.playerOnBall];
					receiver.removeRun();
					playResult.action = 5;
					shootoutInfo["state"] = playResult.engineState;
					if (playResult.engineStateInfo.ContainsKey("pPos"))
					{
						shootoutInfo["pPos"] = playResult.engineStateInfo["pPos"];
					}
					if (playResult.engineStateInfo.ContainsKey("pVel"))
					{
						shootoutInfo["pVel"] = playResult.engineStateInfo["pVel"];
					}
					if (playResult.engineStateInfo.ContainsKey("boundaryInfo"))
					{
						shootoutInfo["boundaryInfo"] = playResult.engineStateInfo["boundaryInfo"];
					}
					waitForPlayers = false;
					stepTime = playResult.t;
					if (shotState == 3)
					{
						followingState = 605;
					}
				}
				// In the first five rounds, the shootout ends early when the trailing side cannot
				// catch up, with remaining = 4 - count. With goals [3, 0] at count 2, after leg 0
				// the test is 3 > 0 + 2 + 1 = 3, which is false because the second side still has
				// its kick; after that kick misses at leg 1, the test is 3 > 2, so the first side
				// wins. From count 5 on, the side ahead after leg 1 wins. count rises after leg 1,
				// and leg flips on every kick.
				if (shotState != 3 && shotState != 62)
				{
					int winnerIdx = -1;
					int[] goals = (int[])shootoutInfo["goals"];
					if ((int)shootoutInfo["count"] < 5)
					{
						int remaining = 4 - (int)shootoutInfo["count"];
						if (goals[0] > goals[1] + remaining + 1 - (int)shootoutInfo["leg"])
						{
							winnerIdx = 0;
						}
						else if (goals[1] > goals[0] + remaining)
						{
							winnerIdx = 1;
						}
					}
					if ((int)shootoutInfo["leg"] == 1)
					{
						if ((int)shootoutInfo["count"] >= 5)
						{
							if (goals[0] > goals[1])
							{
								winnerIdx = 0;
							}
							else if (goals[1] > goals[0])
							{
								winnerIdx = 1;
							}
						}
						shootoutInfo["count"] = (int)shootoutInfo["count"] + 1;
					}
					shootoutInfo["leg"] = (int)shootoutInfo["leg"] ^ 1;
					if (winnerIdx > -1)
					{
						followingState = 607;
						cTeam winningTeam = teams[((string[])shootoutInfo["order"])[winnerIdx]];
						// The taker celebrates a win for the shooting side and the keeper
						// celebrates a win for the other side; the celebration step lasts 10
						// seconds.
						int celebrator = taker.playerNum;
						if (winningTeam != shootingTeam)
						{
							celebrator = keeper.playerNum;
						}
						keeper.removeRun();
						shootoutInfo["celebrator"] = celebrator;
						shootoutInfo["goalDirection"] = goalDir;
						shootoutInfo["shootout"] = true;
						winningTeam.celebrateGoal(shootoutInfo, goalDir);
						stepTime = 10f;
						shootoutInfo["winners"] = winningTeam.homeAway;
					}
				}
			}
			else if (match.engineState == 606)
			{
				waitForPlayers = false;
				string[] nextOrder = (string[])shootoutInfo["order"];
				shootingTeam = teams[nextOrder[(int)shootoutInfo["leg"]]];
				int shootoutTakerNum = shootingTeam.getShootoutTakerNum((int)shootoutInfo["count"]);
				shootoutInfo["takerNum"] = shootoutTakerNum;
				taker = shootingTeam.players[shootoutTakerNum];
				v3d[] nextPositions = shootingTeam.getPenaltyBallAndKickerPos(taker, goalDir);
				penaltySpot = nextPositions[1];
				cDeadballPlayerNum nextSelection = shootingTeam.deadballPlayerSelect(taker, penaltySpot, penaltySpot, "shootout");
				stepTime = nextSelection.time;
				nextPlayer = nextSelection.playerNum;
				followingState = 601;
			}
			else if (match.engineState == 607)
			{
				waitForPlayers = false;
				followingState = 52;
				stepTime = 0.1f;
			}
		}
		// After every branch, the keeper heads to the goal line if idle and both teams move to
		// their shootout positions. Only the 602 branch and the goal or out outcomes of 605 leave
		// waitForPlayers true, so only those steps wait for the movement to finish.
		v3d goalLinePos = new v3d(halfLength * (float)goalDir, 0f, 0f);
		if (!keeper.hasRun())
		{
			moveTime = keeper.move(goalLinePos, 1, shootingTeam.mov.jogSpeed);
			cRun.stopAtEnd(keeper.run, 9f);
			moveTime = keeper.run.stop;
			if (waitForPlayers)
			{
				stepTime = Mathf.Max(moveTime, stepTime);
			}
		}
		Dictionary<int, v3d> shootoutPositions = homeTeam.getShootoutPositions(goalDir);
		moveTime = homeTeam.moveMulti(shootoutPositions);
		if (waitForPlayers)
		{
			stepTime = Mathf.Max(moveTime, stepTime);
		}
		shootoutPositions = awayTeam.getShootoutPositions(goalDir);
		moveTime = awayTeam.moveMulti(shootoutPositions);
		if (waitForPlayers)
		{
			stepTime = Mathf.Max(moveTime, stepTime);
		}
		match.nextEngineState = followingState;
		match.nextStateTime = match.time + stepTime;
		match.nextTeamInPlay = nextTeam;
		match.action = 0;
		match.nextPlayerOnBall = nextPlayer;
		match.nextEngineStateInfo = shootoutInfo;
	}

	/// <summary>
	/// Rebounds the ball off the post: the previous team's previous player computes a free ball
	/// from the recorded velocity, the ball follows it, and that player's interceptFreeBallNew
	/// result is returned. Both teams shift formation to where the ball was at the post.
	/// </summary>
	public cPlayResult processHittingPost()
	{
		Dictionary<string, object> stateInfo = engineStateInfo;
		v3d velocity = (v3d)stateInfo["pVel"];
		cTeam team = teams[prevTeamInPlay];
		cPlayer shooter = team.players[prevPlayerOnBall];
		v3d ballPos = ball.getPosition();
		p3d freeBall = shooter.calcFreeBall(velocity);
		ball.kick(freeBall);
		cPlayResult result = shooter.interceptFreeBallNew(freeBall);
		teams["home"].formationToBallPos(ballPos, teamInPlay);
		teams["away"].formationToBallPos(ballPos, teamInPlay);
		if (team.homeAway == "home")
		{
			debugPost[0]++;
		}
		else
		{
			debugPost[1]++;
		}
		return result;
	}

	/// <summary>
	/// Names the quadrant from the signs of x and y; points with x ≤ 0 and y ≤ 0, including the
	/// origin, fall to topLeft.
	/// </summary>
	public string getCorner(v3d pos)
	{
		string result = "topLeft";
		if (pos.vx <= 0f && pos.vy > 0f)
		{
			result = "bottomLeft";
		}
		else if (pos.vx > 0f && pos.vy <= 0f)
		{
			result = "topRight";
		}
		else if (pos.vx > 0f && pos.vy > 0f)
		{
			result = "bottomRight";
		}
		return result;
	}

	/// <summary>
	/// Clamps x to ±52 and y to ±39 in place.
	/// </summary>
	public void clampToPitch(v3d pos, float delta)
	{
		float halfLength = 52f;
		float halfWidth = 39f;
		if (pos.vx < 0f - halfLength)
		{
			pos.vx = 0f - halfLength;
		}
		else if (pos.vx > halfLength)
		{
			pos.vx = halfLength;
		}
		if (pos.vy < 0f - halfWidth)
		{
			pos.vy = 0f - halfWidth;
		}
		else if (pos.vy > halfWidth)
		{
			pos.vy = halfWidth;
		}
	}

	public void print(string str)
	{
		debugPrint.Add(str);
	}

	public bool allPlayersOffPitch()
	{
		if (teams["home"].allPlayersOffPitch())
		{
			return teams["away"].allPlayersOffPitch();
		}
		return false;
	}

	/// <summary>
	/// Counts goal type 300 as an own goal and type 2 in debugPensOT for the given side.
	/// </summary>
	public void debugGoal(string homeAway, int goalType)
	{
		int side = 0;
		if (homeAway == "away")
		{
			side = 1;
		}
		if (goalType == 300)
		{
			debugOwnGoals[side]++;
		}
		if (goalType == 2)
		{
			debugPensOT[side]++;
		}
	}

	/// <summary>
	/// Appends the low 8 bits of num as two hex digits, low digit first, so 0x3A becomes "a3";
	/// unsquishByte reads them back in the same order.
	/// </summary>
	public void squishByte(int num)
	{
		string hexDigits = "0123456789abcdef";
		squishArray += hexDigits[num & 0xF];
		squishArray += hexDigits[(num / 16) & 0xF];
	}

	/// <summary>
	/// Writes two bytes, high byte first, so non-negative values up to 65535 round-trip through
	/// unsquish. 1000 (0x03E8) is written as "30" then "8e".
	/// </summary>
	public void squish(int num)
	{
		squishByte(num / 256);
		squishByte(num & 0xFF);
	}

	public void squishHomeAway(string homeAway)
	{
		if (homeAway == "home")
		{
			squishByte(0);
		}
		else
		{
			squishByte(1);
		}
	}

	/// <summary>
	/// Stores hundredths in two bytes: 12.345 becomes 1234 and reads back as 12.34.
	/// </summary>
	public void squishFloat(float num)
	{
		int scaled = (int)(num * 100f);
		squish(scaled);
	}

	/// <summary>
	/// Stores (int)(num + 64) doubled in one byte; unsquishCoord halves it and subtracts 64, so 2
	/// is written as 132 and read back as 2.
	/// </summary>
	public void squishCoord(float num)
	{
		num += 64f;
		int scaled = (int)num * 2;
		squishByte(scaled);
	}

	/// <summary>
	/// Writes three bytes: first the fractions, with x's sixteenths in the high digit and y's in
	/// the low digit, then the whole parts of x + 128 and y + 128. (1.5, -2.25) becomes 129.5 and
	/// 125.75, giving fractions 0x8C, then 129 and 125.
	/// </summary>
	public void squishV2d(v3d vec)
	{
		float x = vec.vx + 128f;
		float y = vec.vy + 128f;
		int xFraction = (int)(x * 256f) & 0xF0;
		int yFraction = (int)(y * 16f) & 0xF;
		int fractions = xFraction + yFraction;
		squishByte(fractions);
		squishByte((int)x);
		squishByte((int)y);
	}

	public void squishV3d(v3d vec)
	{
		squishV2d(vec);
		squishCoord(vec.vz);
	}

	public void squishSection(cRunSection section)
	{
		squishFloat(section.t);
		squishV2d(section.vel);
		squishV2d(section.acc);
	}

	/// <summary>
	/// Writes the player number, blocker, marking debug fields, freshness, section count and stop
	/// time, then the first section's position and each section's time, velocity and acceleration;
	/// positions after the first are recomputed on load.
	/// </summary>
	public void squishPlayer(cPlayer player)
	{
		squishByte(player.playerNum);
		squishByte(player.blockerNum);
		squish(player.debugMarkee);
		squishByte(player.debugMarkSort);
		squishFloat(player.freshness);
		cRun run = player.run;
		squishByte(run.numSections);
		squishFloat(run.stop);
		squishV2d(run.sections[0].pos);
		for (int i = 0; i < run.numSections; i++)
		{
			squishSection(run.sections[i]);
		}
	}

	/// <summary>
	/// Writes the live match in a fixed order that unsquishState reads back: three times, flags,
	/// seed, the three engine states, the ball-holder and action bytes, the 11 position slots of
	/// each team interleaved home then away, the ball holder (0 for none), and the ball's start
	/// values and curve sections. The flags keep only whether the period is 1 and which of the
	/// three team fields are away.
	/// </summary>
	public void squishState()
	{
		int periodBit = 1;
		int teamInPlayBit = 2;
		int nextTeamInPlayBit = 4;
		int prevTeamInPlayBit = 8;
		cMatch match = soccerEngine.match;
		squishArray = string.Empty;
		cTeam homeTeam = match.teams["home"];
		cTeam awayTeam = match.teams["away"];
		squishFloat(match.time);
		squishFloat(match.nextStateTime);
		squishFloat(match.prevStateTime);
		int flags = 0;
		if (match.currentPeriod == 1)
		{
			flags |= periodBit;
		}
		if (match.teamInPlay == "away")
		{
			flags |= teamInPlayBit;
		}
		if (match.nextTeamInPlay == "away")
		{
			flags |= nextTeamInPlayBit;
		}
		if (match.prevTeamInPlay == "away")
		{
			flags |= prevTeamInPlayBit;
		}
		squish(flags);
		squish(soccerEngine.rand.seed);
		squish(match.engineState);
		squish(match.nextEngineState);
		squish(match.prevEngineState);
		squishByte(match.playerOnBall);
		squishByte(match.nextPlayerOnBall);
		squishByte(match.prevPlayerOnBall);
		squishByte(match.action);
		squishByte(match.prevAction);
		for (int i = 0; i < 11; i++)
		{
			squishPlayer(homeTeam.teamPos[i + 1]);
			squishPlayer(awayTeam.teamPos[i + 1]);
		}
		cBall matchBall = match.ball;
		if (matchBall.player != null)
		{
			squishByte(matchBall.player.playerNum);
			squishHomeAway(matchBall.player.team.homeAway);
			squishCoord(matchBall.playerZPos0);
			squishCoord(matchBall.playerZPos1);
		}
		else
		{
			squishByte(0);
		}
		squishV3d(matchBall.startPosition);
		squishV3d(matchBall.startVelocity);
		squishByte(matchBall.movement.numSections);
		squishFloat(matchBall.movement.friction);
		squishFloat(matchBall.movement.airFriction);
		for (int j = 0; j < matchBall.movement.numSections; j++)
		{
			cCurveSection curveSection = matchBall.movement.curveSections[j];
			squishFloat(curveSection.t);
			squishV3d(curveSection.pos);
			squishV3d(curveSection.vel);
			squishV3d(curveSection.force);
		}
	}

	/// <summary>
	/// Reads two hex digits, low digit first, advancing squishIdx by 2.
	/// </summary>
	public int unsquishByte()
	{
		List<char> hexDigits = new List<char>
		{
			'0', '1', '2', '3', '4', '5', '6', '7', '8', '9',
			'a', 'b', 'c', 'd', 'e', 'f'
		};
		int value = hexDigits.IndexOf(squishArray[squishIdx++]);
		value += hexDigits.IndexOf(squishArray[squishIdx++]) * 16;
		return value;
	}

	public int unsquish()
	{
		int value = unsquishByte() * 256;
		return value + unsquishByte();
	}

	public string unsquishHomeAway()
	{
		int value = unsquishByte();
		if (value == 0)
		{
			return "home";
		}
		return "away";
	}

	public float unsquishFloat()
	{
		float value = unsquish();
		return value * 0.01f;
	}

	public float unsquishCoord()
	{
		float value = unsquishByte();
		value *= 0.5f;
		return value - 64f;
	}

	/// <summary>
	/// Reads a two-byte hundredths value offset by 100.
	/// </summary>
	public float oldUnsquishCoord()
	{
		float value = unsquish();
		value *= 0.01f;
		return value - 100f;
	}

	/// <summary>
	/// The position is not stored; it is recomputed from run at the section's time.
	/// </summary>
	public void unsquishSection(cRunSection section, cRun run)
	{
		section.t = unsquishFloat();
		section.pos = cRun.position(run, section.t);
		section.vel = unsquishV2d();
		section.acc = unsquishV2d();
	}

	public v3d unsquishV2d()
	{
		int fractions = unsquishByte();
		float vx = (float)unsquishByte() + (float)(fractions / 16) / 16f;
		float vy = (float)unsquishByte() + (float)(fractions & 0xF) / 16f;
		v3d result = new v3d(vx - 128f, vy - 128f, 0f);
		return result;
	}

	public v3d unsquishV3d()
	{
		v3d result = unsquishV2d();
		result.vz = unsquishCoord();
		return result;
	}

	/// <summary>
	/// Rebuilds one team-position slot from the stream. The player is looked up in playerCache by
	/// number and re-registered in players and teamPos. The run is rebuilt section by section, with
	/// each position after the first computed from the sections already added, and the start
	/// position and velocity are taken from the rebuilt run.
	/// </summary>
	public void unsquishPlayer(cTeam team, int teamPos)
	{
		int playerNum = unsquishByte();
		cPlayer player = team.playerCache[playerNum];
		player.blockerNum = unsquishByte();
		player.debugMarkee = unsquish();
		player.debugMarkSort = unsquishByte();
		player.freshness = unsquishFloat();
		team.players[player.playerNum] = player;
		team.teamPos[teamPos] = player;
		player.teamPos = teamPos;
		player.playerMoved = false;
		cRun run = player.run;
		run.numSections = 0;
		int sectionCount = unsquishByte();
		run.stop = unsquishFloat();
		run.sections = new List<cRunSection>();
		v3d pos = unsquishV2d();
		for (int i = 0; i < sectionCount; i++)
		{
			float t = unsquishFloat();
			if (i > 0)
			{
				pos = cRun.position(run, t);
			}
			v3d vel = unsquishV2d();
			v3d acc = unsquishV2d();
			cRunSection item = new cRunSection(t, pos, vel, acc);
			run.sections.Add(item);
			run.numSections++;
		}
		player.startPosition = player.getPosition();
		player.startVelocity = player.getVelocity(0f);
	}

	/// <summary>
	/// Mirrors squishState. Both teams' players and teamPos maps are replaced, so only the 22
	/// stored players remain in them. currentPeriod comes back as 0 or 1 and the team fields as
	/// home or away, from the flags, and the seed is assigned directly to rand.seed.
	/// </summary>
	public void unsquishState(cMatch match)
	{
		squishIdx = 0;
		cTeam homeTeam = match.teams["home"];
		cTeam awayTeam = match.teams["away"];
		match.time = unsquishFloat();
		match.nextStateTime = unsquishFloat();
		match.prevStateTime = unsquishFloat();
		int flags = unsquish();
		int seed = unsquish();
		soccerEngine.rand.seed = seed;
		match.currentPeriod = (((flags & 1) == 0) ? 0 : 1);
		match.teamInPlay = (((flags & 2) == 0) ? "home" : "away");
		match.nextTeamInPlay = (((flags & 4) == 0) ? "home" : "away");
		match.prevTeamInPlay = (((flags & 8) == 0) ? "home" : "away");
		match.engineState = unsquish();
		match.nextEngineState = unsquish();
		match.prevEngineState = unsquish();
		match.playerOnBall = unsquishByte();
		match.nextPlayerOnBall = unsquishByte();
		match.prevPlayerOnBall = unsquishByte();
		match.action = unsquishByte();
		match.prevAction = unsquishByte();
		homeTeam.players = new Dictionary<int, cPlayer>();
		homeTeam.teamPos = new Dictionary<int, cPlayer>();
		awayTeam.players = new Dictionary<int, cPlayer>();
		awayTeam.teamPos = new Dictionary<int, cPlayer>();
		for (int i = 0; i < 11; i++)
		{
			unsquishPlayer(homeTeam, i + 1);
			unsquishPlayer(awayTeam, i + 1);
		}
		cBall matchBall = match.ball;
		int ballPlayerNum = unsquishByte();
		if (ballPlayerNum != 0)
		{
			string homeAway = unsquishHomeAway();
			matchBall.player = match.teams[homeAway].playerCache[ballPlayerNum];
			matchBall.playerZPos0 = unsquishCoord();
			matchBall.playerZPos1 = unsquishCoord();
		}
		else
		{
			matchBall.player = null;
		}
		matchBall.startPosition = unsquishV3d();
		matchBall.startVelocity = unsquishV3d();
		matchBall.movement.numSections = unsquishByte();
		matchBall.movement.friction = unsquishFloat();
		matchBall.movement.airFriction = unsquishFloat();
		matchBall.movement.vInitPosition = matchBall.startPosition;
		matchBall.movement.vInitVelocity = matchBall.startVelocity;
		matchBall.movement.curveSections = new List<cCurveSection>();
		for (int j = 0; j < matchBall.movement.numSections; j++)
		{
			float t = unsquishFloat();
			v3d pos = unsquishV3d();
			v3d vel = unsquishV3d();
			v3d force = unsquishV3d();
			cCurveSection item = new cCurveSection(t, pos, vel, force);
			matchBall.movement.curveSections.Add(item);
		}
	}

	/// <summary>
	/// Jumps interval seconds back in the debug history and makes that state the only valid history
	/// entry.
	/// </summary>
	public void debugBack(float interval)
	{
		float targetTime = time - interval;
		loadStateFromDebugHistory(targetTime);
		historyLength = 0;
		saveState();
		debugTime = currentState.time;
	}

	/// <summary>
	/// If the load file exists, decodes it into this match and restarts the history from it as a
	/// single state.
	/// </summary>
	public void loadStateFromDisc()
	{
		if (System.IO.File.Exists(debugLoadFile))
		{
			string contents = System.IO.File.ReadAllText(debugLoadFile);
			squishArray = contents;
			unsquishState(this);
			historyLength = 0;
			saveState();
			debugTime = currentState.time;
		}
	}

	/// <summary>
	/// Overwrites the load file with the squished live state.
	/// </summary>
	public void saveStatetoDisc()
	{
		squishState();
		string path = debugLoadFile;
		System.IO.File.Delete(path);
		System.IO.File.AppendAllText(path, squishArray);
	}

	public void deleteLoadFile()
	{
		if (System.IO.File.Exists(debugLoadFile))
		{
			System.IO.File.Delete(debugLoadFile);
		}
	}

	/// <summary>
	/// Writes every debug state to a separate replay file, each as a four-digit length prefix from
	/// squish followed by its squished text. Each state is loaded into the live match in order to
	/// encode it, so the match is left on the last debug state.
	/// </summary>
	public void saveMatchToDisc()
	{
		string path = "C:\\Users\\devuser\\Downloads\\replayMatch.txt";
		System.IO.File.Delete(path);
		int count = debugStateHistory.Count;
		for (int i = 0; i < count; i++)
		{
			cState data = debugStateHistory[i];
			loadState(data);
			squishState();
			string text = squishArray;
			squishArray = string.Empty;
			squish(text.Length);
			System.IO.File.AppendAllText(path, squishArray);
			System.IO.File.AppendAllText(path, text);
		}
	}

	/// <summary>
	/// Follows the same steps as loadStateFromDisc.
	/// </summary>
	public void loadMatchFromDisc()
	{
		if (System.IO.File.Exists(debugLoadFile))
		{
			string contents = System.IO.File.ReadAllText(debugLoadFile);
			squishArray = contents;
			unsquishState(this);
			historyLength = 0;
			saveState();
			debugTime = currentState.time;
		}
	}
}
