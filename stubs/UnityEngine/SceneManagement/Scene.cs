// A plain stand-in for the Unity engine's Scene: its name.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public Scene(string name)
		{
			this.name = name;
		}

		public string name { get; private set; }
	}
}
