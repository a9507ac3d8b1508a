// Stand-in for the game's local-notifications controller (NotificationController, over the
// device notifications plug-in): nothing is shown; the schedule is kept in `scheduled` and logged.
// A new match reminder replaces the previous one; the free pack is due four hours on, when the
// first free-pack slot matures (OverviewScreen's 14400 s).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class NotificationController
{
    public class Notification
    {
        public string kind, text;
        public DateTime? due;
        public override string ToString() { return kind + ": " + text + (due.HasValue ? " at " + due.Value.ToString("u") : ""); }
    }

    public static readonly List<Notification> scheduled = new List<Notification>();
    static bool initialised;

    public static void InitialiseNotificationsPlugin()
    {
        initialised = true;
        Debug.Log("Notifications (stand-in): initialised");
    }

    public static void ScheduleNextMatchReminders(string userClubName, string opponentName)
    {
        Schedule(new Notification { kind = "next-match", text = userClubName + " v " + opponentName });
    }

    public static void ScheduleFreePack()
    {
        Schedule(new Notification { kind = "free-pack", text = "free pack ready", due = DateTime.UtcNow.AddSeconds(14400) });
    }

    static void Schedule(Notification n)
    {
        scheduled.RemoveAll(x => x.kind == n.kind);
        scheduled.Add(n);
        Debug.Log("Notifications (stand-in): scheduled " + n + (initialised ? "" : " (plug-in not initialised)"));
    }
}
