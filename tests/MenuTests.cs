/*
 * Covers character select, the main menu and several small components. Each test starts a fresh
 * install, loads a scene by name and runs one frame. It then calls controller methods directly or
 * presses keys, and checks balances, equipped goods, shown objects and the current scene.
 */
using System.Linq;
using Soomla;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CharacterSelectTests
{
	/// <summary>
	/// Each Toggle is switched on only if its name is passed, so calling it with no names clears
	/// them all.
	/// </summary>
	static CharacterSelectController Select (params string[] chosen)
	{
		Play.Start ();
		Engine.Load ("04 Character Select");
		Engine.Step ();
		foreach (Toggle toggle in Object.FindObjectsOfType<Toggle> ()) {
			toggle.isOn = chosen.Contains (toggle.name);
		}
		return Play.Find<CharacterSelectController> ();
	}

	[Fact]
	public void PlayEquipsTheFirstChosenAndBuyGetsTheLastChosen ()
	{
		CharacterSelectController select = Select ("char_cat", "char_dog");
		// Billing pays only for this one purchase and is turned off again, so later calls cannot
		// buy.
		Billing.Pays = true;
		select.ButtonBuy ();
		Billing.Pays = false;
		Assert.Equal (1, Play.Balance ("char_dog"));
		Assert.Equal (0, Play.Balance ("char_cat"));
		// The dog is equipped first so the test can show that Play moves the equip to the cat and
		// unequips the dog.
		StoreInventory.EquipVirtualGood ("char_dog");
		select.ButtonPlay ();
		Engine.Step ();
		Assert.Equal ("char_cat", MainController.CurrentCharacterID);
		Assert.True (StoreInventory.IsVirtualGoodEquipped ("char_cat"));
		Assert.False (StoreInventory.IsVirtualGoodEquipped ("char_dog"));
		Assert.Equal ("02 Main Menu", Play.Scene);
	}

	[Fact]
	public void TheLoginGivesTheBearAndEscapeOrBackGoesToTheMenu ()
	{
		// No toggles are on, yet the login alone grants one char_bear.
		Select ().FBlogin ();
		Assert.Equal (1, Play.Balance ("char_bear"));
		// Escape reaches the menu without an extra Step, while LoadMainMenu needs one.
		Engine.Press (KeyCode.Escape);
		Assert.Equal ("02 Main Menu", Play.Scene);
		Select ().LoadMainMenu ();
		Engine.Step ();
		Assert.Equal ("02 Main Menu", Play.Scene);
	}
}

public class MenuTests
{
	static void Menu ()
	{
		Engine.Load ("02 Main Menu");
		Engine.Step ();
	}

	[Fact]
	public void TheMenuOffersADueGiftThenTheLotteryThenSometimesFreeCoins ()
	{
		Play.Start ();
		StoreInventory.GiveItem ("currency_coin", 100);
		// A negative delay makes the gift due at once, so the menu shows the gift instead of the
		// lottery.
		Gift.SheduleGift (-1);
		Menu ();
		Assert.True (Play.Shown ("GiftButton") && !Play.Shown ("LotteryButton"));

		// A positive delay makes the gift not yet due, so the blinking lottery button shows with
		// 100 coins.
		Gift.SheduleGift (1);
		Menu ();
		Assert.True (Play.Shown ("LotteryButton") && !Play.Shown ("LotteryMenuButton"));
		Assert.True (Play.Find<Animator> ("LotteryButton").GetBool ("Blink Trigger"));

		// Drops the balance to 99 before the free coins offer is counted.
		StoreInventory.TakeItem ("currency_coin", 1);
		int offers = 0;
		for (int i = 0; i < 40; i++) {
			Menu ();
			offers += Play.Shown ("FreeCoinsButton") ? 1 : 0;
		}
		// Without a fetched ad, none of the 40 menu loads may offer free coins.
		Assert.Equal (0, offers);
		HZIncentivizedAd.fetch ("default");
		for (int i = 0; i < 40; i++) {
			Menu ();
			offers += Play.Shown ("FreeCoinsButton") ? 1 : 0;
		}
		HZIncentivizedAd.show ("default");
		// After the fetch, the seeded random offer must appear on 4 to 18 of the 40 loads.
		Assert.InRange (offers, 4, 18);
	}

	[Fact]
	public void AnItemBalanceIsHiddenAtZeroAndFollowsEveryChange ()
	{
		Play.Start ();
		StoreInventory.GiveItem ("magnet_vg", 2);
		Menu ();
		// A zero balance hides the item's balance object.
		Assert.False (Play.Shown ("scissor_vg_balance"));
		Assert.Equal ("2", Play.Find<Text> ("magnet_vg_text").text);
		StoreInventory.TakeItem ("magnet_vg", 1);
		// The text updates on TakeItem without reloading the menu.
		Assert.Equal ("1", Play.Find<Text> ("magnet_vg_text").text);
		StoreInventory.GiveItem ("scissor_vg", 3);
		// Giving scissors shows the hidden balance at once.
		Assert.True (Play.Shown ("scissor_vg_balance"));
		Assert.Equal ("3", Play.Find<Text> ("scissor_vg_text").text);
	}
}

public class SmallPartTests
{
	[Fact]
	public void TheBlinkSwapsSpritesAndTheCursorSetsSwipeFlagsUntilIdle ()
	{
		Play.Start ();
		StoreInventory.GiveItem ("currency_coin", 100);
		Engine.Load ("02 Main Menu");
		Engine.Step ();
		var blink = Play.Find<ButtonBlinkController> ();
		// ChangeSprite alternates between the sprites, sprite1 then sprite2.
		blink.ChangeSprite ();
		Assert.Same (blink.sprite1, blink.image.sprite);
		blink.ChangeSprite ();
		Assert.Same (blink.sprite2, blink.image.sprite);

		// The Cursor is added beside the blink controller so it drives that object's Animator.
		var cursor = blink.gameObject.AddComponent<Cursor> ();
		cursor.PlayCursorAnimation (Directions.Right);
		cursor.PlayCursorAnimation (Directions.Up);
		// Directions.Null clears no flag; Right and Up stay set until PlayIdleAnimation.
		cursor.PlayCursorAnimation (Directions.Null);
		var animator = blink.GetComponent<Animator> ();
		Assert.True (animator.GetBool ("Swipe Right") && animator.GetBool ("Swipe Up") && !animator.GetBool ("Swipe Left"));
		cursor.PlayIdleAnimation ();
		Assert.False (animator.GetBool ("Swipe Right") || animator.GetBool ("Swipe Up"));
	}

	[Fact]
	public void LookAtLostPointsFromTheHeadToTheLostBit ()
	{
		Play.Level ();
		// Running 1.05 s lets the level spawn its first food, which PlaceFood then moves.
		Engine.Run (1.05f);
		var look = new GameObject ("LookAtLost").AddComponent<LookAtLost> ();
		Engine.Step ();
		// The food sits six cells toward negative x of the head, so the look must face yaw -90.
		look.lostBit = Play.PlaceFood (Play.Head.x - 6, Play.Head.y).gameObject;
		Engine.Step ();
		Assert.Equal (Play.Head.transform.position.x, look.transform.position.x);
		Assert.Equal (-90, look.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void ADeadParticleSystemIsReplayedAndTheCoinSoundVariesItsPitch ()
	{
		Play.Level ();
		var slash = (GameObject)Object.Instantiate (Resources.Load ("Particles/CFXM_Slash"));
		var ps = slash.GetComponent<ParticleSystem> ();
		// The slash is dead at 1.4 s and alive again by 1.6 s.
		Engine.Run (1.4f);
		Assert.False (ps.IsAlive (true));
		Engine.Run (0.2f);
		Assert.True (ps.IsAlive (true));

		var sound = slash.AddComponent<CoinAudioManager> ();
		var source = sound.GetComponent<AudioSource> ();
		// A one-second clip gives PlayCoinCollect something to play.
		source.clip = new AudioClip { length = 1 };
		sound.PlayCoinCollect ();
		Assert.True (source.isPlaying);
		Assert.InRange (source.pitch, 0.6f, 0.8f);
	}

	[Fact]
	public void AScreenNotInTheCodeLeadsHomeAndLevelStarsAreKept ()
	{
		Play.Start ();
		Engine.Load ("07 Level Select");
		Play.Find<NotImplementedSceneController> ().LoadHomeScene ();
		Engine.Step ();
		Assert.Equal ("02 Main Menu", Play.Scene);

		// Level 901 starts at 0 stars after the purge, and 2 stars read back as 2.
		Assert.Equal (0, WebDemoStorage.GetLevelStars (901));
		WebDemoStorage.SetLevelStars (901, 2);
		Assert.Equal (2, WebDemoStorage.GetLevelStars (901));
	}
}
