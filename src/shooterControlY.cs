using UnityEngine;

/// <summary>
/// The star fighter's shooter, held by HealthManagerStarFighter.
/// </summary>
public class shooterControlY : MonoBehaviour {
}
