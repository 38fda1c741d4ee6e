// A plain stand-in for ex2D's sprite: only its sprite animation is reachable.
using UnityEngine;

public class exSprite : MonoBehaviour
{
	public exSpriteAnimation spanim
	{
		get
		{
			return GetComponent<exSpriteAnimation>();
		}
	}
}
