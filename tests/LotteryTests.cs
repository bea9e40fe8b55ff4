/*
 * Drives the lottery scene through a fresh install, then checks coin and item balances, which
 * objects are shown, and the scene name. Each test gives a coin balance, loads "08 Lottery" and
 * runs one frame. Cards are then clicked, or LotteryController and CardLottery methods are called
 * directly. Play.Start seeds Random with 7, so each draw's result repeats from run to run.
 */
using System.Linq;
using Soomla.Levelup;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class LotteryTests
{
	/// <summary>
	/// Coins are given after Play.Start because it purges storage, which would wipe an earlier
	/// balance. The one Step runs the scene's first frame before the test acts.
	/// </summary>
	static void Lottery (int coins)
	{
		Play.Start ();
		StoreInventory.GiveItem ("currency_coin", coins);
		Engine.Load ("08 Lottery");
		Engine.Step ();
	}

	[Fact]
	public void ADrawTakesAHundredCoinsGrantsTheClickedCardOnlyAndShowsPlayAndReplay ()
	{
		// 100 coins is exactly one draw, so the click leaves a balance of 0.
		Lottery (100);
		Assert.False (Play.Shown ("FrontCard1"));
		Play.Find<ButtonLotteryClick> ("Card1").Click ();
		Assert.Equal (0, Play.Balance ("currency_coin"));
		// One click turns the other cards too, since FrontCard3 replaces Card3.
		Assert.True (Play.Shown ("FrontCard1") && Play.Shown ("FrontCard3") && !Play.Shown ("Card3"));

		// With the tests' seed the clicked card draws scissors.
		var cards = Object.FindObjectsOfType<CardLottery> ();
		Assert.Equal ("Lottery/Common/scissors", cards [0].image.sprite.name);
		Assert.Equal (cards [0].text.text, Play.Balance ("scissor_vg").ToString ());
		// Other cards may show a character sprite, but that character's balance must stay 0, so
		// only the clicked card pays.
		Assert.All (cards.Skip (1).Where (c => c.image.sprite.name.StartsWith ("char_")), c => Assert.Equal (0, Play.Balance (c.image.sprite.name)));
		// The play button is still hidden at 1.4 s and shown by 1.6 s.
		Engine.Run (1.4f);
		Assert.False (Play.Shown ("PlayButton"));
		Engine.Run (0.2f);
		Assert.True (Play.Shown ("PlayButton") && Play.Shown ("ReplayButton") && !Play.Shown ("Description"));
	}

	[Fact]
	public void ShortOfCoinsTheDrawPlaysTheErrorAndOffersAVideoThatPaysThirty ()
	{
		// 99 is one coin short of a draw, so the click must leave the balance and the card
		// untouched.
		Lottery (99);
		var card = Play.Find<ButtonLotteryClick> ("Card1");
		card.Click ();
		Assert.Equal (99, Play.Balance ("currency_coin"));
		Assert.False (Play.Shown ("FrontCard1"));
		Assert.True (Play.Shown ("VideoAdButton"));
		// The button is moved out first so the next click can be seen to move it back in.
		card.VideoAdButton.GetComponent<GEAnim> ().MoveOut (eGUIMove.SelfAndChildren);
		card.Click ();
		Assert.True (card.VideoAdButton.GetComponent<GEAnim> ().movedIn);

		var lottery = Play.Find<LotteryController> ();
		lottery.DisplayVideoAd ();
		// Two calls still pay only once: 99 + 30 = 129, not 159.
		lottery.DisplayVideoAd ();
		Assert.False (Play.Shown ("VideoAdButton"));
		Engine.Run (1.3f);
		Assert.Equal (129, Play.Balance ("currency_coin"));
		Assert.Equal ("129", Play.Find<UnityEngine.UI.Text> ("CoinsText").text);
	}

	[Fact]
	public void PlayEquipsAWonCharacterReplayReloadsAndEscapeLeaves ()
	{
		// Play.Start sets char_bunny, so with no win Play keeps that character.
		Lottery (0);
		var lottery = Play.Find<LotteryController> ();
		lottery.PlayButtonClick ();
		Engine.Step ();
		Assert.Equal ("02 Main Menu", Play.Scene);
		Assert.Equal ("char_bunny", MainController.CurrentCharacterID);

		Lottery (0);
		lottery = Play.Find<LotteryController> ();
		// The fox is owned before it is set as won, so PlayButtonClick can equip it.
		StoreInventory.GiveItem ("char_fox", 1);
		lottery.char_won_id = "char_fox";
		lottery.PlayButtonClick ();
		Assert.Equal ("char_fox", MainController.CurrentCharacterID);
		Assert.True (StoreInventory.IsVirtualGoodEquipped ("char_fox"));

		Lottery (0);
		Play.Find<LotteryController> ().ReplayButtonClick ();
		Engine.Step ();
		Assert.Equal ("08 Lottery", Play.Scene);
		Engine.Press (KeyCode.Escape);
		Assert.Equal ("02 Main Menu", Play.Scene);
	}

	[Fact]
	public void AnEpicDrawFallsBackFromPremiumLevelsToACharacter ()
	{
		Lottery (0);
		var card = Play.Find<ButtonLotteryClick> ("Card1").frontCard.GetComponent<CardLottery> ();
		card.Draw (true);
		Gate premium1 = SoomlaLevelUp.GetGate ("premium_world1_lvls_gate");
		// With world 2 already open, world 1 is the only closed premium gate, so the first epic
		// draw must open it.
		SoomlaLevelUp.GetGate ("premium_world2_lvls_gate").ForceOpen (true);
		Assert.False (premium1.IsOpen ());
		card.GetRandomEpicItem ();
		Assert.Equal ("Premium Levels\n World 1", card.text.text);
		Assert.True (premium1.IsOpen ());

		// With both gates open, the draw falls back to granting one character and recording it as
		// char_won_id.
		card.GetRandomEpicItem ();
		Assert.StartsWith ("char_", card.image.sprite.name);
		Assert.Equal (1, Play.Balance (card.image.sprite.name));
		Assert.Equal (card.image.sprite.name, Play.Find<LotteryController> ().char_won_id);
	}
}
