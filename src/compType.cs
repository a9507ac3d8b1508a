/// <summary>
/// Fixture.competitiontype of a league season fixture.
/// </summary>
public enum compType
{
	Season = Constants.CONST_COMPETITION_TYPE_LEAGUE
}
