// A plain stand-in for the Unity engine's Collider: the host sends it with OnTriggerEnter and OnTriggerExit.
namespace UnityEngine
{
	public class Collider : Component
	{
	}
}
