// Stand-in for the company SDK's PBase (base of the game manager): Awake/Start hooks and the banner.
using UnityEngine;

public class PBase : MonoBehaviour
{
    private void Awake()
    {
        SuperAwake();
    }

    private void Start()
    {
        SuperStart();
    }

    protected virtual void SuperAwake()
    {
    }

    protected virtual void SuperStart()
    {
    }

    /// <summary>
    /// Shows the banner; a banner already showing stays as it is.
    /// </summary>
    protected void OnBannerShow()
    {
        WJUtils.ShowBanner();
    }
}
