/*
 * Shows the player's coin total in a label and counts it toward each new total announced by
 * GameData.OnCoinUpdate, optionally flying coin sprites from a world position to the coin icon.
 * Init must run first: it stores the shop source and callbacks, subscribes to coin updates and
 * fills the label, and OnDestroy unsubscribes. Clicking the coin button closes every window and
 * opens the shop with the stored source.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PlayerInfoItem : MonoBehaviour
{
    public CoinAnimation Obj_CoinAnime;
    [Space]
    public Button Btn_Coin;
    public Text Label_Coin;
    public Image Im_Coin;
    public Image Im_Add;
    public Transform Root_CoinAnime;
    

    private UIShop.GotoIAPSource IAPSource;
    private Action OnCloseShopOpen;
    private Action OnClickCoin;

    public Action OnShowAddCoinOver;
    private int m_oldLv;
    private int m_oldExp;

    private Coroutine Co_AddCoin;

    public float Duration_AddExp = 2f;
    public float Duratoin_AddCoin = 1f;

    //是否可以点击
    public void Init(UIShop.GotoIAPSource source, Action clickCoin, System.Action closeShopOpen, bool click = false)
    {
        IAPSource = source;
        OnClickCoin = clickCoin;
        OnCloseShopOpen = closeShopOpen;

        //注册金币数量发生变化委托事件
		GameData.OnCoinUpdate += UpdateCoin;
        // The button and the plus icon both follow the click flag; when Common.IsAuditPackage() is
        // true the button is then disabled, while the icon stays as set.
        Btn_Coin.GetComponent<Button>().interactable = click;
        Im_Add.gameObject.SetActive(click);

		if (Common.IsAuditPackage())
		{
			Btn_Coin.GetComponent<Button>().interactable = false;
		}

        InitInfo();
    }

    //初始赋值，界面开启时调用
    public void InitInfo()
    {
        Label_Coin.text = string.Empty + GameData.GetCoin();
    }


    private void OnDestroy()
    {
        //移除金币数量发生变化委托事件
        GameData.OnCoinUpdate -= UpdateCoin;
    }

    //点击金币+按钮响应
    public void ButtonEvent_CoinAdd()
    {
		if (Common.IsAuditPackage())
		{
			return;
        }
        //给外部点击操作的事件
        OnClickCoin?.Invoke();

        //跳到商城，处理点击+按钮后的功能
        UIManager.Instance.CloseAllWindow();
        UIManager.Instance.OpenWindow<UIShop>(EUIName.Shop, win =>
        {
            win.OnCloseOpen = OnCloseShopOpen;
            win.Open(IAPSource);
        });
        Common.PlaySoundEffect("Common:button");
    }
    
    //金币数量发生变化时的响应函
    private void UpdateCoin(int num, Vector3? startPos)
    {
        // Coroutines cannot start on an inactive GameObject, so a hidden item jumps straight to
        // the new value.
        if (!gameObject.activeInHierarchy)
        {
            Label_Coin.text = string.Empty + num;
            return;
        }

        if(Co_AddCoin != null)
        {
            StopCoroutine(Co_AddCoin);
        }

        // Restarting from the label's current text means an interrupted count continues from the
        // partly counted number, not from the old total.
        Co_AddCoin = StartCoroutine(_ShowAddCoin(num, startPos));
    }

	private System.Collections.IEnumerator _ShowAddCoin(int newNum, Vector3? startPos)
	{
        Common.PlaySoundEffect("Common:coins");
		float nowNum = int.Parse(Label_Coin.text);
		float duration = Duratoin_AddCoin;
        float creatCoinInterval = 0;
		yield return new WaitWhile(() =>
		{
			// The lerp factor runs from 0 to 1 as the countdown drains; e.g. from 100 to 200 over
			// 1 s, after 0.25 s the factor is 0.25 and the label shows 125.
			Label_Coin.text = string.Empty + (int)Mathf.Lerp(nowNum, newNum, 1 - duration / Duratoin_AddCoin);

            // Coins fly only for increases that have a start point, at most one per 0.1 s, and
            // stop once less time remains than one coin animation lasts.
            if(startPos != null && newNum > nowNum && creatCoinInterval <= 0 && duration > Obj_CoinAnime.Duration)
            {
                CoinAnimation coin = Instantiate(Obj_CoinAnime, Root_CoinAnime);
                coin.Play(Root_CoinAnime.InverseTransformPoint(startPos.Value), Root_CoinAnime.InverseTransformPoint(Im_Coin.transform.position));
                creatCoinInterval = 0.1f;
            }

			// The countdown subtracts each frame's unscaled time, so it lasts Duratoin_AddCoin
			// seconds at any frame rate.
			duration -= Time.unscaledDeltaTime;
            creatCoinInterval-= Time.unscaledDeltaTime;
			return duration > 0;
		}); 

		// Truncating casts during the lerp can stop short of the target, so the exact total is set
		// here; the finish callback fires once and is then cleared.
		Label_Coin.text = string.Empty + newNum;
        if(OnShowAddCoinOver != null)
        {
            OnShowAddCoinOver();
            OnShowAddCoinOver = null;
        }
	}
}
