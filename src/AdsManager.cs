/*
 * Routes interstitial and rewarded-video requests to the WJUtils ad layer and reports each play,
 * finish, failure and click through RenveVanHelper.TrackADS. Callers use the static ShowInsertAds
 * or ShowRewardAds. These store their callbacks in static fields and ask the SDK to show an ad.
 * The instance methods subscribed in Awake then receive the SDK events, run the stored callbacks
 * once and clear them. There is only one pending callback set per ad kind, so a new request
 * replaces the previous one.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	/// <summary>
	/// Minimum seconds between interstitials. Awake lowers it to 20 on every platform except
	/// ChineseAndroid, so 35 only holds there or before Awake has run.
	/// </summary>
	private static float ADS_CD_INSERT = 35;
	private static float ADS_CD_INSERT_BACK = 300f;


	public enum EInserType
	{
		GameOver_Win = 1,
		GameOver_Lose = 2
	}

	public enum ERewardVideoType
	{
		none = 0
	}


	public enum EAdsType
	{
		interstitial = 0,
		rewardedVideo = 1,
		banner = 2,
	}

	//当前广告状态所属动作
	public enum EActionType
	{
		Play = 1,
		Finish = 2,
		Fail = 3,
		Click = 4,
	}

	private static EInserType m_InsertType;
	/// <summary>
	/// Realtime seconds of the last interstitial start or close. While it is still zero, the
	/// cooldown measures from app startup, so the first seconds after launch are also blocked.
	/// </summary>
	public static float Time_Last_InsertAds = 0f;

	private static ERewardVideoType m_RewardVideoType;


	public static bool ShowAdsOnSceneLoaded;

	private static System.Action RewardStartHandle, InsertStartHandle, InsertCloseHandle;
	private static System.Action<bool> RewardCloseHandle;

	/// <summary>
	/// SDK events are only handled once an AdsManager exists in a scene; without it, stored
	/// callbacks are never invoked.
	/// </summary>
	void Awake()
	{
		#region   instertAds
		WJUtils.onInterstitialStart += OnInserAdsStart;
		WJUtils.onInterstitialStop += OnInserAdsClose;
		#endregion

		#region  RewardAds
		WJUtils.OnGetFreeRewardVideoStart += OnRewardAdsStart;
		WJUtils.OnGetFreeRewardVideoClose += OnRewardAdsClose;
		#endregion

		WJUtils.onAdsClick += OnAdsClick;


		if (GameSetting.AppPlatform != PlatformVersion.ChineseAndroid)
			ADS_CD_INSERT = 20f;

	}

	/// <summary>
	/// Returns true only when an interstitial was requested from the SDK; the callbacks run later
	/// from the SDK events, not here.
	/// </summary>
	public static bool ShowInsertAds(EInserType type, System.Action onInsertStart = null, System.Action onInsertClose = null)
	{
		if (GameData.GetNoAds())
			return false;

		if (GameData.GetLevelIndex() < 2)
			return false;


		// The handlers are stored before the checks below, so a call rejected for cooldown or
		// network still replaces any pending handlers.
		m_InsertType = type;
		InsertStartHandle = onInsertStart;
		InsertCloseHandle = onInsertClose;


		// The cooldown applies only when both GDPR ad and analytics consents are on. For example,
		// with a 20 s cooldown and the last close at 100 s, a call at 115 s fails because 15 < 20.
		if (Time.realtimeSinceStartup - Time_Last_InsertAds < ADS_CD_INSERT
		 && GameData.GetGDPR_ADS() && GameData.GetGDPR_Analytics())
		{
			RenveVanHelper.TrackADS(EAdsType.interstitial.ToString(), (int)EActionType.Fail, (int)m_InsertType, RenveVanHelper.ADS_FAILED.Cooldown);
			return false;
		}

		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			RenveVanHelper.TrackADS(EAdsType.interstitial.ToString(), (int)EActionType.Fail, (int)m_InsertType, RenveVanHelper.ADS_FAILED.NetworkNotReachable);
			return false;
		}

		Debug.Log("$$$$$===ShowInsertAds= " + m_InsertType + "===" + Time.realtimeSinceStartup + "==Time_Last_InsertAds=" + Time_Last_InsertAds);
		Common.ShowInterstitial();
		return true;
	}


	/// <summary>
	/// Returns true only when the video was ready and playback was requested. onOpenMsg runs only
	/// on the two failure paths, and the outcome of watching arrives later through onRewardClose.
	/// </summary>
	public static bool ShowRewardAds(ERewardVideoType type, System.Action onRewardStart, System.Action<bool> onRewardClose, System.Action onOpenMsg, System.Action onCoseMsg)
	{
		m_RewardVideoType = type;
		RewardStartHandle = onRewardStart;
		RewardCloseHandle = onRewardClose;

		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			if (onOpenMsg != null)
				onOpenMsg();
			UIManager.Instance.CreatFloatingTips(LocalizationSetting.Instance.GetString("1030"));
			RenveVanHelper.TrackADS(EAdsType.rewardedVideo.ToString(), (int)EActionType.Fail, (int)m_RewardVideoType, RenveVanHelper.ADS_FAILED.NetworkNotReachable);
		}
		else if (WJUtils.IsGetFreeRewardVideoReady(false, string.Empty))
		{
			WJUtils.PlayGetFreeRewardVideo(type.ToString(), true);
			return true;
		}
		else
		{
			if (onOpenMsg != null)
				onOpenMsg();
			UIManager.Instance.CreatFloatingTips(LocalizationSetting.Instance.GetString("1032"));
			RenveVanHelper.TrackADS(EAdsType.rewardedVideo.ToString(), (int)EActionType.Fail, (int)m_RewardVideoType, RenveVanHelper.ADS_FAILED.NotReady);
		}

		return false;
	}

	#region instertAds
	void OnInserAdsStart()
	{
		RenveVanHelper.TrackADS(EAdsType.interstitial.ToString(), (int)EActionType.Play, (int)m_InsertType, RenveVanHelper.ADS_FAILED.None);
		Debug.Log("$$$$$===OnInserAdsStart= " + m_InsertType + "===" + Time.realtimeSinceStartup + "==Time_Last_InsertAds=" + Time_Last_InsertAds);
		if (InsertStartHandle != null)
			InsertStartHandle();

		InsertStartHandle = null;
		// The time is stamped here and again on close, so the cooldown window runs from whichever
		// happened last.
		Time_Last_InsertAds = Time.realtimeSinceStartup;
	}
	void OnInserAdsClose()
	{
		RenveVanHelper.TrackADS(EAdsType.interstitial.ToString(), (int)EActionType.Finish, (int)m_InsertType, RenveVanHelper.ADS_FAILED.None);
		Debug.Log("$$$$$===OnInserAdsClose= " + m_InsertType + "===" + Time.realtimeSinceStartup + "==Time_Last_InsertAds=" + Time_Last_InsertAds);
		if (InsertCloseHandle != null)
			InsertCloseHandle();

		InsertCloseHandle = null;
		Time_Last_InsertAds = Time.realtimeSinceStartup;
	}
	#endregion



	#region RewardAds
	void OnRewardAdsStart(string getFreeLockKey, int rewarded)
	{
		RenveVanHelper.TrackADS(EAdsType.rewardedVideo.ToString(), (int)EActionType.Play, (int)m_RewardVideoType, RenveVanHelper.ADS_FAILED.None);
		GameData.Track_AF_WatchVideoTimes();
		if (RewardStartHandle != null)
			RewardStartHandle();


		RewardStartHandle = null;

		Debug.Log("$$$$$===OnRewardAdsStart: " + Time.realtimeSinceStartup + "===" + Time_Last_InsertAds);
	}

	/// <summary>
	/// The reward counts as earned only if WJUtils reports the lock key as unlocked. Otherwise it
	/// is tracked as a user cancel and the callback receives false.
	/// </summary>
	void OnRewardAdsClose(string getFreeLockKey, int rewarded)
	{
		bool success = WJUtils.IsGetFreeUnlocked(getFreeLockKey);

		if (success)
		{
			RenveVanHelper.TrackADS(EAdsType.rewardedVideo.ToString(), (int)EActionType.Finish, (int)m_RewardVideoType, RenveVanHelper.ADS_FAILED.None);
		}
		else
		{
			RenveVanHelper.TrackADS(EAdsType.rewardedVideo.ToString(), (int)EActionType.Fail, (int)m_RewardVideoType, RenveVanHelper.ADS_FAILED.UserCancel);
		}

		if (RewardCloseHandle != null)
			RewardCloseHandle(success);


		RewardCloseHandle = null;

		Debug.Log("$$$$$===OnRewardAdsClose: " + getFreeLockKey + "===" + WJUtils.IsGetFreeUnlocked(getFreeLockKey) + Time.realtimeSinceStartup + "===" + Time_Last_InsertAds);
	}
	#endregion


	#region ----- adsClick -----


	/// <summary>
	/// Action codes 1, 2 and 3 map to banner, interstitial and rewarded-video clicks. Banners have
	/// no stored type, so 1 is sent as the type; other codes are only logged.
	/// </summary>
	void OnAdsClick(int action)
	{
		Debug.Log("$$$$$===OnAdsClick: " + action);
		if (action == 1)
		{
			RenveVanHelper.TrackADS(EAdsType.banner.ToString(), (int)EActionType.Click, 1, RenveVanHelper.ADS_FAILED.None);
		}
		else if (action == 2)
		{
			RenveVanHelper.TrackADS(EAdsType.interstitial.ToString(), (int)EActionType.Click, (int)m_InsertType, RenveVanHelper.ADS_FAILED.None);
		}
		else if (action == 3)
		{
			RenveVanHelper.TrackADS(EAdsType.rewardedVideo.ToString(), (int)EActionType.Click, (int)m_RewardVideoType, RenveVanHelper.ADS_FAILED.None);
		}
		else if (action == 4)
		{
		}
	}
	#endregion

}
