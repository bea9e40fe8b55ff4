// The host's part of Unity's work: the scene list (Unity's build settings), the prefabs and blank placeholder art that
// the scripts load through Resources, and each scene's objects wired as Unity's scene files would wire them.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// These are the named screens; Engine.Scenes[0], "01 Start", is the scene Main loads first.
	/// </summary>
	static readonly string[] screens = { "01 Start", "02 Main Menu", "04 Character Select", "06 World Select", "07 Level Select", "08 Lottery", "08a Gift", "10 Tutorial" };
	/// <summary>
	/// This flag makes Register run only on the first Setup, even if Setup is called again.
	/// </summary>
	static bool registered;

	/// <summary>Sets the scene list and the builder, and registers the resources once.</summary>
	public static void Setup ()
	{
		// Clearing first keeps a second Setup from adding the names twice.
		Engine.Scenes.Clear ();
		Engine.Scenes.AddRange (screens);
		foreach (string world in WorldGenerator.WORLDS_IDs) {
			// Each world id adds 12 level scenes, named id plus 0 through 11, e.g. "world1_0" to
			// "world1_11". Build has no case for them, so each becomes a Level.
			Engine.Scenes.AddRange (Enumerable.Range (0, 12).Select (j => world + j));
		}
		// Build becomes the builder and receives the name of each scene Engine loads.
		Engine.SceneBuilder = Build;
		if (!registered) {
			registered = true;
			Engine.Build (Register);
		}
	}

	static void Register ()
	{
		// Each character gets a tail prefab, a box-collided SnakeBit at "Characters/<id>/Tail",
		// and a placeholder sprite at "Characters/<id>/img".
		foreach (string id in MyAssets.CHARACTERS_CATEGORY.GoodItemIds) {
			GameObject tail = Box (new GameObject (id));
			tail.AddComponent<SnakeBit> ();
			Engine.Register ("Characters/" + id + "/Tail", tail);
			Engine.Register ("Characters/" + id + "/img", new Sprite { name = id });
		}
		GameObject coin = Box (new GameObject ("Coin"));
		// The coin prefab gets a box collider and a Coin with one named clip.
		coin.AddComponent<Coin> ().coinClips = new[] { Clip ("coin") };
		Engine.Register ("Coin Prefab", coin);
		Engine.Register ("Arrow Prefab", Add<ArrowController> ("Arrow").gameObject);
		foreach (string particle in new[] { "CFXM_Thunderbolt", "CFXM_Slash" }) {
			var replay = Add<CFX_AutoDestructShurikenReplay> (particle);
			// ps is set to the ParticleSystem found on the same object as the replay component.
			replay.ps = replay.GetComponent<ParticleSystem> ();
			Engine.Register ("Particles/" + particle, replay.gameObject);
		}
		foreach (string sound in new[] { "jump", "food", "die", "sciss" }) {
			Engine.Register ("Sounds/Default/" + sound, Clip (sound));
		}
		// These placeholder sprites carry their resource path as their name.
		foreach (string sprite in new[] { "Lottery/Common/scissors", "Lottery/Common/magnet", "Worlds/world1_/img", "Worlds/world2_/img", "Worlds/world3_/img" }) {
			Engine.Register (sprite, new Sprite { name = sprite });
		}
	}

	public static void Build (string scene)
	{
		switch (scene) {
		case "01 Start":
			Add<SoomlaStart> ("SoomlaStart");
			break;
		case "02 Main Menu":
			MainMenu ();
			break;
		case "04 Character Select":
			CharacterSelect ();
			break;
		case "06 World Select":
		case "07 Level Select":
		case "08a Gift":
			Add<NotImplementedSceneController> ("NotImplemented");
			break;
		case "08 Lottery":
			Lottery ();
			break;
		case "10 Tutorial":
			Tutorial ();
			break;
		default:
			// Any name not listed above, which includes every level scene such as "world2_5",
			// builds the level layout.
			Level ();
			break;
		}
	}

	public static void MainMenu ()
	{
		var menu = Add<OptionalButtonsController> ("OptionalButtons");
		// The lottery, free-coins and gift buttons start inactive; LotteryMenuButton starts
		// active.
		menu.lotteryButton = Make ("LotteryButton", null, false);
		var blink = menu.lotteryButton.AddComponent<ButtonBlinkController> ();
		// The blink controller gets an Image on the lottery button and two named placeholder
		// sprites.
		blink.image = menu.lotteryButton.AddComponent<Image> ();
		blink.sprite1 = new Sprite { name = "lottery" };
		blink.sprite2 = new Sprite { name = "lottery lit" };
		menu.lotteryButton.AddComponent<Animator> ();
		menu.freeCoinsButton = Make ("FreeCoinsButton", null, false);
		menu.giftButton = Make ("GiftButton", null, false);
		menu.LotteryButtonToDisable = Make ("LotteryMenuButton");
		Coins ();
		foreach (string item in new[] { "magnet_vg", "scissor_vg" }) {
			// Each of the two goods gets a balance display, with its text on a child object.
			var balance = Add<DisplayItemBalance> (item + "_balance");
			balance.itemID = item;
			balance.itemBalanceText = Text (item + "_text", balance.gameObject);
		}
		Add<HeyZapController> ("HeyZap");
	}

	public static void CharacterSelect ()
	{
		Add<CharacterSelectController> ("CharacterSelect");
		foreach (string id in MyAssets.CHARACTERS_CATEGORY.GoodItemIds) {
			var toggle = Add<Toggle> (id);
			// Only the toggle of MainController.CurrentCharacterID starts on, so the current
			// character shows as chosen.
			toggle.isOn = id == MainController.CurrentCharacterID;
			toggle.gameObject.AddComponent<ButtonSelect> ().characterID = id;
		}
	}

	public static void Lottery ()
	{
		var lottery = Add<LotteryController> ("LotteryController");
		// Play and Replay start inactive; the description starts active.
		lottery.PlayButton = Make ("PlayButton", null, false);
		lottery.ReplayButton = Make ("ReplayButton", null, false);
		lottery.Description = Make ("Description");
		// One inactive VideoAdButton serves as both the controller's earn-coin button and each
		// card's VideoAdButton.
		lottery.earnCoinButton = Add<GEAnim> ("VideoAdButton").gameObject;
		lottery.earnCoinButton.SetActive (false);
		lottery.CoinAmountEarned = CoinAmountEarned ();
		// ToList runs Add once per card. Enumerating the lazy Select again in the loop or in
		// otherCards would make new objects each time, and the cards would point at copies.
		var cards = Enumerable.Range (1, 3).Select (i => Add<ButtonLotteryClick> ("Card" + i)).ToList ();
		foreach (ButtonLotteryClick card in cards) {
			card.gameObject.AddComponent<Button> ();
			card.gameObject.AddComponent<GEAnim> ();
			var front = Add<CardLottery> ("Front" + card.name);
			front.gameObject.AddComponent<GEAnim> ();
			front.image = front.gameObject.AddComponent<Image> ();
			front.text = front.gameObject.AddComponent<Text> ();
			front.gameObject.AddComponent<LotteryWinCard> ();
			card.frontCard = front.gameObject;
			// Each card lists the other two; Card1, for example, gets Card2 and Card3.
			card.otherCards = cards.Where (c => c != card).Select (c => c.gameObject).ToArray ();
			card.errorClip = Clip ("error");
			card.VideoAdButton = lottery.earnCoinButton;
		}
		Coins ();
		Add<SFXAudioManager> ("SFXAudioManager");
		Add<HeyZapController> ("HeyZap");
	}

	public static void Tutorial ()
	{
		var manager = Add<GameManagerTutorial> ("GameManager");
		manager.cam = Add<Camera> ("MainCamera");
		(manager.GamePanel, manager.WinPanel, manager.LosePanel, manager.PausePanel, manager.foodText, manager.timeText) = GameUI ();
		manager.HandAnimator = Add<Animator> ("Hand");
		var values = Add<SceneController> ("SceneController");
		// The tutorial needs six foods at 0.5 s per move. It sets no bounds, so its min and max
		// values stay 0.
		values.foodGoal = 6;
		values.movingTime = 0.5f;
		// The head starts at grid (-42, 10), heading right.
		Head (-42, 10);
		Add<AudioManager> ("AudioManager");
	}

	/// <summary>A level: bounds -10..10, three foods to eat, 20 s for three stars, and obstacles in the column x 10.</summary>
	public static void Level ()
	{
		var manager = Add<GameManagerClassic> ("GameManager");
		manager.mainCamera = Add<Camera> ("MainCamera").gameObject;
		(manager.GamePanel, manager.WinPanel, manager.LosePanel, manager.PausePanel, manager.foodText, manager.timeText) = GameUI ();
		// The energy bar is a child of the game panel; the score list and the invite and login
		// buttons are children of the win panel.
		manager.energyBar = Add<EnergyBar> ("EnergyBar", manager.GamePanel);
		manager.ScoreScrollList = Make ("ScoreList", manager.WinPanel);
		manager.ScoreEntryPanel = ScoreEntry ();
		manager.inviteButton = Add<Button> ("InviteButton", manager.WinPanel).gameObject;
		manager.FBLoginButton = Add<Button> ("FBLoginButton", manager.WinPanel).gameObject;
		manager.CoinAmountEarned = CoinAmountEarned ();
		manager.earnCoinButton = Add<Button> ("EarnCoinButton").gameObject;
		manager.deadParticle = Add<ParticleSystem> ("DeadParticle").gameObject;
		manager.collectParticle = Add<ParticleSystem> ("CollectParticle").gameObject;
		// All four sound lists share one array holding one clip.
		manager.collectSounds = manager.dieSounds = manager.lostSounds = manager.winSounds = new[] { Clip ("effect") };
		var values = Add<SceneController> ("SceneController");
		// The chained assignments set both axes: x and y each run from -10 to 10.
		values.minX = values.minY = -10;
		values.maxX = values.maxY = 10;
		values.foodGoal = 3;
		values.perfectTime = 20;
		values.movingTime = 0.5f;
		var spawner = Add<SpawnerArea> ("SpawnerArea");
		// The single area is centred at the origin with scale 20 by 20, so IsObjectInSpawnerArea
		// accepts |x| <= 10 and |y| <= 10. Cell (10, -10) gives |10 - 0| = 10 <= 20 / 2, so it
		// lies inside, matching the level bounds.
		Make ("Area", spawner.gameObject).transform.localScale = new Vector3 (20, 1, 20);
		Head (0, 0);
		Add<AudioManager> ("AudioManager");
		Add<SFXAudioManager> ("SFXAudioManager");
		Add<AudioPool> ("AudioPool");
		Add<HeyZapController> ("HeyZap");
		Coins ();
		// All three obstacles stand in column x 10, at z 0, 6 and -6. The tree and the car are
		// tagged "collider" and the box "Box".
		Obstacle ("Tree", 10, 0, "collider");
		Obstacle ("Box", 10, 6, "Box");
		// Only the car gets the VehicleMove marker.
		Obstacle ("Car", 10, -6, "collider").AddComponent<VehicleMove> ();
	}

	/// <summary>The snake's head on a cell, heading Right, with a second Animator for the magnet.</summary>
	static void Head (int x, int y)
	{
		GameObject go = Box (Make ("SnakeHead"));
		go.tag = "PlayerHead";
		// Grid y maps to world z, so the head's position and its x, y fields name the same cell.
		go.transform.position = new Vector3 (x, 0, y);
		var head = go.AddComponent<SnakeHead> ();
		head.x = x;
		head.y = y;
		head.currentDirection = Directions.Right;
		Add<Animator> ("Magnet", go);
	}

	static GameObject Obstacle (string name, int x, int z, string tag)
	{
		GameObject go = Box (Make (name));
		go.tag = tag;
		go.transform.position = new Vector3 (x, 0, z);
		return go;
	}

	/// <summary>A collider two units high, so that a hopping snake still meets what stands on the ground.</summary>
	static GameObject Box (GameObject go)
	{
		var box = go.AddComponent<BoxCollider> ();
		// With its centre at height 1 and a height of 2, the box spans y 0 to 2 above the object.
		box.center = new Vector3 (0, 1, 0);
		box.size = new Vector3 (1, 2, 1);
		return go;
	}

	static GameObject Panel (string name, bool active)
	{
		// Each of these panels gets a GEAnim, so Program.Show checks its movedIn flag; PausePanel
		// comes from Make and has none.
		GameObject panel = Add<GEAnim> (name).gameObject;
		panel.SetActive (active);
		return panel;
	}

	/// <summary>The game, win, lose and pause panels, the food text, and the win panel's stars and time text.</summary>
	static (GameObject, GameObject, GameObject, GameObject, Text, Text) GameUI ()
	{
		// Only the game panel starts active.
		GameObject game = Panel ("GamePanel", true), win = Panel ("WinPanel", false);
		var stars = Add<StarsWinPanelController> ("Stars", win);
		// ToArray creates the three stars once, as children of Stars, which is a child of
		// WinPanel.
		stars.stars = Enumerable.Range (1, 3).Select (i => Make ("Star" + i, stars.gameObject)).ToArray ();
		// TimeText belongs to the win panel, while FoodText belongs to the game panel.
		return (game, win, Panel ("LosePanel", false), Make ("PausePanel", null, false), Text ("FoodText", game), Text ("TimeText", win));
	}

	static GameObject ScoreEntry ()
	{
		var entry = Add<ScoreEntryController> ("ScoreEntry");
		entry.textName = Text ("Name", entry.gameObject);
		entry.textScore = Text ("Score", entry.gameObject);
		entry.additionalInfo = Text ("Info", entry.gameObject);
		// The row's extra info text starts hidden.
		entry.additionalInfo.gameObject.SetActive (false);
		entry.backgorundImage = entry.gameObject.AddComponent<Image> ();
		entry.avatarImage = Add<Image> ("Avatar", entry.gameObject);
		Engine.Asset (entry.gameObject);
		return entry.gameObject;
	}

	static GameObject CoinAmountEarned ()
	{
		GameObject earned = Add<GEAnim> ("CoinAmountEarned").gameObject;
		Text ("CoinAmountText", earned);
		// The earned-coins display, with its text child, starts hidden.
		earned.SetActive (false);
		return earned;
	}

	static void Coins ()
	{
		var coins = Add<Coins> ("Coins");
		coins.gameObject.AddComponent<Animator> ();
		Text ("CoinsText", coins.gameObject);
	}

	static Text Text (string name, GameObject parent)
	{
		return Add<Text> (name, parent);
	}

	static AudioClip Clip (string name)
	{
		return new AudioClip { name = name };
	}

	static GameObject Make (string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject (name);
		if (parent != null) {
			// Passing false keeps the child's local position, rotation and scale as they are.
			go.transform.SetParent (parent.transform, false);
		}
		go.SetActive (active);
		return go;
	}

	static T Add<T> (string name, GameObject parent = null) where T : Component
	{
		// Each call makes a new GameObject that holds just this one component, so components share
		// an object only when added to it later.
		return Make (name, parent).AddComponent<T> ();
	}
}
