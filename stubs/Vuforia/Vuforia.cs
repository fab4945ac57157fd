// Stand-in for the AR camera SDK (namespace Vuforia). The camera is a device that is not here:
// the AR camera "starts" on its first frame, focus modes are only kept (and printed), and a card
// is tracked when the host says it is seen.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
	/// <summary>The AR camera of the scene.</summary>
	public class VuforiaBehaviour : MonoBehaviour
	{
		public static VuforiaBehaviour Instance { get; private set; }

		private readonly List<Action> startedCallbacks = new List<Action>();
		private readonly List<Action<bool>> pauseCallbacks = new List<Action<bool>>();
		private bool cameraStarted;

		void Awake() { Instance = this; }

		public void RegisterVuforiaStartedCallback(Action callback)
		{
			startedCallbacks.Add(callback);
			if (cameraStarted) callback();
		}

		public void RegisterOnPauseCallback(Action<bool> callback) { pauseCallbacks.Add(callback); }

		// The camera starts with the first frame it runs.
		void Update()
		{
			if (cameraStarted) return;
			cameraStarted = true;
			foreach (Action callback in startedCallbacks.ToArray()) callback();
		}

		void OnApplicationPause(bool paused)
		{
			foreach (Action<bool> callback in pauseCallbacks.ToArray()) callback(paused);
		}
	}

	public class CameraDevice
	{
		public enum FocusMode { FOCUS_MODE_CONTINUOUSAUTO }

		public static CameraDevice Instance { get; } = new CameraDevice();

		/// <summary>The focus mode last set, for the host to read.</summary>
		public FocusMode? Mode { get; set; }

		public bool SetFocusMode(FocusMode mode)
		{
			Mode = mode;
			UnityEngine.Engine.Output("camera: focus mode " + mode);
			return true;
		}
	}

	/// <summary>One card the camera can track. The host sets whether it is seen; the handlers
	/// registered with it hear each change.</summary>
	public class TrackableBehaviour : MonoBehaviour
	{
		private readonly List<Action<bool>> handlers = new List<Action<bool>>();

		public bool Tracked { get; private set; }

		public void RegisterHandler(Action<bool> onStateChanged)
		{
			handlers.Add(onStateChanged);
			if (Tracked) onStateChanged(true);
		}

		public void SetTracked(bool tracked)
		{
			if (tracked == Tracked) return;
			Tracked = tracked;
			foreach (Action<bool> handler in handlers.ToArray()) handler(tracked);
		}
	}
}
