/*
 * Runs the in-game help panel, which switches between a menu, a FAQ browser, a bug-report form and
 * a view of the player's support ticket. Init caches child objects by hierarchy path, wires every
 * button through HelpMenuScreen, then posts two requests whose callbacks fill the ticket view and
 * build FAQ category buttons. ShowScreens keeps at most one of the three screens active, while the
 * button handlers hide or show the menu around it. SubmitBug posts a report, and its callback may
 * upload the latest save against the returned ticket. A static instance is set in Start or found
 * lazily by GetInstance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using System;

/// <summary>
/// Serializable so JsonUtility can read and write its public list fields.
/// </summary>
[Serializable]
public class FAQData {
    public List<string> catTitle = new List<string>();
    public List<int> catCnt = new List<int>();
    public List<string> title = new List<string>();
    public List<string> answer = new List<string>();
}

public class FAQDataDownload {
    public FAQData faqData;
}

/// <summary>
/// One entry of TicketData.messages, filled by JsonUtility in GetInitialDataCallback.
/// </summary>
[Serializable]
public class SupportMessage {
    public bool isCust;
    public string message;
    public int timestamp;

}

/// <summary>
/// Ticket shape filled by JsonUtility; GetInitialDataCallback treats an empty messages list the
/// same as having no ticket.
/// </summary>
[Serializable]
public class TicketData {
    public int debug;
    public int ticketID;
    public int lastMessageTime;
    public int status;
    public List<SupportMessage> messages = new List<SupportMessage>();
}

/// <summary>
/// Root object that JsonUtility maps the initial support response onto; the ticketData field must
/// match a top-level key of that name.
/// </summary>
[Serializable]
public class InitialSupportData {
    public TicketData ticketData;
}

public class Help : MonoBehaviour {

    /// <summary>
    /// Last view passed to SwitchView.
    /// </summary>
    private GameObject currentView;
    /// <summary>
    /// Cached in Init by fixed paths under BottomPanel; if those children are renamed or moved,
    /// Find returns null and Init throws.
    /// </summary>
    private GameObject faqView, questionView, questionContainer, helpMenu, supportTicketScreen, submitBugScreen, helpMenuOption, bottomPanel;
    /// <summary>
    /// Assigned in HelpMenuScreen, not Init, and toggled later by GetInitialDataCallback.
    /// </summary>
    private GameObject bugReportBtn, SupportTicketBtn, FaqBtn;
    private HelpModel helpModel;
    private HelpSubmitBugView submitBugView;
    private HelpSupportTicketView supportTicketView;
    /// <summary>
    /// Screen ids for ShowScreens; any other value, such as 0 or -1, hides all three screens.
    /// </summary>
    private const int FAQ_SCREEN = 1;
    private const int SUBMIT_BUG_SCREEN = 2;
    private const int VIEW_TICKET_SCREEN = 3;

    /// <summary>
    /// Set in Start; GetInstance finds the component if Start has not run yet.
    /// </summary>
    private static Help _instance = null;
    public Help() {
    }

    void Start()
	{
		_instance = this;
	}

    public void Init(HelpSubmitBugView submitBugView, HelpSupportTicketView supportTicketView, HelpModel helpModel)
    {
        this.helpModel = helpModel;
        this.submitBugView = submitBugView;
        this.supportTicketView = supportTicketView;
        faqView = transform.Find("BottomPanel/FaqView").gameObject;
        questionView = transform.Find("BottomPanel/FaqView/QuestionsView").gameObject;
        questionContainer = transform.Find("BottomPanel/FaqView/QuestionsView/QuestionContainer").gameObject;
        helpMenu = transform.Find("BottomPanel/HelpMenu/HelpPanel/HelpMenuView").gameObject;
        supportTicketScreen = transform.Find("BottomPanel/SupportTicketView").gameObject;
        submitBugScreen = transform.Find("BottomPanel/ScrollView").gameObject;
        helpMenuOption = transform.Find("BottomPanel/HelpMenu").gameObject;
        bottomPanel = transform.Find("BottomPanel").gameObject;
        // 0 matches no screen constant, so all three screens start hidden.
        int defaultScreen = 0;
        // HelpMenuScreen runs before the requests, so the buttons GetInitialDataCallback toggles
        // are already assigned; each call adds the listeners again, so running Init twice makes
        // one click fire its handler twice.
        this.supportTicketView.init();
        HelpMenuScreen();
        GetInitialData();
        GetFAQData();
        ShowScreens(defaultScreen);
    }

    public void GetInitialData()
    {
        AjaxRequest ajaxRequest = new AjaxRequest();
        Dictionary<string, string> payload = new Dictionary<string, string>();
        payload.Add("action", "getSupportInitialData");
        // The string stored under the prefservercid key is sent as custid; an unset pref gives an
        // empty string.
        payload.Add("custid", System.Convert.ToString(PlayerPrefs.GetString("prefservercid")));
		ajaxRequest.Post(payload, new AjaxRequestWWWCallback(GetInitialDataCallback));
    }

    public void GetInitialDataCallback(WWW response)
    {
        JSONNode gameData = JSON.Parse(response.text);
        string stringData = response.text;
		// A ticket is drawn only when it exists and has at least one message, and exactly one of
		// the bug-report and support-ticket menu buttons is left active, so a player with a ticket
		// does not get the bug-report button in the menu.
		InitialSupportData initialSupportData = JsonUtility.FromJson<InitialSupportData>(stringData);
        helpModel.ticketData = initialSupportData.ticketData;
        if (helpModel.ticketData != null && helpModel.ticketData.messages.Count != 0)
        {
            supportTicketView.DrawTicket(helpModel.ticketData);
            bugReportBtn.SetActive(false);
            SupportTicketBtn.SetActive(true);
        }
        else
        {
            bugReportBtn.SetActive(true);
            SupportTicketBtn.SetActive(false);
        }
    }

    public void GetFAQData()
    {
        AjaxRequest ajaxRequest = new AjaxRequest();
        Dictionary<string, string> payload = new Dictionary<string, string>();
        payload.Add("action", "getFAQInitialData");
        payload.Add("custid", System.Convert.ToString(PlayerPrefs.GetString("prefservercid")));

        ajaxRequest.Post(payload, new AjaxRequestWWWCallback(GetFAQInitialDataCallback));
    }

    public void GetFAQInitialDataCallback(WWW response)
    {
        // Expects a top-level faqData array whose items carry title and questions; the HelperBtn
        // child is the template cloned for each category.
        GameObject infoPanel = faqView.transform.Find("InfoPanel").gameObject;
        GameObject categoryPrefab = infoPanel.transform.Find("HelperBtn").gameObject;
        GameObject canvas = GameObject.Find("GameCanvas");
        JSONNode gameData = JSON.Parse(response.text);
        JSONNode faqData = gameData["faqData"];
        for (int i = 0; i < faqData.Count; i++)
        {
            JSONNode category = faqData[i];
            var newCategory = Instantiate(categoryPrefab);
            RectTransform rectTransform = newCategory.GetComponent<RectTransform>();
            // Setting transform.parent keeps the world position, so scale and localPosition are
            // set explicitly afterwards.
            newCategory.transform.parent = infoPanel.transform;
            newCategory.transform.localScale = categoryPrefab.transform.localScale;
            rectTransform.localPosition = new Vector3(transform.position.x, transform.position.y, 0);
            newCategory.SetActive(true);

            newCategory.name = "Category " + i;
            newCategory.transform.Find("Text").GetComponent<Text>().text = category["title"];
            // category is declared inside the loop body, so each listener captures its own
            // category rather than the last one.
            newCategory.transform.GetComponent<Button>().onClick.AddListener(() =>
            {
                DrawQuestions(category["questions"]);
                infoPanel.gameObject.SetActive(false);
                questionView.gameObject.SetActive(true);
            });
        }
    }

    public void DrawQuestions(JSONNode QuestionData)
    {

        // The child named Question is the template; it is kept while earlier clones are removed.
        GameObject questionPrefab = questionContainer.transform.Find("Question").gameObject;
        // Destroy takes effect at the end of the frame, so childCount and the child indices stay
        // stable while this loop walks them.
        for (int i = 0; i < questionContainer.transform.childCount; i++)
        {
            GameObject destroyMe = questionContainer.transform.GetChild(i).gameObject;
            if (destroyMe.name != "Question")
            {
                Destroy(destroyMe);
            }
        }
        for (int i = 0; i < QuestionData.Count; i++)
        {
            JSONNode question = QuestionData[i];
            var newQuestion = Instantiate(questionPrefab);
            RectTransform rectTransform = newQuestion.GetComponent<RectTransform>();
            newQuestion.transform.SetParent(questionContainer.transform);
            rectTransform.localPosition = new Vector3(transform.position.x, transform.position.y, 0);
            newQuestion.transform.localScale = questionPrefab.transform.localScale;
            newQuestion.SetActive(true);
            // Clones are named Question0, Question1 and so on, so the next call's cleanup removes
            // them but not the template.
            newQuestion.name = "Question" + i;
            newQuestion.transform.Find("QText").GetComponent<Text>().text = question["q"];
            newQuestion.transform.Find("AText").GetComponent<Text>().text = question["a"];
        }
    }

    public void HelpMenuScreen()
    {
        GameObject helpInfoPanel = helpMenu.transform.Find("HelpInfoPanel").gameObject;
        bugReportBtn = helpInfoPanel.transform.Find("BugReportBtn").gameObject;
        SupportTicketBtn = helpInfoPanel.transform.Find("SupportTicketBtn").gameObject;
        FaqBtn = helpInfoPanel.transform.Find("FaqBtn").gameObject;
        GameObject returnSubmitBugBtn = submitBugScreen.transform.Find("ReturnBtn").gameObject;
        GameObject returnSupportTicketBtn = supportTicketScreen.transform.Find("BugReportReturnBtn").gameObject;
        GameObject infoPanelScreen = faqView.transform.Find("InfoPanel").gameObject;
        GameObject QuestionsView = faqView.transform.Find("QuestionsView").gameObject;
        GameObject returnFAQBtn = faqView.transform.Find("FaqReturnBtn").gameObject;
        GameObject returnQuestionsBtn = questionView.transform.Find("BackToFaq").gameObject;

        // Each menu button hides the menu and opens one screen through ShowScreens.
        FaqBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            helpMenuOption.gameObject.SetActive(false);
            ShowScreens(FAQ_SCREEN);
        });

        SupportTicketBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            helpMenuOption.gameObject.SetActive(false);
            ShowScreens(VIEW_TICKET_SCREEN);
        });

        bugReportBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            helpMenuOption.gameObject.SetActive(false);
            ShowScreens(SUBMIT_BUG_SCREEN);
        });

        returnSubmitBugBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            submitBugScreen.gameObject.SetActive(false);
            helpMenuOption.gameObject.SetActive(true);
        });

        returnSupportTicketBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
             supportTicketScreen.gameObject.SetActive(false);
             helpMenuOption.gameObject.SetActive(true);
        });

        // Two-level back: from the category list it leaves the FAQ for the menu, and from a
        // question list it returns to the categories.
        returnFAQBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            if (infoPanelScreen.activeSelf)
            {
                faqView.gameObject.SetActive(false);
                helpMenuOption.gameObject.SetActive(true);
            }
            else
            {
                infoPanelScreen.SetActive(true);
                QuestionsView.SetActive(false);
            }
        });

        // Returns to the category list: ShowScreens reactivates faqView and the info panel is
        // shown again.
        returnQuestionsBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            questionView.gameObject.SetActive(false);
            ShowScreens(FAQ_SCREEN);
            infoPanelScreen.gameObject.SetActive(true);
        });
    }

    private void ShowScreens(int ScreenToShow)
    {
        // Each screen is active only when its id matches, so at most one is visible; the menu
        // object is not touched here.
        faqView.SetActive(ScreenToShow == FAQ_SCREEN);
        supportTicketScreen.SetActive(ScreenToShow == VIEW_TICKET_SCREEN);
        submitBugScreen.SetActive(ScreenToShow == SUBMIT_BUG_SCREEN);
    }

    public void SubmitBug(string report)
    {
        AjaxRequest ajaxRequest = new AjaxRequest();
        Dictionary<string, string> payload = new Dictionary<string, string>();
        payload.Add("action", "sendSupportMessage");
        // The report is sent with the stored player name and the same custid as the other
        // requests; the modal closes before posting, not when the reply arrives.
        payload.Add("supportname", System.Convert.ToString(PlayerPrefs.GetString("playerusernamekey1234")));
        payload.Add("supportmessage", report);
        payload.Add("custid", System.Convert.ToString(PlayerPrefs.GetString("prefservercid")));
        ModalController.Instance().CloseModal();
        ajaxRequest.Post(payload, new AjaxRequestWWWCallback(SubmitBugCallback));
    }
    public void SubmitBugCallback(WWW response)
    {
        JSONNode jsonNode = JSON.Parse(response.text);
        // success must be a string Convert.ToBoolean accepts, such as true or false in any letter
        // case; ticketID is read before success is checked.
        bool success = Convert.ToBoolean((string)jsonNode["success"]);
        int ticketID = Convert.ToInt32((string)jsonNode["ticketData"]["ticketID"]);
        string toastMessage = string.Empty;
        if (success)
        { 
            // The dictionary maps the Bug Report key to the translated label for TemplateReplace;
            // the failure branch uses the same pattern with its own message.
            toastMessage = Translation.TemplateReplace(Translation.GetText("bug-report-success"), new Dictionary<string, string> { { "Bug Report", Translation.GetText("bug-report") } });
            // A result of -1 skips the upload; otherwise the most recent save is uploaded under a
            // name built from its id and tied to the returned ticket id.
            int mostRecentSaveId = global::Save.GetMostRecentSaveID(null);
            if (mostRecentSaveId != -1)
            {
                Game.instance.upload.StartTicketFileUpload ("SM2018_save_" + mostRecentSaveId, mostRecentSaveId, ticketID);
            }
        }
        else
        {
            toastMessage = Translation.TemplateReplace(Translation.GetText("bug-report-failure"), new Dictionary<string, string> { { "Bug Report", Translation.GetText("bug-report") } });
        }
        Helpers.ShowToast(toastMessage);
    }

    public void SwitchToSubmitBug()
    {
        helpMenuOption.gameObject.SetActive(false);
        ShowScreens(SUBMIT_BUG_SCREEN);
    }
    public void SwitchView(GameObject view)
    {
        // The submit view is active only when it is the view passed in, and the ticket's input box
        // and conversation panel show for any other view, so the two never show together.
        submitBugView.gameObject.SetActive(view == submitBugView.gameObject);
        supportTicketView.transform.Find("InputBox").gameObject.SetActive(view != submitBugView.gameObject);
        supportTicketView.transform.Find("ConversationPanel").gameObject.SetActive(view != submitBugView.gameObject);
        currentView = view;
    }

    public void switchToHelpMenu()
    {
        // -1 matches no screen id, so all three screens close before the menu returns.
        ShowScreens(-1);
        helpMenuOption.gameObject.SetActive(true);
    }

    /// <summary>
    /// Falls back to finding the Help component in the scene when Start has not run yet.
    /// </summary>
    public static Help GetInstance()
    {
        // _instance is cached after the first lookup; FindObjectOfType returns null when no active
        // Help exists, and that null is returned.
        if(_instance != null)
        {
            return _instance;
        }

        _instance = FindObjectOfType<Help>();

        return _instance;
    }
}
