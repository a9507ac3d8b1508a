using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Weekly training of the managed squad. The user picks up to four drills (Game.g_SelectedDrills,
/// slots 1 to 4, -1 for an empty slot). Once a week (every day with the debug unlimited-training
/// switch) Process runs them: every fit player has a chance on each attribute a drill trains to
/// gain +1 to +drill level display points, kept in his TrainingPlayer.attributeAlterations and added
/// by Attributes on top of his natural values. Drills also cost or build fitness. The outcome is
/// stored in Game.g_LastTrainingReport and sent as a training-report message.
/// </summary>
public static class Training
{
	public const int TRAINING_INTERVAL_DAYS = 7;
	/// <summary>
	/// Most display points training can add to one attribute of one player.
	/// </summary>
	public const int MAX_ATTRIBUTE_ALTERATION = 15;
	/// <summary>
	/// Chance in 1000, per day without a match, that a player picks up a knock in training.
	/// </summary>
	const int TRAINING_INJURY_CHANCE = 25;

	public static void AddTrainingPlayer(int playerId)
	{
		if (!Game.instance.g_TrainingPlayer.ContainsKey(playerId))
		{
			Game.instance.g_TrainingPlayer[playerId] = new TrainingPlayer() { attributeAlterations = new int[30], youthAcademyBoosts = new int[30] };
		}
	}

	/// <summary>
	/// Empties the drill slots and forgets the last run, so training can start again at once (new
	/// club, reset facilities). The players keep what they have already gained.
	/// </summary>
	public static void ResetTraining()
	{
		foreach (int slot in Game.instance.g_SelectedDrills.Keys.ToList())
		{
			Game.instance.g_SelectedDrills[slot] = -1;
		}
		Game.instance.g_LastTrainingReport = new LastTrainingReport();
	}

	public static bool CanTrainingBeRun()
	{
		DateTime last = Game.instance.g_LastTrainingReport.lastTrainingRun;
		return Game.instance.debugUnlimitedTraining || last == DateTime.MinValue
			|| Game.instance.CurrentDate.Date >= last.Date.AddDays(TRAINING_INTERVAL_DAYS);
	}

	/// <summary>
	/// The selected drills that can still be used (a facility reset can lock a chosen drill).
	/// </summary>
	public static List<int> GetSelectedDrills()
	{
		return Game.instance.g_SelectedDrills.OrderBy(s => s.Key).Select(s => s.Value)
			.Where(d => d != -1 && TrainingDrills.GetDrillLevel(d) > 0).ToList();
	}

	/// <summary>
	/// Notification count for the facilities menu: the empty drill slots while a session is due.
	/// </summary>
	public static int GetNumTraingingBlobs()
	{
		if (Game.GetCurrentUserClubID() == 0 || !CanTrainingBeRun())
			return 0;
		return Game.instance.g_SelectedDrills.Count - GetSelectedDrills().Count;
	}

	/// <summary>
	/// Daily: runs the week's session when one is due and drills are chosen. With no drills chosen
	/// the assistant now and then reminds the user that the squad is idle.
	/// </summary>
	public static void Process()
	{
		int clubId = Game.GetCurrentUserClubID();
		if (clubId == 0 || !CanTrainingBeRun())
			return;

		if (GetSelectedDrills().Count > 0)
		{
			RunTraining();
		}
		else if (Game.instance.CurrentDate.DayOfWeek == DayOfWeek.Monday
			&& Game.instance.Random.GetRand(99) < Constants.CONST_TRAINING_IDLE_PROMPT_CHANCE)
		{
			Messages.Add(Constants.CONST_MESSAGE_TYPE_TRAINING_IDLE, new object[] { clubId });
		}
	}

	/// <summary>
	/// Runs the selected drills for every fit player of the managed club.
	/// </summary>
	public static void RunTraining()
	{
		Game game = Game.instance;
		int clubId = Game.GetCurrentUserClubID();
		List<int> drills = GetSelectedDrills();
		LastTrainingReport report = new LastTrainingReport() { lastTrainingDrills = drills.ToArray(), lastTrainingRun = game.CurrentDate };
		List<int[]> fitnessLoss = new List<int[]>();
		List<int[]> fitnessGain = new List<int[]>();
		AttrOpts opts = new AttrOpts();
		opts.SetDefaultAttrOpts();
		opts.randonage = false;

		foreach (int playerId in Club.GetPlayers(clubId))
		{
			if (Player.IsInjured(playerId, game.CurrentDate))
				continue;

			AddTrainingPlayer(playerId);
			TrainingPlayer tp = game.g_TrainingPlayer[playerId];
			bool isKeeper = PlayerData.GetPosition(playerId) == 1;
			int[] current = Attributes.SetAttributesForPlayer(playerId, opts).attrsDisplay;
			int age = Player.GetAge(playerId);
			// Young players learn fastest; the chance per attribute falls with age.
			double chance = Constants.CONST_TRAINING_MAX_ATTRIBUTE_CHANGE_CHANCE * (age <= 23 ? 1.0 : age <= 29 ? 0.8 : 0.5);
			PlayerTrainingAttributeReportList changes = new PlayerTrainingAttributeReportList();
			int physical = 0;

			foreach (int drill in drills)
			{
				int level = TrainingDrills.GetDrillLevel(drill);
				if (TrainingDrills.IsPhysicalDrill(drill))
					physical++;

				foreach (int attr in TrainingDrills.GetDrillAttributes(drill, isKeeper))
				{
					if (game.Random.GetRand(0.0, 1.0) >= chance * TrainingDrills.GetDrillBoost(drill))
						continue;

					int gain = 1 + game.Random.GetRand(level - 1);
					gain = Math.Min(gain, Math.Min(100 - current[attr], MAX_ATTRIBUTE_ALTERATION - tp.attributeAlterations[attr]));
					if (gain <= 0)
						continue;

					tp.attributeAlterations[attr] += gain;
					current[attr] += gain;
					changes.list.Add(new PlayerTrainingAttributeReport() { playerId = playerId, attributeId = attr, fullAttributeChange = gain });
				}
			}

			if (changes.list.Count > 0)
				report.lastAttributeChanges[playerId] = changes;

			// Physical drills build fitness, the others wear players out a little.
			PlayerStatusInfo status = Player.GetStatus(playerId);
			int loss = 0, gained = 0;
			for (int i = 0; i < drills.Count - physical; i++)
				loss += 1 + game.Random.GetRand(1);
			for (int i = 0; i < physical; i++)
				gained += 1 + game.Random.GetRand(2);
			if (loss > 0)
				fitnessLoss.Add(new int[] { playerId, loss });
			if (gained > 0)
				fitnessGain.Add(new int[] { playerId, gained });
			if (status != null)
				status.fitness = Math.Max(0, Math.Min(100, status.fitness - loss + gained));
		}

		game.g_LastTrainingReport = report;
		Messages.Add(Constants.CONST_MESSAGE_TYPE_TRAINING_ATTRIBUTES_CHANGE, new object[] { clubId, drills, fitnessLoss, fitnessGain });
	}

	/// <summary>
	/// Called on days without a match: in a training week a fit player may pick up a minor injury.
	/// </summary>
	public static void randomlyInjuryPlayerTraining()
	{
		Game game = Game.instance;
		int clubId = Game.GetCurrentUserClubID();
		DateTime lastRun = game.g_LastTrainingReport.lastTrainingRun;
		if (clubId == 0 || lastRun == DateTime.MinValue || game.CurrentDate > lastRun.AddDays(TRAINING_INTERVAL_DAYS))
			return;
		if (game.Random.GetRand(999) >= TRAINING_INJURY_CHANCE)
			return;

		List<int> fit = Club.GetPlayers(clubId).Where(p => !Player.IsInjured(p, game.CurrentDate)).ToList();
		if (fit.Count == 0)
			return;

		int playerId = fit[game.Random.GetRand(fit.Count - 1)];
		// Training knocks are the minor injuries (severity 1 and 2).
		List<int> types = InjuriesData.g_newInjuries.Where(i => i.Key < 200 && int.Parse(i.Value[3]) <= 2).Select(i => i.Key).ToList();
		int type = types[game.Random.GetRand(types.Count - 1)];
		string[] data = InjuriesData.g_newInjuries[type];
		int length = game.Random.GetRand(int.Parse(data[1]), int.Parse(data[2]));
		DateTime start = game.CurrentDate;
		DateTime end = start.AddDays(length);

		if (game.g_injuredPlayers == null)
			game.g_injuredPlayers = new InjuredPlayers();
		InjuredPlayers injured = game.g_injuredPlayers;
		if (!injured.InjuryStart.ContainsKey(playerId))
		{
			injured.InjuryStart[playerId] = new ListDate();
			injured.InjuryEnd[playerId] = new ListDate();
			injured.InjuryType[playerId] = new ListInt();
		}
		injured.InjuryStart[playerId].Add(start);
		injured.InjuryEnd[playerId].Add(end);
		injured.InjuryType[playerId].Add(type);

		Messages.Add(Constants.CONST_MESSAGE_TYPE_PLAYER_INJURED_FROM_TRAINING, new object[] { playerId, clubId, length, end, type });
	}
}
