/*
 * Opens the share panel or the rate-this-app prompt through PluginManager, raising the matching
 * event first so its handlers run before the plugin call.
 */
using System;

namespace PluginAgents
{
	public static class SocialAgent
	{
		public static event Action OpeningSharePanel;

		private static void OnOpeningSharePanel()
		{
			if (OpeningSharePanel != null)
			{
				OpeningSharePanel();
			}
		}

		public static event Action OpeningRateThisApp;

		private static void OnOpeningRateThisApp()
		{
			if (OpeningRateThisApp != null)
			{
				OpeningRateThisApp();
			}
		}

		public static void ShowSharePanel()
		{
			OnOpeningSharePanel();
			PluginManager.ShowSharePanel();
		}

		public static void ShowRateThisApp()
		{
			OnOpeningRateThisApp();
			PluginManager.ShowRateThisApp();
		}
	}
}
