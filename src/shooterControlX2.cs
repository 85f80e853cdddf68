using UnityEngine;

/// <summary>
/// The X2 player's shooter, looked up by HealthManagerX2 on the player.
/// </summary>
public class shooterControlX2 : MonoBehaviour {
}
