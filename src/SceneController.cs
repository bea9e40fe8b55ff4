using UnityEngine;

/// <summary>
/// The values of a level scene that the game managers read at start.
/// </summary>
public class SceneController : MonoBehaviour
{
	public int minX, maxX, minY, maxY, foodGoal;
	public float perfectTime, movingTime;
}
