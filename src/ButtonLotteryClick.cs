/*
 * Handles a click on one face-down lottery card. With at least 100 coins it takes them, reveals
 * this card's front with a prize-granting draw, and flips every other card to show a draw that
 * grants nothing. Without enough coins it plays the error sound and brings up the video ad button.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using Soomla.Levelup;

public class ButtonLotteryClick : MonoBehaviour {

    public GameObject frontCard;
    public GameObject[] otherCards;
    public AudioClip errorClip;
    public GameObject VideoAdButton;

    public void Click()
    {
        int wallet = StoreInventory.GetItemBalance("currency_coin");

        if(wallet >= 100)
        {
            StoreInventory.TakeItem("currency_coin", 100);

            GetComponent<GEAnim>().MoveOut(eGUIMove.SelfAndChildren);

            frontCard.SetActive(true);
            frontCard.GetComponent<GEAnim>().MoveIn(eGUIMove.SelfAndChildren);
            // Passing true makes this card's draw actually award its item; the other cards pass
            // false below, so they only display what could have been won.
            frontCard.GetComponent<CardLottery>().Draw(true);

            foreach(GameObject card in otherCards)
            {
                card.GetComponent<Button>().enabled = false;
                card.GetComponent<GEAnim>().MoveOut(eGUIMove.SelfAndChildren);

                // Each entry in otherCards must itself carry a ButtonLotteryClick, since its front
                // card is found through that component.
                GameObject tempFrontCard = card.GetComponent<ButtonLotteryClick>().frontCard;
                tempFrontCard.GetComponent<CardLottery>().Draw(false);
                card.GetComponent<GEAnim>().enabled = false;
                card.SetActive(false);

                tempFrontCard.GetComponent<GEAnim>().enabled = false;
                tempFrontCard.SetActive(true);
                tempFrontCard.ScaleBy(new Vector3(0.5f,0.5f,0f), 1f, 0f);
            }

        }
        else
        {
            SFXAudioManager.instance.Play(errorClip);
            // An already active ad button is animated back in; an inactive one is only switched
            // on.
            if(VideoAdButton.activeSelf)
            {
                VideoAdButton.GetComponent<GEAnim>().MoveIn(eGUIMove.SelfAndChildren);
            }
            else
            {
                VideoAdButton.SetActive(true);
            }

        }

    }
}
