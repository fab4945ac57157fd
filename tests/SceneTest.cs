/*
 * Gives each test a freshly reset static Engine with the Player's scenes registered, its output
 * captured in Lines and PlayerPrefs kept in a temp file of its own, and on Dispose deletes that
 * file and any photos the test added. The helpers wrap taps, cards and waits so that each step
 * runs the frames the scripts need before a test asserts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test gets a fresh engine, the Player's scene setup and its own PlayerPrefs file;
/// photos it writes are removed.</summary>
public abstract class SceneTest : IDisposable
{
	const string PhotoFolder = "/mnt/sdcard/DCIM/ARCard";
	protected readonly List<string> Lines = new List<string>();
	/// <summary>
	/// The GUID in the name keeps each test's prefs apart from every other test's.
	/// </summary>
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
	/// <summary>
	/// Taken in a field initialiser, before the constructor runs, so photos left from earlier runs
	/// are kept.
	/// </summary>
	readonly string[] photosBefore = Photos();

	protected SceneTest()
	{
		// Engine's state is static and shared by every test, which is why it is reset here and why
		// parallel test runs are turned off.
		Engine.Reset();
		Engine.PrefsFile = prefs;
		Engine.Output = Lines.Add;
		Scenes.Register();
	}

	public void Dispose()
	{
		File.Delete(prefs);
		foreach (string photo in Photos().Except(photosBefore)) File.Delete(photo);
	}

	protected static string[] Photos() => Directory.Exists(PhotoFolder) ? Directory.GetFiles(PhotoFolder) : new string[0];

	protected static void Start(string scene)
	{
		Engine.LoadScene(scene);
		Engine.RunFrame();
	}

	/// <summary>Main with card n in view for the given time.</summary>
	protected static void StartWithCard(int n, float seconds)
	{
		Start("Main");
		Show(n);
		Wait(seconds);
	}

	protected static void Wait(float seconds) { Engine.Run(seconds); }

	protected static void Tap(float x, float y)
	{
		Engine.Press(x, y);
		Engine.RunFrame();
		Engine.Release();
		Engine.RunFrame();
	}

	/// <summary>Taps the centre of the control drawn with this texture in the last frame.</summary>
	protected static void TapOn(string texture)
	{
		Rect rect = Control(texture).Rect;
		Tap(rect.x + rect.width / 2, rect.y + rect.height / 2);
	}

	protected static GuiEntry Control(string texture)
	{
		// Only draws from the last frame count, and a texture that was not drawn fails the test
		// with its name.
		GuiEntry entry = Engine.Gui.FirstOrDefault(g => g.Texture == texture);
		Assert.True(entry != null, texture + " is not drawn");
		return entry;
	}

	protected static bool Drawn(string texture) => Engine.Gui.Any(g => g.Texture == texture);

	protected static void Show(int n)
	{
		// Cards are numbered from 1, and the frame lets the scripts react to the change in
		// tracking.
		Scenes.Cards[n - 1].SetTracked(true);
		Engine.RunFrame();
	}

	protected static void Hide(int n)
	{
		Scenes.Cards[n - 1].SetTracked(false);
		Engine.RunFrame();
	}

	protected static bool Shown(string name) => Engine.Shown().Contains(name);
	protected static bool Playing(string name, string clip) => Engine.Playing().Contains(name + " " + clip);
	protected static bool Sounding(string sound) => Engine.Sounds().Contains(sound);
	protected static T Script<T>(string name) => Engine.Find(name).GetComponent<T>();
}
