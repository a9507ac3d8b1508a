/*
 * Lets the player rename their manager: a button sends the text field's content to the server, and
 * the new name is applied locally straight away. ChangeUsername saves the old name in a static
 * field and writes the new one to PlayerPrefs, the managed profile, the top bar and any open
 * settings label, then posts the request. ChangeUsernameCallback writes the saved name back to
 * those places when the server reports failure.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Collections.Generic;


public class UsernameChange : MonoBehaviour
{
    private Button confirmUserButton;
    private Text usernameInput;
    private static string previousUsername = string.Empty;

    void Start()
    {
        usernameInput = GameObject.Find("UsernameInput").GetComponent<Text>();
        confirmUserButton = GameObject.Find("ConfirmUsernameBtn").GetComponent<Button>();
        // The delegate reads usernameInput.text at click time, not when Start runs.
        confirmUserButton.onClick.AddListener(delegate { ChangeUsername(usernameInput.text); });
    }

    void Update()
    {
        // Update runs every frame, so the button stays disabled for as long as the field is empty.
        if (usernameInput.text == string.Empty)
            confirmUserButton.interactable = false;
        else
            confirmUserButton.interactable = true;
    }

    public static void ChangeUsername(string username, bool showToast = true)
    {
        AjaxRequest ar = UI.GetInstance().gameObject.AddComponent<AjaxRequest>();
        Dictionary<string, string> kvp = new Dictionary<string, string>();
        kvp.Add("action", "savemanagername");
        kvp.Add("managername", username);
        kvp.Add("custid", PlayerPrefs.GetString("prefservercid"));

        ModalController.Instance().CloseModal();
        // previousUsername is a single static slot: each call overwrites it, and the callback
        // reads it to undo the change.
        previousUsername = PlayerPrefs.GetString("playerusernamekey1234");
        PlayerPrefs.SetString("playerusernamekey1234", username);

        if (Game.GetInstance().ManagedProfile != null)
        {
            Game.GetInstance().ManagedProfile.managerName = username;
        }

        // The post is sent after the local writes, so the new name shows before any reply arrives.
        ar.Post(kvp, ChangeUsernameCallback);

        if (GameObject.Find("TopBar"))
        {
            UI.GetInstance().UpdateTopBar();
        }

        if (GameObject.Find("SettingsModal"))
        {
            // The label is refilled through ManagerData.GetName(0) after the new name has been
            // stored above.
            GameObject.Find("ChangeName").transform.Find("Button/Text").GetComponent<Text>().text = ManagerData.GetName(0);
        }
    }

    public static void ChangeUsernameCallback(WWW response)
    {
        var response_json = SimpleJSON.JSON.Parse(response.text);

        // Convert.ToBoolean accepts "true" or "false" in any letter case; any other text throws
        // FormatException.
        bool success = Convert.ToBoolean((string)response_json["success"]);

        if (!success)
        {
            if (response_json["error"] != null)
            {
                string errorMessage = Convert.ToString((string)response_json["error"]);
                if (errorMessage == "bannedwords")
                {
                    Helpers.ShowToast("名称不可用");

                    ModalController.Instance().ShowUsernameChangeModal(false);
                }
            }

            // The old name is restored on every failure, not only in the banned-words case.
            PlayerPrefs.SetString("playerusernamekey1234", previousUsername);
            if (Game.GetInstance().ManagedProfile != null)
            {
                Game.GetInstance().ManagedProfile.managerName = previousUsername;
            }

            if (GameObject.Find("SettingsModal"))
            {
                GameObject.Find("ChangeName").transform.Find("Button/Text").GetComponent<Text>().text = previousUsername;
            }
        }
    }
}
