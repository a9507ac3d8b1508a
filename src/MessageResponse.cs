/*
 * On Start, visits each direct child of this object and looks up its MessageResponseRow and Button
 * components into locals.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MessageResponse : MonoBehaviour
{
	private List<MessageResponseRow> messageResponseRows = new List<MessageResponseRow>();

	// Use this for initialization
	void Start () {

		Transform p = gameObject.transform;
		foreach (Transform child in p)
		{
			GameObject cc = child.gameObject;
			MessageResponseRow ccc = cc.GetComponent<MessageResponseRow>();
			Button childofchildbutton = cc.GetComponent<Button>();
		}

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
