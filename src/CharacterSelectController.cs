/*
 * Runs the character select screen: Escape or LoadMainMenu returns to the main menu, ButtonPlay
 * stores and equips the character of the selected toggle before leaving, and ButtonBuy buys it
 * through the Soomla store. A Facebook login that succeeds grants one char_bear item, and a failed
 * one is reported to GameAnalytics.
 */
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class CharacterSelectController : MonoBehaviour
{
	Toggle[] toggles;

	void Awake()
	{
		// Collects every active Toggle in the scene once, not just those under this object, and
		// each one needs a ButtonSelect.
		toggles = FindObjectsOfType<Toggle>();
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			MainController.SwitchScene("02 Main Menu");
		}
	}
	public void SetCurrentCharacter(string characterID)
	{
		MainController.CurrentCharacterID = characterID;
	}

	public void LoadMainMenu()
	{
		MainController.SwitchScene("02 Main Menu");
	}

	public void ButtonPlay()
	{
		// If no toggle is on, the empty id is stored and equipped.
		string id = string.Empty;
		foreach (Toggle t in toggles)
		{
			if (t.isOn)
			{
				id = t.transform.GetComponent<ButtonSelect>().characterID;
				break;
			}
		}

		SetCurrentCharacter(id);

		Soomla.Store.StoreInventory.EquipVirtualGood(id);
		LoadMainMenu();
	}

	public void ButtonBuy()
	{
		string id = string.Empty;
		// There is no break here, so the last toggled-on Toggle wins, whereas ButtonPlay takes the
		// first.
		foreach (Toggle t in toggles)
		{
			if (t.isOn)
			{
				id = t.transform.GetComponent<ButtonSelect>().characterID;
			}
		}

		Soomla.Store.StoreInventory.BuyItem(id);
	}

	public void FBlogin()
	{
		FB.Login("email,user_friends", FBloginCallback);
	}

	private void FBloginCallback(FBResult result)
	{
		if (result.Error != null)
		{
			GameAnalytics.NewErrorEvent(GA_Error.GAErrorSeverity.GAErrorSeverityInfo, "Facebook login error" + result.Text);
		}
		else
		{
			if (FB.IsLoggedIn)
			{

				int initBalance = 1;
				Soomla.Store.StoreInventory.GiveItem("char_bear", initBalance);
			}
		}
	}
}
