/*
 * Boot-time tests: startup logging, the A/B defaults and the first login day, the preloading
 * screen leading to the saved level with its HUD, the network warning past index four while
 * offline, and the notification calls when focus is lost and regained. Saved data and environment
 * variables are set before Player.Boot so that startup reads them.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartLoadsTheSavedLevelThroughPreloadingWithHudAndMenu()
    {
        // Level indices start at zero, so a saved index of 1 should load scene Level2.
        GameData.SetLevelIndex(1);
        Player.Boot();
        string started = Printed();
        Assert.Contains("[sdk] start com.selsalia.bullettimes", started);
        Assert.Contains("[track] app_start", started);
        Assert.Contains("[consent] query NOT_IN_EEA", started);
        Assert.Equal("1000", GameData.Version_ABTest);
        Assert.Equal(GameData.GameModeType.Mode_Default, GameData.ABGameType);
        Assert.Equal(1, GameData.GetLoginDays());
        // Preloading is the first thing on screen, before the level has loaded.
        Assert.StartsWith("UIRoot/RootWindow/Preloading/Label", Player.Screen());

        // Three seconds is enough for preloading to finish and Level2 to become active.
        Player.Wait(3);
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.Equal(1, GameData.GetLevelLastPlay());
        string screen = Player.Screen();
        Assert.Contains("GamePlay/Stages/Now/Label \"2\"", screen);
        Assert.Contains("GamePlay/Stages/Next/Label \"1\"", screen);
        Assert.Contains("GamePlay/Shoot [button]", screen);
        Assert.Contains("MainMenu/Start [button]", screen);
        Assert.DoesNotContain("Preloading", screen);
        Assert.DoesNotContain("GDPR", screen);
        // The HUD shows six bullets and a single stage marker, which is the current stage.
        Assert.Equal(6, UIGamePlay.Instance.Root_Bullet.GetComponentsInChildren<GamePlayBullet>().Length);
        GamePlayLevel[] stages = UIGamePlay.Instance.Root_Level.GetComponentsInChildren<GamePlayLevel>();
        Assert.Single(stages);
        Assert.True(stages[0].IsCurrent);
    }

    [Fact]
    public void OfflinePastLevelIndexFourShowsTheNetWarningUntilOnlineAgain()
    {
        // Index 5 is past four; the network is cut only after boot, and the warning shows once the
        // level has loaded.
        GameData.SetLevelIndex(5);
        Player.Boot();
        Player.Network(false);
        Player.Wait(3);
        Assert.Contains("NetWarning/Info", Player.Screen());
        Assert.Contains("MainMenu/Start", Player.Screen());

        Player.Network(true);
        Player.Wait(0.1f);
        Assert.DoesNotContain("NetWarning", Player.Screen());
    }

    [Fact]
    public void GoingToTheBackgroundSchedulesTheThreeNotificationsAndComingBackClearsThem()
    {
        // Setting this consent status before boot makes the GDPR page appear.
        Environment.SetEnvironmentVariable("GDPR_CONSENT", "NO_USER_CONSENT");
        Boot();
        Assert.Contains("GDPR/Page0/Accept", Player.Screen());
        Printed();

        Player.Focus(false);
        string away = Printed();
        string added = string.Format("[notify] add \"{0}\" | \"{1}\" | \"{2}\"", MessageTemplate.Tem("notify:nextday").Text,
            MessageTemplate.Tem("notify:thirdday").Text, MessageTemplate.Tem("notify:fourthday").Text);
        int cleared = away.IndexOf("[notify] clear all");
        // The old notifications must be cleared before the three new ones are added; the captured
        // output serves as the failure message.
        Assert.True(cleared >= 0 && cleared < away.IndexOf(added), away);
        Assert.Contains("[track] gdpr 4", away);

        Player.Focus(true);
        // Coming back to the foreground only clears the notifications.
        Assert.Equal("[notify] clear all", Printed().Trim());
    }
}
