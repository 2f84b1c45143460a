// Stand-in for the company SDK's Voice: whether sound effects are on.
public static class Voice
{
    public static bool GetVoice()
    {
        return !WJSound2D.MuteSoundEffect;
    }
}
