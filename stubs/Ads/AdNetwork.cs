// Stand-in for the ad network that the game's AdsController (src/AdsController.cs) shows its ads
// through. No ad network here: an ad loads at once, and a shown ad finishes at once, watched to the
// end. Each is logged.
using System;
using UnityEngine;

public static class AdNetwork
{
    public static void Load(string placement)
    {
        Debug.Log("Ads (stand-in): " + placement + " loaded");
    }

    public static void Show(string placement, Action<bool> finished)
    {
        Debug.Log("Ads (stand-in): " + placement + " shown and watched to the end");
        if (finished != null) finished(true);
    }
}
