using System.Collections.Generic;
using System.Linq;

class ManagerTraits {
	/// <summary>
	/// This must not exceed the number of traits in ManagerTraitData, or the uniqueness loop below
	/// never ends.
	/// </summary>
	private readonly static int numAvailableTraits = 15;

	private static List<int> activeManagerTraits = new List<int>();
	private static List<int> availableTraits = new List<int>();
	private static List<int> activeTraits = new List<int>();

	public ManagerTraits()
	{
		
	}

	/// <summary>
	/// A new career's traits: 15 unique entries.
	/// </summary>
	public static void fillLevelManagerTraits()
	{
		availableTraits.Clear();
		List<int> temp = ManagerTraitData.AllManagerTraits;
		var totalTraits = temp.Count();

		//Generate numAvailableTraits unique values between 0 and totalTraits
		HashSet<int> clr = new HashSet<int>();
		System.Random rand = new System.Random();
		for (int i = 0; i < numAvailableTraits; i++)
		{
			int num;
			//numbers must be unique - do a check
			do
			{
				// The upper bound is exclusive, giving indices 0 to totalTraits-1. These match the
				// trait IDs because the IDs run from 0 with no gaps.
				num = rand.Next(0, totalTraits);
			} while (clr.Contains(num) == true);

			//number is unique, so can be added to available traits
			clr.Add(num);
			availableTraits.Add(num);
		}
	}

	public static bool isTraitActive(int id)
	{
		return activeTraits.Contains(id);
	}

	public static void activateTrait(int id)
	{
		activeTraits.Add(id);
	}

	/// <summary>
	/// This returns the live static list, so a caller that changes it changes the shared state.
	/// </summary>
	public static List<int> getAvailableTraits()
	{
		return availableTraits;
	}

	/// <summary>
	/// The traits of a loaded career.
	/// </summary>
	public static void setAvailableTraits(List<int> traits)
	{
		availableTraits = traits;
	}
}
