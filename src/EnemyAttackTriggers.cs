/*
 * Turns on the one attack trigger collider that matches the enemy controller's current attack
 * flag, and turns all three off when no flag is set.
 */
using UnityEngine;

public class EnemyAttackTriggers : MonoBehaviour {

    public Collider2D lowPunchTrigger;
    public Collider2D lowKickTrigger;
    public Collider2D lightKickTrigger;
    [SerializeField]
    private enemyControllerC Enemy;
    public AudioSource[] sounds;
	public AudioSource noise1;


	
	void Start () {
		sounds = GetComponents<AudioSource>();
		// Needs at least one AudioSource on this object.
		noise1 = sounds[0];
		
        lowPunchTrigger.enabled = false;
        lowKickTrigger.enabled = false;
        lightKickTrigger.enabled = false;
    }
	
	
	void Update () {
        // Flags are checked in the order low punch, low kick, light kick, so if several are set
        // the earliest wins.
        if (Enemy.lowPunch) {
            lowPunchTrigger.enabled = true;
            lowKickTrigger.enabled = false;
            lightKickTrigger.enabled = false;
			// Play runs on every frame the flag stays set, which restarts the clip each frame
			// while the attack lasts.
			noise1.Play();
        } else if (Enemy.lowKick) {
            lowKickTrigger.enabled = true;
            lowPunchTrigger.enabled = false;
            lightKickTrigger.enabled = false;
			noise1.Play();

        } else if (Enemy.lightKick) {
            lightKickTrigger.enabled = true;
            lowPunchTrigger.enabled = false;
            lowKickTrigger.enabled = false;
			noise1.Play();

       } else {
            lightKickTrigger.enabled = false;
            lowPunchTrigger.enabled = false;
            lowKickTrigger.enabled = false;
        }

    }
}
