/*
 * Offline warning that hides cross ads while shown, polls reachability every frame, and closes as
 * soon as any network is reachable, which shows cross ads again.
 */
using UnityEngine;

public class UINetWarning : UIWindowBase
{
    private void Start()
    {
        UIManager.CancleCrossAds();
    }

    private void Update()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Close();
        }
    }

    public override void Close()
    {
        base.Close();
        UIManager.ShowCrossAds();
    }
}
