// Stand-in for the company SDK's WJSound2D sound switches: kept in PlayerPrefs under the EPlayerPrefs keys (1 = muted).
using UnityEngine;

public static class WJSound2D
{
    public static bool MuteSoundEffect
    {
        get { return PlayerPrefs.GetInt(EPlayerPrefs.isSound2DMuteSoundEffect.ToString(), 0) == 1; }
        set { PlayerPrefs.SetInt(EPlayerPrefs.isSound2DMuteSoundEffect.ToString(), value ? 1 : 0); PlayerPrefs.Save(); }
    }

    public static bool MuteBackground
    {
        get { return PlayerPrefs.GetInt(EPlayerPrefs.isSound2DMuteBackground.ToString(), 0) == 1; }
        set { PlayerPrefs.SetInt(EPlayerPrefs.isSound2DMuteBackground.ToString(), value ? 1 : 0); PlayerPrefs.Save(); }
    }
}
