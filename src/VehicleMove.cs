using UnityEngine;

/// <summary>
/// Marks a vehicle: the snake that runs into one is splashed. It declares no members.
/// </summary>
public class VehicleMove : MonoBehaviour
{
}
