// Stand-in for the game's ads controller (AdsController, the component on the "AdsController"
// prefab that wraps the ad network). No ads network here: an interstitial is shown and closed at
// once; a rewarded video counts as watched to the end and earns the free cash reward, the same
// cash as the free bonus pack's cash prize, booked as other income. Each is logged.
using UnityEngine;

public class AdsController : MonoBehaviour
{
    static AdsController instance;
    bool interstitialLoaded;

    public static AdsController Instance
    {
        get
        {
            if (instance == null) instance = FindObjectOfType<AdsController>() ?? new GameObject("AdsController").AddComponent<AdsController>();
            return instance;
        }
    }

    void Awake() { if (instance == null) instance = this; }

    public void LoadInterstitial()
    {
        interstitialLoaded = true;
        Debug.Log("Ads (stand-in): interstitial loaded");
    }

    public void ShowInterstitial()
    {
        Debug.Log("Ads (stand-in): interstitial " + (interstitialLoaded ? "shown and closed" : "not loaded, shown and closed anyway"));
        interstitialLoaded = false;
    }

    public void ShowRewardVideo()
    {
        Debug.Log("Ads (stand-in): rewarded video shown and watched to the end");
        float cash = Game.instance.GetCashAmount(25000000) / 50f;
        ManagedClub club = Game.instance.ManagedClub[Game.instance.g_currUser];
        club.Balance += cash;
        club.BalanceSheet[club.CurrentBalanceSheet].OtherIncome += cash;
        UI.GetInstance().UpdateTopBar();
        Helpers.ShowToast("+" + Helpers.GetValueText(cash, true));
        Save.SaveData(Save.currentSlot, true);
    }
}
