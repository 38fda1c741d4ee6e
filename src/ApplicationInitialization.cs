/*
 * Once, on Start, initialises ads and stats tracking, marks the app initialised, raises
 * InitializedEvent and loads the menu scene; IsInitialized is set first, so handlers see it true.
 */
using PluginAgents;
using System;
using UnityEngine;

public class ApplicationInitialization : MonoBehaviour
{
	public static bool IsInitialized;

	public static event Action InitializedEvent;

	private static void OnInitializedEvent()
	{
		if (InitializedEvent != null)
		{
			InitializedEvent();
		}
	}

	private void Start()
	{
		AdManager.InitStatic();
		StatsTrackingController.Instance.Init();
		AdManager.Init();
		IsInitialized = true;
		OnInitializedEvent();
		UnitySceneManager.LoadScene(UnitySceneManager.MenuSceneName);
	}
}
