/*
 * Drives a stadium screen with two panels, a stadium builder and a points tree, that are normally
 * shown one at a time. drawStadiumScreen sets up the managed club's screen and builds the tree
 * only on its first call. drawStadiumScreenUnmanaged opens a separate read-only screen for another
 * club and stores that club's ID in the shared static UnmanagedClubID. SwitchScreens flips or
 * forces which panel is visible, then calls SetToggleButtonText so the button follows the visible
 * panel.
 */
using ES2Internal;
using UnityEngine;
using UnityEngine.UI;

//This is the main control script for the stadiump screen

public class StadiumScreen : FacilitiesTechTree
{
    private bool techTreeDrawn = false;
    /// <summary>
    /// -1 means the managed club's screen is in use; any other value is the club shown on the
    /// unmanaged screen.
    /// </summary>
    public static int UnmanagedClubID = -1;

    public void drawStadiumScreen()
    {
        // Reset first so builder setup sees the managed club, not a club left over from an earlier
        // unmanaged view.
        UnmanagedClubID = -1;

        Game game = Game.instance;
        GameObject canvas = UI.GetInstance().gameCanvas;
        GameObject stadiumScreen = canvas.transform.Find("stadiumScreen").gameObject;
        GameObject tree = stadiumScreen.transform.Find("TreeContainer").gameObject;
        GameObject trainingOptions = tree.transform.Find("TrainingOptions").gameObject;

        // The tree is built once per instance; later calls only refresh listeners and texts.
        if (!techTreeDrawn)
        {
            DrawTechTree(stadiumScreen, tree, 0);
            techTreeDrawn = true;
        }

        //Screen toggle button
        stadiumScreen.transform.Find("ToggleButton").GetComponent<Button>().onClick.RemoveAllListeners();
        // Paired with the removal above, so repeated draws leave exactly one click handler.
        stadiumScreen.transform.Find("ToggleButton").GetComponent<Button>().onClick.AddListener(() => SwitchScreens());

        stadiumScreen.transform.Find("Stadiumbuilder").GetComponent<StadiumBuilder>().SetupStadiumInfo();

        //Set the text
        stadiumScreen.transform.Find("Stadiumbuilder/EditPanel/EditButton/EditButtonText").GetComponent<Text>().text = Translation.GetText("edit");

        SetToggleButtonText(stadiumScreen, tree);

        //SETUP FOR CHINESE SHOP
        if (Application.identifier == "com.jallevik.sm2018")
        {
            transform.Find("ToggleButton/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/clubpoint");
        }
    }

    public void drawStadiumScreenUnmanaged(int clubID)
    {
        UnmanagedClubID = clubID;
        // Forcing screen 2 shows the builder and hides the tree on the unmanaged screen.
        SwitchScreens(2, true);
        GameObject canvas = UI.GetInstance().gameCanvas;
        GameObject stadiumScreen = canvas.transform.Find("unmanagedStadiumScreen").gameObject;

        // Hiding the toggle and edit panel leaves no way to switch panels or edit this club's
        // stadium.
        stadiumScreen.transform.Find("ToggleButton").gameObject.SetActive(false);
        stadiumScreen.transform.Find("Stadiumbuilder/EditPanel").gameObject.SetActive(false);

        stadiumScreen.transform.Find("Stadiumbuilder").GetComponent<StadiumBuilder>().SetupStadiumInfo();
        stadiumScreen.transform.Find("Stadiumbuilder/PitchModelHolder").GetComponent<StadiumBuilderModel>().RequestStadiumRedraw();
    }

    public void SwitchScreens(int forceScreen = 0, bool unmanaged = false)
    {
        GameObject canvas = UI.GetInstance().gameCanvas;
        string stadiumScreenName = "stadiumScreen";

        if (unmanaged) { stadiumScreenName = "unmanagedStadiumScreen"; }

        GameObject stadiumScreen = canvas.transform.Find(stadiumScreenName).gameObject;
        GameObject stadiumBuilder = stadiumScreen.transform.Find("Stadiumbuilder").gameObject;
        GameObject tree = stadiumScreen.transform.Find("TreeContainer").gameObject;

        //Toggle screen state
        if (forceScreen != 0)
        {
            // forceScreen 1 shows only the tree and 2 only the builder; any other nonzero value
            // hides both.
            stadiumBuilder.SetActive(forceScreen == 2 ? true : false);
            tree.SetActive(forceScreen == 1 ? true : false);
        }
        else
        {
            // With forceScreen 0 each panel is inverted, which swaps them only if exactly one was
            // active.
            stadiumBuilder.SetActive(!stadiumBuilder.activeSelf);
            tree.SetActive(!tree.activeSelf);
        }

        SetToggleButtonText(stadiumScreen, tree);
    }

    public static void SetToggleButtonText(GameObject stadiumScreen, GameObject treeContainer)
    {
        GameObject stadiumBuilder = stadiumScreen.transform.Find("Stadiumbuilder").gameObject;
        GameObject tree = stadiumScreen.transform.Find("TreeContainer").gameObject;

        stadiumScreen.transform.Find("TreeContainer/Panel/Text").GetComponent<Text>().text = Translation.GetText("stadium");
        // The button image is shown only while the builder panel is active.
        stadiumScreen.transform.Find("ToggleButton/Image").gameObject.SetActive(stadiumBuilder.activeSelf);
        // The label names the other panel: with the tree visible it reads stadium-builder,
        // otherwise assign-points.
        stadiumScreen.transform.Find("ToggleButton/Text").GetComponent<Text>().text = treeContainer.activeSelf ? Translation.GetText("stadium-builder") : Translation.GetText("assign-points");
    }

}
