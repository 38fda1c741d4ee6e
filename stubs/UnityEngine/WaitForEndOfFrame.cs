// A plain stand-in for the Unity engine's WaitForEndOfFrame: a coroutine resumes at the end of the frame.
namespace UnityEngine
{
	public class WaitForEndOfFrame
	{
	}
}
