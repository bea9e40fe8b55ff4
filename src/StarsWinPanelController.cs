using UnityEngine;

public class StarsWinPanelController : MonoBehaviour
{
	public GameObject[] stars;

	/// <summary>
	/// Shows the first count stars and hides the rest.
	/// </summary>
	public void ShowStart (int count)
	{
		for (int i = 0; i < stars.Length; i++) {
			stars [i].SetActive (i < count);
		}
	}
}
