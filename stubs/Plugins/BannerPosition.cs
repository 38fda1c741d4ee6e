// A plain stand-in for the ad SDK's banner position enum.
public enum BannerPosition
{
	bottom_center
}
