using UnityEngine;

/// <summary>
/// The fighting enemy's attack state, set by its animation and read by its hitbox and hurtbox
/// switchers.
/// </summary>
public class enemyControllerC : MonoBehaviour {

	public bool lowPunch;
	public bool lowKick;
	public bool lightKick;
}
