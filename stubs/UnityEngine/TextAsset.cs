// A plain stand-in for the Unity engine's TextAsset.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}
}
