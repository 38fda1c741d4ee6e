/*
 * Parses the level config text once, in the constructor, into an ordered level list for each game
 * mode and a table of integer level parameters. GameModeOrder lists the modes in the order of
 * their first lines. GetLevels and TryGetCustomParameter only read what the constructor built.
 */
using System;
using System.Collections.Generic;
using ParkingGame.Gameplay;

namespace ParkingGame.GameConfiguration
{
	/// <summary>
	/// The game config text: a line a level, in play order, "Mode levelName [name=int ...]".
	/// </summary>
	public class GameConfig
	{
		public GameMode[] GameModeOrder;

		private Dictionary<GameMode, List<string>> levels = new Dictionary<GameMode, List<string>>();

		// Keyed by "mode levelName name"; none of the three holds a space.
		private Dictionary<string, int> customParameters = new Dictionary<string, int>();

		public GameConfig(string text)
		{
			List<GameMode> order = new List<GameMode>();
			foreach (string line in text.Split('\n'))
			{
				// Splitting on \r as well means CRLF text parses the same; blank or
				// whitespace-only lines are skipped.
				string[] words = line.Split(new char[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0)
				{
					continue;
				}
				// An unknown mode name makes Enum.Parse throw, and a line with a mode but no level
				// name throws IndexOutOfRangeException on words[1].
				GameMode mode = (GameMode)Enum.Parse(typeof(GameMode), words[0]);
				if (!levels.ContainsKey(mode))
				{
					levels[mode] = new List<string>();
					order.Add(mode);
				}
				// A level listed twice appears twice.
				levels[mode].Add(words[1]);
				for (int i = 2; i < words.Length; i++)
				{
					string[] pair = words[i].Split('=');
					// For example, "Kids level1 time=60" stores 60 under "Kids level1 time"; a
					// word without '=' or with a non-integer value throws, and a repeated name
					// keeps the last value.
					customParameters[mode + " " + words[1] + " " + pair[0]] = int.Parse(pair[1]);
				}
			}
			GameModeOrder = order.ToArray();
		}

		public bool TryGetCustomParameter(GameMode mode, string levelName, string name, out object value)
		{
			int number;
			if (customParameters.TryGetValue(mode + " " + levelName + " " + name, out number))
			{
				// The int is returned boxed.
				value = number;
				return true;
			}
			value = null;
			return false;
		}

		public string[] GetLevels(GameMode mode)
		{
			List<string> list;
			if (levels.TryGetValue(mode, out list))
			{
				// Returns a fresh array on each call, and null for a mode with no lines.
				return list.ToArray();
			}
			return null;
		}
	}
}
