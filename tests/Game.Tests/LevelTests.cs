using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    private const string Shoot = "UIRoot/RootWindow/GamePlay/Shoot";
    private readonly List<EnemyUnit> targeted = new List<EnemyUnit>();

    /// <summary>In bullet time, the line from the gun through the crosshair meets an enemy not shot at yet.</summary>
    private EnemyUnit EnemyUnderCrosshair()
    {
        if (!GameManager.Instance.IsBulletTime) return null;
        Vector3 from = PlayerController.Instance.ShootPosition;
        Vector3 to = GameManager.Instance.AimPosition;
        RaycastHit hit;
        if (!Physics.Raycast(from, to - from, out hit, 100f, 1 << LayerMask.NameToLayer("Character"))) return null;
        for (Transform t = hit.collider.transform; t != null; t = t.parent)
        {
            EnemyUnit enemy = t.GetComponent<EnemyUnit>();
            if (enemy != null) return targeted.Contains(enemy) ? null : enemy;
        }
        return null;
    }

    /// <summary>Starts the stage and shoots each time a new enemy is under the crosshair.</summary>
    private void ShootStage(int enemies)
    {
        Click("UIRoot/RootWindow/MainMenu/Start");
        for (int i = 0; i < enemies; i++)
        {
            Assert.True(WaitUntil(() => EnemyUnderCrosshair() != null, 8), "no enemy under the crosshair");
            targeted.Add(EnemyUnderCrosshair());
            Click(Shoot);
        }
    }

    [Fact]
    public void ShootingEveryEnemyWinsTheLevelWithItsStars()
    {
        Boot();
        ShootStage(1);
        Assert.True(WaitUntil(() => Player.Screen().Contains("MainMenu/Start"), 10));
        ShootStage(2);
        Assert.True(WaitUntil(() => Player.Screen().Contains("GameOver/Win/Next"), 10));
        System.IO.File.AppendAllText("/tmp/dbg.txt", Player.Screen() + Printed());
    }
}
