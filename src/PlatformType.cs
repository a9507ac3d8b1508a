/// <summary>
/// The platform a build is made for (Constants.PLATFORM_TYPE).
/// </summary>
public enum PlatformType
{
	Mobile
}
