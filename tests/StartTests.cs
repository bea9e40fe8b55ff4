/*
 * Checks the first start and the tutorial. A first start without tutorial_done lands in "10
 * Tutorial" and records start_date only once. Tutorial tests open that scene through Play.Start,
 * run one more frame and drive its GameManagerTutorial with timed runs and swipes.
 */
using System;
using Soomla;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartSetsUpOnceAndOpensTheTutorialUntilItIsDone ()
	{
		Play.Start (tutorialDone: false);
		Assert.Equal ("10 Tutorial", Play.Scene);
		Assert.Equal (0, Play.Balance ("currency_coin"));
		Assert.NotNull (Soomla.Levelup.SoomlaLevelUp.GetLevel ("world2_11"));
		// Saved so a second start can be shown to leave the date unchanged.
		string firstStart = KeyValueStorage.GetValue ("start_date");
		Assert.True ((DateTime.Now - SoomlaStart.startDate).TotalMinutes < 1);

		KeyValueStorage.SetValue ("tutorial_done", "done");
		Engine.Load ("01 Start");
		Engine.Step ();
		Assert.Equal ("02 Main Menu", Play.Scene);
		Assert.Equal (firstStart, KeyValueStorage.GetValue ("start_date"));
	}
}

public class TutorialTests
{
	/// <summary>
	/// route[0] is never swiped, because the loop starts at index 1. route[i] is swiped after
	/// running moves[i-1] * 0.5 + 0.2 s; the first Up swipe comes after 8 * 0.5 + 0.2 = 4.2 s.
	/// </summary>
	static readonly Directions[] route = { Directions.Right, Directions.Up, Directions.Right, Directions.Up, Directions.Left, Directions.Down,
		Directions.Right, Directions.Down, Directions.Left, Directions.Down, Directions.Left, Directions.Up, Directions.Right, Directions.Down };
	static readonly int[] moves = { 8, 8, 5, 2, 13, 6, 5, 1, 3, 1, 1, 2, 9, 3 };

	/// <summary>
	/// Maps a direction to a swipe angle in degrees: Up 90, Down -135, Right -45, and anything else
	/// 135.
	/// </summary>
	static float Angle (Directions d)
	{
		return d == Directions.Up ? 90 : d == Directions.Down ? -135 : d == Directions.Right ? -45 : 135;
	}

	/// <summary>
	/// The extra Step runs one tutorial frame before its manager is looked up.
	/// </summary>
	static GameManagerTutorial Tutorial ()
	{
		Play.Start (tutorialDone: false);
		Engine.Step ();
		return Play.Find<GameManagerTutorial> ();
	}

	[Fact]
	public void TheScriptedRouteEatsSixFoodsAndWinsWithThreeStars ()
	{
		GameManagerTutorial tutorial = Tutorial ();
		for (int i = 1; i < route.Length; i++) {
			Engine.Run (moves [i - 1] * 0.5f + 0.2f);
			EasyTouch.Swipe (Angle (route [i]));
		}
		// Three seconds cover the last leg of moves[13] = 3 and the opening of the win panel.
		Engine.Run (3);

		Assert.Equal ("6/6", tutorial.foodText.text);
		Assert.True (tutorial.WinPanel.activeSelf);
		Assert.True (Play.Shown ("Star3"));
		Assert.EndsWith (" s", tutorial.timeText.text);
		Assert.Equal ("done", KeyValueStorage.GetValue ("tutorial_done"));
		// Finishing writes gift_time, so the gift is not yet due.
		Assert.False (Gift.IsTimeForGift ());
		Assert.NotNull (KeyValueStorage.GetValue ("gift_time"));
	}

	[Fact]
	public void OnlyThePromptedSwipeReleasesTheSnakeAndATapStepsAtOnce ()
	{
		GameManagerTutorial tutorial = Tutorial ();
		// 4.2 s matches the first leg of 8 moves, when the hand prompt must be showing.
		Engine.Run (4.2f);
		Assert.True (tutorial.HandAnimator.GetBool ("Hand UpRight Trigger"));
		EasyTouch.Swipe (-135);
		Engine.Run (1);
		// After the -135 swipe, which is Down by Angle, the head is expected at (-26, 10).
		Assert.Equal (new[] { -26, 10 }, new[] { Play.Head.x, Play.Head.y });

		EasyTouch.Swipe (90);
		Engine.Run (0.1f);
		// The Up swipe moves the head from y 10 to 12 within 0.1 s, and a tap moves it to 14 on
		// the next frame.
		Assert.Equal (12, Play.Head.y);
		EasyTouch.Tap ();
		Engine.Step ();
		Assert.Equal (14, Play.Head.y);
	}

	[Fact]
	public void ACrashOpensTheLosePanel ()
	{
		GameManagerTutorial tutorial = Tutorial ();
		SnakeHead.ActionGameOver ();
		// The lose panel is still hidden at 0.4 s and opens by 0.6 s.
		Engine.Run (0.4f);
		Assert.False (tutorial.LosePanel.activeSelf);
		Engine.Run (0.2f);
		Assert.True (tutorial.LosePanel.activeSelf);
	}

	[Fact]
	public void NavigationPauseAndTheFirstLevel ()
	{
		GameManagerTutorial tutorial = Tutorial ();
		tutorial.Pause ();
		Assert.True (tutorial.PausePanel.activeSelf);
		// Pause stops time by setting the scale to 0, and UnPause restores 1.
		Assert.Equal (0, Time.timeScale);
		tutorial.UnPause ();
		Assert.Equal (1, Time.timeScale);
		tutorial.LoadCharacterSelect ();
		Engine.Step ();
		Assert.Equal ("04 Character Select", Play.Scene);

		tutorial = Tutorial ();
		tutorial.ReloadLevel ();
		Engine.Step ();
		Assert.Equal ("10 Tutorial", Play.Scene);
		Play.Find<GameManagerTutorial> ().LoadStart ();
		Engine.Step ();
		Assert.Equal ("02 Main Menu", Play.Scene);

		Tutorial ().LoadFirstLevel ();
		Engine.Step ();
		Assert.Equal ("world1_0", Play.Scene);
		// The world id is the first seven characters of "world1_0", and the level is its index
		// plus one, as in Play.Level.
		Assert.Equal ("world1_", MainController.currentWorldID);
		Assert.Equal (1, MainController.currentLevel);
	}
}
