/*
 * Handles two kinds of purchase for the current club. Real-money products go through
 * ShopPurchaseManager (or a separate payment call for one application identifier), are checked by
 * the server in VerifyWithServerInAppProduct, and are granted by product id in
 * GivePurchasedProduct. Spending in-game credits on club points, cash injections or a facilities
 * reset posts a "sync" request, and its callback applies the balance and amount the server
 * returns. Each request stores its source object, product name, cost and amount in static fields
 * that its callback reads back, so a second request of the same kind before the reply overwrites
 * that context. Initialise must run before prices or purchases are used.
 */
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Purchasing;
using UnityEngine.Analytics;

/// <summary>
/// Serializable container pairing a list of prices with a currency code.
/// </summary>
[Serializable]
public class ShopPricesData
{
    public List<float> prices;
    public string currencyCode;
}

public class Shop : MonoBehaviour
{
    /// <summary>
    /// Created only by Initialise; until then it is null, and GetShopPrices and
    /// PurchaseInAppProduct cannot run.
    /// </summary>
    private static ShopPurchaseManager shopPurchaseManager;

    /// <summary>
    /// Pending-request context: these statics are written when a credit-spending request is posted
    /// and read by its callback, which otherwise has only the server response to go on.
    /// </summary>
    public static string buyClubPointsProductName = string.Empty;
    public static string buyCashInjectionProductName = string.Empty;

    /// <summary>
    /// Source object of the last real-money purchase, read by GivePurchasedProduct when it grants
    /// credits.
    /// </summary>
    public static GameObject buttonSource;
    public static GameObject giveClubPointsSource;
    public static int buyClubPointsCost;
    public static int buyClubPointsAmount;
    public static GameObject giveCashInjectionSource;
    public static int buyCashInjectionCost;
    public static double buyCashInjectionAmount;

    public static void Initialise()
    {
        shopPurchaseManager = new ShopPurchaseManager();
    }

    public static Dictionary<string, string> GetShopPrices()
    {
        return shopPurchaseManager.GetShopPrices();
    }

    /// <summary>
    /// For one application identifier, the six credit packs and three bundles are refused with the
    /// not-enough-credits modal, and every other id goes to Game.WanCMSPaymentInit. All other
    /// builds buy through the purchase manager. The source is recorded after the purchase call
    /// returns, for use when the verified product is granted.
    /// </summary>
    public static void PurchaseInAppProduct(string id, GameObject source)
    {
        if (Application.identifier == "com.jallevik.sm2018")
        {
            if (id == "smc_credits_1" || id == "smc_credits_2" || id == "smc_credits_3" || id == "smc_credits_4" || id == "smc_credits_5" || id == "smc_credits_6" || id == "smc_bundle_1" || id == "smc_bundle_2" || id == "smc_bundle_3")
            {
                ShowNotEnoughCreditsModal();
            }
            else
            {
                Game.instance.WanCMSPaymentInit(id);
            }
        }
        else
        {
            shopPurchaseManager.PurchaseInAppProduct(id);
        }

        Shop.buttonSource = source;
    }

    /// <summary>
    /// Posts a "buycredits" action carrying the product id, purchase token, localized price,
    /// currency, transaction id and receipt; userid is sent only when given. The loading overlay
    /// shown here is hidden by the callback.
    /// </summary>
    public static void VerifyWithServerInAppProduct(Product product, string purchaseToken, string userID = null)
    {
        UI.GetInstance().ShowGenericLoading();

        AjaxRequest ajax = new AjaxRequest();
        Dictionary<string, string> parameters = new Dictionary<string, string>();

        parameters.Add("action", "buycredits");
        parameters.Add("productid", product.definition.id);
        parameters.Add("transactionid", purchaseToken);
        parameters.Add("localprice", product.metadata.localizedPrice.ToString());
        parameters.Add("currencycode", product.metadata.isoCurrencyCode);
        parameters.Add("orderid", product.transactionID);
        parameters.Add("receipt", product.receipt);

        if (userID != null)
            parameters.Add("userid", userID);

        ajax.Post(parameters, VerifyWithServerInAppProductCallback);
    }

    /// <summary>
    /// Hides the loading overlay before reading the verdict. When verified, the product granted is
    /// the id the server echoes back, and the server's currency and revenue strings are reported to
    /// AppsFlyer and Unity Analytics. Otherwise only a toast is shown and nothing is granted.
    /// </summary>
    public static void VerifyWithServerInAppProductCallback(WWW response)
    {
        UI.GetInstance().HideGenericLoading();

        JSONNode jsonResponse = JSON.Parse(response.text);
        bool verificationSuccess = jsonResponse["verified"].AsBool;
        if (verificationSuccess)
        {
            string productID = jsonResponse["productid"].Value;
            GivePurchasedProduct(productID);
            string currencyString = jsonResponse["af_currency"].Value;
            string revenueString = jsonResponse["af_revenue"].Value;
            Dictionary<string, string> eventParams = new Dictionary<string, string>();
            eventParams.Add("af_content_id", productID);
            eventParams.Add("af_currency", currencyString);
            eventParams.Add("af_revenue", revenueString);
            AppsFlyerPluginWrapper.TrackRichEvent("af_purchase", eventParams);

            // Unity Analytics Reporting
            Analytics.CustomEvent("Purchase", new Dictionary<string, object>
            {
                { "Type", productID },
                { "CurrencyCode", currencyString },
                { "Revenue", revenueString }
            });
        }
        else
        {
            Helpers.ShowToast(Translation.GetText("purchase-could-not-be-verified") + ".");
        }
    }

    /// <summary>
    /// Unknown ids fall through the switch and grant nothing. Bundles give credits, club points and
    /// a cash amount scaled by team rating through GetCashAmount. smc_credits_1_0 grants the same
    /// as smc_bundle_1 and also updates the shop offer date. Plain credit packs only add credits.
    /// </summary>
    public static void GivePurchasedProduct(string productID)
    {
        switch (productID)
        {
            case "smc_bundle_1":
                GiveBundle(1000, GetCashAmount(75000000), 10, Shop.buttonSource);
                break;
            case "smc_credits_1_0":
                GiveBundle(1000, GetCashAmount(75000000), 10, Shop.buttonSource);
                ModalController.Instance().updateShopOfferDateAfterPurchase();
                break;
            case "smc_bundle_2":
                GiveBundle(3000, GetCashAmount(255000000), 20, Shop.buttonSource);
                break;
            case "smc_bundle_3":
                GiveBundle(5000, GetCashAmount(1000000000), 50, Shop.buttonSource);
                break;
            case "smc_credits_1":
                Game.instance.AddSMCredits(1000, Shop.buttonSource);
                break;
            case "smc_credits_2":
                Game.instance.AddSMCredits(3000, Shop.buttonSource);
                break;
            case "smc_credits_3":
                Game.instance.AddSMCredits(5000, Shop.buttonSource);
                break;
            case "smc_credits_4":
                Game.instance.AddSMCredits(11500, Shop.buttonSource);
                break;
            case "smc_credits_5":
                Game.instance.AddSMCredits(17500, Shop.buttonSource);
                break;
            case "smc_credits_6":
                Game.instance.AddSMCredits(35000, Shop.buttonSource);
                break;
        }
    }

    /// <summary>
    /// Scales a base cash amount by ((average rating + 7) / 100) to the 15th power, so an average
    /// of 93 leaves it unchanged and anything lower shrinks it steeply. Example: base 75,000,000
    /// with average 73 gives 75,000,000 × 0.8^15 ≈ 2,638,800, which rounds to 11 × 250,000 =
    /// 2,750,000.
    /// </summary>
    public static float GetCashAmount(int cashAmount)
    {
        int clubFormationID = Game.instance.ManagedClub[Game.instance.g_currUser].FormationID;
        Team g_team = new Team();
        g_team.clubid = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
        // The double average is truncated to int before use, so 72.9 counts as 72.
        int averageRating = (int)AverageTeamRatingForShopPrices();
        float newCashAmount = cashAmount * Mathf.Pow((averageRating + 7) / 100f, 15);

        // So that we don't send any strange values to the server like 3.007754E+07.
        double rounded = Math.Round(newCashAmount / 250000d) * 250000d;    // round to the nearest multiple of 250K
        // Math.Round uses banker's rounding, so an exact half goes to the even multiple: 2,625,000
        // / 250,000 = 10.5 becomes 10 × 250,000. With base 75,000,000 and average 50, the scaled
        // value is about 16,300, which rounds to 0 and is then raised to the 500,000 floor.
        newCashAmount = Convert.ToSingle(rounded);

        // If for some reason the team rating is too low, the cash injection may be so low it is not offered by the game

        if (rounded < 500000)
            newCashAmount = 500000;

        return newCashAmount;
    }

    public static void UseCoinsProduct(string action, int id)
    {
        UseCoinsProduct(action, id.ToString());
    }

    public static void UseCoinsProduct(string action, string id)
    {
        Helpers.NotImplemented();
    }

    public static void UseCoinsProductFire(string action, int id)
    {
        UseCoinsProductFire(action, id.ToString());
    }

    public static bool UseCoinsProductFire(string action, string id)
    {
        Helpers.NotImplemented();
        return true;
    }

    public static void DownloadShopItem(int product)
    {
        Helpers.NotImplemented();
    }

    public static void ShopItemDraw()
    {
        Helpers.NotImplemented();
    }

    /// <summary>
    /// Spends credits on club points. The credit cost must match one of six tiers (100, 400, 600,
    /// 1000, 2000, 3500) to get a product name. An unlisted cost, or a cost above the current
    /// credits, shows the not-enough-credits modal without posting anything.
    /// </summary>
    public static void GiveClubPoints(int clubPoints, int creditsToTake, GameObject source)
    {
        string giveClubPointsProductName = string.Empty;
        switch (creditsToTake)
        {
            case (100):
                giveClubPointsProductName = "clubpoints1";
                break;
            case (400):
                giveClubPointsProductName = "clubpoints2";
                break;
            case (600):
                giveClubPointsProductName = "clubpoints3";
                break;
            case (1000):
                giveClubPointsProductName = "clubpoints4";
                break;
            case (2000):
                giveClubPointsProductName = "clubpoints5";
                break;
            case (3500):
                giveClubPointsProductName = "clubpoints6";
                break;
        }

        if (Game.instance.SMCredits - creditsToTake >= 0 && giveClubPointsProductName.Length > 0)
        {
            // Limit bot trading
            if (Application.identifier == "com.jallevik.sm2018")
            {
                // For one application identifier, a daily cap is kept in PlayerPrefs as a date
                // string and a count. The first purchase of a day resets the count to 1, later
                // ones increment it while it is below 5, and a sixth purchase that day is refused.
                // The count rises before the server replies, so failed requests still use up the
                // day's allowance.
                string today = System.DateTime.Now.ToString("yyyy/MM/dd");
                string lastDay = PlayerPrefs.HasKey("ChinaShopCoinsDate") ? PlayerPrefs.GetString("ChinaShopCoinsDate") : String.Empty;
                if (lastDay == String.Empty || lastDay != today)
                {
                    PlayerPrefs.SetString("ChinaShopCoinsDate", today);
                    PlayerPrefs.SetInt("ChinaShopCoinsCount", 1);
                }
                else if (PlayerPrefs.GetInt("ChinaShopCoinsCount") < 5)
                {
                    PlayerPrefs.SetInt("ChinaShopCoinsCount", PlayerPrefs.GetInt("ChinaShopCoinsCount") + 1);
                }
                else
                {
                    ShowNotEnoughCreditsModal();
                    return;
                }
            }

            // Stored for GiveClubPointsCallback, which needs the source for the token animation
            // and the cost and amount for analytics and the local fallback.
            giveClubPointsSource = source;
            buyClubPointsProductName = giveClubPointsProductName;
            buyClubPointsCost = creditsToTake;
            buyClubPointsAmount = clubPoints;

            UI.GetInstance().ShowGenericLoading();

            AjaxRequest ajax = new AjaxRequest();
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("action", "sync");
            parameters.Add("productname", giveClubPointsProductName);
            parameters.Add("credits", creditsToTake.ToString());
            parameters.Add("points", clubPoints.ToString());
            parameters.Add("clubdataid", Club.GetClubDataID(Game.instance.ManagedClub[0].ClubID).ToString());

            ajax.Post(parameters, GiveClubPointsCallback);
        }
        else
        {
            ShowNotEnoughCreditsModal();
        }
    }

    /// <summary>
    /// On success, the balance and points the server returns are applied. On failure, the one
    /// application identifier still grants the stored amount locally, taking the stored cost from
    /// the current credits; other builds only show the modal.
    /// </summary>
    public static void GiveClubPointsCallback(WWW response)
    {
        UI.GetInstance().HideGenericLoading();

        JSONNode jsonResponse = JSON.Parse(response.text);
        bool success = jsonResponse["success"].AsBool;
        if (success)
        {
            // Unity Analytics Reporting
            AppsFlyerPluginWrapper.TrackRichEvent("InGamePurchase",
                new Dictionary<string, string>()
                {
                    { "Type", Shop.buyClubPointsProductName },
                    { "Amount", Shop.buyClubPointsCost.ToString() }
                }
            );
            Analytics.CustomEvent("InGamePurchase", new Dictionary<string, object>{
                { "Type", Shop.buyClubPointsProductName },
                { "Amount", Shop.buyClubPointsCost }
            });

            updateClubPoints(jsonResponse["balance"].AsInt, jsonResponse["posted"]["points"].AsInt);
        }
        else
        {
            // Limit bot trading
            if (Application.identifier == "com.jallevik.sm2018")
            {
                updateClubPoints(Game.instance.smCredits - Shop.buyClubPointsCost, Shop.buyClubPointsAmount);
            }
            else
            {
                ShowNotEnoughCreditsModal();
            }
        }
    }

    /// <summary>
    /// The balance replaces the stored credit value rather than adding to it, while points are
    /// added. The slot is then saved, and tokens are animated from the recorded source when there
    /// is one.
    /// </summary>
    public static void updateClubPoints(int balance, int points)
    {
        Game.instance.SaveSMCreditValue(balance);
        Game.instance.AddClubPoints(points);

        UI.GetInstance().UpdateTopBar();
        Save.SaveData(Save.currentSlot, true);
        if (Shop.giveClubPointsSource != null)
        {
            UI.GetInstance().DrawTokensFlying(Shop.giveClubPointsSource);
        }
    }

    /// <summary>
    /// Shows a confirm modal whose action opens the shop screen on the credits tab and then closes
    /// all modals.
    /// </summary>
    private static void ShowNotEnoughCreditsModal()
    {
        if (Game.instance.IsChinaBuild)
        {
            ModalController.Instance().ShowConfirmModal(Translation.GetText("not-enough-credits"), Translation.GetText("not-enough-credits"), delegate ()
                   {
                       UI.GetInstance().ChangeScreen(Constants.SHOP_SCREEN, ShopScreen.ScreenTypes.Credits);
                       ModalController.Instance().CloseAllModals();
                   }, Translation.GetText("go-to-shop"));
        }
        else
        {
            ModalController.Instance().ShowConfirmModal(Translation.GetText("not-enough-credits"), Translation.GetText("not-enough-credits"), delegate ()
                   {
                       UI.GetInstance().ChangeScreen(Constants.SHOP_SCREEN, ShopScreen.ScreenTypes.Credits);
                       ModalController.Instance().CloseAllModals();
                   }, Translation.GetText("go-to-shop"));
        }
    }

    /// <summary>
    /// Credits are added first, so the later calls receive the already-raised balance and write it
    /// back unchanged while adding the cash and club points. Each update call saves the slot and
    /// this method saves once more. The animations come from giveCashInjectionSource and
    /// giveClubPointsSource, not from source.
    /// </summary>
    public static void GiveBundle(int credits, double cash, int clubPoints, GameObject source)
    {
        Game.instance.AddSMCredits(credits, source);
        updateCashInjection(Game.instance.SMCredits, cash);
        updateClubPoints(Game.instance.SMCredits, clubPoints);
        Save.SaveData(Save.currentSlot, true);
    }

    /// <summary>
    /// Does nothing at all when creditsToTake is zero or negative. Otherwise it mirrors
    /// GiveClubPoints: six cost tiers (500, 1200, 1800, 3500, 6500, 10000), the same credit check
    /// and modal, and a separate daily counter under its own PlayerPrefs keys.
    /// </summary>
    public static void GiveCashInjection(double amount, GameObject source, int creditsToTake)
    {
        if (creditsToTake > 0)
        {
            string giveCashInjectionProductName = string.Empty;
            switch (creditsToTake)
            {
                case (500):
                    giveCashInjectionProductName = "cashinjection1";
                    break;
                case (1200):
                    giveCashInjectionProductName = "cashinjection2";
                    break;
                case (1800):
                    giveCashInjectionProductName = "cashinjection3";
                    break;
                case (3500):
                    giveCashInjectionProductName = "cashinjection4";
                    break;
                case (6500):
                    giveCashInjectionProductName = "cashinjection5";
                    break;
                case (10000):
                    giveCashInjectionProductName = "cashinjection6";
                    break;
            }

            if (Game.instance.SMCredits - creditsToTake >= 0 && giveCashInjectionProductName.Length > 0)
            {
                // Limit bot trading
                if (Application.identifier == "com.jallevik.sm2018")
                {
                    string today = System.DateTime.Now.ToString("yyyy/MM/dd");
                    string lastDay = PlayerPrefs.HasKey("ChinaShopCashDate") ? PlayerPrefs.GetString("ChinaShopCashDate") : String.Empty;
                    if (lastDay == String.Empty || lastDay != today)
                    {
                        PlayerPrefs.SetString("ChinaShopCashDate", today);
                        PlayerPrefs.SetInt("ChinaShopCashCount", 1);
                    }
                    else if (PlayerPrefs.GetInt("ChinaShopCashCount") < 5)
                    {
                        PlayerPrefs.SetInt("ChinaShopCashCount", PlayerPrefs.GetInt("ChinaShopCashCount") + 1);
                    }
                    else
                    {
                        ShowNotEnoughCreditsModal();
                        return;
                    }
                }
                // Read back by GiveCashInjectionCallback for analytics, the local fallback and the
                // cash animation.
                giveCashInjectionSource = source;
                buyCashInjectionProductName = giveCashInjectionProductName;
                buyCashInjectionCost = creditsToTake;
                buyCashInjectionAmount = amount;

                UI.GetInstance().ShowGenericLoading();

                AjaxRequest ajax = new AjaxRequest();
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters.Add("action", "sync");
                parameters.Add("productname", giveCashInjectionProductName);
                parameters.Add("credits", creditsToTake.ToString());
                parameters.Add("amount", amount.ToString());
                parameters.Add("clubdataid", Club.GetClubDataID(Game.instance.ManagedClub[0].ClubID).ToString());

                ajax.Post(parameters, GiveCashInjectionCallback);
            }
            else
            {
                ShowNotEnoughCreditsModal();
            }
        }
    }

    /// <summary>
    /// Same flow as GiveClubPointsCallback, but the granted cash is the "amount" the server posts
    /// back, read as a double.
    /// </summary>
    public static void GiveCashInjectionCallback(WWW response)
    {
        UI.GetInstance().HideGenericLoading();

        JSONNode jsonResponse = JSON.Parse(response.text);
        bool success = jsonResponse["success"].AsBool;
        if (success)
        {
            AppsFlyerPluginWrapper.TrackRichEvent("InGamePurchase",
                new Dictionary<string, string>()
                {
                    { "Type", Shop.buyCashInjectionProductName },
                    { "Amount", Shop.buyCashInjectionCost.ToString() }
                }
            );
            Analytics.CustomEvent("InGamePurchase", new Dictionary<string, object>{
                { "Type", Shop.buyCashInjectionProductName },
                { "Amount", Shop.buyCashInjectionCost }
            });

            updateCashInjection(jsonResponse["balance"].AsInt, jsonResponse["posted"]["amount"].AsDouble);
        }
        else
        {
            // Limit bot trading
            if (Application.identifier == "com.jallevik.sm2018")
            {
                updateCashInjection(Game.instance.smCredits - Shop.buyCashInjectionCost, Shop.buyCashInjectionAmount);
            }
            else
            {
                ShowNotEnoughCreditsModal();
            }
        }
    }

    /// <summary>
    /// Adds the amount both to the club balance and to the cash injection entry of the current
    /// balance sheet. It then overwrites the credit value with balance, redraws the top bar and
    /// saves the slot.
    /// </summary>
    public static void updateCashInjection(int balance, double amount)
    {
        Game.instance.ManagedClub[Game.instance.g_currUser].Balance += amount;
        Game.instance.ManagedClub[Game.instance.g_currUser].BalanceSheet[Game.instance.ManagedClub[Game.instance.g_currUser].CurrentBalanceSheet].CashInjection += amount;
        Game.instance.SaveSMCreditValue(balance);

        UI.GetInstance().UpdateTopBar();
        Save.SaveData(Save.currentSlot, true);
        if (Shop.giveCashInjectionSource != null)
        {
            UI.GetInstance().DrawCashFlying(Shop.giveCashInjectionSource);
        }
    }

    /// <summary>
    /// Takes the first-team players of the first managed club, sorts their ratings highest first
    /// and averages the top numPlayers. With fewer players it averages all of them; with none,
    /// Enumerable.Average throws InvalidOperationException. Example: ratings 80, 70 and 60 with
    /// numPlayers 2 give 75.
    /// </summary>
    public static double AverageTeamRatingForShopPrices(int numPlayers = 15)
    {
        List<int> players = ClubPlayer.GetPlayers(Game.instance.ManagedClub[0].ClubID).Where(i => Player.GetStatus(i).firstTeam).ToList(); // Used only to sort Available, Injured, Suspended, etc.
        List<int> ratingsList = new List<int>();
        for (int f_index = 0; f_index < players.Count; f_index++)
        {
            int genericPlayerRating = Player.GetRating(players[f_index]);
            ratingsList.Add(genericPlayerRating);
        }
        ratingsList.Sort();
        ratingsList.Reverse();
        return ratingsList.Take(numPlayers).Average();
    }

    /// <summary>
    /// Requires at least 500 credits; below that it returns with no modal. The grass cut is reset
    /// locally right after posting, before the reply arrives, so it stays reset even if the server
    /// refuses.
    /// </summary>
    public static void ResetFacilities()
    {
        if (Game.instance.SMCredits >= 500)
        {
            UI.GetInstance().ShowGenericLoading();

            AjaxRequest ajax = new AjaxRequest();
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("action", "sync");
            parameters.Add("productname", "resetfacilities");
            parameters.Add("credits", 500.ToString());
            parameters.Add("clubdataid", Club.GetClubDataID(Game.instance.ManagedClub[0].ClubID).ToString());

            ajax.Post(parameters, ResetFacilitiesCallback);

            // Reset Grass Cut
            Stadium.yourGrassCut = 0;
            // Keyed per save slot, so other slots keep their grass cut.
            PlayerPrefs.SetInt("GrassCutType" + Save.currentSlot, 0);
        }
    }

    /// <summary>
    /// Only a successful reply changes game state. The server balance is stored; facilities, scouts
    /// and training are reset; and the facilities overview is created if needed before it is
    /// redrawn. A failure just hides the loading overlay.
    /// </summary>
    public static void ResetFacilitiesCallback(WWW response)
    {
        UI.GetInstance().HideGenericLoading();

        JSONNode jsonResponse = JSON.Parse(response.text);
        bool success = jsonResponse["success"].AsBool;
        if (success)
        {
            // Unity Analytics Reporting
            AppsFlyerPluginWrapper.TrackRichEvent("InGamePurchase",
                new Dictionary<string, string>()
                {
                    { "Type", "resetfacilities" },
                    { "Amount", 500.ToString() }
                }
            );
            Analytics.CustomEvent("InGamePurchase", new Dictionary<string, object>{
                { "Type", "resetfacilities" },
                { "Amount", 500 }
            });

            int newBalance = jsonResponse["balance"].AsInt;
            Game.instance.SaveSMCreditValue(newBalance);

            Facilities.ResetFacilities();
            Scouting.ResetScouts(false);
            Training.ResetTraining();
            ModalController.Instance().CloseAllModals();
            UI.GetInstance().CheckForAndCreateScreenIfNeeded(Constants.FACILITIES_OVERVIEW_SCREEN);
            UI.GetInstance().faciltiiesOverviewScreen.DrawFacilitiesOverviewScreen();
            UI.GetInstance().UpdateTopBar();
            Save.SaveData(Save.currentSlot, true);
        }
    }

}
