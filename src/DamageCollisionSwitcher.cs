/*
 * Matches this object's hit collider to the enemy's stance: during a low punch or low kick the
 * crouch collider is on, and otherwise the default one is.
 */
using UnityEngine;

public class DamageCollisionSwitcher : MonoBehaviour {

    public Collider2D defaultCollider;
    public Collider2D crouchCollider;
    public enemyControllerC Enemy;


	void Start () {
        defaultCollider.enabled = true;
        crouchCollider.enabled = false;
    }
	

	void Update () {
        if (Enemy.lowPunch || Enemy.lowKick) {

            crouchCollider.enabled = true;
            defaultCollider.enabled = false;
        } else {

            crouchCollider.enabled = false;
            defaultCollider.enabled = true;
        }
    }
}
