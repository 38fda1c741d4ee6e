// A plain stand-in for the Unity engine's LayerMask: a layer name gets a number on first use, the same ever after.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		private static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

		public static int NameToLayer(string layerName)
		{
			int layer;
			if (!layers.TryGetValue(layerName, out layer))
			{
				layer = 8 + layers.Count;
				layers[layerName] = layer;
			}
			return layer;
		}
	}
}
