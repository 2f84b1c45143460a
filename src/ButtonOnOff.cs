/*
 * Drives a two-state toggle by playing one of two named Animation clips. SetDefaultState sets the
 * starting state without notifying anyone. ButtonEvent_Click flips the state, animates it and
 * reports it through OnChangeState. Reset fills the references from children named on and off.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ButtonOnOff : MonoBehaviour
{

    private const string KEY_ON = "UIButton_OnOff_On";
    private const string KEY_OFF = "UIButton_OnOff_Off";
    public Animation m_Animation;

    public Text Label_On;
    public Text Label_Off;
    public Image Im_On;
    public Action<bool> OnChangeState;

    public bool IsOn { get; private set; }

    public void SetDefaultState(bool on)
    {
        IsOn = on;
        // Plays the opposite transition, samples it once and stops, so the object is posed at that
        // clip's first frame without animating.
        m_Animation.Play(IsOn ? KEY_OFF : KEY_ON);
        m_Animation.Sample();
        m_Animation.Stop();
    }

    public void ButtonEvent_Click()
    {
        IsOn = !IsOn;
        m_Animation.Play(IsOn ? KEY_ON : KEY_OFF);
        if (OnChangeState != null)
            OnChangeState(IsOn);
    }

    private void Reset()
    {
        m_Animation = gameObject.GetComponent<Animation>();
        Transform goOn = transform.Find("on");
        if (goOn != null)
        {
            Im_On = goOn.GetComponent<Image>();
            Label_On = goOn.GetComponentInChildren<Text>();
        }
        Transform goOff = transform.Find("off");
        if (goOff != null)
        {
            Label_Off = goOff.GetComponentInChildren<Text>();
        }
    }
}
