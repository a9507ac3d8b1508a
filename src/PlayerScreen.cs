/*
 * Draws the single player screen. A PlayerCard is created under PlayerCardContainer the first time
 * and reused afterwards. DrawPlayer then writes the name and short position, tints the card with
 * the managed club's home colour, and draws the grouped attribute ratings.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerScreen : MonoBehaviour
{
	public static void DrawPlayerScreen(int playerID)
	{
		Game _game = Game.instance;
		GameObject _gameCanvas = UI.GetInstance().gameCanvas;
		GameObject playerScreenCanvas = _gameCanvas.transform.Find("playerScreen").gameObject;

		Transform temp = playerScreenCanvas.transform.Find("PlayerCardContainer").transform.Find("PlayerCard");
		// The card is created only once. Later calls find the existing child by name and just
		// redraw it.
		if (temp == null) {
			// The prefab comes from the Squad component's PlayerCard field on the player screen.
			GameObject playerCard = GameObject.Instantiate (playerScreenCanvas.transform.GetComponent<Squad>().PlayerCard);

			playerCard.transform.SetParent(playerScreenCanvas.transform.Find("PlayerCardContainer"));
			playerCard.transform.localScale = playerScreenCanvas.transform.Find("PlayerCardContainer").transform.localScale;
			playerCard.transform.localPosition = new Vector3 (0, 0, 0);
			// The rename matters because both this method and DrawPlayer find the card by the
			// exact name "PlayerCard".
			playerCard.name = "PlayerCard";

		}
		PlayerScreen.DrawPlayer(playerID);
	}

	static private void DrawPlayer(int playerID){
		Game _game = Game.instance;
		GameObject _gameCanvas = UI.GetInstance().gameCanvas;
		GameObject playerScreenCanvas = _gameCanvas.transform.Find("playerScreen").gameObject;
		GameObject playerCard = playerScreenCanvas.transform.Find("PlayerCardContainer").transform.Find("PlayerCard").gameObject;

		// The tint comes from the first managed club, not from the shown player's club.
		int clubID = _game.ManagedClub[0].ClubID;

		string primaryColour = _game.g_ClubData[clubID].HomeColour1;
		// A stored home colour of exactly "000000" is swapped for a fixed fallback hex string
		// before conversion.
		if (primaryColour == "000000")
			primaryColour = "5E4F4FFF";

		playerCard.transform.Find("PlayerName").GetComponent<Text>().text = Player.GetName(playerID, false);
		playerCard.transform.Find("PlayerPosAbr").GetComponent<Text>().text = Player.GetPosition(playerID, true).ToString();
        playerCard.GetComponent<Image>().color = Helpers.HexToColour(primaryColour);
		playerCard.GetComponent<PlayerCard>().DrawPlayerMiniAttributes(playerID);

	}

}
