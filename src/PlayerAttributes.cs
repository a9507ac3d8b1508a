using System.Collections.Generic;

/// <summary>
/// One player's attributes as the screens and the match engine read them. attrs holds the internal
/// 1–20 values and attrsDisplay the 5–100 display values, both indexed by attribute id (30 slots;
/// ids a position type lacks stay 0, and -1 in attrsDisplay marks an attribute hidden by fog of war).
/// groupedAttrs is indexed by GroupedGKAttributes or GroupedOutfieldAttributes, -1 when hidden.
/// </summary>
public class PlayerAttributes
{
	public double[] attrs;

	public int[] attrsDisplay;

	public int[] groupedAttrs;

	public int desc;

	/// <summary>
	/// Voted attributes as [attribute id, adjusted vote], highest first; null when votes are not used.
	/// </summary>
	public List<int[]> orderedAttrsVotes;

	public bool isKeeper;
}
