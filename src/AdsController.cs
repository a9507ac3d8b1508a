using UnityEngine;

/// <summary>
/// The component on the "AdsController" prefab: shows the ad network's interstitial after a match
/// report and its rewarded video behind the overview's free-cash tile. A video watched to the end
/// pays the free cash, the same cash as the free bonus pack's cash prize, booked as other income.
/// </summary>
public class AdsController : MonoBehaviour
{
    static AdsController instance;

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
        AdNetwork.Load("interstitial");
    }

    public void ShowInterstitial()
    {
        AdNetwork.Show("interstitial", null);
    }

    public void ShowRewardVideo()
    {
        AdNetwork.Show("rewardedVideo", watched =>
        {
            if (watched) PayFreeCash();
        });
    }

    void PayFreeCash()
    {
        float cash = Game.instance.GetCashAmount(25000000) / 50f;
        ManagedClub club = Game.instance.ManagedClub[Game.instance.g_currUser];
        club.Balance += cash;
        club.BalanceSheet[club.CurrentBalanceSheet].OtherIncome += cash;
        UI.GetInstance().UpdateTopBar();
        Helpers.ShowToast("+" + Helpers.GetValueText(cash, true));
        Save.SaveData(Save.currentSlot, true);
    }
}
