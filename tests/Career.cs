using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game started once for the test run the way the host starts it. Each test class gets a new
/// career at the first club of England's top division, started from the start screen as a user
/// starts one; its tests share it and drive it with the host's typed commands.
/// </summary>
public static class Career
{
    public static readonly string Data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    static string owner;

    /// <summary>Called by a test class's constructor: a new career when the class is not the one that had the last.</summary>
    public static void Start()
    {
        string caller = new StackFrame(1).GetMethod().DeclaringType.Name;
        if (owner == null) Host.Start(Data);
        else if (caller != owner)
        {
            Ready();
            Exit();
        }
        if (caller != owner) NewCareer();
        owner = caller;
        Ready();
    }

    /// <summary>The start screen asks a new user for a name; the question is closed unanswered.</summary>
    static void CloseUsernameQuestion()
    {
        if (GameObject.Find("/OverlayCanvas/ModalPanel(Clone)/UsernameModal(Clone)") != null)
            Do("click OverlayCanvas/ModalPanel(Clone)/UsernameModal(Clone)/TopPanel/CloseBtn");
    }

    /// <summary>Settings > Exit, back to the start screen.</summary>
    public static void Exit()
    {
        Do("click OverlayCanvas/SideBar/Menu/Settings");
        Do("click OverlayCanvas/ModalPanel(Clone)/SettingsModal/BottomPanel/SettingsContents/Exit/Button");
        CloseUsernameQuestion();
    }

    /// <summary>Picks a slot of the save/load modal; taking a used one asks first, and is confirmed.</summary>
    public static void PickSlot(int slot)
    {
        Do("click OverlayCanvas/ModalPanel(Clone)/SaveLoadModal(Clone)/BottomPanel/Slots/Slot" + slot);
        if (GameObject.Find("/OverlayCanvas/ModalPanel(Clone)/ConfirmModal(Clone)") != null)
            Do("click OverlayCanvas/ModalPanel(Clone)/ConfirmModal(Clone)/BottomPanel/ConfirmBtn");
    }

    /// <summary>New Game from the start screen, England, its first club; with careers saved already, in that slot.</summary>
    public static void NewCareer(int slot = 0)
    {
        CloseUsernameQuestion();
        Do("click GameCanvas/SplashLoadingScreen/BackPanel/NewGameButton");
        Do("toggle GameCanvas/CountryPickerScreen/CountryList/ScrollView/CountryListPanel/CountryBox0");
        Do("click GameCanvas/CountryPickerScreen/ConfirmBtn");
        Do("click GameCanvas/ClubPickerScreen/ClubPickerPanel/TakeControlBtn");
        if (GameObject.Find("/OverlayCanvas/ModalPanel(Clone)/SaveLoadModal(Clone)") != null) PickSlot(slot);
        Assert.NotNull(GameObject.Find("/OverlayCanvas/TopBar"));
    }

    /// <summary>Answers what an earlier test left open (a match, a report, a modal), so that each test starts from the main screens.</summary>
    static void Ready()
    {
        CoreTests.PlayOn(() => GameObject.Find("/OverlayCanvas/TopBar") != null && GameObject.Find("/OverlayCanvasMatch") == null
                               && GameObject.Find("/GameCanvas/matchReportScreen") == null);
        ModalController.Instance().CloseAllModals();
        Do("click OverlayCanvas/TopBar/Home");
    }

    /// <summary>Runs a command and fails the test if it failed or the game's code threw.</summary>
    public static string Do(string command)
    {
        string output = Host.Run(command);
        Assert.False(output.Split('\n').Any(l => l.StartsWith("error:") || l.StartsWith("! game error")), command + "\n" + output);
        return output;
    }

    public static string Screen(string path = "") { return Do("screen " + path); }

    public static string TextAt(string path) { return Host.Resolve(path).GetComponent<UnityEngine.UI.Text>().text; }

    public static Game G { get { return Game.instance; } }
    public static ManagedClub Mine { get { return Game.GetCurrentUserClub(G.g_currUser); } }

    /// <summary>Drags one shirt onto another with the host's drag command.</summary>
    public static string Drag(GameObject from, GameObject to) { return Do("drag " + Host.PathOf(from) + " " + Host.PathOf(to)); }
}
