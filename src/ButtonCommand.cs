/*
 * Binds HandlePressed to the sibling Button's ButtonUp in Awake and unbinds it on destroy, so a
 * Button must be on the object before this is added; subclasses override HandlePressed.
 */
using UnityEngine;

public class ButtonCommand : MonoBehaviour
{
	private Button button;

	protected virtual void Awake()
	{
		button = GetComponent<Button>();
		button.ButtonUp += HandlePressed;
	}

	protected virtual void OnDestroy()
	{
		button.ButtonUp -= HandlePressed;
	}

	protected virtual void HandlePressed(Button button)
	{
	}
}
