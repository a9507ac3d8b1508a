/// <summary>
/// Manager points handed out for an achievement. ReasonTextKey is the translation key shown as the
/// reason; null shows no reason.
/// </summary>
public class ManagerPointAward
{
	public ManagerPointAward()
	{
	}

	public ManagerPointAward(string reasonTextKey, int managerPoints)
	{
		this.ReasonTextKey = reasonTextKey;
		this.ManagerPoints = managerPoints;
	}

	public string ReasonTextKey;

	public int ManagerPoints;
}
