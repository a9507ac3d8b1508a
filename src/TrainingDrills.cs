using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The drills the training ground offers. The basic drills are always there at level 1. Every other
/// drill is an unlockable of the player-training tech tree and has that facility's id; it is
/// available once the facility has a level, and each level adds to the gain (+1 to +level per
/// attribute). Each drill trains a few attributes, given separately for outfield players and
/// keepers because the two use different attribute ids.
/// </summary>
public static class TrainingDrills
{
	public const int BASIC_ATTACKING = 100;
	public const int BASIC_DEFENDING = 101;
	public const int BASIC_FITNESS = 102;

	const int BRANCH_ATTACKING = 0;
	const int BRANCH_DEFENDING = 1;
	const int BRANCH_PHYSICAL = 2;

	/// <summary>
	/// Drill id to { branch }, { outfield attribute ids }, { keeper attribute ids }.
	/// </summary>
	static readonly Dictionary<int, int[][]> drills = new Dictionary<int, int[][]>()
	{
		{ BASIC_ATTACKING, new[] { new[] { BRANCH_ATTACKING }, new[] { 15, 21 }, new[] { 11 } } },
		{ BASIC_DEFENDING, new[] { new[] { BRANCH_DEFENDING }, new[] { 10, 11 }, new[] { 12, 14 } } },
		{ BASIC_FITNESS, new[] { new[] { BRANCH_PHYSICAL }, new[] { 25, 4 }, new[] { 4 } } },
		{ Constants.CONST_FACILITY_TRAINING_GROUND_SET_PIECES, new[] { new[] { BRANCH_ATTACKING }, new[] { 24, 23, 22 }, new[] { 16 } } },
		{ Constants.CONST_FACILITY_TRAINING_GROUND_TECHNICAL_TRAINING, new[] { new[] { BRANCH_ATTACKING }, new[] { 19, 13 }, new[] { 11 } } },
		{ Constants.CONST_FACILITY_TRAINING_GROUND_SHOOTING, new[] { new[] { BRANCH_ATTACKING }, new[] { 15, 17, 1 }, new[] { 1 } } },
		{ Constants.CONST_FACILITY_TRAINING_GROUND_PASSING, new[] { new[] { BRANCH_ATTACKING }, new[] { 18, 21, 20 }, new[] { 11 } } },
		{ Constants.CONST_FACILITY_TRAINING_GROUND_DRIBBLING, new[] { new[] { BRANCH_ATTACKING }, new[] { 14, 16, 7, 4 }, new[] { 4 } } },
		{ Constants.CONST_FACILITY_TRAINING_GROUND_POSITIONING, new[] { new[] { BRANCH_DEFENDING }, new[] { 12 }, new[] { 15 } } },
		{ Constants.CONST_FACILITY_TRAINING_GROUND_TACKLING, new[] { new[] { BRANCH_DEFENDING }, new[] { 11, 0 }, new[] { 0 } } },
		{ Constants.CONST_FACILITY_TRAINING_GROUND_ART_OF_DEFENDING, new[] { new[] { BRANCH_DEFENDING }, new[] { 10, 1, 2 }, new[] { 1, 2 } } },
		{ Constants.CONST_FACILITY_TRAINING_GROUND_DEFENDING_CHARACTERISTICS, new[] { new[] { BRANCH_DEFENDING }, new[] { 12, 6, 5 }, new[] { 15, 6, 5 } } },
		{ Constants.CONST_FACILITY_TRAINING_GROUND_GOALKEEPING, new[] { new[] { BRANCH_DEFENDING }, new int[0], new[] { 10, 13, 11, 14 } } },
		{ Constants.CONST_FACILITY_TRAINING_GROUND_LAPS_OF_THE_PITCH, new[] { new[] { BRANCH_PHYSICAL }, new[] { 25 }, new int[0] } },
		{ Constants.CONST_FACILITY_TRAINING_GROUND_BLEEP_TEST, new[] { new[] { BRANCH_PHYSICAL }, new[] { 27 }, new int[0] } },
		{ Constants.CONST_FACILITY_TRAINING_GROUND_WEIGHTS, new[] { new[] { BRANCH_PHYSICAL }, new[] { 5 }, new[] { 5 } } },
		{ Constants.CONST_FACILITY_TRAINING_GROUND_JUMPING, new[] { new[] { BRANCH_PHYSICAL }, new[] { 6 }, new[] { 6 } } },
		{ Constants.CONST_FACILITY_TRAINING_GROUND_SHUTTLE_RUNS, new[] { new[] { BRANCH_PHYSICAL }, new[] { 4 }, new[] { 4 } } },
	};

	/// <summary>
	/// The branch boost unlockables: all drills of the branch work better.
	/// </summary>
	static readonly int[] branchBoosts = {
		Constants.CONST_FACILITY_TRAINING_GROUND_ATTACKING_BOOST,
		Constants.CONST_FACILITY_TRAINING_GROUND_DEFENDING_BOOST,
		Constants.CONST_FACILITY_TRAINING_GROUND_PHYSICAL_BOOST };

	static readonly string[] basicNames = { "basic-attacking-drill", "basic-defending-drill", "basic-fitness-drill" };

	public static bool Exists(int drillId)
	{
		return drills.ContainsKey(drillId);
	}

	public static bool IsBasicDrill(int drillId)
	{
		return drillId >= BASIC_ATTACKING && drillId <= BASIC_FITNESS;
	}

	/// <summary>
	/// The facility whose level the drill's strength comes from; basic drills belong to the training
	/// ground itself.
	/// </summary>
	public static int Drill2FacilityID(int drillId)
	{
		return IsBasicDrill(drillId) ? Constants.CONST_FACILITY_TRAINING_GROUND_UNVEIL : drillId;
	}

	public static int GetDrillLevel(int drillId)
	{
		if (!Exists(drillId))
			return 0;
		return IsBasicDrill(drillId) ? 1 : Facilities.GetFacilityLevel(drillId);
	}

	public static bool IsPhysicalDrill(int drillId)
	{
		return Exists(drillId) && drills[drillId][0][0] == BRANCH_PHYSICAL;
	}

	/// <summary>
	/// Multiplier from the branch boost facility (1 to 1.05).
	/// </summary>
	public static float GetDrillBoost(int drillId)
	{
		return Exists(drillId) ? Facilities.GetFacilityBoost(branchBoosts[drills[drillId][0][0]]) : 1f;
	}

	public static int[] GetDrillAttributes(int drillId, bool isKeeper)
	{
		return Exists(drillId) ? drills[drillId][isKeeper ? 2 : 1] : new int[0];
	}

	public static string getDrillName(int drillId)
	{
		if (IsBasicDrill(drillId))
			return Translation.GetText(basicNames[drillId - BASIC_ATTACKING]);
		FacilityUnlockable unlockable = Exists(drillId) ? Facilities.GetFacilityUnlockable(drillId) : null;
		return unlockable != null ? Translation.GetText(unlockable.Name) : string.Empty;
	}

	public static Sprite GetDrillSprite(int drillId)
	{
		if (IsBasicDrill(drillId))
			return Resources.Load<Sprite>("TechTrees/Training/" + basicNames[drillId - BASIC_ATTACKING]);
		FacilityUnlockable unlockable = Exists(drillId) ? Facilities.GetFacilityUnlockable(drillId) : null;
		return unlockable != null ? unlockable.image : null;
	}
}
