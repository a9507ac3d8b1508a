/*
 * DrawClubTransfers sorts the history into the four lists by direction and by whether the move is
 * a loan, draws each into its container from a hidden row template and rebinds the top buttons.
 * shownList stays on the instance, so a redraw keeps the tab that was open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A club's completed moves from the transfer history, in four lists: transfers in and out and
/// loans in and out. The buttons along the top switch between the lists.
/// </summary>
public class ClubTransfersScreen : MonoBehaviour
{
	/// <summary>
	/// Parallel to buttons: index 0 is transfers in, 1 out, 2 loans in and 3 loans out; even
	/// indexes are incoming.
	/// </summary>
	static readonly string[] containers = { "TransfersInContainer", "TransfersOutContainer", "LoanInContainer", "LoanOutContainer" };
	static readonly string[] buttons = { "TransfersIn", "TransfersOut", "LoansIn", "LoansOut" };

	/// <summary>
	/// Starts at 0, so the first draw opens transfers in.
	/// </summary>
	int shownList;

	/// <summary>
	/// Draws the lists of a club; 0 means the managed club.
	/// </summary>
	public void DrawClubTransfers(int clubID)
	{
		if (clubID == 0)
		{
			clubID = Game.GetCurrentUserClubID();
		}

		Translation.TranslateClubTransfersScreen(gameObject);

		List<Transfer>[] lists = { new List<Transfer>(), new List<Transfer>(), new List<Transfer>(), new List<Transfer>() };
		// Moves with no date or no players are skipped as well; only the first entry of PlayersIn
		// is ever shown.
		foreach (Transfer transfer in Game.instance.g_transferhistory)
		{
			// -2 marks a move that is not shown; a loan's amount is -1
			if (transfer.Date == DateTime.MinValue || transfer.Amount == -2 || transfer.PlayersIn.Length == 0)
			{
				continue;
			}
			// Loans shift the list by 2: a loan to the club lands in lists[2] and a loan away in
			// lists[3]. A move with the club as both old and new lands in both lists.
			int loan = transfer.Amount == -1 ? 2 : 0;
			if (transfer.ClubIDNew == clubID) { lists[loan].Add(transfer); }
			if (transfer.ClubIDOld == clubID) { lists[loan + 1].Add(transfer); }
		}

		for (int i = 0; i < containers.Length; i++)
		{
			// newest first
			lists[i].Sort((a, b) => b.Date.CompareTo(a.Date));
			// Even indexes are incoming, so DrawList names the club the player came from rather
			// than the one he went to.
			DrawList(transform.Find(containers[i] + "/ScrollView/TransferPanel"), lists[i], i % 2 == 0);

			// Copied so each button's listener captures its own index instead of the loop counter.
			int list = i;
			Button button = transform.Find("ClubTransferButtons/" + buttons[i]).GetComponent<Button>();
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() => ShowList(list));
		}

		ShowList(shownList);
	}

	void ShowList(int list)
	{
		shownList = list;
		for (int i = 0; i < containers.Length; i++)
		{
			transform.Find(containers[i]).gameObject.SetActive(i == list);
		}
	}

	/// <summary>
	/// Rows are clones of PlayerInfo named "Transfer &lt;id&gt;"; old rows are found by that prefix
	/// and removed, while the template is kept hidden.
	/// </summary>
	void DrawList(Transform panel, List<Transfer> transfers, bool incoming)
	{
		GameObject rowTemplate = panel.Find("PlayerInfo").gameObject;
		rowTemplate.SetActive(false);
		foreach (Transform row in panel)
		{
			if (row.name.StartsWith("Transfer "))
			{
				Destroy(row.gameObject);
			}
		}
		panel.Find("NoPlayerInfo").gameObject.SetActive(transfers.Count == 0);

		foreach (Transfer transfer in transfers)
		{
			int playerID = transfer.PlayersIn[0];
			GameObject row = Instantiate(rowTemplate, panel, false);
			row.name = "Transfer " + playerID;
			row.SetActive(true);

			Transform content = row.transform.Find("PlayerContent");
			Color positionColour = Player.GetPositionColour(playerID);
			content.Find("Pos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(Player.GetPosition(playerID, true));
			content.Find("Pos").GetComponent<Text>().color = positionColour;
			content.Find("Nation").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(PlayerData.GetCountryDataID(playerID)));
			content.Find("PlayerName").GetComponent<Text>().text = Player.GetName(playerID, false);
			content.Find("ClubToFrom").GetComponent<Text>().text = Club.GetName(incoming ? transfer.ClubIDOld : transfer.ClubIDNew);
			content.Find("Age").GetComponent<Text>().text = Player.GetAge(playerID).ToString();
			// -1 marks a loan and -3 a free transfer; any other amount is shown as a fee.
			content.Find("Value").GetComponent<Text>().text = transfer.Amount == -1 ? Translation.GetText("loan")
				: transfer.Amount == -3 ? Translation.GetText("free-agent")
				: Helpers.GetValueText(transfer.Amount, true);

			row.GetComponent<Button>().onClick.AddListener(() => ModalController.Instance().ShowPlayerProfileModal(playerID));
		}
	}
}
