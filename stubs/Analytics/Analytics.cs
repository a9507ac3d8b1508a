// Stand-in for Unity Analytics (UnityEngine.Analytics.Analytics): nothing is sent; each event is
// kept in `events` (name and parameters) and logged.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled }

    public static class Analytics
    {
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> events = new List<KeyValuePair<string, IDictionary<string, object>>>();
        static string userId;

        public static AnalyticsResult CustomEvent(string customEventName) { return CustomEvent(customEventName, null); }

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
            Debug.Log("Analytics (stand-in): " + customEventName + (eventData == null ? "" : " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value))) +
                      (userId == null ? "" : " [user " + userId + "]"));
            // This stub always returns Ok; Unity's CustomEvent can also report results such as
            // AnalyticsDisabled or TooManyItems, which this enum lacks.
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult SetUserId(string id)
        {
            userId = id;
            return AnalyticsResult.Ok;
        }
    }
}
