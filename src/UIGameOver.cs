/*
 * Game-over window. It plays a win or fail sound, shows the matching panel and, on a win, lights
 * one to three stars based on the bullets used. After the window's clip length it shows an ad of
 * the win or lose kind. The buttons go to preloading, open the store page or share, each with a
 * sound and some with a vibration.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIGameOver : UIWindowBase
{
    public GameObject Root_Win;
    public GameObject Root_Lose;
    public Image[] Im_Star;
    public Button Btn_WinNext;
    public Button Btn_LoseNext;

    public void Open(bool win)
    {
        Common.PlaySoundEffect(win ? "Common:win" : "Common:fail");
        Root_Win.SetActive(win);
        Root_Lose.SetActive(!win);

        if (win)
        {
            // Starts at 3 and loses a star for each threshold the bullet count exceeds, stopping
            // at the first one it does not. With thresholds {5, 8} and 6 bullets used, 6 > 5 drops
            // the count to 2, and 6 <= 8 stops the loop, giving 2 stars.
            int star = 3;
            for (int i = 0; i < GameManager.CurrentLevel.Star.Length; i++)
            {
                if (GameManager.Instance.UseBulletTotal <= GameManager.CurrentLevel.Star[i])
                    break;
                star--;
            }
            // Only the first star images are shown, so Im_Star is expected in display order.
            for (int i = 0; i < Im_Star.Length; i++)
            {
                Im_Star[i].gameObject.SetActive(i < star);
            }
        }
        StartCoroutine(ShowAds(win));
    }

    IEnumerator ShowAds(bool win)
    {
        // Waits for the window's own clip, so the ad comes after the opening animation.
        yield return new WaitForSeconds(GetComponent<Animation>().clip.length);
        AdsManager.ShowInsertAds(win ? AdsManager.EInserType.GameOver_Win : AdsManager.EInserType.GameOver_Lose);
    }

    public override void Close()
    {
        base.Close();
    }

    public void ButtonEvent_Next()
    {
        UIManager.Instance.OpenWindow<UIPreloading>(EUIName.Preloading);
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    public void ButtonEvent_Replay()
    {
        UIManager.Instance.OpenWindow<UIPreloading>(EUIName.Preloading);
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    public void ButtonEvent_Rate()
    {
        Common.PlaySoundEffect("Common:button");
        Application.OpenURL("market://details?id=com.selsalia.bullettimes");
    }


    public void ButtonEvent_Share()
    {
        TUtility.Vibrate(1);
        Common.PlaySoundEffect("Common:button");
        UIManager.GameShare();
    }

    public void ButtonEvent_Rank()
    {
        Common.PlaySoundEffect("Common:button");
    }
}
