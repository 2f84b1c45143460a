/*
 * Shop window that records which screen opened it in a static field, readable through IAPSource
 * even after the shop closes.
 */
using UnityEngine;

public class UIShop : UIWindowBase
{
    #region 公开参数组

    public enum GotoIAPSource
    {
        None = -1,
        MainPageNoAds = 0,
        OverNoAds = 1,
        MainPageTopRightDiamond = 2,//顶部右侧钻石按钮
        SkinTopRightDiamond = 3,//顶部左侧皮肤页面按钮
        SkinBuyLuckyBundle = 4//购买幸运大礼包
    }

    public static GotoIAPSource IAPSource
    {
        get { return _IAPSource; }
    }
    #endregion

    #region 私有参数组

    /// <summary>
    /// Starts at None and changes only through Open, so it keeps the last source until the next
    /// Open.
    /// </summary>
    static GotoIAPSource _IAPSource = GotoIAPSource.None;

    #endregion

    #region Unity

    private void Start()
    {
    }
    #endregion

    #region OpenClose
    public void Open(GotoIAPSource iapSource)
    {
        _IAPSource = iapSource;
    }

    public override void Close()
    {
        base.Close();
    }
    #endregion

    #region ButtonGroup
    public void ButtonEvent_Close()
    {
        // The click sound and vibration follow the close.
        Close();
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    #endregion
}
