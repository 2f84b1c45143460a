using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void ShootingEveryEnemyWinsTheLevelWithItsStars()
    {
        Boot();
        ShootStage(1);
        Assert.True(WaitUntil(() => Player.Screen().Contains("MainMenu/Start"), 10), "the next stage's menu did not open");
        Assert.Equal(1, GameManager.Instance.NowLevelIndex);
        ShootStage(2);
        Assert.True(WaitUntil(() => Player.Screen().Contains("GameOver/Win/Next"), 10), "no Game Over win");

        string screen = Player.Screen();
        Assert.Contains("Win/Stars/Star3", screen);
        Assert.True(targeted.TrueForAll(enemy => enemy.IsDead));
        Assert.True(PlayerController.Instance.GetComponent<CharacterUnit>().enabled);
        Assert.Equal(1, GameData.GetLevelIndex());
        Assert.Equal(1, GameData.GetLevelLastPlay());
        Assert.Equal(1, LevelDataManager.Instance.GetFirstClearTimes(0));
        string printed = Printed();
        Assert.Contains("[track] episodeEnd", printed);
        Assert.Contains("[sound] win", printed);
    }
}
