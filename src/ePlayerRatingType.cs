/// <summary>
/// The attack and defence slots of PlayerAttributes.groupedAttrs.
/// </summary>
public enum ePlayerRatingType
{
	ATTACK = (int)GroupedOutfieldAttributes.Attack,
	DEFENCE = (int)GroupedOutfieldAttributes.Defense
}
