using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game started once for the test run the way the host starts it, with a new career at the
/// first club of England's top division. Tests drive it with the host's typed commands.
/// </summary>
public static class Career
{
    public static readonly string Data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    static bool started;

    public static void Start()
    {
        if (started) return;
        started = true;
        Host.Start(Data);
        Do("click OverlayCanvas/ModalPanel(Clone)/UsernameModal(Clone)/TopPanel/CloseBtn");
        Do("click GameCanvas/SplashLoadingScreen/BackPanel/NewGameButton");
        Do("toggle GameCanvas/CountryPickerScreen/CountryList/ScrollView/CountryListPanel/CountryBox0");
        Do("click GameCanvas/CountryPickerScreen/ConfirmBtn");
        Do("click GameCanvas/ClubPickerScreen/ClubPickerPanel/TakeControlBtn");
    }

    /// <summary>Runs a command and fails the test if it failed or the game's code threw.</summary>
    public static string Do(string command)
    {
        string output = Host.Run(command);
        Assert.False(output.Split('\n').Any(l => l.StartsWith("error:") || l.StartsWith("! game error")), command + "\n" + output);
        return output;
    }

    public static string Screen(string path = "") { return Do("screen " + path); }
}
