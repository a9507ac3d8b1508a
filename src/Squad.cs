/*
 * Drives the squad screen for either the managed club (screen 9) or another club (screen 27). One
 * of the two Init methods must run first, since it sets squadScreen and builds the SquadList that
 * every later call uses. InitSquadScreen then wires the sort dropdown and tab buttons straight to
 * that list. DrawSquad stores the club, translates, and clears the list and sort, then has
 * SquadList draw the players. The managed variant does this at once; the unmanaged one leaves it
 * to the caller.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Squad : MonoBehaviour
{
    public GameObject PlayerCard;

    private GameObject squadScreen;

    private bool isOwnSquad;
    private static GameObject SelectedRow;

    private int clubID;
    private Dictionary<int, bool> firstTeamPlayers;
    private int selectedPlayerID;
    private string selectedPhotoFileName;
    private bool drawPlayerImage = false;

    private GameObject overlayCanvas;

    private SquadList squadList;

    void Update()
    {
    }

    public void InitManagedSquadScreen()
    {
        isOwnSquad = true;
        squadScreen = UI.screens[9];
        overlayCanvas = GameObject.Find("OverlayCanvas");

        InitSquadScreen();
        DrawSquad(Game.instance.ManagedClub[0].ClubID);
    }

    public void InitUnmanagedSquadScreen()
    {
        isOwnSquad = false;
        squadScreen = UI.screens[27];
        overlayCanvas = GameObject.Find("OverlayCanvas");

        InitSquadScreen();
    }

    public void InitSquadScreen()
    {
      
        GameObject scrollView = squadScreen.transform.Find("SquadContainer/ScrollView/SquadPanel").gameObject;
        if (isOwnSquad)
        {
            // The number passed matches the screen index chosen in the Init methods.
            squadList = new SquadList(squadScreen, scrollView, 9);
        }
        else
        {
            squadList = new SquadList(squadScreen, scrollView, 27);
        }

        GameObject squadButtons = squadScreen.transform.Find("SquadButtons").gameObject;
        GameObject squadContainer = squadScreen.transform.Find("SquadContainer").gameObject;
        GameObject sortDropdownParent = squadScreen.transform.Find("Dropdown").gameObject;
        Dropdown sortDropdown = squadScreen.transform.Find("Dropdown").GetComponent<Dropdown>();
        squadList.PopulateSortOrderDropdown(sortDropdown);

        // AddListener appends, so each further call to InitSquadScreen adds another copy of these
        // handlers, and all of them fire on one click.
        sortDropdown.onValueChanged.AddListener(delegate {
            // The selected dropdown index is handed to SquadList as the sort order, e.g. entry 2
            // calls ShowPlayerInfo(2).
            squadList.ShowPlayerInfo(sortDropdown.value);
        });

        squadButtons.transform.Find("FirstTeamButton").GetComponent<Button>().onClick.AddListener(delegate {
            squadList.SquadShowFirstTeam();
        });

        squadButtons.transform.Find("ReserveTeamButton").GetComponent<Button>().onClick.AddListener(delegate {
            squadList.SquadShowReserveTeam();
        });

        squadButtons.transform.Find("LoanedOutButton").GetComponent<Button>().onClick.AddListener(delegate {
            squadList.SquadShowOnLoan();
        });

        squadContainer.transform.Find("PlayerStatslHeader/Yellow").GetComponent<Text>().text = Translation.GetText("player-yellow-cards");
        squadContainer.transform.Find("PlayerStatslHeader/Red").GetComponent<Text>().text = Translation.GetText("player-red-cards");
    }

    public void ResetSquadScreen()
    {
        ResetSquadScreen(null);
    }

    public void ResetSquadScreen(SquadScreenStackOpts opts)
    {
        GameObject scrollViewport = squadScreen.transform.Find("SquadContainer/ScrollView").gameObject;
        GameObject contentPanel = scrollViewport.transform.Find("SquadPanel").gameObject;
        Dropdown sortDropdown = squadScreen.transform.Find("Dropdown").GetComponent<Dropdown>();
        ScrollRect scroll = scrollViewport.GetComponent<ScrollRect>();

        squadList.ClearSquadList();

        // If the dropdown was on another entry, setting it to 0 fires the listener added in
        // InitSquadScreen, so ShowPlayerInfo(0) runs on the just-cleared list.
        sortDropdown.value = 0;
    }

    public void DrawSquad(int clubID)
    {
        this.clubID = clubID;
        // Translates the GameObject this component sits on, not squadScreen.
        Translation.TranslateSquadScreen(gameObject);
        ResetSquadScreen();

        squadList.DrawSquad(clubID);
    }

    public void setSquadTab(string tabName)
    {

        GameObject squadButtons = squadScreen.transform.Find("SquadButtons").gameObject;
        // Case labels match the tab button names; any other name changes neither the tab nor the
        // list.
        switch(tabName)
        {
            case "FirstTeamButton":
                // Tab indices 0, 1 and 2 follow the button order: first team, reserve, loaned out.
                squadButtons.GetComponent<TabsBlue>().TabSelectedIndex(0);
                squadList.SquadShowFirstTeam();
                break;
            case "ReserveTeamButton":
                squadButtons.GetComponent<TabsBlue>().TabSelectedIndex(1);
               
                squadList.SquadShowReserveTeam();
                break;
            case "LoanedOutButton":
                squadButtons.GetComponent<TabsBlue>().TabSelectedIndex(2);
                squadList.SquadShowOnLoan();
                break;

        }
    }
}
