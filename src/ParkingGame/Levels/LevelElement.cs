/*
 * Base for level objects whose parameters travel as a dictionary. SaveParameters calls the
 * ElementParametersSaving hook and then returns the held dictionary itself. LoadParameters stores
 * the given dictionary and then calls ElementParametersLoaded. Before any load, the dictionary is
 * null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ParkingGame.Levels
{
	public class LevelElement : MonoBehaviour
	{
		protected Dictionary<object, object> elementParameters;

		protected virtual void ElementParametersSaving()
		{
		}

		protected virtual void ElementParametersLoaded()
		{
		}

		protected virtual void OnDestroy()
		{
		}

		public Dictionary<object, object> SaveParameters()
		{
			ElementParametersSaving();
			return elementParameters;
		}

		public void LoadParameters(Dictionary<object, object> parameters)
		{
			elementParameters = parameters;
			ElementParametersLoaded();
		}
	}
}
