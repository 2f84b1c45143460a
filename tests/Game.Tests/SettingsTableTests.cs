using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SettingsTableTests : GameTest
{
    [Fact]
    public void TablesAnswerTheGamesLookups()
    {
        Boot();
        // Levels: an index past the list wraps to the first level.
        Assert.Equal("Level2", LevelSetting.Instance.GetLevelByIndex(1).SceneName);
        Assert.Equal("Level1", LevelSetting.Instance.GetLevelByIndex(LevelSetting.Instance.levels.Length).SceneName);
        // Skins and themes: the saved choice (the default) is found; an unknown key is not.
        SkinSetting skins = SkinSetting.Instance;
        Assert.Same(skins.DefaultSkin, skins.GetSkinData(GameData.GetSkinUse()));
        Assert.Null(skins.GetSkinData("Gift_1"));
        Assert.Equal(new[] { "Default" }, skins.Skins.Select(s => s.Key));
        Assert.Equal(0, skins.GetSkinIndex("Default"));
        Assert.Same(ThemeSetting.Instance.DefaultTheme, ThemeSetting.Instance.GetConfig(GameData.GetThemeUse()));
        Assert.Null(ThemeSetting.Instance.GetConfig("Night"));
        // MinMaxInt includes both ends.
        var range = new MinMaxInt { Min = 1, Max = 3 };
        Assert.Equal(new[] { 1, 2, 3 }, Enumerable.Range(0, 200).Select(_ => range.GetRandom()).Distinct().OrderBy(x => x));
        // Sound and store tables: whole-segment keys.
        Assert.Equal("gun", SoundTemplate.Tem("Common", "gun").Name);
        Assert.Null(SoundTemplate.Tem("Common:gunx"));
        Assert.Contains(SoundTemplate.Tem("Common:enemy1"), SoundTemplate.Lis("Common"));
        Assert.Empty(SoundTemplate.Lis("Common:enemy")); // no partial segment
        Assert.Equal("st20190929rdnoads", StoreTemplate.Tem("NoAds").IapId);
        Assert.Single(StoreTemplate.Lis("NoAds"));
        // Time formats.
        Assert.Equal("62:05", TUtility.GetTimeLED_Min(3725));
        Assert.Equal("01:02:05", TUtility.GetTimeLED_Hour(3725));
        Assert.Equal("1d 01:01:01", TUtility.GetTimeLED_Day(90061));
        Assert.Equal("0d 00:00:00", TUtility.GetTimeLED_Day(-5));
        Assert.Equal("1d", TUtility.GetTimeLED_DayToHour(90061));
        Assert.Equal("01:02:05", TUtility.GetTimeLED_DayToHour(3725));
        // A weighted draw picks one of the awards.
        Assert.InRange(TUtility.GetRandomAwardByWeight(AwardSetting.Instance.Turntable_Coin), 0, 2);
        // A particle under its parent, gone after its duration; vibration obeys the setting.
        Transform parent = PlayerController.Instance.transform;
        ParticleSystem boom = TUtility.CreatParticle("boom", parent);
        Assert.Same(parent, boom.transform.parent);
        Player.Wait(boom.main.duration + 0.1f);
        Assert.True(boom == null);
        Printed();
        TUtility.Vibrate(2);
        GameData.SetVibrate(false);
        TUtility.Vibrate(2);
        Assert.Equal("[vibrate] 2\n", Printed().Replace("\r", ""));
    }
}
