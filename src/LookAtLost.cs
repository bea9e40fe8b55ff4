/*
 * Each frame, once lostBit is set, moves this object to the snake head's ground position and turns
 * it flat toward lostBit.
 */
using UnityEngine;

public class LookAtLost : MonoBehaviour {

	private Vector3 lostPosition;
	private Vector3 myPosition;
	public GameObject lostBit;
	private SnakeHead snakeHead;
	
	// Use this for initialization
	void Start () {
		lostPosition = new Vector3();
		myPosition = new Vector3();
		// Keeping both y values at zero makes LookAt turn only around the vertical axis.
		lostPosition.y = 0;
		myPosition.y = 0;
		// lostBit is cleared here, so nothing happens until it is set after Start.
		lostBit = null;
		snakeHead = FindObjectOfType<SnakeHead>();
	}
	
	// Update is called once per frame
	void Update () {
		if(lostBit!=null){
			lostPosition.x = lostBit.transform.position.x;
			lostPosition.z = lostBit.transform.position.z;
			
			myPosition.x = snakeHead.transform.position.x;
			myPosition.z = snakeHead.transform.position.z;

			transform.position = myPosition;
			transform.LookAt(lostPosition);
		}
	}
}
