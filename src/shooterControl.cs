using UnityEngine;

/// <summary>
/// The platformer player's shooter, looked up by HealthManager on the PlayerShooter object.
/// </summary>
public class shooterControl : MonoBehaviour {
}
