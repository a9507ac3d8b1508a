using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Updates the app's own display while the game runs on: the date on the loading spinner's game
/// calendar as Continue moves the clock on.
/// </summary>
public static class AppInterface
{
    public static void UpdateSpinnerDate(DateTime date)
    {
        GameObject overlay = GameObject.Find("OverlayCanvas");
        if (overlay == null)
        {
            return;
        }
        Transform calendar = overlay.transform.Find("LoadSpinner/LoadingPanel/GameCalendar");
        if (calendar == null || !calendar.gameObject.activeInHierarchy)
        {
            return;
        }
        string language = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
        CultureInfo culture;
        try
        {
            culture = CultureInfo.CreateSpecificCulture(language == "en-EN" || language == string.Empty ? "en-GB" : language);
        }
        catch (CultureNotFoundException)
        {
            culture = CultureInfo.InvariantCulture;
        }
        calendar.Find("Game Date").GetComponentInChildren<Text>().text = date.ToString("ddd dd MMM yyyy", culture);
        calendar.Find("Game Time").GetComponentInChildren<Text>().text = date.ToString("hh:mm tt", culture);
    }
}
