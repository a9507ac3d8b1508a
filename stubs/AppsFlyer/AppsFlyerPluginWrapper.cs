// Stand-in for the AppsFlyer attribution plug-in's wrapper (AppsFlyerPluginWrapper): nothing is
// sent; each tracked event is kept in `events` (name and values) and logged.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AppsFlyerPluginWrapper
{
    public static readonly List<KeyValuePair<string, Dictionary<string, string>>> events = new List<KeyValuePair<string, Dictionary<string, string>>>();
    static string appId, customerUserId;

    /// <summary>
    /// The app id is only kept for the log line here; unlike the real plug-in, no tracking is
    /// started with it.
    /// </summary>
    public static void SetupAppsFlyer(string appIdentifier) { appId = appIdentifier; }
    public static void SetCustomerUserID(string id) { customerUserId = id; }

    public static void TrackEvent(string eventName, string eventValue)
    {
        TrackRichEvent(eventName, new Dictionary<string, string> { { eventName, eventValue } });
    }

    public static void TrackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        events.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, eventValues));
        Debug.Log("AppsFlyer (stand-in): " + eventName + " " + string.Join(", ", (eventValues ?? new Dictionary<string, string>()).Select(p => p.Key + "=" + p.Value)) +
                  " [app " + appId + ", user " + customerUserId + "]");
    }
}
