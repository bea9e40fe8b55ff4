using UnityEngine;

/// <summary>
/// What the scenes share: the chosen character, the current world and level, and the scene changes.
/// </summary>
public static class MainController
{
	public static string CurrentCharacterID = "char_bunny";
	public static string currentWorldID = "world1_";
	public static string currentLevelID = "world1_0";
	/// <summary>
	/// The 1-based place of the current level in its world, so it is also the index of the next one.
	/// </summary>
	public static int currentLevel = 1;
	public static int gamesPlayed = 0;
	public static int interstitialEveryXGames = 3;

	public static void SwitchScene (string name)
	{
		Application.LoadLevel (name);
	}

	public static void LoadScene (string name)
	{
		SwitchScene (name);
	}

	public static void ReloadGameScene ()
	{
		LoadScene (currentLevelID);
	}
}
