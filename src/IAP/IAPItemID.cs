/*
 * In-app purchase items; StoreManager passes each name, from ToString, to Billing and into its
 * purchased_ key.
 */
namespace IAP
{
	public enum IAPItemID
	{
		iap_deluxe,
		iap_level_Kids,
		iap_level_Fun,
		iap_level_Baby,
		iap_no_ads,
		iap_more_time,
		iap_unlimited_chances
	}
}
