/*
 * Swaps between two colliders each frame, enabling crouchCollider only while the enemyControllerC
 * reports lowPunch or lowKick, and defaultCollider otherwise.
 */
using UnityEngine;

public class collisionSwitcher : MonoBehaviour {

	public Collider2D defaultCollider;
	public Collider2D crouchCollider;
	public enemyControllerC Enemy;

	// Use this for initialization
	void Start () 
	{
		defaultCollider.enabled = true;
		crouchCollider.enabled = false;
	}
	
	// Update is called once per frame
	void Update () 
	{

		if (Enemy.lowPunch || Enemy.lowKick)
		{
			crouchCollider.enabled = true;
			defaultCollider.enabled = false;
		}

		else
		{
			crouchCollider.enabled = false;
			defaultCollider.enabled = true;
		}
	
	}
}
