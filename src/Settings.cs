/*
 * Static handlers behind settings and debug buttons. Each one toggles a single value and writes
 * the new state into the caller's Text or button. The value is either a field on the shared Game
 * instance, a setting on the current user's managed club, or a PlayerPrefs key. The audio and
 * shadow toggles also recolour their button (green for on, red for off) and take the label from
 * Translation, while the debug toggles use fixed English labels. The Music and SFX keys store 0
 * for on and 1 for off, whereas ShadowsEnabled and NewPlayerValues store 1 for on. A missing key
 * reads as 0, which means sound on, shadows off and new player values off.
 */
using SimpleJSON;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Cycles OFF, then WIN, then LOSE, then back to OFF. The label is then taken from
    /// GetForceResultsText, so the button text always matches the stored mode.
    /// </summary>
    public static void ToggleForceResults(Text buttonText)
    {
        switch (Game.instance.debugForceResults)
        {
            case Game.DebugForceResults.LOSE:
                Game.instance.debugForceResults = Game.DebugForceResults.OFF;
                break;
            case Game.DebugForceResults.OFF:
                Game.instance.debugForceResults = Game.DebugForceResults.WIN;
                break;
            case Game.DebugForceResults.WIN:
                Game.instance.debugForceResults = Game.DebugForceResults.LOSE;
                break;
        }
        buttonText.text = GetForceResultsText();
    }

    /// <summary>
    /// Maps the current forced-result mode to its label; any enum value other than the three
    /// handled ones falls through to "ERROR".
    /// </summary>
    public static string GetForceResultsText()
    {
        switch (Game.instance.debugForceResults)
        {
            case Game.DebugForceResults.LOSE:
                return "ALWAYS LOSE";
            case Game.DebugForceResults.OFF:
                return "OFF";
            case Game.DebugForceResults.WIN:
                return "ALWAYS WIN";
        }
        return "ERROR";
    }

    /// <summary>
    /// Only 0 flips to 1 (labelled "2D Pitch"); any other stored value, not just 1, resets to 0
    /// ("Quick Engine").
    /// </summary>
    public static void ToggleMatchdayType(Text matchTypeText)
    {
        if (Game.instance.ManagedClub[Game.instance.g_currUser].MatchdayType == 0)
        {
            Game.instance.ManagedClub[Game.instance.g_currUser].MatchdayType = 1;
            matchTypeText.text = "2D Pitch";
        }
        else
        {
            Game.instance.ManagedClub[Game.instance.g_currUser].MatchdayType = 0;
            matchTypeText.text = "Quick Engine";
        }
    }

    public static void ToggleUnlimitedTraining(Text trainingDebugText)
    {
        // The training screen is created first because both branches call into UI's
        // trainingScreen, which may not exist yet.
        UI.GetInstance().CheckForAndCreateScreenIfNeeded(Constants.TRAINING_SCREEN);
        if (Game.instance.debugUnlimitedTraining)
        {
            UI.GetInstance().trainingScreen.DisableUnlimitedTraining();
            trainingDebugText.text = "OFF";
            Game.instance.debugUnlimitedTraining = false;
        }
        else
        {
            UI.GetInstance().trainingScreen.EnableUnlimitedTraining();
            trainingDebugText.text = "ON";
            Game.instance.debugUnlimitedTraining = true;
        }
    }

    public static bool IsNewPlayerValues()
    {
        // A missing key counts as 0, so new player values are off until toggled; only a stored 1
        // returns true.
        int newValue = PlayerPrefs.HasKey("NewPlayerValues") ? PlayerPrefs.GetInt("NewPlayerValues") : 0;
        return newValue == 1 ? true : false;
    }

    public static void ToggleNewPlayerValues(Text buttonText)
    {
        // A missing key or 0 becomes 1, and anything else becomes 0; the label is then read back
        // from the value just stored.
        PlayerPrefs.SetInt("NewPlayerValues", !PlayerPrefs.HasKey("NewPlayerValues") || PlayerPrefs.GetInt("NewPlayerValues") == 0 ? 1 : 0);
        buttonText.text = PlayerPrefs.GetInt("NewPlayerValues") == 1 ? "ON" : "OFF";
    }

    public static void ToggleMusic(GameObject musicBtn)
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so music starts as on. A stored 0 means
        // on, and this branch switches it to 1 (off).
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            musicBtn.transform.Find("Button/Text").GetComponent<Text>().text = Translation.GetText("off");
            musicBtn.transform.Find("Button").GetComponent<Image>().color = Helpers.HexToColour("FF0000FF");
            PlayerPrefs.SetInt("Music", 1);
        }
        else
        {
            musicBtn.transform.Find("Button/Text").GetComponent<Text>().text = Translation.GetText("on");
            musicBtn.transform.Find("Button").GetComponent<Image>().color = Helpers.HexToColour("25B800FF");
            PlayerPrefs.SetInt("Music", 0);
        }
        // Runs after the preference is written in either branch, so the menu background music is
        // reloaded under the new setting.
        GameObject.Find("AudioController").GetComponent<AudioController>().LoadBackgroundMusic(AudioController.SoundToPlay.MENU_BACKGROUND);
    }

    public static void ToggleSFX(GameObject sfxBtn)
    {
        // Same convention as music (0 on, 1 off), but no audio is reloaded afterwards.
        if (PlayerPrefs.GetInt("SFX") == 0)
        {
            sfxBtn.transform.Find("Button/Text").GetComponent<Text>().text = Translation.GetText("off");
            sfxBtn.transform.Find("Button").GetComponent<Image>().color = Helpers.HexToColour("FF0000FF");
            PlayerPrefs.SetInt("SFX", 1);
        }
        else
        {
            sfxBtn.transform.Find("Button/Text").GetComponent<Text>().text = Translation.GetText("on");
            sfxBtn.transform.Find("Button").GetComponent<Image>().color = Helpers.HexToColour("25B800FF");
            PlayerPrefs.SetInt("SFX", 0);
        }
    }

    public static void ToggleShadows(GameObject shadowsBtn)
    {
        // Opposite convention to the audio keys: 1 means shadows on. A missing key therefore
        // starts with shadows off, and the first press enables hard shadows.
        if (PlayerPrefs.GetInt("ShadowsEnabled") == 0)
        {
            shadowsBtn.transform.Find("Button/Text").GetComponent<Text>().text = Translation.GetText("on");
            shadowsBtn.transform.Find("Button").GetComponent<Image>().color = Helpers.HexToColour("25B800FF");
            PlayerPrefs.SetInt("ShadowsEnabled", 1);

            QualitySettings.shadows = ShadowQuality.HardOnly;
        }
        else
        {
            shadowsBtn.transform.Find("Button/Text").GetComponent<Text>().text = Translation.GetText("off");
            shadowsBtn.transform.Find("Button").GetComponent<Image>().color = Helpers.HexToColour("FF0000FF");
            QualitySettings.shadows = ShadowQuality.Disable;
            PlayerPrefs.SetInt("ShadowsEnabled", 0);
        }
    }
}
