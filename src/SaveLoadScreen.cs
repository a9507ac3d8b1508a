using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The save/load modal's slot list ("BottomPanel/Slots/Slot0".."Slot7", each a button with "Name"
/// and "Info" texts). In load mode a used slot loads that career; in save mode a slot takes the
/// career in play; for a new game the chosen slot becomes the career's slot and the club picked on
/// the club picker is taken over. Overwriting another career asks first. Only the slots that the
/// server gives the account are offered (a used slot beyond them still loads).
/// </summary>
public class SaveLoadScreen : MonoBehaviour
{
    public static SaveLoadScreen instance;
    static bool newGame;
    static bool loadGame;

    void Awake()
    {
        instance = this;
    }

    public static void init(bool isNewGame, bool isLoadGame)
    {
        newGame = isNewGame;
        loadGame = isLoadGame;
        instance = FindObjectOfType<SaveLoadScreen>();
        if (instance == null)
        {
            GameObject modal = GameObject.Find("SaveLoadModal(Clone)");
            instance = modal != null ? modal.AddComponent<SaveLoadScreen>() : new GameObject("SaveLoadScreen").AddComponent<SaveLoadScreen>();
        }
    }

    public void drawSaveSlots()
    {
        Dictionary<int, SaveMetadata> saves = Save.GetSaveGameSlotMetadata();
        int offered;
        if (!int.TryParse(PlayerPrefs.GetString(Constants.PREFS_SERVER_SAVE_SLOTS), out offered)) offered = Constants.SAVE_GAME_NUM_SLOTS;
        for (int slot = 0; slot < Constants.SAVE_GAME_NUM_SLOTS; slot++)
        {
            int thisSlot = slot;
            Transform row = transform.Find("BottomPanel/Slots/Slot" + slot);
            SaveMetadata metadata;
            bool used = saves.TryGetValue(slot, out metadata);
            string slotName = Translation.TemplateReplace(Translation.GetText("slot-with-number"), new Dictionary<string, string> { { "Slot Number", (slot + 1).ToString() } });
            row.Find("Name").GetComponent<Text>().text = used ? slotName + ": " + metadata.Name : slotName;
            row.Find("Info").GetComponent<Text>().text = !used ? string.Empty
                : Translation.GetText("Game-Date") + ": " + metadata.GameDate.ToString("dd/MM/yyyy") + "  "
                  + Translation.GetText("position") + ": " + metadata.LeaguePosition + "  "
                  + Translation.GetText("cash") + ": " + Helpers.GetValueText(metadata.Balance, true) + "  "
                  + Translation.GetText("saved-on") + ": " + metadata.SaveDate.ToString("dd/MM/yyyy");

            Button button = row.GetComponent<Button>();
            button.onClick.RemoveAllListeners();
            button.interactable = !loadGame || used;
            button.onClick.AddListener(() => SlotChosen(thisSlot, used));
            row.gameObject.SetActive(slot < offered || loadGame && used);
        }
    }

    void SlotChosen(int slot, bool used)
    {
        if (loadGame)
        {
            ModalController.Instance().CloseAllModals();
            UI.GetInstance().StartCoroutine(UI.GetInstance().LoadSaveGameButtonClickHandler(slot));
            return;
        }
        System.Action take = newGame ? (System.Action)(() => StartNewGame(slot)) : () => SaveToSlot(slot);
        if (used && (newGame || slot != Save.currentSlot))
        {
            ModalController.Instance().ShowConfirmModal(Translation.GetText("save-game-slots"), Translation.GetText("confirm"), () => { ModalController.Instance().CloseModal(); take(); }, Translation.GetText("save"));
        }
        else
        {
            take();
        }
    }

    static void StartNewGame(int slot)
    {
        Save.currentSlot = slot;
        ModalController.Instance().CloseAllModals();
        ClubPickerScreen picker = UI.GetInstance().clubPickerScreen != null ? UI.GetInstance().clubPickerScreen : FindObjectOfType<ClubPickerScreen>();
        picker.LaunchPickClubCoroutine(ClubPickerScreen.getPickedClubID());
    }

    void SaveToSlot(int slot)
    {
        Save.SaveData(slot, true);
        drawSaveSlots();
    }
}
