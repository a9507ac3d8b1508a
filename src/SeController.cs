using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Hosts the live match on PitchHolder in the Match scene. Start builds the engine from the
/// fixture that Game.LoadFixtureToSE left in Game.instance.g_fixInfo (its seed makes the match
/// repeatable) and plays it as highlights: inside a highlight window the engine's clock follows
/// the frame time (times playSpeed), between windows it jumps skipStep seconds a frame, and the
/// engine (cMatch.update, highlight mode) pulls the clock back to the start of each new window.
/// Every state still passes through the live updates, so the statistics are complete. The match
/// waits at half time while the managed side's tactics screen is open. At full time the result
/// goes into the fixture (Game.SaveFixtureFromSE) and the overlay's Continue button leads back to
/// SP_Generated_Scene through LoadBackToMainMenu, where Game.ResumeGameAfterMatch shows the report.
/// </summary>
public class SeController : MonoBehaviour
{
	/// <summary>
	/// Set by MatchTimeOfDay: floodlit evening match, and fog for the weather (0 for none).
	/// </summary>
	public bool nightMatch;
	public float fogDensity;
	/// <summary>
	/// True while players are drawn at their real size; MatchCamera clears it when the far game
	/// camera takes over, and the players are then drawn enlarged (twice) so they can be seen.
	/// </summary>
	public bool realPlayerSize = true;
	public float playSpeed = 1f;
	public float skipStep = 30f;

	public cSoccerEngine soccerEngine;
	/// <summary>
	/// Engine time being shown, and the last state the live updates passed on.
	/// </summary>
	public float displayTime;
	public cState lastState;
	public bool paused;
	public bool resultSaved;

	bool playing;
	int[] lineUpShown;
	bool tacticsDrawn;
	Text scoreText;
	Text clockText;

	void Start()
	{
		// Without Game nothing has loaded a fixture, so there is no match to play.
		if (Game.instance == null)
		{
			return;
		}
		SeFixtureInfo.SeFixtureInfoData fixture = Game.instance.g_fixInfo.fixtureInfo;
		GameObject overlay = GameObject.Find("OverlayCanvasMatch/MatchOverlay");
		if (overlay != null)
		{
			scoreText = FindText(overlay.transform, "Score/Text");
			clockText = FindText(overlay.transform, "Clock/Text");
		}
		soccerEngine = new cSoccerEngine(fixture.seed, this);
		soccerEngine.match.highlightMode = cMatch.IN_HIGHLIGHT;
		soccerEngine.match.enableCommentary(true);
		StartCoroutine(PlayMatch());
		MatchTimeOfDay timeOfDay = FindObjectOfType<MatchTimeOfDay>();
		if (timeOfDay != null)
		{
			timeOfDay.RandomiseTimeOfDay(fixture.home.clubDataID);
		}
	}

	static Text FindText(Transform root, string path)
	{
		Transform t = root.Find(path);
		return t != null ? t.GetComponent<Text>() : null;
	}

	IEnumerator PlayMatch()
	{
		cMatch match = soccerEngine.match;
		playing = true;
		while (!paused && match.finished == 0)
		{
			Step(match);
			yield return null;
		}
		playing = false;
		if (match.finished != 0)
		{
			EndMatch();
		}
	}

	/// <summary>
	/// One frame of the match. While the engine waits for the half-time break to end (state 212)
	/// the clock stops at the end of that state.
	/// </summary>
	void Step(cMatch match)
	{
		float target = displayTime + (displayTime < match.minorityReport.endTime ? Time.deltaTime * playSpeed : skipStep);
		cState newest = match.stateHistory[match.historyLength - 1];
		if (newest.engineState == 212 && !match.halfTimeRun)
		{
			target = Mathf.Min(target, newest.nextStateTime - 0.01f);
		}
		displayTime = match.update(target, true);
		string suggested = match.isTacticsChangeSuggested();
		if (suggested != string.Empty)
		{
			match.clearSuggestedTacticsChange();
			bool interval = suggested == "halfTime" || suggested == "extraTime" || suggested == "extraHalfTime";
			if (!OpenTactics() && interval)
			{
				match.halfTimeRun = true;
			}
		}
		DrawPitch(match);
	}

	/// <summary>
	/// Puts the ball and the players on the pitch (children of PitchHolder named Ball and
	/// home/N, away/N) at the shown time; Unity's y is the engine's height z.
	/// </summary>
	void DrawPitch(cMatch match)
	{
		float t = displayTime - match.time;
		Place(transform.Find("Ball"), match.ball.getPosition(t), 1f);
		foreach (cTeam team in match.teams.Values)
		{
			foreach (cPlayer player in team.players.Values)
			{
				Place(transform.Find(team.homeAway + "/" + player.playerNum), player.getPosition(t), realPlayerSize ? 1f : 2f);
			}
		}
	}

	static void Place(Transform t, v3d pos, float size)
	{
		if (t != null)
		{
			t.localPosition = new Vector3(pos.vx, pos.vz, pos.vy);
			t.localScale = Vector3.one * size;
		}
	}

	/// <summary>
	/// Called by the engine for each state as live play reaches it (the first one while the
	/// engine is still being built): keeps the overlay's score and clock up to date.
	/// </summary>
	public void liveUpdate(cState state)
	{
		lastState = state;
		if (soccerEngine == null || scoreText == null || clockText == null)
		{
			return;
		}
		cMatch match = soccerEngine.match;
		Dictionary<string, cTeamStats> stats = soccerEngine.matchStats.teams;
		scoreText.text = match.fixtureInfo.home.name + " " + stats["home"].score + " - " + stats["away"].score + " " + match.fixtureInfo.away.name;
		int clock = (int)match.simTimeToMatchTime(state.time);
		clockText.text = (clock / 60).ToString("00") + ":" + (clock % 60).ToString("00");
	}

	TacticsMatchScreen FindTactics()
	{
		GameObject canvas = GameObject.Find("OverlayCanvasMatch");
		return canvas != null ? canvas.GetComponentsInChildren<TacticsMatchScreen>(true).FirstOrDefault() : null;
	}

	/// <summary>
	/// Pauses the match and opens the in-match tactics screen for the managed side, filled with
	/// its current tactics, player stats and cards before the screen wakes. False when the scene
	/// has no such screen or the side is run by the AI.
	/// </summary>
	public bool OpenTactics()
	{
		cMatch match = soccerEngine.match;
		TacticsMatchScreen screen = FindTactics();
		if (screen == null || match.squads[match.managedTeam].isAI)
		{
			return false;
		}
		cTactics current = match.getTeamTactics(match.managedTeam, false);
		lineUpShown = (int[])current.lineUp.Clone();
		cTeamStats stats = soccerEngine.matchStats.teams[match.managedTeam];
		SeFixtureInfo.SeFixtureInfoTeamData team = match.managedTeam == "home" ? match.fixtureInfo.home : match.fixtureInfo.away;
		screen.tacticsMatch = current;
		screen.originalInst.copy(current.inst);
		screen.matchPlayerStats = stats.playerStats;
		screen.injuredPlayers = stats.injIDs.Select(n => team.players[n].id).ToList();
		screen.yellowCardPlayers = stats.ycIDs.Select(n => team.players[n].id).ToList();
		screen.sentOffPlayers = stats.rcIDs.Select(n => team.players[n].id).ToList();
		screen.usedAllSubs = match.squads[match.managedTeam].usedAllSubs();
		paused = true;
		screen.gameObject.SetActive(true);
		if (tacticsDrawn)
		{
			screen.DrawTacticsMatch();
		}
		tacticsDrawn = true;
		return true;
	}

	/// <summary>
	/// Closes the tactics screen (its confirm button): changed tactics go to the engine, the screen
	/// counts the substitutions as made, a half-time break ends, and play goes on.
	/// </summary>
	public void CloseTactics()
	{
		cMatch match = soccerEngine.match;
		TacticsMatchScreen screen = FindTactics();
		if (screen != null)
		{
			cTactics chosen = screen.tacticsMatch;
			if (chosen != null && (chosen.pending || !chosen.lineUp.SequenceEqual(lineUpShown)))
			{
				match.setTeamTactics(chosen);
			}
			screen.ConfirmChanges();
			screen.gameObject.SetActive(false);
		}
		if (match.stateHistory[match.historyLength - 1].engineState == 212)
		{
			match.halfTimeRun = true;
		}
		paused = false;
		if (!playing)
		{
			StartCoroutine(PlayMatch());
		}
	}

	/// <summary>
	/// The tactics screen's cancel button: the screen goes back to the tactics it opened with.
	/// </summary>
	public void CancelTactics()
	{
		TacticsMatchScreen screen = FindTactics();
		screen.cancelChanges = true;
		screen.tacticsMatch.lineUp = (int[])lineUpShown.Clone();
		screen.tacticsMatch.inst.copy(screen.originalInst);
		screen.ResetPlayerGameObjects();
	}

	/// <summary>
	/// Full time: the result is written into the fixture once, and the overlay's Continue button
	/// is wired (the overlay's outro would do this in the animated scene).
	/// </summary>
	void EndMatch()
	{
		if (!resultSaved && Game.instance.g_matchday_nextfix != null)
		{
			Game.SaveFixtureFromSE(ref Game.instance.g_matchday_nextfix, soccerEngine.matchStats, soccerEngine.matchSetup);
		}
		resultSaved = true;
		MatchOverlay overlay = FindObjectOfType<MatchOverlay>();
		if (overlay != null)
		{
			overlay.OverlayOutroDone();
		}
	}

	public void LoadBackToMainMenu()
	{
		SceneManager.LoadScene("SP_Generated_Scene");
	}
}
