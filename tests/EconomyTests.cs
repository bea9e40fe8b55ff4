/*
 * Checks the store catalogue, world and level progression, premium gates, the level-up controller
 * and the food spawner. Each test first calls Play.Start or Play.Level to set up a game. Tests
 * that add a component call Engine.Step before asserting on what it did.
 */
using Soomla.Levelup;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class StoreTests
{
	[Fact]
	public void TheCatalogueGivesPacksSellsForCoinsAndLeavesMarketPurchasesUnpaid ()
	{
		Play.Start ();
		// The coins from coins_100 pay for exactly one magnet, which leaves the coin balance at 0.
		// The scissors purchase then finds nothing to pay with, so the scissor balance stays 0.
		StoreInventory.GiveItem ("coins_100", 1);
		StoreInventory.GiveItem ("magnet_10_pack", 1);
		Assert.Equal (10, Play.Balance ("magnet_vg"));
		StoreInventory.BuyItem ("magnet_vg");
		Assert.Equal (11, Play.Balance ("magnet_vg"));
		Assert.Equal (0, Play.Balance ("currency_coin"));
		StoreInventory.BuyItem ("scissor_vg");
		Assert.Equal (0, Play.Balance ("scissor_vg"));

		// no_ads and coins_100 are market items, so buying them changes neither balance. Giving
		// two no_ads afterwards still leaves a balance of only 1.
		StoreInventory.BuyItem ("no_ads");
		StoreInventory.BuyItem ("coins_100");
		Assert.Equal (0, Play.Balance ("no_ads") + Play.Balance ("currency_coin"));
		StoreInventory.GiveItem ("no_ads", 2);
		Assert.Equal (1, Play.Balance ("no_ads"));
	}
}

public class WorldTests
{
	[Fact]
	public void TwoWorldsOfTwelveLevelsOpenEachLevelAfterTheOneBefore ()
	{
		Play.Start ();
		// Level ids run from world1_0 to world1_11 and from world2_0 to world2_11. The main world
		// has inner worlds only at indexes 0 and 1.
		Assert.NotNull (SoomlaLevelUp.GetLevel ("world2_11"));
		Assert.Null (SoomlaLevelUp.GetLevel ("world1_12"));
		Assert.Null (SoomlaLevelUp.GetWorld ("world_main").GetInnerWorldAt (2));
		Level first = SoomlaLevelUp.GetLevel ("world1_0");
		Assert.True (first.CanStart () && SoomlaLevelUp.GetLevel ("world2_0").CanStart ());
		Assert.False (SoomlaLevelUp.GetLevel ("world1_1").CanStart ());
		// The record kept is 3 even though 5 was set. Ending the first level opens only the level
		// after it.
		first.SetSingleScoreValue (5);
		first.End (true);
		Assert.Equal (3, first.GetSingleScore ().Record);
		Assert.True (SoomlaLevelUp.GetLevel ("world1_1").CanStart ());
		Assert.False (SoomlaLevelUp.GetLevel ("world1_2").CanStart ());
	}

	[Fact]
	public void ThePremiumGatesAreFoundAndOpenByPurchaseOrByForce ()
	{
		Play.Start ();
		Gate premium1 = SoomlaLevelUp.GetGate (WorldGenerator.PREMIUM_WORLD1_LVLS_GATE_ID);
		Gate premium2 = SoomlaLevelUp.GetGate (WorldGenerator.PREMIUM_WORLD2_LVLS_GATE_ID);
		Assert.Equal ("world1_", premium1.Description);
		Assert.False (premium1.IsOpen () || premium2.IsOpen ());
		// Giving the premium item opens the first gate, while the second gate opens through
		// ForceOpen without any purchase.
		StoreInventory.GiveItem ("premium_world1_lvls", 1);
		premium2.ForceOpen (true);
		Assert.True (premium1.IsOpen () && premium2.IsOpen ());
	}

	/// <summary>
	/// Loads the level, adds a LevelUpController and steps once, so the controller has already
	/// acted on the level before the caller checks it.
	/// </summary>
	static LevelUpController Controller (string level)
	{
		Play.Level (level);
		var controller = new GameObject ("LevelUp").AddComponent<LevelUpController> ();
		Engine.Step ();
		return controller;
	}

	[Fact]
	public void LevelUpControllerRunsAnOpenLevelAndEndsItOrLeavesALockedOne ()
	{
		// world1_5 cannot start yet, so the controller sends the player to the main menu.
		Controller ("world1_5");
		Assert.Equal ("02 Main Menu", Play.Scene);

		Controller ("world1_0").Win ();
		Assert.Equal (Level.LevelState.Completed, SoomlaLevelUp.GetLevel ("world1_0").State);
		Assert.True (SoomlaLevelUp.GetLevel ("world1_0").IsCompleted ());
		Engine.Step ();
		Assert.Equal ("02 Main Menu", Play.Scene);

		LevelUpController controller = Controller ("world1_0");
		Assert.Equal (Level.LevelState.Running, SoomlaLevelUp.GetLevel ("world1_0").State);
		controller.Lose ();
		Assert.Equal (Level.LevelState.Ended, SoomlaLevelUp.GetLevel ("world1_0").State);
	}
}

public class FoodSpawnerTests
{
	static void Spawner (string character)
	{
		Play.Level ();
		MainController.CurrentCharacterID = character;
		Engine.Build (() => {
			var spawner = new GameObject ("FoodSpawner").AddComponent<FoodSpawner> ();
			// The position (2.6, 0, -1.4) rounds to the cell x 3, y -1, because the food's grid y
			// comes from world z.
			spawner.transform.position = new Vector3 (2.6f, 0, -1.4f);
			spawner.direction = Directions.Up;
		});
		Engine.Step ();
	}

	[Fact]
	public void TheSpawnerPlacesCountedFoodOfTheCharacterOnItsRoundedCellAndGoes ()
	{
		Spawner ("char_cat");
		SnakeBit food = Play.Food ();
		Assert.Equal (new[] { 3, -1 }, new[] { food.x, food.y });
		Assert.Equal ("char_cat(Clone)", food.name);
		Assert.Equal (Directions.Up, food.currentDirection);
		Assert.Equal (1, SnakeBit.foodCount);
		Assert.Null (Play.Find<FoodSpawner> ());
	}

	[Fact]
	public void ASpawnerWithoutAPrefabOnlyLogsAndGoes ()
	{
		Spawner ("char_nobody");
		Assert.Null (Play.Food ());
		Assert.Null (Play.Find<FoodSpawner> ());
	}
}
