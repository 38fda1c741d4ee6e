// A plain stand-in for the Unity engine's Camera: it renders nothing; only whether it is enabled counts.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
	}
}
