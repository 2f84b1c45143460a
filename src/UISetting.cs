/*
 * Settings window whose switches come in pairs: object 0 is shown for the off state and object 1
 * for on. Start reads the sound and music mute flags from PlayerPrefs and vibration from GameData,
 * and each button flips the stored setting along with its pair. It also restores purchases, opens
 * the consent toggles for EU users, and holds test tools to cycle the A/B mode and jump to a
 * level.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISetting : UIWindowBase
{
    public Button Btn_GM_Level;
    public Button Btn_GM_ABTest;
    public UnityEngine.UI.Button[] Btn_Audio;
    public UnityEngine.UI.Button[] Btn_BGM;
    public UnityEngine.UI.Button[] Btn_Vibrate;
    public Text Label_GM_ABTest, Label_GM_Level;
    public InputField Input_GM_Level;

    private void Start()
    {
        // A flag of 1 means muted, which shows button 0; a missing key reads as 0, unmuted.
        Btn_Audio[0].gameObject.SetActive(PlayerPrefs.GetInt(EPlayerPrefs.isSound2DMuteSoundEffect.ToString(), 0) == 1);
        Btn_Audio[1].gameObject.SetActive(PlayerPrefs.GetInt(EPlayerPrefs.isSound2DMuteSoundEffect.ToString(), 0) == 0);
        Btn_BGM[0].gameObject.SetActive(PlayerPrefs.GetInt(EPlayerPrefs.isSound2DMuteBackground.ToString(), 0) == 1);
        Btn_BGM[1].gameObject.SetActive(PlayerPrefs.GetInt(EPlayerPrefs.isSound2DMuteBackground.ToString(), 0) == 0);
        Btn_Vibrate[0].gameObject.SetActive(!GameData.GetVibrate());
        Btn_Vibrate[1].gameObject.SetActive(GameData.GetVibrate());
        Input_GM_Level.gameObject.SetActive(GameSetting.Test_ShowGMTools);
    }

    public override void Close()
    {
        base.Close();
    }

    #region button event
    public void ButtonEvent_Close()
    {
        Close();
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    public void ButtonEvent_Vibrate(bool on)
    {
        GameData.SetVibrate(on);
        Btn_Vibrate[0].gameObject.SetActive(!on);
        Btn_Vibrate[1].gameObject.SetActive(on);
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    public void ButtonEvent_Audio(bool on)
    {
        // on means sound enabled, so the mute flag is its inverse.
        WJSound2D.MuteSoundEffect = !on;
        Btn_Audio[0].gameObject.SetActive(!on);
        Btn_Audio[1].gameObject.SetActive(on);
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    public void ButtonEvent_BGM(bool on)
    {
        WJSound2D.MuteBackground = !on;
        Btn_BGM[0].gameObject.SetActive(!on);
        Btn_BGM[1].gameObject.SetActive(on);
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    public void ButtonEvent_Restore()
    {
        // Set before InAppRestore is called. For a successful result, both listed SKUs remove ads
        // and the second also adds a skin; the success tip shows for any SKU, listed or not.
        IapManager.restoreFinishDelegate = delegate (string sku, IapManager.IapResult result)
        {
            if (result == IapManager.IapResult.PurchaseSuccess || result == IapManager.IapResult.RepeatedPurchase || result == IapManager.IapResult.IOSSandboxSuccess)
            {
                Debug.Log("恢复购买成功");
                switch (sku)
                {
                    case "st20190929rdnoads":
                        ShopManager.OnBuyAds();
                        break;

                    case "st20191016rdbundle":
                        ShopManager.OnBuyAds();
                        SkinManager.Instance.AddSkin(ESkinLimitType.Own, "Gift_1", 0, ESkinUnlockTypeMT.NoAdsGift, 0);
                        break;

                    default:
                        break;
                }
                UIManager.Instance.CreatFloatingTips(LocalizationSetting.Instance.GetString("1053"));
            }
        };
        IapManager.InAppRestore();
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    public void ButtonEvent_Privacy()
    {
        if (!GameData.GetGDPR_EUUser())
        {
            return;
        }
        UIManager.Instance.CloseAllWindow();
        UIManager.Instance.OpenWindow<UIGDPR>(EUIName.GDPR, (win) => {
            // Page 2 opens straight onto the toggles with the stored choices.
            win.Open(2);
        });
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    public void ButtonEvent_GM_ABTest()
    {
        // Steps the mode by its numeric value and wraps to 0 on reaching the member count; with
        // three members, 2 goes to 0.
        int count = System.Enum.GetValues(typeof(GameData.GameModeType)).Length;
        int index = (int)GameData.ABGameType + 1;
        if (index >= count)
        {
            index = 0;
        }
        GameData.SetTestModeABType((GameData.GameModeType)index);
        Label_GM_ABTest.text = GameData.Version_ABTest + "-" + GameData.ABGameType;
    }

    public void ButtonEvent_GM_Level()
    {
    }

    public void OnEndInputLevel(string input)
    {
        UIManager.Instance.CloseAllWindow();
        // A failed parse leaves i at 0, and the input is read as 1-based. Example: "1" gives 0,
        // "0" or text gives -1 clamped to 0, and a number above the level count picks the last
        // level.
        int i = 0;
        int.TryParse(input, out i);
        i = Mathf.Clamp(i - 1, 0, LevelSetting.Instance.levels.Length - 1);
        // The stored index is the config's Index field, while the scene gets levels[i] directly.
        GameData.SetLevelIndex(LevelSetting.Instance.GetLevelByIndex(i).Index);
        GameManager.SetConfigToLoadScene(LevelSetting.Instance.levels[i]);
    }

    public void ButtonEvent_URL(string url)
    {
        Application.OpenURL(url);
    }
    #endregion
}
