/*
 * Tracks which menu windows are open behind a lazily created singleton. Ordinary windows form a
 * stack in WindowsCycle whose last entry is CurrentMenu; popups stay outside it, with one
 * CurrentPopupMenu at a time. OpenMenu and CloseMenu activate or deactivate the window, set its
 * state and raise one event before and one after the change. On every scene load after the first
 * Instance access, the cycle and both current windows are reset.
 */
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class MenuManager
{
	private static MenuManager instance;

	public static MenuManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new MenuManager();
			}
			return instance;
		}
	}

	public event Action<MenuWindow> MenuOpen;

	private void OnMenuOpen(MenuWindow window)
	{
		if (MenuOpen != null)
		{
			MenuOpen(window);
		}
	}

	public event Action<MenuWindow> MenuOpened;

	private void OnMenuOpened(MenuWindow window)
	{
		if (MenuOpened != null)
		{
			MenuOpened(window);
		}
	}

	public event Action<MenuWindow> MenuClose;

	private void OnMenuClose(MenuWindow window)
	{
		if (MenuClose != null)
		{
			MenuClose(window);
		}
	}

	public event Action<MenuWindow> MenuClosed;

	private void OnMenuClosed(MenuWindow window)
	{
		if (MenuClosed != null)
		{
			MenuClosed(window);
		}
	}

	/// <summary>
	/// Public and mutable; a window opened twice is added twice, and Remove drops only its first
	/// entry.
	/// </summary>
	public List<MenuWindow> WindowsCycle = new List<MenuWindow>();

	public int WindowsInCycle
	{
		get
		{
			return WindowsCycle.Count;
		}
	}

	public MenuWindow CurrentMenu { get; private set; }

	public MenuWindow CurrentPopupMenu { get; private set; }

	private MenuManager()
	{
		// The constructor runs on the first Instance access, so scene loads before that do not
		// reach HandleSceneLoaded.
		SceneManager.sceneLoaded += HandleSceneLoaded;
	}

	private void HandleSceneLoaded(Scene scene)
	{
		WindowsCycle.Clear();
		CurrentMenu = null;
		CurrentPopupMenu = null;
	}

	// MenuOpen is raised before the window joins, so its handlers still see the previous CurrentMenu.
	public void OpenMenu(MenuWindow window)
	{
		OnMenuOpen(window);
		window.gameObject.SetActive(true);
		if (window.isPopup)
		{
			// A second popup replaces the first as CurrentPopupMenu without closing it.
			CurrentPopupMenu = window;
		}
		else
		{
			WindowsCycle.Add(window);
			CurrentMenu = window;
		}
		// The state passes through Opening to Open within this call.
		window.CurrentMenuState = MenuWindow.MenuState.Opening;
		window.CurrentMenuState = MenuWindow.MenuState.Open;
		OnMenuOpened(window);
	}

	// The window leaves the cycle before MenuClose, so its handlers see WindowsInCycle without it.
	public void CloseMenu(MenuWindow window)
	{
		if (!window.isPopup)
		{
			WindowsCycle.Remove(window);
		}
		OnMenuClose(window);
		window.gameObject.SetActive(false);
		window.CurrentMenuState = MenuWindow.MenuState.Closed;
		if (window.isPopup)
		{
			CurrentPopupMenu = null;
		}
		else
		{
			// CurrentMenu falls back to the new top: closing Shop from [Settings, Shop] leaves
			// Settings, and an empty cycle leaves null.
			CurrentMenu = WindowsCycle.Count > 0 ? WindowsCycle[WindowsCycle.Count - 1] : null;
		}
		OnMenuClosed(window);
	}
}
