// A plain stand-in for the Unity engine's UI Text: it draws nothing and keeps its text.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}
}
