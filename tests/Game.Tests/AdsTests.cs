/*
 * Walks a rewarded video request through its two refusals, first no network and then not ready, to
 * a paid reward, and then checks that ad clicks are tracked. One lambda makes every attempt,
 * storing the reward result and counting the player messages. The steps must run in this order,
 * because the not-ready refusal relies on the first video still loading shortly after Boot.
 */
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
    private const string Tip = "UIRoot/RootWindow/FloatingTips/Label";

    [Fact]
    public void RewardedVideoTellsWhyItCannotPlayThenPaysTheRewardAndTracksClicks()
    {
        Boot();
        bool? rewarded = null;
        int messages = 0;
        System.Func<bool> show = () => AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.none, null, ok => rewarded = ok, () => messages++, null);
        Printed();

        Player.Network(false);
        Assert.False(show());
        Assert.Contains(Tip + " \"No network connection. Please try again later.\"", Player.Screen());
        Assert.Contains("[track] ads rewardedVideo action=3 position=0 failed=NetworkNotReachable", Printed());
        // The tip closes within 1.1 seconds, so the next refusal's tip can be checked on its own.
        Player.Wait(1.1f);
        Assert.DoesNotContain(Tip, Player.Screen());

        Player.Network(true);
        Assert.False(show()); // the first video is still loading (5 s after start)
        Assert.Contains(Tip + " \"The video is not ready yet. Please try again later.\"", Player.Screen());
        Assert.Contains("failed=NotReady", Printed());
        // One message for each refusal, the network one and the not-ready one, and no reward
        // callback has run yet.
        Assert.Equal(2, messages);
        Assert.Null(rewarded);

        Player.Wait(1);
        Assert.True(show());
        string printed = Printed();
        Assert.Contains("[ads] rewarded video show none", printed);
        Assert.Contains("[track] ads rewardedVideo action=1 position=0 failed=None", printed);
        Assert.Contains("[track] ads rewardedVideo action=2 position=0 failed=None", printed);
        Assert.True(rewarded);
        Assert.False(show()); // the next video loads again

        WJUtils.onAdsClick(1);
        WJUtils.onAdsClick(3);
        printed = Printed();
        Assert.Contains("[track] ads banner action=4 position=1 failed=None", printed);
        Assert.Contains("[track] ads rewardedVideo action=4 position=0 failed=None", printed);
    }
}
