/*
 * Drives an in-game help panel with a loading view, an FAQ list, per-category FAQ answers, a
 * new-message form and a support conversation view. LoadFAQ and LoadHelp activate the object and
 * run Init once to locate and reparent the child panels. They then post form data through
 * AjaxRequest and let JSON callbacks fill faqtData or ticketData. SwitchScreen is the one place
 * that hides every panel and top-bar button, rebinds the back button and calls the matching Draw
 * method. Sending a message or a reply posts to the server, and the shared callback appends the
 * returned message before returning to the conversation view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Globalization;

public class HelpController : MonoBehaviour {

    /// <summary>
    /// Set by the first Awake only; later instances leave it pointing at the first one.
    /// </summary>
    private static HelpController instance;

    /// <summary>
    /// Screen IDs passed to SwitchScreen and stored in currentScreen, which stays -1 until the
    /// first switch.
    /// </summary>
    private const int HELP_SCREEN_LOADING = 0;
    private const int HELP_SCREEN_SUPPORT_FORM = 1;
    private const int HELP_SCREEN_SUPPORT_TICKET = 2;
    private const int HELP_SCREEN_FAQ = 3;
    private const int HELP_SCREEN_FAQ_CAT = 4;

    /// <summary>
    /// Guards Init so that panels are reparented and click listeners are added just once.
    /// </summary>
    private bool runOnce = false;
    private int currentScreen = -1;

    private Game gm;

    /// <summary>
    /// Filled by GetFAQInitialDataCallback. catCnt holds the entry count of each category, while
    /// title and answer are flat arrays indexed across all categories.
    /// </summary>
    private FAQData faqtData;

    /// <summary>
    /// Current conversation. GetInitialDataCallback replaces it with the server's copy and
    /// SendMessage resets it to an empty instance.
    /// </summary>
    private TicketData ticketData;


    // Main panels
    private Transform topPanel;
    private Transform bottomPanel;
    // screens
    private Transform allScreens;
    // buttons
    private Transform backBtn;
    private Transform title;
    private Transform convoBtn;
    private Transform sendBtn;
    private Transform helpBtn;
    private Transform overlay;

    private Transform loadingPanel;


    private Transform faqScreen;
    /// <summary>
    /// Set after the first FAQ download, so later LoadFAQ calls reuse faqtData without a request.
    /// </summary>
    private bool faqDataSet = false;

    private Transform faqCatScreen;


    // support form
    private const int SUPPORT_FORM_MIN_CHARS = 25;

    private Transform supportFormPanel;
    private Transform supportFormMessageBox;
    private Transform supportFormName;

    private string defaultMessage;
    private string customerName;
    
    private GameObject messageToolTip;

    private int platformType;

    //Support ticket
    private const int SUPPORT_TICKET_REPLY_MIN_CHARS = 4;
    /// <summary>
    /// Status value that DrawSupportTicket treats as closed, swapping the reply box for the new
    /// question button.
    /// </summary>
    private const int SUPPORT_TICKET_STATUS_CLOSED = 3;

    private Transform supportTicketPanel;

    private Transform supportTicketConversation;
    private Transform supportTicketCustomerMsg;
    /// <summary>
    /// Hidden templates that AddSupportTicketMessage clones once per message.
    /// </summary>
    private Transform supportTicketStaffMsg;

    private Transform supportTicketOverlay;
    private Transform supportTicketMessageBox;
    private Transform supportTicketSendBtn;
    private Transform supportTicketNewQuestionBtn;


    private string ticketDefaultMessage;

    /// <summary>
    /// Caches whether the reply send button is shown, so Update calls SetActive only when the state
    /// flips; DrawSupportTicket resets both together to keep them in step.
    /// </summary>
    private bool showTicketSendBtn;

    void Awake() {
        if (instance == null)
            instance = this;
    }


    public static HelpController Instance()
    {
        return instance;
    }

    /// <summary>
    /// Runs every frame. With 4 or more characters in the reply box the send button appears, and
    /// deleting back to 3 hides it again; the FAQ branch does nothing.
    /// </summary>
    public void Update() {
        if(currentScreen == HELP_SCREEN_FAQ) {

        } else if(currentScreen == HELP_SCREEN_SUPPORT_TICKET) {
            // enable send button while the character minimum is reached on "new message"
            if(supportTicketMessageBox.GetComponent<InputField>().text.Length >= SUPPORT_TICKET_REPLY_MIN_CHARS) {
                if(!showTicketSendBtn) {
                    supportTicketSendBtn.gameObject.SetActive(true);
                    showTicketSendBtn = true;
                }
            } else {
             
                if(showTicketSendBtn) {
                    supportTicketSendBtn.gameObject.SetActive(false);
                    showTicketSendBtn = false;
                }
            }
        }
    }

    /// <summary>
    /// Shows the loading screen before fetching because the FAQ arrives through a callback. The
    /// loading panel stays up until that callback or the cached branch of GetFAQData hides it.
    /// </summary>
    public void LoadFAQ() {
        gameObject.SetActive(true);

        if (!runOnce)
            Init();

        ShowLoading();

        GetFAQData();
    }

    /// <summary>
    /// Unlike LoadFAQ this does not call ShowLoading; the callback picks the form or the
    /// conversation screen once the server answers.
    /// </summary>
    public void LoadHelp() {
        gameObject.SetActive(true);

        if (!runOnce)
            Init();

        GetInitialData();
    }

    public void CloseHelp() {
        gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Back action for the top-level screens. It only hides the panel, keeping all state and built
    /// rows for the next load.
    /// </summary>
    public void Prev() {
        CloseHelp();
    }

    public void ShowLoading() {
        loadingPanel.gameObject.SetActive(true);
        SwitchScreen(HELP_SCREEN_LOADING);
    }

    public void HideLoading() {
        loadingPanel.gameObject.SetActive(false);
    }


    /// <summary>
    /// Order matters here. The four panels are moved under AllScreens before the Init methods look
    /// them up there, and InitTopBar must run before any SwitchScreen because SwitchScreen touches
    /// its buttons. A second run would get null where the moved panels used to be, which is why
    /// runOnce guards this.
    /// </summary>
    public void Init() {

        gm = Game.instance;

        topPanel = transform.Find("TopPanel");
        bottomPanel = transform.Find("BottomPanel");
        
        allScreens = bottomPanel.Find("AllScreens");
        overlay = bottomPanel.Find("Overlay");
        loadingPanel = bottomPanel.Find("LoadingPanel");


        bottomPanel.Find("SupportFormScreen").Find("SupportFormPanel").SetParent(allScreens);
        bottomPanel.Find("SupportTicketScreen").Find("SupportTicketPanel").SetParent(allScreens);
        bottomPanel.Find("FAQScreen").SetParent(allScreens);
        bottomPanel.Find("FAQCatScreen").SetParent(allScreens);


        InitTopBar();
        InitSupportForm();
        InitSupportTicket();
        InitFAQ();
        InitFAQCat();

        runOnce = true;
    }    

    // FAQ INITIAL DATA
    public void GetFAQData() {
        if (!faqDataSet) {
            AjaxRequest request = new AjaxRequest();
            var formData = new Dictionary<string, string>();
                
            formData.Add("action", "getFAQInitialData");
            formData.Add("custid", PlayerPrefs.GetString("prefservercid"));            

            request.Post(formData, new AjaxRequestWWWCallback(GetFAQInitialDataCallback));
        } else {
            SwitchScreen(HELP_SCREEN_FAQ);
            HideLoading();
        }
    }

    /// <summary>
    /// Parses the JSON body into FAQDataDownload, keeps its faqData, marks it cached and shows the
    /// category list, which DrawFAQ builds from that data.
    /// </summary>
    public void GetFAQInitialDataCallback(WWW response) {        
        string responseMsg = response.text;
        FAQDataDownload faqDD = JsonUtility.FromJson<FAQDataDownload>(responseMsg);
        faqtData = faqDD.faqData;
        
        faqDataSet = true;
        
        SwitchScreen(HELP_SCREEN_FAQ);
        HideLoading();
    }


    // SUPPORT INITIAL DATA
    public void GetInitialData() {
        AjaxRequest request = new AjaxRequest();
        var formData = new Dictionary<string, string>();
            
        formData.Add("action", "getSupportInitialData");
        formData.Add("custid", PlayerPrefs.GetString("prefservercid"));

        request.Post(formData, new AjaxRequestWWWCallback(GetInitialDataCallback));
    }
    
    /// <summary>
    /// Parses the server state for this customer id and rebuilds the conversation, then picks the
    /// screen: a positive ticketID opens the conversation, otherwise the new-message form.
    /// </summary>
    public void GetInitialDataCallback (WWW response) {        
        string responseMsg = response.text;
        InitialSupportData supportID = JsonUtility.FromJson<InitialSupportData>(responseMsg);
        ticketData = supportID.ticketData;
        RedrawSupportTicket();
        HideLoading();

        if(IsTicketOpen()) {
            SwitchScreen(HELP_SCREEN_SUPPORT_TICKET);
        } else {
            SwitchScreen(HELP_SCREEN_SUPPORT_FORM);
        }
    }

    // INIT ROUTINES
    public void InitTopBar() {
        backBtn = bottomPanel.Find("backBtn");
        title = topPanel.Find("Text");
        convoBtn = topPanel.Find("ConversationButton");
        sendBtn = topPanel.Find("SendButton");
        helpBtn = topPanel.Find("HelpButton");


        helpBtn.Find("Text").GetComponent<Text>().text = Translation.GetText("message");
        title.GetComponent<Text>().text = Translation.GetText("faq");

        backBtn.GetComponent<Button>().onClick.AddListener(() => {
            Prev();
        });

        sendBtn.GetComponent<Button>().onClick.AddListener(() => {
            SendMessage();
        });

        helpBtn.GetComponent<Button>().onClick.AddListener(() => {
            LoadHelp();
        });
    }

    /// <summary>
    /// Caches the form fields and texts used by DrawSupportForm; customerName also labels the
    /// customer's messages in the conversation.
    /// </summary>
    public void InitSupportForm() {
        supportFormPanel = allScreens.Find("SupportFormPanel");

        supportFormMessageBox = supportFormPanel.Find("MessageBox");
        supportFormName = supportFormPanel.Find("NameBox");

        defaultMessage = Translation.GetText("support-canwehelp");
        customerName = PlayerPrefs.GetString("playerusernamekey1234");
        string tooltipMesage = Translation.GetText("support-morewords");
    }
    
    public void InitFAQ() {
        faqScreen = allScreens.Find("FAQScreen");
    }

    public void InitFAQCat() {
        faqCatScreen = allScreens.Find("FAQCatScreen");
    }

    /// <summary>
    /// The customer and staff message objects are hidden templates. The new question button opens
    /// the new-message form.
    /// </summary>
    public void InitSupportTicket() {

        //Support ticket
        supportTicketPanel = allScreens.Find("SupportTicketPanel");

        supportTicketConversation = supportTicketPanel.Find("ConversationPanel").Find("Conversation");
        supportTicketCustomerMsg = supportTicketPanel.Find("CustomerMessage");
        supportTicketStaffMsg = supportTicketPanel.Find("StaffMessage");

        supportTicketOverlay = supportTicketPanel.Find("SupportTicketOverlay");
        supportTicketMessageBox = supportTicketOverlay.Find("InputField");
        supportTicketSendBtn = supportTicketOverlay.Find("SendButton");
        supportTicketNewQuestionBtn = supportTicketOverlay.Find("NewQuestion");

        ticketDefaultMessage = Translation.GetText("enter-text");

        supportTicketSendBtn.GetComponent<Button>().onClick.AddListener(() => {
            SendReply();
        });

        supportTicketNewQuestionBtn.GetComponentInChildren<Text>().text = Translation.GetText("support-canwehelp");

        supportTicketNewQuestionBtn.GetComponent<Button>().onClick.AddListener(() => {
            SwitchScreen(HELP_SCREEN_SUPPORT_FORM);
        });

        supportTicketCustomerMsg.gameObject.SetActive(false);
        supportTicketStaffMsg.gameObject.SetActive(false);
    }


    /// <summary>
    /// Everything is hidden and the back-button listeners cleared first, so each case only enables
    /// what it needs. Back targets are: category to FAQ list, form to conversation, conversation to
    /// FAQ list, and FAQ list or loading closes the panel. The loading panel is not hidden here;
    /// HideLoading does that.
    /// </summary>
    public void SwitchScreen(int screen) {
        convoBtn.gameObject.SetActive(false);
        sendBtn.gameObject.SetActive(false);
        helpBtn.gameObject.SetActive(false);

        // remove all listeners.
        backBtn.GetComponent<Button>().onClick.RemoveAllListeners();

        supportFormPanel.gameObject.SetActive(false);
        supportTicketPanel.gameObject.SetActive(false);
        supportTicketOverlay.gameObject.SetActive(false);
        faqScreen.gameObject.SetActive(false);
        faqCatScreen.gameObject.SetActive(false);

        currentScreen = screen;

        if (screen == HELP_SCREEN_FAQ_CAT) {
            backBtn.GetComponent<Button>().onClick.AddListener(() => {
                SwitchScreen(HELP_SCREEN_FAQ);
            });
            
        } else if (screen == HELP_SCREEN_FAQ) {

           
            backBtn.GetComponent<Button>().onClick.AddListener(() => {
                Prev();
            });

            DrawFAQ();

        } else if (screen == HELP_SCREEN_LOADING) {
            backBtn.GetComponent<Button>().onClick.AddListener(() => {
                Prev();
            });
        }
        else if ( screen == HELP_SCREEN_SUPPORT_FORM ) {

            backBtn.GetComponent<Button>().onClick.AddListener(() => {                
                SwitchScreen(HELP_SCREEN_SUPPORT_TICKET); // Navigate to ticket screen
            });
            DrawSupportForm();
        } else if ( screen == HELP_SCREEN_SUPPORT_TICKET) {

            backBtn.GetComponent<Button>().onClick.AddListener(() => {
                SwitchScreen(HELP_SCREEN_FAQ); // Navigate to faq screen
            });

            DrawSupportTicket();
        }
    }

    /// <summary>
    /// Shows one category's questions with collapsible answers. SwitchScreen(4) hides faqCatScreen,
    /// so it is re-enabled here.
    /// </summary>
    public void DrawFAQCat(int catID) {
        SwitchScreen(4);
        title.GetComponent<Text>().text = faqtData.catTitle[catID];
       
        faqCatScreen.gameObject.SetActive(true);
        helpBtn.gameObject.SetActive(true);
        
        // RowPanel and RowPanelInfo are templates. They are enabled while being cloned so the
        // clones start active, then hidden again at the end.
        Transform faqPanel = faqCatScreen.Find("ScrollView").Find("FAQPanel");
        GameObject faqPrefab = faqPanel.Find("RowPanel").gameObject;
        GameObject faqInfoPrefab = faqPanel.Find("RowPanelInfo").gameObject;

        faqPrefab.SetActive(true);
        faqInfoPrefab.SetActive(true);

      
        int childCount2 = faqPanel.childCount;


        // Removes the rows of an earlier category. Starting at 2 keeps the first two children,
        // where the templates are expected.
        for (int i = 2; i < childCount2; i++) {
           
            GameObject obj = faqPanel.GetChild(i).gameObject;
            Destroy(obj);
        }


        // The category's rows occupy [minCnt, maxCnt) in the flat title and answer arrays: minCnt
        // is the sum of the counts before it, and maxCnt adds its own count. Example: catCnt 3, 2,
        // 4 and catID 1 give minCnt 3 and maxCnt 5, so rows 3 and 4 are drawn. Only IDs 0 to 4 are
        // handled; any other ID leaves both at 0 and draws no rows.
        int maxCnt = 0;
        int minCnt = 0;

        switch (catID) {

            case 0:
                maxCnt = faqtData.catCnt[0];
                minCnt = 0;
                break;
            case 1:
                maxCnt = faqtData.catCnt[0]+faqtData.catCnt[1];
                minCnt = faqtData.catCnt[0];
                break;

            case 2:
                maxCnt = faqtData.catCnt[0] + faqtData.catCnt[1] + faqtData.catCnt[2];
                minCnt = faqtData.catCnt[0] + faqtData.catCnt[1];
                break;

            case 3:
                maxCnt = faqtData.catCnt[0] + faqtData.catCnt[1] + faqtData.catCnt[2] + faqtData.catCnt[3];
                minCnt = faqtData.catCnt[0] + faqtData.catCnt[1] + faqtData.catCnt[2];
                break;

            case 4:
                maxCnt = faqtData.catCnt[0] + faqtData.catCnt[1] + faqtData.catCnt[2] + faqtData.catCnt[3] + faqtData.catCnt[4];
                minCnt = faqtData.catCnt[0] + faqtData.catCnt[1] + faqtData.catCnt[2] + faqtData.catCnt[3] ;
                break;
        }



        for (int i = minCnt; i < maxCnt; i++) {
            // Copied into a local so each click listener keeps its own index rather than the
            // shared loop variable.
            int infoID = i;
            GameObject faqOption = Instantiate(faqPrefab) as GameObject;
            faqOption.name = "FAQ" + i;
            faqOption.transform.SetParent(faqPanel) ;
            faqOption.transform.localScale = faqPrefab.transform.localScale ;
            faqOption.transform.Find("TitleText").GetComponent<Text>().text = faqtData.title[i];

            faqOption.GetComponent<Button>().onClick.AddListener(() => {
                toggleCatInfo(infoID);
            });

            GameObject faqOptionInfo = Instantiate(faqInfoPrefab) as GameObject;
            // toggleCatInfo finds the answer row by this name, so the name and that lookup must
            // match.
            faqOptionInfo.name = "FAQINFO" +i;
            faqOptionInfo.transform.SetParent(faqPanel);
            faqOptionInfo.transform.localScale = faqPrefab.transform.localScale;
            faqOptionInfo.transform.Find("Text").GetComponent<Text>().text = faqtData.answer[i];
            faqOptionInfo.SetActive(false);
        }
        faqPrefab.SetActive(false);
        faqInfoPrefab.SetActive(false);
    }

    /// <summary>
    /// Flips the visibility of the answer row named FAQINFO plus infoID under the category panel.
    /// </summary>
    public void toggleCatInfo(int infoID) {
        GameObject faqInfoText = faqCatScreen.Find("ScrollView").Find("FAQPanel").Find("FAQINFO"+infoID).gameObject;
      
        bool isActive = faqInfoText.activeSelf;

        if(!isActive)
            faqInfoText.SetActive(true);
        else
            faqInfoText.SetActive(false);

    }

    /// <summary>
    /// Adds one button per category, labelled from catTitle, and each button opens its category
    /// through DrawFAQCat.
    /// </summary>
    public void DrawFAQ() {

        title.GetComponent<Text>().text = Translation.GetText("faq");
       
        helpBtn.gameObject.SetActive(true);
        faqScreen.gameObject.SetActive(true);
       
        Transform faqPanel = faqScreen.Find("ScrollView").Find("FAQPanel");
        GameObject faqPrefab = faqPanel.Find("RowPanel").gameObject;


        for (int i = 0; i < faqtData.catCnt.Count; i++) {
            // Local copy for the click closure, as in DrawFAQCat.
            int catID= i;

            GameObject faqOption = Instantiate(faqPrefab) as GameObject;
            faqOption.name = "FAQ"+i;
            faqOption.transform.SetParent(faqPanel);
            faqOption.transform.localScale = faqPrefab.transform.localScale;
            faqOption.transform.Find("TitleText").GetComponent<Text>().text = faqtData.catTitle[catID];

            faqOption.GetComponent<Button>().onClick.AddListener(() => {
                DrawFAQCat(catID);
            });

        }
            faqPrefab.SetActive(false);
    }

    /// <summary>
    /// Clears the message box and prefills the name with customerName. The placeholder also holds
    /// customerName, which SendMessage falls back to if the name field is emptied.
    /// </summary>
    public void DrawSupportForm() {
        // reset all the text 
        title.GetComponent<Text>().text = Translation.GetText("support-help");
        sendBtn.gameObject.SetActive(true);

        supportFormMessageBox.Find("Placeholder").GetComponent<Text>().text = defaultMessage;
        supportFormMessageBox.GetComponent<InputField>().text = string.Empty;

        supportFormName.Find("Placeholder").GetComponent<Text>().text = customerName;
        supportFormName.GetComponent<InputField>().text = customerName;

        supportFormPanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Closed conversations hide the reply box and offer a new question; open ones size the reply
    /// box sprite to its rect. The send button always starts hidden, and Update reveals it.
    /// </summary>
    public void DrawSupportTicket() {
        title.GetComponent<Text>().text = Translation.GetText("support-help");
        supportTicketMessageBox.Find("Placeholder").GetComponent<Text>().text = ticketDefaultMessage;
        supportTicketMessageBox.GetComponent<InputField>().text = string.Empty;

        RedrawSupportTicket();

        if (ticketData.status == SUPPORT_TICKET_STATUS_CLOSED) {

            supportTicketMessageBox.gameObject.SetActive(false);
            supportTicketNewQuestionBtn.gameObject.SetActive(true);
        }
        else {
            supportTicketMessageBox.gameObject.SetActive(true);
            SetMessageHeight(supportTicketMessageBox.gameObject.GetComponent<SpriteRenderer>() , supportTicketMessageBox.gameObject.GetComponent<RectTransform>() );
            supportTicketNewQuestionBtn.gameObject.SetActive(false);
        }
        supportTicketSendBtn.gameObject.SetActive(false);
        showTicketSendBtn = false;

        supportTicketPanel.gameObject.SetActive(true);
        supportTicketOverlay.gameObject.SetActive(true);
    }

    /// <summary>
    /// Waits before copying the rect height into the sprite size, so the height is read at least a
    /// frame after the bubble was created rather than at once. The width is kept.
    /// </summary>
    private IEnumerator SetMessageHeightRoutine(SpriteRenderer image, RectTransform rect) {
        yield return new WaitForSeconds(0.00001f);
        image.size = new Vector2(image.size.x, rect.sizeDelta.y);
    }

    /// <summary>
    /// The same height copy as the routine, done at once.
    /// </summary>
    private void SetMessageHeight(SpriteRenderer image, RectTransform rect)  {
            image.size = new Vector2(image.size.x, rect.sizeDelta.y);
    }
   
    /// <summary>
    /// Open here means the server has assigned an id; the status is not considered.
    /// </summary>
    public bool IsTicketOpen() {
        return ticketData.ticketID > 0;
    }

    /// <summary>
    /// Posts a new message from the form. Text under 25 characters is dropped without feedback, and
    /// an empty name falls back to the placeholder text.
    /// </summary>
    public void SendMessage() {

        string message = supportFormMessageBox.GetComponent<InputField>().text;

        if (message.Length < SUPPORT_FORM_MIN_CHARS) {
            return;
        }


        string name = supportFormName.GetComponent<InputField>().text;

        if (name.Length == 0) {
            name = supportFormName.Find("Placeholder").GetComponent<Text>().text;
        }


        supportFormMessageBox.GetComponent<InputField>().text = String.Empty;

        // Fresh data, so the callback starts a new conversation from the reply's id, time and
        // first message.
        ticketData = new TicketData();


        // Uses an AjaxRequest component on this object, while the initial-data requests create
        // their own instance.
        AjaxRequest request = GetComponent<AjaxRequest>();

        var formData = new Dictionary<string, string>();
        formData.Add("action", "sendSupportMessage");
        formData.Add("supportname", name);
        formData.Add("supportmessage", message);
        formData.Add("custid", PlayerPrefs.GetString("prefservercid"));

        request.Post(formData, new AjaxRequestWWWCallback(SendMessageCallback));
        
    }

    /// <summary>
    /// Posts a reply in the current conversation; unlike SendMessage, no name is sent.
    /// </summary>
    public void SendReply() {
        string message = supportTicketMessageBox.GetComponent<InputField>().text;

        if (message.Length < SUPPORT_TICKET_REPLY_MIN_CHARS) {
            return;
        }


        supportTicketMessageBox.GetComponent<InputField>().text = string.Empty;

        AjaxRequest request = GetComponent<AjaxRequest>();

        var formData = new Dictionary<string, string>();
        formData.Add("action", "sendSupportMessage");
        formData.Add("supportmessage", message);
        formData.Add("custid", PlayerPrefs.GetString("prefservercid"));


        request.Post(formData, new AjaxRequestWWWCallback(SendMessageCallback));
    }
    
    /// <summary>
    /// Shared by messages and replies, and only the first message of the response is used. It
    /// updates the id and last message time and appends the message to ticketData and the view.
    /// SwitchScreen then redraws the conversation from ticketData.
    /// </summary>
    public void SendMessageCallback (WWW response) {
        string responseMsg = response.text;
        InitialSupportData serverInfo= JsonUtility.FromJson<InitialSupportData>(responseMsg);
        TicketData serverTicket = serverInfo.ticketData;
        ticketData.ticketID = serverTicket.ticketID;
        ticketData.lastMessageTime = serverTicket.lastMessageTime;
        ticketData.messages.Add(serverTicket.messages[0]);


        AddSupportTicketMessage(serverTicket.messages[0]);

        SwitchScreen(HELP_SCREEN_SUPPORT_TICKET);
    }
    
    /// <summary>
    /// Destroy is deferred to the end of the frame, so the old bubbles still exist while new ones
    /// are added after them. Messages are drawn only when ticketID is positive.
    /// </summary>
    public void RedrawSupportTicket() {
        foreach (Transform msg in supportTicketConversation) {
            Destroy(msg.gameObject);
        }

        if (ticketData.ticketID > 0) {
            for (int i = 0; i < ticketData.messages.Count; i++) {
                AddSupportTicketMessage(ticketData.messages[i]);
            }
        }
    }

    /// <summary>
    /// Clones the customer or staff template into the conversation without keeping its world
    /// position. Customer messages are labelled with customerName and staff ones with an empty
    /// name.
    /// </summary>
    public void AddSupportTicketMessage(SupportMessage supportMessage) {
        GameObject msgComponent = null;
        string name;

        if (supportMessage.isCust) {
            msgComponent = Instantiate(supportTicketCustomerMsg.gameObject, supportTicketConversation, false) as GameObject;
            name = customerName;
        } else {
            msgComponent = Instantiate(supportTicketStaffMsg.gameObject, supportTicketConversation, false) as GameObject;
            name = "";
        }

        
        msgComponent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

        Transform messageBubble = msgComponent.transform.Find("MessageBubble");
        Transform messageInfo = msgComponent.transform.Find("MessageInfo");

        
        // The date uses the culture of the saved language: day without a leading zero, the
        // culture's abbreviated month name, four-digit year and 24-hour time.
        string currentCulture = Translation.GetLanguageISOCultureCode(PlayerPrefs.GetString("PrefLang"));
        DateTime messageDate = Helpers.UnixTimeStampToDateTime(supportMessage.timestamp);

        messageBubble.GetComponentInChildren<Text>().text = supportMessage.message;
        messageInfo.Find("Name").GetComponent<Text>().text = name;
        messageInfo.Find("DateTime").GetComponent<Text>().text = messageDate.ToString("d-MMM-yyyy HH:mm", CultureInfo.CreateSpecificCulture(currentCulture));

        StartCoroutine(SetMessageHeightRoutine(messageBubble.gameObject.GetComponent<SpriteRenderer>(), messageBubble.gameObject.GetComponent<RectTransform>()));

        // The templates are inactive, so each clone is shown explicitly once it is filled.
        msgComponent.SetActive(true);
    }
}
