using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the score list.
/// </summary>
public class ScoreEntryController : MonoBehaviour
{
	public Text textName, textScore, additionalInfo;
	public Image backgorundImage, avatarImage;
}
