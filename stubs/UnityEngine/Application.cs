// A plain stand-in for the Unity engine's Application: the device's network state, which the host sets.
namespace UnityEngine
{
	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	}
}
