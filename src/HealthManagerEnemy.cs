/*
 * Tracks an enemy's hit points and removes the enemy when they run out. Contacts tagged
 * Projectile, AttackTrigger or PlayerStomp each take one point, play the impact clip and stamp
 * lastHitTime, whether they arrive as collisions or triggers. Update uses lastHitTime to clear
 * takingDamage. When health drops below 1, the enemy clones the Explosion-tagged object at its own
 * position, adds one to the kill count in gameStats.Instance and destroys itself. Start must have
 * found the GameStats object and the AudioSource before any contact arrives.
 */
using UnityEngine;

public class HealthManagerEnemy : MonoBehaviour {
    /// <summary>
    /// Compared against 1 after every collision or trigger, damaging or not, so an enemy set to 0
    /// dies on its first contact with anything.
    /// </summary>
    public int health;
    public AudioClip impact;
    public AudioClip smash;
    AudioSource audioExplode; 
    AudioSource audioSmash;
    /// <summary>
    /// Set by projectile and attack hits but not by stomps. Update clears it once Time.time passes
    /// lastHitTime + repeatDamagePeriod, so a hit at 5.0 with a period of 0.5 clears on the first
    /// frame after 5.5.
    /// </summary>
    public bool takingDamage;
    public float lastHitTime;
    public float repeatDamagePeriod;
 
    [SerializeField]
    GameObject explosion;
 
    public float fxDelay = 4f; 
    float deathTime;
 
    public float delayPeriod ;
    public int killCount;
    /// <summary>
    /// Only the trigger path checks this; a PlayerStomp collision always costs a point.
    /// </summary>
    public bool stompable;

    [SerializeField]
    gameStats gameStats;

    // Use this for initialization
    void Start () {
        gameStats = GameObject.FindGameObjectWithTag("GameStats").GetComponent<gameStats>();
        audioExplode = GetComponent<AudioSource>();
        audioSmash = GetComponent<AudioSource>();
        // The found object is the template that Instantiate copies on death, and it replaces any
        // explosion assigned in the inspector.
        explosion = GameObject.FindGameObjectWithTag("Explosion");
    }
	
	// Update is called once per frame
	void Update () {
        killCount = gameStats.Instance.killCount;
        if ( Time.time > lastHitTime + repeatDamagePeriod )
        {
            takingDamage = false;
        }

        
    }
 
    void OnCollisionEnter2D (Collision2D col) 
    {
        if (col.gameObject.tag == "Projectile")
        {
            audioExplode.PlayOneShot(impact, 1F);
            health--;
            takingDamage = true;
            lastHitTime = Time.time;
        }
        if (col.gameObject.tag == "AttackTrigger")
        {
            audioExplode.PlayOneShot(impact, 1F);
            health--;
            takingDamage = true;
            lastHitTime = Time.time;
        }
        if (col.gameObject.tag == "PlayerStomp")
        {
            audioExplode.PlayOneShot(impact, 1F);
            health--;
            lastHitTime = Time.time;
        }
        if (health < 1)
        {
            audioExplode.PlayOneShot(impact, 1F);
            deathTime = Time.time;
            Instantiate(explosion, transform.position, transform.rotation);
            // Adds to the shared count as it stands now, so two deaths in one step both count.
            killCount = gameStats.Instance.killCount;
            killCount += 1;
            gameStats.Instance.killCount = killCount;
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D (Collider2D other)
    {
        if (other.gameObject.tag == "Projectile")
        {
            audioExplode.PlayOneShot(impact, 1F);
            health--;
            takingDamage = true;
            lastHitTime = Time.time;
            DestroyObject(other.gameObject);
        }
        if (other.gameObject.tag == "AttackTrigger")
        {
            audioExplode.PlayOneShot(impact, 1F);
            health--;
            takingDamage = true;
            lastHitTime = Time.time;
        }
        // Enemy projectiles and spells that enter this trigger are removed with a sound but do no
        // damage to this enemy.
        if (other.gameObject.tag == "EnemyProjectile")
        {
            audioExplode.PlayOneShot(impact, 1F);
            DestroyObject(other.gameObject);
        }
        if (other.gameObject.tag == "WizardSpell")
        {
            audioExplode.PlayOneShot(impact, 1F);
            DestroyObject(other.gameObject);
        }
        if (other.gameObject.tag == "PlayerStomp" && stompable)
        {
            audioExplode.PlayOneShot(impact, 1F);
            health--;
            lastHitTime = Time.time;
        }
        if (health < 1)
        {
            audioExplode.PlayOneShot(impact, 1F);
            deathTime = Time.time;
            Instantiate(explosion, transform.position, transform.rotation);
            killCount = gameStats.Instance.killCount;
            killCount += 1;
            gameStats.Instance.killCount = killCount;
            Destroy(gameObject);
        }


    }

     
}
