using System;
using System.IO;
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
    [Fact]
    public void SavedValuesSurviveARestartAndObeyTheirRules()
    {
        Boot();
        Assert.Equal(1, GameData.GetLoginDays()); // the first launch counts a login day, reward not taken yet
        Assert.False(GameData.GetLoginAwardGet());
        Assert.Equal("1000", GameData.Version_ABTest); // the launch switches the A/B test off: default group

        int heard = -1;
        Action<int, Vector3?> listener = (total, from) => heard = total;
        GameData.OnCoinUpdate += listener;
        try
        {
            GameData.SetCoin(100, null);
            GameData.SetCoin(-30, null);
        }
        finally { GameData.OnCoinUpdate -= listener; }
        Assert.Equal(70, heard); // listeners get the new total

        ShopManager.OnBuyAds();
        GameData.SetVibrate(false);
        GameData.SetLoginAwardGet(true);
        GameData.SetLoginAwardIndex();
        GameData.AddTotalPlayTimes();
        GameData.SetLevelIndex(1);
        GameData.SetLevelIndex(0); // progress only moves forward
        GameData.SetLevelLastPlay(1);
        LevelDataManager.Instance.AddPlayTimes(1);
        LevelDataManager.Instance.SetLevelClear(1);
        GameData.SetOwnKey(5); // capped at 3
        SkinManager.Instance.AddSkin(ESkinLimitType.Own, "Gift_1", 0, ESkinUnlockTypeMT.NoAdsGift, 0);
        SkinManager.Instance.AddSkin(ESkinLimitType.Own, "Gift_1", 0, ESkinUnlockTypeMT.NoAdsGift, 0);
        GameData.SetSkinUse("Gift_1");
        GameData.SetThemeUse("Night");
        GameData.SetTurntablePlayed();
        GameData.SetGDPR_EUUser(1);
        GameData.SetGDPR_Verify(true);

        Boot(); // the next launch, the same day
        Assert.Equal(70, GameData.GetCoin());
        Assert.True(GameData.GetNoAds());
        Assert.False(GameData.GetVibrate());
        Assert.Equal(1, GameData.GetLoginDays());
        Assert.True(GameData.GetLoginAwardGet());
        Assert.Equal(1, GameData.GetLoginAwardIndex());
        Assert.Equal(1, GameData.GetTotalPlayTimes());
        Assert.Equal(1, GameData.GetLevelIndex());
        Assert.Equal(1, GameData.GetLevelLastPlay());
        Assert.Equal(1, LevelDataManager.Instance.GetTotalTimes(1));
        Assert.Equal(1, LevelDataManager.Instance.GetFirstClearTimes(1));
        Assert.Equal(-1, LevelDataManager.Instance.GetFirstClearTimes(0));
        Assert.Equal(3, GameData.GetOwnKey());
        Assert.Equal(1, GameData.GetDataVersion()); // one skin write: a skin already owned is not added twice
        Assert.Single(JsonUtility.FromJson<PlayerSkinData>(GameData.GetSkinOwn()).List_Data);
        Assert.Equal("Gift_1", GameData.GetSkinUse());
        Assert.Equal("Night", GameData.GetThemeUse());
        Assert.True(GameData.GetTurntablePlayed());
        Assert.True(GameData.GetGDPR_EUUser() && GameData.GetGDPR_Verify() && GameData.GetGDPR_ADS() && GameData.GetGDPR_Analytics());
        // The saved values drive the launch: Level2 opens with the menu (consent already given), no vibration.
        Assert.Contains("GamePlay/Stages/Now/Label \"2\"", Player.Screen());
        Assert.Contains("MainMenu/Start", Player.Screen());
        Printed();
        TUtility.Vibrate(3);
        Assert.DoesNotContain("[vibrate]", Printed());

        // With the A/B test on, a new device's group comes from the last six hex digits of its id: 0x00000b % 4 = 3.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "device_uid.txt"), "feedfacecafe00000b");
        GameData.SetUserABTest(true);
        GameData.InitABType();
        Assert.Equal(GameData.GameModeType.Mode_Ads10, GameData.ABGameType);
        Assert.Equal("1003", GameData.Version_ABTest);
    }
}
