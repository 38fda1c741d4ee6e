/*
 * Holds one static flag, wingTrails, shared by every instance and set directly from outside.
 */
using UnityEngine;

public class FlyScript : MonoBehaviour
{
	public static bool wingTrails;
}
