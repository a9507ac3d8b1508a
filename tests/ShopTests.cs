/*
 * Drives the running game through Career.Do commands (click, type, wait, call) on scene paths,
 * then checks currency totals, the balance sheet, PlayerPrefs, on-screen text and the game
 * server's JSON file. xUnit makes a new instance for each test, so the constructor and Dispose
 * both close every modal and return to Home around each test. OpenShop and BuyCredits are the
 * shared entry points: tests that spend credits first buy a paid bundle, and tests that edit
 * gameserver.json or the saved credit value then make the game sync again.
 */
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Career;

// The shop (store purchases, credits, club points, cash, spotlight, free bonus, free cash), settings,
// help and bug reports, notifications and the schedule debug screen.
public class ShopTests : System.IDisposable
{
    /// <summary>
    /// Prefixes are joined directly to child names, so each must keep its trailing slash.
    /// </summary>
    const string Shop_ = "GameCanvas/shopScreen/ShopContainer/";
    /// <summary>
    /// Unity names instantiated prefabs with a "(Clone)" suffix, so these paths match modals
    /// created at run time.
    /// </summary>
    const string Modals = "OverlayCanvas/ModalPanel(Clone)/";
    const string Settings_ = Modals + "SettingsModal/BottomPanel/SettingsContents/";
    const string Help_ = Modals + "SubmitBugModal(Clone)/BottomPanel/";
    const string Slots = "GameCanvas/overviewScreen/OverviewContainer2/Slots/";


    public ShopTests()
    {
        Career.Start();
        // Modals are closed first and the wait lets that settle, so the Home click reaches the top
        // bar.
        ModalController.Instance().CloseAllModals();
        Career.Do("wait 1");
        Career.Do("click OverlayCanvas/TopBar/Home");
    }

    public void Dispose()
    {
        ModalController.Instance().CloseAllModals();
        Career.Do("wait 1");
        Career.Do("click OverlayCanvas/TopBar/Home");
    }

    /// <summary>
    /// The tab name is the last path segment under ShopTabs, such as "Credits" or "Cash".
    /// </summary>
    static void OpenShop(string tab)
    {
        Career.Do("click OverlayCanvas/SideBar/Menu/Panel/Shop");
        Career.Do("click OverlayCanvas/SideBar/ShopTabs/" + tab);
    }
    /// <summary>
    /// The purchase is armed before the click; without it the store purchase stays unpaid and no
    /// credits arrive. The bundle is a path below SMCreditsContainer, such as "Left/Bundle1".
    /// </summary>
    static void BuyCredits(string bundle)
    {
        OpenShop("Credits");
        UnityPurchasing.PayNextPurchaseForTest();
        Career.Do("click " + Shop_ + "SMCreditsContainer/" + bundle + "/BuyNowButton");
    }

    [Fact]
    public void StorePurchaseStaysUnpaidAndAPaidOneGivesTheBundle()
    {
        // Totals are read before any click, so both checks below compare against the same starting
        // values.
        OpenShop("Bundles");
        int credits = G.SMCredits, points = G.ClubPoints;
        double balance = Mine.Balance, cash = global::Shop.GetCashAmount(75000000);

        // An unarmed purchase must leave credits, points and balance unchanged.
        Career.Do("click " + Shop_ + "BundlesContainer/Left/Bundle1/BuyNowButton");
        Assert.Equal((credits, points, balance), (G.SMCredits, G.ClubPoints, Mine.Balance));

        UnityPurchasing.PayNextPurchaseForTest();
        Career.Do("click " + Shop_ + "BundlesContainer/Left/Bundle1/BuyNowButton");
        // A paid Bundle1 adds 1000 credits, 10 club points and the cash value of 75000000. The
        // currency bar groups thousands, so 12345 credits shows as "12,345".
        Assert.Equal((credits + 1000, points + 10, balance + cash), (G.SMCredits, G.ClubPoints, Mine.Balance));
        Assert.Equal(string.Format("{0:#,###0}", G.SMCredits), TextAt("OverlayCanvas/TopBar/CurrencyBar/SMCredits/CoinAmount"));
    }

    [Fact]
    public void CreditsBuyClubPointsAndCashThroughTheServer()
    {
        // Bundle1 supplies the credits spent below; the baseline is taken after it arrives.
        BuyCredits("Left/Bundle1");
        int credits = G.SMCredits, points = G.ClubPoints;
        double balance = Mine.Balance, injections = Mine.BalanceSheet[Mine.CurrentBalanceSheet].CashInjection;

        OpenShop("Points");
        Career.Do("click " + Shop_ + "ClubPointsContainer/Left/Bundle1/BuyNowButton");
        // One club point costs 100 credits.
        Assert.Equal((credits - 100, points + 1), (G.SMCredits, G.ClubPoints));

        OpenShop("Cash");
        double cash = G.GetCashAmount(25000000);
        Career.Do("click " + Shop_ + "CashContainer/Left/Bundle1/BuyNowButton");
        // The cash bundle costs 500 more credits, 600 in total since the baseline. Its cash
        // appears in both the balance and the current sheet's cash injection.
        Assert.Equal(credits - 600, G.SMCredits);
        Assert.Equal((balance + cash, injections + cash), (Mine.Balance, Mine.BalanceSheet[Mine.CurrentBalanceSheet].CashInjection));
    }

    [Fact]
    public void CreditsTheServerDoesNotHoldBuyNothing()
    {
        // Too few credits: the game refuses before asking the server.
        OpenShop("Cash");
        int credits = G.SMCredits;
        double balance = Mine.Balance;
        // 9999 credits is below Bundle6's price here, so the refusal modal appears and confirming
        // it leads to the credits tab.
        G.SaveSMCreditValue(9999);
        Career.Do("click " + Shop_ + "CashContainer/Right/Bundle6/BuyNowButton");
        Assert.Equal(9999, G.SMCredits);
        Assert.Equal("Not enough credits", TextAt(Modals + "ConfirmModal(Clone)/BottomPanel/ModalText"));
        Career.Do("click " + Modals + "ConfirmModal(Clone)/BottomPanel/ConfirmBtn");
        Career.Do("wait 1");
        Assert.True(Host.Resolve(Shop_ + "SMCreditsContainer").activeInHierarchy);

        // Credits the game shows but the server does not hold: the server refuses the sync.
        G.SaveSMCreditValue(credits + 10000);
        OpenShop("Cash");
        Career.Do("click " + Shop_ + "CashContainer/Right/Bundle6/BuyNowButton");
        Assert.True(Host.Resolve(Modals + "ConfirmModal(Clone)").activeInHierarchy);
        Assert.Equal(balance, Mine.Balance);
        // The original credit value is restored for the tests that follow.
        G.SaveSMCreditValue(credits);
    }

    [Fact]
    public void SpotlightPlayerSignsForHalfHisCreditValue()
    {
        // Centre/Bundle2 is bought first so the spotlight price fits within the credits, as
        // asserted below.
        BuyCredits("Centre/Bundle2");
        OpenShop("Spotlight");
        string card = Shop_ + "PlayerCardsContainer/Left/Bundle1/";
        int price = int.Parse(TextAt(card + "NewCost/OldCost").Replace(",", ""));
        // The new cost is half the old one with integer division, so an old cost of "2,501" gives
        // 1250.
        Assert.Equal(int.Parse(TextAt(card + "CostImage/OldCost").Replace(",", "")) / 2, price);
        string name = TextAt(card + "PlayerCard/PlayerName");
        int[] before = Club.GetPlayers(Mine.ClubID).ToArray();
        int credits = G.SMCredits;
        Assert.True(price <= credits);

        Career.Do("click " + card + "BuyNowButton");
        // Single fails unless the purchase adds exactly one player to the club.
        int signed = Club.GetPlayers(Mine.ClubID).Except(before).Single();
        Assert.Equal(name, Player.GetName(signed));
        Assert.Equal(credits - price, G.SMCredits);
    }

    [Fact]
    public void FreeBonusOpensWhenAPackIsDueAndSchedulesTheNextReminder()
    {
        Career.Do("click " + Slots + "Slot1");
        // Before the server data is changed, Slot1 opens no bonus modal, and resolving its path
        // throws.
        Assert.Throws<System.ArgumentException>(() => Host.Resolve(Modals + "BonusModal(Clone)"));

        // Four hours pass on the server's clock: the game learns it at its next sync.
        string file = Path.Combine(Career.Data, "gameserver.json");
        JsonNode state = JsonNode.Parse(File.ReadAllText(file));
        // Each customer's created value is moved back and freePackDate cleared, so a pack is due
        // when the data is next read.
        foreach (JsonNode c in state["customers"].AsArray()) { c["created"] = (long)c["created"] - 30000; c["freePackDate"] = 0; }
        File.WriteAllText(file, state.ToJsonString());
        G.GetInitialData();
        // Visiting a shop tab and then Home happens before the baseline is read, so only the Slot1
        // click below is measured.
        OpenShop("Bundles");
        Career.Do("click OverlayCanvas/TopBar/Home");
        int credits = G.SMCredits, points = G.ClubPoints;
        double balance = Mine.Balance;

        Career.Do("click " + Slots + "Slot1");
        Career.Do("wait 3");
        // The pack may pay credits, one club point or cash, so any one of the three counts.
        Assert.True(G.SMCredits > credits || G.ClubPoints == points + 1 || Mine.Balance > balance);
        Assert.StartsWith("+", Host.Resolve(Modals + "BonusModal(Clone)/BottomPanel/Panel").GetComponentsInChildren<Text>().Single().text);
        // Opening the pack must also schedule the next reminder under the id "free-pack".
        Assert.Contains(LocalNotifications.scheduled, n => n.id == "free-pack");
    }

    [Fact]
    public void FreeCashPaysOutAfterTheVideo()
    {
        double balance = Mine.Balance, income = Mine.BalanceSheet[Mine.CurrentBalanceSheet].OtherIncome;
        // The reward is the cash value of 25000000 divided by 50; if that value is 25,000,000 the
        // payout is 500,000. It is added to both the balance and the current sheet's other income.
        float cash = G.GetCashAmount(25000000) / 50f;
        Career.Do("click " + Slots + "Slot2");
        Assert.Equal((balance + cash, income + cash), (Mine.Balance, Mine.BalanceSheet[Mine.CurrentBalanceSheet].OtherIncome));
    }

    [Fact]
    public void SettingsSwitchMusicSoundAndShadows()
    {
        Career.Do("click OverlayCanvas/SideBar/Menu/Settings");
        AudioSource music = GameObject.Find("AudioController").GetComponent<AudioSource>();
        int sfx = PlayerPrefs.GetInt("SFX"), shadows = PlayerPrefs.GetInt("ShadowsEnabled");
        // Music flips on each of the two rounds, so its label and playback are checked against the
        // previous state. SFX and shadows are clicked once per round, so they differ from their
        // saved values after round 1 and match them again after round 2.
        foreach (int round in new[] { 1, 2 })
        {
            bool wasOn = TextAt(Settings_ + "Music/Button/Text") == "On";
            Career.Do("click " + Settings_ + "Music/Button");
            Assert.Equal(wasOn ? "Off" : "On", TextAt(Settings_ + "Music/Button/Text"));
            Assert.Equal(!wasOn, music.isPlaying);
            Career.Do("click " + Settings_ + "SFX/Button");
            Career.Do("click " + Settings_ + "Shadows/Button");
            Assert.Equal(round == 1, PlayerPrefs.GetInt("SFX") != sfx);
            Assert.Equal(round == 1, PlayerPrefs.GetInt("ShadowsEnabled") != shadows);
            // Shadow quality follows the saved flag: 1 gives HardOnly, any other value Disable.
            Assert.Equal(PlayerPrefs.GetInt("ShadowsEnabled") == 1 ? ShadowQuality.HardOnly : ShadowQuality.Disable, QualitySettings.shadows);
        }
    }

    [Fact]
    public void NewPlayerOnADutchDeviceGetsTheDutchTranslation()
    {
        // Without a saved language, the device language's name (as Application.systemLanguage gives it) picks the translation file.
        Assert.Equal("nl_NL", Translation.GetJsonLanguageCodeFromSystemLanguage("Dutch"));
    }

    /// <summary>From the start screen's settings, picks a data pack, then starts a new career.</summary>
    static void NewCareerWithDataPack(string button)
    {
        // The career is left first, because the settings button used here is on the splash loading
        // screen.
        Career.Exit();
        Career.Do("click GameCanvas/SplashLoadingScreen/SettingsBtn");
        Career.Do("click " + Settings_ + "DataPack/Button");
        Career.Do("click " + Modals + "DataPackModal(Clone)/BottomPanel/" + button);
        Career.NewCareer();
    }

    [Fact]
    public void NoDataPackGivesGenericNamesAndTheWorldPackBringsThemBack()
    {
        // The real team name is read before any pack change; with ClubDataID 12 the generic name
        // would be "Club 12".
        string name = TextAt("OverlayCanvas/TopBar/TeamName"), generic = "Club " + G.g_ClubData[Mine.ClubID].ClubDataID;
        NewCareerWithDataPack("NoDataPack");
        Assert.Equal(generic, TextAt("OverlayCanvas/TopBar/TeamName"));
        // Players without photos: the squad list and the match report draw them.
        Career.Do("click OverlayCanvas/SideBar/Menu/Panel/Club");
        string squad = Career.Screen("GameCanvas/squadScreen/SquadContainer/ScrollView/SquadPanel");
        // Each squad row is counted as a line that starts with two spaces, "Player", digits and a
        // space, and there must be one such row for each club player.
        Assert.Equal(Club.GetPlayers(Mine.ClubID).Count, Regex.Matches(squad, "^  Player\\d+ ", RegexOptions.Multiline).Count);
        // Play continues until the match report screen exists, so match drawing runs with players
        // who have no photos.
        CoreTests.PlayOn(() => GameObject.Find("/GameCanvas/matchReportScreen") != null);
        // The game server keeps the choice for the next career, and the world pack when it is chosen again.
        Career.Exit();
        Career.NewCareer();
        Assert.Equal(generic, TextAt("OverlayCanvas/TopBar/TeamName"));
        // Content entry 16 is the button that brings the real names back.
        NewCareerWithDataPack("ScrollView/Content/16");
        Assert.Equal(name, TextAt("OverlayCanvas/TopBar/TeamName"));
        Career.Exit();
        Career.NewCareer();
        Assert.Equal(name, TextAt("OverlayCanvas/TopBar/TeamName"));
    }

    [Fact]
    public void ChangeNameIsShownAndKeptByTheServer()
    {
        Career.Do("click OverlayCanvas/SideBar/Menu/Settings");
        Career.Do("click " + Settings_ + "ChangeName/Button");
        Career.Do("type " + Modals + "ChangeNameModal(Clone)/BottomPanel/ScrollView/InfoPanel/InputField Alex Ferris");
        Career.Do("click " + Modals + "ChangeNameModal(Clone)/BottomPanel/ScrollView/InfoPanel/InputField/ConfirmUsernameBtn");
        Assert.Equal("Alex Ferris", TextAt(Settings_ + "ChangeName/Button/Text"));
        Assert.Equal("Alex Ferris", TextAt("OverlayCanvas/TopBar/ClubPoints/managerName"));
        // The check expects a space after the colon, so it depends on how the server file is
        // written out.
        Assert.Contains("\"managerName\": \"Alex Ferris\"", File.ReadAllText(Path.Combine(Career.Data, "gameserver.json")));
    }

    [Fact]
    public void HelpSendsABugReportShowsTheTicketAndTheFaq()
    {
        // The GUID makes the text unique, so the ticket lookup below finds exactly one match, and
        // it also puts the text over 50 characters.
        string report = "The league table does not update after my cup match was played " + System.Guid.NewGuid();
        Career.Do("click OverlayCanvas/SideBar/Menu/Settings");
        Career.Do("click " + Settings_ + "Help/Button");
        Career.Do("click " + Help_ + "HelpMenu/HelpPanel/HelpMenuView/HelpInfoPanel/FaqBtn");
        Career.Do("click " + Help_ + "FaqView/InfoPanel/Category 2");
        Assert.Equal("How do I sign a player?", TextAt(Help_ + "FaqView/QuestionsView/QuestionContainer/Question0/QText"));
        Career.Do("click " + Help_ + "FaqView/QuestionsView/BackToFaq");
        Career.Do("click " + Help_ + "FaqView/FaqReturnBtn");

        // A report under 50 characters cannot be sent.
        string menu = Help_ + "HelpMenu/HelpPanel/HelpMenuView/HelpInfoPanel/";
        // Only one help button may be active, so the click goes to whichever is showing.
        Career.Do("click " + menu + (Host.Resolve(menu).transform.Find("BugReportBtn").gameObject.activeSelf ? "BugReportBtn" : "SupportTicketBtn"));
        // The branch follows the view that opened: the support ticket view sends at once, while
        // the bug form checks that short text keeps submit disabled.
        if (Host.Resolve(Help_).transform.Find("SupportTicketView").gameObject.activeSelf)
        {
            Career.Do("type " + Help_ + "SupportTicketView/InputBox/InputField " + report);
            Career.Do("click " + Help_ + "SupportTicketView/InputBox/SendBtn");
        }
        else
        {
            Career.Do("type " + Help_ + "ScrollView/InfoPanel/InputField Too short");
            Assert.False(GameObject.Find("SubmitBtn").GetComponent<Button>().interactable);
            Career.Do("type " + Help_ + "ScrollView/InfoPanel/InputField " + report);
            Career.Do("click " + Help_ + "ScrollView/InfoPanel/InputField/SubmitBtn");
        }
        ModalController.Instance().CloseAllModals();
        Career.Do("wait 1");

        Career.Do("click OverlayCanvas/SideBar/Menu/Settings");
        Career.Do("click " + Settings_ + "Help/Button");
        // Reopening help through the ticket button shows the conversation, where the sent report
        // must appear.
        Career.Do("click " + menu + "SupportTicketBtn");
        Transform conversation = Host.Resolve(Help_ + "SupportTicketView/ConversationPanel/Conversation").transform;
        Assert.Contains(report, conversation.GetComponentsInChildren<Text>().Select(t => t.text));

        // The latest save went with the ticket, packed behind its checksum.
        JsonNode ticket = JsonNode.Parse(File.ReadAllText(Path.Combine(Career.Data, "gameserver.json")))["tickets"].AsArray()
            .Single(t => t["messages"].AsArray().Any(m => (string)m["message"] == report));
        byte[] save = File.ReadAllBytes(Path.Combine(Career.Data, (string)ticket["saveFile"]));
        // The lowercase hex MD5 of the saved file must open the joined chunk strings.
        Assert.StartsWith(System.Convert.ToHexString(System.Security.Cryptography.MD5.HashData(save)).ToLowerInvariant(),
            string.Concat(ticket["saveChunks"].AsArray().Select(c => (string)c)));
    }

    [Fact]
    public void ScheduleDebugScreenListsTheClubsFixtures()
    {
        Career.Do("call UI ChangeScreen " + Constants.SCHEDULE_DEBUG_SCREEN);
        // The trailing newline is trimmed so the line count equals the club's fixture count.
        string[] lines = TextAt("GameCanvas/scheduleDebugScreen/Text").TrimEnd().Split('\n');
        Assert.Equal(Club.GetSchedule(Mine.ClubID).Count, lines.Length);
    }
}
