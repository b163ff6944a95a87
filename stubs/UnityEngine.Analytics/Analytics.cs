// Stand-in for Unity Analytics (UnityEngine.Analytics): prints each event with its data.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("Analytics: " + customEventName + (eventData == null ? "" : " " + string.Join(", ", eventData.Select(d => d.Key + "=" + d.Value))));
            return AnalyticsResult.Ok;
        }
    }
}
