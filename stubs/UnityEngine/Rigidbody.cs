// A plain stand-in for the Unity engine's Rigidbody: no physics, only its velocity and whether it sleeps.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		private bool sleeping;

		public Vector3 velocity;

		public bool IsSleeping()
		{
			return sleeping;
		}

		public void WakeUp()
		{
			sleeping = false;
		}

		public void Sleep()
		{
			sleeping = true;
		}
	}
}
