/*
 * Builds the club inbox list on UI screen 4 and fills the modal that shows one message. DrawInbox
 * clears earlier cloned rows, then clones a hidden template row for every message of the current
 * user's club, starting from the highest list index, and names each clone "Message " plus its list
 * index. Clicking a row opens the inbox modal and passes that index to DisplayMessageContent.
 * DisplayMessageContent marks the message read, wires previous, next and delete buttons that call
 * it or DrawInbox again, and picks an info panel from the message's info box type. DrawInbox
 * recounts msgReadCount and DisplayMessageContent raises it, and on non-desktop builds this count
 * drives the unread badge; several handlers find rows by the index-based name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class InboxScreen : MonoBehaviour
{
	/// <summary>
	/// Badge on the inbox tab header that shows the unread count. Only the non-desktop branch of
	/// DrawInbox assigns it, so DisplayMessageContent touches it only under the same
	/// !Game.isDesktop test.
	/// </summary>
	GameObject msgBlob;
	/// <summary>
	/// Number of read messages: DrawInbox counts them from scratch and DisplayMessageContent adds
	/// one for each unread message it opens. Unread is the message count minus this value, so 5
	/// messages with 2 read gives a badge of 3.
	/// </summary>
	int msgReadCount;

	void Awake()
	{
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// Public entry point that only delegates to DrawInbox.
	/// </summary>
	public void DrawInboxScreen()
	{
		DrawInbox();
	}

	static UnityEngine.Events.UnityAction apu;

	/// <summary>
	/// Rebuilds the inbox rows from the current user's message list. The mobile and desktop
	/// branches build the list in the same way; only the mobile branch finds the badge and sets its
	/// unread count.
	/// </summary>
	public void DrawInbox()
	{
        if (!Game.isDesktop)
        {
            Game game = Game.instance;

            // The stored language uses an underscore, so it is turned into a hyphenated culture
            // name for CultureInfo.CreateSpecificCulture; "en-EN" is mapped to "en-GB" before the
            // culture is made for the row dates.
            string locDefault = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
            if (locDefault == "en-EN") { locDefault = "en-GB"; }

            // Fixed hierarchy names under screen 4. If any object is renamed, Find returns null
            // and the chained .gameObject throws.
            GameObject inbox = UI.screens[4].transform.Find("OverviewInbox").gameObject;
            GameObject scroll = inbox.transform.Find("InboxContainer").gameObject;
            GameObject inboxPanel = scroll.transform.Find("ScrollView").transform.Find("InboxPanel").gameObject;
            GameObject msgRow = inboxPanel.transform.Find("MessageRow").gameObject;

            GameObject noMessages = inboxPanel.transform.Find("NoMessages").gameObject;
            noMessages.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("NoInboxMessages");

            scroll.SetActive(true);

            // Looked up again on each redraw, so the field always points at the current header
            // badge when DisplayMessageContent later updates it.
            msgBlob = UI.screens[4].transform.Find("Headers/InboxTab/MessageBlob").gameObject;
            // Reset because the loop below counts the read messages again; without this the count
            // would grow on every redraw.
            msgReadCount = 0;

            //Delete all but default message row
            foreach (Transform o in inboxPanel.transform)
            {
                // Only clones carry the "Message " prefix, so the "MessageRow" template and
                // "NoMessages" stay. Unity defers Destroy to the end of the frame, so removing
                // children while iterating the transform is allowed.
                if (o.name.StartsWith("Message "))
                {
                    GameObject.Destroy(o.gameObject);
                }
            }

            //Display no messages if needed
            if (game.ManagedClub == null || game.ManagedClub.Length == 0 || game.ManagedClub[game.g_currUser] == null || game.ManagedClub[game.g_currUser].messages.Count == 0)
            {
                // This branch covers a null club array, an empty array, a null entry for the
                // current user, and an empty message list; the template row is hidden as well.
                noMessages.SetActive(true);
                msgRow.SetActive(false);
            }
            else
            {
                noMessages.SetActive(false);

                // Runs from the highest index down. Later clones sit lower in the panel, so the
                // last message in the list appears at the top.
                for (int i = game.ManagedClub[game.g_currUser].messages.Count - 1; i >= 0; i--)
                {
                    Message message = game.ManagedClub[game.g_currUser].messages[i];

                    // The for variable i is shared across iterations, so the click closure below
                    // captures this per-iteration copy instead.
                    int index = i;
                    string msgText = message.Text;
                    // Abbreviated day name, two-digit day, abbreviated month and four-digit year,
                    // shown in the player's chosen language.
                    string msgDate = message.Date.ToString("ddd dd MMM yyyy", CultureInfo.CreateSpecificCulture(locDefault));

                    //Set up message rows
                    GameObject msg = GameObject.Instantiate(msgRow, inboxPanel.transform, false);
                    // The name ties the row to its list index. DisplayMessageContent and the
                    // delete and bid handlers look rows up by this exact string.
                    msg.name = "Message " + i;

                    msg.transform.Find("MessageContent").transform.Find("MessageHeader").GetComponent<Text>().text = msgText;
                    msg.transform.Find("MessageContent").transform.Find("MessageDate").GetComponent<Text>().text = msgDate;

                    // A read message hides both icons and counts toward msgReadCount. An unread
                    // important message shows MessageImage. An unread message that is not
                    // important keeps the icon state the template has.
                    if (message.Read)
                    {
                        msg.transform.Find("MessageContent/MessageImage").gameObject.SetActive(false);
                        msg.transform.Find("MessageContent/MessageImageClosed").gameObject.SetActive(false);
                        msgReadCount++;
                    }
                    else
                    {
                        if (message.Important)
                        {
                            msg.transform.Find("MessageContent/MessageImage").gameObject.SetActive(true);
                            msg.transform.Find("MessageContent/MessageImageClosed").gameObject.SetActive(false);
                        }
                    }
                    // Perform an action after clicking row
                    msg.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        // The index is copied again inside the handler; the modal is then asked
                        // for on each click.
                        int i2 = index;
                        GameObject modal = ModalController.Instance().showInboxMessageModal();
                        // showInboxMessageModal may return null; in that case the click does
                        // nothing.
                        if (modal == null)
                        { return; }
                        DisplayMessageContent(modal, i2);
                    });

                    // Clones start from the template's active state, so they are switched on
                    // explicitly.
                    msg.SetActive(true);
                }
            }

            // The template is hidden after the loop so it never shows next to its clones.
            msgRow.SetActive(false); //Removed default row
            // Uses the same null checks as the empty-list test, giving 0 when there is no club.
            // For example, 6 messages with 4 read gives 2.
            int unreadCount = (game.ManagedClub == null || game.ManagedClub.Length == 0 || game.ManagedClub[game.g_currUser] == null) ? 0 : game.ManagedClub[game.g_currUser].messages.Count - msgReadCount;
            msgBlob.transform.Find("Text").GetComponent<Text>().text = unreadCount.ToString();

            // A zero count hides the badge instead of showing "0".
            if (unreadCount == 0)
            {
                msgBlob.SetActive(false);
            }
            else
            {
                msgBlob.SetActive(true);
            }
        }
        else //Desktop
        {
            // Desktop build: the same row rebuild with no badge. msgBlob is not assigned here.
            Game game = Game.instance;

            string locDefault = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
            if (locDefault == "en-EN") { locDefault = "en-GB"; }

            GameObject inbox = UI.screens[4].transform.Find("OverviewInbox").gameObject;
            GameObject scroll = inbox.transform.Find("InboxContainer").gameObject;
            GameObject inboxPanel = scroll.transform.Find("ScrollView").transform.Find("InboxPanel").gameObject;
            GameObject msgRow = inboxPanel.transform.Find("MessageRow").gameObject;

            GameObject noMessages = inboxPanel.transform.Find("NoMessages").gameObject;
            noMessages.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("NoInboxMessages");

            scroll.SetActive(true);            

            // Reset for the same reason as in the mobile branch; the count is kept here even
            // though no badge is drawn.
            msgReadCount = 0;

            //Delete all but default message row
            foreach (Transform o in inboxPanel.transform)
            {
                if (o.name.StartsWith("Message "))
                {
                    GameObject.Destroy(o.gameObject);
                }
            }

            //Display no messages if needed
            if (game.ManagedClub == null || game.ManagedClub.Length == 0 || game.ManagedClub[game.g_currUser] == null || game.ManagedClub[game.g_currUser].messages.Count == 0)
            {
                noMessages.SetActive(true);
                msgRow.SetActive(false);
            }
            else
            {
                noMessages.SetActive(false);

                for (int i = game.ManagedClub[game.g_currUser].messages.Count - 1; i >= 0; i--)
                {
                    Message message = game.ManagedClub[game.g_currUser].messages[i];

                    int index = i;
                    string msgText = message.Text;
                    string msgDate = message.Date.ToString("ddd dd MMM yyyy", CultureInfo.CreateSpecificCulture(locDefault));

                    //Set up message rows
                    GameObject msg = GameObject.Instantiate(msgRow, inboxPanel.transform, false);
                    msg.name = "Message " + i;

                    msg.transform.Find("MessageContent").transform.Find("MessageHeader").GetComponent<Text>().text = msgText;
                    msg.transform.Find("MessageContent").transform.Find("MessageDate").GetComponent<Text>().text = msgDate;

                    if (message.Read)
                    {
                        msg.transform.Find("MessageContent/MessageImage").gameObject.SetActive(false);
                        msg.transform.Find("MessageContent/MessageImageClosed").gameObject.SetActive(false);
                        msgReadCount++;
                    }
                    else
                    {
                        if (message.Important)
                        {
                            msg.transform.Find("MessageContent/MessageImage").gameObject.SetActive(true);
                            msg.transform.Find("MessageContent/MessageImageClosed").gameObject.SetActive(false);
                        }
                    }
                    // Perform an action after clicking row
                    msg.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        int i2 = index;
                        GameObject modal = ModalController.Instance().showInboxMessageModal();
                        if (modal == null)
                        { return; }
                        DisplayMessageContent(modal, i2);
                    });

                    msg.SetActive(true);
                }
            }

            msgRow.SetActive(false); //Removed default row            
        }
    }

    /// <summary>
    /// Fills the shared inbox modal with the message at index in the current user's list, marks it
    /// read and wires every button for that message. The previous, next and delete handlers call
    /// this method again with a new index, so the same modal is reused and must be reset each time.
    /// </summary>
    public void DisplayMessageContent(GameObject modal, int index)
    {
        //Instance of UI script
        UI ui = GameObject.Find("UI").GetComponent<UI>();

        GameObject canvasO = GameObject.Find("OverlayCanvas");

        GameObject messageModal = modal.transform.Find("BottomPanel/MessageContainer").gameObject;

        // The cash-injection button label is set on every display, whether or not that panel is
        // shown later.
        messageModal.transform.Find("MessageContent/Panel/CashInjection/buyButton/Text").GetComponent<Text>().text = Translation.GetText("cash-injection");

        // Neighbour indexes are taken in the message list, not in on-screen row order. The highest
        // index is the top row, so "next" (index + 1) is the row above.
        int prevIndex = index - 1;
        int nextIndex = index + 1;
        // Kept apart from index for the bid handlers, which delete by this value.
        int currentIndex = index;

        int msgCount = Game.instance.ManagedClub[Game.instance.g_currUser].messages.Count;

        string currentLang = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
        if (currentLang == "en-EN") { currentLang = "en-GB"; }

        // An index past the end of the list, for example after deletions, switches to screen 3
        // instead of drawing the modal.
        if (Game.instance.ManagedClub[Game.instance.g_currUser].messages.Count <= index)
        {
            ui.ChangeScreen(3, false);
        }
        else
        {
            // These lines clear what an earlier message left in the reused modal: the plain text
            // is shown, the media question text is hidden, and any question panel clone is
            // destroyed.
            Transform ltext = messageModal.transform.Find("MessageContent/Text");
            if (ltext)
            {
                ltext.gameObject.SetActive(true);
            }

            Transform ltextComponent = messageModal.transform.Find("MessageContent/TextMediaQuestion");
            if (ltextComponent)
            {
                ltextComponent.gameObject.SetActive(false);
            }

            // Matches the "(Clone)" name Unity gives the question panel instantiated further down.
            Transform messagecontent = messageModal.transform.Find("MessageContent/MessageQPanel(Clone)");
            if (messagecontent)
            {
                Destroy(messagecontent.gameObject);
            }

            Message myMessage = Game.instance.ManagedClub[Game.instance.g_currUser].messages[index];
            messageModal.SetActive(true);

            // Clears both icons on the matching row. This needs an active row named for this
            // index, since GameObject.Find returns null otherwise.
            GameObject.Find("Message " + index).transform.Find("MessageContent/MessageImage").gameObject.SetActive(false);
            GameObject.Find("Message " + index).transform.Find("MessageContent/MessageImageClosed").gameObject.SetActive(false);

            // Raises the counter only for unread messages, so opening the same message twice does
            // not change the badge.
            if (!myMessage.Read)
            {
                msgReadCount++;
            }

            myMessage.Read = true;

            Button prevButton = messageModal.transform.Find("LastMsg").GetComponent<Button>();
            Button nextButton = messageModal.transform.Find("NextMsg").GetComponent<Button>();

            Text prevText = messageModal.transform.Find("LastMsg/Text").GetComponent<Text>();
            Text nextText = messageModal.transform.Find("NextMsg/Text").GetComponent<Text>();

            // The modal is reused, so old listeners are removed first; otherwise each display
            // would add another handler to these buttons.
            prevButton.onClick.RemoveAllListeners();
            nextButton.onClick.RemoveAllListeners();

            // With 5 messages, index 0 disables previous and index 4 disables next. A disabled
            // button also gets its disabled colour on the label.
            if (prevIndex >= 0)
            {
                prevButton.interactable = true;
                prevText.color = prevButton.colors.normalColor;
                prevButton.onClick.AddListener(() => { DisplayMessageContent(modal, prevIndex); });
            }
            else
            {
                prevButton.interactable = false;
                prevText.color = prevButton.colors.disabledColor;
            }

            if (nextIndex < msgCount)
            {
                nextButton.interactable = true;
                nextText.color = nextButton.colors.normalColor;
                nextButton.onClick.AddListener(() => { DisplayMessageContent(modal, nextIndex); });
            }
            else
            {
                nextButton.interactable = false;
                nextText.color = nextButton.colors.disabledColor;
            }

            Button deleteBtn = messageModal.transform.Find("deleteBtn").GetComponent<Button>();

            // contractMessage is true only for the four type codes tested here.
            bool contractMessage = true;
            if (myMessage.Type != 232 && myMessage.Type != 202 && myMessage.Type != 231 && myMessage.Type != 201)
            {
                contractMessage = false;
            }

            // An important message outside those codes cannot be deleted, so its delete button is
            // hidden.
            if (myMessage.Important && !contractMessage)
            {
                messageModal.transform.Find("deleteBtn").gameObject.SetActive(false);
            }
            else
            {
                messageModal.transform.Find("deleteBtn").gameObject.SetActive(true);
            }

            deleteBtn.onClick.RemoveAllListeners();
            // Deletes the message, destroys its row and redraws the whole inbox, which renames the
            // rows to match the shortened list. It then shows the previous index, or closes the
            // modal when the deleted message was at index 0.
            deleteBtn.onClick.AddListener(() =>
            {
                Messages.DeleteAtIndex(index);
                GameObject.Destroy(GameObject.Find("Message " + index));
                DrawInbox();

                if (prevIndex >= 0)
                {
                    DisplayMessageContent(modal, prevIndex);
                }
                else
                {
                    ModalController.Instance().CloseModal();
                }
            });

            Transform panel = messageModal.transform.Find("MessageContent/Panel");
            GameObject playerCard = panel.Find("PlayerCard").gameObject;
            bool found = false;

            // The heading date leaves out the day name; the day is written separately below as a
            // long name.
            messageModal.transform.Find("MessageHeading/date").GetComponentInChildren<Text>().text = myMessage.Date.ToString("dd MMM yyyy", CultureInfo.CreateSpecificCulture(currentLang));
            // Text, shown earlier during the reset, is hidden again here and the full text goes
            // into OldText.
            messageModal.transform.Find("MessageContent/Text").gameObject.SetActive(false);
            messageModal.transform.Find("MessageContent/OldText").gameObject.SetActive(true);
            
            Text message = messageModal.transform.Find("MessageContent/OldText").GetComponentInChildren<Text>();
            message.text = myMessage.FullText;
            // China builds turn off best-fit sizing and use a fixed font size of 40.
            if(Game.instance.IsChinaBuild)
            {
                message.resizeTextForBestFit = false;
                message.fontSize = 40;
            }

            messageModal.transform.Find("MessageHeading/Title").GetComponentInChildren<Text>().text = myMessage.Text;
            messageModal.transform.Find("MessageHeading/day").GetComponentInChildren<Text>().text = Helpers.GetLongDayName(myMessage.Date.DayOfWeek);

            // A message with questions gets a fresh question panel from the MediaPrefabs component
            // on the UI object. It is parented with worldPositionStays false so it takes its
            // layout from MessageContent, and it is destroyed on the next display.
            if (myMessage.questions != null)
            {
                GameObject mediaPrefabsHolder = GameObject.Find("UI");
                MediaPrefabs mediaPrefabs = mediaPrefabsHolder.GetComponent<MediaPrefabs>();

                GameObject MessagePanel = GameObject.Instantiate(mediaPrefabs.messageQPanel);
                MessagePanel.transform.SetParent(messageModal.transform.Find("MessageContent").transform, false);

                global::MessagePanel mp = MessagePanel.GetComponent<global::MessagePanel>();
                mp.DrawAnswers(myMessage.questions);
            }

            //Load club logo
            string clubLogoFilename = Game.instance.g_ClubData[Game.GetCurrentUserClubID()].LogoFilename;
            // Loads the current user's club logo into the heading through a coroutine on
            // Game.instance, passing the shared club image cache, a cache key and a base address.
            Game.instance.StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(clubLogoFilename), clubLogoFilename, messageModal.transform.Find("MessageHeading/logo-bg/logo-img").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://img.example/images/logos/clubs/"));

            int p1clubID = -1;
            // Set only by info box types 1 and 3.
            int homeClubID = -1;
            int awayClubID = -1;
            GameObject clubImagePanel = panel.Find("ClubImage").gameObject;
            GameObject VSPanel = panel.Find("OpponentPanel").gameObject;
            // The info panel is shown by default and hidden at the end when no case below matches.
            panel.gameObject.SetActive(true);

            // Every optional sub-panel is hidden first so that only the parts the chosen case
            // turns on stay visible.
            modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/ContractContent").gameObject.SetActive(false);
            modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton").gameObject.SetActive(false);
            modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton2").gameObject.SetActive(false);
            modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel").gameObject.SetActive(false);
            modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/CashInjection").gameObject.SetActive(false);
            modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/ClubImage").gameObject.SetActive(false);

            playerCard.SetActive(false);
            VSPanel.SetActive(false);

            // Chooses the info panel from InfoBoxType. Cases 2, 7, 8, 9 and 11 show a player card;
            // 1 shows one club logo; 3 shows two logos; the rest show action buttons or the cash
            // panel.
            switch (myMessage.InfoBoxType)
            {
                case 2:
                    found = true;
                    playerCard.SetActive(true);
                    clubImagePanel.SetActive(false);
                    VSPanel.SetActive(false);
                    // The player comes from InfoBoxID1, and the club comes from Player.GetClubID
                    // for that player.
                    ShowPlayerInfo(playerCard, myMessage.InfoBoxID1, Player.GetClubID(myMessage.InfoBoxID1));
                    break;

                case 1:
                    found = true;
                    // InfoBoxID1 is used here as a club ID into g_ClubData.
                    homeClubID = myMessage.InfoBoxID1;
                    clubImagePanel.SetActive(true);

                    UnityEngine.UI.Image clubPic = clubImagePanel.GetComponent<UnityEngine.UI.Image>();
                    string clubImageFilename = Game.instance.g_ClubData[homeClubID].LogoFilename;

                    Game.instance.StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(clubImageFilename), clubImageFilename, clubPic, Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://img.example/images/logos/clubs/"));
                    playerCard.SetActive(false);
                    VSPanel.SetActive(false);
                    break;

                case 4:
                    found = true;
                    clubImagePanel.SetActive(false);
                    VSPanel.SetActive(false);
                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel").gameObject.SetActive(true);
                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton").gameObject.SetActive(true);

                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton/actionButton").GetComponentInChildren<Text>().text = Translation.GetText("string-msg-team-of-month-title");
                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton/actionButton").GetComponent<Button>().onClick.RemoveAllListeners();
                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton/actionButton").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        // Params[0] is cast when the button is clicked, not when the modal is
                        // drawn.
                        ModalController.Instance().showTeamOfTheMonth((BestTeamDictionary)myMessage.Params[0]);
                    });
                    break;

                case 3:
                    found = true;
                    VSPanel.SetActive(true);
                    playerCard.SetActive(false);
                    clubImagePanel.SetActive(false);

                    homeClubID = myMessage.InfoBoxID1;
                    awayClubID = myMessage.InfoBoxID2;

                    UnityEngine.UI.Image homePic = VSPanel.transform.Find("HomeImage").GetComponent<UnityEngine.UI.Image>();
                    UnityEngine.UI.Image awayPic = VSPanel.transform.Find("AwayImage").GetComponent<UnityEngine.UI.Image>();

                    string homeLogoFilename = Game.instance.g_ClubData[homeClubID].LogoFilename;
                    string awayLogoFilename = Game.instance.g_ClubData[awayClubID].LogoFilename;

                    Game.instance.StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(homeLogoFilename), homeLogoFilename, homePic, Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://img.example/images/logos/clubs/"));
                    Game.instance.StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(awayLogoFilename), awayLogoFilename, awayPic, Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://img.example/images/logos/clubs/"));
                    break;

                case 5:
                    found = true;
                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/CashInjection").gameObject.SetActive(true);
                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/CashInjection/buyButton").GetComponent<Button>().onClick.RemoveAllListeners();
                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/CashInjection/buyButton").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        // The modal is closed before the shop screen opens with its cash tab.
                        ModalController.Instance().CloseModal();
                        UI.GetInstance().ChangeScreen(8, ShopScreen.ScreenTypes.Cash);
                    });
                    break;

                case 11:
                    found = true;
                    playerCard.SetActive(true);
                    clubImagePanel.SetActive(false);
                    VSPanel.SetActive(false);
                    ShowPlayerInfo(playerCard, myMessage.InfoBoxID1, Player.GetClubID(myMessage.InfoBoxID1));

                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel").gameObject.SetActive(true);
                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton").gameObject.SetActive(true);
                    // Both action buttons are used here: the second moves the player to the
                    // reserves and the first to the first team, both for InfoBoxID1.
                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton2").gameObject.SetActive(true);

                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton2/actionButton").GetComponentInChildren<Text>().text = Translation.GetText("move-to-reserve");
                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton/actionButton").GetComponentInChildren<Text>().text = Translation.GetText("move-to-first");

                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton/actionButton").GetComponent<Button>().onClick.RemoveAllListeners();
                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton2/actionButton").GetComponent<Button>().onClick.RemoveAllListeners();

                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton/actionButton").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        Player.MoveToFirstTeamNewPlayer(myMessage.InfoBoxID1);
                    });
                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton2/actionButton").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        Player.MoveToReserveTeamNewPlayer(myMessage.InfoBoxID1, true);
                    });

                    break;

                case 6:
                    found = true;
                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel").gameObject.SetActive(true);
                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton").gameObject.SetActive(true);

                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton/actionButton").GetComponentInChildren<Text>().text = Translation.GetText("view-training-reports");
                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton/actionButton").GetComponent<Button>().onClick.RemoveAllListeners();
                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton/actionButton").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        ModalController.Instance().CloseModal();

                        // The training data is read from Params[1] to Params[3] only when the
                        // button is clicked.
                        List<int> training = (List<int>)myMessage.Params[1];
                        List<int[]> fitnessLoss = (List<int[]>)myMessage.Params[2];
                        List<int[]> fitnessGain = (List<int[]>)myMessage.Params[3];

                        GameObject reportModal = ModalController.Instance().ShowTrainingReportModal();
                        // ShowTrainingReportModal may return null; the handler then stops after
                        // closing this modal.
                        if (reportModal == null)
                        { return; }

                        TrainingReport tr = reportModal.GetComponent<TrainingReport>();
                        tr.DrawTrainingReportModal(reportModal, training, fitnessLoss, fitnessGain);

                    });
                    break;

                case 7:
                    found = true;
                    playerCard.SetActive(true);
                    clubImagePanel.SetActive(false);
                    VSPanel.SetActive(false);
                    ShowPlayerInfo(playerCard, myMessage.InfoBoxID1, Player.GetClubID(myMessage.InfoBoxID1));

                    GameObject contractContent = modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/ContractContent").gameObject;

                    contractContent.SetActive(true);
                    
                    // A new helper for each display. Every handler below captures it, so they
                    // share its state, such as the number typed on the numpad.
                    PlayerProfileContractScreen screen = new PlayerProfileContractScreen();				

                    Button acceptBtn = contractContent.transform.Find("RespondToBid/TransferOptions/AcceptBtn").GetComponent<Button>();
                    Button rejectBtn = contractContent.transform.Find("RespondToBid/TransferOptions/RejectBtn").GetComponent<Button>();
                    Button rejectBtnOptions = contractContent.transform.Find("RespondToBid/TransferOptions/RejectReasons/RejectBtn").GetComponent<Button>();
                    Button cancelRejectionBtn = contractContent.transform.Find("RespondToBid/TransferOptions/RejectReasons/Cancel").GetComponent<Button>();
                    GameObject numPad = contractContent.transform.Find("NumPad").gameObject;
                    List<GameObject> numButtons = new List<GameObject>();

                    // Params[1] holds the player ID, which must be set before the respond-to-bid
                    // view is initialised.
                    screen.setPlayerID((int)myMessage.Params[1]);
                    screen.InitRespondToBidScreen(contractContent.transform.Find("RespondToBid"));
                    contractContent.transform.Find("RespondToBid/TransferOptions/Summary").gameObject.SetActive(true);

                    //Numpad
                    for (int i = 0; i < 10; i++)
                    {
                        int _i2 = i;
                        GameObject button = numPad.transform.Find("Num" + _i2).gameObject;
                        button.GetComponent<Button>().onClick.RemoveAllListeners();

                        // Perform an action after clicking digit
                        button.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            screen.NumPadButtonClick(_i2);
                        });
                        numButtons.Add(button);
                    }

                    numPad.transform.Find("Delete").GetComponent<Button>().onClick.RemoveAllListeners();
                    numPad.transform.Find("Clear").GetComponent<Button>().onClick.RemoveAllListeners();

                    numPad.transform.Find("Delete").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        screen.NumPadDeleteClick();
                    });

                    numPad.transform.Find("Clear").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        screen.NumPadClearClick();
                    });

                    // Drawn after the numpad is wired, so the content starts from the helper's
                    // current entry.
                    screen.DrawRespondToBidContent();

                    GameObject rejectOptions = contractContent.transform.Find("RespondToBid/TransferOptions/RejectReasons").gameObject;
                    Dropdown rejectReasonsDropdown = rejectOptions.transform.Find("Dropdown").GetComponent<Dropdown>();               

                    rejectReasonsDropdown.onValueChanged.RemoveAllListeners();
                    // Any change of reason shows the counter-offer view; when option 2 is selected
                    // the player card is hidden to make room.
                    rejectReasonsDropdown.onValueChanged.AddListener(delegate (int val)
                    {
                        screen.ShowCounterOffer(numPad);
                        HidePlayerCardForNumpad(rejectReasonsDropdown.value == 2, playerCard);
                    });

                    acceptBtn.onClick.RemoveAllListeners();
                    rejectBtn.onClick.RemoveAllListeners();                   
                    rejectBtnOptions.onClick.RemoveAllListeners();
                    cancelRejectionBtn.onClick.RemoveAllListeners();

                    acceptBtn.onClick.AddListener(() =>
                    {
                        // Deletes by currentIndex and destroys the row with the same number, then
                        // accepts. Unlike the delete button, this does not redraw the inbox.
                        Messages.DeleteAtIndex(currentIndex);
                        GameObject.Destroy(GameObject.Find("Message " + index));

                        screen.AcceptOffer();
                    });

                    rejectBtn.onClick.AddListener(() =>
                    {
                        HidePlayerCardForNumpad(rejectReasonsDropdown.value == 2, playerCard);
                        screen.ShowRejectionReasons(true, numPad);                        
                    });

                    rejectBtnOptions.onClick.AddListener(() =>
                    {
                        // Sending the rejection removes the message and its row the same way as
                        // accepting, then rejects.
                        Messages.DeleteAtIndex(currentIndex);
                        GameObject.Destroy(GameObject.Find("Message " + index));

                        screen.RejectOffer(true);
                    });

                    cancelRejectionBtn.onClick.AddListener(() =>
                    {
                        // Cancelling always brings the player card back, whatever the dropdown
                        // shows.
                        HidePlayerCardForNumpad(false, playerCard);
                        screen.ShowRejectionReasons(false, numPad);
                    });

                    break;


                case 8:
                    found = true;
                    playerCard.SetActive(true);
                    clubImagePanel.SetActive(false);
                    VSPanel.SetActive(false);
                    ShowPlayerInfo(playerCard, myMessage.InfoBoxID1, Player.GetClubID(myMessage.InfoBoxID1));

                    // The contractContent variable declared in case 7 is reused, since all switch
                    // cases share one scope.
                    contractContent = modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/ContractContent").gameObject;

                    contractContent.SetActive(true);

                    {
                        PlayerProfileContractScreen bidsScreen = new PlayerProfileContractScreen();
                        Button btnAccept = contractContent.transform.Find("RespondToBid/TransferOptions/AcceptBtn").GetComponent<Button>();
                        Button btnReject = contractContent.transform.Find("RespondToBid/TransferOptions/RejectBtn").GetComponent<Button>();

                        // The shared accept and reject buttons are given loan-bid labels, and the
                        // summary is hidden.
                        btnAccept.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("accept-bid");
                        btnReject.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("incoming-bid-reject");

                        contractContent.transform.Find("RespondToBid/TransferOptions/Summary").gameObject.SetActive(false);

                        btnAccept.onClick.RemoveAllListeners();
                        btnReject.onClick.RemoveAllListeners();

                        btnAccept.onClick.AddListener(() =>
                        {
                            Messages.DeleteAtIndex(currentIndex);
                            GameObject.Destroy(GameObject.Find("Message " + index));

                            // The helper gets InfoBoxID2 first and InfoBoxID1 second.
                            bidsScreen.AcceptLoanBid((int)myMessage.InfoBoxID2, (int)myMessage.InfoBoxID1);
                        });

                        btnReject.onClick.AddListener(() =>
                        {
                            // Rejecting removes the message and its row in the same way as
                            // accepting.
                            Messages.DeleteAtIndex(currentIndex);
                            GameObject.Destroy(GameObject.Find("Message " + index));

                            bidsScreen.RejectLoanBid((int)myMessage.InfoBoxID2, (int)myMessage.InfoBoxID1);
                        });
                    }
                    break;

                case 9:
                    found = true;
                    playerCard.SetActive(true);
                    clubImagePanel.SetActive(false);
                    VSPanel.SetActive(false);
                    ShowPlayerInfo(playerCard, myMessage.InfoBoxID1, Player.GetClubID(myMessage.InfoBoxID1));

                    // The negotiate button appears for type 208, or for type 211 whose Params[2]
                    // is 2 and whose Params[3] exists and converts to a non-zero number. For
                    // example, a Params[3] of 1500 shows the button and 0 hides it.
                    if ((myMessage.Type == 211 && (int)myMessage.Params[2] == 2 && myMessage.Params.Length > 3 && myMessage.Params[3] != null && Convert.ToDouble(myMessage.Params[3]) != 0) || myMessage.Type == 208)
                    {
						modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel").gameObject.SetActive(true);
						modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton").gameObject.SetActive(true);

						modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton/actionButton").GetComponentInChildren<Text>().text = Translation.GetText("negotiate-contract");
						modal.transform.Find ("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton/actionButton").GetComponent<Button>().onClick.RemoveAllListeners();

						modal.transform.Find ("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton/actionButton").GetComponent<Button>().onClick.AddListener(() =>
						{
                            // Opens the player profile for Params[0], then switches it to contract
                            // negotiations.
                            ModalController.Instance().ShowPlayerProfileModal((int)myMessage.Params[0]);
                            ModalController.Instance().playerProfileScreen.ShowContractNegotiations();
						});
					}
                    break;


                case 10:
                    found = true;
                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel").gameObject.SetActive(true);
                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton").gameObject.SetActive(true);

                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton/actionButton").GetComponentInChildren<Text>().text = Translation.GetText("view");
                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton/actionButton").GetComponent<Button>().onClick.RemoveAllListeners();
                    modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton/actionButton").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        // The modal is closed first, then the scout report named by Params[1] is
                        // opened.
                        ModalController.Instance().CloseModal();
                        Scouting.ShowCompletedScoutReportModal((string)myMessage.Params[1]);
                    });
                    break;
            }

            // An info box type with no case leaves the info panel hidden.
            if (!found)
            {
                panel.gameObject.SetActive(false);
            }
        }

        // Only mobile builds have a badge; msgBlob is assigned only in that branch of DrawInbox.
        if (!Game.isDesktop)
        {
            // For example, 6 messages with msgReadCount 4 gives "2"; a result of 0 hides the
            // badge.
            msgBlob.transform.Find("Text").GetComponent<Text>().text = (Game.instance.ManagedClub[Game.instance.g_currUser].messages.Count - msgReadCount).ToString();

            if (Game.instance.ManagedClub[Game.instance.g_currUser].messages.Count - msgReadCount == 0)
            {
                msgBlob.SetActive(false);
            }
            else
            {
                msgBlob.SetActive(true);
            }
        }

    }

    /// <summary>
    /// Removes every type 203 message whose Params[1] equals playerID, together with its row. Going
    /// from the end means a removal does not shift the lower indexes still to be checked. The inbox
    /// is not redrawn here.
    /// </summary>
    public void DeleteTransferBidEmail(int playerID)
    {
        Game game = Game.instance;

        for (int i = game.ManagedClub[game.g_currUser].messages.Count - 1; i >= 0; i--)
        {
            Message message = game.ManagedClub[game.g_currUser].messages[i];

            int index = i;
            if (message.Type == 203 && (int)message.Params[1] == playerID)
            {
                Messages.DeleteAtIndex(index);
                GameObject.Destroy(GameObject.Find("Message " + index));
            }
        }

    }

	/// <summary>
	/// Hides the player card while the numpad is shown and shows it again otherwise.
	/// </summary>
	private void HidePlayerCardForNumpad(bool numPadShown, GameObject playerCard)
    {
        playerCard.SetActive(!numPadShown);
    }

    /// <summary>
    /// Adds one row for msg to the inbox panel under ClubInboxScreen on the game canvas, not on
    /// screen 4. The row is named with the last list index, so msg should already be at the end of
    /// the list.
    /// </summary>
    public void AddMessageToInbox(Message msg)
	{
		Game game = Game.instance;

		GameObject canvas = UI.GetInstance().gameCanvas;
		GameObject clubInbox = canvas.transform.Find("ClubInboxScreen").gameObject;
		GameObject inboxPanel = clubInbox.transform.Find("InboxContainer").transform.Find("ScrollView").transform.Find("InboxPanel").gameObject;
		GameObject msgRow = inboxPanel.transform.Find("MessageRow").gameObject;

		string msgText = msg.Text;
		// Has no culture argument, so the date uses the thread's current culture instead of the
		// stored language.
		string msgDate = msg.Date.ToString("ddd dd MMM yyyy");

		//Set up message rows
		GameObject msg2 = GameObject.Instantiate(msgRow, inboxPanel.transform, false);
		msg2.name = "Message " + (game.ManagedClub[game.g_currUser].messages.Count - 1);

		msg2.transform.Find("MessageContent").transform.Find("MessageHeader").GetComponent<Text>().text = msgText;
		msg2.transform.Find("MessageContent").transform.Find("MessageDate").GetComponent<Text>().text = msgDate;		
	
		msg2.GetComponent<Button>().onClick.AddListener(() =>
		{
		});

		// The row is cloned from the hidden template, so it is switched on explicitly.
		msg2.SetActive(true);
	}

	/// <summary>
	/// Sets up the reused player card for playerID: its click now opens that player's page, then
	/// the image, the details for clubID and the mini attributes are filled. The attributes panel
	/// is set up before the mini attributes are drawn.
	/// </summary>
	public void ShowPlayerInfo(GameObject playerCard, int playerID, int clubID)
	{
		playerCard.GetComponent<Button> ().onClick.RemoveAllListeners ();
		playerCard.GetComponent<Button> ().onClick.AddListener(() =>
			{
				UI.GetInstance ().ShowPlayerPage (playerID);
			});

		PlayerCard placeholderPlayerCard = playerCard.GetComponent<PlayerCard>();

		placeholderPlayerCard.GetPlayerImage(playerID);
		placeholderPlayerCard.FillPlayerDetails(playerID, clubID);
		placeholderPlayerCard.InitAttributesPanel();
		placeholderPlayerCard.DrawPlayerMiniAttributes(playerID, false);
	}
}
