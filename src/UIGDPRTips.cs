/*
 * Short-lived consent notice that closes itself after five seconds, opens the consent window on
 * page 0 when tapped, and refreshes the main menu's warning button when it closes.
 */
using UnityEngine;

public class UIGDPRTips : UIWindowBase
{
    private void Start()
    {
        // Invoke finds Close by name and counts scaled time.
        Invoke("Close", 5f);
    }

    public void ButtonEvent_Click()
    {
        UIManager.Instance.CloseAllWindow();
        UIManager.Instance.OpenWindow<UIGDPR>(EUIName.GDPR, (win) =>
        {
            win.Open(0);
        });
    }

    public override void Close()
    {
        base.Close();
        UIMainMenu win = UIManager.Instance.GetOpenWindow<UIMainMenu>(EUIName.MainMenu);
        if (win != null)
        {
            win.CheckGDPRWarning();
        }
    }
}
