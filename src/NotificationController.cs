using System;

/// <summary>
/// Schedules the game's local notifications through the device's notification plug-in: a reminder
/// of the next match, which replaces the one scheduled before it, and the free pack, due four hours
/// on, when the first free-pack slot matures (OverviewScreen's 14400 s), which replaces the previous
/// free-pack notification.
/// </summary>
public static class NotificationController
{
    public static void InitialiseNotificationsPlugin()
    {
        LocalNotifications.Initialise();
    }

    public static void ScheduleNextMatchReminders(string userClubName, string opponentName)
    {
        LocalNotifications.Cancel("next-match");
        LocalNotifications.Schedule("next-match", userClubName + " v " + opponentName, null);
    }

    public static void ScheduleFreePack()
    {
        LocalNotifications.Cancel("free-pack");
        LocalNotifications.Schedule("free-pack", "free pack ready", DateTime.UtcNow.AddSeconds(14400));
    }
}
