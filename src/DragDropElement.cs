using UnityEngine;

/// <summary>
/// Marks a player shirt on the tactics screens as draggable and says which player it shows and
/// where in the line-up he stands. The tactics screens do the dragging and the swap.
/// </summary>
public class DragDropElement : MonoBehaviour
{
	/// <summary>
	/// The slot the shirt belongs to, kept while it is dragged so it can be put back on release.
	/// </summary>
	[System.NonSerialized]
	public GameObject parentGameObject;

	public int playerID;

	/// <summary>
	/// Position in the line-up: 0-10 on the pitch, 11 and up on the bench, -1 in the squad list.
	/// </summary>
	public int lineupIndex = -1;

	/// <summary>
	/// Set when the player in this slot changed, so the next draw refreshes the shirt.
	/// </summary>
	public bool swapped;

	public bool subbedOff;
}
