/// <summary>
/// Facility unlockable ids under the name StadiumStaticData uses; they stand in Constants.
/// </summary>
public static class Constant
{
	public static class FacilityType
	{
		// Stadium redevelopment: its benefit is "build-time" 10, the 10 % per level the build time shrinks.
		public const int STADIUM_MASTER_BUILDER = Constants.CONST_FACILITY_STADIUM_REDEVELOPMENT;
	}
}
