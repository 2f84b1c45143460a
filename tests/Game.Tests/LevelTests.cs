/*
 * Wins Level1 through GameTest.WinLevel1 and checks the result: three stars, every shot enemy dead
 * while the player lives, the saved progress and clear count, and the printed episode end and win
 * sound.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void ShootingEveryEnemyWinsTheLevelWithItsStars()
    {
        Boot();
        WinLevel1();

        Assert.Equal(1, GameManager.Instance.NowLevelIndex);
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
