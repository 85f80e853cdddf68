using UnityEngine;

/// <summary>
/// The top-down player's shooter, looked up by HealthTopDown on the PlayerShooter object.
/// </summary>
public class shooterTopDown : MonoBehaviour {
}
