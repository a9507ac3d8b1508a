/// <summary>
/// A named season attribute and the amount a reward adds to it.
/// </summary>
public class SeasonAttribute
{
	public string name;

	public int value;
}
