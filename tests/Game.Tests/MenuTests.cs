/*
 * Checks the main menu. The observe button moves the camera between the first point of the
 * CameraLine spline and CameraObserve, the other buttons play a sound and vibrate, and ClearData
 * wipes saved keys. The coin counter animates a coin gain, and the coin button opens the shop. The
 * moves take several frames, so FromCamera distances and LogoShown are polled through WaitUntil.
 */
using System.IO;
using BezierSolution;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    private const string Menu = "UIRoot/RootWindow/MainMenu/";

    private static float FromCamera(Vector3 point) => Vector3.Distance(CameraController.Instance.transform.position, point);

    private static bool LogoShown => UIMainMenu.Instance.Im_Logo.gameObject.activeInHierarchy;

    [Fact]
    public void ObservingMovesTheCameraToCameraObserveAndBackAndTheLogoFollows()
    {
        Boot();
        Vector3 observe = GameManager.Instance.GetLevelObjTransform("CameraObserve").position;
        Vector3 pathStart = GameManager.Instance.GetLevelObjTransform("CameraLine").GetComponent<BezierSpline>().GetPoint(0);
        // At the start the camera sits on the path's first point, more than one unit away from
        // CameraObserve.
        Assert.True(FromCamera(pathStart) < 0.1f && FromCamera(observe) > 1f);
        Assert.True(LogoShown);

        Click(Menu + "Observe/On");
        Assert.True(WaitUntil(() => FromCamera(observe) < 0.1f, 3), "the camera did not reach CameraObserve");
        Assert.False(LogoShown);
        // Observing widens the field of view from 30 to 60.
        Assert.Equal(60, Camera.main.fieldOfView, 0);

        Click(Menu + "Observe/Off");
        Assert.True(WaitUntil(() => FromCamera(pathStart) < 0.1f, 3), "the camera did not come back");
        Assert.True(LogoShown);
        Assert.Equal(30, Camera.main.fieldOfView, 0);
    }

    [Fact]
    public void TheOtherMenuButtonsSoundAndVibrateAndClearDataForgetsEverything()
    {
        Boot();
        foreach (string button in new[] { "Share", "GameCenter", "NoAds", "Shop", "Skin" })
        {
            Printed();
            Click(Menu + button);
            // Each button prints exactly the button sound and one vibration. Carriage returns are
            // removed so the comparison holds with either line ending.
            Assert.Equal("[sound] button\n[vibrate] 1", Printed().Trim().Replace("\r", ""));
        }
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "_ShareIcon.png")));

        GameData.SetCoin(40, null);
        // The launch has saved LoginDate, so its absence afterwards shows that ClearData removed
        // it.
        Assert.True(PlayerPrefs.HasKey("LoginDate"));
        Click(Menu + "ClearData");
        Assert.False(PlayerPrefs.HasKey("LoginDate"));
        Assert.Equal(0, GameData.GetCoin());
        Assert.Equal(0, GameData.GetLoginDays());
        Assert.False(PlayerPrefs.HasKey("FirstLoginDate"));
    }

    [Fact]
    public void CoinsShowCountUpWithFlyingCoinsAndTheCoinButtonOpensTheShop()
    {
        // This runs before Boot, so the menu opens already showing 120.
        GameData.SetCoin(120, null, false);
        Boot();
        PlayerInfoItem info = UIMainMenu.Instance.GetComponentInChildren<PlayerInfoItem>();
        Assert.Contains("PlayerInfo/Coin/Label \"120\"", Player.Screen());

        // Adds 30 from a start point offset from the coin icon, which starts the flying coins.
        GameData.SetCoin(30, info.Im_Coin.transform.position + new Vector3(200, -300, 0));
        Player.Wait(0.5f);
        int shown = int.Parse(info.Label_Coin.text);
        // Half a second in, the label is counting up and sits strictly between the old 120 and the
        // new 150.
        Assert.InRange(shown, 121, 149);
        Assert.NotEqual(0, info.Root_CoinAnime.childCount);
        // CoinAnimation: each coin flies to the coin icon.
        Transform coin = info.Root_CoinAnime.GetChild(0);
        float far = Vector3.Distance(coin.position, info.Im_Coin.transform.position);
        Player.Wait(0.2f);
        Assert.True(Vector3.Distance(coin.position, info.Im_Coin.transform.position) < far, "the coin did not fly to the icon");
        Player.Wait(1);
        Assert.Contains("PlayerInfo/Coin/Label \"150\"", Player.Screen());
        Assert.Equal(0, info.Root_CoinAnime.childCount);

        Printed();
        Click(Menu + "PlayerInfo/PlayerInfo/Coin");
        Player.Wait(0.02f);
        Assert.Contains("[sound] button", Printed());
        Assert.Contains("Shop/Close [button]", Player.Screen());
        Assert.DoesNotContain("MainMenu/", Player.Screen());
        Assert.Equal(UIShop.GotoIAPSource.MainPageTopRightDiamond, UIShop.IAPSource);

        Click("UIRoot/RootWindow/Shop/Close");
        Player.Wait(0.02f);
        Assert.DoesNotContain("Shop/", Player.Screen());
        Assert.Contains("MainMenu/PlayerInfo/PlayerInfo/Coin/Label \"150\"", Player.Screen());
        // Closing the shop brings back the menu with its coin label and the gameplay HUD.
        Assert.Contains("GamePlay/Shoot [button]", Player.Screen());
    }
}
