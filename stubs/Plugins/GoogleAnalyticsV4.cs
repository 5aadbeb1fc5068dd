// Stand-in for the Google Analytics plug-in: sends nothing, writes each hit as a line to Debug.Log.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void StartSession() { Debug.Log("GA: session start"); }
    public void LogScreen(string title) { Debug.Log("GA: screen " + title); }
    public void LogEvent(string category, string action, string label, long value) { Debug.Log("GA: event " + category + "/" + action + "/" + label + "=" + value); }
    public void LogException(string description, bool isFatal) { Debug.Log("GA: exception " + description + (isFatal ? " (fatal)" : "")); }
}
