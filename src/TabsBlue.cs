/*
 * Colours a list of tab objects: the selected tab's Image takes tabSelectedColour and every other
 * tab in the list takes unSelectedColour. Tabs can be picked by object or by index, while
 * SelectTab, UnselectTab and SetTabStatus recolour one tab without touching the others.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using DG.Tweening;

public class TabsBlue : MonoBehaviour {

	public Color tabSelectedColour;
	public Color unSelectedColour;
	public GameObject defaultTab;
	
	public List<GameObject> tabs = new List<GameObject>();

	public void TabSelected (GameObject tabPressed){
		for (int i = 0; i < tabs.Count; i++) {
			if(tabs[i]==tabPressed){
				tabs[i].GetComponent<Image>().color = tabSelectedColour;
			}
			else {
				tabs[i].GetComponent<Image>().color = unSelectedColour;
			}
		}			
	}

	public void TabSelectedIndex (int tabIndex){
		// An index outside the list throws before any tab is recoloured.
		GameObject tabPressed = tabs [tabIndex];
		for (int i = 0; i < tabs.Count; i++) {
			if(tabs[i]==tabPressed){
				tabs[i].GetComponent<Image>().color = tabSelectedColour;
			}
			else {
				tabs[i].GetComponent<Image>().color = unSelectedColour;
			}
		}			
	}

	public void SelectTab(GameObject tab){
		tab.GetComponent<Image>().color = tabSelectedColour;

	}

	public void UnselectTab(GameObject tab){

		tab.GetComponent<Image>().color = unSelectedColour;

	}

	public void SetTabStatus(GameObject tab, bool isSelected){
		if (isSelected) {
			SelectTab(tab);
		}
		else{
			UnselectTab(tab);
		}
	}
}
