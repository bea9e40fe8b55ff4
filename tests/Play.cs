using System.Linq;
using Soomla;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts each test as a fresh install through the host's scenes, and reads what they show.</summary>
public static class Play
{
	public static void Start (bool tutorialDone = true)
	{
		KeyValueStorage.Purge ();
		Soomla.Store.Billing.Pays = false;
		FB.Logout ();
		Time.timeScale = 1;
		UnityEngine.Random.InitState (7);
		MainController.CurrentCharacterID = "char_bunny";
		MainController.gamesPlayed = 0;
		if (tutorialDone) {
			KeyValueStorage.SetValue ("tutorial_done", "done");
		}
		Scenes.Setup ();
		Engine.Load ("01 Start");
		Engine.Step ();
	}

	/// <summary>A level opened as LoadFirstLevel and LoadNextLevel open one; before its first frame.</summary>
	public static GameManagerClassic Level (string id = "world1_0")
	{
		Start ();
		MainController.currentLevelID = id;
		MainController.currentWorldID = id.Substring (0, 7);
		MainController.currentLevel = int.Parse (id.Substring (7)) + 1;
		Engine.Load (id);
		return Find<GameManagerClassic> ();
	}

	public static string Scene { get { return Application.loadedLevelName; } }

	public static SnakeHead Head { get { return Object.FindObjectOfType<SnakeHead> (); } }

	public static T Find<T> (string name = null) where T : Component
	{
		return Object.FindObjectsOfType<T> ().FirstOrDefault (c => name == null || c.name == name);
	}

	public static bool Shown (string name)
	{
		return Find<Transform> (name) != null;
	}

	/// <summary>A coin of the level's prefab that its spawn rate keeps.</summary>
	public static Coin Coin (int x, int y)
	{
		var prefab = Resources.Load<GameObject> ("Coin Prefab").GetComponent<Coin> ();
		prefab.spawnRate = 1;
		var coin = (GameObject)Object.Instantiate (prefab.gameObject, new Vector3 (x, 0, y), Quaternion.identity);
		prefab.spawnRate = 0.25f;
		return coin.GetComponent<Coin> ();
	}

	public static int Balance (string item)
	{
		return Soomla.Store.StoreInventory.GetItemBalance (item);
	}

	public static SnakeBit Food ()
	{
		return Object.FindObjectsOfType<SnakeBit> ().FirstOrDefault (b => b.food && !b.head);
	}

	/// <summary>Puts the food that the level spawned on a cell, as if it had spawned there.</summary>
	public static SnakeBit PlaceFood (int x, int y)
	{
		SnakeBit food = Food ();
		food.x = x;
		food.y = y;
		food.transform.position = new Vector3 (x, 0, y);
		return food;
	}

	/// <summary>Turns the snake Up, away from the obstacles, until the first food has spawned.</summary>
	public static void Up ()
	{
		Engine.Step ();
		EasyTouch.Swipe (90);
		Engine.Run (1.05f);
	}

	/// <summary>Runs frames until the head steps to another cell.</summary>
	public static void NextStep ()
	{
		for (int x = Head.x, y = Head.y; x == Head.x && y == Head.y;) {
			Engine.Step ();
		}
	}

	/// <summary>Turns the snake Up and eats the level's foods, each put two cells ahead of the head.</summary>
	public static void Eat (int count)
	{
		Up ();
		for (int i = 0; i < count; i++) {
			PlaceFood (Head.x, Head.y + 4);
			Engine.Run (1.1f);
		}
	}
}
