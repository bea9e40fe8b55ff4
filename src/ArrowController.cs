/*
 * Plays the arrow's move animation: ArrowMove sets the "Arrow Move Trigger" trigger on the
 * Animator that the class requires.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class ArrowController : MonoBehaviour
{
	public void ArrowMove ()
	{
		GetComponent<Animator> ().SetTrigger ("Arrow Move Trigger");
	}
}
