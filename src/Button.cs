/*
 * Raises ButtonUp with itself when the object is clicked; subclasses may override the click and
 * raise it later through OnButtonUp.
 */
using System;
using UnityEngine;

public class Button : MonoBehaviour
{
	public event Action<Button> ButtonUp;

	protected void OnButtonUp()
	{
		if (ButtonUp != null)
		{
			ButtonUp(this);
		}
	}

	protected virtual void OnMouseUpAsButton()
	{
		OnButtonUp();
	}
}
