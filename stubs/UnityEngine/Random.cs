// A plain stand-in for the Unity engine's Random.
namespace UnityEngine
{
	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		/// <summary>
		/// The maximum is excluded, as in Unity's integer Range.
		/// </summary>
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}
}
