/*
 * Handles the lottery screen after a draw. Escape or the play button leaves to the menu, and play
 * first equips the won character if it is owned. A finished rewarded ad triggers a coin payout
 * that shows an animated counter while coins arrive in steps.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LotteryController : MonoBehaviour
{

    public GameObject PlayButton;
    public GameObject ReplayButton;
    public GameObject Description;

    public GameObject earnCoinButton;
    public GameObject CoinAmountEarned;


    /// <summary>
    /// When empty, PlayButtonClick leaves without equipping anything.
    /// </summary>
    public string char_won_id = string.Empty;


    /// <summary>
    /// Swaps the description for the play and replay buttons once a draw is finished.
    /// </summary>
    public void Drawed()
    {
        ReplayButton.SetActive(true);
        PlayButton.SetActive(true);
        Description.SetActive(false);
    }

    void Awake()
    {
        // This subscription is removed in OnDestroy, so a destroyed controller gets no more ad
        // callbacks.
        HeyZapController.OnRewardedAdFinished += HandleOnRewardedAdFinished;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            MainController.SwitchScene("02 Main Menu");
        }
    }

    void OnDestroy()
    {
        HeyZapController.OnRewardedAdFinished -= HandleOnRewardedAdFinished;
    }

    void HandleOnRewardedAdFinished()
    {
        StartCoroutine (GiveCoins (30));
    }

    public void PlayButtonClick()
    {
        // Equips only a character the inventory actually holds, with a balance above zero.
        if (!string.IsNullOrEmpty(char_won_id) && Soomla.Store.StoreInventory.GetItemBalance(char_won_id) > 0)
        {
            MainController.CurrentCharacterID = char_won_id;

            Soomla.Store.StoreInventory.EquipVirtualGood(char_won_id);
        }

        MainController.SwitchScene("02 Main Menu");
    }
    public void ReplayButtonClick()
    {
        // Reloads the current scene, resetting the lottery.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void DisplayVideoAd()
    {
        // When no ad is ready, this click only fetches one, and a later click can show it.
        if (HZIncentivizedAd.isAvailable ("default")) {
            HZIncentivizedAd.show ("default");
            if (earnCoinButton != null) {
                earnCoinButton.SetActive (false);
            }
        } else {
            HZIncentivizedAd.fetch ("default");
        }
    }

    IEnumerator GiveCoins(int coins)
    {
        CoinAmountEarned.SetActive (true);

        CoinAmountEarned.GetComponentInChildren<Text> ().text = coins.ToString();

        CoinAmountEarned.GetComponent<GEAnim>().MoveIn(eGUIMove.SelfAndChildren);

        yield return new WaitForSeconds (1);

        // Pays in steps of ten, so 30 coins give three grants of 10, 0.08 seconds apart, and 35
        // would still give 30.
        for (int i = 0; i < coins / 10; i++) {
            Soomla.Store.StoreInventory.GiveItem("currency_coin", 10);
            yield return new WaitForSeconds (0.08f);
        }

        yield return new WaitForSeconds (0.5f);
        CoinAmountEarned.SetActive (false);

    }
}
