// Stand-in for the Google Analytics plug-in (GoogleAnalytics): prints each event.
using UnityEngine;

public class GoogleAnalytics
{
    public static GoogleAnalytics Instance = new GoogleAnalytics();

    public void LogEvent(string category, string action, string label, long value)
        => Debug.Log("GoogleAnalytics: " + category + " / " + action + " / " + label + " / " + value);
}
