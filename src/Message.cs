/*
 * Data classes for inbox messages. Message holds type, parameters, flags, button and info-box
 * settings, and an optional QuestionDetails list that MessagePanel shows as answer rows.
 */
using System;
using System.Collections.Generic;

public class QuestionDetails
{
	public int i;
	public string text;
	public string msgID;
	/// <summary>
	/// Later passed through Convert.ToInt32, so it must hold an integer.
	/// </summary>
	public string msgType;
	public string qType;

}
public class Message 
{
	public DateTime Date;
	public int Type;
	public int SubType;
	public object[] Params;
	public bool Read;
	public bool DeleteWhenProcessed;
	public bool ResponseRequired;

	public string Text = string.Empty;
	public string FullText = string.Empty;
	public string ButtonText = string.Empty;
	public string ButtonCallback = string.Empty;
	public object[] ButtonCallbackParams = new object[] { };
	public string ButtonStyle = string.Empty;

	public int InfoBoxType;
	public int InfoBoxID1;
	public int InfoBoxID2;
	public bool SharePopup;


	public bool Important;
	public List<QuestionDetails> questions;
}
