using UnityEngine;

/// <summary>
/// Each child is a rectangle on the ground, centred at its position and sized by its localScale x and z.
/// </summary>
public class SpawnerArea : MonoBehaviour
{
	public bool IsObjectInSpawnerArea (int x, int y)
	{
		foreach (Transform area in transform) {
			if (Mathf.Abs (x - area.position.x) <= area.localScale.x / 2 && Mathf.Abs (y - area.position.z) <= area.localScale.z / 2) {
				return true;
			}
		}
		return false;
	}
}
