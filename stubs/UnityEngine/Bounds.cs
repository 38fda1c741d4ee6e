// A plain stand-in for the Unity engine's Bounds: a box's size.
namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 size;
	}
}
