/*
 * Hides its game object on wake, so the card starts hidden.
 */
using UnityEngine;

public class LotteryWinCard : MonoBehaviour {

    void Awake()
    {
        gameObject.SetActive(false);   
    }

}
