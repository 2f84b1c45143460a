/*
 * Message window with two modes. Open sets the text for a box the user dismisses with a button.
 * OpenFloat turns the same window into a centered tip, without mask or button, that fades out by
 * itself. CreatFloat reuses an open box or opens one first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMessageBox : UIWindowBase
{
    //==========绑定物体==========
    public Image Im_mask;
    public Button Btn_Sure;
    public Text Text_Info;
    public Text Text_Btn;

    //==========内部数据变量==========
    Coroutine Co_FloatClose;
    //==========函数事件集==========

    public void Open(string infoTxt, string btnTxt = "")
    {
        // Only the empty string gets the localized default; null is kept as passed.
        if (btnTxt == string.Empty)
        {
            btnTxt = LocalizationSetting.Instance.GetString("1016");
        }
        Text_Info.text = infoTxt;
        Text_Btn.text = btnTxt;
    }

    public void OpenFloat(string infoTxt)
    {
        Text_Info.text = infoTxt;
        Text_Info.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        Im_mask.gameObject.SetActive(false);
        Btn_Sure.gameObject.SetActive(false);
        m_CanvasGroup.alpha = 1;
        // Restarting the coroutine lets a new tip restart the one-second hold instead of being
        // closed early by the old fade.
        if (Co_FloatClose != null)
        {
            StopCoroutine(Co_FloatClose);
        }
        Co_FloatClose = StartCoroutine(FloatClose());
    }

    public static void CreatFloat(string infoTxt)
    {
        UIMessageBox win = UIManager.Instance.GetOpenWindow<UIMessageBox>(EUIName.MessageBox);
        if (win == null)
        {
            UIManager.Instance.OpenWindow<UIMessageBox>(EUIName.MessageBox, (winfloat) => {
                winfloat.OpenFloat(infoTxt);
            });
        }
        else
        {
            win.OpenFloat(infoTxt);
        }

    }
    #region buttonEvent

    public override void Close()
    {
        base.Close();
    }

    public void ButtonEvent_OK()
    {
        Close();
    }

    #endregion buttonEvent

    #region private


    IEnumerator FloatClose()
    {
        // Both the hold and the fade use scaled time, so neither advances while Time.timeScale is
        // 0.
        yield return new WaitForSeconds(1f);
        float duration = 0.5f;
        yield return new WaitWhile(()=> {
            // Alpha falls from 1 to 0 over half a second; with 0.25 s left it is 0.5.
            m_CanvasGroup.alpha = duration / 0.5f;
            duration -= Time.deltaTime;
            return duration > 0;
        });
        Close();
    }
    #endregion
}
