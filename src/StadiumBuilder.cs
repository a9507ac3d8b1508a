using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stadium builder panel of the stadium screens ("Stadiumbuilder"): the stadium's name and
/// capacity, the edit mode with one box per stadium piece that opens the upgrade picker of the
/// StadiumBuilderModel ("PitchModelHolder"), and the panel showing a build in progress.
/// </summary>
public class StadiumBuilder : MonoBehaviour
{
    static readonly string[] pieceNames = { "StandN", "CornerNE", "StandE", "CornerSE", "StandS", "CornerSW", "StandW", "CornerNW" };

    StadiumBuilderModel Model
    {
        get { return transform.Find("PitchModelHolder").GetComponent<StadiumBuilderModel>(); }
    }

    static bool IsManagedStadium
    {
        get { return StadiumScreen.UnmanagedClubID == -1; }
    }

    public void SetupStadiumInfo()
    {
        Game game = Game.instance;
        int clubID = IsManagedStadium ? game.ManagedClub[game.g_currUser].ClubID : StadiumScreen.UnmanagedClubID;
        int stadiumID = Club.GetStadiumDataID(clubID);
        transform.Find("StadiumInfo/Name").GetComponent<Text>().text = StadiumData.GetName(stadiumID);
        transform.Find("StadiumInfo/Capacity").GetComponent<Text>().text =
            Translation.GetText("facilities-name-stadium-capacity") + ": " + string.Format("{0:#,###0}", StadiumData.GetSize(stadiumID));
        ToggleConstructionPanel(IsManagedStadium && game.g_StadiumUpgradeInProgress);
        SetupEditBoxes();
    }

    /// <summary>
    /// One box per piece of the managed stadium. A stand can go up to level 8, a corner no higher
    /// than the lower stand beside it; nothing can be started while a build is in progress.
    /// </summary>
    public void SetupEditBoxes()
    {
        StadiumPiece[] stadium = Stadium.yourStadium;
        for (int location = 0; location < pieceNames.Length && location < stadium.Length; location++)
        {
            StadiumPiece piece = stadium[location];
            bool upgradable = piece.isCorner ? StadiumBuilderModel.GetLowestAdjacentStandLevel(location) > piece.pieceLevel : piece.pieceLevel < 8;
            Button box = transform.Find("EditBoxes/" + pieceNames[location]).GetComponent<Button>();
            box.interactable = IsManagedStadium && upgradable && !Game.instance.g_StadiumUpgradeInProgress;
            box.onClick.RemoveAllListeners();
            box.onClick.AddListener(() => Model.ShowStadiumPartPickerModal(piece));
        }
    }

    public void ToggleConstructionPanel(bool show)
    {
        GameObject panel = transform.Find("ConstructionPanel").gameObject;
        panel.SetActive(show);
        if (show)
        {
            panel.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("build-time") + ": "
                + Helpers.GetCurrentDateString(Game.instance.g_StadiumPieceConstructionFinish);
        }
    }

    /// <summary>
    /// Switches the model between its turning view and the flat edit view with the piece boxes.
    /// </summary>
    public void ToggleEditScreen()
    {
        StadiumBuilderModel model = Model;
        model.inEditMode = !model.inEditMode;
        if (!model.inEditMode)
        {
            model.HideStadiumPartPickerModal();
        }
        else
        {
            SetupEditBoxes();
        }
        transform.Find("EditBoxes").gameObject.SetActive(model.inEditMode);
        transform.Find("EditPanel/EditButton/EditButtonText").GetComponent<Text>().text = Translation.GetText(model.inEditMode ? "finish" : "edit");
    }

    /// <summary>
    /// The view starts out of edit mode; the Edit button is wired to ToggleEditScreen in the
    /// inspector.
    /// </summary>
    void Start()
    {
        transform.Find("EditBoxes").gameObject.SetActive(false);
    }
}
