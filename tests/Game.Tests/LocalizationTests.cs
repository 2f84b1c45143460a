/*
 * Checks the localization lookups, and that a text and an image take their content from the
 * configured language. GetString looks entries up by key, and GetConfig looks them up by any of
 * their translations. The test switches the language on the setting asset and restores it in
 * finally, so later tests keep the original. Wire sets LocalizationSprite's non-public fields by
 * reflection, the way a prefab would.
 */
using System.Reflection;
using TORVILOR;
using UI.Localization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LocalizationTests : GameTest
{
    private static void Wire(object component, string field, object value)
        => component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);

    [Fact]
    public void TextsAndSpritesFollowTheLanguage()
    {
        Boot();
        LocalizationSetting loc = LocalizationSetting.Instance;
        Assert.Equal("OK", loc.GetString("1016"));
        Assert.Equal("9999", loc.GetString("9999")); // a missing key gives the key back
        LocalizatoinConfig ok = loc.GetConfig("OK");
        Assert.Equal("1016", ok.name);
        // GetConfig finds the same entry by its Chinese text as by its English text.
        Assert.Same(ok, loc.GetConfig("确定"));
        Assert.Null(loc.GetConfig("Okay"));
        Assert.Equal("确定", ok.GetTranslation(SystemLanguage.Chinese));
        Assert.Equal("OK", ok.GetTranslation(SystemLanguage.French)); // an unmapped language falls back to English

        SettingAsset setting = SettingReader.ScriptableObject;
        SystemLanguage language = setting.Language;
        try
        {
            setting.Language = SystemLanguage.ChineseTraditional;
            // Traditional Chinese returns the same translation as Chinese.
            Assert.Equal("确定", loc.GetString("1016"));

            // A text and an image wired like a window's prefab, woken under the open windows.
            GameObject title = new GameObject("Title");
            // The object is created inactive and activated only after wiring and parenting, so the
            // components wake with their fields already set.
            title.SetActive(false);
            title.transform.SetParent(UIManager.Instance.m_RootWindow);
            LocalizationText text = title.AddComponent<LocalizationText>();
            text.m_Text = title.AddComponent<Text>();
            text.m_Localization = ok;
            GameObject flag = new GameObject("Flag");
            LocalizationSprite sprite = flag.AddComponent<LocalizationSprite>();
            Image image = flag.AddComponent<Image>();
            Wire(sprite, "m_Image", image);
            Wire(sprite, "m_EnglishSprite", UGUIAtlas.GetSprite(UGUIAtlas.AtlasType.Game, "flag_en"));
            Wire(sprite, "m_ChineseSprite", UGUIAtlas.GetSprite(UGUIAtlas.AtlasType.Game, "flag_cn"));
            title.SetActive(true);
            // One frame lets the woken components apply the language.
            Player.Wait(0.02f);
            Assert.Contains("UIRoot/RootWindow/Title \"确定\"", Player.Screen());
            Assert.Equal("flag_cn", image.sprite.name);
        }
        finally { setting.Language = language; }
    }
}
