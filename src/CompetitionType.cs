/// <summary>
/// Names for the Fixture.competitiontype values. CONTINENTAL and CONTINENTAL_COMP are the same
/// competition type.
/// </summary>
public enum CompetitionType
{
	WORLDCUP = Constants.CONST_COMPETITION_TYPE_INTERNATIONAL,
	LEAGUE = Constants.CONST_COMPETITION_TYPE_LEAGUE,
	DOMESTIC_CUP = Constants.CONST_COMPETITION_TYPE_CUP,
	CONTINENTAL = Constants.CONST_COMPETITION_TYPE_CONTINENTAL,
	CONTINENTAL_COMP = Constants.CONST_COMPETITION_TYPE_CONTINENTAL
}
