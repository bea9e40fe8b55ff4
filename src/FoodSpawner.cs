using UnityEngine;

public class FoodSpawner : MonoBehaviour
{

	public Directions direction;

	private void Awake()
	{
		// Snaps to the integer grid; for example, (2.6, 0, -1.4) gives x 3 and y -1.
		int x = (int)Mathf.Round(transform.position.x);
		int y = (int)Mathf.Round(transform.position.z); // z is used because of the unity axes

		// Any failure, such as no Tail prefab for the character, is only logged, and the spawner
		// is destroyed either way.
		try
		{
			// Instantiate the food
			GameObject food = Instantiate(Resources.Load("Characters/" + MainController.CurrentCharacterID + "/Tail")) as GameObject;
			// Position
			food.transform.position = new Vector3(x, 0f, y);

			food.tag = "Food";
			food.AddComponent<LookAtHero>();
			// Get its snake bit component
			SnakeBit snakeBit = food.GetComponent<SnakeBit>();
			// Set its location
			snakeBit.x = x;
			snakeBit.y = y;
			snakeBit.ChangeDirection(direction);
			//count it as a food item
			SnakeBit.foodCount++;
		}
		catch
		{
			Debug.LogError("Nie moglem zespawnować food. " + x.ToString() + "/" + y.ToString());
		}

		// Delete the Food Spawner
		Destroy(gameObject);
	}
}
