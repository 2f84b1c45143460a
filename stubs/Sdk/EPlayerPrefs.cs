// Stand-in for the company SDK's EPlayerPrefs: the PlayerPrefs key names of its sound switches.
public enum EPlayerPrefs
{
    isSound2DMuteSoundEffect,
    isSound2DMuteBackground,
}
