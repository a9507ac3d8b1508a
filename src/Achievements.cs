using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Achievements earned in the managed club's matches. Matchday reports what happened; each check
/// here compares it with the achievement's target. An achievement unlocks once: the first time its
/// target is met it is marked in PlayerPrefs (so it stays earned across careers, as on the
/// platforms) and reported through FacebookManager.SetAchievement; after that the checks do
/// nothing. Step achievements also keep their best progress value in PlayerPrefs.
/// </summary>
public static class Achievements
{
	const string PREFS_UNLOCKED = "achievement_";
	const string PREFS_PROGRESS = "achievementprogress_";

	/// <summary>
	/// Targets of the achievements that are reached by a count.
	/// </summary>
	static readonly Dictionary<AchievementType, int> targets = new Dictionary<AchievementType, int>()
	{
		{ AchievementType.MATCH_MAN_MANAGER, 3 },
		{ AchievementType.MATCH_TOTAL_SHOTS_1, Constants.CONST_ACHIEVEMENT_TOTAL_SHOTS_1 },
		{ AchievementType.MATCH_TOTAL_SHOTS_ON_TARGET_1, Constants.CONST_ACHIEVEMENT_TOTAL_SHOTS_ON_TARGET_1 },
		{ AchievementType.MATCH_GAME_DOMINATED, 5 },
		{ AchievementType.MATCH_CLEAN_SHEET_1, 1 },
		{ AchievementType.MATCH_CLEAN_SHEET_2, 5 },
		{ AchievementType.MATCH_CLEAN_SHEET_3, 10 },
		{ AchievementType.MATCH_POSSESSION, 70 },
		{ AchievementType.MATCH_LOTS_OF_CORNERS, 10 },
		{ AchievementType.MATCH_BIG_DRAW, 4 },
		{ AchievementType.MATCH_BIG_WIN, 5 },
		{ AchievementType.MATCH_DIFFERENT_SCORERS, 5 },
		{ AchievementType.MATCH_HAT_TRICK, 3 },
		{ AchievementType.MATCH_LOTS_OF_ASSISTS, 3 },
	};

	public static bool IsUnlocked(AchievementType achievement)
	{
		return PlayerPrefs.GetInt(PREFS_UNLOCKED + achievement) == 1;
	}

	static void Unlock(AchievementType achievement)
	{
		if (IsUnlocked(achievement))
			return;
		PlayerPrefs.SetInt(PREFS_UNLOCKED + achievement, 1);
		FacebookManager.SetAchievement(achievement);
	}

	/// <summary>
	/// Unlocks a counted achievement when value reaches its target.
	/// </summary>
	static void CheckTarget(AchievementType achievement, int value)
	{
		if (value >= targets[achievement])
			Unlock(achievement);
	}

	public static void SetUpradeStadium()
	{
		Unlock(AchievementType.STADIUM_UPGRADED);
	}

	/// <summary>
	/// Matchday passes the minute of a goal in the first five minutes or of a late winner.
	/// </summary>
	public static void CheckSignificantGoal(int minute)
	{
		Unlock(minute < 6 ? AchievementType.MATCH_EARLY_GOAL : AchievementType.MATCH_LATE_WINNER);
	}

	public static void CheckComeBackKingAchievement()
	{
		Unlock(AchievementType.MATCH_COMEBACK_KING);
	}

	/// <summary>
	/// numPerfect is the number of the user's players with a perfect match rating.
	/// </summary>
	public static void CheckManManagerAchievement(int numPerfect)
	{
		CheckTarget(AchievementType.MATCH_MAN_MANAGER, numPerfect);
	}

	public static void CheckPerfectKeepingAchievement()
	{
		Unlock(AchievementType.MATCH_PERFECT_KEEPING);
	}

	public static void CheckFairPlayAchievement()
	{
		Unlock(AchievementType.MATCH_FAIR_PLAY);
	}

	public static void checkTotalShotsAchievement(int shots)
	{
		CheckTarget(AchievementType.MATCH_TOTAL_SHOTS_1, shots);
	}

	public static void checkTotalShotsOnTargetAchievement(int shotsOnTarget)
	{
		CheckTarget(AchievementType.MATCH_TOTAL_SHOTS_ON_TARGET_1, shotsOnTarget);
	}

	/// <summary>
	/// Goals scored in a win to nil.
	/// </summary>
	public static void SetGameDominatedAchievement(int goals)
	{
		CheckTarget(AchievementType.MATCH_GAME_DOMINATED, goals);
	}

	/// <summary>
	/// tally is the run of clean sheets; wonToNil is false when the clean sheet was a goalless draw,
	/// which only counts towards the runs.
	/// </summary>
	public static void SetCleanSheetAchievement(int tally, int clubId, bool wonToNil)
	{
		if (clubId != Game.GetCurrentUserClubID())
			return;
		if (wonToNil)
			CheckTarget(AchievementType.MATCH_CLEAN_SHEET_1, tally);
		SetSteamProgressStatistic(tally, AchievementType.MATCH_CLEAN_SHEET_2);
		SetSteamProgressStatistic(tally, AchievementType.MATCH_CLEAN_SHEET_3);
	}

	/// <summary>
	/// Records progress towards a step achievement (the best value reached) and unlocks it at its
	/// target.
	/// </summary>
	public static void SetSteamProgressStatistic(int value, AchievementType achievement)
	{
		if (value > PlayerPrefs.GetInt(PREFS_PROGRESS + achievement))
			PlayerPrefs.SetInt(PREFS_PROGRESS + achievement, value);
		if (targets.ContainsKey(achievement))
			CheckTarget(achievement, value);
	}

	public static void SetPenaltyShootoutwinAchievement()
	{
		Unlock(AchievementType.MATCH_PENALTY_SHOOTOUT_WIN);
	}

	public static void SetPossesionAchievement(int possession)
	{
		CheckTarget(AchievementType.MATCH_POSSESSION, possession);
	}

	public static void SetLotsOfCornersAcievement(int corners)
	{
		CheckTarget(AchievementType.MATCH_LOTS_OF_CORNERS, corners);
	}

	public static void SetScoredPenalty()
	{
		Unlock(AchievementType.MATCH_SCORED_PENALTY);
	}

	/// <summary>
	/// Goals per side in a draw.
	/// </summary>
	public static void SetBigDrawAchievement(int goals)
	{
		CheckTarget(AchievementType.MATCH_BIG_DRAW, goals);
	}

	/// <summary>
	/// Goal difference from the user's side; a loss is negative.
	/// </summary>
	public static void SetBigWinAchievement(int goalDifference)
	{
		CheckTarget(AchievementType.MATCH_BIG_WIN, goalDifference);
	}

	public static void SetDifferentScorers(int scorers)
	{
		CheckTarget(AchievementType.MATCH_DIFFERENT_SCORERS, scorers);
	}

	public static void SetHatTrickScored(int goals)
	{
		CheckTarget(AchievementType.MATCH_HAT_TRICK, goals);
	}

	public static void SetLotsOfAssists(int assists)
	{
		CheckTarget(AchievementType.MATCH_LOTS_OF_ASSISTS, assists);
	}
}
