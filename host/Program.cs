// The start: does Unity's part and no more. It sets the player settings, registers the game's
// three scenes with the objects, components and inspector references that the code finds by
// name, registers the components that prefabs carry and no code adds, maps the game server's
// and the name-pack server's URLs to their stand-ins, loads the splash scene and runs frames; then it reads commands, one a
// line, from standard input and prints what the screens show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = "userdata";
        for (int i = 0; i + 1 < args.Length; i++) if (args[i] == "--data") data = args[i + 1];
        Host.Start(data);
        Console.WriteLine("Game started. Commands: screen [PATH], click PATH, drag FROM TO, type PATH TEXT, toggle PATH, select PATH INDEX, call PATH METHOD [ARG], wait SECONDS, quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            string output = Host.Run(line);
            if (output.Length > 0) Console.WriteLine(output);
            if (Host.Quit) break;
        }
        Host.Stop();
        return 0;
    }
}

public static class Host
{
    public static bool Quit { get; private set; }
    public const string ServerUrl = "https://www.game-portal.example/";
    static int reportedErrors;

    public static void Start(string dataFolder)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Application.persistentDataPath = Path.GetFullPath(dataFolder);
        Directory.CreateDirectory(Application.persistentDataPath);
        Debug.writer = new StreamWriter(Path.Combine(Application.persistentDataPath, "game.log"), true) { AutoFlush = true };
        PlayerPrefs.Reload();
        Screen.width = 1080;
        Screen.height = 1920;
        Application.identifier = "com.example.footballmanager";
        Application.platform = RuntimePlatform.LinuxPlayer;

        GameServer.dataFolder = Application.persistentDataPath;
        WWW.handlers[ServerUrl] = GameServer.Handle;
        System.Net.WebRequest.RegisterPrefix("http://www.namepacks.example/", new NamePackServer());

        Engine.RegisterPrefab("GameContainer", typeof(Game), typeof(FacebookManager));
        Engine.RegisterPrefab("GameCanvas", g =>
        {
            Kid(g, "", typeof(Canvas), typeof(CanvasScaler));
            Kid(g, "Toast", typeof(Image), typeof(Toast)).GetComponent<Image>().enabled = false;
            Kid(g, "Toast/Text", typeof(Text));
        });
        Engine.RegisterPrefab("OverlayCanvas", typeof(Canvas), typeof(CanvasScaler));
        Engine.RegisterPrefab("AudioController", typeof(AudioController));
        Engine.RegisterPrefab("AdsController", typeof(AdsController));
        Engine.RegisterPrefab("ModalController", typeof(ModalController));
        Engine.RegisterPrefab("Overlay/TopBar", typeof(TopBar));
        Engine.RegisterPrefab("mobile", typeof(PrefabControllerMobile));

        RegisterPrefabContent();
        Engine.RegisterScene("Splash", BuildSplash);
        Engine.RegisterScene("SP_Generated_Scene", BuildMain);
        Engine.RegisterScene("Scenes/Match", BuildMatch);
        Engine.LoadScene("Splash");
        Settle(120f);
    }

    public static void Stop()
    {
        Engine.Quit();
        Debug.writer.Flush();
    }

    // ---- scenes and prefabs ----
    /// <summary>The object at a path under a prefab or scene object (made blank where missing), with these components.</summary>
    static GameObject Kid(GameObject g, string path, params Type[] components)
    {
        GameObject k = path.Length == 0 ? g : g.transform.Find(path).gameObject;
        foreach (Type t in components) if (k.GetComponents<Component>().All(c => c.GetType() != t)) k.AddComponent(t);
        return k;
    }

    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent, false);
        foreach (Type t in components) g.AddComponent(t);
        return g;
    }

    /// <summary>What prefabs hold that the code counts on and no placeholder rule makes.</summary>
    static void RegisterPrefabContent()
    {
        CoreScreens();
        SquadScreens();
        TransferScreens();
        FacilityScreens();
        CompetitionScreens();
        ClubAndManagerScreens();
    }

    static void CoreScreens()
    {
        // Each toast is a copy of the game canvas's toast template, which carries the host's reader.
        Engine.RegisterPrefab("GameCanvas", g => Kid(g, "Toast", typeof(ToastReader)));
        // The tutorial overlay prefab (PrefabControllerMobile's inspector reference) carries the
        // Tutorial that Game keeps and a save restores.
        Engine.RegisterPrefab("mobile", g => Kid(g, "tutorial", typeof(Tutorial)));
        // Its inspector references are prefab assets, not objects of the scene.
        Engine.RegisterPrefab("mobile", g =>
        {
            PrefabControllerMobile c = g.GetComponent<PrefabControllerMobile>();
            foreach (FieldInfo f in typeof(PrefabControllerMobile).GetFields().Where(f => f.FieldType == typeof(GameObject)))
                ((GameObject)f.GetValue(c))?.transform.SetParent(null);
        });
        // The side bar's tab groups: TabsBlue lists its tabs in the order the screens select them
        // by index, and the first is the default. The cup screen colours competition tab
        // CompetitionID + 1: after the league come the two cups, the shield and the super cup; the
        // continental tabs are picked by name.
        Engine.RegisterPrefab("Overlay/SideBar", g =>
        {
            Tabs(g, "ClubTabs", "SquadTab", "TacticsTab", "ScheduleTab", "ClubTransfersTab", "Tab4", "FinanceTab", "ManagerTab");
            Tabs(g, "OppClubTabs", "SquadTab", "ScheduleTab", "ClubTransfersTab", "Tab3", "StadiumTab");
            Tabs(g, "FacilitiesTabs", "Overview", "Training", "Scouting", "Stadium", "Youth");
            Tabs(g, "CompetitionTabs", "LeagueTab", "CupTab", "CupTab2", "ShieldTab", "SuperCupTab", "ContinentalCup0", "ContinentalCup1");
            Tabs(g, "TransfersTabs", "TransferList", "LoanList", "ShortList", "FreeTransfer", "AllTransfers");
            Tabs(g, "ShopTabs", "Bundles", "Cash", "Points", "Credits", "Spotlight");
            Tabs(g, "SearchTabs", "SearchPlayer", "SearchWorld", "SearchClub");
            Tabs(g, "SettingsTabs", "Settings", "SaveTab", "LoadTab", "Exit");
            Tabs(g, "CommunityTabs", "Community");
        });
        // Each facility box shows its progress as five star images.
        Engine.RegisterPrefab("Screens/ClubOverviewScreenMobile", g =>
        {
            foreach (string box in new[] { "TrainingContainer", "ScoutContainer", "StadiumContainer", "YouthContainer" })
                for (int i = 1; i <= 5; i++) Kid(g, "OverviewContainer3/Facilities/FacilitiesContainer/" + box + "/Rating/Star" + i, typeof(Image));
        });
    }

    static void Tabs(GameObject g, string group, params string[] tabs)
    {
        TabsBlue t = Kid(g, group, typeof(TabsBlue)).GetComponent<TabsBlue>();
        t.tabs = tabs.Select(n => Kid(g, group + "/" + n, typeof(Image), typeof(Button))).ToList();
        UnityEngine.Object.DestroyImmediate(t.defaultTab);
        t.defaultTab = t.tabs[0];
    }

    static void SquadScreens()
    {
        // The squad list holds only its row template; DrawSquad draws a row where Find("Player"+id) finds none.
        Engine.RegisterPrefab("Screens/SquadScreenMobile", g =>
        {
            // ShowPlayerInfo shows view N (general, stats, attributes) with the header group at
            // sibling index N and the row cells that it lists for N: position, nationality and
            // name in each view, then the general cells, the compare button (in none), the stats
            // and the attributes. The list opens on the general view.
            void Cells(string parent, string names) { foreach (string n in names.Split(' ')) Kid(g, parent + "/" + n); }
            Cells("SquadContainer/PlayerGeneralHeaders", "Pos Nat Name Info Age Wage Value Condition PlayerMoral");
            Cells("SquadContainer/PlayerStatslHeader", "Pos Nat Name Appearances Goals Assists Mom Yellow Red AverageRating");
            Cells("SquadContainer/PlayerAttrlHeader", "Pos Nat Name Att Def");
            Kid(g, "SquadContainer/PlayerStatslHeader").SetActive(false);
            Kid(g, "SquadContainer/PlayerAttrlHeader").SetActive(false);
            Cells("SquadContainer/ScrollView/SquadPanel/PlayerRow/PlayerContent", "POSImage PlayerPos PlayerNation PlayerName "
                + "PlayerInfoBox PlayerAge PlayerWage PlayerValue PlayerCondition PlayerMoral CompareBtn "
                + "PlayerApp PlayerGoals PlayerAssists PlayerMoM PlayerYellow PlayerRed PlayerAvg Attack Defense");
            Engine.Complete(Kid(g, "SquadContainer/ScrollView/SquadPanel"));
            // setSquadTab colours the first team / reserves / loaned out buttons by index.
            Tabs(g, "SquadButtons", "FirstTeamButton", "ReserveTeamButton", "LoanedOutButton");
        });
        // Tactics: 11 pitch slots, 7 bench and 7 squad rows, and the formation boxes.
        Engine.RegisterPrefab("Screens/TacticsScreenMobile", g =>
        {
            Shirts(g, ("TacticPitch/Formation", 11), ("SquadContainer/SubBench", 7), ("SquadContainer/SquadPanel", 7));
            FormationBoxes(g);
        });
        // Compare player: the squad to pick from is the same kind of list.
        Engine.RegisterPrefab("Modals/PlayerProfileModal", g =>
        {
            Kid(g, "BottomPanel/Container/SquadContent/SquadContainer/ScrollView/SquadPanel/PlayerRow");
            Engine.Complete(Kid(g, "BottomPanel/Container/SquadContent/SquadContainer/ScrollView/SquadPanel"));
        });
    }
    /// <summary>A tactics screen's shirt slots: a drag picks a shirt up and drops it on another by their 2D colliders.</summary>
    static void Shirts(GameObject g, params (string list, int slots)[] lists)
    {
        foreach (var (list, n) in lists)
            for (int i = 0; i < n; i++) Kid(g, list + "/Slot" + i + "/PlayerShirt", typeof(Image), typeof(BoxCollider2D), typeof(DragDropElement));
    }
    /// <summary>A tactics screen's formation boxes (copies of the FormationBox template) are one toggle group: choosing one unticks the other.</summary>
    static void FormationBoxes(GameObject g)
    {
        const string panel = "FormationOptions/FormationContent/ScrollView/FormationPanel";
        Kid(g, panel + "/FormationBox", typeof(Image), typeof(Toggle)).GetComponent<Toggle>().group = Kid(g, panel, typeof(ToggleGroup)).GetComponent<ToggleGroup>();
    }
    static void TransferScreens()
    {
        // The contract tab and the bid message show one part at a time: the code activates the
        // negotiation, the answer to a bid, its reject reasons and counter offer when they apply;
        // the profile's loan panel only for a player out on loan.
        Engine.RegisterPrefab("Modals/PlayerProfileModal", g =>
        {
            foreach (string part in new[] { "NegotiateContract", "RespondToBid", "RespondToBid/TransferOptions/RejectReasons", "RespondToBid/TransferOptions/CounterOffer", "TransferBid/LoanOptions" })
                Kid(g, "BottomPanel/Container/ContractContent/" + part).SetActive(false);
            Kid(g, "BottomPanel/Container/ProfileContent/LoanPanel").SetActive(false);
            // The loan bid's duration: the options that ChangeLoanDuration maps to 3 and 6 months.
            Dropdown duration = Kid(g, "BottomPanel/Container/ContractContent/TransferBid/LoanOptions/LoanDuration", typeof(Dropdown), typeof(InspectorCall)).GetComponent<Dropdown>();
            duration.options.AddRange(new[] { new Dropdown.OptionData("3 months"), new Dropdown.OptionData("6 months") });
            duration.GetComponent<InspectorCall>().method = "ChangeLoanDuration";
        });
        // The player search filter sliders: ages 15 to 35+, ratings 0 to 99, values in thousands.
        foreach ((string modal, string kind, int min, int max) in new[] { ("PlayerAgeModal", "Age", 15, 35), ("PlayerRatingModal", "Rating", 0, 99), ("PlayerValueModal", "Value", 0, 99999) })
            Engine.RegisterPrefab("Modals/" + modal, g =>
            {
                foreach (string end in new[] { "Min", "Max" })
                {
                    Slider slider = Kid(g, "BottomPanel/Content/" + end + kind + "Slider", typeof(Slider)).GetComponent<Slider>();
                    slider.minValue = min;
                    slider.maxValue = max;
                    slider.wholeNumbers = true;
                }
            });
        // A scout report that found no players shows the row that says so.
        Engine.RegisterPrefab("Modals/ScoutAssignmentsModal", g => Kid(g, "BottomPanel/ScrollView/Content/NoPlayersRow/Text", typeof(Text)).GetComponent<Text>().text = "No players found.");
        Engine.RegisterPrefab("Modals/InboxMessageModal", g =>
        {
            foreach (string part in new[] { "", "/NumPad", "/RespondToBid/TransferOptions/RejectReasons", "/RespondToBid/TransferOptions/CounterOffer" })
                Kid(g, "BottomPanel/MessageContainer/MessageContent/Panel/ContractContent" + part).SetActive(false);
        });
    }
    static void FacilityScreens()
    {
        // The modal backdrop prefab: the facility upgrade code finds its modal under "ModalPanel(Clone)".
        Engine.RegisterPrefab("ModalController", g => g.GetComponent<ModalController>().modalPanel.name = "ModalPanel");
        // Each facility card shows its progress as five star images.
        Engine.RegisterPrefab("Screens/FacilitiesOverviewScreen", g =>
        {
            foreach (string box in new[] { "TrainingContainer", "ScoutContainer", "StadiumContainer", "YouthContainer" })
                for (int i = 1; i <= 5; i++) Kid(g, "Container/FacilitiesContainer/" + box + "/Rating/Star" + i, typeof(Image));
        });
        // The builder panel and its turning model; the model's prefab carries the stadium generator.
        Engine.RegisterPrefab("Screens/Facilities/StadiumScreen", g =>
        {
            Kid(g, "Stadiumbuilder", typeof(StadiumBuilder));
            Kid(g, "Stadiumbuilder/EditPanel/EditButton", typeof(Image), typeof(Button), typeof(InspectorCall)).GetComponent<InspectorCall>().method = "ToggleEditScreen";
            StadiumBuilderModel model = Kid(g, "Stadiumbuilder/PitchModelHolder", typeof(StadiumBuilderModel)).GetComponent<StadiumBuilderModel>();
            Kid(model.pitchModelPrefab, "Stadium", typeof(StadiumGenerator));
        });
    }
    static void CompetitionScreens()
    {
        // Row templates the competition screens clone: inactive in the prefab (the clones are
        // switched on, the templates never show) and first among their siblings, since each
        // redraw keeps the first one or two children and destroys the rest.
        void Hidden(GameObject g, params string[] paths) { foreach (string p in paths) Kid(g, p).SetActive(false); }
        Engine.RegisterPrefab("Screens/LeagueTablesScreenMobile", g =>
        {
            Hidden(g, "Container/DivHelper");
            const string d = "Container/DivHelper/", t = d + "LeagueTableContainer/";
            Hidden(g, t + "LeagueContainer/ScrollView/LeaguePanel/HelperRow", t + "LeagueContainer/ScrollView/LeaguePanel/DetailsHelper",
                t + "LeagueContainer/ScrollView/LeaguePanel/DetailsHelper/NoLastFixture", t + "LeagueContainer/ScrollView/LeaguePanel/DetailsHelper/NoNextFixture",
                t + "HomeAwayContainer/Container/ScrollView/HomeAwayPanel/HelperRow", t + "FormContainer/ScrollView/FormPanel/HelperRow", t + "AttendanceContainer/ScrollView/AttendancePanel/HelperRow",
                d + "ResultsContainer/ResultRowsContainer/ScrollView/ResultsPanel/HelperRow", d + "ResultsContainer/ResultRowsContainer/ScrollView/ResultsPanel/NoResultsRow",
                d + "FixtureContainer/FixtureRowContainer/ScrollView/FixturePanel/HelperRow", d + "FixtureContainer/FixtureRowContainer/ScrollView/FixturePanel/NoFixturesRow",
                d + "HistoryContainer/HistoryRowContainer/ScrollView/HistoryPanel/HelperRow");
            foreach (string s in new[] { "Goals/Goal", "AvgPerform/AvgPerform", "Assists/Assists", "MoM/MoM", "Yellow/Yellow", "Red/Red" })
                Hidden(g, d + "StatsContainer/" + s.Replace("/", "Container/ScrollView/") + "Panel/NoStatsRow", d + "StatsContainer/" + s.Replace("/", "Container/ScrollView/") + "Panel/HelperRow");
            // The first draw shows the normal table: the other views and their headings start hidden.
            Hidden(g, t + "HomeAwayContainer", t + "FormContainer", t + "AttendanceContainer",
                "Headings/LeagueHeaders/HomeAwayHeaders", "Headings/LeagueHeaders/FormHeaders", "Headings/LeagueHeaders/AttendanceHeaders");
        });
        Engine.RegisterPrefab("Screens/CupScreenMobile", g => Hidden(g, "Container/ScrollContainer/ScrollView/Panel/HelperRow", "Container/ScrollContainer/ScrollView/Panel/Agg-Pen"));
        // The knockout draw reveals its fixture rows one by one; the group draw keeps the group
        // table's header and template rows and shows the picked club from the first pick on.
        Engine.RegisterPrefab("Screens/CupDrawScreenMobile", g =>
        {
            Hidden(g, "Container/Contents/ScrollView/Panel/HelperRow");
            Kid(g, "Container/CupDraw/GroupTable/HeaderRow");
            Hidden(g, "Container/CupDraw/GroupTable/HelperRow", "Container/CupDraw/PickedTeam");
        });
        Engine.RegisterPrefab("Screens/ContinentalCompScreenMobile", g =>
        {
            Hidden(g, "GroupStages/GroupPanel/ScrollView/GroupStageContent/GroupHelper",
                "Results/ResultsPanel/ScrollView/ResultsContent/Fixtures/GroupHeading", "Results/ResultsPanel/ScrollView/ResultsContent/Fixtures/HelperRow",
                "Results/ResultsPanel/ScrollView/ResultsContent/Fixtures/HelperRow/Content/Score",
                "Fixtures/FixturesPanel/ScrollView/FixturesContent/Fixtures/GroupHeading", "Fixtures/FixturesPanel/ScrollView/FixturesContent/Fixtures/HelperRow",
                "Fixtures/FixturesPanel/ScrollView/FixturesContent/Fixtures/HelperRow/Content/Score", "Fixtures/FixturesPanel/ScrollView/FixturesContent/NoFixtures");
        });
        Engine.RegisterPrefab("Screens/ScheduleScreenMobile", g => Hidden(g, "Schedule/ScheduleContainer/ScrollView/SchedulePanel/ScheduleRow",
            "Schedule/ScheduleContainer/ScrollView/SchedulePanel/ScheduleRow/PenScore"));
        Engine.RegisterPrefab("Screens/MatchDayResultsFixturesScreenMobile", g => Hidden(g, "OverviewContainer/Container/Contents/ScrollView/FixturePanel/LeagueContainer",
            "OverviewContainer/Container/Contents/ScrollView/FixturePanel/LeagueContainer/FixtureRow", "OverviewContainer/Container/Contents/ScrollView/FixturePanel/LeagueContainer/FixtureRow/Score",
            "OverviewContainer/Container/Contents/ScrollView/FixturePanel/LeagueContainer/Agg-Pen"));
    }
    static void ClubAndManagerScreens()
    {
        // manager
        // The trophy art folders hold a sprite named after each trophy id (Game.AddTrophies), which ManagerScreen looks up.
        foreach (var f in new[] { ("Trophies/Leagues", "League - "), ("Trophies/Continental", "Cont - "), ("Trophies/Cup", "") })
            Engine.RegisterFolder(f.Item1, () => Game.instance.g_trophies.Values.Select(t => t.trophyID)
                .Where(id => f.Item2.Length > 0 ? id.StartsWith(f.Item2) : !id.StartsWith("League - ") && !id.StartsWith("Cont - ")));
        // A question's answer panel (MediaPrefabs.messageQPanel): MessagePanel copies the hidden answer row of each list child
        // per answer, and MessageRespButton sends the chosen one.
        Engine.RegisterPrefab("MessageQPanel", g =>
        {
            Kid(g, "", typeof(MessagePanel));
            Kid(g, "Answers/MessageResponseRowPanel", typeof(Image), typeof(MessageResponseRow)).SetActive(false);
            Kid(g, "Answers/MessageResponseRowPanel/MessageResponse", typeof(Text), typeof(Button));
            Kid(g, "MessageRespButton", typeof(Image), typeof(Button));
        });
        // shop
        // The name modals carry UsernameChange, which finds the typed name as the text "UsernameInput" of their input field.
        foreach (string modal in new[] { "Modals/UsernameModal", "Modals/ChangeNameModal" })
            Engine.RegisterPrefab(modal, g => Kid(g, "", typeof(UsernameChange)).transform.Find("BottomPanel/ScrollView/InfoPanel/InputField").GetComponent<InputField>()
                .textComponent = Kid(g, "BottomPanel/ScrollView/InfoPanel/InputField/UsernameInput", typeof(Text)).GetComponent<Text>());
        // The help modal carries Help and its views; the bug view finds its "SubmitBtn" by name and reads the typed report
        // from the input's text "BugInput"; the FAQ category and question rows are hidden templates.
        Engine.RegisterPrefab("Modals/SubmitBugModal", g =>
        {
            Kid(g, "", typeof(Help));
            Kid(g, "BottomPanel/ScrollView", typeof(HelpSubmitBugView));
            Kid(g, "BottomPanel/SupportTicketView", typeof(HelpSupportTicketView));
            Kid(g, "BottomPanel/ScrollView/InfoPanel/InputField/SubmitBtn", typeof(Button));
            Kid(g, "BottomPanel/ScrollView/InfoPanel/InputField", typeof(InputField)).GetComponent<InputField>().textComponent =
                Kid(g, "BottomPanel/ScrollView/InfoPanel/InputField/BugInput", typeof(Text)).GetComponent<Text>();
            foreach (string template in new[] { "FaqView/InfoPanel/HelperBtn", "FaqView/QuestionsView", "FaqView/QuestionsView/QuestionContainer/Question" })
                Kid(g, "BottomPanel/" + template).SetActive(false);
            Kid(g, "BottomPanel/SupportTicketView/InputBox/InputField", typeof(InputField));
            // The ticket view finds a drawn message by name (Find is null for one not drawn yet): the conversation holds only its templates.
            foreach (string template in new[] { "CustomerMessage", "StaffMessage", "TicketClosed" }) Kid(g, "BottomPanel/SupportTicketView/ConversationPanel/Conversation/" + template);
            Engine.Complete(Kid(g, "BottomPanel/SupportTicketView/ConversationPanel/Conversation"));
        });
    }

    static void BuildSplash()
    {
        Transform canvas = Make("Canvas", null, typeof(Canvas), typeof(Animator)).transform;
        Make("Background", canvas, typeof(Image));
        Make("SoccerManager", canvas, typeof(Image));
        Make("ParticleFlash", canvas, typeof(ParticleSystem));
        Make("JalleVik", canvas, typeof(Image)).SetActive(false);
        Make("LoadSpinner", canvas, typeof(CanvasGroup));
        Make("SplashController", null, typeof(SplashController));
    }

    static void BuildMain()
    {
        Make("Main Camera", null, typeof(Camera)).tag = "MainCamera";
        Make("EventSystem", null, typeof(EventSystem), typeof(StandaloneInputModule));
        Make("UI", null, typeof(UI), typeof(MediaPrefabs)).GetComponent<MediaPrefabs>().messageQPanel = Resources.Load<GameObject>("MessageQPanel");
        StartGame start = Make("StartGame", null, typeof(StartGame)).GetComponent<StartGame>();
        UnityEngine.Object.DestroyImmediate(start.mobile);
        UnityEngine.Object.DestroyImmediate(start.desktop);
        start.mobile = Resources.Load<GameObject>("mobile");
    }

    static void BuildMatch()
    {
        SeController se = Make("PitchHolder", null, typeof(SeController)).GetComponent<SeController>();
        Make("TimeOfDay", Make("Lighting", null).transform, typeof(MatchTimeOfDay));
        Transform manager = Make("SceneManager", null, typeof(MatchCamera)).transform;
        Make("GameCamera", Make("CameraAnchor", manager).transform, typeof(Camera)).GetComponent<Camera>().enabled = false;
        Transform weather = Make("WeatherEffects", null).transform;
        foreach (string w in new[] { "HeavyRain", "LightRain", "HeavySnow", "LightSnow" }) Make(w, weather, typeof(ParticleSystem));
        Transform canvas = Make("OverlayCanvasMatch", null, typeof(Canvas), typeof(CanvasScaler)).transform;
        Transform overlay = Make("MatchOverlay", canvas, typeof(MatchOverlay), typeof(Animator)).transform;
        Make("CommentryBox", overlay);
        Make("Last5Possesion", overlay);
        Make("debugMatchText", overlay, typeof(Text));
        // MatchOverlay.Start labels the full-time Continue button; OverlayOutroDone wires it.
        Make("Text", Make("EndContinueButton", overlay, typeof(Image), typeof(Button)).transform, typeof(Text));
        // Its tactics button (MatchOverlay.tacticsBtn) opens the tactics screen at any time.
        Kid(overlay.GetComponent<MatchOverlay>().tacticsBtn, "", typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(() => se.OpenTactics());
        Make("Toast", canvas, typeof(Toast), typeof(ToastReader));
        // The in-match tactics screen wakes when SeController opens it; its Update finds the
        // confirm and cancel buttons by name, which the inspector wires to SeController.
        GameObject tactics = Make("TacticsScreenMatch", canvas);
        tactics.SetActive(false);
        tactics.AddComponent<TacticsMatchScreen>();
        // Its shirts are seen through the main camera: 11 pitch slots and 7 on the bench.
        Shirts(tactics, ("TacticPitch/Formation", 11), ("SquadContainer/SubBench", 7));
        FormationBoxes(tactics);
        Make("Main Camera", null, typeof(Camera)).tag = "MainCamera";
        foreach (string b in new[] { "ConfirmBtn", "CancelBtn" })
        {
            GameObject button = Make(b, tactics.transform, typeof(Image), typeof(Button));
            Make("Text", button.transform, typeof(Text));
            button.GetComponent<Button>().onClick.AddListener(b == "ConfirmBtn" ? se.CloseTactics : se.CancelTactics);
        }
    }

    // ---- commands ----
    static void Settle(float maxSeconds = 60f) { Engine.RunUntilIdle(maxSeconds); }

    public static string Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string rest = words.Length > 1 ? words[1].Trim() : "";
        var output = new StringBuilder();
        ToastReader.shown.Clear();
        try
        {
            switch (words[0])
            {
                case "screen": output.Append(Screen_(rest)); break;
                case "click": Click(Resolve(rest)); Settle(); break;
                case "drag":
                    {
                        (GameObject from, string to) = ResolveWithArgument(rest);
                        Drag(from, Resolve(to));
                        break;
                    }
                case "toggle": Toggle_(Resolve(rest)); Settle(); break;
                case "type":
                    {
                        (GameObject g, string text) = ResolveWithArgument(rest);
                        InputField f = g.GetComponents<InputField>().FirstOrDefault() ?? throw new ArgumentException(rest + " is not an input field");
                        f.Type(text);
                        Settle();
                        break;
                    }
                case "select":
                    {
                        (GameObject g, string arg) = ResolveWithArgument(rest);
                        Dropdown d = g.GetComponents<Dropdown>().FirstOrDefault() ?? throw new ArgumentException("not a dropdown");
                        d.value = int.Parse(arg);
                        Settle();
                        break;
                    }
                case "call": output.Append(Call(rest)); Settle(); break;
                case "wait": Engine.RunFor(float.Parse(rest, CultureInfo.InvariantCulture)); Settle(); break;
                case "quit": Quit = true; break;
                default: return "unknown command: " + words[0];
            }
        }
        catch (TargetInvocationException e)
        {
            Engine.errors.Add(e.InnerException);
            Debug.LogException(e.InnerException);
        }
        catch (Exception e)
        {
            output.Append("error: " + e.Message);
        }
        // Each toast that showed during the command (it is gone when the command ends).
        foreach (string t in ToastReader.shown) output.Append((output.Length > 0 ? "\n" : "") + "toast: \"" + t.Replace("\n", " / ") + "\"");
        // Each error the game's code threw during the command, once, with how often (Unity logs them and goes on).
        foreach (var g in Engine.errors.Skip(reportedErrors).GroupBy(e => e.GetType().Name + ": " + e.Message + " at " + e.StackTrace?.Split('\n')[0].Trim()))
            output.Append((output.Length > 0 ? "\n" : "") + "! game error: " + g.Key + (g.Count() > 1 ? " (x" + g.Count() + ")" : "") + " (details in game.log)");
        reportedErrors = Engine.errors.Count;
        return output.ToString();
    }

    static IEnumerable<GameObject> Children(GameObject g)
    {
        return g == null ? Engine.Roots : g.transform.Cast<Transform>().Select(t => t.gameObject);
    }
    static string Label(GameObject g, IEnumerable<GameObject> siblings)
    {
        GameObject[] same = siblings.Where(s => s.activeSelf && s.name == g.name).ToArray();
        return same.Length > 1 ? g.name + "[" + Array.IndexOf(same, g) + "]" : g.name;
    }

    /// <summary>Finds an active object by the path that `screen` shows (Name or Name[i] for repeated names).</summary>
    public static GameObject Resolve(string path)
    {
        GameObject g = null;
        foreach (string part in path.Trim().Trim('/').Split('/'))
        {
            GameObject[] kids = Children(g).Where(c => c.activeSelf).ToArray();
            GameObject next = kids.FirstOrDefault(c => Label(c, kids) == part) ?? kids.FirstOrDefault(c => c.name == part);
            if (next == null) throw new ArgumentException("no active object '" + part + "' at " + (g == null ? "the top" : PathOf(g)));
            g = next;
        }
        return g;
    }
    static (GameObject, string) ResolveWithArgument(string rest)
    {
        string[] p = rest.Split(new[] { ' ' }, 2);
        return (Resolve(p[0]), p.Length > 1 ? p[1] : "");
    }
    public static string PathOf(GameObject g)
    {
        var parts = new List<string>();
        for (Transform t = g.transform; t != null; t = t.parent)
            parts.Insert(0, Label(t.gameObject, Children(t.parent?.gameObject)));
        return string.Join("/", parts);
    }

    public static void Click(GameObject g)
    {
        if (!g.activeInHierarchy) throw new ArgumentException(PathOf(g) + " is not active");
        Toggle toggle = g.GetComponents<Toggle>().FirstOrDefault();
        if (toggle != null) { Toggle_(g); return; }
        var e = new PointerEventData(EventSystem.current) { pointerPress = g };
        MonoBehaviour[] handlers = g.GetComponents<MonoBehaviour>();
        if (!handlers.Any(h => h is IPointerClickHandler || h is IPointerDownHandler || h is IPointerUpHandler))
            throw new ArgumentException(PathOf(g) + " is not clickable");
        foreach (IPointerDownHandler h in handlers.OfType<IPointerDownHandler>().ToArray()) h.OnPointerDown(e);
        foreach (IPointerUpHandler h in handlers.OfType<IPointerUpHandler>().ToArray()) h.OnPointerUp(e);
        foreach (IPointerClickHandler h in handlers.OfType<IPointerClickHandler>().ToArray()) h.OnPointerClick(e);
    }
    /// <summary>Presses the pointer on one object, holds it past a tap, moves it over another and lets go.</summary>
    static void Drag(GameObject from, GameObject to)
    {
        try
        {
            Input.Press(from);
            Engine.RunFor(0.5f);
            Input.MoveTo(to);
            Engine.RunFor(0.1f);
        }
        finally { Input.Release(); }
        Settle();
    }
    static void Toggle_(GameObject g)
    {
        Toggle t = g.GetComponents<Toggle>().FirstOrDefault() ?? throw new ArgumentException(PathOf(g) + " is not a toggle");
        if (!t.interactable) throw new ArgumentException(PathOf(g) + " is not interactable");
        t.OnPointerClick(new PointerEventData(EventSystem.current));
    }

    static string Call(string rest)
    {
        string[] p = rest.Split(new[] { ' ' }, 3);
        if (p.Length < 2) throw new ArgumentException("call PATH METHOD [ARG]");
        GameObject g = Resolve(p[0]);
        foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>())
        {
            MethodInfo method = m.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == p[1] && x.GetParameters().Length == (p.Length > 2 ? 1 : 0));
            if (method == null) continue;
            object[] args = p.Length > 2 ? new[] { Convert.ChangeType(p[2], method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) } : null;
            object result = method.Invoke(m, args);
            if (result is System.Collections.IEnumerator r) m.StartCoroutine(r);
            return "";
        }
        throw new ArgumentException("no method " + p[1] + " on " + PathOf(g));
    }

    // ---- screen ----
    public static string Screen_(string path)
    {
        var sb = new StringBuilder();
        IEnumerable<GameObject> tops = path.Length > 0 ? new[] { Resolve(path) }
            : Engine.SceneObjects().Where(g => g.activeInHierarchy && g.GetComponents<Canvas>().Any() && (g.transform.parent == null || g.transform.parent.GetComponentInParent<Canvas>() == null));
        foreach (GameObject top in tops) Print(top, PathOf(top), 0, sb);
        return sb.ToString().TrimEnd();
    }
    static bool Print(GameObject g, string label, int depth, StringBuilder sb)
    {
        var mine = new StringBuilder();
        string info = Describe(g);
        var kids = new StringBuilder();
        GameObject[] children = Children(g).Where(c => c.activeSelf && c.GetComponents<CanvasGroup>().All(x => x.alpha > 0)).ToArray();
        foreach (GameObject c in children) Print(c, Label(c, children), depth + 1, kids);
        if (info.Length == 0 && kids.Length == 0 && depth > 0) return false;
        sb.Append(new string(' ', depth * 2)).Append(label).Append(info).Append('\n').Append(kids);
        return true;
    }
    static string Describe(GameObject g)
    {
        var parts = new List<string>();
        foreach (Component c in g.GetComponents<Component>())
        {
            if (c is Text t && t.enabled && t.text.Length > 0) parts.Add("\"" + t.text.Replace("\n", " / ") + "\"");
            else if (c is InputField f) parts.Add("<input: " + f.text + ">");
            else if (c is Toggle o) parts.Add(o.isOn ? "[x]" : "[ ]");
            else if (c is Dropdown d) parts.Add("<" + string.Join(" | ", d.options.Select((x, i) => (i == d.value ? "*" : "") + i + ":" + x.text)) + ">");
            else if (c is Slider s) parts.Add("<slider " + s.value + ">");
            else if (c is Button b && b.enabled && b.interactable && b.onClick.ListenerCount > 0) parts.Add("[button]");
            else if (c is EventTrigger e && e.triggers.Count > 0) parts.Add("[button]");
            else if (c is Image i && i.fillAmount < 1f && i.type == Image.Type.Filled) parts.Add("(" + Mathf.RoundToInt(i.fillAmount * 100) + "%)");
        }
        return parts.Count == 0 ? "" : " " + string.Join(" ", parts.Distinct());
    }
}

/// <summary>
/// The host's reader of toasts, on the toast template: each toast is a copy of the template whose
/// text is set before its first frame; the host prints it in the output of the command.
/// </summary>
public class ToastReader : MonoBehaviour
{
    internal static readonly List<string> shown = new List<string>();

    void Start()
    {
        string text = GetComponentInChildren<Text>().text;
        if (text.Length > 0) shown.Add(text);
    }
}

/// <summary>
/// A call that the inspector wires from a prefab's button or dropdown to a method of a component
/// above it (a dropdown passes itself). Unity keeps such a call in every copy of the prefab, on the
/// copy's component; this holder is copied with the prefab and adds the call to the copy's event.
/// </summary>
public class InspectorCall : MonoBehaviour
{
    public string method;

    void Awake()
    {
        Dropdown dropdown = GetComponents<Dropdown>().FirstOrDefault();
        if (dropdown != null) dropdown.onValueChanged.AddListener(_ => Call(dropdown));
        else GetComponent<Button>().onClick.AddListener(() => Call());
    }

    void Call(params object[] args)
    {
        MonoBehaviour target = GetComponentsInParent<MonoBehaviour>().First(m => m.GetType().GetMethod(method) != null);
        target.GetType().GetMethod(method).Invoke(target, args);
    }
}
