// Stand-in for the device's local-notification plug-in that the game's NotificationController
// (src/NotificationController.cs) schedules through. Nothing is shown: each scheduled notification
// is kept in `scheduled` until cancelled, and logged.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotifications
{
    public class Notification
    {
        public string id, text;
        public DateTime? due;
        public override string ToString() { return id + ": " + text + (due.HasValue ? " at " + due.Value.ToString("u") : ""); }
    }

    public static readonly List<Notification> scheduled = new List<Notification>();
    static bool initialised;

    public static void Initialise()
    {
        initialised = true;
        Debug.Log("Notifications (stand-in): initialised");
    }

    public static void Schedule(string id, string text, DateTime? due)
    {
        Notification n = new Notification { id = id, text = text, due = due };
        scheduled.Add(n);
        Debug.Log("Notifications (stand-in): scheduled " + n + (initialised ? "" : " (plug-in not initialised)"));
    }

    public static void Cancel(string id)
    {
        scheduled.RemoveAll(n => n.id == id);
    }
}
