/// <summary>
/// What a purchase grants.
/// </summary>
public class ShopManager
{
	/// <summary>
	/// No Ads: stored for good, and the banner of a running level is hidden.
	/// </summary>
	public static void OnBuyAds()
	{
		GameData.SetNoAds(true);
		if (GameManager.Instance != null)
		{
			GameManager.Instance.HideBannerAds();
		}
	}
}
