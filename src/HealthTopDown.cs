/*
 * Keeps the top-down player's health, lives and pickups, with death handled at the physics rate
 * and delayed by a second. Start finds every reference by tag, including the shared gameStats, the
 * explosion template, the name-sorted Heart icons and the three count texts. It then copies lives,
 * ammo, kills, coins, keys and chicken from gameStats.Instance. Collisions and triggers change
 * health and counts, stamp lastHitTime and damagePoint, and write changed counts back. FixedUpdate
 * turns zero health or a kill-zone hit into a dead state, and one second later it takes a life and
 * reloads the current scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;


public class HealthTopDown : MonoBehaviour {
    gameStats gameStats;
    shooterTopDown shooter;
    public bool dead;
    GameObject[] hearts;
    public int health;
    public int lives;
    Text livesText;
    public int killCount;
    Text killCountText;
    public int ammoRounds;
    public bool hasAmmo;
    public int coinCount;
    Text coinCountText;
    public int keyCount;

    public float chicken;
    public float beef;
    public float pork;

    public AudioSource[] sounds;
    public AudioSource noise1;
    public AudioSource noise2;
    public AudioSource noise3;
    public AudioSource noise4;
    public AudioSource noise5;
    public AudioSource noise6;
    public float repeatPowerUpPeriod = 1f;
    public float lastPowerUpTime;
    public float lastHitTime = 0;
    public float repeatDamagePeriod;
    public bool takingDamage;
    public float dyingTime;
    GameObject explosion;
    string thisLevel;
    public string gameOver;
    public Vector3 damagePoint;
    Animator playerAnim;
    Collider2D playerCollider;
    PlayerTopDownController playerControl;
    Rigidbody2D playerRigidBody2D;

    // Use this for initialization
    void Awake () {
        // Reset in Awake so each scene starts alive; only FixedUpdate's health check and a kill
        // zone set it true.
        dead = false;
    }

	void Start () {
        // Each of these lookups calls GetComponent on the found object, so a missing Player,
        // GameStats, PlayerShooter or count-text tag ends in a NullReferenceException.
        playerRigidBody2D = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>();
        gameStats = GameObject.FindGameObjectWithTag("GameStats").GetComponent<gameStats>();
        shooter = GameObject.FindGameObjectWithTag("PlayerShooter").GetComponent<shooterTopDown>();
        playerCollider = GameObject.FindGameObjectWithTag("Player").GetComponent<Collider2D>();
        playerControl = GetComponent<PlayerTopDownController>();
        playerAnim = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
        explosion = GameObject.FindGameObjectWithTag("Explosion");
        hearts = GameObject.FindGameObjectsWithTag("Heart");
        // Hearts are sorted by name string, so Heart10 comes before Heart2, and the number of
        // hearts found becomes the starting health.
        Array.Sort(hearts, (a, b) => a.name.CompareTo(b.name));
        takingDamage = false;
        lives = gameStats.Instance.lives;

        ammoRounds = gameStats.Instance.ammoRounds;
        
        killCount = gameStats.Instance.killCount;
        coinCount = gameStats.Instance.coinCount;
        keyCount = gameStats.Instance.keyCount;
        // chicken is read from the shared stats here, but SavePlayer does not write it back.
        chicken = gameStats.Instance.chicken;

        coinCountText = GameObject.FindGameObjectWithTag("CoinCount").GetComponent<Text>();
        killCountText = GameObject.FindGameObjectWithTag("KillsCount").GetComponent<Text>();
        livesText = GameObject.FindGameObjectWithTag("LivesCount").GetComponent<Text>();
        livesText.text = lives.ToString();
        coinCountText.text = coinCount.ToString();
        killCountText.text = killCount.ToString();
       
        
        health = hearts.Length;
        sounds = GetComponents<AudioSource>();
        noise1 = sounds[0];
        noise2 = sounds[1];
        noise3 = sounds[2];
        noise4 = sounds[3];
        noise5 = sounds[4];
        noise6 = sounds[5];
        // Setting the last hit ten seconds back lets the first hit count and keeps takingDamage
        // off at start, since Time.time counts from game start, not from scene load.
        lastHitTime = Time.time - 10;
        // The reload target is whatever scene is loaded now, so a death restarts this scene.
        thisLevel = Application.loadedLevelName;
    }

    /// <summary>
    /// Runs on the physics step, so the death delay and takingDamage are checked at the fixed rate
    /// rather than every rendered frame.
    /// </summary>
    void FixedUpdate()
    {
        killCount = gameStats.Instance.killCount;
        killCountText.text = killCount.ToString();

        if (lives < 1)
        {
            Application.LoadLevel(gameOver);
        }
        // The !dead guard makes the sound and explosion happen once per death and keeps dyingTime
        // from moving forward each step.
        if (health < 1 && !dead)
        {
            noise2.Play();
            dead = true;
            dyingTime = Time.time;
            Instantiate(explosion, transform.position, transform.rotation);
        }

        // Waits one second after death, so dying at 20.0 reloads on the first step after 21.0. The
        // PlayerTopDownController on this object is switched on, and disabling this component
        // stops later steps from taking another life before the load.
        if (dead && Time.time > dyingTime + 1.0f)
        {
            lives--;
            gameStats.Instance.lives = lives;
            Application.LoadLevel(thisLevel);
            playerControl.enabled = true;
            enabled = false;
        }

        // True during the first quarter of repeatDamagePeriod after a hit, so a period of 2 and a
        // hit at 10.0 keep it true until 10.5.
        if (Time.time < lastHitTime + repeatDamagePeriod / 4)
        {
            takingDamage = true;
        }
        if ((Time.time > lastHitTime + repeatDamagePeriod / 4))
        {
            takingDamage = false;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {

        // A kill zone starts the one-second death countdown without an explosion, since health may
        // be above zero. Touching another kill zone resets dyingTime and restarts the countdown.
        if (col.gameObject.tag == "Killzone")
        {
            noise2.Play();

            dead = true;
            dyingTime = Time.time;
        }
        if (col.gameObject.tag == "Key")
        {
            noise4.Play();
            keyCount = keyCount + 1;
            gameStats.Instance.keyCount = keyCount;
        }
        if (col.gameObject.tag == "Coin")
        {
            noise4.Play();
            coinCount = coinCount + 1;
            coinCountText.text = coinCount.ToString();
            gameStats.Instance.coinCount = coinCount;
        }
        if (col.gameObject.tag == "BlueRupee")
        {
            noise4.Play();
            coinCount = coinCount + 8;
            coinCountText.text = coinCount.ToString();
            gameStats.Instance.coinCount = coinCount;
        }
        if (col.gameObject.tag == "DamageTrigger" && Time.time > lastHitTime + repeatDamagePeriod && health > 0)
        {
            health--;
            hearts[health].SetActive(false);
            noise5.Play();
            lastHitTime = Time.time;
            damagePoint = col.transform.position;
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "PowerUps" && Time.time > lastPowerUpTime + repeatPowerUpPeriod)
        {
            noise3.Play();
            // Health tops out at 7; at 7 the sound still plays but lastPowerUpTime is unchanged.
            if (health != 7)
            {
                hearts[health].SetActive(true);
                health = health + 1;
                lastPowerUpTime = Time.time;
            }

        }
        if (col.gameObject.tag == "PowerUpDouble")
        {
            // The first block adds two hearts under health 6 and stamps lastPowerUpTime, which
            // normally makes the second block skip. At health 6 only the second block runs, so 3
            // becomes 5 and 6 becomes 7.
            if (Time.time > lastPowerUpTime + repeatPowerUpPeriod)
            {
                noise3.Play();
                if (health < 6)
                {
                    hearts[health].SetActive(true);
                    hearts[health + 1].SetActive(true);
                    health = health + 2;
                    lastPowerUpTime = Time.time;
                }


            }
            if (Time.time > lastPowerUpTime + repeatPowerUpPeriod)
            {
                noise3.Play();
                if (health < 7)
                {
                    hearts[health].SetActive(true);
                    health = health + 1;
                    lastPowerUpTime = Time.time;
                }


            }
        }
        if (col.gameObject.tag == "OneUp" && Time.time > lastPowerUpTime + repeatPowerUpPeriod)
        {
            noise3.Play();
            lives++;
            livesText.text = lives.ToString();
            gameStats.Instance.lives = lives;
            lastPowerUpTime = Time.time;

        }
        if (col.gameObject.tag == "Hazard" && Time.time > lastHitTime + repeatDamagePeriod)
        {
            health--;
            hearts[health].SetActive(false);
            noise5.Play();
            lastHitTime = Time.time;
            damagePoint = col.transform.position;
        }
        if (col.gameObject.tag == "EnemyProjectile" && Time.time > lastHitTime + repeatDamagePeriod)
        {
            health--;
            hearts[health].SetActive(false);
            noise2.Play();
            lastHitTime = Time.time;
            damagePoint = col.transform.position;
        }
        if (col.gameObject.tag == "WizardSpell" && Time.time > lastHitTime + repeatDamagePeriod)
        {
            // Both decrements are guarded, so a spell takes at most two hearts and never drives
            // health below 0: 3 becomes 1, and 1 becomes 0.
            if (health > 0)
            {
                health--;
                hearts[health].SetActive(false);
                if (health > 0)
                {
                    health--;
                    hearts[health].SetActive(false);
                }
            }

            noise2.Play();
            lastHitTime = Time.time;
            damagePoint = col.transform.position;
        }
        if (col.gameObject.tag == "DangerousEnemy" && Time.time > lastHitTime + repeatDamagePeriod && health > 0)
        {
            health--;
            hearts[health].SetActive(false);
            noise2.Play();
            lastHitTime = Time.time;
            damagePoint = col.transform.position;
        }
    }

    /// <summary>
    /// Continuous contact with a dangerous enemy keeps costing a heart each time repeatDamagePeriod
    /// runs out, as long as health is above 0.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "DangerousEnemy" && Time.time > lastHitTime + repeatDamagePeriod && health > 0)
        {
            health--;
            hearts[health].SetActive(false);
            noise2.Play();
            lastHitTime = Time.time;
            damagePoint = col.transform.position;
        }

    }
    public void SavePlayer()
    {
        gameStats.Instance.health = health;



        gameStats.Instance.lives = lives;

        gameStats.Instance.ammoRounds = ammoRounds;
        gameStats.Instance.coinCount = coinCount;
        gameStats.Instance.killCount = killCount;
        gameStats.Instance.keyCount = keyCount;
    }
}
