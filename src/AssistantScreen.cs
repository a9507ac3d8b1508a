using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The assistant manager's page: his name and his view of the squad (the players fit to play).
/// </summary>
public class AssistantScreen : MonoBehaviour
{
	void OnEnable()
	{
		if (Game.instance == null || Game.instance.ManagedClub == null || Game.instance.ManagedClub.Length == 0)
		{
			return;
		}
		int clubID = Game.GetCurrentUserClubID();
		transform.Find("Title/Text").GetComponent<Text>().text = Translation.GetText("staff-type-assistantmanager");

		int available = 0, injured = 0;
		foreach (int playerID in ClubPlayer.GetPlayers(clubID))
		{
			if (Player.IsInjured(playerID, Game.instance.CurrentDate)) { injured++; } else { available++; }
		}
		transform.Find("Text").GetComponent<Text>().text = Translation.GetText("squad") + ": " + available + " / " + (available + injured);
	}
}
