// Stand-in for the company SDK's Common (sound, interstitials, package flags): plain, prints one line per sound played.
using System;
using TORVILOR;

public static class Common
{
    /// <summary>
    /// Plays the SoundTemplate entry of that key unless sound effects are muted; unknown keys play nothing.
    /// </summary>
    public static void PlaySoundEffect(string key)
    {
        SoundTemplate sound = SoundTemplate.Tem(key);
        if (sound == null || WJSound2D.MuteSoundEffect)
            return;
        Console.WriteLine("[sound] " + sound.Name);
    }

    public static void PlayBackground(string key)
    {
        SoundTemplate sound = SoundTemplate.Tem(key);
        if (sound == null || WJSound2D.MuteBackground)
            return;
        Console.WriteLine("[music] " + sound.Name);
    }

    public static void ShowInterstitial()
    {
        WJUtils.ShowInterstitial();
    }

    public static bool IsAuditPackage()
    {
        return SettingReader.ScriptableObject.IsAuditPackage;
    }

    public static bool IsDomesticAdPackage()
    {
        return SettingReader.ScriptableObject.IsDomesticAdPackage;
    }
}
