/*
 * One answer row. It keeps its QuestionDetails and a selected flag, and MessagePanel recolours its
 * Image and child Text when it selects or clears the row.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageResponseRow : MonoBehaviour {
	private GameObject listPanelGO;
	public QuestionDetails details;

	public bool selected;
	private GameObject qPanel;
	private MessagePanel qPanelScript;

	void Start()
	{
		selected = false;
	}

	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Shows qd.text in the first child Text component found.
	/// </summary>
	public void setData(QuestionDetails qd)
	{
		
		details = qd;
		Text text = gameObject.GetComponentInChildren<Text>();
		text.text = details.text;
	}
	/// <summary>
	/// unselect overrides selected: it paints the neutral white and black look but still stores the
	/// given selected value. Otherwise a selected row turns green at alpha 100 of 255 with white
	/// text, and an unselected row turns grey with black text.
	/// </summary>
	public void setSelected(bool selected, bool unselect)
	{
		this.selected = selected;
		Image image = gameObject.GetComponent<Image>();
		Text text = gameObject.GetComponentInChildren<Text>();
		if (!unselect)
		{
			if (selected)
			{
				image.color = new Color32(0, 255, 30, 100);
				text.color = new Color32(255, 255, 255, 255);
			}
			else
			{
				image.color = new Color32(220, 220, 220, 100);
				text.color = new Color32(0, 0, 0, 255);
			}
		}
		else
		{
			image.color = new Color32(255, 255, 255, 255);
			text.color = new Color32(0, 0, 0, 255);
		}
	}
	public void clicked()
	{
		Debug.LogError("I got clicked");
		qPanelScript.buttonClicked(this);
	}

	public bool getSelected()
	{
		if (selected) return true;
		return false;
	}

}
