using System.Collections.Generic;
/// <summary>
/// A player's managed attribute changes, oldest first.
/// </summary>
public class ManagedAttributesList
{
	public ManagedAttributesList()
	{
	}

	public List<ManagedAttributes> List = new List<ManagedAttributes>();
}
