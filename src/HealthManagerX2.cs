/*
 * Manages the player's health, lives and pickups, but finds its own UI texts and heart icons and
 * defers death to Update. Awake locates the texts by object name and collects Heart-tagged objects
 * sorted by name. Start copies the shared counts from the gameStats component on this same object.
 * Damage stamps lastHitTime and damagePoint, and Update derives takingDamage from the time since
 * the last hit. Zero health or a kill zone sets dead, and then Update destroys the player, reloads
 * thisLevel and subtracts a life.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class HealthManagerX2 : MonoBehaviour {
    gameStats gameStats;
    shooterControlX2 shooter;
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
    public GameObject explosion;
    public string thisLevel;
    public string nextLevel;
    public string gameOver;
    /// <summary>
    /// World position of whatever dealt the latest damage; assigning a Vector3 position drops its
    /// z.
    /// </summary>
    public Vector2 damagePoint;

	// Use this for initialization
    void Awake ()
    {
        dead = false;

        killCountText = GameObject.Find("killCountText").GetComponent<Text>();
        livesText = GameObject.Find("livesText").GetComponent<Text>();
        coinCountText = GameObject.Find("coinCountText").GetComponent<Text>();

        if (hearts == null)
        {
            // Names are compared as strings, so Heart10 sorts before Heart2, and the names set
            // which heart each health value hides.
            hearts = GameObject.FindGameObjectsWithTag("Heart").OrderBy(go => go.name).ToArray();
        }
       
    }

	void Start () {
        
        // Unlike lookups by tag, this expects the gameStats component on the player object itself;
        // without it the reads below fail.
        gameStats = this.GetComponent<gameStats>();
        shooter = GetComponent<shooterControlX2>();
        takingDamage = false;
        lives = gameStats.Instance.lives;

        ammoRounds = gameStats.Instance.ammoRounds;
        
        killCount = gameStats.Instance.killCount;
        coinCount = gameStats.Instance.coinCount;
        keyCount = gameStats.Instance.keyCount;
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
        // Time.time counts from game start, so leaving lastHitTime at 0 would block hits and keep
        // takingDamage on early in play. Pushing it ten seconds back lets damage count at once
        // whenever repeatDamagePeriod is under ten.
        lastHitTime = Time.time - 10;
    }
	
	// Update is called once per frame
	void Update () {
        killCount = gameStats.Instance.killCount;
        killCountText.text = killCount.ToString();
        if (lives < 1)
        {
            Application.LoadLevel(gameOver);
        }
        if(health < 1)
        {
            noise2.Play();
            Instantiate(explosion, transform.position, transform.rotation);
            dead = true;
            dyingTime = Time.time;
        }
        // Runs in the same Update that set dead from health, or in the first Update after a kill
        // zone. A kill zone spawns no explosion because health may still be above zero.
        if(dead == true)
        {
            Destroy(gameObject);
            Application.LoadLevel(thisLevel);
            lives--;
            gameStats.Instance.lives = lives;
        }

        // True only during the first quarter of repeatDamagePeriod after a hit, so a period of 2
        // and a hit at 10.0 keep it true until 10.5. The damage branches in this class never set
        // it directly.
        if(Time.time < lastHitTime+ repeatDamagePeriod/4){  
        takingDamage = true;
        }
        if ((Time.time > lastHitTime + repeatDamagePeriod/4 ))
        {
            takingDamage = false;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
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
        // The health > 0 guard keeps trigger damage from taking health below zero.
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
            if (health < 7)
            {
                hearts[health].SetActive(true);
                health = health + 1;
                lastPowerUpTime = Time.time;
            }
            
        }
        // Adds up to two hearts, capped at 7: health 4 becomes 6, 6 becomes 7 and 7 stays 7, and
        // the sound plays in every case.
        if (col.gameObject.tag == "PowerUpDouble" && Time.time > lastPowerUpTime + repeatPowerUpPeriod)
        {
            noise3.Play();
            if (health < 6)
            {
                hearts[health].SetActive(true);
                health = health + 1;
                lastPowerUpTime = Time.time;
            }
            if (health < 7)
            {
                hearts[health].SetActive(true);
                health = health + 1;
                lastPowerUpTime = Time.time;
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
            health--;
            hearts[health].SetActive(false);
            if (health > 0)
            {
                health--;
                hearts[health].SetActive(false);
            }
            noise2.Play();
            lastHitTime = Time.time;
            damagePoint = col.transform.position;
        }
        if (col.gameObject.tag == "DangerousEnemy" && Time.time > lastHitTime + repeatDamagePeriod)
        {
            health--;
            hearts[health].SetActive(false);
            noise2.Play();
            lastHitTime = Time.time;
            damagePoint = col.transform.position;
        }
        // A stompable enemy only plays a sound on contact; it never costs health here.
        if (col.gameObject.tag == "StompableEnemy" && Time.time > lastHitTime + repeatDamagePeriod)
        {
            noise2.Play();

        }
    }

    /// <summary>
    /// While contact with a dangerous enemy lasts, a heart is lost each time the cooldown expires,
    /// about one per second of contact with repeatDamagePeriod 1.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "DangerousEnemy" && Time.time > lastHitTime + repeatDamagePeriod)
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
        // Writes the current values back to the shared stats; chicken, beef and pork are not
        // included.
        gameStats.Instance.health = health;



        gameStats.Instance.lives = lives;

        gameStats.Instance.ammoRounds = ammoRounds;
        gameStats.Instance.coinCount = coinCount;
        gameStats.Instance.killCount = killCount;
        gameStats.Instance.keyCount = keyCount;
    }
}
