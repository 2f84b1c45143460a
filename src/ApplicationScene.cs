/*
 * Starts the app from the WJApplication awake hook. It silences Unity logging, sets A/B data,
 * starts platform login, analytics, purchases and ad tracking, adds the ad and level managers, and
 * creates the UI root if none exists. A coroutine polls ad-consent status in the background and
 * reports when it is done through GetGDPRFinish. Focus changes reset and reschedule local
 * notifications.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using WJGameUtils;

public class ApplicationScene : WJApplication
{
    private static Action<bool> onCheckGDPR;

    private static bool GDPRChecked = false;
    /// <summary>
    /// Is false while GetGDPRInfo is polling and becomes true once the consent result has been
    /// stored.
    /// </summary>
    public static bool GetGDPRFinish { get; private set; }

    protected override void SuperOnAwake()
    {
        Debug.unityLogger.logEnabled = false;
        GameData.SetUserABTest(false);
        GameData.InitABType();

        base.SuperOnAwake();
        Initialize();
        // Runs after Initialize, so StopTracking follows AppsFlyerEventHelper.Init; tracking is
        // stopped when the stored analytics consent is off.
        if (!GameData.GetGDPR_Analytics())
        {
            AppsFlyerEventHelper.StopTracking();
        }
        StartCoroutine(GetGDPRInfo());
        gameObject.AddComponent<AdsManager>();
        gameObject.AddComponent<LevelDataManager>();
        GameData.SetLogin();
        Input.multiTouchEnabled = false;

        // The UIRoot prefab is loaded only when no UIManager instance exists, which avoids
        // creating a second one.
        if (UIManager.Instance == null)
        {
            Instantiate(Resources.Load("UI/UIRoot"));
        }
    }

    private void OnApplicationFocus(bool isFocus)
    {
        if (isFocus)
        {
            // Both branches clear pending local notifications first; the log lines print nothing
            // because SuperOnAwake disabled the Unity logger.
            WJUtils.ClearAllLocalNotifications();
            Debug.Log(string.Format("ApplicationScene--------进入前台 {0}", DateTime.Now));
        }
        else
        {
            WJUtils.ClearAllLocalNotifications();
            WJUtils.AddCommonLocalNotifications(MessageTemplate.Tem("notify:nextday").Text, MessageTemplate.Tem("notify:thirdday").Text, MessageTemplate.Tem("notify:fourthday").Text);
            Debug.Log(string.Format("ApplicationScene--------进入后台 {0}", DateTime.Now));
        }
    }

    private void Initialize()
    {
        #region 平台登录
        WJUtils.Start("com.selsalia.bullettimes", "YOUR_APP_KEY", true);
        Social.localUser.Authenticate((bool success) =>
        {
            Debug.Log("*** Authenticate: success = " + success);
        });
        #endregion

        #region 统计分析
        RenveVanHelper.Init("YOUR_APP_ID", "YOUR_APP_KEY");
        RenveVanHelper.TriggerAppStartEvent();
        AppsFlyerEventHelper.Init(string.Empty, "com.selsalia.bullettimes");
        #endregion

        #region IAP
        IapManager.Init();
        #endregion

        #region 通知
        WJUtils.SetTorvilorNativeAndroidVersion(2);
        #endregion

        GarverenAdTracker.Init();
    }

    private IEnumerator GetGDPRInfo()
    {
        GetGDPRFinish = false;

        var requestTimes = 0;
        // Queries once, then retries while the result is CANT_DETERMINE, waiting 0.5 s after each
        // retry: at most four queries and about 1.5 s of waiting before it gives up.
        var status = WJUtils.GetGDPRAdsConsent();
        while (status == WJUtils.GDPRConsentStatus.CANT_DETERMINE && requestTimes < 3)
        {
            status = WJUtils.GetGDPRAdsConsent();
            requestTimes++;
            yield return new WaitForSeconds(0.5f);
        }
        // Only an explicit NO_USER_CONSENT marks the player as an EU user; a status still
        // undetermined after the retries goes to the else branch.
        if (WJUtils.GDPRConsentStatus.NO_USER_CONSENT == status)
        {
            GDPRChecked = false;
            Debug.Log("===========GDPR User=====");
            GameData.SetGDPR_EUUser(1);
        }
        else
        {
            GDPRChecked = true;
        }

        GetGDPRFinish = true;
    }
}
