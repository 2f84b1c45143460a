// Stand-in for the company SDK's MagicTavernHelper: Unix time in seconds.
using System;

public static class MagicTavernHelper
{
    public static long ConvertToUnixTimestamp(DateTime date)
    {
        return new DateTimeOffset(date).ToUnixTimeSeconds();
    }
}
