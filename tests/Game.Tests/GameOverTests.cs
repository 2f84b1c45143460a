/*
 * Plays Level1 to a loss or a win and checks what Game Over does: how the player or a hostage
 * dies, what Rate, Share, Replay and Next do, and when the interstitial ad may show. LoseLevel and
 * Replay form a loop of starting, losing, waiting for the window and going back to the menu. The
 * interstitial test repeats this loop under changing cooldown, network and no-ads conditions.
 * Printed() is read at fixed points, so each assertion sees only the output since the previous
 * read.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameOverTests : GameTest
{
    private const string Root = "UIRoot/RootWindow/";

    private static bool Shows(string text) => Player.Screen().Contains(text);

    /// <summary>Starts the level, shoots nobody and waits for Game Over; what was printed once its window is shown.</summary>
    private string LoseLevel()
    {
        Click(Root + "MainMenu/Start");
        // With nobody shot, the level runs on until the player loses. 16 seconds bounds the wait
        // for the Lose window.
        Assert.True(WaitUntil(() => Shows("GameOver/Lose/Replay"), 16), "no Game Over");
        Player.Wait(1.1f);
        return Printed();
    }

    private static void Replay()
    {
        Click(Root + "GameOver/Lose/Replay");
        Assert.True(WaitUntil(() => Shows("MainMenu/Start") && !Shows("GameOver"), 5), "no menu after Replay");
    }

    [Fact]
    public void AnEnemyLeftAliveShootsThePlayerAndTheLevelIsLost()
    {
        Boot();
        Click(Root + "MainMenu/Start");
        // Waits for bullet time to start and then to end with no shot fired. The enemy left alive
        // then fires.
        Assert.True(WaitUntil(() => GameManager.Instance.IsBulletTime, 5));
        Assert.True(WaitUntil(() => !GameManager.Instance.IsBulletTime, 10));
        Printed();
        Assert.True(WaitUntil(() => Shows("GameOver/Lose/Replay"), 6));
        string printed = Printed();
        Assert.Contains("[sound] enemy_gun", printed);
        Assert.Contains("[sound] fail", printed);
        Assert.Matches(@"(?m)^Player \(.*\) dead$", Player.World());
        Assert.DoesNotContain("GameOver/Win", Player.Screen());
    }

    [Fact]
    public void AShotHostageLosesTheLevelAndAnEmptyGunOnlyClicks()
    {
        Boot();
        // Shoots two characters with hostages allowed, and the test requires one of them to be a
        // hostage.
        ShootStage(2, true);
        Assert.Contains(targeted, c => c is HostageUnit);
        // Fires the rest of the magazine after the two shots already used, so the next press finds
        // the gun empty.
        for (int i = 2; i < GameManager.CurrentLevel.BulletTotal; i++)
        {
            Player.Wait(0.1f);
            Click(Root + "GamePlay/Shoot");
        }
        Printed();
        Click(Root + "GamePlay/Shoot");
        Assert.Equal("[sound] none", Printed().Trim());

        Assert.True(WaitUntil(() => Shows("GameOver/Lose/Replay"), 15));
        Assert.DoesNotContain("[sound] enemy_gun", Printed());
        Assert.Matches(@"(?m)^GameManager/Stage1/Hostage \(.*\) dead$", Player.World());
        // The hostage's death ends the level without the player being shot.
        Assert.DoesNotMatch(@"(?m)^Player \(.*\) dead$", Player.World());
    }

    [Fact]
    public void GameOverReplayRateAndShare()
    {
        Boot();
        string printed = LoseLevel();
        Assert.DoesNotContain("[ads]", printed);
        Assert.DoesNotContain("[track] ads", printed);

        Click(Root + "GameOver/Rate");
        Assert.Contains("[url] market://details?id=com.selsalia.bullettimes", Printed());
        Click(Root + "GameOver/Share");
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "_ShareIcon.png")));
        Click(Root + "GameOver/Lose/Replay");
        Player.Wait(0.1f);
        // Replay passes through the preloading window and reloads Level1.
        Assert.Contains("Preloading/Label", Player.Screen());
        Assert.True(WaitUntil(() => Shows("MainMenu/Start") && !Shows("GameOver") && !Shows("Preloading"), 5));
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void NextAfterAWinLoadsTheNextLevelThroughPreloading()
    {
        Boot();
        WinLevel1();

        Click(Root + "GameOver/Win/Next");
        Player.Wait(0.1f);
        Assert.Contains("Preloading/Label", Player.Screen());
        Assert.True(WaitUntil(() => Shows("MainMenu/Start") && !Shows("GameOver"), 5));
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.Contains("GamePlay/Stages/Now/Label \"2\"", Player.Screen());
    }

    [Fact]
    public void TheInterstitialAfterGameOverKeepsItsCooldownNetworkAndNoAdsRules()
    {
        AdsManager.Time_Last_InsertAds = 0; // static: a stamp from an earlier test's session would count as a cooldown here
        // Saved progress at index 2 is set before Boot. At the default progress,
        // GameOverReplayRateAndShare sees no ad lines at Game Over.
        GameData.SetLevelIndex(2);
        Boot();
        Player.Wait(8); // the cooldown also counts from the start of the session

        string printed = LoseLevel();
        Assert.Contains("[ads] interstitial show", printed);
        Assert.Contains("[track] ads interstitial action=1 position=2 failed=None", printed);
        Assert.Contains("[track] ads interstitial action=2 position=2 failed=None", printed);

        // A second loss right after the first falls inside the cooldown.
        Replay();
        printed = LoseLevel();
        Assert.DoesNotContain("[ads] interstitial show", printed);
        Assert.Contains("[track] ads interstitial action=3 position=2 failed=Cooldown", printed);

        // Waiting 20 seconds lets the cooldown pass, which leaves the missing network as the only
        // refusal.
        Player.Wait(20);
        Player.Network(false);
        Replay();
        printed = LoseLevel();
        Assert.DoesNotContain("[ads] interstitial show", printed);
        Assert.Contains("[track] ads interstitial action=3 position=2 failed=NetworkNotReachable", printed);

        Player.Network(true);
        // Once no-ads is set, nothing is shown or tracked, not even a refusal.
        GameData.SetNoAds(true);
        Replay();
        printed = LoseLevel();
        Assert.DoesNotContain("[ads]", printed);
        Assert.DoesNotContain("[track] ads", printed);
    }
}
