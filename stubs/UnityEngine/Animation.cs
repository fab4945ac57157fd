// Stand-in for the game engine (UnityEngine): legacy animation and sound. Clips only keep time;
// nothing is blended or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default, Once, Loop, PingPong }
	public enum QueueMode { CompleteOthers, PlayNow }
	public enum PlayMode { StopSameLayer, StopAll }

	public class AnimationClip : Object
	{
		public float length;

		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState
	{
		public string name;
		public float length;
		public WrapMode wrapMode;
		internal bool playing;
		internal float time;
	}

	public class Animation : Behaviour
	{
		private readonly List<AnimationState> states = new List<AnimationState>();
		private readonly List<string> queue = new List<string>();

		public void AddClip(AnimationClip clip, string newName)
		{
			states.Add(new AnimationState { name = newName, length = clip.length });
		}

		public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);

		public bool isPlaying => states.Any(s => s.playing);

		public bool IsPlaying(string name) => this[name]?.playing == true;

		internal IEnumerable<string> PlayingClips() => states.Where(s => s.playing).Select(s => s.name);

		/// <summary>Stops the other clips; a clip already playing is not rewound.</summary>
		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state == null) return false;
			foreach (AnimationState other in states.Where(s => s != state)) other.playing = false;
			if (!state.playing)
			{
				state.playing = true;
				state.time = 0;
			}
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState state in states) state.playing = false;
			queue.Clear();
		}

		/// <summary>
		/// The fade length is ignored and the clip switches at once, unlike Unity, which blends
		/// over fadeLength.
		/// </summary>
		public void CrossFade(string name, float fadeLength = 0.3f) { Play(name); }

		/// <summary>With CompleteOthers, the clip starts once every other playing clip has ended.</summary>
		public AnimationState CrossFadeQueued(string name, float fadeLength = 0.3f, QueueMode mode = QueueMode.CompleteOthers, PlayMode playMode = PlayMode.StopSameLayer)
		{
			AnimationState state = this[name];
			if (state == null) return null;
			// The fade length and play mode are ignored, and the queued clip starts without
			// blending.
			if (mode == QueueMode.PlayNow) Play(name);
			else if (!queue.Contains(name)) queue.Add(name);
			StartQueued();
			return state;
		}

		internal void Tick(float deltaTime)
		{
			foreach (AnimationState state in states.Where(s => s.playing))
			{
				state.time += deltaTime;
				bool once = state.wrapMode == WrapMode.Once || state.wrapMode == WrapMode.Default;
				if (once && state.time >= state.length) state.playing = false;
			}
			StartQueued();
		}

		private void StartQueued()
		{
			if (queue.Count == 0 || states.Any(s => s.playing && s.name != queue[0])) return;
			string next = queue[0];
			queue.RemoveAt(0);
			Play(next);
		}
	}

	public class AudioClip : Object
	{
		public float length;

		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		private bool playing;
		private float time;

		public bool isPlaying => playing;

		/// <summary>Starts the clip from its start, again if it plays; with no clip nothing plays.</summary>
		public void Play()
		{
			if (clip == null) return;
			playing = true;
			time = 0;
		}

		public void Stop() { playing = false; }

		internal void Tick(float deltaTime)
		{
			if (!playing) return;
			time += deltaTime;
			if (time < clip.length) return;
			if (loop && clip.length > 0) time %= clip.length;
			else playing = false;
		}
	}
}
