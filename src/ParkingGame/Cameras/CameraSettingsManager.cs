/*
 * Holds the car camera component and the cab camera object, both assigned from outside; Instance
 * finds the first one in the scene and caches it.
 */
using UnityEngine;

namespace ParkingGame.Cameras
{
	public class CameraSettingsManager : MonoBehaviour
	{
		private static CameraSettingsManager instance;

		public static CameraSettingsManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = (UnityEngine.Object.FindObjectOfType(typeof(CameraSettingsManager)) as CameraSettingsManager);
				}
				return instance;
			}
		}

		public CarCamera CarCamera;

		public GameObject CabCamera;
	}
}
