/*
 * The snake's head steps one cell at a time. Before each step it casts a short ray at the target
 * cell and, if food is there, eats it and links it in behind itself; otherwise it makes a plain
 * move. Trigger contacts then decide death by obstacle, vehicle, box or its own body. Static
 * events report the food count, game over and magnet expiry to subscribers. Magnet and scissor
 * power-ups spend store items, and lastX/lastY on every bit let LateMove roll a step back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Soomla.Store;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(AudioListener))]
public class SnakeHead : SnakeBit {

	/// <summary>
	/// Raised by CollectFood with the static food count after each decrement.
	/// </summary>
	public delegate void FoodChangeAction (int foodCount);
	public static event FoodChangeAction OnFoodChange;
	public delegate void GameOverAction ();
	public static event GameOverAction OnGameOver;
	public delegate void MagnetDeactivateAction ();
	public static event MagnetDeactivateAction OnMagnetDeactivate;

	/// <summary>
	/// Seconds a magnet lasts; magnetRange is the radius of the sphere searched for food and coins.
	/// </summary>
	private float magnetTime = 6f;
	private float magnetRange = 4f;

	public AudioClip jumpClip;
	public AudioClip foodClip;
	public AudioClip dieClip;
	public AudioClip sliceCLip;
	public AudioSource audioSource;

	private GameObject thunderParticle;
	private GameObject sliceParticle;

	private bool magnetActive = false;
	private float magnetDeactivateTime;
	/// <summary>
	/// Set by LateMove so that the next PlayJumpSound call stays silent once.
	/// </summary>
	private bool lateMove = false;
	private bool rayHit = false;
	private RaycastHit hit;
	private Ray collectRay;

	/// <summary>
	/// Clips are filled before anything can play. The thunder effect is instantiated once here and
	/// reused, while the slash prefab is only loaded, to be instantiated per cut in Slice.
	/// </summary>
	protected void Awake ()
	{
		head = true;
		CheckAudioClips ();
		tag = "PlayerHead";
		// Get all the Animator components in the children.
		animators = GetComponentsInChildren<Animator> ();
		
		// Set the rotation and last direction as starting direction.
		iTweenExtensions.RotateTo (gameObject, new Vector3 (0f, (int)currentDirection, 0f), 0f, 0f);
		lastDirection = currentDirection;

		// Set lastX and LastY
		lastX = x;
		lastY = y;
		food = false;
		// get Collider for picking up food
		col = GetComponentInChildren<BoxCollider> ();
		// As a trigger the collider reports contacts to OnTriggerEnter instead of physically
		// blocking.
		col.isTrigger = true;

		// get Thunder Particle
		thunderParticle = (GameObject)Resources.Load ("Particles/CFXM_Thunderbolt");
		thunderParticle = Instantiate (thunderParticle);
		thunderParticle.SetActive (false);

		// get Slice Particle
		sliceParticle = (GameObject)Resources.Load ("Particles/CFXM_Slash");
	}

	/// <summary>
	/// Only fields left empty get default clips, so any clip assigned on the component takes
	/// priority.
	/// </summary>
	private void CheckAudioClips(){

		if (audioSource == null){
			audioSource = gameObject.AddComponent<AudioSource>();
		}

		if (jumpClip == null) {
			jumpClip = (AudioClip)Resources.Load ("Sounds/Default/jump");
		}
		if (foodClip == null){
			foodClip = (AudioClip)Resources.Load("Sounds/Default/food");
		}
		if (dieClip == null){
			dieClip = (AudioClip)Resources.Load ("Sounds/Default/die");
		}
		if (sliceCLip == null){
			sliceCLip = (AudioClip)Resources.Load ("Sounds/Default/sciss");
		}
	}

	protected void OnDestroy ()
	{
		// foodCount is static and shared by every bit, so it is zeroed when the head goes away.
		SnakeBit.foodCount = 0;
	}

	private void Update ()
	{
		if (magnetActive) {
			// Polled every frame against the expiry time set in ActivateMagnet.
			if (magnetDeactivateTime < Time.time) {
				DeactivateMagnet ();
			}
		}
	}

	/// <summary>
	/// The target cell is moveUnits away in the chosen direction. For example, with the head at
	/// (3,5), moving Left with moveUnits 1 gives target (2,5) and a ray pointing along -x from
	/// (3,0.5,5).
	/// </summary>
	public override void Move (Directions direction)
	{
		int tempX = x;
		int tempY = y;
		var rayDirection = new Vector3 ();
		var rayOrigin = new Vector3 (x, 0.5f, y);
		switch (direction) {
		case Directions.Up:
			tempY += SnakeBit.moveUnits;
			rayDirection.z = 1;
			break;
		case Directions.Down:
			tempY -= SnakeBit.moveUnits;
			rayDirection.z = -1;
			break;
		case Directions.Left:
			tempX -= SnakeBit.moveUnits;
			rayDirection.x = -1;
			break;
		case Directions.Right:
			rayDirection.x = 1;
			tempX += SnakeBit.moveUnits;
			break;
		default:
			break;
		}

		// The head's own collider is switched off so the ray cannot hit the head itself.
		col.enabled = false;
		collectRay = new Ray (rayOrigin, rayDirection);
		// Range 2 reaches the next cell, moveUnits away; food found there is eaten in place of
		// a plain move.
		rayHit = Physics.Raycast (collectRay, out hit, 2f);
		col.enabled = true;
		if (rayHit) {
			
			// The hit collider may sit on a child object, so the SnakeBit is looked up through its
			// parents.
			var sb = hit.transform.GetComponentInParent<SnakeBit> ();

			if (sb != null && sb.food) {
				
				// Food Collection.
				CollectFood (sb, direction, tempX, tempY, false);
				return;
			}
		}

		// With no food ahead, the three-argument Move overload takes the plain step.
		Move (tempX, tempY, direction);
	}

	/// <summary>
	/// The head and every following bit are rolled back to their previous cells, then the step is
	/// redone in the new direction. The lateMove flag mutes the jump sound of this repeated step.
	/// </summary>
	public void LateMove (Directions movingDirection)
	{
		SetLastCordsAsCurrent ();
		lateMove = true;
		Move (movingDirection);
	}

	private void SetLastCordsAsCurrent ()
	{
		x = lastX;
		y = lastY;

		for (SnakeBit bit = nextBit; bit != null; bit = bit.nextBit) {
			bit.x = bit.lastX;
			bit.y = bit.lastY;
		}
	}

	/// <summary>
	/// Tweens x and z over 0.24 s after a 0.035 s delay, with a 0.12 s hop up to Y 1 and back. The
	/// previous cell goes into lastX/lastY before the fields take the new one;
	/// SetLastCordsAsCurrent rolls back to those values. The parameters shadow the fields, so
	/// this.x and this.y are the fields.
	/// </summary>
	protected void MoveHead (int x, int y, Directions direction)
	{
		LeanTween.moveLocalX (this.gameObject, x, 0.24f).setDelay (0.035f).setEase(LeanTweenType.easeInOutQuad).setId (1);
		LeanTween.moveLocalZ (this.gameObject, y, 0.24f).setDelay (0.035f).setEase(LeanTweenType.easeInOutQuad).setId (1);
		LeanTween.moveLocalY (this.gameObject, 1f, 0.12f).setOnComplete (
			delegate(object complete) {LeanTween.moveLocalY (this.gameObject, 0f, 0.12f);});

		lastX = this.x;
		this.x = x;
		lastY = this.y;
		this.y = y;

		// Trigger the animation of a jump/turn.
		animators [0].SetTrigger ("Jump Trigger");
 
		lastDirection = currentDirection;
		ChangeDirection (direction);
	}

	// Called on trigger of a snake bit.
	private void OnTriggerEnter (Collider other)
	{
		// check for obstacles.
		if (other.tag == "collider") {
			// Default shake values; each direction sets its own range and a multiplier that flips
			// the sign of some axes every frame.
			var shakeRange = new Vector3(0.1f, 0.05f, 0.1f);
			var Multiplier = new Vector3(-1,-1,-1);

			switch(currentDirection){
			case Directions.Up:
				shakeRange = new Vector3(0.1f, 0.02f, 0.05f);
				Multiplier = new Vector3(-1,-1,1);
				break;
			case Directions.Down:
				shakeRange = new Vector3(0.1f, 0.02f, -0.05f);
				Multiplier = new Vector3(-1,-1,1);
				break;
			case Directions.Left:
				shakeRange = new Vector3(-0.05f, 0.02f, 0.1f);
				Multiplier = new Vector3(1,-1,-1);
				break;
			case Directions.Right:
				shakeRange = new Vector3(0.05f, 0.02f, 0.1f);
				Multiplier = new Vector3(1,-1,-1);
				break; 
			}

			// The struck obstacle shakes for 0.2 s. A vehicle ends the run with SplashOver, and
			// any other obstacle ends it with GameOver.
			StartCoroutine(Shake(other.gameObject, 100f, shakeRange, Multiplier, 0.2f));
			VehicleMove vm = other.gameObject.GetComponentInParent<VehicleMove>();
			if(vm != null){
				SplashOver();
			} else {
				GameOver ();
			}
			return;
		}

		// A box shows the thunder effect at ground level and hides the head by disabling its
		// animators and renderers.
		if (other.tag == "Box") {
			thunderParticle.SetActive(true);
			thunderParticle.transform.position = new Vector3(transform.position.x, 0, transform.position.z);
			thunderParticle.GetComponent<ParticleSystem>().Play();
			foreach(Animator anim in animators){
				anim.enabled = false;
			}
			MeshRenderer[] mesh = GetComponentsInChildren<MeshRenderer>();
			foreach(MeshRenderer mRend in mesh){
				mRend.enabled = false;
			}

			GameOver ();
			return;
		}

		var bit = other.GetComponentInParent<SnakeBit> ();

		// Food is skipped because it is eaten through the raycast in Move. The first two following
		// segments sit next to the head during a step and are skipped too. Touching any other body
		// segment is fatal.
		if (bit != null) {
			if (bit.food) {	
				return;
			}
			if (bit == nextBit) {
				return;
			}
			if (bit == nextBit.nextBit) {
				return;
			}

			GameOver();
			return;
		}

	}

	
	// Play a sound of jumping in pitches.
	public void PlayJumpSound ()
	{
		// The flag is cleared either way, so only one sound is muted per LateMove.
		if (!lateMove) {
			audioSource.clip = jumpClip;
			// A random pitch between 0.6 and 0.9 keeps repeated jumps from sounding identical.
			audioSource.pitch = Random.Range (0.6f, 0.9f);
			audioSource.Play ();
		}
		lateMove = false;
	}
	

	public void PlayCollectSound ()
	{
		audioSource.clip = foodClip;
		audioSource.pitch = Random.Range (0.6f, 0.9f);
		audioSource.Play ();
		
	}

	
	// Play sound of dying.
	public void PlayDieSound ()
	{
		audioSource.clip = dieClip;
		audioSource.pitch = 1f;
		audioSource.Play ();
	}

	/// <summary>
	/// Down, and any value not listed, maps to Up.
	/// </summary>
	public Directions Reverse (Directions direction)
	{
		switch (direction) {
		case Directions.Left:
			return Directions.Right;
		case Directions.Right:
			return Directions.Left;
		case Directions.Up:
			return Directions.Down;
		default:
			return Directions.Up;
		}
	}

	/// <summary>
	/// Does nothing while a magnet is active, and also does nothing without a magnet_vg item in the
	/// store; otherwise one item is taken. Expiry is set to now plus magnetTime. Food within
	/// magnetRange is collected by the magnet path into the head's current cell, and coins are
	/// pulled to that cell. The head's collider is off during the search so the head is not among
	/// the results.
	/// </summary>
	public void ActivateMagnet ()
	{
		if (!magnetActive) {
			if (StoreInventory.GetItemBalance ("magnet_vg") > 0)
				StoreInventory.TakeItem ("magnet_vg", 1);
			else
				return;
			animators [1].SetTrigger ("Magnet Activate Trigger");
			magnetActive = true;
			magnetDeactivateTime = Time.time + magnetTime;
			if (magnetActive) {	
				col.enabled = false;
				Collider[] hitColliders = Physics.OverlapSphere (transform.position, magnetRange);
				foreach (Collider hitCol in hitColliders) {
					var sb = hitCol.GetComponentInParent<SnakeBit> ();
					if (sb != null && sb.food) {
						CollectFood (hitCol.GetComponentInParent<SnakeBit> (), currentDirection, x, y, true);
					}
					if (hitCol.GetComponentInParent<Coin>() != null){
						CollectCoin(hitCol.GetComponentInParent<Coin>(), x, y);
					}

				}
				col.enabled = true;
			}
		}
	}

	public void DeactivateMagnet ()
	{
		animators [1].SetTrigger ("Magnet Deactivate Trigger");
		magnetActive = false;
		// Also reached from Update when the timer runs out, so subscribers hear about every
		// deactivation.
		OnMagnetDeactivate();
	}

	public bool IsMagnetActive(){
		return magnetActive;
	}

	/// <summary>
	/// With byMagnet set, the count drops, the food's collider is disabled and the food bounces to
	/// the given cell; it is not linked into the body. Otherwise the food takes the head's current
	/// cell and lastX/lastY and is inserted directly after the head. The head then moves into the
	/// target cell. For example, with the head at (3,5) and last cell (3,4), food at (2,5) becomes
	/// a bit at (3,5) with last cell (3,4), and the head moves to (2,5), so the body grows with no
	/// gap.
	/// </summary>
	private void CollectFood (SnakeBit sb, Directions direction, int x, int y, bool byMagnet)
	{
		if (byMagnet) {
			SnakeBit.foodCount--;
			sb.col.enabled = false;
			OnFoodChange (SnakeBit.foodCount);
			iTweenExtensions.MoveTo(sb.gameObject, new Vector3(x, 0, y), SnakeBit.movementTime, 0f, EaseType.easeInBounce);
			sb.animators[0].SetTrigger ("Magnet Collect Trigger");
			return;
		} else {
			SnakeBit.foodCount--;
			OnFoodChange (SnakeBit.foodCount);
			iTweenExtensions.MoveTo (sb.gameObject, new Vector3 (this.x, 0, this.y), SnakeBit.movementTime, 0f, EaseType.linear);
		}

		LookAtHero laH = sb.gameObject.GetComponent<LookAtHero>();
		if (laH != null)
			laH.enabled = false;

		sb.ChangeDirection (direction);
		if (nextBit != null) {	
			// Set next bit of item as the old NextBit from head.
			sb.nextBit = nextBit;
		}
		
		// set lastX, lastY.
		nextBit = sb;
		sb.lastX = lastX;
		sb.lastY = lastY;
		sb.x = this.x;
		sb.y = this.y;
		// set Animation of Collision. Both head and food.
		animators [0].SetTrigger ("Collect Trigger");
		sb.animators [0].SetTrigger ("Collect Trigger");

		MoveHead (x, y, direction);
		// Cleared last, so from now on raycasts and triggers treat this bit as body.
		sb.food = false;
		// Set food variable to false so the snake can't collect that one again.
	}

	private void CollectCoin(Coin coin, int x, int y){
		iTweenExtensions.MoveTo(coin.gameObject, new Vector3(x, 0, y), SnakeBit.movementTime, 0f, EaseType.easeInBounce);
	}

	// Is called when the snake dies.
	// Moves head up and snake down and plays animation.
	private void GameOver ()
	{
		// Every LeanTween tween is cancelled, including the head's jump in flight, and the head
		// then drops to Y 0.
		LeanTween.cancelAll ();
		LeanTween.moveLocal (this.gameObject, new Vector3(transform.position.x, 0, transform.position.z), 0.1f);
		if(nextBit != null) MoveDown ();
		GetComponentInChildren<Collider> ().enabled = false;
		animators [0].SetTrigger ("Die Trigger");
		PlayDieSound ();
		OnGameOver ();
	}

	/// <summary>
	/// Unlike GameOver, this freezes the head in place with a zero-duration move and plays no die
	/// sound.
	/// </summary>
	private void SplashOver ()
	{
		iTweenExtensions.MoveTo (this.gameObject, transform.position, 0f, 0f);
		GetComponentInChildren<Collider> ().enabled = false;
		animators [0].SetTrigger ("Splash Trigger");
		OnGameOver ();
	}

	/// <summary>
	/// Needs a scissor_vg item. Segments are gathered from head to tail, and the item is taken only
	/// if the body has at least one segment. The last sliceAmount segments are cut. For example, 5
	/// segments with sliceAmount 2 give toDestroy 3, so indices 3 and 4 are cut. If sliceAmount
	/// reaches the count, Max clamps to 0 and every segment is cut.
	/// </summary>
	public void Slice(int sliceAmount){
		if (StoreInventory.GetItemBalance ("scissor_vg") > 0) {
			List<SnakeBit> sb = new List<SnakeBit> ();
			for (SnakeBit bit = nextBit; bit != null; bit = bit.nextBit) {
				sb.Add (bit);
			}
			if (sb.Count > 0) {
				StoreInventory.TakeItem ("scissor_vg", 1);
				int toDestroy = Mathf.Max(0, sb.Count - sliceAmount);
				for(int i = toDestroy; i<sb.Count; i++){
					var particle = Instantiate(sliceParticle, sb[i].transform.position, Quaternion.identity) as GameObject;
					particle.GetComponent<ParticleSystem>().Play();
					sb[i].Sliced();
				}
				SFXAudioManager.instance.Play(sliceCLip);
			}
		}
	}

	/// <summary>
	/// Static, so code without a head reference can still raise game over.
	/// </summary>
	public static void ActionGameOver(){
		OnGameOver ();
	}

	/// <summary>
	/// Each frame adds a smooth random offset scaled by the range. The speed and the range then
	/// change sign, so offsets alternate direction, and the speed also shrinks by one per frame.
	/// The loop stops once shakeTime seconds have passed.
	/// </summary>
	public IEnumerator Shake(GameObject shakeObject, float shakeSpeed, Vector3 shakeRange, float shakeTime){
		float endTime = Time.time + shakeTime;
		while(Time.time < endTime){
			shakeObject.transform.position += Vector3.Scale (SmoothRandom.GetVector3 (shakeSpeed--), shakeRange);
			shakeSpeed *= -1;
			shakeRange = new Vector3(shakeRange.x*-1, shakeRange.y*-1, shakeRange.z*-1);
			yield return null;
		}
	}

	/// <summary>
	/// Here the range is scaled per axis by the multiplier, so axes with +1 keep their sign while
	/// axes with -1 alternate.
	/// </summary>
	public IEnumerator Shake(GameObject shakeObject, float shakeSpeed, Vector3 shakeRange, Vector3 multiplier, float shakeTime){
		float endTime = Time.time + shakeTime;
		while(Time.time < endTime){
			shakeObject.transform.position += Vector3.Scale (SmoothRandom.GetVector3 (shakeSpeed--), shakeRange);
			shakeSpeed *= -1;
			shakeRange = Vector3.Scale (shakeRange, multiplier);
			yield return null;
		}
	}

	/// <summary>
	/// Casts the same ray as Move, but returns true only for something tagged collider or Box in
	/// the next cell; food and body segments do not count.
	/// </summary>
	public bool CheckForCollision(Directions direction){
		bool collision = false;
		int tempX = x;
		int tempY = y;
		var rayDirection = new Vector3 ();
		var rayOrigin = new Vector3 (x, 0.5f, y);
		switch (direction) {
		case Directions.Up:
			tempY += SnakeBit.moveUnits;
			rayDirection.z = 1;
			break;
		case Directions.Down:
			tempY -= SnakeBit.moveUnits;
			rayDirection.z = -1;
			break;
		case Directions.Left:
			tempX -= SnakeBit.moveUnits;
			rayDirection.x = -1;
			break;
		case Directions.Right:
			rayDirection.x = 1;
			tempX += SnakeBit.moveUnits;
			break;
		default:
			break;
		}
		
		col.enabled = false;
		collectRay = new Ray (rayOrigin, rayDirection);
		rayHit = Physics.Raycast (collectRay, out hit, 2f);
		col.enabled = true;
		if (rayHit) {
			if(hit.collider.tag == "collider" || hit.collider.tag == "Box"){
				// the collision is a Tree or a brick
				collision = true;
			}
		}
		
		col.enabled = true;
		return collision;
	}
}
