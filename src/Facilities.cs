/*
 * Holds facility upgrade state and looks up the tech-tree definitions. Upgrade levels are stored
 * per unlockable ID in Game.instance.FacilityLevels, and an absent key means level 0. Every cost,
 * level count, branch or tier lookup walks Constants.CONST_FACILITY_TECH_TREES, from tree to
 * branch to unlockable, and takes the first ID match. UpgradeFacility and ResetFacilities are the
 * only methods here that change that level state and club points. ResetFacilities also redraws the
 * facility screens from the cleared levels.
 */
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Facilities
{
	public enum Ids { STADIUM = 0, YOUTH = 1, TRAINING = 2, SCOUTING = 4 } // as GetFaciityName and CONST_FACILITY_TECH_TREES key them
	public Facilities()
	{
	}

	/// <summary>
	/// Raises the level by one, starting unseen IDs at 1. It then spends cost club points and marks
	/// the game to save. Returns the new level. The scout-count unlockable also triggers a scout
	/// refresh.
	/// </summary>
	public static int UpgradeFacility (int id, int cost)
	{
		int level = 0;
		if (Game.instance.FacilityLevels.ContainsKey(id))
		{
			Game.instance.FacilityLevels[id]++;
			level = Game.instance.FacilityLevels[id];
		}
		else
		{
			Game.instance.FacilityLevels.Add(id, 1);
			level = 1;
		}
		
		Game.instance.SpendClubPoints (cost);
		Game.SaveNextContinue = true;
		if (id == Constants.CONST_FACILITY_SCOUTING_NETWORK_NUMBER_SCOUTS)
			Scouting.RefreshScouts();
		
		return level;
	}

	/// <summary>
	/// Levels 1–5 give a 1% step each, so level 3 gives 1.03. Level 0, and any level above 5, gives
	/// no boost (1.0).
	/// </summary>
	public static float GetFacilityBoost (int id)
	{
		int level = GetFacilityLevel (id);
		
		switch (level) {
		case 0:
			return 1f;
		case 1:
			return 1.01f;
		case 2:
			return 1.02f;
		case 3:
			return 1.03f;
		case 4:
			return 1.04f;
		case 5:
			return 1.05f;
		default:
			return 1f;
		}
	}

	public static int GetFacilityLevel (int id)
	{
		int level = 0;
		if (Game.instance.FacilityLevels.ContainsKey(id))
		{
			level = Game.instance.FacilityLevels[id];
		}
		return level;
	}

	/// <summary>
	/// Sums Cost × level over every upgraded ID. For example, Cost 200 at level 3 adds 600. IDs not
	/// found in any tree have cost -1 and are skipped.
	/// </summary>
	public static int GetClubPointsSpent ()
	{
		int totalCost = 0;
		foreach(int key in Game.instance.FacilityLevels.Keys)
		{
			int facilityCost = GetFacilityCost(key);
			int upgradeCount = Game.instance.FacilityLevels[key];
			if(facilityCost > 0)
			{
				totalCost += facilityCost * upgradeCount;
			}
		}
		return totalCost;
	}

	/// <summary>
	/// The refund has to be computed before Clear, because the total is derived from the levels
	/// being cleared.
	/// </summary>
	public static void ResetFacilities ()
	{
		int points = GetClubPointsSpent();
		Game.instance.AddClubPoints(points);
		Game.instance.FacilityLevels.Clear();
		RefreshFacilityTechTrees();
	}

	public static void RefreshFacilityTechTrees ()
	{
		if(UI.GetInstance().trainingScreen)UI.GetInstance().trainingScreen.RedrawAllUnlockedUnlockables(true);
		if(UI.GetInstance().stadiumScreen)UI.GetInstance().stadiumScreen.RedrawAllUnlockedUnlockables(true);
		if(UI.GetInstance().scoutScreen)UI.GetInstance().scoutScreen.RedrawAllUnlockedUnlockables(true);
		if(UI.GetInstance().youthScreen)UI.GetInstance().youthScreen.RedrawAllUnlockedUnlockables(true);
	}

	/// <summary>
	/// Returns -1 when no tree holds the ID.
	/// </summary>
	public static int GetFacilityCost (int id)
	{
		foreach(FacilityTree tree in Constants.CONST_FACILITY_TECH_TREES.Values)
		{
			foreach(FacilityBranch branch in tree.Branches)
			{
				foreach(FacilityUnlockable unlockable in branch.Unlockables)
				{
					if(unlockable.ID == id)return unlockable.Cost;
				}
			}
		}
		return -1;
	}

	public static FacilityUnlockable GetFacilityUnlockable (int id, FacilityTree tree)
	{
		foreach(FacilityBranch branch in tree.Branches)
		{
			foreach(FacilityUnlockable unlockable in branch.Unlockables)
			{
				if(unlockable.ID == id)
				{
					return unlockable;
				}
			}
		}
		return null;
	}

	public static FacilityUnlockable GetFacilityUnlockable (int id)
	{
		foreach(FacilityTree tree in Constants.CONST_FACILITY_TECH_TREES.Values)
		{
			foreach(FacilityBranch branch in tree.Branches)
			{
				foreach(FacilityUnlockable unlockable in branch.Unlockables)
				{
					if(unlockable.ID == id)
					{
						return unlockable;
					}
				}
			}
		}
		return null;
	}

	public static int GetFacilityNumLevels (int id)
	{
		foreach(FacilityTree tree in Constants.CONST_FACILITY_TECH_TREES.Values)
		{
			foreach(FacilityBranch branch in tree.Branches)
			{
				foreach(FacilityUnlockable unlockable in branch.Unlockables)
				{
					if(unlockable.ID == id)
					{
						return unlockable.LevelsAvailable;
					}
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Returns the dictionary key of the tree holding the ID, or -1.
	/// </summary>
	public static int GetFacilityTree (int id)
	{
		foreach(KeyValuePair<int, FacilityTree> kvTree in Constants.CONST_FACILITY_TECH_TREES)
		{
			FacilityTree tree = kvTree.Value;
			foreach(FacilityBranch branch in tree.Branches)
			{
				foreach(FacilityUnlockable unlockable in branch.Unlockables)
				{
					if(unlockable.ID == id)
					{
						return kvTree.Key;
					}
				}
			}
		}
		return -1;
	}

	/// <description>
	/// Returns an integer representing the highest tier an unlockable level has been ununlocked to. 
	/// </description>
	public static int GetHighestFullyUnlockedFacilityTier(int id, string branchKey)
	{
		int defaultTier = 0;
		int lastTier = 0;
		
		if(Constants.CONST_FACILITY_TECH_TREES.ContainsKey(id))
		{
			FacilityTree tree = Constants.CONST_FACILITY_TECH_TREES[id];
			foreach(FacilityBranch branch in tree.Branches)
			{
				if(branch.Name == branchKey)
				{
					foreach(FacilityUnlockable unlockable in branch.Unlockables)
					{
						lastTier = unlockable.Tier;
						if(GetFacilityLevel(unlockable.ID) != unlockable.LevelsAvailable)
						{
							return unlockable.Tier -1;
						}
					}
					return lastTier;
				}
			}
		}
		else
		{
			return -1;	// No Facility Tree with that ID.
		}
		return defaultTier;
	}
	
	public static string GetFacilityBranch (int id, FacilityTree tree)
	{
		foreach(FacilityBranch branch in tree.Branches)
		{
			foreach(FacilityUnlockable unlockable in branch.Unlockables)
			{
				if(unlockable.ID == id)
				{
					return branch.Name;
				}
			}
		}
		return null;
	}

	public static string GetFacilityBranch (int id)
	{
		foreach(FacilityTree tree in Constants.CONST_FACILITY_TECH_TREES.Values)
		{
			foreach(FacilityBranch branch in tree.Branches)
			{
				foreach(FacilityUnlockable unlockable in branch.Unlockables)
				{
					if(unlockable.ID == id)
					{
						return branch.Name;
					}
				}
			}
		}
		return null;
	}
	
	/// <description>
	/// Returns -1 if none found. Should make sure to always check validity with -1.
	/// </description>
	public static int GetUnlockableTierSiblingIndex (int id, int facilityID, string branchKey, int tierNum)
	{
		int siblingIndex = 0;
		FacilityTree tree = Constants.CONST_FACILITY_TECH_TREES[facilityID];
		
		if(tierNum != -1)
		{
			foreach(FacilityBranch branch in tree.Branches)
			{
				if(branch.Name == branchKey)
				{
					foreach(FacilityUnlockable unlockable in branch.Unlockables)
					{
						if(unlockable.Tier == tierNum)
						{
							if(unlockable.ID == id)
							{
								return siblingIndex;
							}
							siblingIndex ++;
						}
					}
				}
			}
		}
		return -1;
	}

	public static string GetFaciityName(int facilityID)
	{
		switch(facilityID)
		{
		case 0: return Translation.GetText("facilities-name-stadium-capacity");
		case 1: return Translation.GetText("youth-academy");
		case 2: return Translation.GetText("training");
		case 3: return Translation.GetText("facilities-name-medical-centre");
		case 4: return Translation.GetText("facilities-name-scouting-network");
		case 5: return Translation.GetText("staff-type-assistantmanager");
		default: return Translation.GetText("unknown");
		}
	}

	/// <summary>
	/// Adds up the current levels of every unlockable in one tree.
	/// </summary>
	public static int GetFacilityLevelsUpgraded(int facilityID)
	{
		int total = 0;
		FacilityTree tree = Constants.CONST_FACILITY_TECH_TREES[facilityID];
		foreach(FacilityBranch branch in tree.Branches)
		{
			foreach(FacilityUnlockable unlockable in branch.Unlockables)
			{
				total += GetFacilityLevel(unlockable.ID);
			}
		}
		return total;
	}

	public static int GetFacilityTotalLevels(int facilityID)
	{
		FacilityTree tree = Constants.CONST_FACILITY_TECH_TREES[facilityID];
		int total = 0;
		foreach(FacilityBranch branch in tree.Branches)
		{
			foreach(FacilityUnlockable unlockable in branch.Unlockables)
			{
				total += unlockable.LevelsAvailable;
			}
		}
		return total;
	}

	public static int GetFacilityTotalCost()
	{
		int total = 0;
		foreach(FacilityTree tree in Constants.CONST_FACILITY_TECH_TREES.Values)
		{
			foreach(FacilityBranch branch in tree.Branches)
			{
				foreach(FacilityUnlockable unlockable in branch.Unlockables)
				{
					total += unlockable.Cost * unlockable.LevelsAvailable;
				}
			}
		}
		return total;
	}

	/// <summary>
	/// Only facilities with more than 5 upgraded levels count. If there are none, the result is
	/// "beginner". The result is "complete" only if every counted facility is fully upgraded.
	/// Otherwise the counted facility with the most levels names the speciality. Example: training
	/// at 8 of 20 and youth at 6 of 6 gives training.
	/// </summary>
	public static string GetManagerSpeciality()
	{
		int GREATER_THAN = 5;
		int max = 0;
		int maxFacilityKey = -1;
		
		bool isComplete = true;
		foreach(int key in Constants.CONST_FACILITY_TECH_TREES.Keys)
		{
			int levels = GetFacilityLevelsUpgraded(key);
			if(levels > GREATER_THAN)
			{
				if(levels < GetFacilityTotalLevels(key))
				{
					isComplete = false;
				}
				if(levels > max)
				{
					max = levels;
					maxFacilityKey = key;
				}
			}
		}
		
		if(maxFacilityKey == -1)
		{
			return Translation.GetText("facility-level-beginner");
		}
		else if(isComplete)
		{
			return Translation.GetText("facility-level-complete");
		}
		else
		{
			switch(maxFacilityKey)
			{
			case 2: return Translation.GetText("facility-level-training");
			case 1: return Translation.GetText("facility-level-youth");
			case 0: return Translation.GetText("facility-level-stadium");
			case 4: return Translation.GetText("facility-level-scouting");
			default: return Translation.GetText("facility-level-beginner");
			}
		}
	}



	/// <summary>
	/// Adds the scouting, unviewed-youth and training counts into one total.
	/// </summary>
	public static int GetFacilitiesBlobCount()
	{
		return Scouting.GetNumScoutingBlobs() + YouthAcademy.GetNumUnviewedYouthPlayers() + Training.GetNumTraingingBlobs();
	}

	/// <summary>
	/// skipOpening drops the first benefit, and null Benefits gives an empty string. "build-time"
	/// entries get " -{Percentage}%" appended to their template. Increase reads "+1", or "+1-3" at
	/// level 3. Percentage is multiplied by levels above 1, so 5 at level 3 gives "15". Each line
	/// ends with a newline.
	/// </summary>
	public static string GetFacilityBenefitsString( FacilityUnlockable item, int level, bool skipOpening = false )
	{
		string benefits = string.Empty;

		int step = 0;
		if(item.Benefits != null)
		{
			foreach(FacilityBenefit benefit in item.Benefits)
			{
				if(step++ > 0 || !skipOpening)
				{
						string textToDisplay = Translation.GetText(benefit.TemplateText);
						
						if(benefit.TemplateText == "build-time")
						{
							textToDisplay += " -{Percentage}%";
						}
						
						benefits += Translation.TemplateReplace( textToDisplay, new Dictionary<string, string>()
					                                                  {   {"Beneficiary", Translation.GetText(benefit.Beneficiary)},
					                                                      {"Increase", string.Format("+{0}{1}", 1, (level > 1)? "-" + level : string.Empty)},
					                                                      {"Percentage", (level > 1)? ( benefit.Percentage * level ).ToString():( benefit.Percentage).ToString() }
					                                                  }
					                                       );
						benefits += Environment.NewLine;
				}
			}
		}
		return benefits;
	}
}
