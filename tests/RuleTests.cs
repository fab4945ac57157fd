/*
 * Checks the rules the job tests rest on, one script at a time, mostly by reading public fields
 * right after a Show, Hide or frame. Show and Hide number cards from 1, while arrays such as
 * bStart and checkFindMarker are indexed from 0, so card n is entry n-1. Each test starts from the
 * fresh engine and prefs file that SceneTest sets up.
 */
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;

/// <summary>The rules the jobs rest on, grouped by the script that keeps them.</summary>
public class RuleTests : SceneTest
{
	// CheckMarkerScript and the animals' scripts: bStart and preScriptNum

	[Fact]
	public void AnotherCardGetsItsOwnEntrance()
	{
		// Seeing card 5 after card 3 makes 5 the previous script number, sets bStart[4] and plays
		// enter; the animal is shown a frame later.
		StartWithCard(3, 3);
		CheckMarkerScript marker = Script<CheckMarkerScript>("TrackerCheck");
		Hide(3);
		Show(5);
		Assert.Equal(5, marker.preScriptNum);
		Assert.True(marker.bStart[4]);
		Assert.True(Playing("Animal5", "enter"));
		Engine.RunFrame();
		Assert.True(Shown("Animal5"));
	}

	[Fact]
	public void TheSameCardComesBackWithoutAnEntrance()
	{
		// Card 3 lost and found again keeps preScriptNum at 3 and shows Animal3 at once, without
		// enter.
		StartWithCard(3, 3);
		CheckMarkerScript marker = Script<CheckMarkerScript>("TrackerCheck");
		Hide(3);
		Assert.False(Shown("Animal3"));
		Show(3);
		Assert.True(marker.bStart[2]);
		Assert.Equal(3, marker.preScriptNum);
		Assert.True(Shown("Animal3"));
		Assert.False(Playing("Animal3", "enter"));
	}

	[Fact]
	public void ReplayPutsAWalkedAnimalBackAndEntersAgain()
	{
		// Pressing 52 pixels above the stick point for half a second walks Animal1 off z 0; Replay
		// puts it back at z 0 facing 340, plays enter and sets the stick's defaultAngle.
		StartWithCard(1, 3);
		Engine.Press(192, 560);
		Wait(0.5f);
		Engine.Release();
		Engine.RunFrame();
		Transform animal = Engine.Find("Animal1").transform;
		Assert.NotEqual(0, animal.localPosition.z);
		TapOn("ReplayA");
		Engine.RunFrame();
		Assert.Equal(0, animal.localPosition.z);
		Assert.Equal(340, animal.localEulerAngles.y);
		Assert.True(Playing("Animal1", "enter"));
		Assert.True(Script<JoyStickScript>("JoyStick").defaultAngle);
	}

	// CheckProfileScript: with two cards in view, the first found card's profile, as the animal shown

	[Fact]
	public void MapShowsTheProfileOfTheFirstFoundCard()
	{
		// With cards 3 and 5 both in view, the map shows only card 3's profile.
		Start("Main");
		Show(3);
		Show(5);
		Wait(4);
		TapOn("OceanMapA");
		Wait(0.5f);
		Assert.True(Shown("Profile3"));
		Assert.False(Shown("Profile5"));
	}

	// BasebuttonScript: the action flags are reset once for each sighting

	[Fact]
	public void ActionFlagsAreResetOncePerSighting()
	{
		// Eat sets eat_1; losing the card clears bContent, and each new sighting, of the same card
		// or another, sets it again, clears eat_1 and roar and sets walk and walk_onClick.
		StartWithCard(1, 3);
		BasebuttonScript buttons = Script<BasebuttonScript>("GUI_base");
		TapOn("EatA");
		Wait(1);
		Assert.True(buttons.eat_1);
		Assert.True(Playing("Animal1", "eat"));

		Hide(1);
		Assert.False(buttons.bContent);
		Show(1);
		Assert.True(buttons.bContent);
		Assert.False(buttons.eat_1 || buttons.roar);
		Assert.True(buttons.walk && buttons.walk_onClick);
		Hide(1);
		Show(2);
		Assert.True(buttons.bContent);
		Assert.False(buttons.eat_1 || buttons.roar);
		Assert.True(buttons.walk && buttons.walk_onClick);
	}

	// JoyStickScript: angle and state in each quadrant, the rim

	[Theory]
	[InlineData(30, -30, 1, 45)]
	[InlineData(-30, -30, 2, 135)]
	[InlineData(-30, 30, 3, 225)]
	[InlineData(30, 30, 4, 315)]
	public void StickAngleAndStateFollowTheQuadrant(float dx, float dy, int state, float angle)
	{
		// Pressing at a third of the offset and then moving to the full offset give the same state
		// and angle, so both depend on direction alone; with y growing downward, dx 30 and dy -30
		// is up and right, state 1 at 45.
		StartWithCard(3, 3);
		JoyStickScript joy = Script<JoyStickScript>("JoyStick");
		Engine.Press(192 + dx / 3, 612 + dy / 3);
		Engine.RunFrame();
		Assert.Equal(state, joy.JoyState);
		Assert.Equal(angle, joy.MoveAngle, 3);
		Engine.Move(192 + dx, 612 + dy);
		Engine.RunFrame();
		Assert.Equal(state, joy.JoyState);
		Assert.Equal(angle, joy.MoveAngle, 3);
	}

	[Fact]
	public void KnobStaysAtTheRimPastMaxLength()
	{
		StartWithCard(3, 3);
		JoyStickScript joy = Script<JoyStickScript>("JoyStick");
		Engine.Press(192, 612);
		Engine.RunFrame();
		Engine.Move(192 - 300, 612 + 400);
		Engine.RunFrame();
		// A drag of 500 pixels, 300 left and 400 down, caps MoveLength at 720 × 0.0875 = 63, and
		// the knob's centre sits 63 from the press point in the same down-left direction.
		Assert.Equal(720 * 0.0875f, joy.MoveLength, 3);
		Rect knob = Control("JoyMainD").Rect;
		float x = knob.x + knob.width / 2 - 192, y = knob.y + knob.height / 2 - 612;
		Assert.Equal(720 * 0.0875f, Mathf.Sqrt(x * x + y * y), 2);
		Assert.True(x < 0 && y > 0);
	}

	// WalkScript: at most 8 degrees a frame, the short way round

	[Fact]
	public void WalkerTurnsTheShortWayAtMostEightDegreesAFrame()
	{
		StartWithCard(1, 3);
		Transform animal = Engine.Find("Animal1").transform;
		// dy = 30 × tan 10° puts the press 10 degrees below the right-hand axis, a stick angle of
		// 350; the facings asserted here and in JobTests fit 270 minus that angle, wrapped, so
		// 280, reached by 8 and then 2 degrees.
		Engine.Press(222, 612 + 30 * Mathf.Sin(10 * Mathf.PI / 180) / Mathf.Cos(10 * Mathf.PI / 180));
		Engine.RunFrame();
		Assert.Equal(350, Script<JoyStickScript>("JoyStick").MoveAngle, 2);
		Engine.RunFrame();
		Assert.Equal(278, animal.localEulerAngles.y, 3);
		Engine.RunFrame();
		Assert.Equal(280, animal.localEulerAngles.y, 2);
	}

	// Menu_Button: the stored choice

	[Fact]
	public void StoredChoiceOtherThanOneOrTwoShowsHelp()
	{
		// A stored 7 is neither choice, so start shows help again.
		PlayerPrefs.SetInt("TargetNum", 7);
		Start("Menu");
		Tap(640, 360);
		Assert.True(Drawn("helpBox_home"));
	}

	[Fact]
	public void RightArrowOnPageTwoStartsWithoutStoring()
	{
		Start("Menu");
		Tap(640, 360);
		// A second right arrow on page 2 starts the game but leaves TargetNum at 0, unlike
		// HelpoffA, which stores 2.
		TapOn("helpRight");
		TapOn("helpRight");
		Wait(0.3f);
		Assert.Equal("Loading", Engine.SceneName);
		Assert.Equal(0, PlayerPrefs.GetInt("TargetNum"));
	}

	// DefaultTrackableEventHandler: the card's state

	[Fact]
	public void LostFlagIsSetOnlyForAFoundCardAndClearedWhenFoundAgain()
	{
		Start("Main");
		DefaultTrackableEventHandler card = Script<DefaultTrackableEventHandler>("Card4");
		// Hiding a card that was never found sets neither flag; Lost_Flag is set only after a find
		// and is cleared by the next.
		Hide(4);
		Assert.False(card.Lost_Flag || card.markerfindFlag);
		Show(4);
		Assert.True(card.markerfindFlag);
		Hide(4);
		Assert.True(card.Lost_Flag);
		Assert.False(card.markerfindFlag);
		Show(4);
		Assert.False(card.Lost_Flag);
	}

	// Harmless mistakes change nothing and throw nothing

	[Fact]
	public void TapOnEmptyScreenHideOfAnUnseenCardAndPressOutsideTheStickChangeNothing()
	{
		StartWithCard(3, 3);
		// Any change these steps made would show in the printed lines or in the screen text, which
		// drops the first line of Engine.Look() before comparing.
		string before = Screen();
		Lines.Clear();
		Tap(640, 100);
		Hide(4);
		Engine.Release();
		Engine.Press(900, 200);
		Engine.RunFrame();
		Assert.False(Script<JoyStickScript>("JoyStick").touchIn);
		Engine.Release();
		Engine.RunFrame();
		Assert.Empty(Lines);
		Assert.Equal(before, Screen());
	}

	static string Screen() => string.Join("\n", Engine.Look().Split('\n').Skip(1));
}
