using System.Collections.Generic;
using UnityEngine;

// Match statistics manager for the match engine
public class cMatchStats {

	/// <summary>
	/// Must be assigned before initPlayerStats runs, since that reads the player setup from it;
	/// init does this first.
	/// </summary>
	public cSoccerEngine soccerEngine;
	public SeFixtureInfo.SeFixtureInfoData fixtureInfo;

	public bool hasChanges;
	public float time;
	public List<cDomination> domination;
	public Dictionary<float, int> timingEvents;
	bool timingEventsChanged;
	public Dictionary<string, cTeamStats> teams;

	/** CONSTRUCTORA & SETUP */

	public cPlayerStats createPlayerStatsEntry() {
		return new cPlayerStats();
	}

	/**
	 * Set up home/away team stats
	 * @private
	 * @param {cTeamStats} teamStats
	 */
	public void initPlayerStats(cTeamStats teamStats) {
		
		// A fresh fixture info is built each time a team is set up, so after init the field holds
		// the one made for the away team.
		SeFixtureInfo fixture = new SeFixtureInfo();
		this.fixtureInfo = fixture.fixtureInfo;



		var PSStarting = soccerEngine.matchSetup.playerSetup.starting;
		var PSSubs = soccerEngine.matchSetup.playerSetup.subs;
		// Example: 11 starting and 7 subs give 18 entries, indexed 1 to 18.
		int numPlayers = PSStarting + PSSubs;

		// playerstats array for each team, length equal to players
		teamStats.playerStats = new cPlayerStats[numPlayers + 1];
		// Index 0 is left null, so player numbers are 1-based and index directly; registerEvent
		// skips a null entry.
		for ( int i=1; i<=numPlayers ; i++) {
			teamStats.playerStats[i] = createPlayerStatsEntry();
		}
	}


	/**
	 * Initialize match stat object
	 * @param {cSoccerEngine} soccerEngine
	 */
	public void init(cSoccerEngine soccerEngine) {
		this.soccerEngine = soccerEngine;
		this.teams = new Dictionary<string, cTeamStats>();

		// These two keys are the only team keys; every homeAway argument elsewhere must be one of
		// them or the dictionary lookup throws.
		string[] homeAway =  new string[] { "home", "away" };

		domination = new List<cDomination>();

		// init team and players
		for (int i = 0; i < homeAway.Length; i++) {
			teams.Add(homeAway[i], new cTeamStats());
			cTeamStats teamStats = teams[homeAway[i]];
			this.initPlayerStats(teamStats);
		}

		hasChanges = true;
		time = 0;
		// Keyed by match clock time, so two events at the same clock second make Add throw.
		timingEvents = new Dictionary<float, int>();
		timingEventsChanged = true;
	}


	/** UTILS */
	float toClockTime(float time, bool FTclamp = true) {
		float clockTime = soccerEngine.match.simTimeToMatchTime(time);
		// Only in period 1 is the clock capped at 5400 seconds (90 minutes), so events in stoppage
		// time are stamped at 90:00.
		if (FTclamp
			&& (soccerEngine.match.currentPeriod == 1 && clockTime > 5400 )) {
			clockTime = 5400;
		}
		return clockTime;
	}

	/** REGISTER TIMING EVENTS */

	/**
	 * Register one-off match events such as goals and injuries, which
	 * should show in chronological order among staggered announcements
	 * @private
	 * @param {float} time - engine sim time, registered as match clock time
	 * @param {int} type
	 */
	public void registerTimingEvent(float time, int type) {
		// Stored unclamped, unlike goals, cards and subs, so stoppage time keeps its real clock
		// value here.
		var matchClockTime = toClockTime(time, false);
		// only one event type per match
		foreach (KeyValuePair<float, int> kvp in timingEvents) {
			if (kvp.Value == type) {
				return;
			}
		}
		timingEvents.Add(matchClockTime, type);

		hasChanges = true;
		timingEventsChanged = true;
	}

	/** UPDATE DATA */

	/**
	 * @param {string} homeAway
	 * @param {float} timeOnBall
	 */
	public void updatePossession(string homeAway, float timeOnBall) {
		teams[homeAway].poss += timeOnBall;

		// Keeps a rolling window of the last 15 possession spells; poss keeps the full total.
		domination.Add(new cDomination(homeAway, timeOnBall));

		// remove first entry to keep dyn array length limited
		if (domination.Count > 15) {
			domination.RemoveAt(0);
		}
		hasChanges = true;
	}

	/**
	 * @param {string} homeAway
	 * @param {int} playerID
	 * @param {float} fitness
	 */
	public void updateFitness(string homeAway, int playerID, float fitness) {
		// Stored rounded to a whole number; playerID must be a valid 1-based index or this throws.
		teams[homeAway].playerStats[playerID].fitness = Mathf.Round(fitness);
	}

	/// <summary>
	/// order[0] and order[1] must be team keys, matched by position with score.
	/// </summary>
	public void updateShootout(string[] order, int[] score) {
		teams[order[0]].shootout = score[0];
		teams[order[1]].shootout = score[1];
	}

	/**
	 * @param {string} homeAway
	 * @param {int} playerID
	 * @param {float} perf
	 */
	public void updatePerf(string homeAway, int playerID, float perf) {
		teams[homeAway].playerStats[playerID].perf = Mathf.Round(perf);
	}

	/**
	 * Any increments in goals, assists, and timings should be registered though here
	 * @param {string} homeAway - home/away team
	 * @param {string} scorerTeam - home/away team that
	 * @param {int} playerID - player number ( in team )
	 * @param {int} goalType - goal type
	 * @param {float} time - engine sim time
	 * @param {string} assistHomeAway - home/away assist team
	 * @param {int} assistPlayerID - player number ( in team )
	 */
	public void registerGoal(string homeAway, string scorerTeam, int playerID, int goalType, float time, string assistHomeAway, int assistPlayerID, int prevAction) {
		// Clamped time; the stored goal time is then floored to whole seconds.
		time = toClockTime(time, true);

		// Stays 0 (no assist) for own goals, solo goals and assists from the other team.
		int assistID = 0;

		// debug goal
		soccerEngine.match.debugGoal(homeAway, goalType);

		// score
		teams[homeAway].score++;

		// there are three types of event : scorer team, scorer, assister
		// there are four outcomes : own goal, team assist, team goal (no assist.), external goal

		if ( goalType != 300 ) {
		// check for team goal, update assister stats
			if ( assistHomeAway == homeAway && assistPlayerID != playerID ) {

				assistID = assistPlayerID;
				teams[homeAway].playerStats[assistID].asst++;
			}
		} else {
			//change assister team when external goal
			if ( scorerTeam == "home") {
				scorerTeam = "away";
			} else if ( scorerTeam == "away") {
				scorerTeam = "home";
			}
		}

		// check for ith scoring of this player, create new if none
		// update also scorer info object, push into array of goals or time during game for each player
		// goal info = create new object. insert push into array

		if (teams[scorerTeam].scorerInfo[playerID] == null) {
			teams[scorerTeam].scorerInfo[playerID] =  new List<cScorerInfo>();
			teams[scorerTeam].scorerIDs.Add(playerID);
		}
		teams[scorerTeam].scorerInfo[playerID].Add(new cScorerInfo(Mathf.Floor(time), goalType, assistID));

		if ( goalType == 300 ) {
			teams[scorerTeam].playerStats[playerID].og++;
		} else {
			teams[scorerTeam].playerStats[playerID].gl++;
			// When prevAction is 5, the goal also counts as a shot on target through
			// registerEvent.
			if (prevAction == 5) {
				registerEvent(scorerTeam, playerID, "shotot");
			}
		}

		hasChanges = true;
		timingEventsChanged = true;
	}

	/**
	 * @param {string} homeAway - home/away team
	 * @param {int} playerID - player number ( in team )
	 * @param {int} injType - injury type
	 * @param {int} injLen - injury length
	 */
	public void registerInjury(string homeAway, int playerID, int injType, int injLen, float time) {
		time = toClockTime(time, true);

		// dont need per player injury counts, but must add info to player injury array
		if (teams[homeAway].injInfo[playerID] == null) {
			teams[homeAway].injInfo[playerID] = new List<cInjInfo>();
			teams[homeAway].injIDs.Add(playerID);
		}
		teams[homeAway].injInfo[playerID].Add(new cInjInfo(Mathf.Floor(time), injLen, injType));

		hasChanges = true;
		timingEventsChanged = true;
	}

	/**
	 * @param {string} homeAway - home/away team
	 * @param {int} playerID - player number ( in team )
	 */
	public void registerCard(string homeAway, int playerID, string cardType, float time) {

		time = toClockTime(time, true);

		if (cardType == "yc") {
			teams[homeAway].yc++;
			teams[homeAway].playerStats[playerID].yc++;

			if (teams[homeAway].ycInfo[playerID] == null)
			{
				teams[homeAway].ycInfo[playerID] = new List<float>();
				teams[homeAway].ycIDs.Add(playerID);
			}
			teams[homeAway].ycInfo[playerID].Add(Mathf.Floor(time));

			// convert to second yellow
			if (teams[homeAway].playerStats[playerID].yc > 1) {
				cardType = "rc";
			}
		}
		if (cardType == "rc") {
			teams[homeAway].rc++;
			teams[homeAway].playerStats[playerID].rc++;
			// The last red card overwrites the time; rcIDs is not checked for duplicates.
			teams[homeAway].rcInfo[playerID] = Mathf.Floor(time);
			teams[homeAway].rcIDs.Add(playerID);
		}

		hasChanges = true;
		timingEventsChanged = true;
	}

	/**
	 * @param {string} homeAway - home/away team
	 * @param {int} playerOn - entering player number ( in team )
	 * @param {int} PlayerOff - exiting player number ( in team )
	 */
	public void registerSub(string homeAway, int playerOn, int PlayerOff, float time) {
		time = toClockTime(time, true);

		List<cSubStats> sub = teams[homeAway].sub;

		sub.Add(new cSubStats(Mathf.Floor(time), playerOn, PlayerOff));

		hasChanges = true;
		timingEventsChanged = true;
	}


	/**
	 * @param {string} homeAway - home/away team
	 * @param {int} playerID - player number ( in team )
	 */
	public void registerEvent(string homeAway, int playerID, string type) {


		// increment team event
		cTeamStats teamStats = teams[homeAway];


		// Team totals count a pass even if the player entry is null; "inter" and "tackle" count
		// per player only.
		switch (type) {
		case "pass":
			teamStats.pass++;
			break;
		// A completed pass also counts as a pass, and a shot on target also counts as a shot.
		case "cpass":
			teamStats.pass++;
			teamStats.cpass++;
			break;
		case "shot":
			teamStats.shot++;
			break;
		case "shotot":
			teamStats.shot++;
			teamStats.shotot++;
			break;
		case "corner":
			teamStats.corner++;
			break;
		}

		//increment player
		cPlayerStats playerStats = teams[homeAway].playerStats[playerID];

		// Index 0 and any number past the setup size have no entry; hasChanges is then left
		// untouched.
		if (playerStats != null) {
			switch (type) {
			case "pass":
				playerStats.pass++;
				break;
			case "cpass":
				playerStats.pass++;
				playerStats.cpass++;
				break;
			case "shot":
				playerStats.shot++;
				break;
			case "shotot":
				playerStats.shot++;
				playerStats.shotot++;
				break;
			case "inter":
				playerStats.inter++;
				break;
			case "tackle":
				playerStats.tackle++;
				break;
			}

			hasChanges = true;
		}
	}

}
