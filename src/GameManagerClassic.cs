/*
 * Runs one round of the snake game: it turns swipes and taps into a queued direction, steps the
 * snake head on a timer, and spawns food and coins on free even grid cells. Start reads the
 * level's bounds and timings from SceneController, subscribes to static gameplay and touch events,
 * and starts the delayed food and coin spawns; OnDestroy removes every one of those subscriptions.
 * Collecting the goal amount of food leads to GameWin, and a death leads to GameOver. Both set the
 * shared gameOver flag, which stops movement and spawning and then brings up an end panel. After a
 * win the time is turned into 0–3 stars, the best time is saved locally, and a leaderboard is
 * built from BrainCloud results when Facebook login works, or from local data with fixed pacemaker
 * rows otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Soomla;
using Soomla.Levelup;
using BrainCloud;
using LitJson;
using Soomla.Store;

public class GameManagerClassic : MonoBehaviour
{
	public delegate void GameOverAction ();
	/// <summary>
	/// Raised by GameOver before the delayed lose sequence starts, so subscribers react as soon as
	/// the death happens.
	/// </summary>
	public static event GameOverAction OnGameOver;
	public GameObject earnCoinButton;
	public AudioClip[] collectSounds, dieSounds, lostSounds, winSounds;
	private AudioPool audioPool;
	public GameObject mainCamera;
	public GameObject deadParticle, collectParticle, coinSpawnParticle, TouchScriptGestures;
	public GameObject ScoreEntryPanel, ScoreScrollList, EmptyEntry;
	private SnakeHead snakeHead;
	public GameObject WinPanel, LosePanel, GamePanel, PausePanel;
	public Text foodText, timeText;
	public EnergyBar energyBar;
	public GameObject inviteButton, FBLoginButton;
	/// <summary>
	/// These inspector values are overwritten in Start by InitializeSceneValues with the scene's
	/// SceneController values.
	/// </summary>
	public int minX, maxX, minY, maxY, foodGoal;
	/// <summary>
	/// Set by FoodChange and cleared by the next regular step in Move; while set, Move skips its
	/// late re-steer branch, so the step right after eating is never redirected.
	/// </summary>
	private bool collectingFoodNow = false;
	public float perfectTime;
	/// <summary>
	/// remainingTime starts at three times perfectTime and counts down each frame;
	/// percentTimeDivider turns it into the 0–1 fill of the energy bar.
	/// </summary>
	private float remainingTime;
	private float percentTimeDivider;
	private int foodCollected = 0;
	private SpawnerArea spawnerArea;
	private GameObject foodObject, coinGO;

	private StarsWinPanelController starWinPanelController;
	public GameObject CoinAmountEarned;


	private GameObject arrowGO;
	private ArrowController arrowController;

	/// <summary>
	/// nextDirection is Directions.Null when no input is pending; any other value makes Update call
	/// Move every frame.
	/// </summary>
	private Directions currentDirection, nextDirection;
	private float lastMoveTime, nextMoveTime;
	private int sliceAmount = 4;
	public float movingTime = 0.5f;
	/// <summary>
	/// minMovingTime is the shortest gap between two steps forced by input. lateMoveTime is the
	/// window after a step in which a new direction re-steers that same step instead of starting a
	/// new one.
	/// </summary>
	private float minMovingTime = 0.175f, lateMoveTime = 0.07f;
	private bool delayed = false;
	public int defaultMoveDelayFrames = 3;
	private int currentMoveDelay;
	private bool checkForCollision = false;
	/// <summary>
	/// Delay added to the next step when snakeHead.CheckForCollision reports a hit, giving the
	/// player a moment to turn away.
	/// </summary>
	private float extraTimeOnCollision = 0.1f, checkForCollisionTime;
	private int time;
	/// <summary>
	/// Set by GameWin or the GameOver coroutine; it stops movement, coin spawning, lost-food arrows
	/// and slicing, and makes Escape leave to the menu.
	/// </summary>
	private bool gameOver = false;
	private bool gestured = false;
	private bool swiping;

	private Soomla.Levelup.World currentWorld;
	private Soomla.Levelup.Level currentLevel;

	/// <summary>
	/// The level's star record before this round; DealWithScores compares it with the new record to
	/// grant star currency.
	/// </summary>
	private double currentRecordScore;

	/// <summary>
	/// Resets timeScale because Pause sets it to 0 and the value is global, so it would otherwise
	/// carry into the reloaded scene.
	/// </summary>
	public void ReloadLevel ()
	{
		Time.timeScale = 1;
		MainController.ReloadGameScene ();
	}

	#region touches

	private Vector2 startPanPos = Vector2.right;

	/// <summary>
	/// Cleared at every touch so HandleOn_TouchUp can tell a plain tap from a swipe.
	/// </summary>
	private void On_TouchStart (Gesture gesture)
	{
		swiping = false;
	}

	private void On_SwipeStart (Gesture gesture)
	{
		gestured = false;
	}

	/// <summary>
	/// Only the first decision of a swipe counts; On_SwipeStart clears gestured. A swipe within 40
	/// degrees of the current heading keeps the direction. Otherwise, moving Up or Down turns Right for
	/// angles strictly between -135 and 45, else Left. Moving Left or Right turns Up for angles
	/// strictly between -45 and 135, else Down. Example: heading Right (-45) and swiping at 60
	/// turns Up.
	/// </summary>
	private void On_Swipe (Gesture gesture)
	{
		swiping = true;
		if (!gestured) {
			float swipeAngle = gesture.GetSwipeOrDragAngle ();
			float currentAngle = 0f;

			switch (currentDirection) {
			case Directions.Up:
				currentAngle = 45f;
				break;
			case Directions.Left:
				currentAngle = 135f;
				break;
			case Directions.Down:
				currentAngle = -135f;
				break;
			case Directions.Right:
				currentAngle = -45f;
				break;
			}

			if (currentAngle != 0f) {
				//jak prawie wokol swojej osi to nie zmienia
				if (Mathf.Abs (currentAngle - swipeAngle) < 40) {
					nextDirection = currentDirection;
					gestured = true;
				} else {
					if (currentDirection == Directions.Down || currentDirection == Directions.Up) {
						if (swipeAngle > -135 && swipeAngle < 45) {
							nextDirection = Directions.Right;
							gestured = true;
						} else {
							nextDirection = Directions.Left;
							gestured = true;
						}
					} else if (currentDirection == Directions.Right || currentDirection == Directions.Left) {
						if (swipeAngle > -45 && swipeAngle < 135) {
							nextDirection = Directions.Up;
							gestured = true;
						} else {
							nextDirection = Directions.Down;
							gestured = true;
						}
					}
				}
			}

		}
	}

	/// <summary>
	/// Makes the same direction decision as On_Swipe, but only when no decision was taken while the
	/// swipe was in progress, for example on a swipe too short to trigger On_Swipe's choice.
	/// </summary>
	private void On_SwipeEnd (Gesture gesture)
	{
		if (!gestured) {
			float swipeAngle = gesture.GetSwipeOrDragAngle ();
			float currentAngle = 0f;

			switch (currentDirection) {
			case Directions.Up:
				currentAngle = 45f;
				break;
			case Directions.Left:
				currentAngle = 135f;
				break;
			case Directions.Down:
				currentAngle = -135f;
				break;
			case Directions.Right:
				currentAngle = -45f;
				break;
			}

			if (currentAngle != 0f) {
				//jak prawie wokol swojej osi to nie zmienia
				if (Mathf.Abs (currentAngle - swipeAngle) < 40) {
					nextDirection = currentDirection;
					gestured = true;
				} else {
					if (currentDirection == Directions.Down || currentDirection == Directions.Up) {
						if (swipeAngle > -135 && swipeAngle < 45) {
							nextDirection = Directions.Right;
							gestured = true;
						} else {
							nextDirection = Directions.Left;
							gestured = true;
						}
					} else if (currentDirection == Directions.Right || currentDirection == Directions.Left) {
						if (swipeAngle > -45 && swipeAngle < 135) {
							nextDirection = Directions.Up;
							gestured = true;
						} else {
							nextDirection = Directions.Down;
							gestured = true;
						}
					}
				}
			}

		}
	}

	/// <summary>
	/// Called at the end of Start; UnsubscribeEvent removes the same five handlers in OnDestroy.
	/// </summary>
	private void SubscribeToEvents ()
	{
		EasyTouch.On_SwipeStart += On_SwipeStart;
		EasyTouch.On_Swipe += On_Swipe;
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchUp += HandleOn_TouchUp;
	}

	/// <summary>
	/// A tap with no swipe queues the current direction, so Move takes the next step early, after
	/// minMovingTime, instead of waiting the full movingTime.
	/// </summary>
	void HandleOn_TouchUp (Gesture gesture)
	{
		if (!swiping) {
			nextDirection = currentDirection;
		}
	}

	private void UnsubscribeEvent ()
	{
		EasyTouch.On_SwipeStart -= On_SwipeStart;
		EasyTouch.On_Swipe -= On_Swipe;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchUp -= HandleOn_TouchUp;
	}

	#endregion

	void Awake ()
	{
		// The head, world and level are resolved here so Start can read them; the level comes from
		// the IDs stored in MainController.
		snakeHead = GameObject.FindGameObjectWithTag ("PlayerHead").GetComponent<SnakeHead> ();
		currentWorld = SoomlaLevelUp.GetWorld (MainController.currentWorldID);
		currentLevel = SoomlaLevelUp.GetLevel (MainController.currentLevelID);
		currentRecordScore = currentLevel.GetSingleScore ().Record;
		// A negative stored record counts as 0, so on a first win the whole star count is granted
		// as currency.
		if (currentRecordScore < 0) {
			currentRecordScore = 0;
		}
		audioPool = FindObjectOfType<AudioPool> ();
	}

	/// <summary>
	/// The gameplay events are static, so without these removals they would keep calling into this
	/// destroyed instance after a scene reload.
	/// </summary>
	void OnDestroy ()
	{
		SnakeHead.OnGameOver -= GameOver;
		SnakeHead.OnFoodChange -= FoodChange;
		Coin.OnCoinCollect -= CoinCollect;
		SnakeHead.OnMagnetDeactivate -= MagnetDeactivate;
		SnakeBit.OnLostFood -= LostFood;
		HeyZapController.OnRewardedAdFinished -= HandleOnRewardedAdFinished;
		UnsubscribeEvent ();
	}

	// Use this for initialization
	void Start ()
	{
		AudioManager.instance.PlayGameLoop ();
		CoinAmountEarned.SetActive (false);
		// Must run before foodText, remainingTime and nextMoveTime use foodGoal, perfectTime and
		// movingTime, because it replaces their inspector values.
		InitializeSceneValues ();

		SnakeHead.OnGameOver += GameOver;
		SnakeHead.OnFoodChange += FoodChange;
		Coin.OnCoinCollect += CoinCollect;
		SnakeHead.OnMagnetDeactivate += MagnetDeactivate;
		SnakeBit.OnLostFood += LostFood;
		HeyZapController.OnRewardedAdFinished += HandleOnRewardedAdFinished;

		nextMoveTime = Time.time + movingTime;
		lastMoveTime = Time.time;

		foodText.text = foodCollected + "/" + foodGoal;
		currentDirection = snakeHead.currentDirection;
		nextDirection = currentDirection;
		// If the world may not be started, the round ends at once through GameOver, but the rest
		// of Start still runs.
		if (!currentWorld.CanStart ()) {
			Debug.LogError ("Nie moge wystartowac tego levelu!");
			GameOver ();
		}
		spawnerArea = FindObjectOfType<SpawnerArea> ();
		// Food uses the Tail prefab of the selected character, so a piece of food looks like a
		// body segment and carries a SnakeBit.
		foodObject = Resources.Load ("Characters/" + MainController.CurrentCharacterID + "/Tail") as GameObject;
		coinGO = Resources.Load ("Coin Prefab") as GameObject;
		arrowGO = Resources.Load ("Arrow Prefab") as GameObject;
		// The arrow is created once and only toggled and moved by LostFood and DeactivateArrow.
		arrowGO = Instantiate (arrowGO);
		arrowController = arrowGO.GetComponent<ArrowController> ();
		arrowGO.SetActive (false);
		Invoke ("SpawnFood", 1);
		currentLevel.Start ();
		GameAnalyticsSDK.GameAnalytics.NewProgressionEvent (GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusStart, currentLevel.ID);

		// Example: with perfectTime 20 the bar starts full at 60 s and is half empty after 30 s.
		// The bar keeps running after the round ends.
		remainingTime = perfectTime + perfectTime + perfectTime;
		percentTimeDivider = 1f / remainingTime;
		SubscribeToEvents ();
		// Starts the coin chain; after that, each successful SpawnCoin schedules the next one.
		Invoke ("SpawnCoin", Random.Range (6f, 11f));
	}

	void HandleOnRewardedAdFinished ()
	{
		// Grants 30 coins whenever the rewarded ad reports completion.
		StartCoroutine (GiveCoins (30));
	}

	void InitializeSceneValues ()
	{
		SceneController sceneController = FindObjectOfType<SceneController> ();
		minX = sceneController.minX;
		minY = sceneController.minY;
		maxX = sceneController.maxX;
		maxY = sceneController.maxY;
		foodGoal = sceneController.foodGoal;
		perfectTime = sceneController.perfectTime;
		movingTime = sceneController.movingTime;
	}

	void SpawnFood ()
	{
		// Halving the bounds, then doubling the random result, keeps positions on even cells.
		// Example: minX -10 and maxX 10 give min_x -5 and max_x 5; since the int Random.Range
		// excludes its upper bound, x falls in -10 to 8.
		int min_x = minX / 2;
		int min_y = minY / 2;
		int max_x = maxX / 2;
		int max_y = maxY / 2;

		int x = 0, y = 0;

		int tries = 0;
		// The inner loop repeats until the point lies in the spawner area. The outer loop tests up
		// to 11 such points with CanSpawn, then gives up and retries the whole spawn after 0.5 s.
		do {
			do {
				x = Random.Range (min_x, max_x) * 2;
				y = Random.Range (min_y, max_y) * 2;
			} while(!spawnerArea.IsObjectInSpawnerArea (x, y));
			if (tries > 10) {
				Invoke ("SpawnFood", 0.5f);
				return;	
			} else {
				tries++;
			}
		} while(!CanSpawn (new Vector2 (x, y)));
		

		GameObject food = Instantiate (foodObject);
		food.transform.position = new Vector3 (x, 0, y);

		food.tag = "Food";
		// The food turns to face the hero, and its SnakeBit grid position is set so later
		// collection logic can use it.
		food.AddComponent<LookAtHero> ();
		SnakeBit bit = food.GetComponent<SnakeBit> ();
		bit.x = x;
		bit.y = y;
		bit.GetComponent<Animator> ().SetTrigger ("Food Jumping Trigger");
	}

	void SpawnCoin ()
	{
		// The chain stops once the round is over. A failed placement retries after 0.5 s, and a
		// success schedules the next coin after 8–11 s.
		if (!gameOver) {
			int min_x = minX / 2;
			int min_y = minY / 2;
			int max_x = maxX / 2;
			int max_y = maxY / 2;

			int x = 0, y = 0;

			int tries = 0;
			do {
				do {
					x = Random.Range (min_x, max_x) * 2;
					y = Random.Range (min_y, max_y) * 2;
				} while(!spawnerArea.IsObjectInSpawnerArea (x, y));
				if (tries > 10) {
					Invoke ("SpawnCoin", 0.5f);
					tries = 0;
					return;
				} else {
					tries++;
				}
			} while(!CanSpawn (new Vector2 (x, y)));
			Instantiate (coinGO, new Vector3 (x, 0, y), Quaternion.identity);
			Invoke ("SpawnCoin", Random.Range (8f, 11f));
			
		}

	}

	bool CanSpawn (Vector2 spawnPoint)
	{
		// Looks for colliders within radius 2 of the cell; any that belong to a SnakeBit (body
		// segments and food) or a Coin make the cell unusable.
		Collider[] colliders = Physics.OverlapSphere (new Vector3 (spawnPoint.x, 0.5f, spawnPoint.y), 2);
		foreach (var col in colliders) {
			SnakeBit snake = col.GetComponentInParent<SnakeBit> ();
			if (snake != null) {
				return false;
			}
			Coin coin = col.GetComponentInParent<Coin> ();
			if (coin != null) {
				return false;
			}
		}
		return true;
	}

	public void MagnetActivate ()
	{
		snakeHead.ActivateMagnet ();
	}

	public void Slice ()
	{
		if (!gameOver) {
			// Cuts sliceAmount (4) segments via the head; it does nothing after the round ends.
			snakeHead.Slice (sliceAmount);
		}
	}

	private void MagnetDeactivate ()
	{
		
	}

	private void CoinCollect ()
	{
		
	}

	private void FoodChange (int foodCount)
	{
		// The count shown comes from foodCollected; the foodCount argument is only compared with
		// the goal to leave out the shake and sound on the final piece.
		collectingFoodNow = true;
		if (foodCount < foodGoal) {
			StartCoroutine (snakeHead.Shake (mainCamera, 200.0f, new Vector3 (0.05f, 0.05f, 0.05f), 0.1f));
			if (collectSounds != null && collectSounds.Length > 0) {
				StartCoroutine (PlaySounds (collectSounds, 0.3f));
			}
		}
		DeactivateArrow ();
		foodCollected++;
		foodText.text = foodCollected + "/" + foodGoal;
		if (collectParticle != null) {
			StartCoroutine (ShowCollectParticle (snakeHead.transform.position));
		}

		// Reaching the goal wins the round. Otherwise the next food spawns at once, so only one
		// piece is normally on the field.
		if (foodCollected >= foodGoal) {
			GameWin ();
		} else {
			SpawnFood ();
		}
	}

	/// <summary>
	/// Uses the position passed in when it was called, not where the head is 0.3 s later.
	/// </summary>
	IEnumerator ShowCollectParticle (Vector3 position)
	{
		yield return new WaitForSeconds (.3f);
		collectParticle.SetActive (true);
		collectParticle.transform.position = new Vector3 (position.x, 1.5f, position.z);
		collectParticle.GetComponent<ParticleSystem> ().Play ();
	}

	private void GameWin ()
	{
		// Setting gameOver first stops Update from moving the snake further and stops the coin
		// chain.
		gameOver = true;
		if (winSounds != null && winSounds.Length > 0) {
			StartCoroutine (PlaySounds (winSounds, 0.3f));
		}
		if (snakeHead.nextBit != null) {
			snakeHead.nextBit.FoodJumpingAll ();
		}
	
		// time must be fixed before scoring, because CalculateScore, DealWithScores and
		// ShowWinPanel all read it.
		CalculateTime ();
		int score = CalculateScore ();
		currentLevel.SetSingleScoreValue (score);
		currentLevel.End (true);
		GameAnalyticsSDK.GameAnalytics.NewProgressionEvent (GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusComplete, currentLevel.ID, time);
		// DealWithScores (0.8 s) runs before the win panel appears (1.2 s).
		Invoke ("ShowWinPanel", 1.2f);
		Invoke ("DealWithScores", 0.8f);
	}

	private void DealWithScores ()
	{
		PostScoreSoomla (MainController.currentLevelID, time);
		// Record holds stars. Example: an old record of 1 and a new record of 3 grant 2
		// star-currency items; an equal or lower result grants none.
		if (currentRecordScore < currentLevel.GetSingleScore ().Record) {
			//record was beaten
			int score = (int)(currentLevel.GetSingleScore ().Record - currentRecordScore);
			StoreInventory.GiveItem ("currency_star", score);
		}
		// Every BrainCloud path ends in ShowLeaderboars: with parsed data when it succeeds, with
		// null (the local view) on any failure.
		if (FB.IsLoggedIn) {
			//jestesmy zalogowani do FB
			if (BrainCloudWrapper.GetBC ().IsAuthenticated ()) {
				//i BC jest autentykacje
				PostScore (MainController.currentLevelID, time);
			} else {
				//i BC nie jest authentykacje
				BrainCloudWrapper.GetInstance ().AuthenticateFacebook (FB.UserId, FB.AccessToken, true, BCauthSuccess, BCauthFailure);
			}
		} else {
			//nie jest FB, to pokaz leaderboard soomla
			ShowLeaderboars (null);
		}

	}

	void ShowWinPanel ()
	{
		StartCoroutine (ShowInterstitial ());
		GamePanel.GetComponent<GEAnim> ().MoveOut (eGUIMove.SelfAndChildren);
		WinPanel.SetActive (true);
		//load GUI funcionality
		starWinPanelController = FindObjectOfType<StarsWinPanelController> ();
		starWinPanelController.ShowStart (CalculateScore ());
		WinPanel.GetComponent<GEAnim> ().MoveIn (eGUIMove.SelfAndChildren);
		timeText.text = time.ToString () + " s";
	}

	IEnumerator ShowInterstitial ()
	{
		yield return new WaitForSeconds (.3f);
		// Ads only appear after the first day since SoomlaStart.startDate, and never while the
		// no_ads item is owned.
		if (System.DateTime.Now.AddDays (-1) > SoomlaStart.startDate) {
			print ("StartDate: " + SoomlaStart.startDate.ToString ());
			print ("NowDatw: " + System.DateTime.Now.ToString ());
			print ("juz ponad 1 dzien to pokazuje reklamy");

			if (StoreInventory.GetItemBalance ("no_ads") <= 0) {
				// Example with interstitialEveryXGames 3: gamesPlayed 0 shows an ad and becomes 1,
				// then 1 and 2 only count up, and 3 shows again. If no ad is ready, the counter
				// stays put, so the next round tries again.
				if (MainController.gamesPlayed % MainController.interstitialEveryXGames == 0) {
					if (HZInterstitialAd.isAvailable ()) {
						HZInterstitialAd.show();
						MainController.gamesPlayed++;
						if(earnCoinButton != null){
							earnCoinButton.SetActive (false);
						}
					} else {
						HZInterstitialAd.fetch();
					}
				} else {
					MainController.gamesPlayed++;
				}
			}
		}
	}

	public void GameOver ()
	{
		// gameOver is set inside the coroutine before its first yield, so a second call in the
		// same frame is already ignored.
		if (!gameOver) {
			if (deadParticle != null) {
				deadParticle.SetActive (true);
				deadParticle.transform.position = snakeHead.gameObject.transform.position;
				deadParticle.GetComponent<ParticleSystem> ().Play ();
			}
			if (OnGameOver != null) {
				OnGameOver.Invoke ();
			}
			StartCoroutine (GameOver (1.5f));
			if (dieSounds != null && dieSounds.Length > 0) {
				StartCoroutine (PlaySounds (dieSounds, 0.3f));
			}
		}
	}

	IEnumerator GameOver (float seconds)
	{
		// Marks the round over and fixes time right away; the level end, analytics and lose panel
		// follow after one frame and then the given delay.
		gameOver = true;
		CalculateTime ();
		yield return null;

		currentLevel.End (false);
		GameAnalyticsSDK.GameAnalytics.NewProgressionEvent (GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusFail, currentLevel.ID, time);
		yield return new WaitForSeconds (seconds);
		StartCoroutine (ShowInterstitial ());
		GamePanel.GetComponent<GEAnim> ().MoveOut (eGUIMove.SelfAndChildren);
		LosePanel.SetActive (true);
		LosePanel.GetComponent<GEAnim> ().MoveIn (eGUIMove.SelfAndChildren);
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (!gameOver) {
				Pause ();
			} else {
				LoadMenu ();
			}
		}
		// Time.deltaTime is 0 while paused, so the bar stops along with the game.
		remainingTime -= Time.deltaTime;
		energyBar.SetValueF (remainingTime * percentTimeDivider);
		if (!gameOver) {
			// Pending input makes Move run each frame until it is used. Without input, the head
			// steps only after nextMoveTime.
			if (nextDirection != Directions.Null) {
				Move ();
			} else {
				// At most one collision check runs per step; a reported hit pushes the next step
				// back by extraTimeOnCollision.
				if (checkForCollision && Time.time > checkForCollisionTime) {
					checkForCollision = false;
					if (snakeHead.CheckForCollision (currentDirection)) {
						nextMoveTime += extraTimeOnCollision;
					}
				}
				if (Time.time > nextMoveTime) {
					Move ();
				}
			}
		}
	}

	void Move ()
	{
		// Example: a swipe 0.03 s after a step re-steers that step through LateMove. A swipe at
		// 0.1 s falls through to the branch below, which waits until 0.175 s and then steps.
		if (Time.time < lastMoveTime + lateMoveTime && !collectingFoodNow) {
			//next direction can change
			checkForCollision = true;
			if (nextDirection != currentDirection && nextDirection != Directions.Null) {
				Directions saved = nextDirection;
				currentDirection = saved;
				nextDirection = Directions.Null;
				lastMoveTime = Time.time;
				nextMoveTime = lastMoveTime + movingTime;
				snakeHead.LateMove (saved);
			}
		} else {
			// This is what makes input shorten the wait: the step comes after minMovingTime (0.175
			// s) instead of movingTime.
			if (Time.time < lastMoveTime + minMovingTime) {
				return;
			}
			checkForCollision = true;
			// Without input, the snake keeps its current direction. Each step clears the queue and
			// sets the next timed step movingTime later.
			Directions saved = nextDirection == Directions.Null ? currentDirection : nextDirection;
			currentDirection = saved;
			nextDirection = Directions.Null;
			lastMoveTime = Time.time;
			nextMoveTime = lastMoveTime + movingTime;
			collectingFoodNow = false;
			snakeHead.Move (saved);
		}
	}

	public Directions Reverse (Directions direction)
	{
		Directions reversedDirection;
		switch (direction) {
		case Directions.Left:
			reversedDirection = Directions.Right;
			break;
		case Directions.Right:
			reversedDirection = Directions.Left;
			break;
		case Directions.Up:
			reversedDirection = Directions.Down;
			break;
		default:
			reversedDirection = Directions.Up;
			break;
		}
		return reversedDirection;
	}

	IEnumerator SlowMo ()
	{
		Time.timeScale = 0.5f;
		yield return new WaitForSeconds (0.2f);
		Time.timeScale = 1;
	}
	#region Navigation

	public void LoadStart ()
	{
		Time.timeScale = 1;
		MainController.SwitchScene ("02 Main Menu");
	}
	

	void LoadMenu ()
	{
		Time.timeScale = 1;
		MainController.SwitchScene ("02 Main Menu");
	}

	public void LoadScene (string name)
	{
		Time.timeScale = 1;
		MainController.SwitchScene (name);
	}

	public void LoadNextLevel ()
	{
		// MainController.currentLevel is used as the index of the next level and is then
		// incremented. A locked next level leads to level select, and no next level leads to world
		// select.
		Level nextLevel = (Level)currentWorld.GetInnerWorldAt (MainController.currentLevel);
		if (nextLevel != null) {
			if (nextLevel.CanStart ()) {
				MainController.currentLevel++;
				MainController.currentLevelID = nextLevel.ID;
				MainController.LoadScene (nextLevel.ID);
			} else {
				MainController.SwitchScene ("07 Level Select");
			}
		} else {
			MainController.SwitchScene ("06 World Select");
		}
	}
	
	public void LoadLottery ()
	{
		MainController.SwitchScene ("08 Lottery");
	}
	
	public void LoadGift ()
	{
		MainController.SwitchScene ("08a Gift");
	}

	public void LoadCharacterSelect ()
	{
		MainController.SwitchScene ("04 Character Select");
	}

	#endregion

	public void DisplayVideoAd ()
	{
		if (HZIncentivizedAd.isAvailable()) {
			HZIncentivizedAd.show();
		} else {
			HZIncentivizedAd.fetch();
		}
	}

	IEnumerator GiveCoins (int coins)
	{
		CoinAmountEarned.SetActive (true);
		CoinAmountEarned.GetComponentInChildren<Text> ().text = coins.ToString ();
		CoinAmountEarned.GetComponent<GEAnim> ().MoveIn (eGUIMove.SelfAndChildren);
		yield return new WaitForSeconds (1f);
		// Coins are added in batches of 10, 0.08 s apart, so the counter visibly counts up.
		// Example: 30 gives three grants.
		for (int i = 0; i < coins / 10; i++) {
			StoreInventory.GiveItem ("currency_coin", 10);
			yield return new WaitForSeconds (.08f);
		}
		yield return new WaitForSeconds (.5f);
		CoinAmountEarned.SetActive (false);
		
	}

	#region pause

	public void Pause ()
	{
		PausePanel.SetActive (true);
		// timeScale 0 freezes Time.time and deltaTime, which stops movement and the bar. Update
		// still runs, so Escape is still read.
		Time.timeScale = 0;
	}

	public void UnPause ()
	{
		Time.timeScale = 1;
		PausePanel.SetActive (false);
	}

	#endregion
	#region score
	
	private int CalculateScore ()
	{
		int score = 0;
		// Example with perfectTime 20: time 15 gives 3 stars, 35 gives 2, 60 gives 1, and 61 gives
		// 0.
		if (time <= perfectTime) {
			score = 3;
		} else if (time <= perfectTime + perfectTime) {
			score = 2;
		} else if (time <= perfectTime + perfectTime + perfectTime) {
			score = 1;
		} else {
			score = 0;
		}
		return score;
	}

	void CalculateTime ()
	{
		// Whole seconds since the scene loaded, rounded down by the cast.
		time = (int)Time.timeSinceLevelLoad;
	}

	#endregion
	#region arrow

	void LostFood (int x, int y)
	{
		if (!gameOver) {
			arrowGO.SetActive (true);
			arrowGO.transform.position = new Vector3 (x, 0, y);
			arrowController.ArrowMove ();
			// Losing another piece restarts the 3.5 s timer instead of letting an earlier timer
			// hide the arrow early.
			CancelInvoke ("DeactivateArrow");
			Invoke ("DeactivateArrow", 3.5f);
			if (lostSounds != null && !gameOver && lostSounds.Length > 0) {
				StartCoroutine (PlaySounds (lostSounds, 0.5f));
			}
		}
	}

	public void DeactivateArrow ()
	{
		arrowGO.SetActive (false);
	}
	#endregion

	#region score

	public void PostScore (string levelId, long score)
	{
		// to ma byc przeciwienstwo leaderboarda
		score *= -1;
		BrainCloudWrapper.GetBC ().SocialLeaderboardService.PostScoreToLeaderboard (levelId, score, "{\"char_id\":\"" + MainController.CurrentCharacterID + "\"}", PostScoreSuccess, PostScoreFailure);
	}

	public void PostScoreSoomla (string levelId, int score)
	{
		string currentBestText = KeyValueStorage.GetValue (levelId);
		if (!string.IsNullOrEmpty (currentBestText)) {
			//istne;
			int currentBest = int.Parse (currentBestText);
			// Lower times are better. An equal time also overwrites, which updates the stored
			// character id.
			if (score <= currentBest) {
				//ustaw nowy 
				KeyValueStorage.SetValue (levelId, score.ToString ());
				KeyValueStorage.SetValue (levelId + "char", MainController.CurrentCharacterID);
			}
		} else {
			//ustaw nowy
			KeyValueStorage.SetValue (levelId, score.ToString ());
			KeyValueStorage.SetValue (levelId + "char", MainController.CurrentCharacterID);
		}
	}

	public void GetScores ()
	{
		BrainCloudWrapper.GetBC ().SocialLeaderboardService.GetLeaderboard (MainController.currentLevelID, true, GetLeaderboardSuccess, GetLeaderBoardFailure);
	}

	void PostScoreSuccess (string jsonResponse, object cbObject)
	{
		GetScores ();
	}

	void PostScoreFailure (int status, int reasonCode, string statusMessage, object cbObject)
	{
		ShowLeaderboars (null);
	}

	void GetLeaderboardSuccess (string responseData, object cbObject)
	{
		RootObject leaderboard = JsonMapper.ToObject<RootObject> (responseData);
		ShowLeaderboars (leaderboard);
	}

	void GetLeaderBoardFailure (int status, int reasonCode, string statusMessage, object cbObject)
	{
		ShowLeaderboars (null);
	}

	#endregion
	#region FB

	public void FBlogin ()
	{
		FB.Login ("email,user_friends", FBloginCallback);
	}

	void FBloginCallback (FBResult result)
	{
		if (result.Error != null) {
			Debug.LogError (result.Error);
			ShowLeaderboars (null);
			return;
		}
		if (FB.IsLoggedIn) {
			// A non-zero time means a round has finished, so there is a result worth posting after
			// BrainCloud authentication.
			if (time > 0) {
				BrainCloudWrapper.GetInstance ().AuthenticateFacebook (FB.UserId, FB.AccessToken, true, BCauthSuccess, BCauthFailure);
			} else {
				Debug.LogError ("int time == 0");
				ShowLeaderboars (null);
				return;
			}
		} else {
			Debug.LogError ("FB not loggedin: " + result.Text);
			ShowLeaderboars (null);
		}
	}

	void BCauthSuccess (string jsonResponse, object cbObject)
	{
		PostScore (MainController.currentLevelID, time);
	}

	void BCauthFailure (int status, int reasonCode, string statusMessage, object cbObject)
	{
		ShowLeaderboars (null);
	}


	public void ShareWithFriends ()
	{
	
	}

	public void InviteFriends ()
	{
		FB.AppRequest (
			"Come and Play This Game!",
			null,
			null,
			null,
			null,
			string.Empty,
			"Play Fuzzy Critters with me!",
			null
		);
	}

	#endregion
	#region leaderboards ui 

	public void ShowLeaderboars (RootObject leaderboardRoot)
	{
		int i = 1;
		// Colour channels are written as 0–255 and divided by 255 to fit Unity's 0–1 range.
		Color playerColor = new Color (244f / 255f, 111f / 255f, 110f / 255f, 255f / 255f); 
		Color evenRowColor = new Color (233f / 255f, 195f / 255f, 120f / 255f, 255f / 255f);
		Color oddRowColor = new Color (26f / 255f, 209f / 255f, 255f / 255f, 255f / 255f);
		ScoreEntryController script = null;

		// Clears old rows first so repeated calls, for example after a login, do not stack
		// entries.
		if (ScoreScrollList != null) {
			foreach (Transform entry in ScoreScrollList.transform) {
				Destroy (entry.gameObject);
			}
		}
		// The three pacemakers sit at the 3, 2 and 1 star time limits and are dequeued in that
		// order.
		Queue<PaceMaker> paceQueue = new Queue<PaceMaker> ();
		paceQueue.Enqueue (new PaceMaker ("Bunny", "char_bunny", (int)perfectTime));
		paceQueue.Enqueue (new PaceMaker ("Hippo", "char_hippo", (int)(perfectTime + perfectTime)));
		paceQueue.Enqueue (new PaceMaker ("Snail", "char_snail", (int)(perfectTime + perfectTime + perfectTime)));
		PaceMaker pace = paceQueue.Dequeue ();
		GameObject tempGO;
		if (leaderboardRoot != null) {
			foreach (SocialLeaderboard member in leaderboardRoot.data.social_leaderboard) {
				if (member.score != null) {
					int? recalculatedScore = RecalculateScoreFromBC (member.score);

					// A pacemaker row goes before a member whose time exceeds it, with at most one
					// per member. Example with perfectTime 20: members at 15 and 45 give 15, Bunny
					// 20, 45. Pacemakers still queued after the last member are not shown.
					if (pace != null) {
						if (recalculatedScore != null && recalculatedScore.Value > pace.time) {
							tempGO = Instantiate (ScoreEntryPanel);
							tempGO.transform.SetParent (ScoreScrollList.transform, false);
							script = tempGO.GetComponent<ScoreEntryController> ();
							script.textName.text = pace.name;
							script.textScore.text = pace.time + "s";
							script.additionalInfo.gameObject.SetActive (true);

							if (i % 2 == 0) {
								script.backgorundImage.color = evenRowColor;
							} else {
								script.backgorundImage.color = oddRowColor;
							}
							i++;
							Sprite avatar = Resources.Load<Sprite> ("Characters/" + pace.char_id + "/img");
							if (avatar != null) {
								script.avatarImage.sprite = avatar;
							}
							if (paceQueue.Count > 0) {
								pace = paceQueue.Dequeue ();
							} else {
								pace = null;
							}
						}
					}
					tempGO = Instantiate (ScoreEntryPanel);
					tempGO.transform.SetParent (ScoreScrollList.transform, false);
					script = tempGO.GetComponent<ScoreEntryController> ();
					script.textName.text = member.name;
					script.textScore.text = recalculatedScore + "s";
					if (i % 2 == 0) {
						script.backgorundImage.color = evenRowColor;
					} else {
						script.backgorundImage.color = oddRowColor;
					}
					i++;
					if (member.data != null) {
						Sprite avatar = Resources.Load<Sprite> ("Characters/" + member.data.char_id + "/img");
						if (avatar != null) {
							script.avatarImage.sprite = avatar;
						}
					}

				}
			}

			// The invite button is moved to the end of the list after all member rows.
			inviteButton.transform.SetParent (ScoreScrollList.transform, false);
		} else {
			// Local view: the login button when logged out, then all three pacemakers, with the
			// player's saved best time placed among them.
			bool soomlaInserted = false;
			if (!FB.IsLoggedIn) {
				FBLoginButton.transform.SetParent (ScoreScrollList.transform, false);
			}
			string bestScoreStr = KeyValueStorage.GetValue (MainController.currentLevelID);
			int bestScore = 0;
			if (!string.IsNullOrEmpty (bestScoreStr)) {
				bestScore = int.Parse (bestScoreStr);
			}
			// Example with perfectTime 20 and a best of 33: Bunny 20, You 33, Hippo 40, Snail 60.
			// A best above every pacemaker time gets no row.
			while (pace != null) {
				if (!soomlaInserted && pace.time > bestScore) {
					soomlaInserted = true;
					// A best of 0 (nothing saved) adds no player row. The player row keeps its own
					// colour and does not shift the alternating row colours.
					if (bestScore > 0) {
						string current_char_id = KeyValueStorage.GetValue (MainController.currentLevelID + "char");
						tempGO = Instantiate (ScoreEntryPanel);
						tempGO.transform.SetParent (ScoreScrollList.transform, false);
						script = tempGO.GetComponent<ScoreEntryController> ();
						script.textName.text = "You";
						script.textScore.text = bestScore + "s";
						script.backgorundImage.color = playerColor;
						Sprite playerAvatar = Resources.Load<Sprite> ("Characters/" + current_char_id + "/img");
						if (playerAvatar != null) {
							script.avatarImage.sprite = playerAvatar;
						}
					}
				}
				tempGO = Instantiate (ScoreEntryPanel);
				tempGO.transform.SetParent (ScoreScrollList.transform, false);
				script = tempGO.GetComponent<ScoreEntryController> ();
				script.textName.text = pace.name;
				script.textScore.text = pace.time + "s";
				script.additionalInfo.gameObject.SetActive (true);
				if (i % 2 == 0) {
					script.backgorundImage.color = evenRowColor;
				} else {
					script.backgorundImage.color = oddRowColor;
				}
				i++;
				Sprite avatar = Resources.Load<Sprite> ("Characters/" + pace.char_id + "/img");
				if (avatar != null) {
					tempGO.transform.FindChild ("Avatar").GetComponent<Image> ().sprite = avatar;
				}
				if (paceQueue.Count > 0) {
					pace = paceQueue.Dequeue ();
				} else {
					pace = null;
				}
			}
		}

	}

	/// <summary>
	/// Undoes the negation done in PostScore, while passing a missing score through as null.
	/// </summary>
	int? RecalculateScoreFromBC (int? score)
	{
		return score != null ? (int?)(score.Value * -1) : null;
	}

	#endregion

	#region sound
	
	/// <summary>
	/// The delay lets a sound line up with the visual effect started alongside it.
	/// </summary>
	IEnumerator PlaySounds (AudioClip[] clips, float delay)
	{
		yield return new WaitForSeconds (delay);
		SFXAudioManager.instance.PlayRandom (clips);
	}

	IEnumerator Navigation (float seconds)
	{
		float endtime = Time.time + seconds;
		while (Time.time < endtime) {
			yield return null;
		}
	}

	#endregion

	/// <summary>
	/// MemberData, SocialLeaderboard, Data and RootObject mirror the leaderboard JSON, and LitJson
	/// maps the response onto them in GetLeaderboardSuccess.
	/// </summary>
	public class MemberData
	{
		public string char_id { get; set; }
	}

	public class SocialLeaderboard
	{
		public string externalId { get; set; }
		public string name { get; set; }
		public string pictureUrl { get; set; }
		public string playerId { get; set; }

		public object authenticationType { get; set; }

		/// <summary>
		/// Holds the negated time posted by PostScore; members with no score get no row.
		/// </summary>
		public int? score { get; set; }

		public MemberData data { get; set; }

		public long? createdAt { get; set; }

		public long? updatedAt { get; set; }

		public object summaryFriendData { get; set; }

	}

	public class Data
	{
		public string leaderboardId { get; set; }

		public List<SocialLeaderboard> social_leaderboard { get; set; }

		public int timeBeforeReset { get; set; }

		public long server_time { get; set; }
	}

	public class RootObject
	{
		public int status { get; set; }

		public Data data { get; set; }
	}

	/// <summary>
	/// A fixed reference row in the leaderboard. time is the star limit in seconds, and char_id
	/// chooses the avatar from Resources.
	/// </summary>
	public class PaceMaker
	{
		public string name, char_id;
		public int time;

		public PaceMaker (string name, string char_id, int time)
		{
			this.name = name;
			this.char_id = char_id;
			this.time = time;
		}
	}

}
