using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Live commentary: for each match state the live updates pass in, picks a fitting line from the
/// cMakeCommentary tables, fills in the names and shows it in the CommentryBox text. Events
/// described: shots, goals, saves, misses and the post, free kicks, penalties, cards and completed
/// long balls, crosses and balls into space. Lines are chosen with a generator of their own seeded
/// from the state, so commentary never changes the match's random draws.
/// </summary>
public class cCommentary
{
	public cSoccerEngine soccerEngine;
	/// <summary>
	/// Goal type of the state being described: 1 open play, 2 penalty, 300 own goal.
	/// </summary>
	public int gt = 1;
	/// <summary>
	/// The line shown last, and every line shown this match in order.
	/// </summary>
	public string current = string.Empty;
	public List<string> lines = new List<string>();

	cRand pick = new cRand(1);
	cMatch match;
	Dictionary<string, string> names = new Dictionary<string, string>();

	public cCommentary(cSoccerEngine soccerEngine)
	{
		this.soccerEngine = soccerEngine;
	}

	/// <summary>
	/// Describes state, if there is something to say and commentary is on. nextState is the state
	/// that follows, or null when it is not made yet.
	/// </summary>
	public void setSoundData(cMatch match, cState state, cState nextState)
	{
		if (!match.commentaryEnabled)
		{
			return;
		}
		this.match = match;
		pick.setSeed(state.seed ^ (state.stateCount * 7919));
		names.Clear();
		string text = describe(state);
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		current = text;
		lines.Add(text);
		if (match.commBar)
		{
			match.commBar.transform.Find("Text").GetComponent<Text>().text = text;
		}
	}

	string describe(cState state)
	{
		int es = state.engineState;
		Dictionary<string, object> info = state.engineStateInfo ?? new Dictionary<string, object>();
		string team = state.teamInPlay;
		v3d ball = state.ball.startPosition;
		if (es == 2 && info.ContainsKey("players"))
		{
			cPlayerID scorer = ((cPlayerID[])info["players"])[0];
			setPlayer("Player Name 1", scorer.team, scorer.playerNum);
			setKeeper(ball);
			string group = gt == 2 ? "goalc-PEN" + penaltyZone(ball) : (gt == 300 ? "goalc-OG_" : "goalc-" + zone(ball) + readyCode());
			return say(cMakeCommentary.Goal, group, 0);
		}
		if (es == 62 && state.prevAction == 5)
		{
			setPlayer("Player Name 1", state.prevTeamInPlay, state.prevPlayerOnBall);
			setPlayer("Goalkeeper Name", team, state.playerOnBall);
			bool pen = info.ContainsKey("shotInfo") && (int)info["shotInfo"] == 2;
			string group = pen ? "savec-PEN" + penaltyZone(ball) : "savec-" + zone(ball) + readyCode();
			return say(cMakeCommentary.Save, group, info.ContainsKey("saveMethod") ? 2 : 4);
		}
		if ((es == 100 && state.prevAction == 5 || es == 3) && info.ContainsKey("pPos"))
		{
			v3d pos = (v3d)info["pPos"];
			setPlayer("Player Name 1", state.prevTeamInPlay, state.prevPlayerOnBall);
			setKeeper(pos);
			int flags = 0;
			float overBy = pos.vz - cSoccerEngine.goalZ, wideBy = Mathf.Abs(pos.vy) - cSoccerEngine.goalY / 2f;
			if (es == 3 || overBy > 0f)
			{
				flags |= overBy < 0.75f ? 66 : 2;
			}
			if (es != 3 && wideBy > 0f)
			{
				flags |= wideBy < 1f ? 36 : 4;
			}
			return say(cMakeCommentary.Miss, "missc-" + zone(pos) + readyCode(), flags);
		}
		if (state.action == 5)
		{
			setPlayer("Player Name 1", team, state.playerOnBall);
			return say(cMakeCommentary.Shot, "shotc-", 0);
		}
		// A free kick or penalty is announced when it is set up (105, 106), before it is taken.
		if (es == 105 && state.prevEngineState != 105)
		{
			names["Club Name"] = clubName(team);
			int direction = match.teams[team].goalDirection;
			bool nearBox = v3d.dist(ball, new v3d(direction * cSoccerEngine.pitchLength / 2f, 0f, 0f)) < 25f;
			return say(cMakeCommentary.Foul, "foulc-15-", nearBox ? 4 : 2);
		}
		if (es == 106 && state.prevEngineState != 106)
		{
			names["Club Name"] = clubName(team);
			return say(cMakeCommentary.Foul, "foulc-20-", 2);
		}
		if ((es == 301 || es == 302 || es == 307) && info.ContainsKey("team") && info.ContainsKey("playerNum"))
		{
			setPlayer("Player Name 1", (string)info["team"], (int)info["playerNum"]);
			if (info.ContainsKey("fouledNum"))
			{
				setPlayer("Player Name 2", team, (int)info["fouledNum"]);
			}
			return say(cMakeCommentary.Foul, es == 301 ? "foulc-1-" : "foulc-2-", 0);
		}
		if (es == 1 && state.prevTeamInPlay == team && state.prevPlayerOnBall != state.playerOnBall && (state.prevAction == 10 || state.prevAction == 13 || state.prevAction == 15))
		{
			setPlayer("Player Name 1", team, state.playerOnBall);
			setPlayer("Player Name 2", team, state.prevPlayerOnBall);
			return say(cMakeCommentary.Pass, "comm-3-", 0);
		}
		return null;
	}

	/// <summary>
	/// Group code for where the ball reaches the goal: H(igh) or L(ow), then S(ide) or C(entre).
	/// </summary>
	static string zone(v3d pos)
	{
		return (pos.vz > 1.2f ? "H" : "L") + (Mathf.Abs(pos.vy) > 1.5f ? "S" : "C");
	}

	static string penaltyZone(v3d pos)
	{
		return (Mathf.Abs(pos.vy) > 1.5f ? "S" : "C") + (pos.vz > 1.2f ? "H" : "L");
	}

	/// <summary>
	/// The tables hold each group twice, keeper set ("W") or caught moving ("P"); one is drawn.
	/// </summary>
	string readyCode()
	{
		return pick.Float() < 0.5f ? "W" : "P";
	}

	string clubName(string homeAway)
	{
		SeFixtureInfo.SeFixtureInfoData fixture = match.fixtureInfo;
		return homeAway == "home" ? fixture.home.name : fixture.away.name;
	}

	void setPlayer(string placeholder, string homeAway, int playerNum)
	{
		if (homeAway == null || !match.teams.ContainsKey(homeAway) || !match.teams[homeAway].playerCache.ContainsKey(playerNum))
		{
			return;
		}
		SeFixtureInfo.SePlayerInfo setup = match.teams[homeAway].playerCache[playerNum].playerSetup;
		names[placeholder] = setup.surName;
		if (placeholder == "Player Name 1")
		{
			names["Player Name"] = setup.surName;
		}
	}

	/// <summary>
	/// The keeper of the side defending the end the ball is at.
	/// </summary>
	void setKeeper(v3d pos)
	{
		foreach (cTeam t in match.teams.Values)
		{
			if (t.goalDirection * pos.vx < 0f && t.teamPos.ContainsKey(1))
			{
				setPlayer("Goalkeeper Name", t.homeAway, t.teamPos[1].playerNum);
			}
		}
	}

	/// <summary>
	/// Draws one opening line of the group (key prefix) that fits flags and whose names are known,
	/// then adds one fitting line for each part that follows it.
	/// </summary>
	string say(cEditCommentary[] table, string group, int flags)
	{
		List<cEditCommentary> heads = new List<cEditCommentary>();
		foreach (cEditCommentary line in table)
		{
			string[] parts = numbers(line.key, group);
			if (parts != null && isHead(parts) && line.fits(flags) && known(line.text))
			{
				heads.Add(line);
			}
		}
		if (heads.Count == 0)
		{
			return null;
		}
		cEditCommentary head = heads[pick.Int(heads.Count)];
		string item = numbers(head.key, group)[0];
		string text = fill(head.text);
		List<string> slots = new List<string>();
		Dictionary<string, List<cEditCommentary>> options = new Dictionary<string, List<cEditCommentary>>();
		foreach (cEditCommentary line in table)
		{
			string[] parts = numbers(line.key, group);
			if (parts == null || parts[0] != item || isHead(parts) || !known(line.text))
			{
				continue;
			}
			string slot = parts.Length > 2 ? string.Join("-", parts, 0, parts.Length - 1) : line.key;
			if (!options.ContainsKey(slot))
			{
				slots.Add(slot);
				options[slot] = new List<cEditCommentary>();
			}
			if (line.fits(flags) || options[slot].Count == 0)
			{
				options[slot].Add(line);
			}
		}
		foreach (string slot in slots)
		{
			List<cEditCommentary> choice = options[slot];
			text += " " + fill(choice[pick.Int(choice.Count)].text);
		}
		return text;
	}

	/// <summary>
	/// Splits the part of key after group into the line's item (any code before its first number,
	/// then that number) and the numbers of its parts: "savec-HSP-9-1-0" in group "savec-HSP"
	/// gives 9, 1, 0 and "shotc-4ALO-3-0" in group "shotc-" gives 4ALO-3, 0. Null when key is not
	/// in the group.
	/// </summary>
	static string[] numbers(string key, string group)
	{
		if (!key.StartsWith(group))
		{
			return null;
		}
		List<string> parts = new List<string>(key.Substring(group.Length).TrimStart('-').Split('-'));
		int first = parts.FindIndex(p => int.TryParse(p, out _));
		if (first < 0 || parts.FindLastIndex(p => !int.TryParse(p, out _)) > first)
		{
			return null;
		}
		parts[first] = string.Join("-", parts.GetRange(0, first + 1));
		return parts.GetRange(first, parts.Count - first).ToArray();
	}

	/// <summary>
	/// An opening line is a single number or a number followed by zeros.
	/// </summary>
	static bool isHead(string[] parts)
	{
		for (int i = 1; i < parts.Length; i++)
		{
			if (int.Parse(parts[i]) != 0)
			{
				return false;
			}
		}
		return true;
	}

	bool known(string text)
	{
		int open = text.IndexOf('{');
		while (open >= 0)
		{
			int close = text.IndexOf('}', open);
			if (close < 0 || !names.ContainsKey(text.Substring(open + 1, close - open - 1)))
			{
				return false;
			}
			open = text.IndexOf('{', close);
		}
		return true;
	}

	string fill(string text)
	{
		foreach (KeyValuePair<string, string> name in names)
		{
			text = text.Replace("{" + name.Key + "}", name.Value);
		}
		return text;
	}
}
