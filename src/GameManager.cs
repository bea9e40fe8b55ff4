/*
 * Declares an empty MonoBehaviour that adds no behaviour to its object.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class GameManager : MonoBehaviour
{
}
