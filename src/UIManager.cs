/*
 * Keeps a single persistent UI root that opens window prefabs from Resources under one parent,
 * tracks them in creation order and closes them. Window depth comes from this list, since each new
 * window's Awake asks for the newest non-static window's sorting order. Scene loads drive the
 * flow: build index 0 shows preloading, while other scenes wait for consent to finish and then
 * show either the consent window or the main menu.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using TORVILOR;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance { get; private set; }
    public bool IsPad { get; private set; }

    public Canvas m_Canvas;
    public Camera m_Camera;
    public RectTransform m_CanvasRect;
    public RectTransform m_RootWindow;
    public RectTransform m_CrossPromoView;
    public GameObject Root_FPS, Root_XHead;
    [Header("Properties")]
    public UGUIEvent m_EventTrigger;


    private List<UIWindowBase> List_Window = new List<UIWindowBase>();
    private int m_ScreenWidth;
    private int m_ScreenHeigh;
    public const int IPHONEX_OFFSET = -107;
    private Coroutine Co_WaitSendLoing;



    private void Awake()
    {
        if (Instance != null)
        {
            GameObject.Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        SceneManager.sceneLoaded += OnSceneLoaded;

        Instance = this;

        // Pixel diagonal divided by dots per inch gives inches; e.g. 1536×2048 at 264 dpi is 2560
        // px, about 9.7 in, so a pad. If Screen.dpi reports 0 the quotient is infinite and also
        // counts as a pad.
        var diagonalInches = Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / Screen.dpi;
        if (diagonalInches >= 7.0f)
        {
            IsPad = true;
        }
        else
        {
            IsPad = false;
        }
        m_RootWindow.offsetMax = Vector2.zero;
        Root_FPS.SetActive(GameSetting.ShowFPS);
    }

    void ApplySafeArea(Rect r)
    {
        // Converts the pixel rect to normalized anchors; e.g. y 102 and height 2202 on a 2436-high
        // screen give anchor y from about 0.042 to 0.946.
        Vector2 anchorMin = r.position;
        Vector2 anchorMax = r.position + r.size;
        anchorMin.x /= Screen.width;
        anchorMin.y /= Screen.height;
        anchorMax.x /= Screen.width;
        anchorMax.y /= Screen.height;
        m_RootWindow.anchorMin = anchorMin;
        m_RootWindow.anchorMax = anchorMax;

        Debug.LogFormat("===New safe area applied to {0}: x={1}, y={2}, w={3}, h={4} on full extents w={5}, h={6}",
           name, r.x, r.y, r.width, r.height, Screen.width, Screen.height);
    }

    private void Start()
    {
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
		// The active scene's build index decides, not the loaded scene passed in.
		Scene s = SceneManager.GetActiveScene();
        switch (s.buildIndex)
        {
	        case 0:
				CloseAllWindow();
				OpenWindow<UIPreloading>(EUIName.Preloading);
	            break;
            default:
				StartCoroutine(WaitOpen());
                break;
        }
    }

	private IEnumerator WaitOpen()
    {
		yield return new WaitUntil(() => ApplicationScene.GetGDPRFinish);

		if (!GameSetting.Test_UIManagerNotLoad)
		{
			Common.PlayBackground("Common:bg");

			// The consent screen appears, while not yet verified, for EU users or for anyone with ads
			// or analytics consent missing; verification is marked before it shows, so a user is
			// asked only once even if they decline.
			if (!GameData.GetGDPR_Verify() && (GameData.GetGDPR_EUUser() || !GameData.GetGDPR_ADS() || !GameData.GetGDPR_Analytics()))
			{
				GameData.SetGDPR_Verify(true);
				CloseAllWindow();
				OpenWindow<UIGDPR>(EUIName.GDPR, win => win.Open(0));
				yield return null;
			}
			else
			{
				ReturnMainMenu();
			}
		}
    }


    public void ReturnMainMenu()
    {
		CloseAllWindow();
		// Opened in this order so MainMenu is instantiated after GamePlay and, when both have
		// dynamic depth, takes its depth plus 10 (50 then 60 on an empty list).
		OpenWindow<UIGamePlay>(EUIName.GamePlay);
		OpenWindow<UIMainMenu>(EUIName.MainMenu);
    }

    private IEnumerator WaitSendLoginEventTracking()
    {
		yield return null;
    }

    public void OpenWindow<T>(EUIName name, Action<T> openEvent = null) where T : UIWindowBase
    {
        // The window's Awake runs inside Instantiate, before it is added to List_Window, so its
        // depth is read from the windows already open.
        UIWindowBase win = GameObject.Instantiate(Resources.Load<UIWindowBase>("UI/" + name), m_RootWindow);
        // The object name is set to the enum name because GetOpenWindow and CheckTopWindow look
        // windows up by it.
        win.name = name.ToString();
        win.transform.localPosition = Vector3.zero;
        win.transform.SetAsLastSibling();
        List_Window.Add(win);
        if (openEvent != null)
        {
            // Runs synchronously, before this method returns; a prefab whose component is not T
            // makes the cast throw.
            openEvent((T)win);
        }
    }
    public void RemoveWindow(UIWindowBase win)
    {
        List_Window.Remove(win);
    }
    public T GetOpenWindow<T>(EUIName name) where T : UIWindowBase
    {
        UIWindowBase win = List_Window.Find(x => x.gameObject.name == name.ToString());
        if (win != null)
        {
            return (T)win;
        }
        return null;
    }

    public int GetCurrentWindowDepth()
    {
        if(List_Window.Count > 0)
		{
            // Scans newest to oldest for the first window without static depth; 0 when none, which
            // makes the next window use 50.
            for(int i = List_Window.Count - 1;  i >= 0; i--)
            {
                if (!List_Window[i].IsStaticDepth)
                {
                    return List_Window[i].Depth;
                }
            }
			return 0;
		}
		return 0;
    }

    public bool CheckTopWindow(EUIName win)
    {
        if (List_Window.Count > 0)
        {
            // Parses the name set by OpenWindow back to the enum; a name outside EUIName makes
            // Enum.Parse throw.
            return (EUIName)Enum.Parse(typeof(EUIName), List_Window[List_Window.Count - 1].gameObject.name) == win;
        }
        return false;
    }

	public void CloseAllWindow()
    {
        // Close calls RemoveWindow, so iterating a copy keeps the loop valid; the extra Remove
        // does nothing when Close already removed the window.
        var temp = List_Window.ToArray();
        for (int i = 0; i < temp.Length; i++)
		{
            temp[i].Close();
            List_Window.Remove(temp[i]);
		}
    }

    public void LogWinCount()
    {
        Debug.Log("---> Log Win Count: " + List_Window.Count);
    }

    public void ActiveAllWindow(bool active)
    {
        List_Window.ForEach(x => x.Active(active));
    }

    public void CloseWindow<T>(EUIName name) where T : UIWindowBase
    {
        T win = GetOpenWindow<T>(name);
        if (win != null)
        {
            win.SendMessage("Close");
        }
    }

    public void CreatFloatingTips(string txt)
    {
        OpenWindow<UIFloatingTips>(EUIName.FloatingTips, win => win.Open(txt));
    }

    public static PlayerInfoItem CreatPlayerInfoItem(Transform parent)
    {
        return GameObject.Instantiate(Resources.Load<PlayerInfoItem>("UI/Unit/PlayerInfo"), parent);
    }

	public bool GDPRTipsCheckShow()
	{
		// The tips open only for EU users missing ads or analytics consent, and only when neither
		// the tips nor the gameplay window is open; true means they were opened.
		if (GetOpenWindow<UIGDPRTips>(EUIName.GDPRTips) == null && GetOpenWindow<UIGamePlay>(EUIName.GamePlay) == null && GameData.GetGDPR_EUUser())
		{
			if (!GameData.GetGDPR_ADS() || !GameData.GetGDPR_Analytics())
			{
				OpenWindow<UIGDPRTips>(EUIName.GDPRTips);
				return true;
			}
		}

        return false;
	}

    public static void ShowCrossAds()
    {
    }

    public static void CancleCrossAds()
    {
    }

    void ShowCrossPromoView()
    {
    }
    
	public static void GameShare()
	{
		string _url = Application.persistentDataPath + "/_ShareIcon.png";

		// The icon is written once to persistent storage; later calls reuse the existing file.
		if (!File.Exists(_url))
		{
			var tex = Resources.Load<Texture2D>("ShareIcon");
			File.WriteAllBytes(_url, tex.EncodeToPNG());
			Resources.UnloadAsset(tex);
		}
	}
}
