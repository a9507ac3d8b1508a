/*
 * Builds the answer list of a question message and handles picking one. DrawAnswers clones one
 * MessageResponseRow per question under each content child, wires the MessageRespButton child to
 * submit, hides the parent's text objects, then calls loadData, which fills the rows and clicks
 * the first. The opening flag makes that first click clear every row and keep submit disabled.
 * Later clicks select exactly one row and enable submit. Submitting sends the chosen answer
 * through RandomEvent.AnswerQuestion and closes the modal.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class MessagePanel : MonoBehaviour {
	/// <summary>
	/// Shared by DrawAnswers, loadData, getAnswer and buttonClicked; rows are added here and never
	/// removed in this class.
	/// </summary>
	private List<MessageResponseRow> rows = new List<MessageResponseRow>();

	GameObject messageRespButton;
	List<QuestionDetails> details;

	/// <summary>
	/// While true, the next buttonClicked clears all rows instead of selecting one; it starts true
	/// so the automatic first click shows no choice.
	/// </summary>
	bool opening = true;

	public void DrawAnswers(List<QuestionDetails> questions)
	{
		Button[] buttons = gameObject.GetComponentsInChildren<Button>();

		foreach (Transform child in gameObject.transform)
		{
			// Find a hook in
			if (child.gameObject.name == "MessageRespButton")
			{
				child.gameObject.GetComponent<Button>().interactable = false;

				// Submit sends the selected row's answer, with its id i converted to a string and
				// its msgType parsed to an integer.
				child.gameObject.GetComponent<Button>().onClick.AddListener(delegate {


					foreach (MessageResponseRow r in rows)
					{
						getAnswer();
					}
					QuestionDetails qd = getAnswer();
					if (qd != null)
					{
						RandomEvent.AnswerQuestion(qd.i.ToString(), qd.msgID, Convert.ToInt32(qd.msgType), qd.qType);
						ModalController.Instance().CloseModal();
					}


				});
				continue;
			}

			for (int i = 0; i < questions.Count; i++)
			{
				int j = i;
				GameObject qClone = (GameObject)Instantiate(child.Find("MessageResponseRowPanel").gameObject);
				qClone.transform.parent = child;
				qClone.name = "Answer: " + i;
				qClone.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

				qClone.transform.Find("MessageResponse").GetComponent<Text>().text = questions[i].text;

				MessageResponseRow rr = qClone.GetComponent<MessageResponseRow>();
				rr.details = questions[i];
				rr.selected = false;
				rows.Add(rr);
				qClone.transform.Find("MessageResponse").GetComponent<Button>().onClick.AddListener(delegate {
					// Clicking the row that is already selected sets opening, so buttonClicked
					// clears every row and disables submit, toggling the choice off.
					if (rr.selected)
					{
						opening = true;
					}
					buttonClicked(rr);
				});
				qClone.SetActive(true);

			}

		}

		Transform p = gameObject.transform.parent;
		Transform textT = p.Find("Text");
		Transform textMq = p.Find("TextMediaQuestion");
		GameObject textGO = textT.gameObject;
		GameObject textMqGO = textMq.gameObject;
		textMqGO.SetActive(false);
		textGO.SetActive(false);
		if (rows != null)
		{
			loadData(questions);
		}

		foreach (MessageResponseRow row in rows)
		{
			print(row.selected);

		}

	}
	public void loadData(List<QuestionDetails> qd)
	{
		details = qd;
		int i = 0;

		foreach (MessageResponseRow row in rows)
		{
			if (i >= details.Count)
			{
				break;
			}
			row.setData(details[i]);
			i++;
		}
		// Runs the first click; while opening is still true this clears the rows. With no rows,
		// rows[0] throws.
		clickByIndex(0);
	}

	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Returns the last selected row's details; with none selected it falls back to the first row,
	/// and with no rows it returns null.
	/// </summary>
	public QuestionDetails getAnswer()
	{
		QuestionDetails details = null;
		foreach (MessageResponseRow row in rows)
		{
			if (row.selected)
			{
				details = row.details;
			}
		}
		if (details == null && rows.Count > 0)
		{
			details = rows[0].details;
		}
		return details;
	}

	public void clickByIndex(int index)
	{
		MessageResponseRow rr = rows[index];
		buttonClicked(rr);
	}
	public void buttonClicked(MessageResponseRow button)
	{
		foreach(MessageResponseRow row in rows)
		{
			if (!opening)
			{
				if (row == button)
				{
					
					row.setSelected(true, false);
				}
				else
				{
					row.setSelected (false, false);
				}

				gameObject.transform.Find("MessageRespButton").GetComponent<Button>().interactable = true;
			}
			else
			{
				row.setSelected(false, true);
				gameObject.transform.Find("MessageRespButton").GetComponent<Button>().interactable = false;
			}
		}
		opening = false;
	}
}
