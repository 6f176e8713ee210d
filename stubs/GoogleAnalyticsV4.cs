// Stand-in for the Google Analytics plug-in (an analytics service, not rebuilt): events are logged.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogEvent(string category, string action, string label, long value)
    {
        Debug.Log("Analytics: " + category + " / " + action + " / " + label + " / " + value);
    }
}
