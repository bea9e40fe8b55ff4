using UnityEngine;

/// <summary>
/// The character that a toggle of the character select stands for.
/// </summary>
public class ButtonSelect : MonoBehaviour
{
	public string characterID;
}
