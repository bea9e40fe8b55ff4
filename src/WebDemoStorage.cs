/*
 * Saves and reads per-level star counts in Unity PlayerPrefs; level ID 3, for example, is stored
 * under key "level_3".
 */
using UnityEngine;
public class WebDemoStorage {
	//return level value from PlayerPrefs

	public const string LEVEL_STARS_KEY = "level_";

	public WebDemoStorage() {

	}

	public static int GetLevelStars(int levelID) {
		if(PlayerPrefs.HasKey(LEVEL_STARS_KEY+levelID)) {
			return PlayerPrefs.GetInt(LEVEL_STARS_KEY+levelID);
		}
		// Levels with no saved value read as zero stars.
		return 0;
	}

	public static void SetLevelStars(int levelID, int stars) {
		PlayerPrefs.SetInt(LEVEL_STARS_KEY+levelID,stars);
	}
}
