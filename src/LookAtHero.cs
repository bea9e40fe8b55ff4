using UnityEngine;

/// <summary>
/// Turns the food toward the snake head on the ground plane.
/// </summary>
public class LookAtHero : MonoBehaviour
{
	private SnakeHead hero;

	void Start ()
	{
		hero = FindObjectOfType<SnakeHead> ();
	}

	void Update ()
	{
		if (hero != null) {
			transform.LookAt (new Vector3 (hero.transform.position.x, transform.position.y, hero.transform.position.z));
		}
	}
}
