/*
 * Switches between recording and rewinding behind a singleton found in the scene. Each call raises
 * StateChanged, even when the state is unchanged, and State starts as Recording, the enum's zero
 * value.
 */
using System;
using UnityEngine;

namespace ParkingGame.Gameplay
{
	public class GameStateRecorder : MonoBehaviour
	{
		public enum RecorderState
		{
			Recording,
			Rewinding
		}

		private static GameStateRecorder instance;

		public static GameStateRecorder Instance
		{
			get
			{
				if (instance == null)
				{
					instance = (UnityEngine.Object.FindObjectOfType(typeof(GameStateRecorder)) as GameStateRecorder);
				}
				return instance;
			}
		}

		public bool RecordingEnabled;

		public RecorderState State { get; private set; }

		public event Action<RecorderState> StateChanged;

		private void OnStateChanged(RecorderState state)
		{
			if (StateChanged != null)
			{
				StateChanged(state);
			}
		}

		public void Rewind()
		{
			State = RecorderState.Rewinding;
			OnStateChanged(State);
		}

		public void StopRewind()
		{
			State = RecorderState.Recording;
			OnStateChanged(State);
		}
	}
}
