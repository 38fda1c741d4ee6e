// A plain stand-in for the Unity engine's Transform: a position, a scale, a facing and the hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();

		private Transform parentTransform;

		/// <summary>
		/// Unlike Unity, moving a parent here does not move its children: each position stands
		/// alone.
		/// </summary>
		public Vector3 position;

		public Vector3 localScale = Vector3.one;

		public Vector3 forward { get; private set; } = new Vector3(0f, 0f, 1f);

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void LookAt(Vector3 worldPosition)
		{
			forward = (worldPosition - position).normalized;
		}

		internal Transform Root()
		{
			return parentTransform == null ? this : parentTransform.Root();
		}
	}
}
