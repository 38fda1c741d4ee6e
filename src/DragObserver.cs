/*
 * Tracks whether a drag is under way. A mouse press sets IsDragging unless the static BlockTouches
 * is on, and a release or EndAllTouches clears it. Instance finds the first DragObserver in the
 * scene and caches it.
 */
using UnityEngine;

public class DragObserver : MonoBehaviour
{
	public static bool BlockTouches;

	private static DragObserver instance;

	public static DragObserver Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (UnityEngine.Object.FindObjectOfType(typeof(DragObserver)) as DragObserver);
			}
			return instance;
		}
	}

	public bool IsDragging { get; private set; }

	private void OnMouseDown()
	{
		if (!BlockTouches)
		{
			IsDragging = true;
		}
	}

	private void OnMouseUp()
	{
		EndAllTouches();
	}

	public void EndAllTouches()
	{
		IsDragging = false;
	}
}
