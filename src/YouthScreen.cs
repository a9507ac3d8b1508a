using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/** Contains all the methods relevant to the user interface of the Youth Screen.
 *  This screen contains a list of all promoted youth players
 *  but also the Technique Tree for the ACADEMY promotion path.
 */
public class YouthScreen : FacilitiesTechTree {

    public YouthScreen() {
    }

    public void drawYouthScreen() {
        Game game = Game.instance;
        GameObject gameCanvas = UI.GetInstance().gameCanvas;

        GameObject youthScreen = gameCanvas.transform.Find("youthScreen").gameObject;
        GameObject youthContainer = youthScreen.transform.Find("YouthContainer").gameObject;
        GameObject treeContainer = youthScreen.transform.Find("TreeContainer").gameObject;

        Translation.TranslateYouthScreen(gameObject);

        DrawTechTree(youthScreen, treeContainer, 1);

        youthScreen.transform.Find("ToggleButton").GetComponent<Button>().onClick.AddListener(
            () => { SwitchScreens(); }
        );

        GameObject playerCard = youthScreen.transform.Find("YouthContainer/YouthResults/ScrollView/Cards/PlayerCard").gameObject;
        playerCard.transform.Find("ReleaseBtn/Text").GetComponent<Text>().text = Translation.GetText("staff-release");
        playerCard.SetActive(false);

        youthScreen.transform.Find("YouthContainer/YouthResults/None/Text").GetComponent<Text>().text = Translation.GetText("None");

        SetToggleButtonText(youthScreen, youthContainer, treeContainer);

        if (Application.identifier == "com.jallevik.sm2018") {
            transform.Find("ToggleButton/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/clubpoint");
        }
    }

    /** Switches the UI screen between the Youth Player list and the Technique tree */
    public void SwitchScreens(int forceScreen = 0) {
        GameObject gameCanvas = UI.GetInstance().gameCanvas;
        GameObject youthScreen = gameCanvas.transform.Find("youthScreen").gameObject;
        GameObject youthContainer = youthScreen.transform.Find("YouthContainer").gameObject;
        GameObject treeContainer = youthScreen.transform.Find("TreeContainer").gameObject;

        // A forceScreen of 1 shows only the tree and 2 shows only the player list; 0 toggles both,
        // which assumes exactly one of them is active.
        if (forceScreen != 0) {
            youthContainer.SetActive(forceScreen == 2 ? true : false);
            treeContainer.SetActive(forceScreen == 1 ? true : false);
        }
        else {
            youthContainer.SetActive(!youthContainer.activeSelf);
            treeContainer.SetActive(!treeContainer.activeSelf);
        }

        SetToggleButtonText(youthScreen, youthContainer, treeContainer);

        // Opening the player list marks every youth player as viewed and rebuilds the cards so
        // they match the academy's current list.
        if (youthContainer.activeSelf) {
            YouthAcademy.SetAllYouthPlayersViewed();
            YouthScreenRefresh();
        }
    }

    /** Sets the default text for the Toggle button */
    public static void SetToggleButtonText(GameObject youthScreen, GameObject youthContainer, GameObject treeContainer) {
        // The toggle button's image shows only while the player list is visible.
        youthScreen.transform.Find("ToggleButton/Image").gameObject.SetActive(youthContainer.activeSelf);

        // The button names the screen it switches to: "view-youth-players" while the tree is
        // shown, "assign-points" otherwise.
        youthScreen.transform.Find("ToggleButton/Text").GetComponent<Text>().text = treeContainer.activeSelf ? 
            Translation.GetText("view-youth-players") : 
            Translation.GetText("assign-points");
    }

    public void YouthScreenRefresh() {
        List<int> youthPlayersDisplayed = GetYouthPlayersDisplayed();
        AddMissingYouthPlayers(youthPlayersDisplayed);
        RemoveFormerYouthPlayers(youthPlayersDisplayed);
        UpdateVacancyAndCapacity();
    }

    public List<int> GetYouthPlayersDisplayed() {
        GameObject cardsContainer = transform.Find("YouthContainer/YouthResults/ScrollView/Cards").gameObject;
        List<int> youthPlayersDisplayed = new List<int>();

        foreach (Transform playerCard in cardsContainer.transform) {
            // The inactive "PlayerCard" object is the template for cloning and carries no player
            // id, so it is skipped; every other child must be named with an integer id or
            // int.Parse throws.
            if (playerCard.name != "PlayerCard")
                youthPlayersDisplayed.Add(int.Parse(playerCard.name));
        }

        return youthPlayersDisplayed;
    }

    /**
     *  Loops though the promotedYouthPlayers list from YouthAcademy
     *  and checks if the playerId exists in the given displayedYouthPlayers list.
     *  If not, calls the AddYouthPlayerCard() function passing the playerId to add it as
     *  a PlayerCard game object.
     */
    public void AddMissingYouthPlayers(List<int> displayedYouthPlayers) {
        List<int> promotedYouthPlayers = YouthAcademy.GetPromotedYouthPlayers();

        foreach (int playerId in promotedYouthPlayers) {
            // A card is added only for an id with no card yet, so running the refresh again adds
            // no duplicate card for a player already shown.
            if (displayedYouthPlayers.IndexOf(playerId) == -1) {   // Missing player!
                AddYouthPlayerCard(playerId);
            }
        }
    }

    /** Method to add and populate a PlayerCard object */
    public void AddYouthPlayerCard(int playerId) {
        GameObject cardsContainer = transform.Find("YouthContainer/YouthResults/ScrollView/Cards").gameObject;
        GameObject playerCard = cardsContainer.transform.Find("PlayerCard").gameObject;

        // Cloning the hidden template keeps the card layout in one place; the clone must be
        // activated because drawYouthScreen deactivates the template.
        GameObject cardClone = Instantiate<GameObject>(playerCard, cardsContainer.transform, false);
        cardClone.SetActive(true);
        // The card's name holds the player id, which GetYouthPlayersDisplayed parses and
        // RemoveYouthPlayerCard looks up, so the name must stay the plain integer string.
        cardClone.name = playerId.ToString();
        // New cards go first in the list, so the most recently added players appear at the top.
        cardClone.transform.SetSiblingIndex(0);

        // The clone copies the template's persistent listeners, so those are cleared before this
        // card gets its own click handler.
        cardClone.GetComponent<Button>().onClick.RemoveAllListeners();
        cardClone.GetComponent<Button>().onClick.AddListener(
            () => { UI.GetInstance().ShowPlayerPage(playerId); }
        );

        PlayerCard cardScript = cardClone.GetComponent<PlayerCard>();
        cardScript.GetPlayerImage(playerId);
        cardScript.FillPlayerDetails(playerId, Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);
        cardScript.InitAttributesPanel();
        cardScript.DrawPlayerMiniAttributes(playerId, false);

        cardClone.transform.Find("ReleaseBtn").GetComponent<Button>().onClick.AddListener(
            () => {
                // The release runs before the refresh so that the refresh reads the updated
                // promoted list and removes this card.
                Player.ReleasePlayer(playerId);
                YouthScreenRefresh();
            }
        );
    }

    /**
     *  Loops though the given displayedYouthPlayers list and checks if
     *  the playerId exists in the promotedYouthPlayers list from the YouthAcademy class
     *  If not, calls the RemoveYouthPlayerCard() function passing the playerID to destroy the
     *  gameObject with this id.
     */
    public void RemoveFormerYouthPlayers(List<int> displayedYouthPlayers) {
        List<int> promotedYouthPlayers = YouthAcademy.GetPromotedYouthPlayers();

        // Only ids read from existing card names are checked, so a card whose player is no longer
        // promoted is destroyed and the template is never touched.
        foreach (int playerId in displayedYouthPlayers) {
            if (promotedYouthPlayers.IndexOf(playerId) == -1) {   // Former player!
                RemoveYouthPlayerCard(playerId);
            }
        }
    }

    /** Method to remove a PlayerCard object */
    public void RemoveYouthPlayerCard(int playerId) {
        GameObject cardsContainer = transform.Find("YouthContainer/YouthResults/ScrollView/Cards").gameObject;
        Transform youthPlayerCard = cardsContainer.transform.Find(playerId.ToString());

        // Destroy is skipped when no card has that name.
        if (youthPlayerCard != null) {
            Destroy(youthPlayerCard.gameObject);
        }
    }

    public void UpdateVacancyAndCapacity() {
        int yaCapacity = YouthAcademy.GetInstance().GetYouthAcademyCapacity();
        List<int> promotedYouthPlayers = YouthAcademy.GetPromotedYouthPlayers();

        // The title shows the count against capacity, for example 3 promoted players and a
        // capacity of 5 give "(3/5)".
        transform.Find("YouthContainer/titlebox/Text").GetComponent<Text>().text = 
            Translation.GetText("youth-players") + " (" + promotedYouthPlayers.Count + "/" + yaCapacity + ")";

        // Exactly one of the list and the "None" note is active, depending on whether any player
        // is promoted.
        transform.Find("YouthContainer/YouthResults/ScrollView").gameObject.SetActive(promotedYouthPlayers.Count > 0);
        transform.Find("YouthContainer/YouthResults/None").gameObject.SetActive(promotedYouthPlayers.Count == 0);
    }

}   // Class
