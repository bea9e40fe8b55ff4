using UnityEngine;

public class Cursor : MonoBehaviour
{	
    /// <summary>
    /// Filled in Awake from an Animator on the same GameObject, so the public methods rely on Awake
    /// having run first.
    /// </summary>
    Animator anim;

    void Awake ()
    {
        anim = GetComponent<Animator>();
    }

    public void PlayCursorAnimation(Directions direction)
    {
        // Sets only the flag for the given direction and leaves the others as they were, so
        // earlier swipes stay on until PlayIdleAnimation clears them.
        switch(direction)
        {
            case Directions.Right:
                anim.SetBool("Swipe Right", true);
                break;
            case Directions.Left:
                anim.SetBool("Swipe Left", true);
                break;
            case Directions.Up:
                anim.SetBool("Swipe Up", true);
                break;
            case Directions.Down:
                anim.SetBool("Swipe Down", true);
                break;
        }
    }

    /// <summary>
    /// Clears all four flags that PlayCursorAnimation can set.
    /// </summary>
    public void PlayIdleAnimation()
    {
        anim.SetBool("Swipe Left", false);
        anim.SetBool("Swipe Right", false);
        anim.SetBool("Swipe Up", false);
        anim.SetBool("Swipe Down", false);
    }
}
