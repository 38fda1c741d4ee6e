// A plain stand-in for the Unity engine's Resources: text assets read from the Resources folder beside the program.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>
		/// The path carries no extension, as in Unity; a file of any extension matches. Null when none.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string folder = Path.GetDirectoryName(file);
			if (typeof(T) != typeof(TextAsset) || !Directory.Exists(folder))
			{
				return null;
			}
			string[] found = Directory.GetFiles(folder, Path.GetFileName(file) + ".*");
			if (found.Length == 0)
			{
				return null;
			}
			return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(found[0]) } as T;
		}
	}
}
