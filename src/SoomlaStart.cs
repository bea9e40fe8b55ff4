using System;
using System.Globalization;
using UnityEngine;
using Soomla;
using Soomla.Store;
using Soomla.Levelup;

/// <summary>
/// The start, on the first scene: sets up the store and the worlds once, keeps the date of the first start, and opens
/// the tutorial until it is done, then the main menu.
/// </summary>
public class SoomlaStart : MonoBehaviour
{
	public static DateTime startDate;
	private static bool initialized = false;

	void Start ()
	{
		if (!initialized) {
			SoomlaStore.Initialize (new MyAssets ());
			SoomlaLevelUp.Initialize (new WorldGenerator ().CreateInitialWorld ());
			initialized = true;
		}
		string startText = KeyValueStorage.GetValue ("start_date");
		if (string.IsNullOrEmpty (startText)) {
			startText = DateTime.Now.ToString ("o");
			KeyValueStorage.SetValue ("start_date", startText);
		}
		startDate = DateTime.Parse (startText, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
		if (KeyValueStorage.GetValue ("tutorial_done") == "done") {
			MainController.SwitchScene ("02 Main Menu");
		} else {
			MainController.SwitchScene ("10 Tutorial");
		}
	}
}
