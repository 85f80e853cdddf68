/*
 * Keeps the player's health, lives and pickup counts in a level with a fixed set of heart icons.
 * Health equals the number of lit hearts: each hit turns off the heart at the new health index,
 * and each heal turns on the heart at the old one. Lives, coins, keys and kills start from
 * gameStats.Instance and are written back as they change. Losing all health spawns an explosion,
 * costs a life, destroys the player and reloads thisLevel, and lives below 1 load gameOver. New
 * damage waits out repeatDamagePeriod, and power-ups wait out repeatPowerUpPeriod.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthManagerStarFighter : MonoBehaviour {
    gameStats gameStats;
    public shooterControlY shooter;
    /// <summary>
    /// Order matters: with five hearts, health starts at 5, the first hit makes it 4 and hides
    /// hearts[4], and a heal relights hearts[4] before returning health to 5.
    /// </summary>
    public GameObject[] hearts;
    public int health;
    public int lives;
    public Text livesText;
    public int killCount;
    public Text killCountText;
    public int ammoRounds;
    public bool hasAmmo;
    public int coinCount;
    public Text coinCountText;
    public int keyCount;
    /// <summary>
    /// Filled in Start from this object's AudioSources in component order. noise2 plays for kill
    /// zones and most hits, noise3 for power-ups, noise4 for pickups and noise5 for hazard and
    /// damage-trigger hits.
    /// </summary>
    public AudioSource[] sounds;
    public AudioSource noise1;
    public AudioSource noise2;
    public AudioSource noise3;
    public AudioSource noise4;
    public AudioSource noise5;
    public AudioSource noise6;
    public float repeatPowerUpPeriod = 1f;
    public float lastPowerUpTime;
    public bool takingDamage;
    public float lastHitTime = 0;
    public float repeatDamagePeriod;
    public float dyingTime;
    public GameObject explosion;
    public string thisLevel;
    public string nextLevel;
    public string gameOver;
    
	// Use this for initialization
    void Awake ()
    {
     
    }

	void Start () {
        // FindGameObjectWithTag returns null when no object carries the tag, so a scene without a
        // GameStats object fails here.
        gameStats = GameObject.FindGameObjectWithTag("GameStats").GetComponent<gameStats>();
        lives = gameStats.Instance.lives;

        ammoRounds = gameStats.Instance.ammoRounds;
        
       
        
        killCount = gameStats.Instance.killCount;
        coinCount = gameStats.Instance.coinCount;
        keyCount = gameStats.Instance.keyCount;
        
        livesText.text = lives.ToString();
        coinCountText.text = coinCount.ToString();
        killCountText.text = killCount.ToString();
        // Health always starts full, one point per heart, whatever health SavePlayer stored
        // earlier.
        health = hearts.Length;
        sounds = GetComponents<AudioSource>();
        // Needs at least six AudioSource components on this object; with fewer, indexing sounds
        // throws.
        noise1 = sounds[0];
        noise2 = sounds[1];
        noise3 = sounds[2];
        noise4 = sounds[3];
        noise5 = sounds[4];
        noise6 = sounds[5];
    }
	
	// Update is called once per frame
	void Update () {
        killCount = gameStats.Instance.killCount;
        killCountText.text = killCount.ToString();
        if (lives < 1)
        {
            Application.LoadLevel(gameOver);
        }
        if (health < 1)
        {
            Instantiate(explosion, transform.position, transform.rotation);
            lives--;
            gameStats.Instance.lives = lives;
            Destroy(gameObject);
            Application.LoadLevel(thisLevel);
        }
        // Clears the hit flag a fixed 0.6 seconds after the last hit. This is separate from
        // repeatDamagePeriod, which only gates new damage.
        if ((Time.time > lastHitTime + 0.6))
        {
            takingDamage = false;
        }
        if (lives < 1)
        {
            gameStats.Instance.lives = lives;
            Application.LoadLevel(gameOver);
        }

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // A kill zone costs a life straight away, whatever health is left, and reloads the level.
        if (col.gameObject.tag == "Killzone")
        {
            noise2.Play();

            lives--;
            gameStats.Instance.lives = lives;
            Destroy(gameObject);
            Application.LoadLevel(thisLevel);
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
            // A BlueRupee counts as eight coins, so 3 coins become 11.
            coinCount = coinCount + 8;
            coinCountText.text = coinCount.ToString();
            gameStats.Instance.coinCount = coinCount;
        }
        // With repeatDamagePeriod 1 and a hit at 10.0, another damage trigger at 10.7 is ignored
        // and one at 11.2 counts.
        if (col.gameObject.tag == "DamageTrigger" && Time.time > lastHitTime + repeatDamagePeriod)
        {
            health--;
            hearts[health].SetActive(false);
            noise5.Play();
            takingDamage = true;
            lastHitTime = Time.time;
        }
        if (health < 1)
        {
            Instantiate(explosion, transform.position, transform.rotation);
            lives--;
            gameStats.Instance.lives = lives;
            Destroy(gameObject);
            Application.LoadLevel(thisLevel); 
            // Disabling the component keeps Update, which would still run this frame with health
            // below 1, from repeating the death branch and taking a second life.
            enabled = false;
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "PowerUps" && Time.time > lastPowerUpTime + repeatPowerUpPeriod)
        {
            noise3.Play();
            // Seven hearts is the cap. At health 7 the sound plays but nothing changes, and
            // lastPowerUpTime is left alone so the next power-up is not delayed.
            if (health != 7)
            {
                hearts[health].SetActive(true);
                health = health + 1;
                lastPowerUpTime = Time.time;
            }

        }
        if (col.gameObject.tag == "PowerUpDouble")
        {
            // The first block adds two hearts when health is under 6 and stamps lastPowerUpTime,
            // so with a positive repeatPowerUpPeriod the second block is then skipped. At health 6
            // only the second block runs, so 3 becomes 5 and 6 becomes 7.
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
            takingDamage = true;
            lastHitTime = Time.time;
        }
        if (col.gameObject.tag == "EnemyProjectile" && Time.time > lastHitTime + repeatDamagePeriod)
        {
            health--;
            hearts[health].SetActive(false);
            noise2.Play();
            takingDamage = true;
            lastHitTime = Time.time;
        }
        // A spell removes two hearts unless only one is left, so health 3 becomes 1 and health 1
        // becomes 0.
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
            takingDamage = true;
            lastHitTime = Time.time;
        }
        if (col.gameObject.tag == "DangerousEnemy" && Time.time > lastHitTime + repeatDamagePeriod)
        {
            health--;
            hearts[health].SetActive(false);
            noise2.Play();
            takingDamage = true;
            lastHitTime = Time.time;
        }

        if (health < 1)
        {
            Instantiate(explosion, transform.position, transform.rotation);
            lives--;
            gameStats.Instance.lives = lives;
            Destroy(gameObject);
            Application.LoadLevel(thisLevel);
            enabled = false;
        }
        
    }

    public void SavePlayer()
    {
        // Copies the local values into the shared gameStats.Instance fields, including health,
        // which Start does not read back.
        gameStats.Instance.health = health;
       


        gameStats.Instance.lives = lives;

        gameStats.Instance.ammoRounds = ammoRounds;
        gameStats.Instance.coinCount = coinCount;
        gameStats.Instance.killCount = killCount;
        gameStats.Instance.keyCount = keyCount;
    }
}
