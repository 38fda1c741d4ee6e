// A plain stand-in for ex2D's sprite animation: Play starts the named clip and keeps its name.
using UnityEngine;

public class exSpriteAnimation : MonoBehaviour
{
	public string playingClipName;

	public void Play(string name)
	{
		playingClipName = name;
		Debug.Log("exSpriteAnimation.Play " + name);
	}
}
