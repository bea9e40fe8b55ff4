/*
 * Swaps the image between sprite1 and sprite2 on each call; any sprite other than sprite1 becomes
 * sprite1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonBlinkController : MonoBehaviour {

    public Sprite sprite1;
    public Sprite sprite2;
    public Image image;

    public void ChangeSprite()
    {
        if(image.sprite == sprite1){
            image.sprite = sprite2;
        } else {
            image.sprite = sprite1;
        }
    }
}
