/*
 * Each time the page is enabled it sets the title and the labels of its three buttons from
 * translations and binds their clicks; nothing is drawn while Game.instance is null.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The community page: invite friends, the community data packs and rating the game.
/// </summary>
public class CommunityScreen : MonoBehaviour
{
	void OnEnable()
	{
		if (Game.instance == null)
		{
			return;
		}
		transform.Find("Title/Text").GetComponent<Text>().text = Translation.GetText("community-page-heading");
		Link("InviteBtn", "invite-friends", () => ShareController.ShareLink(Application.systemLanguage.ToString()));
		Link("DataPacksBtn", "community-data-packs", () => ModalController.Instance().ShowDataPackModal());
		Link("RateAppBtn", "rate-app", () => ModalController.Instance().ShowRateAppModal(true));
	}

	/// <summary>
	/// Old listeners are removed first, so repeated enables leave one action per button.
	/// </summary>
	void Link(string buttonName, string textKey, UnityEngine.Events.UnityAction action)
	{
		Button button = transform.Find(buttonName).GetComponent<Button>();
		button.transform.Find("Text").GetComponent<Text>().text = Translation.GetText(textKey);
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener(action);
	}
}
