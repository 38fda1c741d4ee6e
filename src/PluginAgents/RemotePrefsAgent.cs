/*
 * Reads and writes string and int values straight through PlayerPrefs, returning an empty string
 * or zero for a missing key.
 */
using UnityEngine;

namespace PluginAgents
{
	public static class RemotePrefsAgent
	{
		public static string GetString(string key)
		{
			return PlayerPrefs.GetString(key, "");
		}

		public static void SetString(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
		}

		public static int GetInt(string key)
		{
			return PlayerPrefs.GetInt(key, 0);
		}

		public static void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
		}
	}
}
