// Stand-in of the Google Analytics v4 plugin, written from its callers here: no network; each hit is kept
// in a list and logged.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    /// <summary>"screen:Name" for a screen hit, "event:Category/Action" for an event.</summary>
    public List<string> hits = new List<string>();

    public void LogScreen(AppViewHitBuilder builder) { Hit("screen:" + builder.screenName); }
    public void LogEvent(EventHitBuilder builder) { Hit("event:" + builder.category + "/" + builder.action); }
    void Hit(string hit)
    {
        hits.Add(hit);
        Debug.Log("Analytics " + hit);
    }
}

public class EventHitBuilder
{
    internal string category, action;
    public EventHitBuilder SetEventCategory(string eventCategory) { category = eventCategory; return this; }
    public EventHitBuilder SetEventAction(string eventAction) { action = eventAction; return this; }
}

public class AppViewHitBuilder
{
    internal string screenName;
    public AppViewHitBuilder SetScreenName(string screenName) { this.screenName = screenName; return this; }
}
