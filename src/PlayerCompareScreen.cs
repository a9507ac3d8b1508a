/*
 * Shows two players side by side on the compare screen. Each side gets a PlayerCard, and below
 * them is a list of stat rows with proportional bars. DrawPlayerCompareScreen first fills both
 * cards, then builds the rows. Each row Stat{i} holds rating i from the players' groupedAttrs
 * arrays and is shown or hidden per call. Every helper looks up the compare screen again through
 * the UI singleton's canvas instead of keeping a reference.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PlayerCompareScreen : MonoBehaviour
{
	void Start () {

	}

	void Update () {

	}

	/// <summary>
	/// Player ids are expected, not attribute objects. Cards are drawn before the bars, and each
	/// part fetches its own attribute data.
	/// </summary>
	public void DrawPlayerCompareScreen(int player1, int player2)
	{

		GameObject _gameCanvas = UI.GetInstance().gameCanvas;
		GameObject playerCompareCanvas = _gameCanvas.transform.Find("playerCompareScreen").gameObject;

		FillPlayerCards(player1, player2);

		DrawStatBars(player1, player2);
	}

	private void FillPlayerCards(int player1, int player2)
	{
		GameObject _gameCanvas = UI.GetInstance().gameCanvas;
		GameObject playerCompareCanvas = _gameCanvas.transform.Find("playerCompareScreen").gameObject;

		GameObject player1Trans = playerCompareCanvas.transform.Find("Player1").gameObject;
		GameObject player2Trans = playerCompareCanvas.transform.Find("Player2").gameObject;

		// Must run before DrawPlayerMiniAttributes on the same card, because that method writes
		// into the panels this call caches.
		player1Trans.GetComponent<PlayerCard>().InitAttributesPanel();
		player2Trans.GetComponent<PlayerCard>().InitAttributesPanel();

		// No club id is passed, so each card shows the player's current club and logo.
		player1Trans.GetComponent<PlayerCard>().FillPlayerDetails(player1);
		player1Trans.GetComponent<PlayerCard>().DrawPlayerMiniAttributes(player1);
		player1Trans.GetComponent<PlayerCard>().GetPlayerImage(player1);

		player2Trans.GetComponent<PlayerCard>().FillPlayerDetails(player2);
		player2Trans.GetComponent<PlayerCard>().DrawPlayerMiniAttributes(player2);
		player2Trans.GetComponent<PlayerCard>().GetPlayerImage(player2);
	}

	private void DrawStatBars(int playerID1, int playerID2)
	{
		GameObject _gameCanvas = UI.GetInstance().gameCanvas;
		GameObject playerCompareCanvas = _gameCanvas.transform.Find("playerCompareScreen").gameObject;

		// Uses the regular display attributes, the same set the cards show when showAttributes is
		// false.
		PlayerAttributes player1 = Attributes.GetAttributesForDisplay(playerID1);
		PlayerAttributes player2 = Attributes.GetAttributesForDisplay (playerID2);

		// Row titles follow player1's type only. When player2 is a keeper and player1 is not,
		// outfield titles are used.
		SetupStatTitles(player1.isKeeper);
		// Stat6 and Stat7 exist only for outfield players, so they are hidden when either player
		// is a keeper, and switched back on otherwise.
		if (player1.isKeeper || player2.isKeeper) {
			playerCompareCanvas.transform.Find("ComparisonContent/Stat" + 6).gameObject.SetActive(false);
			playerCompareCanvas.transform.Find("ComparisonContent/Stat" + 7).gameObject.SetActive(false);
		} else {
			playerCompareCanvas.transform.Find("ComparisonContent/Stat" + 6).gameObject.SetActive(true);
			playerCompareCanvas.transform.Find("ComparisonContent/Stat" + 7).gameObject.SetActive(true);
		}

		// The loop runs over player1's array length and reads player2 at the same index. Index i
		// drives row Stat{i}, so row order is the grouped-attribute order.
		for (int i = 0; i < player1.groupedAttrs.Length; i++) {
			// A value of -1 means the rating is hidden for that player. The row is then hidden for
			// both players; otherwise it is shown again below.
			if (player1.groupedAttrs[i] == -1 || player2.groupedAttrs[i] == -1) {
				playerCompareCanvas.transform.Find("ComparisonContent/Stat" + i).gameObject.SetActive(false);
				continue;
			}

			// A row with no StatBars child is neither shown, hidden nor updated here. It keeps
			// whatever state it had from the previous comparison.
			if (playerCompareCanvas.transform.Find("ComparisonContent/Stat" + i + "/StatBars") != null) {
				playerCompareCanvas.transform.Find("ComparisonContent/Stat" + i).gameObject.SetActive(true);
				updateStatsBarWidth(playerCompareCanvas.transform.Find("ComparisonContent/Stat" + i + "/StatBars").gameObject,
					player1.groupedAttrs[i],
					player2.groupedAttrs[i]);
				playerCompareCanvas.transform.Find("ComparisonContent/Stat" + i + "/P1StatVal").GetComponent<Text>().text = player1.groupedAttrs[i].ToString();
				playerCompareCanvas.transform.Find("ComparisonContent/Stat" + i + "/P2StatVal").GetComponent<Text>().text = player2.groupedAttrs[i].ToString();
			}
		}
	}

	private void SetupStatTitles(bool isKeeper){
		GameObject _gameCanvas = UI.GetInstance().gameCanvas;
		GameObject playerCompareCanvas = _gameCanvas.transform.Find("playerCompareScreen").gameObject;

		playerCompareCanvas.transform.Find("ComparisonContent/Stat0/StatName").GetComponent<Text>().text = Translation.GetText("defending");
		playerCompareCanvas.transform.Find("ComparisonContent/Stat1/StatName").GetComponent<Text>().text = Translation.GetText("attacking");

		if(isKeeper){
			playerCompareCanvas.transform.Find("ComparisonContent/Stat2/StatName").GetComponent<Text>().text = Translation.GetText("attr-shotStopping");
			playerCompareCanvas.transform.Find("ComparisonContent/Stat3/StatName").GetComponent<Text>().text = Translation.GetText("attr-passing");
			playerCompareCanvas.transform.Find("ComparisonContent/Stat4/StatName").GetComponent<Text>().text = Translation.GetText("attr-oneOnOnes");
			playerCompareCanvas.transform.Find("ComparisonContent/Stat5/StatName").GetComponent<Text>().text = Translation.GetText("attr-aerialAbility");
		} else {
			playerCompareCanvas.transform.Find("ComparisonContent/Stat2/StatName").GetComponent<Text>().text = Translation.GetText("attr-tackling");
			playerCompareCanvas.transform.Find("ComparisonContent/Stat3/StatName").GetComponent<Text>().text = Translation.GetText("shooting");
			playerCompareCanvas.transform.Find("ComparisonContent/Stat4/StatName").GetComponent<Text>().text = Translation.GetText("attr-passing");
			playerCompareCanvas.transform.Find("ComparisonContent/Stat5/StatName").GetComponent<Text>().text = Translation.GetText("attr-dribbling");
			playerCompareCanvas.transform.Find("ComparisonContent/Stat6/StatName").GetComponent<Text>().text = Translation.GetText("attr-strength");
			playerCompareCanvas.transform.Find("ComparisonContent/Stat7/StatName").GetComponent<Text>().text = Translation.GetText("attr-pace");
		}
	}

	/// <summary>
	/// Example with num1 = 80 and num2 = 60: perc = 20 / 80 × 100 = 25 and perc2 = 0.25 × 0.5 =
	/// 0.125. Since perc is not negative, the result is 0.5 − 0.125 = 0.375. Because this is float
	/// division, num1 = 0 gives infinity or NaN instead of throwing.
	/// </summary>
	private float GetPercentageDiff(float num1, float num2) {
		float perc = ((num1 - num2) / num1) * 100;
		float perc2 = (Math.Abs(perc / 100) * 0.5f);

		if (perc < 0) {
			perc2 = 0.5f + perc2;
		} else {
			perc2 = 0.5f - perc2;
		}
		return perc2;
	}

	/// <summary>
	/// The container width is split by each player's share of the combined value. For example, a
	/// width of 300 with values 60 and 40 gives bars of 300 × 0.6 − 5 = 175 and 300 × 0.4 − 5 =
	/// 115.
	/// </summary>
	private void updateStatsBarWidth(GameObject statBar, float player1Val, float player2Val)
	{
		RectTransform player1Bar = statBar.transform.Find("Player1").GetComponent<RectTransform>();
		RectTransform player2Bar = statBar.transform.Find("Player2").GetComponent<RectTransform>();

		float statBarTransWidth = statBar.GetComponent<RectTransform>().rect.width;

		// If either value is 0, both bars keep their previous widths. This also avoids a 0 / 0
		// share when both are zero.
		if (player1Val != 0 && player2Val != 0) {
			// Subtrack 5 so that bar doesn't go past edge of the container
			player1Bar.sizeDelta = new Vector2(statBarTransWidth * (player1Val / (player1Val + player2Val)) - 5, player1Bar.sizeDelta.y);
			player2Bar.sizeDelta = new Vector2(statBarTransWidth * (player2Val / (player1Val + player2Val)) - 5, player2Bar.sizeDelta.y);
		}

	}

}
