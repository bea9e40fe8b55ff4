/*
 * Shows at most one optional menu button on start. A due gift wins first. Otherwise a lottery
 * button appears when the player has at least 100 coins. Failing both, a random roll may show a
 * free coins button.
 */
using UnityEngine;
using Soomla.Store;
using System;


public class OptionalButtonsController : MonoBehaviour
{
	public GameObject lotteryButton;
	public GameObject freeCoinsButton;
	public GameObject giftButton;

	public GameObject LotteryButtonToDisable;

    /// <summary>
    /// Chance from 0 to 1, so 0.25 shows free coins about once in four starts.
    /// </summary>
    public float freeCoinsRatio = 0.25f;

    void Start()
    {
        if (TimeForGift())
        {
            giftButton.SetActive(true);
        }
        else if (StoreInventory.GetItemBalance("currency_coin") >= 100)
        {
            if (LotteryButtonToDisable != null)
            {
                LotteryButtonToDisable.SetActive(false);
            }
            lotteryButton.SetActive(true);
            Animator anim = lotteryButton.GetComponent<Animator>();
            
            if (anim != null)
            {
                // The trigger fires only when the lottery button has an Animator.
                anim.SetTrigger("Blink Trigger");
            }
        }
        else if (UnityEngine.Random.Range(0f, 1f) < freeCoinsRatio)
        {
            // Even after a winning roll, the button stays hidden unless an ad is ready.
            if (HZIncentivizedAd.isAvailable("default") && freeCoinsButton != null)
            {
                freeCoinsButton.SetActive(true);
            }
        }
    }
    private bool TimeForGift()
    {
        return Gift.IsTimeForGift();
    }
}
