/// <summary>
/// An association taking part in a continental competition and the fewest clubs it sends.
/// </summary>
public class ContinentalCompAssocInfo
{
	public ContinentalCompAssocInfo()
	{
	}

	public int associd;

	public int minteams;
}
