/*
 * Holds a reference to a Camera, assigned from outside.
 */
using UnityEngine;

namespace ParkingGame.Cameras
{
	public class CarCamera : MonoBehaviour
	{
		public Camera camera;
	}
}
