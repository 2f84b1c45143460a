/*
 * Static entry points for an event-tracking service: setup, event reporting with optional string
 * parameters, and stopping tracking.
 */
using System.Collections.Generic;

public class AppsFlyerEventHelper
{
    public const string AF_DEV_KEY = "YOUR_APPSFLYER_DEV_KEY";

    public static void Init(string iosAppId, string androidPackageName)
    {
    }

    public static void TrackEvent(string eventName)
    {
        // Forwards with an empty parameter dictionary rather than null.
        TrackEvent(eventName, new Dictionary<string, string>());
    }

    public static void TrackEvent(string eventName, Dictionary<string, string> parameters)
    {
    }

    public static void StopTracking()
    {
    }
}
