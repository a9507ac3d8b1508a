/// <summary>
/// Fixture.competitiontype of a domestic cup tie.
/// </summary>
public enum GAMECOMPETITIONTYPE
{
	CUP = Constants.CONST_COMPETITION_TYPE_CUP
}
