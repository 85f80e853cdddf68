/*
 * Tracks the player's hearts, lives, coins, keys and kills, copying counts into the gameStats
 * instance and on-screen Text labels. Start finds the player, HUD labels and heart objects by tag
 * and loads the counters from gameStats. Trigger and collision callbacks add pickups or hide
 * hearts. Damage is limited by lastHitTime and repeatDamagePeriod, and power-ups by
 * lastPowerUpTime. Update handles death: when health runs out or a killzone is touched, the player
 * is frozen, and one second later a life is spent and the level reloads.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class HealthManager : MonoBehaviour {

	private gameStats gameStats;
	private shooterControl shooter;
	public bool dead;
	public bool deadAndGone;

    private GameObject[] hearts;
   
    public int health;
	public int lives;
	private Text livesText;
	public int killCount;
	private Text killCountText;
	public int ammoRounds;
	public bool hasAmmo;
	public int coinCount;
	private Text coinCountText;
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
    public float lastHitTime;
    public float repeatDamagePeriod;
	public bool takingDamage;
	public float dyingTime;
	private GameObject explosion;
	private Rigidbody2D playerRigidBody2D;
	private Animator playerAnim;
	private Collider2D playerCollider;
	private characterController playerControl;
	private string thisLevel;

	public string gameOver;
	
	public Vector2 damagePoint;

    void Awake() {

        dead = false;
    }
    
    void Start() {
		playerRigidBody2D = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>();
		playerCollider = GameObject.FindGameObjectWithTag("Player").GetComponent<Collider2D>();
		playerControl = GameObject.FindGameObjectWithTag("Player").GetComponent<characterController>();
		playerAnim = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
		
		gameStats = GameObject.FindGameObjectWithTag("GameStats").GetComponent<gameStats>();

		shooter = GameObject.FindGameObjectWithTag("PlayerShooter").GetComponent<shooterControl>();


        hearts = GameObject.FindGameObjectsWithTag("Heart");
		explosion = GameObject.FindGameObjectWithTag("Explosion");
		
		// Sorting by name ties each array index to one heart; the comparison is by string, so
		// Heart10 would sort before Heart2.
		Array.Sort(hearts, delegate (GameObject a, GameObject b) {
			return a.name.CompareTo(b.name);
		});

		takingDamage = false;

		
		lives = gameStats.Instance.lives;
		ammoRounds = gameStats.Instance.ammoRounds;
		killCount = gameStats.Instance.killCount;
		coinCount = gameStats.Instance.coinCount;
		keyCount = gameStats.Instance.keyCount;
		
		coinCountText = GameObject.FindGameObjectWithTag("CoinCount").GetComponent<Text>();
		killCountText = GameObject.FindGameObjectWithTag("KillsCount").GetComponent<Text>();
		livesText = GameObject.FindGameObjectWithTag("LivesCount").GetComponent<Text>();
		
		livesText.text = lives.ToString();
		coinCountText.text = coinCount.ToString();
		killCountText.text = killCount.ToString();

        // Health starts full, one point per heart object. Damage lowers health first and then
        // hides hearts[health], so hearts disappear from the highest index down.
        health = hearts.Length;
		
		sounds = GetComponents<AudioSource>();
		// At least six AudioSources are expected. noise2 plays on death and most enemy hits,
		// noise3 on power-ups, noise4 on pickups, and noise5 on DamageTrigger and Hazard hits.
		noise1 = sounds[0];
		noise2 = sounds[1];
		noise3 = sounds[2];
		noise4 = sounds[3];
		noise5 = sounds[4];
		noise6 = sounds[5];

		// Sets the last hit ten seconds in the past so the damage cooldown does not block the
		// first hit after loading, as long as repeatDamagePeriod is under ten.
		lastHitTime = Time.time - 10;
		
		thisLevel = Application.loadedLevelName;
		
    }
	

    void Update() {
		// killCount is only read here, never raised, so the label is refreshed from gameStats
		// every frame.
		killCount = gameStats.Instance.killCount;
		killCountText.text = killCount.ToString();
		

		// With one life left, dying stores 0 in gameStats and reloads the level; the new instance
		// reads 0 in Start, and this check then loads gameOver.
		if (lives < 1){
			Application.LoadLevel(gameOver);
		}
		
		// The !dead guard makes the sound and explosion happen once per death; a killzone sets
		// dead first, so it spawns no explosion.
		if (health < 1 && !dead){
			noise2.Play();
			dead = true;
			dyingTime = Time.time;
			Instantiate(explosion, transform.position, transform.rotation);
		}

		// Every frame while dead, the player is held still, with no gravity, collider or control,
		// until the reload.
		if (dead){

			playerAnim.SetBool("deadAndGone", true);
			playerControl.enabled = false;
			playerCollider.enabled = false;
			playerRigidBody2D.velocity = new Vector2(0,0);
			playerRigidBody2D.gravityScale = 0;
			

				// One second after dyingTime, a life is spent and saved to gameStats before the
				// level reloads.
				if (Time.time > dyingTime + 1){ 
					lives -= 1;
					
					gameStats.Instance.lives = lives;
					
					Application.LoadLevel(thisLevel);
					playerControl.enabled = true;
				
				}

		}
		
		// takingDamage stays true for the first quarter of the cooldown; with repeatDamagePeriod 2
		// that is 0.5 s after lastHitTime.
		if (Time.time < lastHitTime + repeatDamagePeriod/4){
			takingDamage = true;
		}

		if (Time.time > lastHitTime + repeatDamagePeriod/4){
			takingDamage = false;
		}
		
	}

    void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.tag == "Killzone") {
			noise2.Play();
			dead = true;
			dyingTime = Time.time;
		}
		
		if (col.gameObject.tag == "Key") {
			noise4.Play();
			keyCount += 1;
			gameStats.Instance.keyCount = keyCount;

		}

		if (col.gameObject.tag == "Coin") {
			noise4.Play();
			coinCount += 1;

			coinCountText.text = coinCount.ToString();
			gameStats.Instance.coinCount = coinCount;

		}
		// A BlueRupee is worth 8 coins, so 3 coins become 11.
		if (col.gameObject.tag == "BlueRupee") {
			noise4.Play();
			coinCount += 8;
			
			coinCountText.text = coinCount.ToString();
			gameStats.Instance.coinCount = coinCount;
			
		}
		
        // Lowering health first makes it the index of the heart to hide: at health 5, hearts[4]
        // goes.
        if (col.gameObject.tag == "DamageTrigger" && Time.time > lastHitTime + repeatDamagePeriod && health > 0) {
            health -= 1;
            hearts[health].SetActive(false);
			noise5.Play();
            lastHitTime = Time.time;
			damagePoint = col.transform.position;
        }
    }

    void OnCollisionEnter2D(Collision2D col) {
		
		if (col.gameObject.tag == "PowerUps" && Time.time > lastPowerUpTime + repeatPowerUpPeriod) {
            noise3.Play();
			// Health 7 counts as full. Below it, hearts[health] is the first hidden heart. The
			// cooldown time is set only when a heart is restored, but the sound plays either way.
			if (health != 7) {
                hearts[health].SetActive(true);
                health++;
			    lastPowerUpTime = Time.time;
            }
		}
		
		
		// Below 6 health the first block adds two hearts and resets the cooldown, so the second
		// block is skipped. At 6 only the second block runs and adds one heart, reaching 7.
		if (col.gameObject.tag == "PowerUpDouble"){
			if (Time.time > lastPowerUpTime + repeatPowerUpPeriod) {
			    noise3.Play();
				if (health < 6) {
                    hearts[health].SetActive(true);
					hearts[health + 1].SetActive(true);
                    health += 2;
				    lastPowerUpTime = Time.time;
                }
			}
			
            if (Time.time > lastPowerUpTime + repeatPowerUpPeriod) {
                noise3.Play();
                if (health < 7) {
                    hearts[health].SetActive(true);
                    health++;
                    lastPowerUpTime = Time.time;
                }
            }
		}
		
		
		// Shares the power-up cooldown with the heart pickups.
		if (col.gameObject.tag == "OneUp" && Time.time > lastPowerUpTime + repeatPowerUpPeriod){
		    noise3.Play();
		    lives += 1;
		    livesText.text = lives.ToString();
            gameStats.Instance.lives = lives;
            lastPowerUpTime = Time.time;
		}
		
        if (col.gameObject.tag == "Hazard" && Time.time > lastHitTime + repeatDamagePeriod) {
            health -= 1;
            hearts[health].SetActive(false);
            noise5.Play();
            lastHitTime = Time.time;
            damagePoint = col.transform.position;
        }

        if (col.gameObject.tag == "EnemyProjectile" && Time.time > lastHitTime + repeatDamagePeriod) {
            health -= 1;
            hearts[health].SetActive(false);
            noise2.Play();
            lastHitTime = Time.time;
            damagePoint = col.transform.position;
        }

        // Takes up to two hearts, the second only if health stays above zero: health 1 drops to 0
        // and health 3 to 1.
        if (col.gameObject.tag == "WizardSpell" && Time.time > lastHitTime + repeatDamagePeriod) {
            health -= 1;
            hearts[health].SetActive(false);
            if (health > 0) {
                health -= 1;
                hearts[health].SetActive(false);
            }
            noise2.Play();
            lastHitTime = Time.time;
            damagePoint = col.transform.position;
        }
		
		if (col.gameObject.tag == "DangerousEnemy" && Time.time > lastHitTime + repeatDamagePeriod){
			health -= 1;
			hearts[health].SetActive(false);
            noise2.Play();
            lastHitTime = Time.time;
			damagePoint = col.transform.position;
		}		
		
		// Plays the hit sound only; health and lastHitTime stay the same.
		if (col.gameObject.tag == "StompableEnemy" && Time.time > lastHitTime + repeatDamagePeriod){
			
            noise2.Play();
		}		
		
		

    }

	/// <summary>
	/// Keeps applying damage during contact, so staying against one costs a heart every
	/// repeatDamagePeriod.
	/// </summary>
	void OnCollisionStay2D(Collision2D col) {
		
		if (col.gameObject.tag == "DangerousEnemy" && Time.time > lastHitTime + repeatDamagePeriod){
			health -= 1;
			hearts[health].SetActive(false);
            noise2.Play();
            lastHitTime = Time.time;
			damagePoint = col.transform.position;
		}
		

	}
	
	/// <summary>
	/// Saves health along with the other counters, though Start reads back only lives, ammo, kills,
	/// coins and keys.
	/// </summary>
	public void SavePlayer(){

		gameStats.Instance.health = health;
		gameStats.Instance.lives = lives;
		gameStats.Instance.ammoRounds = ammoRounds;
		gameStats.Instance.coinCount = coinCount;
		gameStats.Instance.killCount = killCount;
		gameStats.Instance.keyCount = keyCount;
		
	}
	
	


}
