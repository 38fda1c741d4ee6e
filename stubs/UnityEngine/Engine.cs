// A plain stand-in for the Unity engine's player loop, driven by the host: RunFrame runs one frame,
// Restart starts the game anew. It sends the engine's messages in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();

		internal static readonly List<Invocation> invokes = new List<Invocation>();

		private static readonly List<Routine> routines = new List<Routine>();

		private static readonly List<Component> pendingAwake = new List<Component>();

		internal static bool loading;

		private static int frameCount;

		public static void RunFrame(float seconds)
		{
			frameCount++;
			Time.Advance(seconds);
			foreach (MonoBehaviour behaviour in LiveBehaviours())
			{
				if (!behaviour.started && IsLive(behaviour))
				{
					behaviour.started = true;
					Send(behaviour, "Start", null);
				}
			}
			foreach (MonoBehaviour behaviour in LiveBehaviours())
			{
				if (behaviour.started && IsLive(behaviour))
				{
					Send(behaviour, "Update", null);
				}
			}
			foreach (Invocation invocation in invokes.ToArray())
			{
				if (invocation.due <= Time.time && invokes.Remove(invocation) && !invocation.owner.destroyed)
				{
					Send(invocation.owner, invocation.method, null);
				}
			}
			Resume(false);
			Resume(true);
		}

		public static void Restart()
		{
			foreach (GameObject gameObject in objects.ToArray())
			{
				if (gameObject.transform.parent == null)
				{
					Destroy(gameObject);
				}
			}
			invokes.Clear();
			routines.Clear();
			pendingAwake.Clear();
			frameCount = 0;
			Time.Reset();
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			SceneManager.SetActive(new Scene());
		}

		internal static void LoadScene(Scene scene)
		{
			foreach (GameObject gameObject in objects.ToArray())
			{
				if (gameObject.transform.parent == null && !gameObject.kept)
				{
					Destroy(gameObject);
				}
			}
			SceneManager.SetActive(scene);
			// The host builds the scene's objects in sceneLoaded; Unity awakes a loaded scene once it is complete.
			loading = true;
			try
			{
				SceneManager.RaiseSceneLoaded(scene);
			}
			finally
			{
				loading = false;
			}
			Component[] pending = pendingAwake.ToArray();
			pendingAwake.Clear();
			foreach (Component component in pending)
			{
				if (!component.awoken && !component.destroyed && component.gameObject.activeInHierarchy)
				{
					Awake(component);
				}
			}
		}

		internal static void Awake(Component component)
		{
			if (loading)
			{
				pendingAwake.Add(component);
				return;
			}
			component.awoken = true;
			Send(component, "Awake", null);
			if (IsLive(component))
			{
				Send(component, "OnEnable", null);
			}
		}

		internal static void Activate(GameObject gameObject)
		{
			foreach (Component component in gameObject.components.ToArray())
			{
				if (!component.awoken)
				{
					Awake(component);
				}
				else if (IsLive(component))
				{
					Send(component, "OnEnable", null);
				}
			}
			foreach (Transform child in gameObject.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf)
				{
					Activate(child.gameObject);
				}
			}
		}

		internal static void Deactivate(GameObject gameObject)
		{
			foreach (Component component in gameObject.components.ToArray())
			{
				if (component.awoken && !component.destroyed && (!(component is Behaviour) || ((Behaviour)component).enabled))
				{
					Send(component, "OnDisable", null);
				}
			}
			foreach (Transform child in gameObject.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf)
				{
					Deactivate(child.gameObject);
				}
			}
		}

		internal static void Destroy(GameObject gameObject)
		{
			if (gameObject.destroyed)
			{
				return;
			}
			foreach (Transform child in gameObject.transform.children.ToArray())
			{
				Destroy(child.gameObject);
			}
			foreach (Component component in gameObject.components.ToArray())
			{
				Destroy(component);
			}
			gameObject.destroyed = true;
			gameObject.transform.parent = null;
			objects.Remove(gameObject);
		}

		internal static void Destroy(Component component)
		{
			if (component.destroyed)
			{
				return;
			}
			if (IsLive(component))
			{
				Send(component, "OnDisable", null);
			}
			if (component.awoken)
			{
				Send(component, "OnDestroy", null);
			}
			component.destroyed = true;
			if (!(component is Transform))
			{
				component.gameObject.components.Remove(component);
			}
		}

		internal static void Step(Routine routine)
		{
			routines.Remove(routine);
			if (routine.body.MoveNext())
			{
				routine.frame = frameCount;
				routines.Add(routine);
			}
		}

		/// <summary>
		/// Resumes the coroutines waiting for the next frame or a finished WWW, or, at the end of the
		/// frame, those waiting for it.
		/// </summary>
		private static void Resume(bool endOfFrame)
		{
			foreach (Routine routine in routines.ToArray())
			{
				// Here coroutines stop only when their owner is destroyed; in Unity, deactivating
				// the owner's GameObject stops them too.
				if (routine.owner.destroyed)
				{
					routines.Remove(routine);
					continue;
				}
				object wait = routine.body.Current;
				// Any yield value other than WaitForEndOfFrame or WWW waits just one frame here. A
				// WaitForSeconds or a yielded IEnumerator therefore resumes on the next frame,
				// while Unity waits the given time or runs the IEnumerator as a nested coroutine
				// until it finishes.
				bool due = endOfFrame ? wait is WaitForEndOfFrame : !(wait is WaitForEndOfFrame) && routine.frame < frameCount && (!(wait is WWW) || ((WWW)wait).isDone);
				if (due && routines.Contains(routine))
				{
					Step(routine);
				}
			}
		}

		private static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject gameObject in objects.ToArray())
			{
				foreach (Component component in gameObject.components)
				{
					if (component is MonoBehaviour)
					{
						behaviours.Add((MonoBehaviour)component);
					}
				}
			}
			return behaviours;
		}

		private static bool IsLive(Component component)
		{
			return component.awoken && !component.destroyed && component.gameObject.activeInHierarchy && (!(component is Behaviour) || ((Behaviour)component).enabled);
		}

		/// <summary>
		/// Calls the named method, public or not, on the component, with the value when it takes one.
		/// </summary>
		internal static void Send(Component component, string methodName, object value)
		{
			for (Type type = component.GetType(); type != null; type = type.BaseType)
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int count = method.GetParameters().Length;
					if (method.Name == methodName && count <= 1)
					{
						try
						{
							method.Invoke(component, count == 1 ? new object[] { value } : null);
						}
						catch (TargetInvocationException e)
						{
							// The exception is rethrown to whoever called Send, so a throwing
							// Start or Update ends RunFrame at once; Unity logs such an exception
							// and goes on with the other scripts.
							ExceptionDispatchInfo.Capture(e.InnerException).Throw();
						}
						return;
					}
				}
			}
		}
	}
}
