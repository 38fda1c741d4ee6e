// A plain stand-in for the Unity engine's RectTransform: a UI element's transform with its size.
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}
}
