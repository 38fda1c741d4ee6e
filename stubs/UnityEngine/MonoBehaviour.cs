// A plain stand-in for the Unity engine's MonoBehaviour: the base of the game's scripts, with Invoke and
// coroutines run on the stand-in's frames.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time });
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Step(new Engine.Routine { owner = this, body = routine });
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
