// Stand-in for the company SDK's ad attribution tracker GarverenAdTracker: plain, prints one line.
using System;

public static class GarverenAdTracker
{
    public static void Init()
    {
        Console.WriteLine("[adtrack] init");
    }
}
