using System.Collections.Generic;
using UnityEngine.Analytics;

/// <summary>
/// Hands the game's events to Unity Analytics.
/// </summary>
public static class UnityAnalyticsManager
{
    public static void CustomEvent(string eventName, Dictionary<string, object> eventData = null)
    {
        Analytics.CustomEvent(eventName, eventData);
    }
}
