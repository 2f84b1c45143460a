/*
 * Checks the consent pages that an EU player sees at launch, and what each choice leaves behind:
 * the saved flags, the printed consent and tracking lines, the menu, the banner, the tips window
 * and the warning button. BootInEu sets GDPR_CONSENT before Boot, so the launch treats the player
 * as an EU user who has not answered yet. DeclineAds walks the pages with the ads switch off.
 * Short waits follow the clicks because the pages and the menu change over the next frames.
 */
using System;
using UnityEngine;
using Xunit;

public class ConsentTests : GameTest
{
    private const string Gdpr = "UIRoot/RootWindow/GDPR/";
    private const string Menu = "UIRoot/RootWindow/MainMenu/";

    /// <summary>Boots as an EU player who has not answered yet.</summary>
    private void BootInEu()
    {
        // This must be set before Boot. GameTest's constructor clears it for each test.
        Environment.SetEnvironmentVariable("GDPR_CONSENT", "NO_USER_CONSENT");
        Boot();
    }

    /// <summary>From page 0 to the switches page, ads switched off, then through page 3.</summary>
    private void DeclineAds()
    {
        Click(Gdpr + "Page0/Next");
        Click(Gdpr + "Page1/Next");
        // Player.Toggle returns whether the switch could be set. Page2 starts with both switches
        // on.
        Assert.True(Player.Toggle(Gdpr + "Page2/Ads", false));
        Click(Gdpr + "Page2/Accept");
        Assert.Contains("GDPR/Page3/Next", Player.Screen());
        Click(Gdpr + "Page3/Next");
        Player.Wait(0.02f);
    }

    [Fact]
    public void EuPlayerChoosesOnTheConsentPagesThenTheMenuOpensWithTheBanner()
    {
        BootInEu();
        string screen = Player.Screen();
        Assert.Contains("GDPR/Page0/Accept [button]", screen);
        Assert.DoesNotContain("MainMenu", screen);
        Assert.True(GameData.GetGDPR_EUUser());

        Click(Gdpr + "Page0/Next");
        Assert.Contains("GDPR/Page1/Next", Player.Screen());
        Click(Gdpr + "Page1/Next");
        screen = Player.Screen();
        Assert.Contains("GDPR/Page2/Analytics [toggle on]", screen);
        Assert.Contains("GDPR/Page2/Ads [toggle on]", screen);
        Assert.True(Player.Toggle(Gdpr + "Page2/Ads", false));
        Click(Gdpr + "Page2/Accept");
        Assert.Contains("GDPR/Page3/Accept", Player.Screen());
        // Accepting on Page3 goes back to Page2 with the ads switch still off, so the choice can
        // be changed before it is confirmed.
        Click(Gdpr + "Page3/Accept");
        Assert.Contains("GDPR/Page2/Ads [toggle off]", Player.Screen());
        // Clears the output so that the tracking and consent lines asserted below come only from
        // the final confirm.
        Printed();
        Click(Gdpr + "Page2/Accept");
        Click(Gdpr + "Page3/Next");

        string printed = Printed();
        Assert.Contains("[track] gdpr 1", printed);
        Assert.Contains("[consent] ads denied", printed);
        Assert.False(GameData.GetGDPR_ADS());
        Assert.True(GameData.GetGDPR_Analytics());
        // The banner is shown even with ads consent denied, but only once more than a second has
        // passed.
        Player.Wait(1.1f);
        Assert.Contains("[ads] banner show", Printed());
        screen = Player.Screen();
        Assert.DoesNotContain("GDPR/", screen);
        Assert.Contains("MainMenu/Start [button]", screen);
        Assert.Contains("GDPRTips/Open [button]", screen);
    }

    [Fact]
    public void AcceptingEverythingBringsBackMenuAndHudWithoutWarningOrTips()
    {
        BootInEu();
        Printed();
        Click(Gdpr + "Page0/Accept");
        Player.Wait(0.02f);
        string printed = Printed();
        Assert.Contains("[track] gdpr 3", printed);
        Assert.Contains("[consent] ads allowed", printed);
        Assert.True(GameData.GetGDPR_ADS() && GameData.GetGDPR_Analytics());
        string screen = Player.Screen();
        Assert.Contains("MainMenu/Start [button]", screen);
        Assert.DoesNotContain("GDPRTips", screen);
        Assert.DoesNotContain("GDPRWarning", screen);
        // The menu comes back as a non-EU start shows it, with the HUD: without it Start plays a level nobody can shoot in.
        Assert.Contains("GamePlay/Shoot [button]", screen);
    }

    [Fact]
    public void DeclinedConsentTipsCloseAfterFiveSecondsAndTheWarningReopensConsent()
    {
        BootInEu();
        DeclineAds();
        // The tips window is still up at 4.8 seconds and gone by 5.1 seconds, when the warning
        // button takes its place.
        Player.Wait(4.8f);
        Assert.Contains("GDPRTips/Open", Player.Screen());
        Assert.DoesNotContain("MainMenu/GDPRWarning", Player.Screen());
        Player.Wait(0.3f);
        Assert.DoesNotContain("GDPRTips", Player.Screen());
        Assert.Contains("MainMenu/GDPRWarning [button]", Player.Screen());

        // The warning hides the menu and reopens consent at Page3.
        Click(Menu + "GDPRWarning");
        Player.Wait(0.02f);
        string screen = Player.Screen();
        Assert.DoesNotContain("MainMenu", screen);
        Assert.Contains("GDPR/Page3/Next", screen);
        Click(Gdpr + "Page3/Next");
        Player.Wait(0.02f);

        Click(Menu + "Setting");
        Player.Wait(0.02f);
        Click("UIRoot/RootWindow/Setting/Privacy");
        Player.Wait(0.02f);
        screen = Player.Screen();
        Assert.DoesNotContain("Setting/", screen);
        Assert.Contains("GDPR/Page2/Ads [toggle off]", screen);
        Assert.Contains("GDPR/Page2/Analytics [toggle on]", screen);
    }

    [Fact]
    public void AfterADeclineTheNextLaunchOpensTheMenuWithTheWarningInsteadOfConsent()
    {
        BootInEu();
        DeclineAds();
        // A second Boot in the same test keeps the saved data, so the saved decline replaces the
        // consent pages with the warning.
        BootInEu();
        string screen = Player.Screen();
        Assert.DoesNotContain("GDPR/", screen);
        Assert.Contains("MainMenu/GDPRWarning [button]", screen);
    }
}
