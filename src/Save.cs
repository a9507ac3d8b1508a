using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Career save slots. Slot n is the Easy Save file Constants.SAVE_GAME_FILENAME_PREFIX + n with
/// two tags: "game", the whole game state as ES2UserType_Game writes it (season and schedule,
/// associations, data, managed club with its inbox and balance, date, ...), and "metadata", the
/// SaveMetadata the slot lists show. The game is written first, so a slot only lists once its
/// game data is complete.
/// </summary>
public static class Save
{
    /// <summary>The slot of the career in play, -1 when none is loaded.</summary>
    public static int currentSlot = -1;
    public static int saveVersion = Constants.LATEST_SAVE_FILE_VERSION;
    public static string buildVersion = string.Empty;
    public static string saveDataPack = Constants.DATA_FILE_NAME;
    public static bool saveInProgress;
    /// <summary>Set when LoadData could not read the slot; the caller resets it.</summary>
    public static bool LoadGameFailure;

    static string lastError = string.Empty;

    static string SlotFile(int slot)
    {
        return Constants.SAVE_GAME_FILENAME_PREFIX + slot;
    }

    static string TagPath(int slot, string tag)
    {
        return SlotFile(slot) + Constants.SAVE_GAME_TAG_PREFIX + tag;
    }

    /// <summary>
    /// Writes the career to the slot. A failure is left for UI's save-error poll (Game.saveError,
    /// Game.isOutOfMemoryError); with showSaveToast the save indicator shows the outcome.
    /// </summary>
    public static void SaveData(int slot, bool showSaveToast)
    {
        Game game = Game.instance;
        if (slot < 0 || saveInProgress || game == null || game.ManagedClub == null || game.ManagedClub.Length == 0)
        {
            return;
        }
        Toast toast = null;
        if (showSaveToast && UI.GetInstance() != null)
        {
            toast = UI.GetInstance().getSaveToast();
            if (toast != null) toast.ShowSaveToast();
        }
        saveInProgress = true;
        bool saved = false;
        try
        {
            saveVersion = Constants.LATEST_SAVE_FILE_VERSION;
            ES2.Save(game, TagPath(slot, Constants.SAVE_GAME_TAG_GAME));
            ES2.Save(BuildMetadata(game), TagPath(slot, Constants.SAVE_GAME_TAG_METADATA));
            currentSlot = slot;
            saved = true;
        }
        catch (Exception e)
        {
            lastError = e.GetType().Name + ": " + e.Message;
            Debug.LogError("Save::SaveData() - slot " + slot + " - " + e);
            Game.isOutOfMemoryError = e is OutOfMemoryException;
            Game.saveError = true;
        }
        finally
        {
            saveInProgress = false;
        }
        if (toast != null && saved)
        {
            toast.ShowSaveToastDone();
        }
    }

    static SaveMetadata BuildMetadata(Game game)
    {
        ManagedClub managedClub = game.ManagedClub[game.g_currUser];
        int clubID = managedClub.ClubID;
        return new SaveMetadata
        {
            Name = clubID != 0 ? Club.GetName(clubID) : game.ManagedProfile != null ? game.ManagedProfile.managerName : string.Empty,
            ClubBadge = game.g_ClubData.ContainsKey(clubID) ? game.g_ClubData[clubID].LogoFilename ?? string.Empty : string.Empty,
            GameDate = game.CurrentDate,
            SaveDate = DateTime.Now,
            BuildVersion = string.IsNullOrEmpty(buildVersion) ? Application.version : buildVersion,
            DataFileName = saveDataPack,
            Balance = (int)Math.Max(Math.Min(managedClub.Balance, int.MaxValue), int.MinValue),
            LeaguePosition = clubID != 0 ? Club.GetLeaguePosition(clubID) : 0,
            clubId = clubID
        };
    }

    /// <summary>
    /// Reads the slot back into Game.instance: the game tag in the ten stages of ES2UserType_Game
    /// (one Easy Save load each, the serializer keeping its place), then re-links the cup fixtures
    /// to the schedule and rebuilds what the save does not hold.
    /// </summary>
    public static IEnumerator LoadData(int slot)
    {
        yield return null;
        Game game = Game.instance;
        LoadGameFailure = false;
        SaveMetadata metadata = LoadMetaData(slot);
        if (metadata == null || !ES2.Exists(TagPath(slot, Constants.SAVE_GAME_TAG_GAME)))
        {
            LoadGameFailure = true;
            yield break;
        }
        try
        {
            game.g_loadingSaveGame = true;
            for (int stage = 0; stage < 10; stage++)
            {
                ES2.Load<Game>(TagPath(slot, Constants.SAVE_GAME_TAG_GAME));
            }
            // The stages read back the flag as it was saved; it stays set while the loaded cups
            // are re-linked, so their results are not announced again.
            game.g_loadingSaveGame = true;

            currentSlot = slot;
            buildVersion = metadata.BuildVersion;
            saveDataPack = string.IsNullOrEmpty(metadata.DataFileName) ? Constants.DATA_FILE_NAME : metadata.DataFileName;

            // ManagerData is not written by its serializer: the data file's managers and the
            // user's own entry are restored.
            game.PopulateManagerDataAfterLoad();
            if (!game.g_ManagerData.ContainsKey(0))
            {
                game.g_ManagerData.Add(0, new ManagerData());
            }
            game.g_ManagerData[0].ClubID = game.ManagedClub[game.g_currUser].ClubID;

            Stadium.yourStadium = game.g_StadiumPieces;
            Stadium.yourStadiumGenerated = true;
            Cup.RefreshScheduleAfterGameLoad();
            ContinentalComp.RefreshScheduleAfterGameLoad();
            Helpers.ClearPlayerRatingCache();
            Helpers.calculateTableEntries();
        }
        catch (Exception e)
        {
            Debug.LogError("Save::LoadData() - slot " + slot + " - " + e);
            LoadGameFailure = true;
        }
        finally
        {
            game.g_loadingSaveGame = false;
        }
        yield return null;
    }

    public static SaveMetadata LoadMetaData(int slot)
    {
        string path = TagPath(slot, Constants.SAVE_GAME_TAG_METADATA);
        try
        {
            return ES2.Exists(path) ? ES2.Load<SaveMetadata>(path) : null;
        }
        catch (Exception e)
        {
            Debug.LogError("Save::LoadMetaData() - slot " + slot + " - " + e.Message);
            return null;
        }
    }

    /// <summary>The metadata of every used slot, by slot.</summary>
    public static Dictionary<int, SaveMetadata> GetSaveGameSlotMetadata()
    {
        Dictionary<int, SaveMetadata> slots = new Dictionary<int, SaveMetadata>();
        for (int slot = 0; slot < Constants.SAVE_GAME_NUM_SLOTS; slot++)
        {
            SaveMetadata metadata = LoadMetaData(slot);
            if (metadata != null)
            {
                slots.Add(slot, metadata);
            }
        }
        return slots;
    }

    /// <summary>The slot saved last (of the given slots, or of all), -1 when there is none.</summary>
    public static int GetMostRecentSaveID(Dictionary<int, SaveMetadata> slots)
    {
        if (slots == null)
        {
            slots = GetSaveGameSlotMetadata();
        }
        int mostRecent = -1;
        foreach (KeyValuePair<int, SaveMetadata> slot in slots)
        {
            if (mostRecent == -1 || slot.Value.SaveDate > slots[mostRecent].SaveDate)
            {
                mostRecent = slot.Key;
            }
        }
        return mostRecent;
    }

    /// <summary>The data file the last saved career was started with, null without saves.</summary>
    public static string getMostRecentSavesDataPackFilename()
    {
        Dictionary<int, SaveMetadata> slots = GetSaveGameSlotMetadata();
        int mostRecent = GetMostRecentSaveID(slots);
        if (mostRecent == -1 || string.IsNullOrEmpty(slots[mostRecent].DataFileName))
        {
            return null;
        }
        return slots[mostRecent].DataFileName;
    }

    public static bool isSaveSlotsEmpty()
    {
        return GetSaveGameSlotMetadata().Count == 0;
    }

    /// <summary>
    /// Reports the last save failure to the game server, with the customer and build.
    /// </summary>
    public static void SendErrorToDatabase()
    {
        Dictionary<string, string> form = new Dictionary<string, string>
        {
            { "action", "saveerror" },
            { "custid", PlayerPrefs.GetString(Constants.PREFS_SERVER_CID) },
            { "slot", currentSlot.ToString() },
            { "version", Application.version },
            { "error", lastError }
        };
        new AjaxRequest().Post(form, response => { });
    }
}
