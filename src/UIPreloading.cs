/*
 * Loading screen that picks the level config to load, hands it to GameManager, and animates a dot
 * label until it is closed. Close fades the group and the child particle material before the real
 * close in close().
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPreloading : UIWindowBase
{
    public CanvasGroup m_Group;

    public Text Label_Txt;

    public float m_Duration = 0.1f;

    public int m_PointMaxNum = 3;

    public float m_CloseDutation = 2f;

    AsyncOperation m_Opatation;

    private void Start()
    {
        LevelConfig nowConfig = null;

        // An index past the last level replays the last played level; otherwise that level is
        // recorded as last played.
        if (GameData.GetLevelIndex() < LevelSetting.Instance.levels.Length)
        {
            nowConfig = LevelSetting.Instance.GetLevelByIndex(GameData.GetLevelIndex());

            GameData.SetLevelLastPlay(nowConfig.Index);
        }
        else
        {
            nowConfig = LevelSetting.Instance.GetLevelByIndex(GameData.GetLevelLastPlay());
        }

        GameManager.SetConfigToLoadScene(nowConfig);

        StartCoroutine(PreLoad());

    }

    public override void Close()
    {
        StartCoroutine(CloseAlpha());
    }

    IEnumerator PreLoad()
    {
        int count = 1;
        float duration = m_Duration;

        // The predicate always returns true, so the dots cycle until the object stops; unscaled
        // time keeps them moving while Time.timeScale is 0.
        yield return new WaitWhile(()=> {
            duration -= Time.unscaledDeltaTime;
            if (duration <= 0)
            {
                // PadRight on "." gives count dots: 1, 2 and so on up to m_PointMaxNum, then back
                // to 1.
                Label_Txt.text = ".".PadRight(count,'.');
                count++;
                if (count > m_PointMaxNum)
                {
                    count = 1;
                }
                duration = m_Duration;
            }
            return true;
        });
    }

    IEnumerator CloseAlpha()
    {
        yield return new WaitForEndOfFrame();

        ParticleSystemRenderer p = transform.GetComponentInChildren<ParticleSystemRenderer>();

        float duration = m_CloseDutation;

        yield return new WaitWhile(()=> {
            duration -= Time.unscaledDeltaTime;
            // Lerp clamps t, so with the default 2 s the group stays opaque for the first second,
            // then fades to 0 over the next.
            m_Group.alpha = Mathf.Lerp(1, 0, 1 - duration);

            Color color = p.material.GetColor("_Color");
            color.a = m_Group.alpha;
            p.material.SetColor("_Color", color);

            return duration > 0;
        });

        close();
    }

    private void close()
    {
        base.Close();
    }
}
