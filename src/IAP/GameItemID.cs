/*
 * Game items; StoreManager stores each count in PlayerPrefs under the item's name, and rewind is
 * the only member.
 */
namespace IAP
{
	public enum GameItemID
	{
		rewind
	}
}
