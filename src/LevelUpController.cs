/*
 * Runs the level chosen by MainController.currentLevelID. It starts that level on wake if allowed,
 * otherwise returns to the menu. Win and Lose end it with the matching result and leave the scene.
 */
using Soomla.Levelup;
using UnityEngine;

public class LevelUpController : MonoBehaviour
{

	private Level currentLevel;

	void Awake()
	{
		// Get current level
		currentLevel = SoomlaLevelUp.GetLevel(MainController.currentLevelID);

		// The state is set to Running only after Start succeeds in this branch.
		if (currentLevel.CanStart())
		{
			Debug.LogError(" ---- LEVEL " + currentLevel.ID + " starting ---- ");
			currentLevel.Start();

			currentLevel.State = Level.LevelState.Running;
		}
		else
		{
			// A level that cannot start sends the player straight back without starting.
			MainController.SwitchScene("02 Main menu");
		}

	}
	
	public void Lose()
	{
		Debug.LogError(" ---- LEVEL " + currentLevel.ID + " END FALSE ---- ");
		currentLevel.End(false);
		MainController.SwitchScene("02 Main Menu");
	}

	public void Win()
	{
		Debug.LogError(" ---- LEVEL " + currentLevel.ID + " END TRUE ---- ");

		currentLevel.End(true);
		MainController.SwitchScene("02 Main Menu");
	}




}
