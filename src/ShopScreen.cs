/*
 * Runs the in-game shop screen. InitShopScreen finds the shop panels under the game canvas once,
 * fills their labels, prices and images, and wires the buy buttons to Shop and Player calls; on
 * desktop it also wires the tab buttons. Five panels share one area, and each Show method hides
 * all five before activating one, so at most one panel is visible. DrawShopScreen opens a given
 * panel and highlights its tab. Update counts down to the next UTC hour on the spotlight panel and
 * redraws the spotlight picks when the hour turns over while that panel is open, and two more
 * methods can rewrite the real-money price labels from Game.instance.shopPricesData.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class ShopScreen : MonoBehaviour
{
    /// <summary>
    /// Root canvas taken from UI.GetInstance() by InitShopScreen; every other object field below is
    /// a child found under it by name, so renaming objects in the scene hierarchy breaks these
    /// lookups.
    /// </summary>
    private GameObject gameCanvas;

    /// <summary>
    /// The shop screen and its ShopContainer; all five content panels and the desktop tab strip are
    /// children of ShopContainer.
    /// </summary>
    private GameObject shopScreen;
    private GameObject shopContainer;
    private GameObject bundlesContainer;
    private GameObject cashContainer, clubPointsContainer;


    private GameObject creditsContainer;
    /// <summary>
    /// The spotlight panel; besides being one of the five panels, Update reads its active flag to
    /// decide whether to redraw the player picks on the hour.
    /// </summary>
    private GameObject playercardscontainer;

    /// <summary>
    /// Scratch values for the countdown in Update; they are rewritten on each refresh and only
    /// Update reads them.
    /// </summary>
    private DateTime currentDateTime;
    /// <summary>
    /// Seconds gathered from Time.deltaTime since the timer label was last refreshed.
    /// </summary>
    private float timeSinceLastTimerUpdate;
    private DateTime TimerEnd;
    private float delta;
    private float days, hours, minutes, seconds;
    /// <summary>
    /// Tab strip and the five tab buttons are found only when Game.isDesktop is true, so these
    /// fields stay unset on other platforms and must only be used behind the same check.
    /// </summary>
    private GameObject shopTabButton;

    private GameObject bundlesTab;
    private GameObject creditsTab;
    private GameObject clubpointsTab;
    private GameObject cashTab;
    private GameObject spotLightTab;

    /// <summary>
    /// Updates the spotlight countdown label. Depends on InitShopScreen having assigned
    /// playercardscontainer, because the spotlight check reads its active flag on every refresh.
    /// </summary>
    void Update()
    {
        // The check is strict, so the refresh runs on the first frame after more than half a
        // second has built up. The accumulator is then reset to zero and any overshoot is dropped,
        // so refreshes come slightly less often than every 0.5 s.
        if (timeSinceLastTimerUpdate > 0.5f)
        {
            currentDateTime = System.DateTime.UtcNow;
            // Same date and hour as now with minutes and seconds zeroed, i.e. the start of the
            // current UTC hour.
            TimerEnd = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, currentDateTime.Hour , 0,0, DateTimeKind.Utc);
            // The cast truncates the elapsed time to whole seconds before 3600 is subtracted, so
            // diff is minus the seconds left until the next hour. Example at 14:47:30 UTC: 2850 -
            // 3600 = -750.
            int diff = (int)(currentDateTime - TimerEnd).TotalSeconds-3600;
            // The spotlight is redrawn only within the first two seconds after the hour, and only
            // while the spotlight tab is open. Because of the half-second interval, this can fire
            // more than once in that window.
            if(diff + 3600 <= 2 && playercardscontainer.gameObject.activeSelf == true)
            {
                ShowSpotlight();
            }
            // Positive seconds remaining, between 1 and 3600. Continuing the example, delta is
            // 750.
            delta = Mathf.Abs(diff);

            // Days are always 0 here. Hours are 0 except on the exact hour, where delta 3600 gives
            // hours 1 and leaves delta 0, so the label reads 00:00.
            days = Mathf.Floor(delta / 86400);
            delta -= days * 86400;

            // calculate (and subtract) whole hours
            hours = Mathf.Floor(delta / 3600) % 24;
            delta -= hours * 3600;

            // calculate (and subtract) whole minutes
            minutes = Mathf.Floor(delta / 60) % 60;
            // Example: 750 gives minutes = floor(12.5) = 12, then delta drops to 30.
            delta -= minutes * 60;

            // what's left is seconds
            seconds = Mathf.Floor((float)(delta % 60));
            // Only minutes and seconds are shown, so 750 seconds displays as "12:30". The label is
            // found by its full path from the canvas on each refresh rather than cached.
            UI.GetInstance().gameCanvas.transform.Find("shopScreen/ShopContainer/PlayerCardsContainer/TitleBox/Timer").GetComponent<Text>().text = minutes.ToString("00") + ":" + seconds.ToString("00");
            timeSinceLastTimerUpdate = 0;
        }
        else
        {
            timeSinceLastTimerUpdate += Time.deltaTime;
        }
    }

    /// <summary>
    /// Selector passed to DrawShopScreen. The member order here is not the tab index order that
    /// DrawShopScreen uses to highlight tabs.
    /// </summary>
    public enum ScreenTypes
    {
        Bundles,
        Cash,
        Points,
        Credits,
        Spotlight
    }

    /// <summary>
    /// Base cash amounts. InitShopScreen replaces each one with Game.instance.GetCashAmount of the
    /// same figure before any label uses them. The cash buy listeners read these fields when
    /// clicked, so the value granted is whatever the field holds at that moment.
    /// </summary>
    double cashBundle1Amount = 25000000;
    double cashBundle2Amount = 75000000;
    double cashBundle3Amount = 125000000;
    double cashBundle4Amount = 255000000;
    double cashBundle5Amount = 500000000;
    double cashBundle6Amount = 1000000000;


    // Use this for initialization
    public void InitShopScreen()
    {
        gameCanvas = UI.GetInstance().gameCanvas;

        // Every lookup below uses Transform.Find with exact child names and calls .gameObject on
        // the result, so a missing or renamed child stops initialization at that line.
        shopScreen = gameCanvas.transform.Find("shopScreen").gameObject;
        shopContainer = shopScreen.transform.Find("ShopContainer").gameObject;

        bundlesContainer = shopContainer.transform.Find("BundlesContainer").gameObject;
        cashContainer = shopContainer.transform.Find("CashContainer").gameObject;
        clubPointsContainer = shopContainer.transform.Find("ClubPointsContainer").gameObject;
        creditsContainer = shopContainer.transform.Find("SMCreditsContainer").gameObject;
        // Spotlight panel; its columns Left, Centre and Right are filled later by ShowSpotlight,
        // not here.
        playercardscontainer = shopContainer.transform.Find("PlayerCardsContainer").gameObject;
        // Tab buttons exist only in the desktop layout. Each tab simply calls its Show method, and
        // tab captions come from Translation keys.
        if (Game.isDesktop == true)
        {
            shopTabButton = shopContainer.transform.Find("ShopTabButtons").gameObject;
            bundlesTab = shopTabButton.transform.Find("Bundles").gameObject;
            creditsTab = shopTabButton.transform.Find("Credits").gameObject;
            clubpointsTab = shopTabButton.transform.Find("ClubPoints").gameObject;
            cashTab = shopTabButton.transform.Find("Cash").gameObject;
            spotLightTab = shopTabButton.transform.Find("SpotLight").gameObject;
            bundlesTab.GetComponent<Button>().onClick.AddListener(delegate
            {
                ShowBundles();
            });

            creditsTab.GetComponent<Button>().onClick.AddListener(delegate
            {
                ShowCredits();
            });
            clubpointsTab.GetComponent<Button>().onClick.AddListener(delegate
            {
                ShowPoints();
            });
            cashTab.GetComponent<Button>().onClick.AddListener(delegate
            {
                ShowCash();
            });
            spotLightTab.GetComponent<Button>().onClick.AddListener(delegate
            {
                ShowSpotlight();
            });
            bundlesTab.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("bundles");
            cashTab.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("cash");
            clubpointsTab.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("points");
            creditsTab.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("upgrades-sm-credits");
            spotLightTab.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("spotlight");
        }
        // For one specific application identifier, the cost and description images are replaced
        // with sprites loaded from Resources. Other builds keep the images set in the scene.
        if (Application.identifier == "com.jallevik.sm2018")
        {
            bundlesContainer.transform.Find("Left/Bundle1/CostImage/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/Bundle1");
            bundlesContainer.transform.Find("Centre/Bundle2/CostImage/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/Bundle2");
            bundlesContainer.transform.Find("Right/Bundle3/CostImage/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/Bundle3");

            bundlesContainer.transform.Find("Left/Bundle1/CostImage/Description/ClubPoints/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/clubpoint");
            bundlesContainer.transform.Find("Centre/Bundle2/CostImage/Description /ClubPoints/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/clubpoint");
            bundlesContainer.transform.Find("Right/Bundle3/CostImage/Description/ClubPoints/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/clubpoint");
            bundlesContainer.transform.Find("Left/Bundle1/CostImage/Description/Cash/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/cash1");
            bundlesContainer.transform.Find("Centre/Bundle2/CostImage/Description /Cash/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/cash1");
            bundlesContainer.transform.Find("Right/Bundle3/CostImage/Description/Cash/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/cash1");

            cashContainer.transform.Find("Left/Bundle1/CostImage/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/cash1");
            cashContainer.transform.Find("Centre/Bundle2/CostImage/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/cash2");
            cashContainer.transform.Find("Right/Bundle3/CostImage/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/cash3");
            cashContainer.transform.Find("Left/Bundle4/CostImage/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/cash4");
            cashContainer.transform.Find("Centre/Bundle5/CostImage/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/cash5");
            cashContainer.transform.Find("Right/Bundle6/CostImage/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/cash6");


            clubPointsContainer.transform.Find("Left/Bundle1/CostImage/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/clubpoint1");
            clubPointsContainer.transform.Find("Left/Bundle4/CostImage/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/clubpoint4");
            clubPointsContainer.transform.Find("Centre/Bundle2/CostImage/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/clubpoint2");
            clubPointsContainer.transform.Find("Centre/Bundle5/CostImage/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/clubpoint5");
            clubPointsContainer.transform.Find("Right/Bundle3/CostImage/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/clubpoint3");
            clubPointsContainer.transform.Find("Right/Bundle6/CostImage/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/clubpoint6");
        }

        // GetCashAmount is given the base figure. Its result feeds both the title labels and the
        // purchase listeners, so the amount shown and the amount passed to Shop.GiveCashInjection
        // are the same value.
        cashBundle1Amount = Game.instance.GetCashAmount(25000000);
        cashBundle2Amount = Game.instance.GetCashAmount(75000000);
        cashBundle3Amount = Game.instance.GetCashAmount(125000000);
        cashBundle4Amount = Game.instance.GetCashAmount(255000000);
        cashBundle5Amount = Game.instance.GetCashAmount(500000000);
        cashBundle6Amount = Game.instance.GetCashAmount(1000000000);
        // GetValueText is called with true and formats each cash amount for the bundle title.
        cashContainer.transform.Find("Left/Bundle1/CostImage/BundleTitle").GetComponent<Text>().text = Helpers.GetValueText(cashBundle1Amount, true);
        cashContainer.transform.Find("Centre/Bundle2/CostImage/BundleTitle").GetComponent<Text>().text = Helpers.GetValueText(cashBundle2Amount, true);
        cashContainer.transform.Find("Right/Bundle3/CostImage/BundleTitle").GetComponent<Text>().text = Helpers.GetValueText(cashBundle3Amount,true);
        cashContainer.transform.Find("Left/Bundle4/CostImage/BundleTitle").GetComponent<Text>().text = Helpers.GetValueText(cashBundle4Amount, true);
        cashContainer.transform.Find("Centre/Bundle5/CostImage/BundleTitle").GetComponent<Text>().text = Helpers.GetValueText(cashBundle5Amount, true);
        cashContainer.transform.Find("Right/Bundle6/CostImage/BundleTitle").GetComponent<Text>().text = Helpers.GetValueText(cashBundle6Amount, true);

        // Credit costs of the cash bundles. These numbers are repeated as the third argument of
        // Shop.GiveCashInjection below and are not derived from it, so both places must change
        // together. "{0:#,###0}" groups thousands: 10000 becomes "10,000" and 500 stays "500",
        // with the separator taken from the current culture.
        cashContainer.transform.Find("Left/Bundle1/BuyNowButton/Cost").GetComponent<Text>().text = string.Format("{0:#,###0}", 500);
        cashContainer.transform.Find("Centre/Bundle2/BuyNowButton/Cost").GetComponent<Text>().text = string.Format("{0:#,###0}", 1200);
        cashContainer.transform.Find("Right/Bundle3/BuyNowButton/Cost").GetComponent<Text>().text = string.Format("{0:#,###0}", 1800);
        cashContainer.transform.Find("Left/Bundle4/BuyNowButton/Cost").GetComponent<Text>().text = string.Format("{0:#,###0}", 3500);
        cashContainer.transform.Find("Centre/Bundle5/BuyNowButton/Cost").GetComponent<Text>().text = string.Format("{0:#,###0}", 6500);
        cashContainer.transform.Find("Right/Bundle6/BuyNowButton/Cost").GetComponent<Text>().text = string.Format("{0:#,###0}", 10000);


        // The three mixed bundles reuse the second, fourth and sixth scaled cash amounts for their
        // cash line. The club point and credit counts are fixed numbers written straight into the
        // labels.
        bundlesContainer.transform.Find("Left/Bundle1/TitleBox/BundleTitle").GetComponent<Text>().text = Translation.GetText("super-bundle");
        bundlesContainer.transform.Find("Left/Bundle1/CostImage/Description/Cash/Text").GetComponent<Text>().text = Helpers.GetValueText(cashBundle2Amount, true);
        bundlesContainer.transform.Find("Left/Bundle1/CostImage/Description/ClubPoints/Text").GetComponent<Text>().text = 10.ToString();
        bundlesContainer.transform.Find("Left/Bundle1/CostImage/Description/Credits/Text").GetComponent<Text>().text = string.Format("{0:#,###0}", 1000);


        bundlesContainer.transform.Find("Centre/Bundle2/TitleBox/BundleTitle").GetComponent<Text>().text = Translation.GetText("mega-bundle");
        bundlesContainer.transform.Find("Centre/Bundle2/CostImage/Description /Cash/Text").GetComponent<Text>().text = Helpers.GetValueText(cashBundle4Amount, true);
        bundlesContainer.transform.Find("Centre/Bundle2/CostImage/Description /ClubPoints/Text").GetComponent<Text>().text = 20.ToString();
        bundlesContainer.transform.Find("Centre/Bundle2/CostImage/Description /Credits/Text").GetComponent<Text>().text = string.Format("{0:#,###0}", 3000);


        bundlesContainer.transform.Find("Right/Bundle3/TitleBox/BundleTitle").GetComponent<Text>().text = Translation.GetText("ultimate-bundle");
        bundlesContainer.transform.Find("Right/Bundle3/CostImage/Description/Cash/Text").GetComponent<Text>().text = Helpers.GetValueText(cashBundle6Amount, true);
        bundlesContainer.transform.Find("Right/Bundle3/CostImage/Description/ClubPoints/Text").GetComponent<Text>().text = 50.ToString();
        bundlesContainer.transform.Find("Right/Bundle3/CostImage/Description/Credits/Text").GetComponent<Text>().text = string.Format("{0:#,###0}", 10000);

        // Captions of the spotlight panel header; the countdown next to them is written by Update.
        shopContainer.transform.Find("PlayerCardsContainer/TitleBox/SpotLight").GetComponent<Text>().text = Translation.GetText("spotlight");
        shopContainer.transform.Find("PlayerCardsContainer/TitleBox/Description").GetComponent<Text>().text = Translation.GetText("next-cards");

        // Bundles buy buttons
        bundlesContainer.transform.Find("Left/Bundle1/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();
        bundlesContainer.transform.Find("Centre/Bundle2/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();
        bundlesContainer.transform.Find("Right/Bundle3/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();

        // Mixed bundles are bought as in-app products through Shop.PurchaseInAppProduct. The id
        // selects the product, and the button's Text object is passed along with it.
        bundlesContainer.transform.Find("Left/Bundle1/BuyNowButton").GetComponent<Button>().onClick.AddListener(delegate
        {
            Shop.PurchaseInAppProduct("smc_bundle_1", bundlesContainer.transform.Find("Left/Bundle1/BuyNowButton/Text").gameObject);
        });
        bundlesContainer.transform.Find("Centre/Bundle2/BuyNowButton").GetComponent<Button>().onClick.AddListener(delegate
        {
            Shop.PurchaseInAppProduct("smc_bundle_2", bundlesContainer.transform.Find("Centre/Bundle2/BuyNowButton/Text").gameObject);
        });
        bundlesContainer.transform.Find("Right/Bundle3/BuyNowButton").GetComponent<Button>().onClick.AddListener(delegate
        {
            Shop.PurchaseInAppProduct("smc_bundle_3", bundlesContainer.transform.Find("Right/Bundle3/BuyNowButton/Text").gameObject);
        });


        // <CASH CONTAINER>
        // Cash buy buttons
        cashContainer.transform.Find("Left/Bundle1/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();
        cashContainer.transform.Find("Centre/Bundle2/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();
        cashContainer.transform.Find("Right/Bundle3/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();
        cashContainer.transform.Find("Left/Bundle4/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();
        cashContainer.transform.Find("Centre/Bundle5/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();
        cashContainer.transform.Find("Right/Bundle6/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();


        // Each cash button passes the scaled amount field, its own button text object and the same
        // credit cost shown on its Cost label.
        cashContainer.transform.Find("Left/Bundle1/BuyNowButton").GetComponent<Button>().onClick.AddListener(delegate
        {
            Shop.GiveCashInjection(cashBundle1Amount, cashContainer.transform.Find("Left/Bundle1/BuyNowButton/Text").gameObject, 500);
        });
        cashContainer.transform.Find("Centre/Bundle2/BuyNowButton").GetComponent<Button>().onClick.AddListener(delegate
        {
            Shop.GiveCashInjection(cashBundle2Amount, cashContainer.transform.Find("Centre/Bundle2/BuyNowButton/Text").gameObject, 1200);
        });
        cashContainer.transform.Find("Right/Bundle3/BuyNowButton").GetComponent<Button>().onClick.AddListener(delegate
        {
            Shop.GiveCashInjection(cashBundle3Amount, cashContainer.transform.Find("Right/Bundle3/BuyNowButton/Text").gameObject, 1800);
        });
        cashContainer.transform.Find("Left/Bundle4/BuyNowButton").GetComponent<Button>().onClick.AddListener(delegate
        {
            Shop.GiveCashInjection(cashBundle4Amount, cashContainer.transform.Find("Left/Bundle4/BuyNowButton/Text").gameObject, 3500);
        });
        cashContainer.transform.Find("Centre/Bundle5/BuyNowButton").GetComponent<Button>().onClick.AddListener(delegate
        {
            Shop.GiveCashInjection(cashBundle5Amount, cashContainer.transform.Find("Centre/Bundle5/BuyNowButton/Text").gameObject, 6500);
        });
        cashContainer.transform.Find("Right/Bundle6/BuyNowButton").GetComponent<Button>().onClick.AddListener(delegate
        {
            Shop.GiveCashInjection(cashBundle6Amount, cashContainer.transform.Find("Right/Bundle6/BuyNowButton/Text").gameObject, 10000);
        });
        // </CASH CONTAINER>

        // <CLUB POINT CONTAINER>
        clubPointsContainer.transform.Find("Left/Bundle1/BuyNowButton").GetComponent<Button>().onClick.AddListener(delegate
        {
            // GiveClubPoints takes the point count, then the cost, then a text object. These two
            // numbers are repeated in the BundleTitle and Cost labels set further down (1 point
            // for 100 here), so edits must keep them in step.
            Shop.GiveClubPoints(1, 100, clubPointsContainer.transform.Find("Left/Bundle1/BuyNowButton/Text").gameObject);
        });
        clubPointsContainer.transform.Find("Left/Bundle4/BuyNowButton").GetComponent<Button>().onClick.AddListener(delegate
        {
            Shop.GiveClubPoints(20, 1000, clubPointsContainer.transform.Find("Left/Bundle1/BuyNowButton/Text").gameObject);
        });
        clubPointsContainer.transform.Find("Centre/Bundle2/BuyNowButton").GetComponent<Button>().onClick.AddListener(delegate
        {
            Shop.GiveClubPoints(5, 400, clubPointsContainer.transform.Find("Centre/Bundle2/BuyNowButton/Text").gameObject);
        });
        clubPointsContainer.transform.Find("Centre/Bundle5/BuyNowButton").GetComponent<Button>().onClick.AddListener(delegate
        {
            Shop.GiveClubPoints(50, 2000, clubPointsContainer.transform.Find("Centre/Bundle2/BuyNowButton/Text").gameObject);
        });
        clubPointsContainer.transform.Find("Right/Bundle3/BuyNowButton").GetComponent<Button>().onClick.AddListener(delegate
        {
            Shop.GiveClubPoints(10, 600, clubPointsContainer.transform.Find("Right/Bundle3/BuyNowButton/Text").gameObject);
        });
        clubPointsContainer.transform.Find("Right/Bundle6/BuyNowButton").GetComponent<Button>().onClick.AddListener(delegate
        {
            Shop.GiveClubPoints(100, 3500, clubPointsContainer.transform.Find("Right/Bundle3/BuyNowButton/Text").gameObject);
        });

        // Club point buy buttons
        clubPointsContainer.transform.Find("Left/Bundle1/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();
        clubPointsContainer.transform.Find("Left/Bundle4/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();
        clubPointsContainer.transform.Find("Centre/Bundle2/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();
        clubPointsContainer.transform.Find("Centre/Bundle5/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();
        clubPointsContainer.transform.Find("Right/Bundle3/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();
        clubPointsContainer.transform.Find("Right/Bundle6/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();

        // Cost labels repeat the second GiveClubPoints argument of each button, and the titles
        // below repeat the first.
        clubPointsContainer.transform.Find("Left/Bundle1/BuyNowButton/Cost").GetComponent<Text>().text = string.Format("{0:#,###0}", 100);
        clubPointsContainer.transform.Find("Left/Bundle4/BuyNowButton/Cost").GetComponent<Text>().text = string.Format("{0:#,###0}", 1000);
        clubPointsContainer.transform.Find("Centre/Bundle2/BuyNowButton/Cost").GetComponent<Text>().text = string.Format("{0:#,###0}", 400);
        clubPointsContainer.transform.Find("Centre/Bundle5/BuyNowButton/Cost").GetComponent<Text>().text = string.Format("{0:#,###0}", 2000);
        clubPointsContainer.transform.Find("Right/Bundle3/BuyNowButton/Cost").GetComponent<Text>().text = string.Format("{0:#,###0}", 600);
        clubPointsContainer.transform.Find("Right/Bundle6/BuyNowButton/Cost").GetComponent<Text>().text = string.Format("{0:#,###0}", 3500);

       clubPointsContainer.transform.Find("Left/Bundle1/CostImage/BundleTitle").GetComponent<Text>().text = string.Format("{0:#,###0}", 1);
        clubPointsContainer.transform.Find("Left/Bundle4/CostImage/BundleTitle").GetComponent<Text>().text = string.Format("{0:#,###0}", 20);
        clubPointsContainer.transform.Find("Centre/Bundle2/CostImage/BundleTitle").GetComponent<Text>().text = string.Format("{0:#,###0}", 5);
        clubPointsContainer.transform.Find("Centre/Bundle5/CostImage/BundleTitle").GetComponent<Text>().text = string.Format("{0:#,###0}", 50);
        clubPointsContainer.transform.Find("Right/Bundle3/CostImage/BundleTitle").GetComponent<Text>().text = string.Format("{0:#,###0}", 10);
        clubPointsContainer.transform.Find("Right/Bundle6/CostImage/BundleTitle").GetComponent<Text>().text = string.Format("{0:#,###0}", 100);
        // </CLUB POINT CONTAINER>


        // <CREDIT CONTAINER>
        creditsContainer.transform.Find("Left/Bundle1/CostImage/BundleTitle").GetComponent<Text>().text = string.Format("{0:#,###0}", 1000);
        // Credit pack sizes are display-only. The buttons below send only the product id, so these
        // numbers are not passed to any call.
        creditsContainer.transform.Find("Left/Bundle4/CostImage/BundleTitle").GetComponent<Text>().text =  string.Format("{0:#,###0}", 11500);
        creditsContainer.transform.Find("Centre/Bundle2/CostImage/BundleTitle").GetComponent<Text>().text = string.Format("{0:#,###0}", 3000);
        creditsContainer.transform.Find("Centre/Bundle5/CostImage/BundleTitle").GetComponent<Text>().text = string.Format("{0:#,###0}", 17500);
        creditsContainer.transform.Find("Right/Bundle3/CostImage/BundleTitle").GetComponent<Text>().text = string.Format("{0:#,###0}", 5000);
        creditsContainer.transform.Find("Right/Bundle6/CostImage/BundleTitle").GetComponent<Text>().text = string.Format("{0:#,###0}", 35000);


        // Credits buy buttons
        creditsContainer.transform.Find("Left/Bundle1/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();
        creditsContainer.transform.Find("Left/Bundle4/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();
        creditsContainer.transform.Find("Centre/Bundle2/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();
        creditsContainer.transform.Find("Centre/Bundle5/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();
        creditsContainer.transform.Find("Right/Bundle3/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();
        creditsContainer.transform.Find("Right/Bundle6/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();

        // Store prices are keyed by product id. The size check guards only the count, and each of
        // the nine ids read below must exist as a key or the indexer throws KeyNotFoundException.
        // When the dictionary is null or has fewer than nine entries, the cost labels keep their
        // scene text.
        Dictionary<string, string> shopPrices = Shop.GetShopPrices();
        if (shopPrices != null && shopPrices.Count >= 9)
        {
            bundlesContainer.transform.Find("Left/Bundle1/CostImage/Cost").GetComponent<Text>().text = shopPrices["smc_bundle_1"];
            bundlesContainer.transform.Find("Centre/Bundle2/CostImage/Cost").GetComponent<Text>().text = shopPrices["smc_bundle_2"];
            bundlesContainer.transform.Find("Right/Bundle3/CostImage/Cost").GetComponent<Text>().text = shopPrices["smc_bundle_3"];

            creditsContainer.transform.Find("Left/Bundle1/BuyNowButton/Cost").GetComponent<Text>().text = shopPrices["smc_credits_1"];
            creditsContainer.transform.Find("Left/Bundle4/BuyNowButton/Cost").GetComponent<Text>().text = shopPrices["smc_credits_4"];
            creditsContainer.transform.Find("Centre/Bundle2/BuyNowButton/Cost").GetComponent<Text>().text = shopPrices["smc_credits_2"];
            creditsContainer.transform.Find("Centre/Bundle5/BuyNowButton/Cost").GetComponent<Text>().text =shopPrices["smc_credits_5"];
            creditsContainer.transform.Find("Right/Bundle3/BuyNowButton/Cost").GetComponent<Text>().text =  shopPrices["smc_credits_3"];
            creditsContainer.transform.Find("Right/Bundle6/BuyNowButton/Cost").GetComponent<Text>().text =  shopPrices["smc_credits_6"];
        }

        // This runs after the store prices, so in that build these fixed strings replace whatever
        // the store supplied. Game.CurrencySymbol is put in front of each one.
        if (Game.instance.IsChinaBuild == true)
        {
            bundlesContainer.transform.Find("Left/Bundle1/CostImage/Cost").GetComponent<Text>().text = Game.CurrencySymbol+"65.89 元";
            bundlesContainer.transform.Find("Centre/Bundle2/CostImage/Cost").GetComponent<Text>().text = Game.CurrencySymbol + "158.26 元";
            bundlesContainer.transform.Find("Right/Bundle3/CostImage/Cost").GetComponent<Text>().text = Game.CurrencySymbol + "351.80 元";

            creditsContainer.transform.Find("Left/Bundle1/BuyNowButton/Cost").GetComponent<Text>().text = Game.CurrencySymbol + "26.30 元";
            creditsContainer.transform.Find("Left/Bundle4/BuyNowButton/Cost").GetComponent<Text>().text = Game.CurrencySymbol + "70.29 元";
            creditsContainer.transform.Find("Centre/Bundle2/BuyNowButton/Cost").GetComponent<Text>().text = Game.CurrencySymbol + "114.28 元";
            creditsContainer.transform.Find("Centre/Bundle5/BuyNowButton/Cost").GetComponent<Text>().text = Game.CurrencySymbol + "202.25 元";
            creditsContainer.transform.Find("Right/Bundle3/BuyNowButton/Cost").GetComponent<Text>().text = Game.CurrencySymbol + "290.22 元";
            creditsContainer.transform.Find("Right/Bundle6/BuyNowButton/Cost").GetComponent<Text>().text = Game.CurrencySymbol + "527.75 元";
        }

        // Credits bundle.
        creditsContainer.transform.Find("Left/Bundle1/BuyNowButton").GetComponent<Button>().onClick.AddListener(delegate
        {
            // Each credits button maps to the product id with its slot number (Bundle4 to
            // smc_credits_4), whatever its Left, Centre or Right column.
            Shop.PurchaseInAppProduct("smc_credits_1", creditsContainer.transform.Find("Left/Bundle1/BuyNowButton/Text").gameObject);
        });
        creditsContainer.transform.Find("Left/Bundle4/BuyNowButton").GetComponent<Button>().onClick.AddListener(delegate
        {
            Shop.PurchaseInAppProduct("smc_credits_4", creditsContainer.transform.Find("Left/Bundle4/BuyNowButton/Text").gameObject);
        });
        creditsContainer.transform.Find("Centre/Bundle2/BuyNowButton").GetComponent<Button>().onClick.AddListener(delegate
        {
            Shop.PurchaseInAppProduct("smc_credits_2", creditsContainer.transform.Find("Centre/Bundle2/BuyNowButton/Text").gameObject);
        });
        creditsContainer.transform.Find("Centre/Bundle5/BuyNowButton").GetComponent<Button>().onClick.AddListener(delegate
        {
            Shop.PurchaseInAppProduct("smc_credits_5", creditsContainer.transform.Find("Centre/Bundle5/BuyNowButton/Text").gameObject);
        });
        creditsContainer.transform.Find("Right/Bundle3/BuyNowButton").GetComponent<Button>().onClick.AddListener(delegate
        {
            Shop.PurchaseInAppProduct("smc_credits_3", creditsContainer.transform.Find("Right/Bundle3/BuyNowButton/Text").gameObject);
        });
        creditsContainer.transform.Find("Right/Bundle6/BuyNowButton").GetComponent<Button>().onClick.AddListener(delegate
        {
            Shop.PurchaseInAppProduct("smc_credits_6", creditsContainer.transform.Find("Right/Bundle6/BuyNowButton/Text").gameObject);
        });
    }

    /// <summary>
    /// Updates the shop prices with the ones drawn down from the databse.
    /// </summary>
    void DrawShopPricesFromDB()
    {
        // Needs at least nine prices; a shorter list leaves every label unchanged. Indices 0 to 2
        // fill the bundles Left, Centre and Right, and indices 3 to 8 fill the credit slots in
        // slot-number order, Bundle1 through Bundle6.
        if (Game.instance.shopPricesData.prices.Count >= 9)
        {
            string currencySymbol = string.Empty;
            // Only USD, GBP and EUR map to a symbol. Any other code leaves it empty, so the label
            // shows the bare number.
            switch (Game.instance.shopPricesData.currencyCode)
            {
                case "USD":
                    currencySymbol = "$";
                    break;
                case "GBP":
                    currencySymbol = "£";
                    break;
                case "EUR":
                    currencySymbol = "€";
                    break;
                default:
                    break;
            }






            // These locals shadow the fields of the same names, and the container is found again
            // by path from the canvas.
            GameObject gameCanvas = UI.GetInstance().gameCanvas;
            Transform shopContainer = gameCanvas.transform.Find("shopScreen/ShopContainer").transform;

            // Prices are floats printed with ToString, so 4.99 becomes "$4.99" and a whole 5
            // becomes "$5" with no trailing zeros. The decimal separator follows the current
            // culture.
            shopContainer.Find("BundlesContainer/Left/Bundle1/CostImage/Cost").GetComponent<Text>().text = currencySymbol + Game.instance.shopPricesData.prices[0].ToString();
            shopContainer.Find("BundlesContainer/Centre/Bundle2/CostImage/Cost").GetComponent<Text>().text = currencySymbol + Game.instance.shopPricesData.prices[1].ToString();
            shopContainer.Find("BundlesContainer/Right/Bundle3/CostImage/Cost").GetComponent<Text>().text = currencySymbol + Game.instance.shopPricesData.prices[2].ToString();

            shopContainer.Find("SMCreditsContainer/Left/Bundle1/BuyNowButton/Cost").GetComponent<Text>().text = currencySymbol + Game.instance.shopPricesData.prices[3].ToString();
            shopContainer.Find("SMCreditsContainer/Centre/Bundle2/BuyNowButton/Cost").GetComponent<Text>().text = currencySymbol + Game.instance.shopPricesData.prices[4].ToString();
            shopContainer.Find("SMCreditsContainer/Right/Bundle3/BuyNowButton/Cost").GetComponent<Text>().text = currencySymbol + Game.instance.shopPricesData.prices[5].ToString();
            shopContainer.Find("SMCreditsContainer/Left/Bundle4/BuyNowButton/Cost").GetComponent<Text>().text = currencySymbol + Game.instance.shopPricesData.prices[6].ToString();
            shopContainer.Find("SMCreditsContainer/Centre/Bundle5/BuyNowButton/Cost").GetComponent<Text>().text = currencySymbol + Game.instance.shopPricesData.prices[7].ToString();
            shopContainer.Find("SMCreditsContainer/Right/Bundle6/BuyNowButton/Cost").GetComponent<Text>().text = currencySymbol + Game.instance.shopPricesData.prices[8].ToString();
        }
    }

    void DrawShopPricesFacebook()
    {
        // Same nine-price layout as DrawShopPricesFromDB, but each label shows the number, a space
        // and the currency code instead of a leading symbol.
        if (Game.instance.shopPricesData.prices.Count >= 9)
        {
            // Leaves the labels as they are unless the price data currency equals
            // Game.instance.fbUserCurrency.
            if (Game.instance.shopPricesData.currencyCode != Game.instance.fbUserCurrency)
                return;

            // GetRange over the full count returns a new list, so the conversion below never
            // changes shopPricesData.prices itself.
            List<float> modifiedPrices = Game.instance.shopPricesData.prices.GetRange(0, Game.instance.shopPricesData.prices.Count);

            // Any currency other than GBP, USD or EUR has each price multiplied by
            // fbUsdExchangeInverse and rounded to two decimals. For example 4.99 with a factor of
            // 7.1 gives 35.429, shown as 35.43. The three named currencies are shown without
            // conversion.
            if (Game.instance.shopPricesData.currencyCode != "GBP" && Game.instance.shopPricesData.currencyCode != "USD" && Game.instance.shopPricesData.currencyCode != "EUR")
            {
                modifiedPrices = modifiedPrices.Select(i => (float)System.Math.Round(i * Game.instance.fbUsdExchangeInverse, 2)).ToList(); ;
            }

            GameObject gameCanvas = UI.GetInstance().gameCanvas;
            Transform shopContainer = gameCanvas.transform.Find("shopScreen/ShopContainer").transform;

            // Labels read as the number, a space and the code, e.g. "35.43 " followed by
            // shopPricesData.currencyCode.
            shopContainer.Find("BundlesContainer/Left/Bundle1/CostImage/Cost").GetComponent<Text>().text = modifiedPrices[0].ToString()+" "+ Game.instance.shopPricesData.currencyCode;
            shopContainer.Find("BundlesContainer/Centre/Bundle2/CostImage/Cost").GetComponent<Text>().text = modifiedPrices[1].ToString() + " " + Game.instance.shopPricesData.currencyCode;
            shopContainer.Find("BundlesContainer/Right/Bundle3/CostImage/Cost").GetComponent<Text>().text = modifiedPrices[2].ToString() + " " + Game.instance.shopPricesData.currencyCode;

            shopContainer.Find("SMCreditsContainer/Left/Bundle1/BuyNowButton/Cost").GetComponent<Text>().text = modifiedPrices[3].ToString() + " " + Game.instance.shopPricesData.currencyCode;
            shopContainer.Find("SMCreditsContainer/Centre/Bundle2/BuyNowButton/Cost").GetComponent<Text>().text = modifiedPrices[4].ToString() + " " + Game.instance.shopPricesData.currencyCode;
            shopContainer.Find("SMCreditsContainer/Right/Bundle3/BuyNowButton/Cost").GetComponent<Text>().text = modifiedPrices[5].ToString() + " " + Game.instance.shopPricesData.currencyCode;
            shopContainer.Find("SMCreditsContainer/Left/Bundle4/BuyNowButton/Cost").GetComponent<Text>().text = modifiedPrices[6].ToString() + " " + Game.instance.shopPricesData.currencyCode;
            shopContainer.Find("SMCreditsContainer/Centre/Bundle5/BuyNowButton/Cost").GetComponent<Text>().text = modifiedPrices[7].ToString() + " " + Game.instance.shopPricesData.currencyCode;
            shopContainer.Find("SMCreditsContainer/Right/Bundle6/BuyNowButton/Cost").GetComponent<Text>().text = modifiedPrices[8].ToString() + " " + Game.instance.shopPricesData.currencyCode;
        }
    }


    // Check user has enough credits before processing the transaction.
    private bool HaveEnoughCredits(int creditsToTake)
    {
        // A balance equal to the cost counts as enough: 500 credits against a cost of 500 leaves
        // 0, which passes. Nothing is deducted here.
        if (Game.instance.SMCredits - creditsToTake >= 0)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Deactivates all five panels. Each Show method calls this first, so only the requested panel
    /// ends up active.
    /// </summary>
    private void hideAllContainers()
    {
        bundlesContainer.gameObject.SetActive(false);
        cashContainer.gameObject.SetActive(false);
        clubPointsContainer.gameObject.SetActive(false);
        creditsContainer.gameObject.SetActive(false);
        playercardscontainer.gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens a panel and, on desktop only, highlights its tab through the TabsBlue component. Tab
    /// indices are 0 Bundles, 1 Credits, 2 Points, 3 Cash and 4 Spotlight, which is not the
    /// ScreenTypes order. The desktop check is needed because shopTabButton is only assigned when
    /// Game.isDesktop was true during InitShopScreen.
    /// </summary>
    public void DrawShopScreen(ScreenTypes screenType)
    {
        switch (screenType)
        {
            case ScreenTypes.Bundles:
                ShowBundles();
                if (Game.isDesktop == true)
                {
                    shopTabButton.GetComponent<TabsBlue>().TabSelectedIndex(0);
                }
                break;
            case ScreenTypes.Cash:

                ShowCash();
                if (Game.isDesktop == true)
                {
                    shopTabButton.GetComponent<TabsBlue>().TabSelectedIndex(3);
                }
                break;
            case ScreenTypes.Points:

                ShowPoints();
                if (Game.isDesktop == true)
                {
                    shopTabButton.GetComponent<TabsBlue>().TabSelectedIndex(2);
                }
                break;
            case ScreenTypes.Credits:
                ShowCredits();
                if (Game.isDesktop == true)
                {
                    shopTabButton.GetComponent<TabsBlue>().TabSelectedIndex(1);
                }
                break;
            case ScreenTypes.Spotlight:
                ShowSpotlight();
                if (Game.isDesktop == true)
                {
                    shopTabButton.GetComponent<TabsBlue>().TabSelectedIndex(4);
                }
                break;
        }
    }

    /// <summary>
    /// Rebuilds up to three discounted player offers from scratch each time it runs: from the
    /// spotlight tab, from DrawShopScreen, and from Update on the hour while the panel is open.
    /// </summary>
    public void ShowSpotlight()
    {
        hideAllContainers();
        playercardscontainer.gameObject.SetActive(true);
        int myClubID = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
        // The threshold is AverageTeamRatingForShopPrices(13) truncated to an int, so an average
        // of 71.8 admits players rated 71 or more.
        int minRating = (int)Shop.AverageTeamRatingForShopPrices(13);
        List<int> suitablePlayers = new List<int>();
        List<int> clubPlayers = new List<int>();

        // Collects the clubs of every non-null continental competition, so clubs from countries
        // outside ChosenCountries can still supply players. A club listed twice only repeats the
        // lookup entry; it does not add players twice.
        List<int> ccClubs = new List<int>();
        foreach (ContinentalComp cc in Game.instance.g_continentalCompetitions.Values)
        {
            if (cc != null)
                ccClubs.AddRange(cc.clubs);

        }

        List<int> usableCountries = Game.instance.ChosenCountries;
        // A club qualifies if its association is in ChosenCountries or it is in a continental
        // competition. The managed club is skipped whole.
        foreach (int clubID in Game.instance.g_ClubData.Keys)
        {
            if (usableCountries.Contains(Club.GetAssociationID(clubID)) || ccClubs.Contains(clubID))
            {
                if (clubID == myClubID)
                    continue;
                clubPlayers = Club.GetPlayers(clubID);
                for (int i = 0; i < clubPlayers.Count; i++)
                {
                    // A player needs at least the minimum rating, must not be on loan, and must
                    // not belong to the managed club according to Player.GetClubID.
                    if (Player.GetRating(clubPlayers[i]) >= minRating && PlayerData.GetOnLoan(clubPlayers[i]) == false && Player.GetClubID(clubPlayers[i]) != myClubID)
                        suitablePlayers.Add(clubPlayers[i]);
                }
            }
        }

        // The picks are not random. Each index is the local hour times the day of year times 13,
        // 47 or 97, modulo the candidate count; Math.Max keeps the divisor at least 1 so an empty
        // list does not divide by zero. With an unchanged candidate list the picks hold for the
        // hour. Example with hour 14, day 100 and 250 candidates: 18200 mod 250 = 200, 65800 mod
        // 250 = 50, 135800 mod 250 = 50. At hour 0 all three indices are 0.
        int rand1 = (DateTime.Now.Hour *DateTime.Now.DayOfYear* 13) % Math.Max(suitablePlayers.Count, 1);
        int rand2 = (DateTime.Now.Hour * DateTime.Now.DayOfYear * 47) % Math.Max(suitablePlayers.Count, 1);
        int rand3 = (DateTime.Now.Hour * DateTime.Now.DayOfYear * 97) % Math.Max(suitablePlayers.Count, 1);

        // Credit value of each pick from GetValueForShop at the current game date. The value is 0
        // when there are no candidates, so the list is never indexed while empty.
        int oldValueLeft = suitablePlayers.Count > 0 ? Player.GetCreditPlayerValue(Player.GetValueForShop(suitablePlayers[rand1], Game.instance.CurrentDate)) : 0;
        int oldValueMiddle = suitablePlayers.Count > 0 ? Player.GetCreditPlayerValue(Player.GetValueForShop(suitablePlayers[rand2], Game.instance.CurrentDate)) : 0;
        int oldValueRight = suitablePlayers.Count > 0 ? Player.GetCreditPlayerValue(Player.GetValueForShop(suitablePlayers[rand3], Game.instance.CurrentDate)) : 0;
        // With no candidates the else branch hides only the Left column.
        if (suitablePlayers.Count > 0)
        {
            GameObject go = playercardscontainer.transform.Find("Left/Bundle1/PlayerCard").gameObject;
            // Listeners are cleared before new ones are added because this method runs many times
            // on the same buttons. Without it, one click would open the page or sign the player
            // once per earlier redraw.
            go.GetComponent<Button>().onClick.RemoveAllListeners();
            go.GetComponent<Button>().onClick.AddListener(delegate
            {
                UI.GetInstance().ShowPlayerPage(suitablePlayers[rand1]);
            });
            playercardscontainer.transform.Find("Left/Bundle1/CostImage/OldCost").GetComponent<Text>().text = string.Format("{0:#,###0}", oldValueLeft);
            // The offer price is half the credit value using integer division, so 1,235 shows as
            // 617.
            playercardscontainer.transform.Find("Left/Bundle1/NewCost/OldCost").GetComponent<Text>().text = string.Format("{0:#,###0}", (oldValueLeft / 2));
            playercardscontainer.transform.Find("Left/Bundle1/BuyNowButton").GetComponent<Button>().onClick.RemoveAllListeners();
            playercardscontainer.transform.Find("Left/Bundle1/BuyNowButton").GetComponent<Button>().onClick.AddListener(delegate
            {
                // SignPlayer gets the player, the club they belong to at the moment of the click,
                // and true. The delegate captures this call's list and index, so a later redraw
                // does not change what an old listener signs.
                Player.SignPlayer(suitablePlayers[rand1], Player.GetClubID(suitablePlayers[rand1]), true);
            });
            playercardscontainer.transform.Find("Left/Bundle1/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();
            // The player card's attributes panel is set up before details, mini attributes and the
            // image are drawn for the same player id.
            go.GetComponent<PlayerCard>().InitAttributesPanel();
            go.GetComponent<PlayerCard>().FillPlayerDetails(suitablePlayers[rand1]);
            go.GetComponent<PlayerCard>().DrawPlayerMiniAttributes(suitablePlayers[rand1], true);
            go.GetComponent<PlayerCard>().GetPlayerImage(suitablePlayers[rand1]);



            // Equal indices would show the same player twice, so the duplicate column is hidden.
            // In the example above, rand2 and rand3 are both 50, so only Right is hidden; at hour
            // 0 both Centre and Right are hidden.
            if (rand1 == rand2)
            {
                playercardscontainer.transform.Find("Centre").gameObject.SetActive(false);
            }
            else
            {
                // Reactivated explicitly because an earlier redraw may have hidden this column.
                playercardscontainer.transform.Find("Centre").gameObject.SetActive(true);
                go = playercardscontainer.transform.Find("Centre/Bundle1/PlayerCard").gameObject;

                go.GetComponent<Button>().onClick.RemoveAllListeners();
                go.GetComponent<Button>().onClick.AddListener(delegate
                {
                    UI.GetInstance().ShowPlayerPage(suitablePlayers[rand2]);
                });

                playercardscontainer.transform.Find("Centre/Bundle1/CostImage/OldCost").GetComponent<Text>().text = string.Format("{0:#,###0}", ((oldValueMiddle)));
                playercardscontainer.transform.Find("Centre/Bundle1/NewCost/OldCost").GetComponent<Text>().text = string.Format("{0:#,###0}", (oldValueMiddle / 2));
                playercardscontainer.transform.Find("Centre/Bundle1/BuyNowButton").GetComponent<Button>().onClick.RemoveAllListeners();
                playercardscontainer.transform.Find("Centre/Bundle1/BuyNowButton").GetComponent<Button>().onClick.AddListener(delegate
                {
                    Player.SignPlayer(suitablePlayers[rand2], Player.GetClubID(suitablePlayers[rand2]), true);
                });
                playercardscontainer.transform.Find("Centre/Bundle1/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();
                go.GetComponent<PlayerCard>().InitAttributesPanel();
                go.GetComponent<PlayerCard>().FillPlayerDetails(suitablePlayers[rand2]);
                go.GetComponent<PlayerCard>().DrawPlayerMiniAttributes(suitablePlayers[rand2], true);
                go.GetComponent<PlayerCard>().GetPlayerImage(suitablePlayers[rand2]);
            }

            // Right is hidden if its pick repeats either of the other two.
            if (rand2 == rand3 || rand1 == rand3)
            {
                playercardscontainer.transform.Find("Right").gameObject.SetActive(false);
            }
            else
            {
                playercardscontainer.transform.Find("Right").gameObject.SetActive(true);
                go = playercardscontainer.transform.Find("Right/Bundle1/PlayerCard").gameObject;

                go.GetComponent<Button>().onClick.RemoveAllListeners();
                go.GetComponent<Button>().onClick.AddListener(delegate
                {
                    UI.GetInstance().ShowPlayerPage(suitablePlayers[rand3]);
                });
                playercardscontainer.transform.Find("Right/Bundle1/CostImage/OldCost").GetComponent<Text>().text = string.Format("{0:#,###0}", (oldValueRight));
                playercardscontainer.transform.Find("Right/Bundle1/NewCost/OldCost").GetComponent<Text>().text = string.Format("{0:#,###0}", (oldValueRight / 2));
                playercardscontainer.transform.Find("Right/Bundle1/BuyNowButton").GetComponent<Button>().onClick.RemoveAllListeners();
                playercardscontainer.transform.Find("Right/Bundle1/BuyNowButton").GetComponent<Button>().onClick.AddListener(delegate
                {
                    Player.SignPlayer(suitablePlayers[rand3], Player.GetClubID(suitablePlayers[rand3]), true);
                });
                playercardscontainer.transform.Find("Right/Bundle1/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();
                go.GetComponent<PlayerCard>().InitAttributesPanel();
                go.GetComponent<PlayerCard>().FillPlayerDetails(suitablePlayers[rand3]);
                go.GetComponent<PlayerCard>().DrawPlayerMiniAttributes(suitablePlayers[rand3], true);
                go.GetComponent<PlayerCard>().GetPlayerImage(suitablePlayers[rand3]);
            }
        }
        else
        {
            playercardscontainer.transform.Find("Left").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides every panel and shows the bundles panel. Like the other Show methods it leaves the
    /// desktop tab highlight alone; DrawShopScreen sets that.
    /// </summary>
    public void ShowBundles()
    {
        hideAllContainers();
        bundlesContainer.gameObject.SetActive(true);
    }
    /// <summary>
    /// Hides every panel and shows the cash panel, whose labels and amounts were fixed by
    /// InitShopScreen.
    /// </summary>
    public void ShowCash()
    {
        hideAllContainers();
        cashContainer.gameObject.SetActive(true);
    }
    /// <summary>
    /// Hides every panel and shows the club points panel.
    /// </summary>
    public void ShowPoints()
    {
        hideAllContainers();
        clubPointsContainer.gameObject.SetActive(true);
    }
    /// <summary>
    /// Hides every panel and shows the credits panel, whose cost labels may later be rewritten by
    /// the shop price methods.
    /// </summary>
    public void ShowCredits()
    {
        hideAllContainers();
        creditsContainer.gameObject.SetActive(true);

    }
}
