/*
 * Static lists read by AdManager: store items whose purchase turns ads off, and the menus during
 * which the banner stays hidden.
 */
using IAP;

public static class AdManagerData
{
	public static IAPItemID[] adLockingIAP = new IAPItemID[]
	{
		IAPItemID.iap_deluxe,
		IAPItemID.iap_level_Kids,
		IAPItemID.iap_level_Fun,
		IAPItemID.iap_level_Baby,
		IAPItemID.iap_no_ads,
		IAPItemID.iap_more_time,
		IAPItemID.iap_unlimited_chances
	};

	public static string[] bannerBlockingMenus = new string[]
	{
		"Shop",
		"GameMode"
	};
}
