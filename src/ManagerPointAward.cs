/// <summary>
/// Manager points handed out for an achievement. ReasonTextKey is the translation key shown as the
/// reason; null shows no reason.
/// </summary>
public class ManagerPointAward
{
	public string ReasonTextKey;

	public int ManagerPoints;
}
