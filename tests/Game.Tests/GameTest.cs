using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine state and empty saved data in a temporary folder, outside the EU unless it
/// says otherwise, and reads what the device and service stand-ins print.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        Environment.SetEnvironmentVariable("GDPR_CONSENT", null);
        // Drops what PlayerPrefs still holds from an earlier test.
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    /// <summary>What was printed since the last call.</summary>
    protected string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    /// <summary>Boots the Launch scene and waits until the first level's windows are open.</summary>
    protected void Boot()
    {
        Player.Boot();
        Player.Wait(3);
    }

    protected static void Click(string path)
    {
        Assert.True(Player.Click(path), "could not click " + path);
    }

    /// <summary>Steps frames until the condition holds; false when it never does within the time.</summary>
    protected static bool WaitUntil(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds; t += 0.02f)
        {
            if (condition()) return true;
            Player.Wait(0.02f);
        }
        return condition();
    }

    protected readonly List<CharacterUnit> targeted = new List<CharacterUnit>();

    /// <summary>In bullet time, the enemy (or hostage too) not shot at yet that the line from the gun through the crosshair meets.</summary>
    private CharacterUnit UnderCrosshair(bool hostages)
    {
        if (!GameManager.Instance.IsBulletTime) return null;
        Vector3 from = PlayerController.Instance.ShootPosition;
        RaycastHit hit;
        if (!Physics.Raycast(from, GameManager.Instance.AimPosition - from, out hit, 100f, 1 << LayerMask.NameToLayer("Character"))) return null;
        for (Transform t = hit.collider.transform; t != null; t = t.parent)
        {
            CharacterUnit unit = t.GetComponent<CharacterUnit>();
            if (unit != null) return targeted.Contains(unit) || !(unit is EnemyUnit || hostages && unit is HostageUnit) ? null : unit;
        }
        return null;
    }

    /// <summary>Starts the stage and shoots each of that many characters when it comes under the crosshair.</summary>
    protected void ShootStage(int characters, bool hostages = false)
    {
        Click("UIRoot/RootWindow/MainMenu/Start");
        for (int i = 0; i < characters; i++)
        {
            Assert.True(WaitUntil(() => UnderCrosshair(hostages) != null, 8), "nobody under the crosshair");
            targeted.Add(UnderCrosshair(hostages));
            Click("UIRoot/RootWindow/GamePlay/Shoot");
        }
    }

    /// <summary>Wins Level1: its first stage's enemy, then the next stage's two, until Game Over shows the win.</summary>
    protected void WinLevel1()
    {
        ShootStage(1);
        Assert.True(WaitUntil(() => Player.Screen().Contains("MainMenu/Start"), 10), "the next stage's menu did not open");
        ShootStage(2);
        Assert.True(WaitUntil(() => Player.Screen().Contains("GameOver/Win/Next"), 10), "no Game Over win");
    }
}
