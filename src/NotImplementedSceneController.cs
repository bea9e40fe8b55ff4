/*
 * Provides a button handler that returns to the main menu scene.
 */
using UnityEngine;

public class NotImplementedSceneController : MonoBehaviour {
	public void LoadHomeScene(){
		MainController.SwitchScene("02 Main Menu");
	}
}
