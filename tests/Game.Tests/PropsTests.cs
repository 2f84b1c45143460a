using System.Linq;
using UnityEngine;
using Xunit;

public class PropsTests : GameTest
{
    private const string Stage = "GameManager/Stage1/";

    /// <summary>Waits in bullet time until the line from the gun through the crosshair first meets the named prop, then shoots.</summary>
    private void ShootAt(string prop)
    {
        Transform target = GameManager.Instance.GetLevelObjTransform(prop);
        Assert.True(WaitUntil(() =>
        {
            if (!GameManager.Instance.IsBulletTime) return false;
            Vector3 from = PlayerController.Instance.ShootPosition;
            RaycastHit hit;
            return Physics.Raycast(from, GameManager.Instance.AimPosition - from, out hit, 100f, ~0) && hit.collider.transform == target;
        }, 12), "the crosshair never crossed " + prop);
        Click("UIRoot/RootWindow/GamePlay/Shoot");
    }

    private static string Line(string world, string path) => world.Split('\n').FirstOrDefault(l => l.StartsWith(path + " ")) ?? "";

    [Fact]
    public void PropsSetEachOtherOffThrowCharactersShatterAndCutTheRope()
    {
        Boot();
        GameManager.SetConfigToLoadScene(LevelSetting.Instance.levels[1]);
        Player.Wait(1);
        // A caller drops the weight on the enemy below: the joint lets go at the next physics step.
        GameManager.Instance.GetLevelObjTransform("RopeWeight/Rope").GetComponent<RopeUnit>().BreakJoint();
        Player.Wait(1);
        string world = Player.World();
        Assert.EndsWith(" dead", Line(world, Stage + "Enemy3"));
        Assert.DoesNotContain(" dead", Line(world, Stage + "Enemy1"));
        Assert.DoesNotContain("(2.0, 2.4, 8.0)", Line(world, Stage + "RopeWeight/Mass"));
        Printed();

        Click("UIRoot/RootWindow/MainMenu/Start");
        ShootAt("Bomb1");
        ShootAt("ElectricBox");
        ShootAt("RopeWeight/Rope");
        ShootAt("Glass");
        Assert.True(WaitUntil(() => Player.Screen().Contains("GameOver/Win"), 20), "no win:\n" + Player.World());

        world = Player.World();
        string printed = Printed();
        // The chain: every bomb went off and threw the enemy behind the last one; the electric box threw its neighbour.
        Assert.All(new[] { "Bomb1", "Bomb2", "Bomb3" }, b => Assert.False(GameManager.Instance.GetLevelObjTransform(b).GetComponent<BombUnit>().enabled, b));
        Assert.EndsWith(" dead", Line(world, Stage + "Enemy1"));
        Assert.EndsWith(" dead", Line(world, Stage + "Enemy2"));
        Assert.Contains("[sound] metal", printed);
        // The rope: cut into two hulls, the original hidden, a wood sound.
        Assert.Contains(Stage + "RopeWeight/Rope_upper", world);
        Assert.Contains(Stage + "RopeWeight/Mass/Rope_lower", world);
        Assert.DoesNotContain(Stage + "RopeWeight/Rope ", world);
        Assert.Contains("[sound] wood", printed);
        // The glass: the whole pane gone, its three pieces loose in the scene.
        Assert.DoesNotContain(Stage + "Glass", world);
        Assert.Equal(new[] { "Piece1", "Piece2", "Piece3" }, world.Split('\n').Where(l => l.StartsWith("Piece")).Select(l => l.Split(' ')[0]));
        Assert.Contains("[sound] glass", printed);
    }
}
