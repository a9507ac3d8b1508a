using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Random events in the manager's inbox: a question message (discipline trouble, a rival game
/// coming up, the cup draw, money running low) whose answers MessagePanel lists. The answer sends a
/// response message at once, may change morale, and can queue later follow-ups
/// (Game.g_futureRespQueue) that arrive on their dates. Answers are ordered from supportive to
/// harsh. Randomness comes from Game.Random so a career replays the same way.
/// </summary>
public static class RandomEvent
{
	/// <summary>
	/// Event message type to { answer -> message chain }: the first message answers at once, each
	/// further one follows FOLLOW_UP_DAYS later. Answers missing from a table get no response.
	/// </summary>
	static readonly Dictionary<int, Dictionary<int, int[]>> responses = new Dictionary<int, Dictionary<int, int[]>>()
	{
		{ Constants.CONST_MESSAGE_RANDEV_RIVALGAME_GENERAL, new Dictionary<int, int[]> {
			{ 4, new[] { 612, 613, 614 } } } },
		{ Constants.CONST_MESSAGE_RANDEV_RIVALGAME_CHALLENGE, new Dictionary<int, int[]> {
			{ 3, new[] { 617, 618 } } } },
		{ Constants.CONST_MESSAGE_RANDEV_RIVALGAME_FAVOURITES, new Dictionary<int, int[]> {
			{ 0, new[] { 619 } } } },
		{ Constants.CONST_MESSAGE_RANDEV_RIVALGAME_UNDERPERFORMING_PLAYER, new Dictionary<int, int[]> {
			{ 0, new[] { 620, 621 } }, { 2, new[] { 622, 623 } } } },
		{ Constants.CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER, new Dictionary<int, int[]> {
			{ 0, new[] { 624, 628 } }, { 1, new[] { 625, 629, 632 } }, { 3, new[] { 626, 630, 633, 635 } }, { 4, new[] { 627, 631, 634 } } } },
		{ Constants.CONST_MESSAGE_RANDEV_RIVALGAME_DROP_PLAYER, new Dictionary<int, int[]> {
			{ 0, new[] { 636, 639, 642 } }, { 3, new[] { 637, 640, 643 } }, { 4, new[] { 638, 641, 644 } } } },
		{ Constants.CONST_MESSAGE_RANDEV_RIVALGAME_PERFORMANCE, new Dictionary<int, int[]> {
			{ 3, new[] { 645, 646 } } } },
		{ Constants.CONST_MESSAGE_RANDEV_RIVALGAME_INTERESTING_RESULTS, new Dictionary<int, int[]> {
			{ 0, new[] { 647, 649 } }, { 2, new[] { 648, 650 } } } },
		{ Constants.CONST_MESSAGE_RANDEV_CUP_DRAW, new Dictionary<int, int[]> {
			{ 0, new[] { 652 } }, { 1, new[] { 654 } }, { 2, new[] { 655 } }, { 3, new[] { 657 } } } },
		{ Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING, new Dictionary<int, int[]> {
			{ 0, new[] { 671, 660, 663, 666 } }, { 1, new[] { 672 } }, { 2, new[] { 673 } },
			{ 3, new[] { 674, 661, 664, 667 } }, { 4, new[] { 675, 662, 665, 668 } }, { 5, new[] { 676 } } } },
		{ Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB, new Dictionary<int, int[]> {
			{ 0, new[] { 677, 660, 663, 666 } }, { 1, new[] { 678 } }, { 2, new[] { 679 } },
			{ 3, new[] { 680, 661, 664, 667 } }, { 4, new[] { 681, 662, 665, 668 } }, { 5, new[] { 682 } } } },
	};

	static readonly Dictionary<int, string> questionTypes = new Dictionary<int, string>()
	{
		{ 604, "rivalgame-general" }, { 605, "rivalgame-challenge" }, { 606, "rivalgame-favourites" },
		{ 607, "rivalgame-underperforming" }, { 608, "rivalgame-keyplayer" }, { 609, "rivalgame-dropplayer" },
		{ 610, "rivalgame-performance" }, { 611, "rivalgame-interestingresults" }, { 651, "cupdraw" },
		{ 669, "discipline-training" }, { 670, "discipline-nightclub" },
	};

	const int FOLLOW_UP_DAYS = 7;
	/// <summary>
	/// Chances in 1000 per day.
	/// </summary>
	const int DISCIPLINE_CHANCE = 10;
	const int RIVAL_GAME_CHANCE = 500;
	const int CUP_DRAW_CHANCE = 500;
	const int LOW_BALANCE_REPEAT_DAYS = 30;
	/// <summary>
	/// Unanswered event messages older than this are removed.
	/// </summary>
	const int OLD_MESSAGE_DAYS = 14;

	static List<Message> Inbox()
	{
		ManagedClub club = Game.GetCurrentUserClub(Game.instance.g_currUser);
		return club != null ? club.messages : new List<Message>();
	}

	static bool IsEventType(int type)
	{
		return questionTypes.ContainsKey(type);
	}

	/// <summary>
	/// Rival-game and cup-draw questions come from the press: the season's record counts those
	/// received and answered, which ManagerProfile's media confidence is worked out from.
	/// </summary>
	static void CountPressQuestion(int type, bool answered)
	{
		if (type != Constants.CONST_MESSAGE_RANDEV_CUP_DRAW && (type < Constants.CONST_MESSAGE_RANDEV_RIVALGAME_GENERAL || type > Constants.CONST_MESSAGE_RANDEV_RIVALGAME_INTERESTING_RESULTS))
			return;
		CareerEntry career;
		SeasonHistory season;
		if (Game.instance.ManagedProfile.CareerHistory.TryGetValue(Game.GetCurrentUserClubID(), out career) && career.seasonHistory.TryGetValue(Game.instance.g_season.SeasonID, out season))
		{
			if (answered) season.mediaQuestionsAnswered++;
			else season.mediaQuestionsReceived++;
		}
	}

	static int ParamInt(Message m, int index)
	{
		return m.Params != null && m.Params.Length > index && m.Params[index] is int ? (int)m.Params[index] : 0;
	}

	/// <summary>
	/// Sends an event message and attaches its answers. The answer texts are the translation keys
	/// "randev-(question type)-answer-(n)".
	/// </summary>
	static void AddQuestion(int type, object[] msgParams)
	{
		List<Message> inbox = Inbox();
		HashSet<Message> before = new HashSet<Message>(inbox);
		Messages.Add(type, msgParams);
		Message m = inbox.FirstOrDefault(x => !before.Contains(x));
		if (m == null)
			return;

		string msgID = type + "-" + Game.instance.CurrentDate.Ticks + "-" + Game.instance.Random.GetRand(99999);
		// Rival-game questions have five answers, the cup draw four, discipline six.
		int numAnswers = type == Constants.CONST_MESSAGE_RANDEV_CUP_DRAW ? 4 : type >= Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING ? 6 : 5;
		m.ResponseRequired = true;
		m.questions = new List<QuestionDetails>();
		for (int i = 0; i < numAnswers; i++)
		{
			m.questions.Add(new QuestionDetails() { i = i, text = Translation.GetText("randev-" + questionTypes[type] + "-answer-" + i), msgID = msgID, msgType = type.ToString(), qType = questionTypes[type] });
		}
		CountPressQuestion(type, false);
	}

	static bool HasOpenEvent(int type)
	{
		return Inbox().Any(m => m.Type == type && m.questions != null);
	}

	/// <summary>
	/// The managed club has been drawn against opponentID; a rival or a much bigger or smaller club
	/// may get the press asking the manager about it.
	/// </summary>
	public static void isCupDrawEvent(Fixture fix, int associd, int round, int clubID, int opponentID)
	{
		if (clubID != Game.GetCurrentUserClubID() || opponentID == 0)
			return;
		bool notable = Club.AreRivals(clubID, opponentID) || Math.Abs(Club.GetReputation(clubID) - Club.GetReputation(opponentID)) >= 3000;
		if (notable && Game.instance.Random.GetRand(999) < CUP_DRAW_CHANCE)
		{
			AddQuestion(Constants.CONST_MESSAGE_RANDEV_CUP_DRAW, new object[] { clubID, opponentID, associd, round });
		}
	}

	/// <summary>
	/// Daily: the chairman warns when the club's balance is below zero, at most once a month.
	/// </summary>
	public static void isLowBalanceEvent()
	{
		ManagedClub club = Game.GetCurrentUserClub(Game.instance.g_currUser);
		if (club == null || club.ClubID == 0 || club.Balance >= 0)
			return;
		DateTime since = Game.instance.CurrentDate.AddDays(-LOW_BALANCE_REPEAT_DAYS);
		if (!club.messages.Any(m => m.Type == Constants.CONST_MESSAGE_RANDEV_LOW_BALANCE && m.Date > since))
		{
			Messages.Add(Constants.CONST_MESSAGE_RANDEV_LOW_BALANCE, new object[] { club.ClubID, (int)club.Balance });
		}
	}

	/// <summary>
	/// Daily: sends the follow-ups that are due, then now and then a player (preferably an unhappy
	/// one) misses training or is seen at a nightclub.
	/// </summary>
	public static void isDisciplineEvent()
	{
		Game game = Game.instance;
		int clubId = Game.GetCurrentUserClubID();
		foreach (RandEvReaction r in game.g_futureRespQueue.Where(r => r.date <= game.CurrentDate).ToList())
		{
			game.g_futureRespQueue.Remove(r);
			if (r.clubId == clubId)
				ApplyReaction(r);
		}

		if (clubId == 0 || HasOpenEvent(Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING) || HasOpenEvent(Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB))
			return;
		if (game.Random.GetRand(999) >= DISCIPLINE_CHANCE)
			return;

		List<int> candidates = Player.GetRandomBasedOnLowMorale() ?? Club.GetPlayers(clubId);
		if (candidates.Count == 0)
			return;
		int playerId = candidates[game.Random.GetRand(candidates.Count - 1)];
		int type = game.Random.GetRand(1) == 0 ? Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING : Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB;
		AddQuestion(type, new object[] { playerId, clubId });
	}

	/// <summary>
	/// On the day of a rival game the press may ask about it. True when a question was sent, so the
	/// day stops for the manager to answer.
	/// </summary>
	public static bool IsNextFixtureEvent(Fixture f)
	{
		Game game = Game.instance;
		int clubId = Game.GetCurrentUserClubID();
		int opponent = f.clubid[0] == clubId ? f.clubid[1] : f.clubid[0];
		if (!Club.AreRivals(clubId, opponent))
			return false;
		DateTime today = game.CurrentDate.Date;
		if (Inbox().Any(m => m.Type >= Constants.CONST_MESSAGE_RANDEV_RIVALGAME_GENERAL && m.Type <= Constants.CONST_MESSAGE_RANDEV_RIVALGAME_INTERESTING_RESULTS && m.Date.Date == today))
			return false;
		if (game.Random.GetRand(999) >= RIVAL_GAME_CHANCE)
			return false;

		int type = Constants.CONST_MESSAGE_RANDEV_RIVALGAME_GENERAL + game.Random.GetRand(7);
		int playerId = 0;
		if (type == Constants.CONST_MESSAGE_RANDEV_RIVALGAME_UNDERPERFORMING_PLAYER || type == Constants.CONST_MESSAGE_RANDEV_RIVALGAME_DROP_PLAYER)
		{
			List<int> under = Player.GetUnderPerformingPlayer();
			playerId = under != null ? under[0] : 0;
		}
		else if (type == Constants.CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER)
		{
			playerId = Player.GetKeyPlayer();
		}
		if (playerId == 0 && type >= Constants.CONST_MESSAGE_RANDEV_RIVALGAME_UNDERPERFORMING_PLAYER && type <= Constants.CONST_MESSAGE_RANDEV_RIVALGAME_DROP_PLAYER)
			type = Constants.CONST_MESSAGE_RANDEV_RIVALGAME_GENERAL;

		AddQuestion(type, new object[] { playerId, clubId, opponent });
		return true;
	}

	/// <summary>
	/// Handles the answer chosen in MessagePanel. answer is the answer index, msgID identifies the
	/// question message; a message can be answered once.
	/// </summary>
	public static void AnswerQuestion(string answer, string msgID, int msgType, string qType)
	{
		Message m = Inbox().FirstOrDefault(x => x.questions != null && x.questions.Any(q => q.msgID == msgID));
		int index;
		if (m == null || !int.TryParse(answer, out index))
			return;

		m.questions = null;
		m.ResponseRequired = false;
		m.Read = true;
		CountPressQuestion(msgType, true);

		Game game = Game.instance;
		int playerId = msgType == Constants.CONST_MESSAGE_RANDEV_CUP_DRAW ? 0 : ParamInt(m, 0);
		int clubId = Game.GetCurrentUserClubID();
		bool discipline = msgType == Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING || msgType == Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB;

		if (discipline && playerId != 0)
		{
			// Fine two weeks' wages, warn, talk, drop, extra training, let it go.
			int[] morale = { -2, -1, 1, -2, -1, 1 };
			Player.ChangeMorale(playerId, morale[index], false);
			if (index == 0)
			{
				int fine = 2 * Player.GetWages(playerId, clubId, DateTime.MinValue);
				ManagedClub club = Game.GetCurrentUserClub(game.g_currUser);
				club.Balance += fine;
				if (club.BalanceSheet.Count > club.CurrentBalanceSheet)
					club.BalanceSheet[club.CurrentBalanceSheet].OtherIncome += fine;
			}
			else if (index == 4)
			{
				// Extra sessions: after a while the player either improves or sulks.
				int reaction = game.Random.GetRand(1) == 0 ? Constants.CONST_RANDEV_REACTION_IMPROVED_TRAINING : Constants.CONST_RANDEV_REACTION_WORSE_TRAINING;
				int msg = reaction == Constants.CONST_RANDEV_REACTION_IMPROVED_TRAINING ? Constants.CONST_MESSAGE_TRAINING_IMPROVED : Constants.CONST_MESSAGE_TRAINING_WORSE;
				game.g_futureRespQueue.Add(new RandEvReaction() { date = game.CurrentDate.AddDays(2 * FOLLOW_UP_DAYS), msgType = msg, playerId = playerId, clubId = clubId, reaction = reaction });
			}
		}
		else if (playerId != 0)
		{
			// Praise lifts the player, criticism or dropping him hurts.
			Player.ChangeMorale(playerId, 1 - index / 2, false);
		}
		else if (msgType == Constants.CONST_MESSAGE_RANDEV_CUP_DRAW && (index == 0 || index == 2))
		{
			// Confidence lifts the squad, talk of resting players deflates it.
			int change = index == 0 ? 1 : -1;
			foreach (int p in Club.GetPlayers(clubId).Where(p => Player.GetFirstTeam(p)))
				Player.ChangeMorale(p, change, false);
		}

		if (!responses.ContainsKey(msgType) || !responses[msgType].ContainsKey(index))
			return;
		int[] chain = responses[msgType][index];
		Messages.Add(chain[0], m.Params);
		for (int i = 1; i < chain.Length; i++)
		{
			game.g_futureRespQueue.Add(new RandEvReaction() { date = game.CurrentDate.AddDays(i * FOLLOW_UP_DAYS), msgType = chain[i], playerId = playerId, clubId = clubId });
		}
	}

	static void ApplyReaction(RandEvReaction r)
	{
		if (r.reaction == Constants.CONST_RANDEV_REACTION_IMPROVED_TRAINING && Player.GetClubID(r.playerId) == r.clubId)
		{
			// Two random attributes he can train get a point each.
			Training.AddTrainingPlayer(r.playerId);
			TrainingPlayer tp = Game.instance.g_TrainingPlayer[r.playerId];
			int[] attrs = PlayerData.GetPosition(r.playerId) == 1 ? Attributes.allAttributesKeeper : Attributes.allAttributesOutfield;
			for (int i = 0; i < 2; i++)
				tp.attributeAlterations[attrs[Game.instance.Random.GetRand(attrs.Length - 1)]]++;
		}
		else if (r.reaction == Constants.CONST_RANDEV_REACTION_WORSE_TRAINING && Player.GetClubID(r.playerId) == r.clubId)
		{
			Player.ChangeMorale(r.playerId, -1, false);
		}
		Messages.Add(r.msgType, new object[] { r.playerId, r.clubId });
	}

	/// <summary>
	/// After a match: event questions left unanswered for two weeks are removed from the inbox.
	/// </summary>
	public static void ClearOldMessages()
	{
		DateTime limit = Game.instance.CurrentDate.AddDays(-OLD_MESSAGE_DAYS);
		List<Message> inbox = Inbox();
		for (int i = inbox.Count - 1; i >= 0; i--)
		{
			if (IsEventType(inbox[i].Type) && inbox[i].questions != null && inbox[i].Date < limit)
				Messages.DeleteAtIndex(i);
		}
	}
}
