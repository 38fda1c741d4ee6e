/*
 * Lets other code show or hide one assigned object through the first active ShowInMode found in
 * the scene, and records whether that object is shown.
 */
using UnityEngine;

public class ShowInMode : MonoBehaviour
{
	public GameObject element;

	public bool isShowing;

	private static ShowInMode instance;

	public static ShowInMode Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (UnityEngine.Object.FindObjectOfType(typeof(ShowInMode)) as ShowInMode);
			}
			return instance;
		}
	}

	public void ShowElement()
	{
		element.SetActive(true);
		isShowing = true;
	}

	public void HideElement()
	{
		element.SetActive(false);
		isShowing = false;
	}
}
