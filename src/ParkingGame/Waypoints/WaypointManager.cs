/*
 * Counts waypoints as the object's children and tracks the active one; Instance finds the first
 * manager in the scene. PassWaypoint moves the index on and stops at Count.
 */
using UnityEngine;

namespace ParkingGame.Waypoints
{
	public class WaypointManager : MonoBehaviour
	{
		private static WaypointManager instance;

		public static WaypointManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = (UnityEngine.Object.FindObjectOfType(typeof(WaypointManager)) as WaypointManager);
				}
				return instance;
			}
		}

		public int Count
		{
			get
			{
				return transform.childCount;
			}
		}

		public int ActiveWaypointIndex { get; private set; }

		public void PassWaypoint()
		{
			// With 4 children the index runs from 0 to 4, one past the last waypoint, and then
			// stays there.
			if (ActiveWaypointIndex < Count)
			{
				ActiveWaypointIndex++;
			}
		}
	}
}
