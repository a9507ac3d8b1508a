/*
 * Drives the 3D stadium on the stadium screen. It slowly tilts and spins the pitch model it
 * creates, and it runs a picker modal that previews one stand or corner at a higher level, with
 * cost, capacity and build time. Callers open the picker with ShowStadiumPartPickerModal, which
 * sets the allowed level range and then calls ViewUpgradeLevel. That method fills the fields
 * ConfirmUpgrade reads, so it must run before the build button is pressed. ConfirmUpgrade pays for
 * the upgrade, records it through Stadium.UpgradePiece and redraws the model through
 * StadiumGenerator; another club's stadium is redrawn in the Update after RequestStadiumRedraw.
 */
using UnityEngine;
using UnityEngine.UI;

public class StadiumBuilderModel : MonoBehaviour
{
    private Vector3 intermediateAngle = new Vector3();
    private bool inputDisabled = false;

    /// <summary>
    /// These hold the angular velocities Mathf.SmoothDampAngle uses in Update; they must persist
    /// between frames, or the smoothing would restart every frame.
    /// </summary>
    private float intermediateX;
    private float intermediateZ;
    /// <summary>
    /// Degrees per second added to the model's z angle while it idles outside edit mode.
    /// </summary>
    private float rotationSpeed = 10.0f;

    /// <summary>
    /// Rate per second at which the preview phase t moves, so one sweep from -1 to 1 takes 2 / 0.3,
    /// about 6.7 seconds.
    /// </summary>
    private float previewSpeed = 0.3f;

    public GameObject pitchModelPrefab;
    private GameObject currentStadiumModel;

    /// <summary>
    /// These bound the levels the picker arrows allow, and ShowStadiumPartPickerModal recomputes
    /// both before any preview.
    /// </summary>
    private int MAX_UPGRADE_LEVEL = 8;
    private int MIN_UPGRADE_LEVEL = 8;
    /// <summary>
    /// The largest sideways offset and the largest yaw in degrees the preview stand reaches when t
    /// is at -1 or 1.
    /// </summary>
    private float previewPosMax = 60;
    private float previewRotMax = 20;

    private Text levelText;
    private Transform stadiumScaler;

    private int seatColour;

    /// <summary>
    /// selectionLevel, selectedPieceLoc, standCost and capacityDifference are set by the last
    /// ViewUpgradeLevel call and read by ConfirmUpgrade.
    /// </summary>
    private int selectionLevel;
    private int selectedPieceLoc;
    private double standCost;
    private int capacityDifference;

    private StadiumPiece selectedPiece;

    private bool selectionIsCorner;

    private Light pitchLight;
    /// <summary>
    /// The preview phase, kept between -1 and 1 and moved back and forth by Update; rotateLeft says
    /// whether it is currently rising.
    /// </summary>
    private float t;
    private bool rotateLeft;

    /// <summary>
    /// Set by RequestStadiumRedraw and cleared in the next Update, so several requests in one frame
    /// cause only one regeneration.
    /// </summary>
    private bool redrawStadium = false;
    // Use this for initialization
    void Start()
    {
        // The modal is found by name under the parent, and its close and build buttons are wired
        // once here for every later opening.
        pickerModal = transform.parent.Find("UpgradeModal").gameObject;
        pickerModal.transform.Find("TopPanel/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            HideStadiumPartPickerModal();
        }
        );
        var botPanel = pickerModal.transform.Find("BottomPanel");
        var content = botPanel.Find("ScrollView/Content");
        botPanel.Find("BuildButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            ConfirmUpgrade();
        }
        );
        levelText = content.Find("LevelText").GetComponent<Text>();
        stadiumScaler = content.Find("StandScaler");
        // The pitch prefab becomes a child with its local transform kept, so Update's rotation of
        // this object carries the whole model.
        currentStadiumModel = Instantiate(pitchModelPrefab, transform, false);
        // The light is cached so the picker can switch it off while the modal is open.
        pitchLight = currentStadiumModel.GetComponentInChildren<Light>();

        // pickerModal is already set at this point, so hiding also resets the parent position and
        // turns the light on.
        HideStadiumPartPickerModal();
        currentStadiumModel.transform.localPosition += new Vector3(0, 0, 0);

        // When UnmanagedClubID is -1, the user's own stadium is built at once with forced
        // regeneration; otherwise the model waits for RequestStadiumRedraw.
        if (StadiumScreen.UnmanagedClubID == -1)
        {
            currentStadiumModel.GetComponentInChildren<StadiumGenerator>(true).GenerateStadium(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID, false, true);
        }
    }

    public void RequestStadiumRedraw()
    {
        redrawStadium = true;
    }

    public void GenerateOppStadium()
    {
        currentStadiumModel.GetComponentInChildren<StadiumGenerator>(true).GenerateStadium(StadiumScreen.UnmanagedClubID, false, true);
    }

    public bool inEditMode = false;

    // Update is called once per frame
    void Update()
    {
        if (redrawStadium)
        {
            // Only another club's stadium is regenerated here, but the flag is cleared either way.
            if (StadiumScreen.UnmanagedClubID != -1)
            {
                GenerateOppStadium();
            }
            redrawStadium = false;
        }
        if (!inputDisabled)
        {
            // While the picker is open, t sweeps back and forth, and the preview stand slides and
            // turns with it.
            if (pickerModalOpen)
            {
                if (rotateLeft)
                {
                    t += previewSpeed * Time.deltaTime;
                    // Clamping t to the end value and flipping direction makes it bounce between
                    // -1 and 1 instead of overshooting when a frame's step is large.
                    if (t > 1)
                    {
                        t = 1;
                        rotateLeft = !rotateLeft;
                    }
                }
                else
                {
                    t -= previewSpeed * Time.deltaTime;
                    if (t < -1)
                    {
                        t = -1;
                        rotateLeft = !rotateLeft;
                    }
                }
                // With t = 0.5 the stand sits 30 units to the side and is turned 10 degrees,
                // because offset and yaw move together.
                stadiumScaler.localPosition = new Vector3(previewPosMax * t, stadiumScaler.localPosition.y, stadiumScaler.localPosition.z);
                stadiumScaler.localEulerAngles = new Vector3(stadiumScaler.localEulerAngles.x, previewRotMax * t * 1, stadiumScaler.localEulerAngles.z);
            }
        }

        float newAngleX = 0;
        float newAngleZ = 0;

        // Outside edit mode the model tilts to 45 degrees on x and keeps turning on z; edit mode
        // eases both angles back to 0.
        float xTargetRot = 45;

        if (inEditMode)
        {
            xTargetRot = 0;
        }
        // SmoothDampAngle with a 0.2 second smoothing time eases the angle and handles the wrap at
        // 360 degrees, and intermediateX carries its velocity to the next frame.
        newAngleX = Mathf.SmoothDampAngle(transform.eulerAngles.x, xTargetRot, ref intermediateX, 0.2f);

        // The target is always a little ahead of the current z angle, so the model keeps turning
        // at about rotationSpeed degrees per second instead of settling.
        float zTargetRot = transform.eulerAngles.z + rotationSpeed * Time.deltaTime;
        if (inEditMode)
        {
            zTargetRot = 0;
        }
        newAngleZ = Mathf.SmoothDampAngle(transform.eulerAngles.z, zTargetRot, ref intermediateZ, 0.2f);

        Vector3 nextAngle = new Vector3(newAngleX, transform.eulerAngles.y, newAngleZ);
        transform.eulerAngles = nextAngle;

    }

    /// <summary>
    /// Get the ID by name, which is a value between 0-7
    /// </summary>
    private int GetPieceIDFromName(string name)
    {
        // Locations run clockwise from north, with stands on even IDs and corners on odd IDs; an
        // unknown name is logged and falls back to 0.
        switch (name)
        {
            case "StandN":
                return 0;
            case "CornerNE":
                return 1;
            case "StandE":
                return 2;
            case "CornerSE":
                return 3;
            case "StandS":
                return 4;
            case "CornerSW":
                return 5;
            case "StandW":
                return 6;
            case "CornerNW":
                return 7;
            default:
                print("Invalid stadium piece selected. With name: " + name);
                return 0;
        }
    }

    /// <summary>
    /// Get the name from the ID, which is a value between 0-7
    /// </summary>
    private string GetPieceIDFromName(int ID)
    {
        // The reverse of the mapping above; an ID outside 0 to 7 is logged and falls back to
        // StandN.
        switch (ID)
        {
            case 0:
                return "StandN";
            case 1:
                return "CornerNE";
            case 2:
                return "StandE";
            case 3:
                return "CornerSE";
            case 4:
                return "StandS";
            case 5:
                return "CornerSW";
            case 6:
                return "StandW";
            case 7:
                return "CornerNW";
            default:
                print("Invalid stadium piece selected. With ID: " + ID);
                return "StandN";
        }
    }

    #region PickerModal

    /// <summary>
    /// While pickerModalOpen is true, Update sways the preview stand.
    /// </summary>
    private GameObject pickerModal;
    private bool pickerModalOpen = false;
    public void ShowStadiumPartPickerModal(StadiumPiece piece)
    {
        // Moves the parent to local z 500 while the modal is open, and HideStadiumPartPickerModal
        // puts it back at 0.
        transform.parent.localPosition = new Vector3(transform.parent.localPosition.x, transform.parent.localPosition.y, 500);
        pitchLight.enabled = false;
        // Odd locations are corners, which matches the ID layout used by the name mapping.
        selectionIsCorner = piece.pieceLocation % 2 == 0 ? false : true;
        // An unbuilt corner takes the level of its lower neighbouring stand. StadiumPiece is a
        // class, so this changes the caller's object itself.
        if (selectionIsCorner && piece.pieceLevel == 0)
        {
            piece.pieceLevel = GetLowestAdjacentStandLevel(piece.pieceLocation);
        }

        selectionLevel = piece.pieceLevel;
        selectedPieceLoc = piece.pieceLocation;
        selectedPiece = piece;
        MIN_UPGRADE_LEVEL = piece.pieceLevel;
        // A corner may not rise above its lower neighbouring stand, while a stand may go up to
        // level 8.
        if (selectionIsCorner)
        {
            MAX_UPGRADE_LEVEL = GetLowestAdjacentStandLevel(piece.pieceLocation);
        }
        else
        {
            MAX_UPGRADE_LEVEL = 8;
        }
        // The range is then capped at one step above the current level. A stand at 3 gives MIN 3
        // and MAX 8, capped to 4; a corner at 2 with neighbours at 2 and 5 gives MAX 2, so nothing
        // higher is offered.
        if (MAX_UPGRADE_LEVEL > MIN_UPGRADE_LEVEL + 1)
        {
            MAX_UPGRADE_LEVEL = MIN_UPGRADE_LEVEL + 1;
        }

        ViewUpgradeLevel(selectionLevel);
        
        pickerModalOpen = true;
        pickerModal.SetActive(true);
    }

    public void HideStadiumPartPickerModal()
    {
        // Guards against a call before Start has found the modal, while pickerModalOpen is cleared
        // in every case.
        if (pickerModal != null)
        {
            transform.parent.localPosition = new Vector3(transform.parent.localPosition.x, transform.parent.localPosition.y, 0);
            pickerModal.SetActive(false);
            pitchLight.enabled = true;
        }
        pickerModalOpen = false;
    }

    public void ViewUpgradeLevel(int newLevel)
    {
        newLevel = MAX_UPGRADE_LEVEL;
        if (newLevel <= MAX_UPGRADE_LEVEL)
        {
            // The old preview models are destroyed first; Unity removes them at the end of the
            // frame, after the new model has been added.
            Transform standHolder = stadiumScaler.transform.Find("StandHolder");
            for (int i = 0; i < standHolder.childCount; i++)
            {
                Destroy(standHolder.GetChild(i).gameObject);
            }
            levelText.text = Translation.GetText("facilities-level") + " " + newLevel;
            selectionLevel = newLevel;
            // At level 0 the holder stays empty, and only the text and the panels below are
            // updated.
            if (newLevel > 0)
            {
                string standPrefabType = string.Empty;
                if (selectionIsCorner)
                {
                    standPrefabType = "CornerLevel";
                    // A corner at level 1 has no model of its own, so newLevel becomes 0 and
                    // nothing is drawn; the lowered value also feeds the arrows, the build button
                    // and the figures below.
                    if (newLevel == 1)
                    {
                        newLevel = 0;
                    }
                }
                else
                {
                    standPrefabType = "StandLevel";
                }

                if (newLevel > 0)
                {
                    // The prefab name is the type followed by the level, such as StandLevel3 or
                    // CornerLevel2, and it is loaded from a Resources folder.
                    GameObject standObj = Instantiate(Resources.Load<GameObject>(standPrefabType + newLevel), standHolder, false);
                    // The back wall is hidden in the preview when the prefab has one.
                    if (standObj.transform.Find("ConcreteBack") != null)
                    {
                        standObj.transform.Find("ConcreteBack").gameObject.SetActive(false);
                    }
                    if (selectionIsCorner)
                    {
                        // Corner models are turned -45 degrees on y, and stands reset the holder
                        // to 0 in case a corner was shown before.
                        standHolder.transform.localEulerAngles = new Vector3(0, -45, 0);
                    }
                    else
                    {
                        standHolder.transform.localEulerAngles = new Vector3(0, 0, 0);
                    }

                    // Each mesh gets the shared seat and crowd materials built by
                    // StadiumGenerator, so the preview uses the seat colour of the last generated
                    // stadium; the slot indices come from each StadiumPieceModel.
                    StadiumPieceModel[] piecemodels = standObj.GetComponentsInChildren<StadiumPieceModel>();
                    for (int i = 0; i < piecemodels.Length; i++)
                    {
                        Material[] materials = piecemodels[i].GetComponent<MeshRenderer>().sharedMaterials;
                        materials[piecemodels[i].seatsMaterialSlot] = StadiumGenerator.seatsMaterial;
                        materials[piecemodels[i].crowdMaterialSlot] = StadiumGenerator.crowdMaterial;
                        piecemodels[i].GetComponent<MeshRenderer>().sharedMaterials = materials;
                    }		
						
					// When roofType is 0, the roof is shown or hidden according to
					// Stadium.ShouldPieceHaveRoof for the user's stadium.
					if (selectedPiece.roofType == 0) {
						standObj.transform.Find ("Roof").gameObject.SetActive (Stadium.ShouldPieceHaveRoof (Stadium.yourStadium));
					}

                    // Only the stand at location 0 keeps its tunnel, as in
                    // StadiumGenerator.GeneratePiece.
                    if (!selectedPiece.isCorner && selectedPiece.pieceLocation > 0)
                    {
                        standObj.transform.Find("Tunnel").gameObject.SetActive(false);
                    }
                }
            }
        }

        pickerModal.transform.Find("TopPanel/Text").GetComponent<Text>().text = Translation.GetText("choose-upgrade");
        var botPanel = pickerModal.transform.Find("BottomPanel");
        var content = botPanel.Find("ScrollView/Content");
        // The right arrow is disabled once the next level would pass MAX_UPGRADE_LEVEL, and the
        // left arrow once the previous level would drop below MIN_UPGRADE_LEVEL.
        if (newLevel + 1 > MAX_UPGRADE_LEVEL)
        {
            content.Find("ArrowRight").GetComponent<Button>().interactable = false;
        }
        else
        {
            content.Find("ArrowRight").GetComponent<Button>().interactable = true;
        }
        if (newLevel - 1 < MIN_UPGRADE_LEVEL)
        {
            content.Find("ArrowLeft").GetComponent<Button>().interactable = false;
        }
        else
        {
            content.Find("ArrowLeft").GetComponent<Button>().interactable = true;
        }

        //only show the build button when the level differs from the current one
        if (newLevel == Stadium.yourStadium[selectedPieceLoc].pieceLevel)
        {
            if (botPanel.Find("BuildButton").gameObject.activeSelf)
            {
                botPanel.Find("BuildButton").gameObject.SetActive(false);
            }
        }
        else
        {
            if (!botPanel.Find("BuildButton").gameObject.activeSelf)
            {
                botPanel.Find("BuildButton").gameObject.SetActive(true);
            }
        }

        var leftPanel = botPanel.Find("InfoPanel/LeftPanel");
        // The figures compare the stored level in Stadium.yourStadium with the previewed one; when
        // they match, the panels show dashes and hide the arrows and differences.
        int oldLevel = Stadium.yourStadium[selectedPieceLoc].pieceLevel;
        double currUpkeep = Game.instance.ManagedClub[Game.instance.g_currUser].BalanceSheet[Game.instance.ManagedClub[Game.instance.g_currUser].CurrentBalanceSheet].GroundMaintenance;
        int yourStadiumID = Club.GetStadiumDataID(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);
        int curCapacity = StadiumData.GetSize(yourStadiumID);
        
        // The capacity change of this piece alone: its capacity at the previewed level minus its
        // capacity at the stored level, for this location.
        capacityDifference = StadiumStaticData.GetStadiumPieceCapacity(newLevel, selectedPieceLoc) - StadiumStaticData.GetStadiumPieceCapacity(oldLevel, selectedPieceLoc);

        int buildDays = StadiumStaticData.GetStadiumPieceBuildDays(selectionLevel, selectedPieceLoc);
        // buildDays / 7 is integer division done before the cast, so 60 days shows as 8 weeks.
        int buildWeeks = Mathf.RoundToInt((float)(buildDays / 7));
        System.DateTime completionDate = Game.instance.CurrentDate.AddDays(StadiumStaticData.GetStadiumPieceBuildDays(selectionLevel, selectedPieceLoc));

        // The cost grows with ticket price and added seats: a price of 30 and 1,000 extra seats
        // cost 30 × 25 × 1,000 = 750,000.
        standCost = Game.instance.ManagedClub[Game.instance.g_currUser].TicketPrice * 25 * capacityDifference;

        //keep it simple, just assume that these extra stands will be as busy at the game
        float newUpkeep = Game.instance.ManagedClub[Game.instance.g_currUser].TicketPrice * 20 * capacityDifference; ;

        //generic
        leftPanel.Find("UpkeepCost/Title").GetComponent<Text>().text = Translation.GetText("season-income");
        //current price

        if (oldLevel == newLevel)
        {
            leftPanel.Find("UpkeepCost/UpkeepTotal").GetComponent<Text>().color = Helpers.HexToColour("FFFFFFFF");
            leftPanel.Find("UpkeepCost/UpkeepTotal").GetComponent<Text>().text = "-";
            leftPanel.Find("UpkeepCost/UpkeepNew").GetComponent<CanvasGroup>().alpha = 0;
        }
        //new price
        else
        {
            leftPanel.Find("UpkeepCost/UpkeepTotal").GetComponent<Text>().color = Helpers.HexToColour("4EFF40FF");
            // Shows the estimated season income from the new seats; with the same price and seats
            // this is 30 × 20 × 1,000 = 600,000.
            leftPanel.Find("UpkeepCost/UpkeepTotal").GetComponent<Text>().text = Helpers.GetValueText(newUpkeep, true);
            leftPanel.Find("UpkeepCost/UpkeepNew").GetComponent<CanvasGroup>().alpha = 1;
        }

        leftPanel.Find("UpkeepCost/UpkeepNew").GetComponent<Text>().text = "-";

        //generic
        leftPanel.Find("TotalCapacity/Title").GetComponent<Text>().text = Translation.GetText("facilities-name-stadium-capacity");
        //current capacity
        leftPanel.Find("TotalCapacity/CapacityCurrent").GetComponent<Text>().text = string.Format("{0:#,###0}", curCapacity + capacityDifference);
        // The main capacity figure is always the current total plus the difference; when the level
        // changes, the old total appears in the difference slot behind the arrow.
        if (oldLevel == newLevel)
        {
            leftPanel.Find("TotalCapacity/CapacityCurrent").GetComponent<Text>().color = Helpers.HexToColour("FFFFFFFF");
            leftPanel.Find("TotalCapacity/CapacityDifference").GetComponent<CanvasGroup>().alpha = 0;
            leftPanel.Find("TotalCapacity/Arrow").GetComponent<CanvasGroup>().alpha = 0;
        }
        //new capacity
        else
        {
            leftPanel.Find("TotalCapacity/CapacityCurrent").GetComponent<Text>().color = Helpers.HexToColour("4EFF40FF");
            leftPanel.Find("TotalCapacity/CapacityDifference").GetComponent<CanvasGroup>().alpha = 1;
            leftPanel.Find("TotalCapacity/CapacityDifference").GetComponent<Text>().text = string.Format("{0:#,###0}", curCapacity);
            leftPanel.Find("TotalCapacity/Arrow").GetComponent<CanvasGroup>().alpha = 1;
        }
        
        //generic
        leftPanel.Find("PieceCapacity/Title").GetComponent<Text>().text = Translation.GetText("facilities-capacity");
        //current capacity
        leftPanel.Find("PieceCapacity/CapacityCurrent").GetComponent<Text>().text = string.Format("{0:#,###0}", StadiumStaticData.GetStadiumPieceCapacity(newLevel, selectedPieceLoc));
        if (oldLevel == newLevel)
        {
            leftPanel.Find("PieceCapacity/CapacityCurrent").GetComponent<Text>().color = Helpers.HexToColour("FFFFFFFF");
            leftPanel.Find("PieceCapacity/CapacityDifference").GetComponent<CanvasGroup>().alpha = 0;
            leftPanel.Find("PieceCapacity/Arrow").GetComponent<CanvasGroup>().alpha = 0;
        }
        //new capacity
        else
        {
            leftPanel.Find("PieceCapacity/CapacityCurrent").GetComponent<Text>().color = Helpers.HexToColour("4EFF40FF");
            leftPanel.Find("PieceCapacity/CapacityDifference").GetComponent<CanvasGroup>().alpha = 1;
            leftPanel.Find("PieceCapacity/CapacityDifference").GetComponent<Text>().text = string.Format("{0:#,###0}", StadiumStaticData.GetStadiumPieceCapacity(oldLevel, selectedPieceLoc));
            leftPanel.Find("PieceCapacity/Arrow").GetComponent<CanvasGroup>().alpha = 1;
        }

        //generic
        leftPanel.Find("BuildTime/Title").GetComponent<Text>().text = Translation.GetText("build-time");
        //current duration - none
        if (oldLevel == newLevel)
        {
            leftPanel.Find("BuildTime/BuildDuration").GetComponent<Text>().color = Helpers.HexToColour("FFFFFFFF");
            leftPanel.Find("BuildTime/BuildDuration").GetComponent<Text>().text = "-";
            leftPanel.Find("BuildTime/CompleteDate").GetComponent<CanvasGroup>().alpha = 0;
        }
        //new duration
        else
        {
            leftPanel.Find("BuildTime/BuildDuration").GetComponent<Text>().color = Helpers.HexToColour("4EFF40FF");
            leftPanel.Find("BuildTime/BuildDuration").GetComponent<Text>().text = buildWeeks + " " + Translation.GetText("weeks");
            leftPanel.Find("BuildTime/CompleteDate").GetComponent<CanvasGroup>().alpha = 1;
            leftPanel.Find("BuildTime/CompleteDate").GetComponent<Text>().text = Helpers.GetCurrentDateString(completionDate);
        }

        botPanel.Find("BuildButton/BuildText").GetComponent<Text>().text = Translation.GetText("build");
        // Shows standCost as computed above, which is the amount ConfirmUpgrade charges.
        botPanel.Find("BuildButton/BuildCost/CostText").GetComponent<Text>().text = Helpers.GetValueText(standCost, true);
        // For one application identifier, the cost icon is replaced with a different sprite.
        if (Application.identifier == "com.jallevik.sm2018")
        {
            botPanel.Find("BuildButton/BuildCost/CostCash").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/cash1");
        }
    }

    /// <summary>
    /// Returns the lower level of the two stands beside an odd corner ID, read from
    /// Stadium.yourStadium. Corner 3 compares locations 2 and 4, and corner 7 compares 6 and 0 in
    /// an 8-piece stadium. Even positive IDs return -2, and IDs of 0 or below return -1.
    /// </summary>
    public static int GetLowestAdjacentStandLevel(int cornerID)
    {
        //it's a corner
        if (cornerID > 0)
        {
            if (cornerID % 2 != 0)
            {
                int lowestLevel = Stadium.yourStadium[cornerID - 1].pieceLevel;
                // The last index has no next neighbour, so location 0 is compared instead.
                if (cornerID < Stadium.yourStadium.Length - 1)
                {
                    if (Stadium.yourStadium[cornerID + 1].pieceLevel < lowestLevel)
                    {
                        lowestLevel = Stadium.yourStadium[cornerID + 1].pieceLevel;
                    }
                }
                else
                {
                    {
                        if (Stadium.yourStadium[0].pieceLevel < lowestLevel)
                        {
                            lowestLevel = Stadium.yourStadium[0].pieceLevel;
                        }
                    }
                }
                return lowestLevel;
            }
            else
            {
                return -2;
            }

        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Relies on standCost, selectedPieceLoc, selectionLevel and capacityDifference left by the
    /// last ViewUpgradeLevel call.
    /// </summary>
    public void ConfirmUpgrade()
    {
        ManagedClub managedClub = Game.instance.ManagedClub[Game.instance.g_currUser];
        // The build goes ahead only when the balance covers the cost; otherwise the modal closes
        // and a prompt offers the shop.
        if (managedClub.Balance >= standCost)
        {
            // The cost is taken from the balance and also booked under OtherOutgoings on the
            // current balance sheet.
            managedClub.Balance -= standCost;
            managedClub.BalanceSheet[managedClub.CurrentBalanceSheet].OtherOutgoings += standCost;
            Stadium.UpgradePiece(selectedPieceLoc, selectionLevel);
            // Forced regeneration redraws the model from the updated pieces.
            currentStadiumModel.GetComponentInChildren<StadiumGenerator>(true).GenerateStadium(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID, false, true);
            HideStadiumPartPickerModal();
            // The finish date is the current game date plus the build days for this level and
            // location; together with the flag below, it marks a build as in progress.
            Game.instance.g_StadiumPieceConstructionFinish = Game.instance.CurrentDate.AddDays(StadiumStaticData.GetStadiumPieceBuildDays(selectionLevel, selectedPieceLoc));
            Game.instance.g_StadiumUpgradeInProgress = true;
            print("Due to finish this upgrade at: " + Game.instance.g_StadiumPieceConstructionFinish);
            transform.parent.GetComponent<StadiumBuilder>().SetupEditBoxes();
            transform.parent.GetComponent<StadiumBuilder>().ToggleConstructionPanel(true);

            // The seat change is stored on the game instance before the top bar is refreshed.
            Game.instance.g_BuildingSeats = capacityDifference;
            UI.GetInstance().UpdateTopBar();
            // The PlayerPrefs key makes the first-build analytics events fire only while the key
            // is absent, so they are sent once.
            if (!PlayerPrefs.HasKey("prefanalyticsrunstadiumbuilding")) {
                AppsFlyerPluginWrapper.TrackEvent ("RunStadiumBuilding", "true");
                UnityEngine.Analytics.Analytics.CustomEvent ("RunStadiumBuilding");
                PlayerPrefs.SetInt ("prefanalyticsrunstadiumbuilding", 1);
            }
            Game.SaveNextContinue = true;
        }
        else
        {
            HideStadiumPartPickerModal();
            // The confirm action switches to the shop's cash page and then closes all modals.
            ModalController.Instance().ShowConfirmModal(Translation.GetText("not-enough-cash"), Translation.GetText("youre-out-of-cash-message"), () =>
            {
                UI.GetInstance().ChangeScreen(Constants.SHOP_SCREEN, ShopScreen.ScreenTypes.Cash);
                ModalController.Instance().CloseAllModals();
            }, Translation.GetText("go-to-shop"));
        }
    }
    #endregion
}
