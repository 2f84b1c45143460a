/*
 * Tests for the settings window, driven through the GameTest helpers: Boot starts the game, Click
 * presses an object by its hierarchy path, Player.Wait advances time, Player.Screen lists what is
 * on screen, and Printed returns logged output such as sounds and tracking. The first test turns
 * the three switches off, then checks that they are stored, shown as Off when the window reopens,
 * obeyed during play, and still in force after a reboot. The second test covers restore, privacy
 * outside the EEA, the GM A/B-mode cycle and the GM level jump.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SettingsTests : GameTest
{
    private const string Set = "UIRoot/RootWindow/Setting/";

    private static void OpenSettings()
    {
        Click("UIRoot/RootWindow/MainMenu/Setting");
        Player.Wait(0.02f);
        // The main menu must be gone after the click, so the settings window has replaced it.
        Assert.DoesNotContain("MainMenu/", Player.Screen());
    }

    [Fact]
    public void SwitchesAreStoredShownAgainAndObeyed()
    {
        Boot();
        OpenSettings();
        string screen = Player.Screen();
        foreach (string name in new[] { "Sound", "Music", "Vibration" })
        {
            Assert.Contains("Setting/" + name + "/On [button]", screen);
            Assert.DoesNotContain("Setting/" + name + "/Off", screen);
        }
        // Drains the startup output, so the next check sees only what the click printed.
        Printed();
        Click(Set + "Vibration/On");
        // The sound is still on when Vibration is clicked, so exactly one button sound is printed.
        Assert.Equal("[sound] button", Printed().Trim());
        Click(Set + "Sound/On");
        Click(Set + "Music/On");
        // After Sound is turned off, the Music click plays no sound, so no output is checked here.
        Assert.False(GameData.GetVibrate());
        Assert.True(WJSound2D.MuteSoundEffect);
        Assert.True(WJSound2D.MuteBackground);

        Click(Set + "Close");
        Player.Wait(0.02f);
        Assert.Contains("MainMenu/Start [button]", Player.Screen());
        Assert.DoesNotContain("Setting/", Player.Screen());
        OpenSettings();
        screen = Player.Screen();
        foreach (string name in new[] { "Sound", "Music", "Vibration" })
        {
            Assert.Contains("Setting/" + name + "/Off [button]", screen);
            Assert.DoesNotContain("Setting/" + name + "/On", screen);
        }
        Click(Set + "Close");
        Player.Wait(0.02f);
        // Sound is muted, so neither the Close click nor the reopened window printed anything.
        Assert.Equal("", Printed());

        Click("UIRoot/RootWindow/MainMenu/Start");
        Player.Wait(1);
        string played = Printed();
        Assert.Contains("[track] levelStart", played);
        Assert.DoesNotContain("[sound]", played);
        Assert.DoesNotContain("[vibrate]", played);
        // A fresh boot plays no music, because the music mute was stored.
        Boot();
        Assert.DoesNotContain("[music]", Printed());

        OpenSettings();
        Click(Set + "Sound/Off");
        // Clicking Sound/Off turns sound back on, so this click is heard again.
        Assert.Equal("[sound] button", Printed().Trim());
        Assert.Contains("Setting/Sound/On [button]", Player.Screen());
    }

    [Fact]
    public void RestoreFindsNothingPrivacyIsEuOnlyAndTheGmToolsCycleAndJump()
    {
        Boot();
        OpenSettings();
        Printed();
        Click(Set + "Restore");
        Player.Wait(0.1f);
        Assert.Contains("[iap] restore: nothing to restore", Printed());
        // An empty restore only logs, with no floating tip.
        Assert.DoesNotContain("FloatingTips", Player.Screen());

        Click(Set + "Privacy");
        Player.Wait(0.02f);
        // Outside the EEA, Privacy opens no GDPR page and the settings window stays open.
        Assert.DoesNotContain("GDPR", Player.Screen());
        Assert.Contains("Setting/Close", Player.Screen());
        Click(Set + "PrivacyPolicy");
        Assert.Contains("[url] https://example.com/privacy", Printed());

        Click(Set + "GMABTest");
        Assert.Contains("Setting/GMABTest/Label \"1001-Mode_Ads20\"", Player.Screen());
        // One click moved from 1000 to 1001, and four more return to 1000, so the cycle has five
        // modes.
        for (int i = 0; i < 4; i++) Click(Set + "GMABTest");
        Assert.Contains("Setting/GMABTest/Label \"1000-Mode_Default\"", Player.Screen());

        Assert.DoesNotContain("GMLevelInput", Player.Screen());
        // The level input box never appears, so the handler is called directly; input "2" leads to
        // index 1 and scene Level2.
        UIManager.Instance.GetOpenWindow<UISetting>(EUIName.Setting).OnEndInputLevel("2");
        Player.Wait(3);
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.Equal(1, GameData.GetLevelIndex());
        Assert.Contains("GamePlay/Stages/Now/Label \"2\"", Player.Screen());
        Assert.Contains("MainMenu/Start [button]", Player.Screen());
    }
}
