// The host's scene setup: the engine would load "Menu", "Loading" and "Main" from scene files,
// which are not written. These builders put the real classes of src/ on objects with the tags,
// components and inspector values that the scripts look up. Clip lengths and sounds are plain
// placeholder values.
using System;
using UnityEngine;
using Vuforia;

/// <summary>
/// Each builder runs inside Engine.LoadScene after the old scene's objects are cleared; every
/// GameObject adds itself to the engine when constructed, and scripts get their Start only in the
/// next frame.
/// </summary>
public static class Scenes
{
	/// <summary>Where the start button appears on the menu screen (GUI space).</summary>
	public static readonly Rect StartButton = new Rect(490, 300, 300, 120);
	/// <summary>
	/// Card numbers whose animals also get a WalkScriptN component with two footprints; the other
	/// cards' animals get only their GlobalScript_N.
	/// </summary>
	public static readonly int[] Walkers = { 1, 9, 10, 11, 12 };

	/// <summary>Each card's trackable in the Main scene: `show N` and `hide N` go through these.</summary>
	public static TrackableBehaviour[] Cards { get; } = new TrackableBehaviour[15];

	/// <summary>
	/// Only the builders are stored here; nothing is built until a scene is loaded by name.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Menu", BuildMenu);
		Engine.RegisterScene("Loading", () => Make("Loading").AddComponent<Loading>());
		Engine.RegisterScene("Main", BuildMain);
	}

	static void BuildMenu()
	{
		Make("MenuCamera", "MainCamera").AddComponent<Camera>();
		GameObject buttons = Make("MenuButtons", "3D_main_start");
		buttons.AddComponent<Menu_Button>();
		AddClips(buttons, ("start", 0.5f), ("help", 0.5f));
		// Resources.Load gives null when neither a .png nor a .wav file exists, and the 'as' cast
		// also gives null for a texture; an AudioSource with no clip never plays.
		AddSound(buttons, Resources.Load("Sound/click") as AudioClip);
		GameObject start = Make("StartButton", "Start");
		start.AddComponent<Renderer>();
		// Touches are hit-tested against this rectangle, so a tap inside (490..790, 300..420)
		// reaches the start button.
		start.AddComponent<Collider>().screenRect = StartButton;
		GameObject character = Make("MenuCharacter");
		character.AddComponent<Menu_Animation>();
		AddClips(character, ("ani01", 2f));
		character.AddComponent<Renderer>();
	}

	/// <summary>
	/// Every object carries the tag its script is found by, and all the GUI objects and buttons
	/// share one click clip.
	/// </summary>
	static void BuildMain()
	{
		AudioClip click = Resources.Load("Sound/click") as AudioClip;
		GameObject arCamera = Make("ARCamera", "MainCamera");
		arCamera.AddComponent<Camera>();
		arCamera.AddComponent<VuforiaBehaviour>();
		GameObject guiBase = Make("GUI_base", "GUI_base");
		guiBase.AddComponent<BasebuttonScript>();
		AddSound(guiBase, click);
		GameObject guiEvent = Make("GUI_event", "GUI_event");
		guiEvent.AddComponent<Help_ExitScript>();
		AddSound(guiEvent, click);
		GameObject tracker = Make("TrackerCheck", "TrackerCheck");
		CheckMarkerScript checkMarker = tracker.AddComponent<CheckMarkerScript>();
		CheckProfileScript checkProfile = tracker.AddComponent<CheckProfileScript>();
		tracker.AddComponent<CheckFindMarkerScript>();
		JoyStickScript joyStick = Make("JoyStick", "JoyStick").AddComponent<JoyStickScript>();
		GameObject scan = Make("Scan", "Scan");
		AddClips(scan, ("ani01", 1f));
		scan.AddComponent<Renderer>();
		GameObject panel = Make("CanvasPanel", "CanvasPanel");
		panel.AddComponent<Canvas>();
		panel.AddComponent<Renderer>();
		GameObject mapHome = Make("MapHome");
		mapHome.AddComponent<PM_button>();
		AddSound(mapHome, click);
		GameObject home = Make("HomeButton", "Home");
		home.AddComponent<Home_Button>();
		AddSound(home, click);

		// Both arrays are filled in the loop at index n-1, so card 1's animal and profile sit at
		// index 0.
		checkMarker.Contents = new GameObject[15];
		checkProfile.Contents = new GameObject[15];
		for (int n = 1; n <= 15; n++)
		{
			// Card n gets the trackable that "show n" and "hide n" drive, a handler whose pageID
			// is n and a 20-second music clip named "music" followed by n.
			GameObject card = Make("Card" + n, "Target");
			Cards[n - 1] = card.AddComponent<TrackableBehaviour>();
			card.AddComponent<DefaultTrackableEventHandler>().pageID = n;
			AddSound(card, new AudioClip("music" + n, 20f));

			// The animal is a child of its card, so it is active only while the card object is;
			// its per-card script class is chosen by name, and its fields are set by reflection
			// because each GlobalScript_N is a separate class.
			GameObject animal = Make("Animal" + n, "Target1", card.transform);
			Component global = animal.AddComponent(Type.GetType("GlobalScript_" + n));
			SetField(global, "ContentID", n);
			SetField(global, "audio_path", "Sound/Animal");
			animal.AddComponent<ContentIDScript>().ContentID = n;
			AddClips(animal, ("enter", 2f), ("wait", 2f), ("walk", 1f), ("eat", 2f), ("size", 1f), ("roar", 1f));
			animal.AddComponent<AudioSource>();
			animal.AddComponent<Renderer>();
			// A 400x400 hit area centred at (640, 360), the middle of the 1280x720 screen: x from
			// 440 to 840 and y from 160 to 560.
			animal.AddComponent<Collider>().screenRect = new Rect(440, 160, 400, 400);
			if (Array.IndexOf(Walkers, n) >= 0)
			{
				Component walk = animal.AddComponent(Type.GetType("WalkScript" + n));
				SetField(walk, "ContentID", n);
				SetField(walk, "audio_path", "Sound/Animal");
				// footEffect gets the right footprint first and then the left, both made as
				// children of the animal.
				SetField(walk, "footEffect", new[] { Footprint("FootR" + n, animal), Footprint("FootL" + n, animal) });
			}
			// The JoyStick script has one public field per card, Target1 to Target15, and each is
			// pointed at that card's animal.
			SetField(joyStick, "Target" + n, animal);
			checkMarker.Contents[n - 1] = animal;

			GameObject profile = Make("Profile" + n, "Untagged", card.transform);
			AddClips(profile, ("P_ani01", 1f), ("P_ani02", 2f), ("M_ani01", 1f), ("M_ani02", 2f));
			profile.AddComponent<Renderer>();
			// Type.GetType gives null when no ProfileScript_N class exists, and then the base
			// ProfileScript is added instead.
			profile.AddComponent(Type.GetType("ProfileScript_" + n) ?? typeof(ProfileScript));
			checkProfile.Contents[n - 1] = profile;
		}
		// This has to follow the loop, because Engine.Find looks "Card8" and "Card9" up by name
		// among the objects already built.
		AddEffect<Bluewhale_Particle>("WhaleEffect", 8);
		AddEffect<Dolpin_Particle>("DolphinEffect", 9);
	}

	static GameObject Make(string name, string tag = "Untagged", Transform parent = null) => new GameObject(name, parent) { tag = tag };

	static void AddClips(GameObject obj, params (string name, float length)[] clips)
	{
		Animation animation = obj.AddComponent<Animation>();
		foreach ((string name, float length) in clips) animation.AddClip(new AnimationClip(name, length), name);
	}

	static void AddSound(GameObject obj, AudioClip clip) { obj.AddComponent<AudioSource>().clip = clip; }

	/// <summary>
	/// Sets a public instance field by name; for a name the class lacks, GetField returns null and
	/// the call throws a NullReferenceException.
	/// </summary>
	static void SetField(object script, string field, object value) { script.GetType().GetField(field).SetValue(script, value); }

	/// <summary>A footprint under the animal, showing its three-second animation from the start.</summary>
	static GameObject Footprint(string name, GameObject animal)
	{
		GameObject foot = Make(name, "Untagged", animal.transform);
		AddClips(foot, ("foot", 3f));
		// The footprint clip starts at build time; it is a three-second clip with the default
		// wrap, so it stops after 90 frames of an active animal.
		foot.GetComponent<Animation>().Play("foot");
		foot.AddComponent<Renderer>();
		return foot;
	}

	static void AddEffect<T>(string name, int card) where T : MonoBehaviour, new()
	{
		// The effect hangs under the given card, with its own 3-second sound and a child object
		// that holds the ParticleSystem.
		GameObject effect = Make(name, "Untagged", Engine.Find("Card" + card).transform);
		effect.AddComponent<T>();
		AddSound(effect, new AudioClip(name + "Sound", 3f));
		effect.AddComponent<Renderer>();
		Make(name + "Particles", "Untagged", effect.transform).AddComponent<ParticleSystem>();
	}
}
