// Stand-in for the company SDK's billing IapManager: plain, nothing is ever bought, a restore finds nothing.
using System;

public static class IapManager
{
    public enum IapResult
    {
        PurchaseSuccess,
        RepeatedPurchase,
        IOSSandboxSuccess,
        PurchaseFailed,
    }

    public static Action<string, IapResult> restoreFinishDelegate;

    public static void Init()
    {
        Console.WriteLine("[iap] init");
    }

    /// <summary>
    /// Billing answers unpaid: the delegate hears that nothing was restored.
    /// </summary>
    public static void InAppRestore()
    {
        Console.WriteLine("[iap] restore: nothing to restore");
        restoreFinishDelegate?.Invoke(string.Empty, IapResult.PurchaseFailed);
    }
}
