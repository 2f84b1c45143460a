// Stand-in for the company SDK's analytics helper RenveVanHelper: plain, prints one line per tracked event.
using System;
using System.Globalization;

public static class RenveVanHelper
{
    public enum ADS_FAILED
    {
        None,
        Cooldown,
        NetworkNotReachable,
        NotReady,
        UserCancel,
    }

    public static void Init(string appId, string appKey)
    {
        Console.WriteLine("[track] init");
    }

    public static void TriggerAppStartEvent()
    {
        Console.WriteLine("[track] app_start");
    }

    public static void Track(string eventName, params object[] values)
    {
        string line = "[track] " + eventName;
        foreach (object value in values)
        {
            line += " " + Convert.ToString(value, CultureInfo.InvariantCulture);
        }
        Console.WriteLine(line);
    }

    public static void TrackADS(string adsType, int action, int position, ADS_FAILED failed)
    {
        Console.WriteLine("[track] ads " + adsType + " action=" + action + " position=" + position + " failed=" + failed);
    }
}
