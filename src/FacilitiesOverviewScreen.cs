/*
 * Fills the facilities overview panel from game state: the manager's level and speciality, club
 * points spent against the total cost of all facilities, the points balance, the shop and reset
 * buttons, the count badges and one summary card per facility. DrawFacilitiesOverviewScreen looks
 * up the panel under the game canvas and caches its container, so it must run before
 * PopulateFacilitiesOverviewScreen, which reads that container. PopulateFacilitiesOverviewScreen
 * then calls PopulateFacilityInfo once per facility card, and each card shows progress text, a
 * progress bar and a five-star rating. Every button first has its listeners cleared, so
 * repopulating never stacks handlers.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class FacilitiesOverviewScreen : MonoBehaviour
{
    /// <summary>
    /// Cached by DrawFacilitiesOverviewScreen and read by the populate methods; null until the draw
    /// has run once.
    /// </summary>
    private GameObject gameCanvas;
    private GameObject overviewScreen;
    private GameObject container;

    /// <summary>
    /// Sprites for full, half and empty rating stars, assigned in the inspector and placed by
    /// PopulateFacilityInfo.
    /// </summary>
    public Sprite goldStarImg;
    public Sprite halfGoldStarImg;
    public Sprite noStarImg;

    /// <summary>
    /// Translation runs after the panel is populated, so it works on texts that have already been
    /// set; the icon swap for the matching application identifier runs last and replaces both club
    /// point icons with a sprite loaded from Resources.
    /// </summary>
    public void DrawFacilitiesOverviewScreen()
    {
        gameCanvas = UI.GetInstance().gameCanvas;
        overviewScreen = gameCanvas.transform.Find("facilitiesOverviewScreen").gameObject;
        container = overviewScreen.transform.Find("Container").gameObject;

        PopulateFacilitiesOverviewScreen();
        Translation.TranslateFacilitiesScreen(gameObject);
        
        if(Application.identifier == "com.jallevik.sm2018")
        {
            container.transform.Find("ManagerHeading/Pointsavailable/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/clubpoint") as Sprite;
            container.transform.Find("ManagerHeading/Button/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/clubpoint") as Sprite;
        }
    }

    public void PopulateFacilitiesOverviewScreen()
    {
        // Update manager information
        Transform managerHeading = container.transform.Find("ManagerHeading").transform;
        managerHeading.Find("Managericon/Level/Text").GetComponent<Text>().text = Game.instance.ManagerLevel.ToString();
        managerHeading.Find("ManagerLevelText/Text").GetComponent<Text>().text = Game.instance.ManagerLevel.ToString();
        managerHeading.Find("ManagerSpeciality").GetComponent<Text>().text = Facilities.GetManagerSpeciality();

        // Update club points spent
        int facilityTotalCost = Facilities.GetFacilityTotalCost();
        // The bar's maximum is the total cost of all facilities, and the text shows spent and
        // total, for example "120 / 800".
        int clubPointsSpent = Facilities.GetClubPointsSpent();
        managerHeading.Find("Pointsspent/Progress").GetComponent<ProgressBar>().maxAmount = facilityTotalCost;
        managerHeading.Find("Pointsspent/Progress").GetComponent<ProgressBar>().currentAmount = clubPointsSpent;
        managerHeading.Find("Pointsspent/Progress/Pointstotal").GetComponent<Text>().text = clubPointsSpent + " / " + facilityTotalCost;

        // Update club points
        managerHeading.Find("Pointsavailable/Text").GetComponent<Text>().text = Game.instance.ClubPoints.ToString();
        
        // Update buy club points button
        managerHeading.Find("Button/Text").GetComponent<Text>().text = Translation.GetText("buy-club-points");
        // Clearing before adding keeps exactly one handler on the button, whatever the number of
        // repopulations.
        managerHeading.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
        managerHeading.Find("Button").GetComponent<Button>().onClick.AddListener(delegate {
            UI.GetInstance().ChangeScreen(8, ShopScreen.ScreenTypes.Points);
        });


        // Update reset club points button
        managerHeading.Find("ResetButton/Text").GetComponent<Text>().text = Translation.GetText("reset-club-points");
        // The displayed price of 500 is typed separately from the 500 checked and passed to the
        // modal below, so the three values must be changed together.
        managerHeading.Find("ResetButton/Text (1)").GetComponent<Text>().text = 500.ToString();
        managerHeading.Find("ResetButton").GetComponent<Button>().onClick.RemoveAllListeners();
        managerHeading.Find("ResetButton").GetComponent<Button>().onClick.AddListener(delegate {
            // The credit balance is checked when the button is clicked, not when the panel is
            // drawn; with enough credits the reset only happens after the purchase modal is
            // confirmed.
            if (Game.instance.SMCredits >= 500)
            {
                ModalController.Instance().ShowPurchaseConfrimModal(Translation.GetText("confirm"),
                    Translation.GetText("confirm-reset-facilities"), () =>
                    {
                        Shop.ResetFacilities();
                    }, 500, string.Empty);

            }
            else
            {
                // With too few credits, both builds offer a modal whose confirm action opens
                // screen 8 on its Credits tab and then closes every modal.
                if (Game.instance.IsChinaBuild)
                {
                    ModalController.Instance().ShowConfirmModal(Translation.GetText("not-enough-credits"),
                        Translation.GetText("not-enough-credits"), () =>
                        {
                            UI.GetInstance().ChangeScreen(8, ShopScreen.ScreenTypes.Credits);
                            ModalController.Instance().CloseAllModals();
                        }, Translation.GetText("go-to-shop"));
                }
                else
                {
                    ModalController.Instance().ShowConfirmModal(Translation.GetText("not-enough-credits"),
                        Translation.GetText("not-enough-credits"), () =>
                        {
                            UI.GetInstance().ChangeScreen(8, ShopScreen.ScreenTypes.Credits);
                            ModalController.Instance().CloseAllModals();
                        }, Translation.GetText("go-to-shop"));
                }
            }
        });
        
        // Update facility blobs
        UpdateFacilitiesBlobs();
        
        // Update training container
        Transform facilitiesContainer = container.transform.Find("FacilitiesContainer").transform;
        // Each card gets a facility ID for the Facilities queries and a screen ID that its buttons
        // open.
        PopulateFacilityInfo(2, facilitiesContainer.Find("TrainingContainer").gameObject, 13);
        
        // Update stadium container
        PopulateFacilityInfo(0, facilitiesContainer.Find("StadiumContainer").gameObject, 43);
        
        // Update scout container
        PopulateFacilityInfo(4, facilitiesContainer.Find("ScoutContainer").gameObject, 20);
        
        // Update youth academy container
        PopulateFacilityInfo(1, facilitiesContainer.Find("YouthContainer").gameObject, 41);
    }

    /// <summary>
    /// These paths are resolved from this component's own transform, not from the cached container,
    /// and a badge that is not found is skipped without error.
    /// </summary>
    public void UpdateFacilitiesBlobs()
    {
        // Training Blob
        Transform trainingBlobTransform = transform.Find("Container/FacilitiesContainer/TrainingContainer/TrainingBlob");
        if (trainingBlobTransform != null)
        {
            int numBlobs = Training.GetNumTraingingBlobs();
            UI.GetInstance().UpdateCountBlob(trainingBlobTransform.gameObject, numBlobs);
        }
        
        // Scouting Blob
        Transform scoutingBlobTransform = transform.Find("Container/FacilitiesContainer/ScoutContainer/ScoutBlob");
        if (scoutingBlobTransform != null)
        {
            int numBlobs = Scouting.GetNumScoutingBlobs();
            UI.GetInstance().UpdateCountBlob(scoutingBlobTransform.gameObject, numBlobs);
        }
        
        // Youth Academy blob
        Transform youthBlobTransform = transform.Find("Container/FacilitiesContainer/YouthContainer/YouthBlob");
        if (youthBlobTransform != null)
        {
            int numBlobs = YouthAcademy.GetNumUnviewedYouthPlayers();
            UI.GetInstance().UpdateCountBlob(youthBlobTransform.gameObject, numBlobs);
        }
    }
    
    /// <summary>
    /// The whole card acts as a button that opens the facility screen, and its inner "Button" opens
    /// the same screen with forceScreen set to 1. Progress appears both as text, for example "3 /
    /// 10", and as a bar.
    /// </summary>
    public void PopulateFacilityInfo(int facilityID, GameObject facilityContainer, int screenID)
    {
        // Get the facility levels and levels upgraded
        int levelsUpgraded = Facilities.GetFacilityLevelsUpgraded(facilityID);
        int totalLevelsAvailable = Facilities.GetFacilityTotalLevels(facilityID);
        
        // Here we setup button to open screen when container is clicked
        facilityContainer.GetComponent<Button>().onClick.RemoveAllListeners();
        facilityContainer.GetComponent<Button>().onClick.AddListener(delegate {
            UI.GetInstance().ChangeScreen(screenID);
        });
        
        // Here we set the button to change screen and go to the techtree..
        facilityContainer.transform.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
        facilityContainer.transform.Find("Button").GetComponent<Button>().onClick.AddListener(delegate {
            UI.GetInstance().ChangeScreen(screenID, new FacilityScreenStackOpts
            {
                forceScreen = 1
            });
        });
        
        // Then we setup the progress text
        facilityContainer.transform.Find("Pointstotal").GetComponent<Text>().text = levelsUpgraded + " / " + totalLevelsAvailable;
        
        // Then we setup the progress bar
        GameObject progressBar = facilityContainer.transform.Find("Progress").gameObject;
        progressBar.GetComponent<ProgressBar>().maxAmount = totalLevelsAvailable;
        progressBar.GetComponent<ProgressBar>().currentAmount = levelsUpgraded;
        
        // Draw the rating stars
        Color gold = Color.yellow;
        GameObject ratingParent = facilityContainer.transform.Find("Rating").gameObject;
        // The rating loop indexes imgs[0] to imgs[4], so the Rating object needs at least five
        // Image components.
        Image[] imgs = ratingParent.GetComponentsInChildren<Image>();


        // A finished facility gets five gold stars. This branch also covers a facility with zero
        // levels, since 0 equals 0, so the division below never runs with a zero total.
        if (levelsUpgraded == totalLevelsAvailable)
        {
            foreach (Image img in imgs)
            {
                img.sprite = goldStarImg;
            }
        }
        else
        {
            // Partial progress is scaled to at most 4.5 stars, so five full stars only appear on
            // completion. Example: 3 of 10 levels gives 1.35, plus 0.5 makes 1.85, which shows one
            // gold star, one half star and three empty stars; 9 of 10 gives 4.55, which shows four
            // gold stars and one half star.
            float stars = 4.5f * ((float)levelsUpgraded / totalLevelsAvailable);

            // Any progress at all adds half a star, so a single upgrade is always visible, while
            // zero levels shows five empty stars.
            if (levelsUpgraded > 0)
            {
                stars += 0.5f;
            }
                
            for (int i = 0; i < 5; i++)
            {
                if (stars >= i + 1)
                    imgs[i].sprite = goldStarImg;
                else if (stars >= i + 0.5)
                    imgs[i].sprite = halfGoldStarImg;
                else
                    imgs[i].sprite = noStarImg;
            }
        }
    }

}
