/// <summary>
/// Cup.CompetitionID of an association's cups: 0 is the main cup and 1 the second cup of the
/// countries in CONST_EXTRA_CUP_COUNTRY_CODES; 2 and 3 are the super cups (the trophies
/// "CommunityShield" and "EuroSuperCup" in Game.AddTrophies).
/// </summary>
public enum CUPID
{
	EURO_CUP = 1,
	SCOTTISH_SUPERCUP = 2,
	SAUDIAN_SUPERCUP = 3
}
