/*
 * A menu window's open state, Closed by default, and whether the window is a popup.
 */
using UnityEngine;

public class MenuWindow : MonoBehaviour
{
	public enum MenuState
	{
		Closed,
		Opening,
		Open
	}

	public MenuState CurrentMenuState = MenuState.Closed;

	public bool isPopup;
}
