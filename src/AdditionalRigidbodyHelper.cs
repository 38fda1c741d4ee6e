/*
 * Wakes any sleeping rigidbody on this object or its children each time a level loads. The list is
 * gathered once in Awake, so bodies added later are not included.
 */
using ParkingGame.Gameplay;
using UnityEngine;

public class AdditionalRigidbodyHelper : MonoBehaviour
{
	private Rigidbody[] rigidbodies;

	private void Awake()
	{
		rigidbodies = GetComponentsInChildren<Rigidbody>();
		GameManager.Instance.LevelLoaded += HandleLevelLoaded;
	}

	private void OnDestroy()
	{
		if (GameManager.Instance != null)
		{
			GameManager.Instance.LevelLoaded -= HandleLevelLoaded;
		}
	}

	private void HandleLevelLoaded()
	{
		for (int i = 0; i < rigidbodies.Length; i++)
		{
			if (rigidbodies[i].IsSleeping())
			{
				rigidbodies[i].WakeUp();
			}
		}
	}
}
