using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Developer aids: the log of the yearly retirement and respawn run, kept for the debug panel.
/// </summary>
public static class DebugTools
{
    public const int MAX_RESPAWN_LOG_LINES = 500;

    public static List<string> respawnLog = new List<string>();

    /// <summary>
    /// Keeps the line (the oldest go past MAX_RESPAWN_LOG_LINES) and also logs it while the debug
    /// tools are running the game.
    /// </summary>
    public static void AddRespawnLogMessage(string message)
    {
        respawnLog.Add(Game.instance.CurrentDate.ToString("dd/MM/yyyy HH:mm") + " " + message);
        if (respawnLog.Count > MAX_RESPAWN_LOG_LINES)
        {
            respawnLog.RemoveAt(0);
        }
        if (Game.instance.DEBUG_TOOLS_PROCESSING)
        {
            Debug.Log(message);
        }
    }
}
