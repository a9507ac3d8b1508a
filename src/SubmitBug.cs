/*
 * Bug report form: the submit button is enabled only when the report text has at least 50
 * characters, and pressing it posts the text, with the manager name and custid values read from
 * PlayerPrefs, to the server through AjaxRequest. The callback reads the success field of the JSON
 * reply and shows a translated success or failure toast.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using SimpleJSON;

public class SubmitBug : MonoBehaviour {

	Button submitButton;
	Text bugInput;

	void Start(){

		bugInput = GameObject.Find ("BugInput").GetComponent<Text>();
		submitButton = GameObject.Find ("SubmitBtn").GetComponent<Button>();

		submitButton.onClick.AddListener (()=>{
			submitBug(bugInput.text);
		});

	}
	
	// Update is called once per frame
	void Update () {

		if(bugInput.text.Length<50){
			submitButton.interactable = false;
		}
		else{
			submitButton.interactable = true;
		}
	}

	public static void submitBug(string report){

		AjaxRequest request = new AjaxRequest ();

		Dictionary<string,string> formData = new Dictionary<string, string>();
		formData.Add("action", "sendticket");
		formData.Add("text", report);
		formData.Add("managername", PlayerPrefs.GetString("playerusernamekey1234"));
		formData.Add("custid", PlayerPrefs.GetString ("prefservercid"));

		// The modal closes before the request is sent, so the outcome reaches the user only
		// through the toast.
		ModalController.Instance ().CloseModal ();

		request.Post(formData, submitBugCallback);

	}

	public static void submitBugCallback(WWW response){

		var json = JSON.Parse (response.text);

		bool success = System.Convert.ToBoolean ((string)json ["success"]);
		string msg = string.Empty;

		if (success) {
			msg = Translation.TemplateReplace(Translation.GetText("bug-report-success"), new Dictionary<string, string>{
				{"Bug Report", Translation.GetText("bug-report")}
				});
		} else {
			msg = Translation.TemplateReplace(Translation.GetText("bug-report-failure"), new Dictionary<string, string>{
				{"Bug Report", Translation.GetText("bug-report")}
				});
		}


		Helpers.ShowToast (msg);
	}
	
}
