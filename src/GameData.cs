/*
 * Keeps the player's persistent state as PlayerPrefs entries behind static getters and setters:
 * consents, coins, ad removal, vibration, daily login, play counts, level progress, skins, themes,
 * turntable and A/B test group. Each setter that writes PlayerPrefs calls Save right after, so
 * every write is flushed at once. Booleans are stored as 1 or 0, and each getter supplies its own
 * default when the key is missing. Coin changes are broadcast through OnCoinUpdate, and skin
 * ownership changes bump the data version. The A/B group is computed by InitABType and held only
 * in memory.
 */
using TORVILOR;
using System;
using UnityEngine;

public class GameData
{
	public enum GameModeType
	{
		Mode_Default = 0,
		Mode_Ads20,
		Mode_Ads15,
		Mode_Ads10,
		Mode_OldUser
	}

	private const string KEY_DATA_VERSION = "DataVersion";
	private const string KEY_NEW_GUIDE = "NewGuide";
	private const string KEY_FIRST_LOGIN_DATE = "FirstLoginDate";
	private const string KEY_SCORE = "Score";
	private const string KEY_VIBRATE = "Vibrate";
	private const string KEY_LOGIN_DAYS = "LoginDays";
	private const string KEY_LOGIN_DATE = "LoginDate";
	private const string KEY_PLAYER_NAME = "PlayerName";
	private const string KEY_COIN = "Coin";
	private const string KEY_NO_ADS = "NoAds";
	private const string KEY_TOTAL_PLAY_TIMES = "TotalPlayTimes";
	private const string KEY_LOGIN_AWARD_GET = "LoginAwardGET";
	private const string KEY_LOGIN_AWARD_INDEX = "LoginAwardIndex";
	private const string KEY_LEVEL_INDEX = "LevelIndex";
	private const string KEY_LEVEL_DATA = "LevelData";
	private const string KEY_LEVEL_LAST_PLAY = "LevelLastPlay";
	private const string KEY_SKIN_USE = "SkinUse";
	private const string KEY_SKIN_OWNED = "SkinOwn";
	private const string KEY_THEME_DATA = "ThemeData";
	private const string KEY_THEME_USE = "ThemeUse";
	private const string KEY_OWN_KEY = "OwnKey";
	private const string KEY_TURNTABLE_PLAYED = "TurntablePlayed";
	private const string KEY_WATCH_VIDEO_TIMES = "WatchVideoTimes";
	private const string KEY_MT_BACKGROUND_PLAY = "MT_BackgroundPlay";

	public static Action<int, Vector3> OnExpUpdate;

	//---- GDPR Parmameters ----//
	private const string KEY_GDPR_EU_USER = "GDPR_EUUser";
	private const string KEY_GDPR_VERIFY = "GDPR_Verify";
	private const string KEY_GDPR_ANALYTICS = "GDPR_ANALYTICS";
	private const string KEY_GDPR_ADS = "GDPR_ADS";

	//---------------- A/B Test ---.-----------
	private const string KEY_AB_TEST = "ABTest";
	/// <summary>
	/// Filled by InitABType and zero until then, so calling SetTestModeABType earlier gives a
	/// version that is just the mode number.
	/// </summary>
	private static int DEFAULT_AB_VERSION;
	private const string KEY_AB_INIT_VERSION = "ABInitVersion";
	/// <summary>
	/// Width to which the version digits are right-padded with zeros.
	/// </summary>
	private const int AB_GROUP_PART = 4;
	public static GameModeType ABGameType { get; private set; }
	public static string Version_ABTest { get; private set; }


	#region  ---------  GDPR  -------//
	//---- EU User ----
	public static void SetGDPR_EUUser(int type)
	{
		PlayerPrefs.SetInt(KEY_GDPR_EU_USER, type);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Any stored value other than 1 counts as non-EU, and the default is 0.
	/// </summary>
	public static bool GetGDPR_EUUser()
	{
		return PlayerPrefs.GetInt(KEY_GDPR_EU_USER, 0) == 1;
	}

	//---- GDPR Verify ----
	public static void SetGDPR_Verify(bool verify)
	{
		PlayerPrefs.SetInt(KEY_GDPR_VERIFY, verify ? 1 : 0);
		PlayerPrefs.Save();
	}
	public static bool GetGDPR_Verify()
	{
		return PlayerPrefs.GetInt(KEY_GDPR_VERIFY, 0) == 1;
	}

	//---- GDPR ANALYTICS -----
	public static void SetGDPR_Analytics(bool allow)
	{
		PlayerPrefs.SetInt(KEY_GDPR_ANALYTICS, allow ? 1 : 0);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Analytics and ad consent default to allowed (1) when they were never set.
	/// </summary>
	public static bool GetGDPR_Analytics()
	{
		return PlayerPrefs.GetInt(KEY_GDPR_ANALYTICS, 1) == 1;
	}

	//---- GDPR ADS ----
	public static void SetGDPR_ADS(bool allow)
	{
		PlayerPrefs.SetInt(KEY_GDPR_ADS, allow ? 1 : 0);
		PlayerPrefs.Save();
	}
	public static bool GetGDPR_ADS()
	{
		return PlayerPrefs.GetInt(KEY_GDPR_ADS, 1) == 1;
	}

	//---- InitGDPR ----
	public static void InitGDPRState()
	{
		if (!GetGDPR_EUUser())
		{
			return;
		}
		if (!GetGDPR_Analytics())
		{
			AppsFlyerEventHelper.StopTracking();
		}
		WJUtils.setGDPRAdsConsent(GetGDPR_ADS());
	}
	#endregion


	#region  ---------  Player Name  -------
	public static void SetPlayerName(string name)
	{
		PlayerPrefs.SetString(KEY_PLAYER_NAME, name);
		PlayerPrefs.Save();
	}
	public static string GetPlayerName()
	{
		// A stored name always wins. Otherwise the default depends on the configured language: the
		// Chinese default for Chinese or ChineseSimplified, and "Player" for anything else.
		return PlayerPrefs.GetString(KEY_PLAYER_NAME, IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language == SystemLanguage.Chinese || IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language == SystemLanguage.ChineseSimplified ? "玩家" : "Player");
	}
	#endregion


	#region ---------- Data Version ------//
	/// <summary>
	/// With no argument the stored version is incremented, e.g. 4 becomes 5; passing a value
	/// overwrites it directly.
	/// </summary>
	public static void SetDataVersion(int? version = null)
	{
		PlayerPrefs.SetInt(KEY_DATA_VERSION, version.HasValue ? version.Value : GetDataVersion() + 1);
		PlayerPrefs.Save();
	}
	public static int GetDataVersion()
	{
		return PlayerPrefs.GetInt(KEY_DATA_VERSION, 0);
	}
	#endregion


	// ------------- coin ------------//
	public static void SetCoin(int num, Vector3? startPos, bool isAdd = true)
	{
		int realNum = isAdd ? GetCoin() + num : num;
		PlayerPrefs.SetInt(KEY_COIN, realNum);
		PlayerPrefs.Save();

		if (OnCoinUpdate != null)
		{
			OnCoinUpdate(realNum, startPos);
		}
	}
	public static int GetCoin()
	{
		return PlayerPrefs.GetInt(KEY_COIN, 0);
	}
	public static Action<int, Vector3?> OnCoinUpdate = null;


	#region ---------- NoAds ----------//
	public static void SetNoAds(bool remove)
	{
		PlayerPrefs.SetInt(KEY_NO_ADS, remove ? 1 : 0);
		PlayerPrefs.Save();
	}
	public static bool GetNoAds()
	{
		return PlayerPrefs.GetInt(KEY_NO_ADS, 0) == 1;
	}
	#endregion


	#region ---------- Vibrate ---------//
	public static bool GetVibrate()
	{
		return PlayerPrefs.GetInt(KEY_VIBRATE, 1) == 1;
	}
	public static void SetVibrate(bool open)
	{
		PlayerPrefs.SetInt(KEY_VIBRATE, open ? 1 : 0);
		PlayerPrefs.Save();
	}

	#endregion


	#region  ----------  daily login reward  -------
	/// <summary>
	/// set login 
	/// </summary>
	public static void SetLogin()
	{

		// Stored as year-month-day without zero padding, which is the format GetLoginDate splits
		// on '-'.
		string todayDate = string.Format("{0}-{1}-{2}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
		DateTime oldLoginDate = GetLoginDate();

		if (!PlayerPrefs.HasKey(KEY_FIRST_LOGIN_DATE))
		{
			PlayerPrefs.SetString(KEY_FIRST_LOGIN_DATE, todayDate);
			PlayerPrefs.Save();
		}

		// The first call on a new calendar day resets the claimed flag and counts one more login
		// day; repeated calls on the same day change nothing. On a first run the missing date
		// falls back to the default string, which lies in the past, so the count becomes 1.
		if (DateTime.Now.Date > oldLoginDate)
		{
			SetLoginAwardGet(false);
			PlayerPrefs.SetInt(KEY_LOGIN_DAYS, GetLoginDays() + 1);
			PlayerPrefs.SetString(KEY_LOGIN_DATE, todayDate);
			PlayerPrefs.Save();
		}

		if ((DateTime.Now - oldLoginDate).Days >= 1)
		{
		}
	}



	/// <summary>
	/// Throws if the stored string is not three integer parts separated by '-'.
	/// </summary>
	public static DateTime GetLoginDate()
	{
		string[] date = PlayerPrefs.GetString(KEY_LOGIN_DATE, "1970-1-1").Split('-');
		return new DateTime(Int32.Parse(date[0]), Int32.Parse(date[1]), Int32.Parse(date[2]));
	}

	public static int GetLoginDays()
	{
		return PlayerPrefs.GetInt(KEY_LOGIN_DAYS, 0);
	}

	public static void SetLoginAwardIndex()
	{
		PlayerPrefs.SetInt(KEY_LOGIN_AWARD_INDEX, GetLoginAwardIndex() + 1);
		PlayerPrefs.Save();
	}

	public static int GetLoginAwardIndex()
	{
		return PlayerPrefs.GetInt(KEY_LOGIN_AWARD_INDEX, 0);
	}

	public static void SetLoginAwardGet(bool isGet)
	{
		PlayerPrefs.SetInt(KEY_LOGIN_AWARD_GET, isGet ? 1 : 0);
		PlayerPrefs.Save();
	}

	public static bool GetLoginAwardGet()
	{
		// A missing key reads as 0, so the award counts as unclaimed.
		return PlayerPrefs.GetInt(KEY_LOGIN_AWARD_GET) == 1;
	}
	#endregion


	#region  ---------- total play times  -----------
	public static void AddTotalPlayTimes()
	{
		PlayerPrefs.SetInt(KEY_TOTAL_PLAY_TIMES, GetTotalPlayTimes() + 1);
		PlayerPrefs.Save();
	}
	public static int GetTotalPlayTimes()
	{
		return PlayerPrefs.GetInt(KEY_TOTAL_PLAY_TIMES, 0);
	}


	/// <summary>
	/// Passing reset stores 0 instead of incrementing the counter.
	/// </summary>
	public static void AddMTBackgroundPlay(bool reset = false)
	{
		PlayerPrefs.SetInt(KEY_MT_BACKGROUND_PLAY, reset ? 0 : GetMTBackgroundPlay() + 1);
		PlayerPrefs.Save();
	}

	public static int GetMTBackgroundPlay()
	{
		return PlayerPrefs.GetInt(KEY_MT_BACKGROUND_PLAY, 0);
	}
	#endregion


	#region  -----------  level index  -------
	/// <summary>
	/// Progress only moves forward: an index at or below the stored one is ignored.
	/// </summary>
	public static void SetLevelIndex(int index)
	{
		if (index <= GetLevelIndex())
		{
			return;
		}
		PlayerPrefs.SetInt(KEY_LEVEL_INDEX, index);
		PlayerPrefs.Save();
	}


	public static int GetLevelIndex()
	{
		return PlayerPrefs.GetInt(KEY_LEVEL_INDEX, 0);
	}
	#endregion


	#region  -----------  level data  -------
	public static void SetLevelData(string json)
	{
		PlayerPrefs.SetString(KEY_LEVEL_DATA, json);
		PlayerPrefs.Save();
	}

	public static string GetLevelData()
	{
		return PlayerPrefs.GetString(KEY_LEVEL_DATA, string.Empty);
	}


	public static void SetLevelLastPlay(int index)
	{
		PlayerPrefs.SetInt(KEY_LEVEL_LAST_PLAY, index);
		PlayerPrefs.Save();
	}

	public static int GetLevelLastPlay()
	{
		return PlayerPrefs.GetInt(KEY_LEVEL_LAST_PLAY, 0);
	}
	#endregion



	/// <summary>
	/// Values above 3 are stored as 3; no lower bound is applied.
	/// </summary>
	public static void SetOwnKey(int num)
	{
		if (num > 3)
			num = 3;
		PlayerPrefs.SetInt(KEY_OWN_KEY, num);
		PlayerPrefs.Save();
	}
	public static int GetOwnKey()
	{
		return PlayerPrefs.GetInt(KEY_OWN_KEY, 0);
	}


	#region  -----------  a/f track  -------

	public static void Track_AF_Login()
	{
	}

	public static void Track_AF_WatchVideoTimes()
	{
	}


	public static void Track_Level_Achieved()
	{
	}
	#endregion



	#region  ----------  skin  -------
	public static void SetSkinUse(string key)
	{
		PlayerPrefs.SetString(KEY_SKIN_USE, key);
		PlayerPrefs.Save();
	}

	public static string GetSkinUse()
	{
		// Audit packages always use the default skin, whatever was chosen.
		if (Common.IsAuditPackage())
		{
			return SkinSetting.Instance.DefaultSkin.Key;
		}
		return PlayerPrefs.GetString(KEY_SKIN_USE, SkinSetting.Instance.DefaultSkin.Key);
	}


	public static void SetSkinOwn(string json)
	{
		PlayerPrefs.SetString(KEY_SKIN_OWNED, json);
		PlayerPrefs.Save();

		// Each ownership change also increments the data version.
		SetDataVersion();
	}

	public static string GetSkinOwn()
	{
		return PlayerPrefs.GetString(KEY_SKIN_OWNED, string.Empty);
	}
	#endregion


	#region  ----------  turntable  -------
	/// <summary>
	/// The default argument marks it played; any value other than 1 reads back as not played.
	/// </summary>
	public static void SetTurntablePlayed(int turned = 1)
	{
		PlayerPrefs.SetInt(KEY_TURNTABLE_PLAYED, turned);
		PlayerPrefs.Save();
	}

	public static bool GetTurntablePlayed()
	{
		return PlayerPrefs.GetInt(KEY_TURNTABLE_PLAYED, 0) == 1;
	}
	#endregion


	#region  ----------  theme  -------
	public static void SetThemeData(string json)
	{
		PlayerPrefs.SetString(KEY_THEME_DATA, json);
		PlayerPrefs.Save();
	}

	public static string GetThemeData()
	{
		return PlayerPrefs.GetString(KEY_THEME_DATA, string.Empty);
	}

	public static void SetThemeUse(string key)
	{
		PlayerPrefs.SetString(KEY_THEME_USE, key);
		PlayerPrefs.Save();
	}

	public static string GetThemeUse()
	{

		return PlayerPrefs.GetString(KEY_THEME_USE, ThemeSetting.Instance.DefaultTheme.Key);
	}
	#endregion


	#region  ----------  A/B Test  -------
	public static void InitABType()
	{
		// The version string becomes a number: "1.0.0" loses its dots to give "100", is padded to
		// four digits as "1000", and parses to 1000.
		string tversion = "1.0.0".Replace(".", string.Empty);
		tversion = tversion.PadRight(AB_GROUP_PART, '0');
		DEFAULT_AB_VERSION = Int32.Parse(tversion);

		// Users outside the test get Mode_Default. Users in it are assigned a group only when the
		// init version matches and either the install flag is 0 or a version was stored before;
		// otherwise they get Mode_OldUser.
		if (GetUserABTest())
		{
			// GetABInitVersion falls back to "1.0.0" when nothing is stored, so this check also
			// passes for users who never had it set.
			if (GetABInitVersion() == "1.0.0")
			{
				if (PlayerPrefs.GetInt("_MT_INSTALL", 0) == 0
					|| HadSetABVersionBefore())
				{
					string uid = WJUtils.GetDeviceUID();
					// The last six UID characters are read as hexadecimal; a UID shorter than six
					// characters or containing non-hex digits throws here.
					uid = uid.Substring(uid.Length - 6, 6);
					int mod = Convert.ToInt32(uid, 16);
					// Five modes minus one gives four groups, so mod is 0 to 3. For example,
					// "00000A" is 10, and 10 % 4 = 2 selects Mode_Ads15; the default branch is not
					// reached with the current enum.
					int groupCount = (Enum.GetValues(typeof(GameModeType)).Length - 1);
					mod = (groupCount > 0) ? mod % groupCount : 0;
					Debug.Log("##########AB Test uid New User===========modulo=" + groupCount);
					switch (mod)
					{
						case 0:
							ABGameType = GameModeType.Mode_Default;
							break;
						case 1:
							ABGameType = GameModeType.Mode_Ads20;
							break;
						case 2:
							ABGameType = GameModeType.Mode_Ads15;
							break;
						case 3:
							ABGameType = GameModeType.Mode_Ads10;
							break;
						default:
							ABGameType = GameModeType.Mode_OldUser;
							break;
					}
				}
				else
				{
					ABGameType = GameModeType.Mode_OldUser;
				}
			}
			else
			{
				ABGameType = GameModeType.Mode_OldUser;
			}
		}
		else
		{
			ABGameType = GameModeType.Mode_Default;
		}
		// The published version adds the mode's number to the base, e.g. 1000 + 2 gives "1002" for
		// Mode_Ads15.
		Version_ABTest = (DEFAULT_AB_VERSION + (int)ABGameType).ToString();
		Debug.Log("##########AB Test version ========IsOpen: " + GetUserABTest() + "===Version: " + Version_ABTest);
	}
	/// <summary>
	/// Overrides the group in memory only; nothing is written to PlayerPrefs.
	/// </summary>
	public static void SetTestModeABType(GameModeType type)
	{
		ABGameType = type;
		Version_ABTest = (DEFAULT_AB_VERSION + (int)ABGameType).ToString();
	}

	public static void SetUserABTest(bool doTest)
	{
		PlayerPrefs.SetInt(KEY_AB_TEST, doTest ? 1 : 0);
		PlayerPrefs.Save();
	}
	public static bool GetUserABTest()
	{
		return PlayerPrefs.GetInt(KEY_AB_TEST, 0) == 1;
	}

	public static void SetABInitVersion()
	{
		PlayerPrefs.SetString(KEY_AB_INIT_VERSION, "1.0.0");
		PlayerPrefs.Save();
	}
	public static string GetABInitVersion()
	{
		return PlayerPrefs.GetString(KEY_AB_INIT_VERSION, "1.0.0");
	}
	/// <summary>
	/// Unlike GetABInitVersion, this defaults to empty, so it is true only when the key was
	/// actually stored.
	/// </summary>
	public static bool HadSetABVersionBefore()
	{
		return PlayerPrefs.GetString(KEY_AB_INIT_VERSION, string.Empty) != string.Empty;
	}


	#endregion
}
