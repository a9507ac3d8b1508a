/*
 * Sets up the bug report modal. Start finds the desktop or mobile clone of the modal, localizes
 * its title, and wires the submit button to Help.GetInstance().SubmitBug with the typed text.
 * Update then keeps the button disabled until the text reaches 50 characters.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HelpSubmitBugView : MonoBehaviour {

    private Button submitButton;
    private Text bugInput;

    void Start() {
        if (Game.isDesktop) {
            GameObject modalPrefab = GameObject.Find("SubmitBugModal_Desktop(Clone)").gameObject;
            GameObject bottomPanel;

            modalPrefab.transform.Find("TopPanel/Text").GetComponent<Text>().text = Translation.GetText("bug-report");

            bottomPanel = modalPrefab.transform.Find("BottomPanel").gameObject;

            GameObject scrollView = bottomPanel.transform.Find("ScrollView").gameObject;

            // On desktop the input is found under the modal's scroll view; the mobile branch finds
            // it relative to this object instead.
            bugInput = scrollView.transform.Find("InfoPanel/InputField/BugInput").GetComponent<Text>();

            submitButton = GameObject.Find("SubmitBtn").GetComponent<Button>();

            submitButton.onClick.AddListener(() => {
                Help.GetInstance().SubmitBug(bugInput.text);
            });

        } else {
            GameObject modalPrefab = GameObject.Find("SubmitBugModal(Clone)").gameObject;

            modalPrefab.transform.Find("TopPanel/Text").GetComponent<Text>().text = Translation.GetText("bug-report");

            bugInput = transform.Find("InfoPanel/InputField/BugInput").GetComponent<Text>();

            submitButton = GameObject.Find("SubmitBtn").GetComponent<Button>();

            submitButton.onClick.AddListener(() => {
                Help.GetInstance().SubmitBug(bugInput.text);
            });
        }
    }

    /// <summary>
    /// Runs every frame: 49 characters keep submit disabled, and 50 or more enable it.
    /// </summary>
    void Update() {
        if (bugInput.text.Length < 50) {
            submitButton.interactable = false;
        }
        else {
            submitButton.interactable = true;
        }
    }
}
