/*
 * Builds the tech-tree view of one facility from its constant tree definition and keeps it in step
 * with upgrades. DrawTechTree maps the tree's branches in order onto the existing objects
 * "Branch1", "Branch2", …, and clones one row per tier and one cell per unlockable from hidden
 * template objects. SetupUnlockable copies each unlockable's data onto a FacilityUnlockable
 * component on its cell, then sets the level text, the greyed-out overlay, the connecting pipe and
 * the click handler. Clicking a cell opens the upgrade modal, and setupModal wires its upgrade
 * button. UpgradeFacility spends points, redraws the affected cells and rewires the modal.
 * DrawTechTree stores the facility ID and tree container, and every later method reads them, so it
 * must run first.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class FacilitiesTechTree : MonoBehaviour
{
    private GameObject screen;
    private GameObject treeContainer;
    /// <summary>
    /// Index into Constants.CONST_FACILITY_TECH_TREES, and also the facility ID passed to the
    /// Facilities queries.
    /// </summary>
    private int facilityID;

    public void DrawTechTree(GameObject screen, GameObject treeContainer, int facilityID)
    {
        this.screen = screen;
        this.treeContainer = treeContainer;
        this.facilityID = facilityID;

        // Get the tech tree
        FacilityTree facilityTree = Constants.CONST_FACILITY_TECH_TREES[facilityID];

        // Prepare templates
        GameObject tierHelper = treeContainer.transform.Find("TierHelper").gameObject;
        GameObject unlockableHelper = treeContainer.transform.Find("UnlockableHelper").gameObject;

        // Branches are matched to scene objects by position, so the first branch fills "Branch1".
        // The scene needs at least as many Branch objects as the tree has branches.
        int branchCount = 1;
        // Loop through each of its branches and draw it at the treecontainer
        foreach (FacilityBranch branch in facilityTree.Branches)
        {
            // Get the branch and its container
            GameObject branchObj = treeContainer.transform.Find("Branch" + branchCount).gameObject;
            GameObject container = branchObj.transform.Find("Container").gameObject;


            // Set the branch heading
            branchObj.transform.Find("HeadingText").GetComponent<Text>().text = Translation.GetText(branch.Name);
            branchObj.transform.Find("KeyName").GetComponent<Text>().text = branch.Name;

            // Check what is the highest fully unlocked tier for this FacilityBranch
            int highestFullyUnlockedFacilityTier = Facilities.GetHighestFullyUnlockedFacilityTier(facilityID, branch.Name);


            // Create the tiers based off unlockables
            int currentTier = 1;
            // A first row named "Tier 1" is always created before any unlockable is read.
            GameObject currentTierContainerObj = GameObject.Instantiate(tierHelper);
            currentTierContainerObj.transform.SetParent(container.transform);
            currentTierContainerObj.transform.localScale = tierHelper.transform.localScale;
            currentTierContainerObj.SetActive(true);
            currentTierContainerObj.name = "Tier " + currentTier;

            // Loop through each unlockable
            foreach (FacilityUnlockable unlockable in branch.Unlockables)
            {
                // When there is a new tier we create a row 
                if (unlockable.Tier != currentTier)
                {
                    currentTier = unlockable.Tier;
                    currentTierContainerObj = GameObject.Instantiate(tierHelper);
                    currentTierContainerObj.transform.SetParent(container.transform);
                    currentTierContainerObj.transform.localScale = tierHelper.transform.localScale;
                    currentTierContainerObj.SetActive(true);
                    currentTierContainerObj.name = "Tier " + currentTier;
                }

                // Every unlockable gets added to the last tier row..
                GameObject unlockableObj = CloneUnlockable(unlockableHelper, currentTierContainerObj);
                // The branch's highest fully unlocked tier decides which cells are greyed out and
                // whether the upgrade button is locked.
                SetupUnlockable(unlockableObj, currentTierContainerObj, unlockable, highestFullyUnlockedFacilityTier);
            }
            
            // Inncrement branch count
            branchCount++;
        }
    }

    private GameObject CloneUnlockable(GameObject helper, GameObject parent)
    {
        GameObject cloned = GameObject.Instantiate(helper);
        cloned.transform.SetParent(parent.transform);
        cloned.transform.localScale = helper.transform.localScale;
        return cloned;
    }

    /// <summary>
    /// Also used to refresh an existing cell: the component is reused when present, so calling this
    /// again overwrites the copied data instead of adding a second component.
    /// </summary>
    private GameObject SetupUnlockable(GameObject unlockable, GameObject parent, FacilityUnlockable item, int currentFacilityTier)
    {
        // First set the unlockavble object info
        unlockable.name = item.Name;
        unlockable.SetActive(true);

        FacilityUnlockable currentFacilityUnlockable = unlockable.GetComponent<FacilityUnlockable>();
        if (currentFacilityUnlockable == null)
        {
            currentFacilityUnlockable = unlockable.AddComponent<FacilityUnlockable>();
        }
        currentFacilityUnlockable.ID = item.ID;
        currentFacilityUnlockable.Name = item.Name;
        currentFacilityUnlockable.Description = item.Description;
        currentFacilityUnlockable.Tier = item.Tier;
        currentFacilityUnlockable.Cost = item.Cost;
        currentFacilityUnlockable.LevelsAvailable = item.LevelsAvailable;
        currentFacilityUnlockable.Benefits = item.Benefits;
        // The cell now carries its own data; the click handlers, the modal and
        // RedrawAllUnlockedUnlockables read it back from the GameObject.
        currentFacilityUnlockable.image = item.image;


        // Get the facility level
        int level = Facilities.GetFacilityLevel(item.ID);

        // Set the level text
        unlockable.transform.Find("LevelText").GetComponent<Text>().text = level + "/" + item.LevelsAvailable;

        // Set the image
        if (item.image != null)
        {
            unlockable.transform.Find("Image").GetComponent<Image>().sprite = item.image;
            // A cell is usable up to one tier above the highest fully unlocked one. Example: with
            // tier 2 fully unlocked, tiers 1 to 3 show normally and tier 4 is greyed out. Without
            // an image, the overlay is left as it was.
            if (item.Tier <= (currentFacilityTier + 1))
            {
                unlockable.transform.Find("greyedoutbox").gameObject.SetActive(false);
            }
            else
            {
                unlockable.transform.Find("greyedoutbox").gameObject.SetActive(true);
            }
        }

        // Draw connection pipe
        if (level > 0)
        {
            DrawUnlockableConnectingPipe(unlockable, item);
            unlockable.transform.Find("0border").gameObject.SetActive(false);
        }
        else
        {
            DrawUnlockableConnectingPipe(unlockable, item);
            unlockable.transform.Find("0border").gameObject.SetActive(true);
        }

        // Setup click handlers for modals etc..
        SetupClickHandlersForUnlockable(unlockable, currentFacilityTier);

        return unlockable;
    }

    public void SetupClickHandlersForUnlockable(GameObject unlockable, int currentFacilityTier)
    {
        FacilityUnlockable facilityUnlockable = unlockable.GetComponent<FacilityUnlockable>();
        Image button = unlockable.GetComponent<Image>();

        unlockable.GetComponent<Button>().onClick.RemoveAllListeners();
        unlockable.GetComponent<Button>().onClick.AddListener(delegate {
            ModalController.Instance().ShowFacilityUpgradeModal(unlockable);
            setupModal(unlockable, currentFacilityTier);
        });
    }

    /// <summary>
    /// The modal is located by path under "OverlayCanvas", using its clone name with "_Desktop"
    /// added on desktop, so this only works after ShowFacilityUpgradeModal has created it.
    /// </summary>
    public void setupModal(GameObject unlockable, int currentFacilityTier)
    {
        FacilityUnlockable facilityUnlockable = unlockable.GetComponent<FacilityUnlockable>();
        GameObject overlayCanvas = GameObject.Find("OverlayCanvas");
        string postFix = string.Empty;
        if (Game.isDesktop)
        {
            postFix = "_Desktop";
        }
        Image img = overlayCanvas.transform.Find("ModalPanel(Clone)/FacilityUpgradeModal" + postFix + "(Clone)/BottomPanel/UpgradeBtn").GetComponent<Image>();
        Button button =  overlayCanvas.transform.Find("ModalPanel(Clone)/FacilityUpgradeModal" + postFix + "(Clone)/BottomPanel/UpgradeBtn").GetComponent<Button>();

        button.onClick.RemoveAllListeners();
        
        // Locked means the unlockable is more than one tier above the highest fully unlocked tier.
        // Example: highest tier 1 and unlockable tier 3 gives 1 < 2, so the button is locked; tier
        // 2 would be upgradable.
        if (currentFacilityTier < (facilityUnlockable.Tier - 1))
        {
            button.onClick.AddListener(delegate
            {
                Helpers.ShowToast(Translation.GetText("facility-not-unlocked"));
            });
            
            img.color = Color.gray;
        }
        else if (Facilities.GetFacilityLevel(facilityUnlockable.ID) == facilityUnlockable.LevelsAvailable)
        {
            button.onClick.AddListener(delegate
            {
                Helpers.ShowToast(Translation.GetText("facility-fully-upgraded"));
            });

            img.color = Color.gray;
        }
        else
        {
            button.onClick.AddListener(delegate
            {
                UpgradeFacility(unlockable);
            });
            
            img.color = Helpers.HexToColour("4CB338FF");
        }
    }

    /// <summary>
    /// The club point balance is checked before anything changes; Facilities.UpgradeFacility
    /// applies the cost and the level increase.
    /// </summary>
    public void UpgradeFacility(GameObject unlockableGameObject)
    {
        FacilityUnlockable facilityUnlockable = unlockableGameObject.GetComponent<FacilityUnlockable>();

        // Check if can upgrade
        if (Game.instance.ClubPoints < facilityUnlockable.Cost)
        {
            Helpers.ShowToast(Translation.GetText("not-enough-club-points"));
            return;
        }
        else
        {
            // This call handles adjusting resources and facility upgrade count
            int levelUpgrade = Facilities.UpgradeFacility(facilityUnlockable.ID, facilityUnlockable.Cost);

            GameObject overlayCanvas = GameObject.Find("OverlayCanvas");
            string postFix = string.Empty;
            if (Game.isDesktop)
            {
                postFix = "_Desktop";
            }
            overlayCanvas.transform.Find("ModalPanel(Clone)/FacilityUpgradeModal" + postFix + "(Clone)/BottomPanel/particle").GetComponent<ParticleSystem>().Play();
            // The cell's own tier is passed as the current tier here and again in the setupModal
            // call below, so neither the greyed-out check nor the locked check can fail for this
            // cell after an upgrade.
            SetupUnlockable(unlockableGameObject, unlockableGameObject.transform.parent.gameObject, facilityUnlockable, facilityUnlockable.Tier);
             
            ModalController.Instance().RefreshFacilityUpgradeModal(facilityUnlockable.ID, null);

            // With false, only the row for the tier just above each branch's highest fully
            // unlocked tier is refreshed, which is the row that an upgrade can newly unlock.
            RedrawAllUnlockedUnlockables(false);
            
            setupModal(unlockableGameObject, facilityUnlockable.Tier);
            UI.GetInstance().UpdateTopBar();

            // The PlayerPrefs flag limits the analytics event to the first spend recorded in
            // preferences.
            if (!PlayerPrefs.HasKey("prefanalyticsspentclubpoints"))
            {
                AppsFlyerPluginWrapper.TrackEvent("SpentClubPoints", "true");
                UnityEngine.Analytics.Analytics.CustomEvent("SpentClubPoints");
                PlayerPrefs.SetInt("prefanalyticsspentclubpoints", 1);
            }
        }
    }

    /// <summary>
    /// The branch name is read back from the hidden KeyName text that DrawTechTree wrote, since the
    /// Branch objects carry only a position number.
    /// </summary>
    public void RedrawAllUnlockedUnlockables(bool redrawAll = false)
    {
        // loop through each branch and get the highest facility tier unlocked..
        foreach (Transform child in treeContainer.transform)
        {
            // Only redraw branches currently
            if (child.name.StartsWith("Branch"))
            {
                // Get the keyname
                string keyName = child.Find("KeyName").GetComponent<Text>().text;

                int highestFullyUnlockedFacilityTier = Facilities.
                    GetHighestFullyUnlockedFacilityTier(facilityID, keyName);

                GameObject container = child.Find("Container").gameObject;
                foreach (Transform tierContainer in container.transform)
                {
                    // Rows are matched by a substring of their name, for example "2" for "Tier 2".
                    // With redrawAll set to true, every row is refreshed.
                    if (tierContainer.name.Contains((highestFullyUnlockedFacilityTier + 1).ToString()) || redrawAll)
                    {
                        foreach (Transform tier in tierContainer)
                        {
                            SetupUnlockable(tier.gameObject,
                                tierContainer.gameObject, tier.gameObject.GetComponent<FacilityUnlockable>(), highestFullyUnlockedFacilityTier);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The pipe object is located by branch position, tier and the unlockable's index among its
    /// tier siblings. Example: second branch, tier 2, index 0 gives
    /// "Branch2/techtreefill/fillTier2Index0". A missing pipe is skipped, and an existing pipe is
    /// shown only once the level is above 0.
    /// </summary>
    public void DrawUnlockableConnectingPipe(GameObject unlockable, FacilityUnlockable item)
    {
        // Get the current facility level..
        int currentLevel = Facilities.GetFacilityLevel(item.ID);

        FacilityTree facilityTree = Constants.CONST_FACILITY_TECH_TREES[facilityID];

        // Find branch
        string branch = Facilities.GetFacilityBranch(item.ID, facilityTree);
        int tier = item.Tier;
        int index = Facilities.GetUnlockableTierSiblingIndex(item.ID, facilityID, branch, tier);

        // Loop through each index, then display it..
        for (int i = 0; i < facilityTree.Branches.Count(); i++)
        {
            if (facilityTree.Branches[i].Name == branch)
            {
                int displayIndex = (i + 1);
                Transform pipeChild = treeContainer.transform.Find("Branch" + displayIndex + "/techtreefill/fillTier" + tier + "Index" + index);
                if (pipeChild != null)
                {
                    pipeChild.gameObject.SetActive(currentLevel > 0 ? true : false);
                }
                break;
            }
        }
    }
}
