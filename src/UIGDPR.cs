/*
 * Consent window over four pages: pages 0 and 1 accept analytics and ads together, page 2 holds
 * the two toggles, and page 3 follows when page 2 is accepted with a toggle off. Open pauses the
 * game and copies the stored consent into two private flags that the toggle handlers edit. The
 * window leaves only through CloseTrue, which saves the flags, sends tracking events and rebuilds
 * the main screens.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGDPR : UIWindowBase
{
    public GameObject Background;

    public GameObject[] Root_Page;

    public GameObject[] Btn_Switch_Analytics;

    public GameObject[] Btn_Switch_Ads;

    public Toggle Toggle_Analytics;

    public Toggle Toggle_Ads;

    public GameObject[] URL_ios;

    public GameObject[] URL_google;

    private bool _bAllowAnalytics;

    private bool _bAllowAds;

    private int m_StartPage = 0;

    public void Open(int page)
    {
        // Time.timeScale stays 0 until CloseTrue sets it back to 1.
        Time.timeScale = 0;
        //page 为调出页面
        m_StartPage = page;
        _bAllowAnalytics = GameData.GetGDPR_Analytics();
        _bAllowAds = GameData.GetGDPR_ADS();
        if (GameManager.Instance != null)
        {
            GameManager.Instance.HideBannerAds();
        }

        for (int i = 0; i < URL_ios.Length; i++)
        {
            URL_ios[i].SetActive(false);
        }

        for (int i = 0; i < URL_google.Length; i++)
        {
            URL_google[i].SetActive(true);
        }

        Background.SetActive(true);

        ShowPage(m_StartPage);
    }

    /// <summary>
    /// Encodes the choice as 0 for none, 1 for analytics only, 2 for ads only and 3 for both; the
    /// branches cover every combination.
    /// </summary>
    void TrackGDPR()
    {
        if (!_bAllowAds && !_bAllowAnalytics)
        {
            RenveVanHelper.Track("gdpr", 0);
        }
        else if (!_bAllowAds && _bAllowAnalytics)
        {
            RenveVanHelper.Track("gdpr", 1);
        }
        else if (_bAllowAds && !_bAllowAnalytics)
        {
            RenveVanHelper.Track("gdpr", 2);
        }
        else if (_bAllowAds && _bAllowAnalytics)
        {
            RenveVanHelper.Track("gdpr", 3);
        }
    }

    /// <summary>
    /// Left empty so a generic close request keeps the consent window open; CloseTrue calls
    /// base.Close itself.
    /// </summary>
    public override void Close()
    {

    }

    void CloseTrue()
    {
        base.Close();
        // Stored analytics consent is read before saving: if it was on, tracking runs before the
        // new values are saved; if it was off and is now granted, it runs after. If analytics is
        // off both before and after, nothing is sent.
        bool AnalyticsLast = GameData.GetGDPR_Analytics();
        if (AnalyticsLast)
        {
            TrackGDPR();
        }
        GameData.SetGDPR_ADS(_bAllowAds);
        GameData.SetGDPR_Analytics(_bAllowAnalytics);
        if (!AnalyticsLast && _bAllowAnalytics)
        {
            TrackGDPR();
        }
        GameData.InitGDPRState();
        if (GameManager.Instance != null)
        {
            GameManager.Instance.ShowBannerAds();
        }
        Time.timeScale = 1;
        UIManager.Instance.CloseAllWindow();
        UIManager.Instance.GDPRTipsCheckShow();
        UIManager.Instance.OpenWindow<UIGamePlay>(EUIName.GamePlay);
        UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu);
    }

    void ShowPage(int index)
    {
        for (int i = 0; i < Root_Page.Length; i++)
        {
            Root_Page[i].SetActive(i == index);
        }
        // On the toggle page the toggles are set from the flags, and the handlers are then called
        // directly so the switch visuals and flags match even when assigning isOn changed nothing.
        if (index == 2)
        {
            Toggle_Analytics.isOn = _bAllowAnalytics;
            Toggle_Ads.isOn = _bAllowAds;
            OnToggle_Analytics(Toggle_Analytics.isOn);
            OnToggle_Ads(Toggle_Ads.isOn);
        }
    }

    public void ButtonEvent_Accept(int page)
    {
        switch (page)
        {
            case 0:
                OnToggle_Analytics(true);
                OnToggle_Ads(true);
                CloseTrue();
                break;

            case 1:
                OnToggle_Analytics(true);
                OnToggle_Ads(true);
                CloseTrue();
                break;

            case 2:
                // Reads the Toggle components rather than the flags; any refusal goes to page 3
                // before closing.
                if (!Toggle_Analytics.isOn || !Toggle_Ads.isOn)
                {
                    ShowPage(3);
                }
                else
                {
                    CloseTrue();
                }

                break;

            // Accept on page 3 returns to the toggles, while Next on page 3 closes with the
            // current choices.
            case 3:
                ShowPage(2);
                break;

            default:
                break;
        }
    }

    public void ButtonEvent_Next(int page)
    {
        switch (page)
        {
            case 0:
                ShowPage(1);
                break;

            case 1:
                ShowPage(2);
                break;

            case 2:
                ShowPage(1);
                break;

            case 3:
                CloseTrue();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Switch object 0 shows the off state and 1 the on state, so each switch array needs two
    /// entries.
    /// </summary>
    public void OnToggle_Analytics(bool on)
    {
        Btn_Switch_Analytics[0].SetActive(!on);
        Btn_Switch_Analytics[1].SetActive(on);
        _bAllowAnalytics = on;
    }

    public void OnToggle_Ads(bool on)
    {
        Btn_Switch_Ads[0].SetActive(!on);
        Btn_Switch_Ads[1].SetActive(on);
        _bAllowAds = on;
    }

    public void ButtonEvent_URL(Text text)
    {
        Application.OpenURL(text.text);
    }

    void OnApplicationFocus(bool focus)
    {
        // Sends tracking code 4 each time the app loses focus while this window exists.
        if (!focus)
        {
            RenveVanHelper.Track("gdpr", 4);
        }
    }
}
