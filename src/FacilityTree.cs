/*
 * Defines the data model of the facility tech trees. A tree holds branches. A branch holds a name
 * and an ordered list of unlockables. An unlockable has an ID, a tier, a per-level cost, a maximum
 * level count and benefit entries. Each benefit is a translation template key with an optional
 * percentage or beneficiary filled in when the text is built.
 */
using System.Collections.Generic;
using UnityEngine;

public class FacilityTree
{
	public List<FacilityBranch> Branches;

	public FacilityTree(List<FacilityBranch> Branches)
	{
		this.Branches = Branches;
	}
}

public class FacilityBranch
{
	public string Name;
	public List<FacilityUnlockable> Unlockables;

	public FacilityBranch(string Name, List<FacilityUnlockable> Unlockables)
	{
		this.Name		= Name;
		this.Unlockables= Unlockables;
	}
}

public class FacilityBenefit
{
	public string TemplateText;
	public int Percentage;
	public string Beneficiary;
	public bool ShowBulletPoint;
	
	/// <summary>
	/// This is the only constructor that lets the bullet flag be false. The others always set it to
	/// true.
	/// </summary>
	public FacilityBenefit(string TemplateText, bool showBulletPoint) {
		this.TemplateText		= TemplateText;
		// -1 marks that no percentage was given, and it is only multiplied if a template uses
		// {Percentage}.
		this.Percentage			= -1;
		this.Beneficiary			= string.Empty;
		this.ShowBulletPoint	= showBulletPoint;
	}
	
	// {Percentage}
	public FacilityBenefit(string TemplateText, int Percentage) {
		this.TemplateText		= TemplateText;
		this.Percentage			= Percentage;
		this.Beneficiary		= string.Empty;
		this.ShowBulletPoint	= true;
	}
	
	// {Beneficiary} 				
	public FacilityBenefit(string TemplateText, string Beneficiary) {
		this.TemplateText		= TemplateText;
		this.Percentage			= -1;
		this.Beneficiary		= Beneficiary;
		this.ShowBulletPoint	= true;
	}
	
	public FacilityBenefit(string TemplateText) {
		this.TemplateText		= TemplateText;
		this.Percentage			= -1;
		this.Beneficiary		= string.Empty;
		this.ShowBulletPoint	= true;
	}
}

public class FacilityUnlockable : MonoBehaviour
{
	public int ID;
	public int Tier;
	public string Name;
	public string Description;
	public List<FacilityBenefit> Benefits;
	/// <summary>
	/// Club points for one level. Spent and total costs multiply it by the current level or by
	/// LevelsAvailable.
	/// </summary>
	public int Cost;
	/// <summary>
	/// The level at which this unlockable counts as fully upgraded in tier checks.
	/// </summary>
	public int LevelsAvailable;
	public Sprite image;

	public FacilityUnlockable(int ID, int Tier, string Name, string Description, int Cost, int LevelsAvailable)
	{
		this.ID					= ID;
		this.Tier				= Tier;
		this.Name				= Name;
		this.Description		= Description;
		this.Cost				= Cost;
		this.LevelsAvailable	= LevelsAvailable;
	}

	public FacilityUnlockable(int ID, int Tier, string Name, string Description, int Cost, int LevelsAvailable, List<FacilityBenefit> Benefits, Sprite image)
	{
		this.ID					= ID;
		this.Tier				= Tier;
		this.Name				= Name;
		this.Description		= Description;
		this.Cost				= Cost;
		this.LevelsAvailable	= LevelsAvailable;
		this.Benefits			= Benefits;
		this.image				= image;
	}
}
