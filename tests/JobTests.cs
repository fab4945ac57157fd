/*
 * Drives the Menu, Loading and Main scenes the way a user would, through SceneTest's helpers: taps
 * and drags go through Engine.Press, Move and Release, cards come and go through Show and Hide,
 * and time passes frame by frame or through Wait. Each test then reads what the last frame drew,
 * which objects are shown, which clips and sounds play, and a few script fields. An assertion only
 * holds once enough frames have run after the step that causes it, so the waits are chosen to
 * bracket the scripts' timings, such as a scene change that must not have happened at 0.1 s but
 * must have by 0.2 s.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Vuforia;
using Xunit;

/// <summary>One short test for each job of shared/jobs.md, driven as a user drives the Player.</summary>
public class JobTests : SceneTest
{
	/// <summary>
	/// Point 640,360 is where the tests expect the Menu's start button to be hit, as the start clip
	/// it plays shows.
	/// </summary>
	static void TapStart() { Tap(640, 360); }

	/// <summary>How far card n's music has played; the stand-in keeps this to itself, as no script reads it.</summary>
	static float MusicTime(int n) =>
		(float)typeof(AudioSource).GetField("time", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Engine.Find("Card" + n).GetComponent<AudioSource>());

	/// <summary>From page 1: right to page 2, left back, right again and close.</summary>
	static void TurnHelpPagesAndClose()
	{
		// Expects help already open on its first page; callers open it from the Menu's start or
		// HelpA, or from Main's HelpA button.
		Assert.True(Drawn("helpBox_home"));
		TapOn("helpRight");
		Assert.True(Drawn("helpBox_main"));
		TapOn("helpLeft");
		Engine.RunFrame();
		Assert.True(Drawn("helpBox_home"));
		TapOn("helpRight");
		TapOn("close");
		Engine.RunFrame();
		// Neither page's box may still be drawn once close has had a frame.
		Assert.False(Drawn("helpBox_home") || Drawn("helpBox_main"));
	}

	/// <summary>
	/// TargetNum starts unset in each test's own prefs file, so the first start shows help;
	/// HelpoffA on page 2 stores 2, and the second start reads it back and skips help.
	/// </summary>
	[Fact]
	public void MenuStartShowsHelpTheFirstTimeThenStoresTheChoice()
	{
		Start("Menu");
		TapStart();
		Assert.True(Playing("MenuButtons", "start"));
		Assert.True(Sounding("MenuButtons click once"));
		Assert.True(Drawn("helpBox_home"));
		TapOn("helpRight");
		Assert.True(Drawn("helpBox_main"));
		TapOn("HelpoffA");
		Assert.Equal(2, PlayerPrefs.GetInt("TargetNum"));
		Wait(0.3f);
		Assert.Equal("Loading", Engine.SceneName);

		// Start reloads Menu in the same engine and prefs file, so the stored 2 is still there.
		Start("Menu");
		TapStart();
		Assert.False(Drawn("helpBox_home"));
		// With the choice stored, the scene still waits before loading: it is Menu at 0.1 s and
		// Loading by 0.3 s.
		Wait(0.1f);
		Assert.Equal("Menu", Engine.SceneName);
		Wait(0.2f);
		Assert.Equal("Loading", Engine.SceneName);
	}

	[Fact]
	public void MenuHelpTurnsPagesAndClosesAndBlocksStart()
	{
		Start("Menu");
		TapOn("HelpA");
		Assert.True(Drawn("helpBox_home"));
		TapStart();
		// While help is open, tapping start must not play the button's start clip.
		Assert.False(Playing("MenuButtons", "start"));
		TurnHelpPagesAndClose();
	}

	[Fact]
	public void MenuCharacterPingPongsWithoutEnd()
	{
		Start("Menu");
		// Ten seconds in, ani01 must still be playing, and its wrap mode is read from the
		// Animation component.
		Wait(10);
		Assert.True(Playing("MenuCharacter", "ani01"));
		Assert.Equal(WrapMode.PingPong, Script<Animation>("MenuCharacter")["ani01"].wrapMode);
	}

	[Fact]
	public void LoadingDrawsTheBarThenMainReplacesIt()
	{
		Start("Loading");
		Assert.True(Drawn("bar_bg") && Drawn("bar") && Drawn("bar_icon"));
		Wait(0.5f);
		// The bar's width shrinks as loading progresses; at progress 0.25 it is 1024 × 0.75 = 768,
		// allowed 1 pixel off.
		Assert.Equal(1024 * (1 - Script<Loading>("Loading").async.progress), Control("bar").Rect.width, 1);
		Wait(0.7f);
		Assert.Equal("Main", Engine.SceneName);
	}

	[Fact]
	public void CardRecognitionSwapsScanAndAnimalAndSetsAutofocus()
	{
		// CameraDevice.Instance is one static object shared by all tests, so clearing the mode
		// first makes the later assert prove this scene set it.
		CameraDevice.Instance.Mode = null;
		Start("Main");
		// The AR camera fires its started callbacks on its first Update, so a short wait is enough
		// for focus to be set.
		Wait(0.1f);
		Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.Mode);
		Assert.True(Playing("Scan", "ani01") && Shown("Scan"));
		Assert.False(Drawn("Bt_bg"));

		Show(3);
		Wait(0.1f);
		Assert.False(Playing("Scan", "ani01") || Shown("Scan"));
		// Only the seen card's animal is shown among the Animal objects.
		Assert.Equal(new[] { "Animal3" }, Engine.Shown().Where(s => s.StartsWith("Animal")));
		foreach (string texture in new[] { "Bt_bg", "show_btn", "OceanMapA", "EventA", "CameraA", "EatA" }) Assert.True(Drawn(texture), texture);

		Hide(3);
		// Losing the card brings the scan animation back in the same frame, with no wait.
		Assert.True(Playing("Scan", "ani01") && Shown("Scan"));
		Assert.False(Shown("Animal3"));
		Show(5);
		Wait(0.1f);
		Assert.Equal(new[] { "Animal5" }, Engine.Shown().Where(s => s.StartsWith("Animal")));

		// Cleared again so that pausing is seen to leave the mode unset and resuming to set
		// continuous autofocus anew.
		CameraDevice.Instance.Mode = null;
		Engine.Pause(true);
		Assert.Null(CameraDevice.Instance.Mode);
		Engine.Pause(false);
		Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.Mode);
	}

	[Theory]
	[InlineData(1)] [InlineData(2)] [InlineData(3)] [InlineData(4)] [InlineData(5)]
	[InlineData(6)] [InlineData(7)] [InlineData(8)] [InlineData(9)] [InlineData(10)]
	[InlineData(11)] [InlineData(12)] [InlineData(13)] [InlineData(14)] [InlineData(15)]
	public void AnimalEntersThenWaitsWithMusicUntilHiddenAndWaitsAgainWhenSeenAgain(int n)
	{
		// Sound names read object, clip and once or loop: Animal n carries the voice clips and
		// Card n the music.
		StartWithCard(n, 0.1f);
		Assert.True(Playing("Animal" + n, "enter"));
		Assert.True(Sounding("Animal" + n + " 0_enter once"));
		Assert.True(Sounding("Card" + n + " music" + n + " loop"));
		// By 2.6 s enter has given way to wait; three more seconds check that wait loops rather
		// than ends.
		Wait(2.5f);
		Assert.True(Playing("Animal" + n, "wait"));
		Assert.True(Sounding("Animal" + n + " 1_wait loop"));
		Wait(3);
		Assert.True(Playing("Animal" + n, "wait"));
		Assert.True(Sounding("Animal" + n + " 1_wait loop"));

		// Losing the card stops every clip and sound of both the animal and its card.
		Hide(n);
		Assert.DoesNotContain(Engine.Playing(), p => p.StartsWith("Animal" + n + " "));
		Assert.DoesNotContain(Engine.Sounds(), s => s.StartsWith("Animal" + n + " ") || s.StartsWith("Card" + n + " "));

		// Seen again, the animal goes straight to wait without replaying enter.
		Show(n);
		Assert.True(Playing("Animal" + n, "wait"));
		Assert.True(Sounding("Animal" + n + " 1_wait loop"));
		TapOn("OceanMapA");
		Wait(1);
		// Music has resumed and keeps advancing while the map is open; MusicTime reads the private
		// time field by reflection.
		Assert.True(MusicTime(n) > 0.5f);
	}

	[Fact]
	public void EatPlaysWithItsSoundThenWaits()
	{
		StartWithCard(3, 3);
		TapOn("EatA");
		Wait(0.1f);
		Assert.True(Playing("Animal3", "eat"));
		Assert.True(Sounding("Animal3 3_eat once"));
		// JoyHide is drawn in place of the stick while eat plays, and JoyBg is back once wait
		// returns.
		Assert.True(Drawn("JoyHide"));
		Wait(3);
		Assert.True(Playing("Animal3", "wait"));
		Assert.True(Drawn("JoyBg"));
	}

	[Fact]
	public void OceanMapShowsTheCardsMapUntilHome()
	{
		StartWithCard(3, 3);
		TapOn("OceanMapA");
		Engine.RunFrame();
		// The map hides the menu bar, Replay, Help and the stick, and shows only the profile of
		// the card in view.
		Assert.False(Drawn("Bt_bg") || Drawn("ReplayA") || Drawn("HelpA") || Drawn("JoyBg"));
		Assert.True(Shown("CanvasPanel") && Shown("Profile3"));
		Assert.False(Shown("Animal3") || Shown("Profile5"));
		Assert.True(Playing("Profile3", "M_ani02"));
		// HomeA on the map returns to the AR view in Main, whereas from the AR view it loads Menu.
		TapOn("HomeA");
		Engine.RunFrame();
		Assert.True(Drawn("Bt_bg"));
		Assert.False(Shown("CanvasPanel") || Shown("Profile3"));
		Assert.Equal("Main", Engine.SceneName);
	}

	[Fact]
	public void ProfilePlaysItsIntroOnceThenLoops()
	{
		StartWithCard(3, 3);
		TapOn("EventA");
		Engine.RunFrame();
		Assert.False(Drawn("Bt_bg"));
		Assert.True(Shown("CanvasPanel") && Shown("Profile3"));
		Assert.True(Playing("Profile3", "P_ani01"));
		// P_ani01 has given way to P_ani02 by 1.2 s, and 3 s later P_ani02 still plays while
		// P_ani01 has not come back.
		Wait(1.2f);
		Assert.True(Playing("Profile3", "P_ani02"));
		Wait(3);
		Assert.True(Playing("Profile3", "P_ani02"));
		Assert.False(Playing("Profile3", "P_ani01"));
	}

	[Fact]
	public void PhotoIsCapturedSavedSharedAndClosed()
	{
		StartWithCard(3, 3);
		// Shutter and the capture_ing overlay come within the tap's frames; one more frame shows
		// the taken 1280x720 picture with save, share and close.
		TapOn("CameraA");
		Assert.True(Sounding("GUI_base shutter once"));
		Assert.True(Drawn("capture_ing"));
		Engine.RunFrame();
		Assert.False(Drawn("capture_ing") || Drawn("Bt_bg"));
		foreach (string texture in new[] { "captureBack", "texture 1280x720", "captureSaveA", "captureShareA", "close" }) Assert.True(Drawn(texture), texture);

		string[] before = Photos();
		TapOn("captureSaveA");
		// Saving adds exactly one file, found by comparing folder listings.
		string photo = Assert.Single(Photos().Except(before));
		byte[] png = File.ReadAllBytes(photo);
		// EncodeToPNG writes the 8-byte signature, then IHDR's length and type, then width and
		// height big-endian, so bytes 16 to 23 give 5 × 256 = 1280 and 2 × 256 + 208 = 720.
		Assert.Equal(new byte[] { 0, 0, 5, 0, 0, 0, 2, 208 }, png.Skip(16).Take(8));
		// The save is also reported to the media scanner, as the lines printed with the android:
		// prefix show.
		Assert.Contains(Lines, l => l.StartsWith("android: new android.content.Intent(android.intent.action.MEDIA_SCANNER_SCAN_FILE, android.net.Uri.parse(file:///sdcard/DCIM/ARCard/"));
		Assert.Contains(Lines, l => l.Contains("sendBroadcast"));
		Assert.True(Drawn("captureSave_ok"));
		// The save notice stays for at least 2.5 s and is gone by 3.5 s.
		Wait(2.5f);
		Assert.True(Drawn("captureSave_ok"));
		Wait(1);
		Assert.False(Drawn("captureSave_ok"));

		// Share sends the saved file as EXTRA_STREAM in an ACTION_SEND intent of type image/png,
		// started from the current activity.
		TapOn("captureShareA");
		Assert.Contains(Lines, l => l == "android: android.content.Intent.setAction(ACTION_SEND)");
		Assert.Contains(Lines, l => l.StartsWith("android: android.content.Intent.putExtra(EXTRA_STREAM, android.net.Uri.parse(file:///sdcard/DCIM/ARCard/") && l.EndsWith(".png))"));
		Assert.Contains(Lines, l => l == "android: android.content.Intent.setType(image/png)");
		Assert.Contains(Lines, l => l.EndsWith("currentActivity.startActivity(android.content.Intent)"));

		TapOn("close");
		Engine.RunFrame();
		Assert.False(Drawn("captureBack"));
		Assert.True(Drawn("Bt_bg"));
	}

	[Fact]
	public void MenuBarSlidesOutAndBackOverTenFrames()
	{
		StartWithCard(3, 1);
		// Kept so that the bar's return can be checked against where it started.
		float shownAt = Control("Bt_bg").Rect.x;
		TapOn("show_btn");
		float previous = Control("Bt_bg").Rect.x;
		// Each of ten frames moves the bar right, and the tenth puts it at Screen.width, off the
		// right edge.
		for (int frame = 0; frame < 10; frame++)
		{
			Engine.RunFrame();
			Assert.True(Control("Bt_bg").Rect.x > previous);
			previous = Control("Bt_bg").Rect.x;
		}
		Assert.Equal(Screen.width, previous);
		Assert.True(Drawn("hidden_btn"));
		TapOn("hidden_btn");
		Wait(0.5f);
		Assert.Equal(shownAt, Control("Bt_bg").Rect.x);
		Assert.True(Drawn("show_btn"));
	}

	[Fact]
	public void ReplayHelpAndHomeButtons()
	{
		// During the entrance Replay is drawn disabled as ReplayD, and by 2.6 s it is ReplayA and
		// can be tapped.
		StartWithCard(3, 0.1f);
		Assert.True(Drawn("ReplayD"));
		Assert.False(Drawn("ReplayA"));
		Wait(2.5f);
		TapOn("ReplayA");
		Engine.RunFrame();
		Assert.True(Playing("Animal3", "enter"));
		Assert.True(Sounding("Animal3 0_enter once"));
		Assert.True(Drawn("ReplayD"));

		TapOn("HelpA");
		Assert.True(Drawn("helpBox_home"));
		TurnHelpPagesAndClose();

		TapOn("HomeA");
		Assert.Equal("Menu", Engine.SceneName);
	}

	[Fact]
	public void JoystickFollowsTheDragAndRecentresOnRelease()
	{
		// At 0.1 s the stick is hidden (JoyHide); it becomes usable once the entrance has ended.
		StartWithCard(3, 0.1f);
		Assert.True(Drawn("JoyHide"));
		Wait(2.5f);
		Assert.True(Drawn("JoyBg"));
		JoyStickScript joy = Script<JoyStickScript>("JoyStick");
		// 192,612 is the stick point these tests press; moving 30 left and 30 up gives state 2 at
		// 135 degrees, because screen y grows downward.
		Engine.Press(192, 612);
		Engine.RunFrame();
		Engine.Move(192 - 30, 612 - 30);
		Engine.RunFrame();
		Assert.True(joy.touchIn);
		Assert.Equal(2, joy.JoyState);
		Assert.Equal(135, joy.MoveAngle, 3);
		// Release clears touchIn on the next frame, and one frame later the knob's rect is at
		// 156,576, 36 pixels left of and above the press point.
		Engine.Release();
		Engine.RunFrame();
		Assert.False(joy.touchIn);
		Engine.RunFrame();
		Rect knob = Control("JoyMainA").Rect;
		Assert.Equal(156, knob.x, 3);
		Assert.Equal(576, knob.y, 3);

		// A press far from the stick does not take hold of it.
		Engine.Press(600, 300);
		Engine.RunFrame();
		Assert.False(joy.touchIn);
	}

	[Fact]
	public void WalkTurnsAndMovesTheAnimalWithItsSoundThenWaits()
	{
		StartWithCard(1, 0.5f);
		// Both feet are shown at 0.5 s and gone by 3.1 s.
		Assert.True(Shown("FootR1") && Shown("FootL1"));
		Wait(2.6f);
		Assert.False(Shown("FootR1") || Shown("FootL1"));
		Transform animal = Engine.Find("Animal1").transform;
		Engine.Press(192, 612);
		Engine.RunFrame();
		// Pushing straight up turns Animal1 from 270 towards 180 at 8 degrees a frame, starting
		// one frame after the stick reads the move.
		Engine.Move(192, 512);
		Engine.RunFrame();
		Engine.RunFrame();
		Assert.Equal(270 - 8, animal.localEulerAngles.y, 3);
		Engine.RunFrame();
		Assert.Equal(270 - 16, animal.localEulerAngles.y, 3);
		Wait(1);
		// After a second the 90-degree turn is done and walking has moved the animal to negative
		// z.
		Assert.Equal(180, animal.localEulerAngles.y, 3);
		Assert.True(animal.localPosition.z < 0);
		Assert.True(Playing("Animal1", "walk"));
		Assert.True(Sounding("Animal1 2_walk loop"));
		Engine.Release();
		// Within 0.2 s of release the animal is back to wait.
		Wait(0.2f);
		Assert.True(Playing("Animal1", "wait"));
		Assert.True(Sounding("Animal1 1_wait loop"));
	}

	[Theory]
	[InlineData(8, "WhaleEffect")]
	[InlineData(9, "DolphinEffect")]
	public void ParticlesPlayWhileTheAnimalEnters(int card, string effect)
	{
		StartWithCard(card, 0.2f);
		// Cards 8 and 9 show an effect object, its particles and its sound during the entrance,
		// and no printed line may mention an exception.
		Assert.DoesNotContain(Lines, l => l.Contains("Exception"));
		Assert.True(Shown(effect));
		Assert.True(Playing(effect + "Particles", "particles"));
		Assert.True(Sounding(effect + " " + effect + "Sound once"));
		Wait(2.5f);
		// By 2.7 s, after the entrance, all three are gone.
		Assert.False(Shown(effect));
		Assert.False(Playing(effect + "Particles", "particles"));
		Assert.False(Sounding(effect + " " + effect + "Sound once"));
	}

	[Fact]
	public void HomeButtonClicksAndLoadsMenuAfterAFifthOfASecond()
	{
		Start("Main");
		// Home_Onclick is sent straight to the Home-tagged object, and SendMessage must report
		// true.
		Assert.True(Engine.SendMessage(GameObject.FindGameObjectWithTag("Home"), "Home_Onclick"));
		Engine.RunFrame();
		Assert.True(Sounding("HomeButton click once"));
		// Menu loads only after a delay: it is still Main 0.1 s after the click frame and Menu by
		// 0.2 s.
		Wait(0.1f);
		Assert.Equal("Main", Engine.SceneName);
		Wait(0.1f);
		Assert.Equal("Menu", Engine.SceneName);
	}

	[Fact]
	public void LostCardClearsItsEntry()
	{
		Start("Main");
		CheckFindMarkerScript check = Script<CheckFindMarkerScript>("TrackerCheck");
		// Entries are indexed by card number minus one, so 2 and 4 stand for cards 3 and 5; they
		// are set by hand.
		check.checkFindMarker[2] = true;
		check.checkFindMarker[4] = true;
		Show(3);
		Assert.True(check.checkFindMarker[2]);
		Hide(3);
		// After card 3 is lost and a frame has run, only its entry is cleared and Lost_Num names
		// it.
		Engine.RunFrame();
		Assert.False(check.checkFindMarker[2]);
		Assert.True(check.checkFindMarker[4]);
		Assert.Equal(3, check.Lost_Num);
	}

	[Fact]
	public void PanelRenderHidesThePanelOnceRoarTurnsFalse()
	{
		StartWithCard(3, 3);
		TapOn("OceanMapA");
		// Panel_Render is added by hand after the map opens; the panel stays while card 3 is
		// tracked and is hidden once the card is lost and HomeA is tapped.
		new GameObject("PanelRender").AddComponent<Panel_Render>();
		Wait(0.2f);
		Assert.True(Shown("CanvasPanel"));
		Hide(3);
		TapOn("HomeA");
		Wait(0.1f);
		Assert.False(Shown("CanvasPanel"));
		Assert.True(Engine.Find("GUI_base").activeInHierarchy);
	}
}
