/*
 * One segment of a grid-based snake, linked to the segment behind it through nextBit. A move on
 * the head passes that segment's old cell and direction down the chain before updating itself, so
 * each segment steps into the cell the one ahead just left. Moves are animated as LeanTween hops
 * and turns, food segments play idle jumps on random timers, and touching a vehicle ends the game
 * through SnakeHead.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(Animator))]
public class SnakeBit : MonoBehaviour {
	private int lostFoodCount;
	public delegate void LostFoodAction (int x, int y);
	public static event LostFoodAction OnLostFood;
	/// <summary>
	/// The first call only increments the counter; from the second call on, OnLostFood is raised
	/// with this segment's grid cell.
	/// </summary>
	public void LostFood () {
		if (lostFoodCount > 0) {
			OnLostFood (x, y);
		}
		lostFoodCount++;
	}

	public bool head;

	public int x;
	public int y;

	public int lastX;
	public int lastY;

	/// <summary>
	/// One grid step is two local units, so Move(Directions.Up) from y = 4 goes to y = 6.
	/// </summary>
	public static int moveUnits = 2;

	public Directions currentDirection;
	protected Directions lastDirection;

	public SnakeBit nextBit;

	public static float movementTime = 0.3f;
	public static int foodCount;

	public bool food = true;

	public AudioClip foodJumpingClip;
	AudioPool audioPool;
	[HideInInspector]
	public Animator[] animators;
	[HideInInspector]
	public Collider col;

	protected void Awake () {
		col = GetComponentInChildren<Collider>();
		col.isTrigger = true;

		// A zero duration snaps to the starting heading; the enum value is used directly as the
		// yaw angle in degrees.
		transform.gameObject.RotateTo (new Vector3 (0, (int)currentDirection, 0), 0, 0);
		lastDirection = currentDirection;
		animators = transform.GetComponentsInChildren<Animator> ();

		lastX = x;
		lastY = y;

		audioPool = FindObjectOfType<AudioPool> ();
		if (foodJumpingClip == null) {
			foodJumpingClip = Resources.Load<AudioClip> ("Sounds/Default/jump");
		}

		// Starts an idle jump loop that reschedules itself every 4 to 8 seconds until food becomes
		// false.
		Invoke("FoodJumping", UnityEngine.Random.Range(5f, 9f));
	}

	void FoodJumping () {
		if (food == false) {
			return;
		}
		animators [0].SetTrigger ("Food Jumping Trigger");
		Invoke("FoodJumping", UnityEngine.Random.Range(4f, 8f));
	}

	public void FoodJumpingAll () {
		FoodJumpingRandomInvoke ();
		// Each segment jumps now and again after a short random delay, then the call recurses down
		// the chain.
		Invoke ("FoodJumpingRandomInvoke", UnityEngine.Random.Range (0.01f, 0.5f));

		if (nextBit != null) {
			nextBit.FoodJumpingAll ();
		}
	}

	void FoodJumpingRandomInvoke ()	
	{
		// Clearing the clip makes later PlayFoodJumpingSound calls silent for this segment.
		foodJumpingClip = null;
		animators [0].SetTrigger ("Food Jumping Trigger");
	}

	public void PlayFoodJumpingSound () 
	{
		if (foodJumpingClip != null) {
			audioPool.Play (foodJumpingClip, 0.5f, 0.5f);
		}
	}
	public void Move (int x, int y) {
		if (nextBit != null) {
			// Passes the coordinates before they are overwritten, so the next segment takes the
			// cell this one is leaving.
			nextBit.Move (this.x, this.y, currentDirection);
		}

		lastX = this.x;
		lastY = this.y;

		this.x = x;
		this.y = y;


		// Middle segments start up to 0.1 seconds late so the body does not move in lockstep.
		if (head == true || nextBit == null) {
			MoveAnimation ();
		}
		else {
			Invoke ("MoveAnimation", UnityEngine.Random.Range (0, 0.1f));
		}


	}

	void MoveAnimation () {
		LeanTween.moveLocalX(gameObject, x, 0.2f).setId(1);
		LeanTween.moveLocalZ(gameObject, y, 0.2f).setId(1);

		// Rises to 0.7 over 0.1 seconds, then drops back over 0.1 seconds, matching the 0.2-second
		// slide.
		LeanTween.moveLocalY(gameObject, 0.7f, 0.1f).setOnComplete((object complete) => {
			LeanTween.moveLocalY(gameObject, 0, 0.1f);
		});

		SetTriggerJump ();	}

	public void MoveDown () {
		LeanTween.moveLocalY(gameObject, 0, 0.1f);

		if (nextBit != null) {
			nextBit.MoveDown ();
		}
	}

	void SetTriggerJump () {
		animators [0].SetTrigger ("Jump Trigger");		
	}

	public void Move (int x, int y, Directions direction) {
		Move (x, y);

		// The new heading comes from the segment ahead.
		lastDirection = currentDirection;
		ChangeDirection (direction);
	}

	public virtual void Move (Directions direction) {
		switch (direction) {
		case Directions.Up:
			Move (x, y + moveUnits, direction);
			break;
		case Directions.Down:
			Move (x, y - moveUnits, direction);
			break;
		case Directions.Left:
			Move (x - moveUnits, y, direction);
			break;
		case Directions.Right:
			Move (x + moveUnits, y, direction);
			break;
		default:
			break;
		}
	}

	public void ChangeDirection (Directions direction) {
		currentDirection = direction;

		transform.gameObject.RotateTo ( new Vector3(0, (int) currentDirection, 0), movementTime, 0, EaseType.easeOutExpo);
	}

	public int GetFoodCount () {
		return foodCount;
	}	

	public void Deactivate () {
		gameObject.SetActive (false);
	}

	public void Sliced () {
		Destroy (gameObject);
	}

	void OnTriggerEnter (Collider other) {
		VehicleMove vehicle = other.transform.GetComponentInParent<VehicleMove> ();
		// A vehicle hit ends the game and skips the other checks.
		if (vehicle != null) {
			SplashOver ();
			return;
		}

		Coin c = other.transform.GetComponentInParent<Coin> ();
		if (c != null) 
		{
			c.CoinCollect ();
		}

		SnakeHead s = other.transform.GetComponentInParent<SnakeHead> ();
		if (s != null) {
			return;
		}
	}

	void SplashOver () {
		gameObject.MoveTo (transform.position, 0.0f, 0.0f);
		// Disabling the collider keeps the segment from triggering again after the splash.
		GetComponentInChildren<Collider>().enabled = false;
		animators [0].SetTrigger ("Splash Trigger");

		SnakeHead.ActionGameOver();
	}
}
