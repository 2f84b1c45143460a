/*
 * Checks UI helpers by their visible effects: floating tips and message boxes with their timing, a
 * switch button's state and click sound, the touch layer's click event, particle timing in normal
 * and bullet time, and the FPS counter behind a private GameSetting flag. Objects are created
 * under the UIManager roots so Click can reach them by path.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiEffectsTests : GameTest
{
    [Fact]
    public void TipsAndMessageBoxesShowTheirTextAndClose()
    {
        Boot();
        UIManager.Instance.CreatFloatingTips("Saved!");
        Assert.Contains("UIRoot/RootWindow/FloatingTips/Label \"Saved!\"", Player.Screen());
        Player.Wait(1.05f); // its clip's length
        Assert.DoesNotContain("FloatingTips", Player.Screen());

        // The callback fills in the message text as the window opens.
        UIManager.Instance.OpenWindow<UIMessageBox>(EUIName.MessageBox, box => box.Open("Level cleared"));
        string screen = Player.Screen();
        Assert.Contains("UIRoot/RootWindow/MessageBox/Info \"Level cleared\"", screen);
        Assert.Contains("UIRoot/RootWindow/MessageBox/OK/Label \"OK\"", screen);
        Click("UIRoot/RootWindow/MessageBox/OK");
        Player.Wait(0.02f);
        Assert.DoesNotContain("MessageBox", Player.Screen());

        UIMessageBox.CreatFloat("One");
        Player.Wait(0.8f);
        UIMessageBox.CreatFloat("Two"); // the open box shows the new text, without its button, for its full time again
        screen = Player.Screen();
        // A single Info line means the second float reused the open box instead of stacking a new
        // one.
        Assert.Single(screen.Split('\n'), l => l.Contains("MessageBox/Info"));
        Assert.Contains("UIRoot/RootWindow/MessageBox/Info \"Two\"", screen);
        Assert.DoesNotContain("MessageBox/OK", screen);
        Player.Wait(1.2f);
        // Two seconds have passed since "One" and 1.2 since "Two"; it is still shown and gone 0.4
        // s later, so its time restarted with "Two".
        Assert.Contains("MessageBox/Info \"Two\"", Player.Screen());
        Player.Wait(0.4f);
        Assert.DoesNotContain("MessageBox", Player.Screen());
    }

    [Fact]
    public void UiHelpersDoTheirVisibleThing()
    {
        Boot();
        Transform windows = UIManager.Instance.m_RootWindow;

        // A switch button (ButtonOnOff, with the click sound of ButtonSoundEffect) flips and reports its new state.
        GameObject go = new GameObject("Switch");
        go.transform.SetParent(windows);
        ButtonOnOff onOff = go.AddComponent<ButtonOnOff>();
        onOff.m_Animation = go.AddComponent<Animation>();
        go.AddComponent<Button>().onClick.AddListener(onOff.ButtonEvent_Click);
        go.AddComponent<ButtonSoundEffect>();
        var states = new List<bool>();
        onOff.OnChangeState = states.Add;
        // Starting from On, two clicks report false and then true.
        onOff.SetDefaultState(true);
        Player.Wait(0.02f);
        Printed();
        Click("UIRoot/RootWindow/Switch");
        Click("UIRoot/RootWindow/Switch");
        Assert.Equal(new[] { false, true }, states);
        Assert.True(onOff.IsOn);
        string clickSounds = Printed(); // checked last

        // UGUIEvent hands the touch layer's clicks to code subscribers.
        int touches = 0;
        // The touch layer's click should reach this subscriber exactly once.
        UIManager.Instance.m_EventTrigger.onPointerClick += e => touches++;
        Click("UIRoot/Touch");
        Assert.Equal(1, touches);

        // ParticleTimeScale: an effect runs at the bullet-time pace and lives longer in it.
        ParticleSystem normal = Object.Instantiate(Resources.Load<ParticleSystem>("Particles/blood"));
        Player.Wait(0.5f);
        // At normal pace, the effect's clock tracks real time, and a 1 s effect is destroyed
        // within 1.1 s.
        Assert.InRange(normal.time, 0.45f, 0.55f);
        Player.Wait(0.6f);
        Assert.True(normal == null, "a 1 s effect outlived its second");
        Click("UIRoot/RootWindow/MainMenu/Start");
        // Waits up to 5 s for the level to start and enter bullet time.
        Assert.True(WaitUntil(() => GameManager.Instance.IsBulletTime, 5));
        ParticleSystem slow = Object.Instantiate(Resources.Load<ParticleSystem>("Particles/blood"));
        Player.Wait(0.5f);
        // 0.03 to 0.1 s of effect time in 0.5 s real time means it runs at roughly 6 to 20 percent
        // of normal pace.
        Assert.InRange(slow.time, 0.03f, 0.1f);
        Player.Wait(1);
        // After 1.5 s real time, the slowed effect is still alive.
        Assert.True(slow != null, "the effect ended at normal pace in bullet time");

        Assert.Contains("[sound] button", clickSounds);
    }

    [Fact]
    public void FpsCounterShowsOnlyWithTheFpsTestFlag()
    {
        Boot();
        Assert.DoesNotContain("UIRoot/FPS", Player.Screen());
        // The flag is private, so reflection turns it on; finally turns it off again so later
        // boots start without the counter.
        FieldInfo flag = typeof(GameSetting).GetField("m_Test_FPS", BindingFlags.Instance | BindingFlags.NonPublic);
        try
        {
            flag.SetValue(GameSetting.Instance, true);
            // The check follows a fresh boot made with the flag on.
            Boot();
            Assert.Contains("UIRoot/FPS/Text \"50 FPS\"", Player.Screen()); // 25 frames of 0.02 s in each half second
        }
        finally { flag.SetValue(GameSetting.Instance, false); }
    }
}
