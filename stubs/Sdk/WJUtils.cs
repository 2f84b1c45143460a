// Stand-in for the company SDK's WJUtils (ads, consent, notifications, device): plain, prints one line per service call.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class WJUtils
{
    public enum GDPRConsentStatus
    {
        CANT_DETERMINE,
        NO_USER_CONSENT,
        NOT_IN_EEA,
    }

    // A rewarded video takes this long (real time) to load after Start and after each play.
    private const float VideoLoadSeconds = 5f;

    // Plain delegate fields, so the stand-in (or a test standing in for the ad network) can raise them.
    public static Action onInterstitialStart;
    public static Action onInterstitialStop;
    public static Action<string, int> OnGetFreeRewardVideoStart;
    public static Action<string, int> OnGetFreeRewardVideoClose;
    public static Action<int> onAdsClick;

    private static float s_VideoLoadStart;
    private static readonly HashSet<string> s_Unlocked = new HashSet<string>();
    private static bool s_BannerShown;

    /// <summary>
    /// Starts a session: listeners and ad state left from an earlier session are dropped.
    /// </summary>
    public static void Start(string appId, string appKey, bool debug)
    {
        onInterstitialStart = null;
        onInterstitialStop = null;
        OnGetFreeRewardVideoStart = null;
        OnGetFreeRewardVideoClose = null;
        onAdsClick = null;
        s_Unlocked.Clear();
        s_BannerShown = false;
        s_VideoLoadStart = Time.realtimeSinceStartup;
        Console.WriteLine("[sdk] start " + appId);
    }

    public static void SetTorvilorNativeAndroidVersion(int version)
    {
        Console.WriteLine("[notify] native version " + version);
    }

    /// <summary>
    /// The status named by the environment variable GDPR_CONSENT; unset or unknown is NOT_IN_EEA.
    /// </summary>
    public static GDPRConsentStatus GetGDPRAdsConsent()
    {
        GDPRConsentStatus status;
        string value = Environment.GetEnvironmentVariable("GDPR_CONSENT");
        if (string.IsNullOrEmpty(value) || !Enum.TryParse(value, true, out status))
        {
            status = GDPRConsentStatus.NOT_IN_EEA;
        }
        Console.WriteLine("[consent] query " + status);
        return status;
    }

    public static void setGDPRAdsConsent(bool consent)
    {
        Console.WriteLine("[consent] ads " + (consent ? "allowed" : "denied"));
    }

    public static void ShowBanner()
    {
        if (s_BannerShown)
            return;
        s_BannerShown = true;
        Console.WriteLine("[ads] banner show");
    }

    public static void HideAds()
    {
        s_BannerShown = false;
        Console.WriteLine("[ads] banner hide");
    }

    /// <summary>
    /// Shows an interstitial at once: start, then stop.
    /// </summary>
    public static void ShowInterstitial()
    {
        Console.WriteLine("[ads] interstitial show");
        onInterstitialStart?.Invoke();
        onInterstitialStop?.Invoke();
    }

    public static bool IsGetFreeRewardVideoReady(bool autoLoad, string position)
    {
        return Time.realtimeSinceStartup - s_VideoLoadStart >= VideoLoadSeconds;
    }

    /// <summary>
    /// Plays the video to its end: start, then close with the reward granted; the next video then loads.
    /// </summary>
    public static void PlayGetFreeRewardVideo(string key, bool rewarded)
    {
        Console.WriteLine("[ads] rewarded video show " + key);
        s_VideoLoadStart = Time.realtimeSinceStartup;
        s_Unlocked.Add(key);
        OnGetFreeRewardVideoStart?.Invoke(key, 1);
        OnGetFreeRewardVideoClose?.Invoke(key, 1);
    }

    public static bool IsGetFreeUnlocked(string key)
    {
        return s_Unlocked.Contains(key);
    }

    public static void ClearAllLocalNotifications()
    {
        Console.WriteLine("[notify] clear all");
    }

    public static void AddCommonLocalNotifications(string nextDay, string thirdDay, string fourthDay)
    {
        Console.WriteLine("[notify] add \"" + nextDay + "\" | \"" + thirdDay + "\" | \"" + fourthDay + "\"");
    }

    /// <summary>
    /// A hex id made once from a Guid and kept in Application.persistentDataPath.
    /// </summary>
    public static string GetDeviceUID()
    {
        string path = Path.Combine(Application.persistentDataPath, "device_uid.txt");
        if (File.Exists(path))
        {
            string saved = File.ReadAllText(path).Trim();
            if (saved.Length >= 6)
                return saved;
        }
        string uid = Guid.NewGuid().ToString("N");
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(path, uid);
        return uid;
    }

    public static string GetDeviceType()
    {
        return "Desktop";
    }

    public static void PlayUIImpactFeedback(int intensity)
    {
        Console.WriteLine("[vibrate] " + intensity);
    }
}
