/*
 * Renders a support ticket's message thread into a Unity UI panel and posts the player's replies
 * to the server. init has to run first: it caches the conversation container, the customer and
 * staff message templates and the input field, wires the send button, and clears the panel.
 * DrawTicket clones a template for each message not yet shown, keyed by a ticket-and-index name,
 * and swaps the input box for a closed notice when the ticket is closed. SendReply posts the typed
 * text, and its callback shows a toast and returns to the help menu.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class HelpSupportTicketView : MonoBehaviour {
    /// <summary>
    /// The two message objects under the conversation container are templates that get cloned;
    /// ClearScreen hides them rather than destroying them.
    /// </summary>
    GameObject supportTicketConversation;
    GameObject supportTicketCustomerMsg;
    GameObject supportTicketStaffMsg;

    GameObject supportTicketMessageBox;
    Button supportTicketMessageBtn;

    /// <summary>
    /// SendReply ignores replies shorter than this many characters.
    /// </summary>
    private const int SUPPORT_TICKET_REPLY_MIN_CHARS = 4;
    /// <summary>
    /// The ticket status value that DrawTicket treats as closed.
    /// </summary>
    private const int SUPPORT_TICKET_STATUS_CLOSED = 3;

    public void init() {
        supportTicketConversation = transform.Find("ConversationPanel/Conversation").gameObject;
        supportTicketCustomerMsg = transform.Find("ConversationPanel/Conversation/CustomerMessage").gameObject;
        supportTicketStaffMsg = transform.Find("ConversationPanel/Conversation/StaffMessage").gameObject;

        supportTicketMessageBox = transform.Find("InputBox/InputField").gameObject;
        transform.Find("InputBox/InputField/Placeholder").GetComponent<Text>().text = Translation.GetText("enter-text");

        supportTicketMessageBtn = transform.Find("InputBox/SendBtn").GetComponent<Button>();
        // Removing listeners first stops repeated init calls from stacking handlers, which would
        // send one reply several times per click.
        supportTicketMessageBtn.onClick.RemoveAllListeners();
        supportTicketMessageBtn.onClick.AddListener(delegate () {
            SendReply();
        });

        ClearScreen();
    }

    /*** SUPPORT TICKET FUNCTIONS *****/

    public void DrawTicket(TicketData ticketData) {
        // A ticket with an ID of zero or below draws nothing.
        if (ticketData.ticketID > 0) {
            for (int i = 0; i < ticketData.messages.Count; i++) {
                // Names like t_12_0 and t_12_1 let a redraw of ticket 12 skip messages already in
                // the panel, so only new messages are appended; this relies on messages keeping
                // their order.
                string messageItemName = "t_" + ticketData.ticketID + "_" + i;
                if (supportTicketConversation.transform.Find(messageItemName) == null) {
                    AddSupportTicketMessage(messageItemName, ticketData.messages[i]);
                }
            }

            if (ticketData.status == SUPPORT_TICKET_STATUS_CLOSED) {
                transform.Find("InputBox").gameObject.SetActive(false);
                transform.Find("ConversationPanel/Conversation/TicketClosed").gameObject.SetActive(true);
                // Making the notice the last sibling places it below every message, including the
                // ones just added.
                transform.Find("ConversationPanel/Conversation/TicketClosed").SetAsLastSibling();
                transform.Find("ConversationPanel/Conversation/TicketClosed/SendBtn").GetComponent<Button>().onClick.AddListener(delegate () {
                    Help.GetInstance().SwitchToSubmitBug();
                });
                transform.Find("ConversationPanel/Conversation/TicketClosed/SendBtn/Text").GetComponent<Text>().text = Translation.GetText("submit-bug");
                transform.Find("ConversationPanel/Conversation/TicketClosed/MessageBubble/Text").GetComponent<Text>().text = Translation.GetText("ticket-closed");
            }
        }
    }

    public void AddSupportTicketMessage(string msgId, SupportMessage supportMessage) {
        GameObject supportMsgItem = null;
        string displayFrom;
        string languageCultureCode1 = Translation.GetLanguageISOCultureCode(PlayerPrefs.GetString("PrefLang"));//get the prefered language culture code(to translate to culture code)
        if (languageCultureCode1 == "en-EN") {//en-EN is not a valid .NET culture, so use en-GB instead
            languageCultureCode1 = "en-GB";
        }
        if (supportMessage.isCust) {
            // The clone is parented to the conversation container without keeping its world
            // position, so the container's layout places it; it stays hidden like its template
            // until SetActive below.
            supportMsgItem = Instantiate(supportTicketCustomerMsg.gameObject, supportTicketConversation.transform, false) as GameObject;
            displayFrom = PlayerPrefs.GetString("playerusernamekey1234");
        } else {
            supportMsgItem = Instantiate(supportTicketStaffMsg.gameObject, supportTicketConversation.transform, false) as GameObject;
            displayFrom = Translation.GetText("support");
        }

        Transform messageBubble = supportMsgItem.transform.Find("MessageBubble");
        Transform messageInfo = supportMsgItem.transform.Find("MessageInfo");
        //convert timestamp into a DateTime object so we can display it as we want.
        DateTime displayDateTime = Helpers.UnixTimeStampToDateTime(supportMessage.timestamp);
        //Now to pass it onto the text component.
        messageBubble.GetComponentInChildren<Text>().text = supportMessage.message;
        messageInfo.Find("Name").GetComponent<Text>().text = displayFrom;
        //passed the prefered languages to the DataTime.ToString	
        messageInfo.Find("DateTime").GetComponent<Text>().text = displayDateTime.ToString("d-MMM-yyyy HH:mm", CultureInfo.CreateSpecificCulture(languageCultureCode1));

        // DrawTicket looks for this name to avoid adding the same message twice.
        supportMsgItem.name = msgId;
        supportMsgItem.SetActive(true);
    }

    public void SendReply() {
        string messageTxt = supportTicketMessageBox.GetComponent<InputField>().text;

        // For example, "ok" (2 characters) is ignored and left in the box, while "help" (4) is
        // sent and the box is cleared before the request goes out.
        if (messageTxt.Length >= SUPPORT_TICKET_REPLY_MIN_CHARS) {
            supportTicketMessageBox.GetComponent<InputField>().text = string.Empty;
            AjaxRequest request = new AjaxRequest();
            Dictionary<string, string> formData = new Dictionary<string, string>();
            formData.Add("action", "sendSupportMessage");
            formData.Add("supportmessage", messageTxt);
            formData.Add("custid", PlayerPrefs.GetString("prefservercid"));
            request.Post(formData, SendMessageCallback);

        }
    }

    public void SendMessageCallback(WWW response) {
        var jsonData = SimpleJSON.JSON.Parse(response.text);
        // The success field is read as text, so it has to be "true" or "false" in any case;
        // Convert.ToBoolean throws on other text.
        var status1 = Convert.ToBoolean((string)jsonData["success"]);
        var message = string.Empty;

        if (status1) {
            // Both outcomes reuse the bug report texts, with the translated bug-report name passed
            // under the Bug Report key.
            message = Translation.TemplateReplace(Translation.GetText("bug-report-success"), new Dictionary<string, string>() { { "Bug Report", Translation.GetText("bug-report") } });
        } else {
            message = Translation.TemplateReplace(Translation.GetText("bug-report-failure"), new Dictionary<string, string>() { { "Bug Report", Translation.GetText("bug-report") } });
        }

        Helpers.ShowToast(message);
        // The view returns to the help menu whether or not the send succeeded.
        Help.GetInstance().switchToHelpMenu();
    }

    public void ClearScreen() {
        GameObject conversation = transform.Find("ConversationPanel/Conversation").gameObject;
        foreach (Transform child in conversation.transform) {
            //We only want to delete messages, not the message templates we use for creating messages. 
            if (child.name != "StaffMessage" && child.name != "CustomerMessage" && child.name != "TicketClosed") {
                // Destroy takes effect at the end of the frame, so the loop over the children
                // isn't disturbed, but a DrawTicket in the same frame can still find the old
                // message names.
                Destroy(child.gameObject);
            } else {
                // The templates are hidden, and so is the TicketClosed notice, so a cleared view
                // starts without it.
                child.gameObject.SetActive(false);
            }
        }
    }
}
