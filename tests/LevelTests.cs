/*
 * Plays rounds of the classic snake level through the Play and Engine helpers. The rounds cover
 * turning, winning with stars and leaderboard rows, losing, coins, the magnet, scissors, the
 * lost-food arrow, pause, scene buttons, login and ads. Every wait is in seconds of game time,
 * advanced by Engine.Run and Engine.Step. The expectations show the head moving two grid units per
 * step, about every half second, with grid y taken from world z.
 */
using System.Linq;
using Soomla;
using Soomla.Levelup;
using UnityEngine;
using Xunit;

public class SteerTests
{
	[Fact]
	public void TheSnakeStepsTurnsAndGrowsByTheFoodItEats ()
	{
		GameManagerClassic level = Play.Level ();
		Transform area = Play.Find<Transform> ("Area");
		// The area is centred at (-6, -6) and scaled by 4, so it spans -8 to -4 on both axes, the
		// range the spawned food must fall in.
		area.position = new Vector3 (-6, 0, -6);
		area.localScale = new Vector3 (4, 1, 4);
		// 0.55 s allows exactly one step, from x 0 to x 2.
		Engine.Run (0.55f);
		Assert.Equal (2, Play.Head.x);
		Engine.Run (0.5f);
		SnakeBit food = Play.Food ();
		Assert.InRange (food.x, -8, -4);
		Assert.InRange (food.y, -8, -4);
		EasyTouch.Swipe (90);
		Engine.Step ();
		Assert.Equal (Directions.Up, Play.Head.currentDirection);

		// The food found above is moved two steps ahead of the head, and 1.1 s covers both steps.
		// It is eaten, becomes the bit behind the head, stops being food and is replaced by new
		// food.
		Play.PlaceFood (Play.Head.x, Play.Head.y + 4);
		Engine.Run (1.1f);
		Assert.Equal ("1/3", level.foodText.text);
		Assert.True (Play.Head.nextBit == food && !food.food);
		Assert.NotSame (food, Play.Food ());
		Assert.InRange (level.energyBar.valueF, 0.9f, 0.99f);
	}

	/// <summary>
	/// The cases fit a swipe angle taken relative to the heading, where right is 0 and up is 90. A
	/// difference of -100 or -90 turns clockwise, +80 turns counterclockwise, and -30 is too small
	/// to turn.
	/// </summary>
	[Theory]
	[InlineData (Directions.Right, -100, Directions.Down)]
	[InlineData (Directions.Right, -30, Directions.Right)]
	[InlineData (Directions.Up, 0, Directions.Right)]
	[InlineData (Directions.Up, 170, Directions.Left)]
	public void ASwipeTurnsByItsAngleFromTheHeading (Directions heading, float angle, Directions turned)
	{
		Play.Level ();
		if (heading == Directions.Up) {
			Play.Up ();
		}
		// Running 0.2 s past the step keeps the swipe from falling just after it, where it would
		// rewrite that step instead.
		Play.NextStep ();
		Engine.Run (0.2f);
		EasyTouch.Swipe (angle);
		Engine.Step ();
		Assert.Equal (turned, Play.Head.currentDirection);
	}

	[Fact]
	public void ATurnJustAfterAStepRewritesItAndATapStepsEarly ()
	{
		Play.Level ();
		// After one step the head is at (2, 0). A swipe up right away replaces that step, so the
		// head goes to (0, 2) rather than turning at (2, 0).
		Play.NextStep ();
		Assert.Equal (2, Play.Head.x);
		EasyTouch.Swipe (90);
		Engine.Step ();
		Assert.Equal (new[] { 0, 2 }, new[] { Play.Head.x, Play.Head.y });

		Engine.Run (0.2f);
		// A tap 0.2 s into the next step moves the head from y 2 to y 4 at once.
		EasyTouch.Tap ();
		Engine.Step ();
		Assert.Equal (4, Play.Head.y);
	}
}

public class WinTests
{
	/// <summary>
	/// Returns the leaderboard rows as name and score text joined by a space, in display order.
	/// </summary>
	public static string[] Rows ()
	{
		return Play.Find<GameManagerClassic> ().ScoreScrollList.GetComponentsInChildren<ScoreEntryController> ()
			.Select (r => r.textName.text + " " + r.textScore.text).ToArray ();
	}

	[Fact]
	public void EatingTheGoalWinsTheLevel ()
	{
		GameManagerClassic level = Play.Level ();
		// Eating 3, the food goal, wins the level, but the win panel opens only within the next
		// 1.3 s.
		Play.Eat (3);
		Assert.False (level.WinPanel.activeSelf);
		Engine.Run (1.3f);

		Assert.True (level.WinPanel.activeSelf && Play.Shown ("Star3"));
		string best = KeyValueStorage.GetValue ("world1_0");
		Assert.Equal (best + " s", level.timeText.text);
		Assert.Equal (3, SoomlaLevelUp.GetLevel ("world1_0").GetSingleScore ().Record);
		Assert.True (SoomlaLevelUp.GetLevel ("world1_1").CanStart ());
		Assert.Equal (3, Play.Balance ("currency_star"));
		Assert.Equal (new[] { "You " + best + "s", "Bunny 20s", "Hippo 40s", "Snail 60s" }, Rows ());
	}

	/// <summary>
	/// After eating two, waiting 25, 45 or 65 s before the third gives 2, 1 or 0 stars shown. The
	/// star currency paid is at least 1 in every case.
	/// </summary>
	[Theory]
	[InlineData (25, 2)]
	[InlineData (45, 1)]
	[InlineData (65, 0)]
	public void StarsCountTheWholeSecondsAgainstPerfectTime (float wait, int stars)
	{
		GameManagerClassic level = Play.Level ();
		Play.Eat (2);
		Engine.Run (wait);
		Play.PlaceFood (Play.Head.x, Play.Head.y + 4);
		Engine.Run (2.3f);
		Assert.Equal (stars, Enumerable.Range (1, 3).Count (i => Play.Shown ("Star" + i)));
		Assert.Equal (System.Math.Max (1, stars), Play.Balance ("currency_star"));
	}

	[Fact]
	public void ABetterRunGrantsTheRiseOfTheRecordInStars ()
	{
		Play.Level ();
		Play.Eat (2);
		// The first run takes over 45 s and pays 1 star. The quick second run reaches 3 stars, and
		// the balance of 3 shows it paid only the rise of 2.
		Engine.Run (45);
		Play.PlaceFood (Play.Head.x, Play.Head.y + 4);
		Engine.Run (2.3f);
		Play.Find<GameManagerClassic> ().ReloadLevel ();
		Engine.Step ();
		Play.Eat (3);
		Engine.Run (1);
		Assert.Equal (3, Play.Balance ("currency_star"));
	}

	[Fact]
	public void TheLocalBestKeepsTheLowestTimeAndStandsAmongThePacemakers ()
	{
		GameManagerClassic level = Play.Level ();
		Engine.Step ();
		// Of the times 30 and 45, only the lower is kept, and it sorts between Bunny at 20 s and
		// Hippo at 40 s.
		level.PostScoreSoomla ("world1_0", 30);
		level.PostScoreSoomla ("world1_0", 45);
		level.ShowLeaderboars (null);
		Assert.Equal (new[] { "Bunny 20s", "You 30s", "Hippo 40s", "Snail 60s" }, Rows ());

		MainController.CurrentCharacterID = "char_cat";
		// With a character chosen, posting also stores its id under the level id followed by char.
		level.PostScoreSoomla ("world1_0", 30);
		Assert.Equal ("char_cat", KeyValueStorage.GetValue ("world1_0char"));
	}
}

public class LoseTests
{
	[Fact]
	public void HittingATreeLosesTheLevelAndOpensTheLosePanelOnce ()
	{
		GameManagerClassic level = Play.Level ();
		// After 3 s the head has hit the tree, so the die trigger is set and the level has ended.
		// The lose panel then waits about 1.5 s more.
		Engine.Run (3);
		Assert.True (Play.Head.animators [0].GetBool ("Die Trigger"));
		Assert.Equal (Level.LevelState.Ended, SoomlaLevelUp.GetLevel ("world1_0").State);
		Assert.False (level.LosePanel.activeSelf);
		Engine.Run (1.5f);
		Assert.True (level.LosePanel.activeSelf);

		// Calling GameOver again after hiding the panel does not reopen it.
		level.LosePanel.SetActive (false);
		level.GameOver ();
		Engine.Run (2);
		Assert.False (level.LosePanel.activeSelf);
		Assert.False (SoomlaLevelUp.GetLevel ("world1_0").IsCompleted ());
	}

	[Theory]
	[InlineData ("Box", "Die Trigger")]
	[InlineData ("Car", "Splash Trigger")]
	public void ABoxStrikesTheSnakeAndAVehicleSplashesIt (string obstacle, string trigger)
	{
		GameManagerClassic level = Play.Level ();
		// The obstacle is placed at x 6, three steps ahead. Only its own trigger gets set, and
		// only the box adds the thunderbolt.
		Play.Find<Transform> (obstacle).position = new Vector3 (6, 0, 0);
		Engine.Run (1.8f);
		Assert.Equal (new[] { trigger }, new[] { "Die Trigger", "Splash Trigger" }.Where (Play.Head.animators [0].GetBool));
		Assert.Equal (obstacle == "Box", Play.Shown ("CFXM_Thunderbolt(Clone)"));
		Engine.Run (1.5f);
		Assert.True (level.LosePanel.activeSelf);
	}

	[Fact]
	public void RunningIntoTheTailPastItsFirstTwoBitsLoses ()
	{
		GameManagerClassic level = Play.Level ();
		// Raising the goal to 10 keeps the four eaten bits from winning.
		Play.Find<SceneController> ().foodGoal = 10;
		Play.Eat (4);
		Play.NextStep ();
		// Each swipe is 45 degrees clockwise of the current heading, so the head turns down, then
		// left, then up, and runs back into its own tail.
		foreach (float angle in new float[] { -45, -135, 135 }) {
			Engine.Run (0.2f);
			Assert.False (Play.Head.animators [0].GetBool ("Die Trigger"));
			EasyTouch.Swipe (angle);
		}
		Engine.Run (2);
		Assert.True (Play.Head.animators [0].GetBool ("Die Trigger"));
		Assert.True (level.LosePanel.activeSelf);
	}
}

public class ItemTests
{
	[Fact]
	public void CoinsSpawnFromSixToElevenSecondsAndTheHeadCollectsThem ()
	{
		Play.Level ();
		var prefab = Resources.Load<GameObject> ("Coin Prefab").GetComponent<Coin> ();
		// With spawnRate 1 every spawned coin is kept: there is none at 4.9 s and one by 10 s.
		prefab.spawnRate = 1;
		Play.Up ();
		Engine.Run (4.9f);
		Assert.Null (Play.Find<Coin> ());
		Engine.Run (5.1f);
		prefab.spawnRate = 0.25f;
		Coin coin = Play.Find<Coin> ();

		// The coin is set two steps ahead of the head, which moves up, so 1.1 s is enough to
		// collect it.
		coin.transform.position = new Vector3 (Play.Head.x, 0, Play.Head.y + 4);
		Engine.Run (1.1f);
		Assert.Equal (1, Play.Balance ("currency_coin"));
		Assert.Equal ("1", Play.Find<UnityEngine.UI.Text> ("CoinsText").text);
	}

	[Fact]
	public void TheSpawnRateKeepsAboutAQuarterOfTheCoinsAndTheTailCollectsToo ()
	{
		Play.Level ();
		var prefab = Resources.Load<GameObject> ("Coin Prefab");
		// The 400 coins are placed 8 apart, far off the grid. After one step 70 to 130 remain,
		// about a quarter with room for chance.
		for (int i = 0; i < 400; i++) {
			Object.Instantiate (prefab, new Vector3 (-100, 0, 8 * i), Quaternion.identity);
		}
		Engine.Step ();
		Assert.InRange (Object.FindObjectsOfType<Coin> ().Length, 70, 130);

		Play.Eat (1);
		Play.Coin (Play.Head.nextBit.x, Play.Head.nextBit.y);
		Engine.Run (0.3f);
		Assert.Equal (1, Play.Balance ("currency_coin"));
	}

	[Fact]
	public void TheMagnetPullsFoodAndCoinsWithinFourAndEndsAfterSixSeconds ()
	{
		GameManagerClassic level = Play.Level ();
		Play.Up ();
		level.MagnetActivate ();
		// MagnetActivate does nothing while no magnet is in stock.
		Assert.False (Play.Head.IsMagnetActive ());

		Soomla.Store.StoreInventory.GiveItem ("magnet_vg", 1);
		Play.NextStep ();
		// The food 2 cells to the side and the coin 2 cells behind lie within 4 and are pulled in,
		// so the food counts at once. The coin 6 cells away does not, so the coin balance reaches
		// only 1.
		SnakeBit food = Play.PlaceFood (Play.Head.x + 2, Play.Head.y);
		Play.Coin (Play.Head.x, Play.Head.y - 2);
		Play.Coin (Play.Head.x - 6, Play.Head.y);
		level.MagnetActivate ();
		Assert.Equal (0, Play.Balance ("magnet_vg"));
		Assert.Equal ("1/3", level.foodText.text);
		Assert.True (Play.Head.animators [1].GetBool ("Magnet Activate Trigger"));
		Engine.Run (0.3f);
		Assert.Equal (new Vector3 (Play.Head.x, 0, Play.Head.y).ToString (), food.transform.position.ToString ());
		Assert.Equal (1, Play.Balance ("currency_coin"));

		// At 0.3 + 5.8 = 6.1 s after activation the magnet is off again.
		Engine.Run (5.8f);
		Assert.False (Play.Head.IsMagnetActive ());
		Assert.True (Play.Head.animators [1].GetBool ("Magnet Deactivate Trigger"));
	}

	[Fact]
	public void ScissorsCutTheLastFourBitsOnlyFromATail ()
	{
		GameManagerClassic level = Play.Level ();
		Play.Find<SceneController> ().foodGoal = 10;
		Soomla.Store.StoreInventory.GiveItem ("scissor_vg", 1);
		Engine.Step ();
		// Slicing with no tail keeps the scissors unused. With six tail bits, slicing uses them up
		// and leaves two bits.
		level.Slice ();
		Assert.Equal (1, Play.Balance ("scissor_vg"));

		Play.Eat (6);
		level.Slice ();
		Engine.Step ();
		Assert.Equal (0, Play.Balance ("scissor_vg"));
		Assert.True (Play.Head.nextBit.nextBit != null && Play.Head.nextBit.nextBit.nextBit == null);
	}

	[Fact]
	public void TheLostFoodArrowStandsAtTheFoodUntilItHidesOrTheFoodIsEaten ()
	{
		GameManagerClassic level = Play.Level ();
		Play.Up ();
		SnakeBit food = Play.PlaceFood (-6, 4);
		// Only the second LostFood call shows the arrow, placed on the food's cell. The arrow is
		// still there after 3.4 s and gone by 3.6 s.
		food.LostFood ();
		Assert.Null (Play.Find<ArrowController> ());
		food.LostFood ();
		ArrowController arrow = Play.Find<ArrowController> ();
		Assert.Equal (new Vector3 (-6, 0, 4).ToString (), arrow.transform.position.ToString ());
		Assert.True (arrow.GetComponent<Animator> ().GetBool ("Arrow Move Trigger"));
		Engine.Run (3.4f);
		Assert.NotNull (Play.Find<ArrowController> ());
		Engine.Run (0.2f);
		Assert.Null (Play.Find<ArrowController> ());

		food.LostFood ();
		Play.PlaceFood (Play.Head.x, Play.Head.y + 4);
		Engine.Run (1.1f);
		Assert.Null (Play.Find<ArrowController> ());

		// With the tutorial not done, the arrow is gone after 2.1 s instead.
		Play.Start (tutorialDone: false);
		Engine.Step ();
		Play.Food ().LostFood ();
		Play.Food ().LostFood ();
		Engine.Run (1.9f);
		Assert.NotNull (Play.Find<ArrowController> ());
		Engine.Run (0.2f);
		Assert.Null (Play.Find<ArrowController> ());
	}
}

public class NavigationTests
{
	[Fact]
	public void PauseStopsTimeAndEscapePausesARunningGameThenLeavesAnEndedOne ()
	{
		GameManagerClassic level = Play.Level ();
		Engine.Step ();
		level.Pause ();
		// While paused, 2 s pass without a step. 0.6 s after UnPause the head has made its first
		// step to x 2.
		Engine.Run (2);
		Assert.True (level.PausePanel.activeSelf);
		Assert.Equal (0, Play.Head.x);
		level.UnPause ();
		Engine.Run (0.6f);
		Assert.False (level.PausePanel.activeSelf);
		Assert.Equal (2, Play.Head.x);

		Engine.Press (KeyCode.Escape);
		Assert.True (level.PausePanel.activeSelf && Time.timeScale == 0);
		level.UnPause ();
		// Within these 3 s the run ends, so Escape then loads the main menu instead of pausing.
		Engine.Run (3);
		Engine.Press (KeyCode.Escape);
		Assert.Equal ("02 Main Menu", Play.Scene);
	}

	[Fact]
	public void TheButtonsLoadTheirScenesAndTheNextLevelWhenItCanStart ()
	{
		// Each button is paired by index with its scene. LoadNextLevel leads to 07 Level Select
		// while world1_1 cannot start.
		var buttons = new System.Action<GameManagerClassic>[] { l => l.ReloadLevel (), l => l.LoadStart (), l => l.LoadScene ("06 World Select"),
			l => l.LoadLottery (), l => l.LoadGift (), l => l.LoadCharacterSelect (), l => l.LoadNextLevel () };
		string[] scenes = { "world1_0", "02 Main Menu", "06 World Select", "08 Lottery", "08a Gift", "04 Character Select", "07 Level Select" };
		for (int i = 0; i < buttons.Length; i++) {
			buttons [i] (Play.Level ());
			Engine.Step ();
			Assert.Equal (scenes [i], Play.Scene);
		}

		Play.Level ();
		// Once world1_0 is completed, LoadNextLevel loads world1_1 and currentLevel reads 2. From
		// world1_11 it leads to world select.
		SoomlaLevelUp.GetLevel ("world1_0").End (true);
		Play.Find<GameManagerClassic> ().LoadNextLevel ();
		Engine.Step ();
		Assert.Equal ("world1_1", Play.Scene);
		Assert.Equal (2, MainController.currentLevel);

		Play.Level ("world1_11").LoadNextLevel ();
		Engine.Step ();
		Assert.Equal ("06 World Select", Play.Scene);
	}
}

public class OnlineTests
{
	[Fact]
	public void AfterARunTheLoginPostsTheTimeAndShowsTheFriendsList ()
	{
		GameManagerClassic level = Play.Level ();
		MainController.CurrentCharacterID = "char_cat";
		Play.Eat (2);
		Engine.Run (25);
		Play.PlaceFood (Play.Head.x, Play.Head.y + 4);
		Engine.Run (2.3f);
		// A login after a finished run also authenticates with BrainCloud. It lists Bunny and the
		// player, uses the chosen character as the player's avatar and puts the invite button into
		// the list.
		level.FBlogin ();
		Engine.Step ();

		Assert.True (FB.IsLoggedIn && BrainCloud.BrainCloudWrapper.GetBC ().IsAuthenticated ());
		string best = KeyValueStorage.GetValue ("world1_0");
		Assert.Equal (new[] { "Bunny 20s", "You " + best + "s" }, WinTests.Rows ());
		Assert.Equal ("char_cat", level.ScoreScrollList.GetComponentsInChildren<ScoreEntryController> () [1].avatarImage.sprite.name);
		Assert.Equal (level.ScoreScrollList.transform, level.inviteButton.transform.parent);
	}

	[Fact]
	public void ALoginBeforeTheRunEndsShowsTheLocalListAndInviteSendsARequest ()
	{
		GameManagerClassic level = Play.Level ();
		Engine.Step ();
		level.FBlogin ();
		// Before any time is posted, the list shows only the three pacemakers and nothing is
		// authenticated.
		Assert.Equal (new[] { "Bunny 20s", "Hippo 40s", "Snail 60s" }, WinTests.Rows ());
		Assert.False (BrainCloud.BrainCloudWrapper.GetBC ().IsAuthenticated ());

		var output = new System.IO.StringWriter ();
		System.Console.SetOut (output);
		level.InviteFriends ();
		System.Console.SetOut (new System.IO.StreamWriter (System.Console.OpenStandardOutput ()) { AutoFlush = true });
		Assert.Contains ("Play Fuzzy Critters with me!", output.ToString ());
	}
}

public class AdTests
{
	/// <summary>
	/// Reloads the level and waits 5 s, long enough for the run to be lost.
	/// </summary>
	static void Lose ()
	{
		Play.Find<GameManagerClassic> ().ReloadLevel ();
		Engine.Step ();
		Engine.Run (5);
	}

	[Fact]
	public void InterstitialsShowFromTheSecondDayEveryThirdGameWithoutNoAds ()
	{
		Play.Level ();
		HZInterstitialAd.fetch ();
		Lose ();
		// On the first day a fetched interstitial stays available, so none was shown.
		Assert.True (HZInterstitialAd.isAvailable ());

		// With the start date moved two days back, an ad shows after game 1 and again after game
		// 4. Once no_ads is owned, the games count stays at 4.
		SoomlaStart.startDate = System.DateTime.Now.AddDays (-2);
		Lose ();
		Assert.False (HZInterstitialAd.isAvailable ());
		Assert.Equal (1, MainController.gamesPlayed);
		HZInterstitialAd.fetch ();
		Lose ();
		Lose ();
		Assert.True (HZInterstitialAd.isAvailable ());
		Lose ();
		Assert.False (HZInterstitialAd.isAvailable ());

		HZInterstitialAd.fetch ();
		Soomla.Store.StoreInventory.GiveItem ("no_ads", 1);
		Lose ();
		Assert.Equal (4, MainController.gamesPlayed);
	}

	[Fact]
	public void AWatchedVideoGivesThirtyCoinsInStepsOfTen ()
	{
		GameManagerClassic level = Play.Level ();
		Engine.Step ();
		// The first call pays nothing. After the second, coins arrive as 10 by 1.02 s and 30 by
		// 1.22 s, and the panel hides by 1.82 s.
		level.DisplayVideoAd ();
		Assert.Equal (0, Play.Balance ("currency_coin"));
		level.DisplayVideoAd ();
		Assert.True (level.CoinAmountEarned.activeSelf);
		Engine.Run (1.02f);
		Assert.Equal (10, Play.Balance ("currency_coin"));
		Engine.Run (0.2f);
		Assert.Equal (30, Play.Balance ("currency_coin"));
		Engine.Run (0.6f);
		Assert.False (level.CoinAmountEarned.activeSelf);
	}
}
