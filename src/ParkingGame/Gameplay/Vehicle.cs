/*
 * Reports speed as the length of its Rigidbody's velocity; (0, 0, 8) gives 8.
 */
using UnityEngine;

namespace ParkingGame.Gameplay
{
	public class Vehicle : MonoBehaviour
	{
		public float Velocity
		{
			get
			{
				return GetComponent<Rigidbody>().velocity.magnitude;
			}
		}
	}
}
