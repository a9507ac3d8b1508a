using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Lookups on attribute ids and groups for the player screens. Attribute types are 0 technical,
/// 1 mental and 2 physical, as in Attributes.keeperAttributeTypes/outfieldAttributeTypes.
/// </summary>
public static class AttributesFunctions
{
	public const int ATTRIBUTE_TYPE_TECHNICAL = 0;
	public const int ATTRIBUTE_TYPE_MENTAL = 1;
	public const int ATTRIBUTE_TYPE_PHYSICAL = 2;

	/// <summary>
	/// Type of an attribute id for a keeper or an outfield player; -1 when that player has no such
	/// attribute.
	/// </summary>
	public static int GetAttributeType(int attrid, bool isKeeper)
	{
		Dictionary<int, int> types = isKeeper ? Attributes.keeperAttributeTypes : Attributes.outfieldAttributeTypes;
		return types.ContainsKey(attrid) ? types[attrid] : -1;
	}

	/// <summary>
	/// All attribute ids of one type, in the order of Attributes.allAttributesKeeper/Outfield.
	/// </summary>
	public static List<int> GetAllAttrributesOfType(int attributeType, bool isKeeper)
	{
		int[] all = isKeeper ? Attributes.allAttributesKeeper : Attributes.allAttributesOutfield;
		return all.Where(a => GetAttributeType(a, isKeeper) == attributeType).ToList();
	}

	public static int[] GetTechnicalAttributesDisplayOrder(bool isKeeper)
	{
		return GetAllAttrributesOfType(ATTRIBUTE_TYPE_TECHNICAL, isKeeper).ToArray();
	}

	public static int[] GetPhysicalAttributesDisplayOrder(bool isKeeper)
	{
		return GetAllAttrributesOfType(ATTRIBUTE_TYPE_PHYSICAL, isKeeper).ToArray();
	}

	public static int[] GetMentalAttributesDisplayOrder(bool isKeeper)
	{
		return GetAllAttrributesOfType(ATTRIBUTE_TYPE_MENTAL, isKeeper).ToArray();
	}

	public static string GetAttributeName(GroupedOutfieldAttributes group)
	{
		switch (group)
		{
			case GroupedOutfieldAttributes.Defense: return Translation.GetText("defending");
			case GroupedOutfieldAttributes.Attack: return Translation.GetText("attacking");
			case GroupedOutfieldAttributes.Tackling: return Translation.GetText("tackling");
			case GroupedOutfieldAttributes.Shooting: return Translation.GetText("shooting");
			case GroupedOutfieldAttributes.Passing: return Translation.GetText("attr-passing");
			case GroupedOutfieldAttributes.Pace: return Translation.GetText("attr-pace");
			case GroupedOutfieldAttributes.Strength: return Translation.GetText("attr-strength");
			default: return Translation.GetText("attr-dribbling");
		}
	}

	public static string GetAttributeName(GroupedGKAttributes group)
	{
		switch (group)
		{
			case GroupedGKAttributes.Defense: return Translation.GetText("defending");
			case GroupedGKAttributes.Attack: return Translation.GetText("attacking");
			case GroupedGKAttributes.Saving: return Translation.GetText("attr-shotStopping");
			case GroupedGKAttributes.Passing: return Translation.GetText("attr-distribution");
			case GroupedGKAttributes.OneOnOne: return Translation.GetText("attr-oneOnOnes");
			default: return Translation.GetText("attr-aerialAbility");
		}
	}

	/// <summary>
	/// Abbreviation shown on the player card, e.g. ATK for attack.
	/// </summary>
	public static string GetAttributeShortName(GroupedOutfieldAttributes group)
	{
		return Translation.GetText("attr-short-" + group.ToString().ToLower());
	}

	/// <summary>
	/// What is shown in place of a value hidden by fog of war.
	/// </summary>
	public static string GetHiddenAttributeDisplayString()
	{
		return "??";
	}
}
