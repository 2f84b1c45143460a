/*
 * Main menu window that also exposes itself through a static Instance. On start it builds the
 * player info bar and shows the consent warning button, unless the consent tips window is open,
 * which refreshes the button when it closes. It also warns about a lost connection past level
 * index 4 and shows the logo only on level 0. Its buttons mostly close windows and open others
 * through UIManager, giving click sound and vibration feedback.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class UIMainMenu : UIWindowBase
{
    #region Binding

    [Header("Binding")]
    public Transform Root_PlayerInfo;

    public Button Btn_GDPRWarning;

    public Image Im_Logo;
    #endregion

    public static UIMainMenu Instance { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        // Each new menu overwrites Instance; nothing here clears it.
        Instance = this;
    }

    private void Start()
    {
        // The player info shows the coins; its coin button opens the Shop, whose close returns here.
        UIManager.CreatPlayerInfoItem(Root_PlayerInfo).Init(UIShop.GotoIAPSource.MainPageTopRightDiamond, null, UIManager.Instance.ReturnMainMenu, true);
        if (UIManager.Instance.GetOpenWindow<UIGDPRTips>(EUIName.GDPRTips) == null)
        {
            CheckGDPRWarning();
        }
        // Example: level index 5 with no network opens the net warning, while index 4 never does.
        if (GameData.GetLevelIndex() > 4 && Application.internetReachability == NetworkReachability.NotReachable)
        {
            UIManager.Instance.OpenWindow<UINetWarning>(EUIName.NetWarning);
        }
        Im_Logo.gameObject.SetActive(GameManager.Instance.NowLevelIndex == 0);
    }

    public void CheckGDPRWarning()
    {
        // Visible only for EU users who have refused ads, analytics or both.
        Btn_GDPRWarning.gameObject.SetActive(GameData.GetGDPR_EUUser() && (!GameData.GetGDPR_ADS() || !GameData.GetGDPR_Analytics()));
    }

    public override void Close()
    {
        base.Close();
        UIManager.CancleCrossAds();
    }
    #region buttonEvent

    public void ButtonEvent_Setting()
    {
        UIManager.Instance.CloseAllWindow();
        UIManager.Instance.OpenWindow<UISetting>(EUIName.Setting, (win) => {
            win.OnCloseOpen = () => {
                UIManager.Instance.ReturnMainMenu();
            };
        });
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    public void ButtonEvent_StartGame()
    {
        Common.PlaySoundEffect("Common:button");
        // Closes the menu, which also cancels cross ads, before the game starts.
        Close();
        GameManager.Instance.StartGame();
        TUtility.Vibrate(1);

    }

    public void ButtonEvent_Observe(bool ob)
    {
        Common.PlaySoundEffect("Common:button");
        CameraController.Instance.ObserveLevel(ob);
        // The logo stays hidden while observing; afterwards it returns only on level 0.
        Im_Logo.gameObject.SetActive(!ob && GameManager.Instance.NowLevelIndex == 0);
        TUtility.Vibrate(1);
    }

    public void ButtonEvent_Share()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
        UIManager.GameShare();
    }

    /// <summary>
    /// This button and the three after it give only sound and vibration feedback.
    /// </summary>
    public void ButtonEvent_GameCenter()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    public void ButtonEvent_NoAds()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    public void ButtonEvent_Shop()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    public void ButtonEvent_Skin()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    public void ButtonEvent_GDPRWarming()
    {
        if (!GameData.GetGDPR_EUUser())
        {
            return;
        }
        UIManager.Instance.CloseAllWindow();
        UIManager.Instance.OpenWindow<UIGDPR>(EUIName.GDPR, (win) => {
            // Page 3 is the refusal page: its Next saves the current choices and its Accept
            // returns to the toggles.
            win.Open(3);
        });
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    public void ButtonEvent_GM_ClearData()
    {
        // Wipes every PlayerPrefs key and writes the change to disk at once instead of waiting for
        // quit.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }

    #endregion buttonEvent
}
