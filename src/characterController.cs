/*
 * Drives a 2D player character from cross-platform input. FixedUpdate reads the ground check,
 * applies knockback while HealthManager reports damage, switches gravity off on ladders and sets
 * horizontal velocity. Update handles per-frame button presses for jumping, ladder movement and
 * shooting animations. Trigger and collision callbacks set the shared flags onLadder, inWater and
 * onMovingPlatform, which the next physics step reads. gravityScale is captured once in Start, and
 * every later restore puts back that stored value.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class characterController : MonoBehaviour {

	public float maxSpeed = 30f;
	public float walkSpeed = 10f;
	public float runSpeed = 30f;
	public float transformModifier;
	public float transformMultiplier = 1f;
	public bool facingRight = true;
	private Animator anim;
	private Rigidbody2D myRigidbody2D;
	public AudioSource[] sounds;
	public AudioSource noise1;
	public AudioSource noise2;
	public bool grounded;
	public bool climbing;
	public bool walking;
	public float walkSpeedStore;
	public bool onMovingPlatform;
	public bool inWater;
	public Transform groundCheck;
	public int ammoRounds;
	public bool hasAmmo;
	public float groundRadius = 0.2f;
	public LayerMask whatIsGround;
	public float jumpForce = 700f;
	public float runJumpForce;
	public float impactForce = 1200f;
	public bool onLadder;
	public float climbSpeed;
	public float climbSpeedH;
	private float climbVelocity;
	private float gravityStore;
	public bool climbAndShoot;
	public bool falling;
	private float moveStore;
	public float knockback;
	public bool knockFromRight;
	public bool knockFromLeft;
	public Vector2 enemyPos;
	public float enemyPosX;
	private Transform playerPos;
	private float playerPosX;
	private HealthManager playerHealth;


	void Start ()
	{
		anim = GetComponent<Animator>();
		myRigidbody2D = GetComponent<Rigidbody2D>();
		// Stored once so ladders and water can zero gravity and later put back the scene's own
		// value.
		gravityStore = myRigidbody2D.gravityScale;
		// With the default jumpForce of 700, this gives 875 for a jump taken while Run is held.
		runJumpForce = jumpForce * 1.25f;
		ammoRounds = gameStats.Instance.ammoRounds;
		walkSpeedStore = walkSpeed;
		sounds = GetComponents<AudioSource>();
		// Indexing needs at least two AudioSource components on this object; noise1 plays for
		// jumps and for entering or leaving water.
		noise1 = sounds[0];
		noise2 = sounds[1];
		playerPos = GetComponent<Transform>();
		playerHealth = GetComponent<HealthManager>();
	}



	void FixedUpdate()
	{
		// The damage point from HealthManager is the position knockback pushes away from.
		enemyPos = playerHealth.damagePoint;
		enemyPosX = enemyPos.x;

		playerPosX = playerPos.transform.position.x;

		// Grounded when any collider on the whatIsGround layers lies within groundRadius of
		// groundCheck.
		grounded = Physics2D.OverlapCircle (groundCheck.position, groundRadius, whatIsGround);
		anim.SetBool ("Ground", grounded);

		anim.SetFloat ("vSpeed", myRigidbody2D.velocity.y);

		float move = CrossPlatformInputManager.GetAxis ("Horizontal");
		anim.SetFloat ("Speed", Mathf.Abs (move));
		anim.SetFloat ("Move", move);

		// The raw axis skips input smoothing, so the ladder branches below react at once to
		// digital input of -1, 0 or 1.
		float vMove = CrossPlatformInputManager.GetAxisRaw ("Vertical");

		if (onLadder)
		{
			walkSpeedStore = walkSpeed;
			walkSpeed = climbSpeed;
		}

		else
		{
			walkSpeed = walkSpeedStore;
		}
		

		// Whenever the player is off a ladder, walking speed ends this block at 20, whatever value
		// was restored above.
		if (onLadder == false)
		{
			walkSpeed = 20f;
		}

		anim.SetFloat ("vMove", vMove);

		// While damaged, zero walkSpeed cancels horizontal input and a force pushes away from the
		// damage point. Example: player at x 3 and damage point at x 5 sets knockFromRight, so a
		// force of -knockback pushes left. When both x values are equal, both tests pass and the
		// second wins, which also pushes left.
		if (playerHealth.takingDamage)
		{

			walkSpeed = 0f;

			if (playerPosX >= enemyPosX)
			{
				knockFromLeft = true;
				knockFromRight = false;
			}

			if (playerPosX <= enemyPosX)
			{
				knockFromLeft = false;
				knockFromRight = true;
			}

			if (knockFromRight == true)
			{
				
				myRigidbody2D.AddForce(new Vector2(-knockback ,0));
			}

			if (knockFromLeft == true)
			{
				
				myRigidbody2D.AddForce(new Vector2(knockback ,0));
			}
		}

		if (playerHealth.takingDamage == false)
		{
			walkSpeed = walkSpeedStore;

			knockFromLeft = false;
			knockFromRight = false;

			myRigidbody2D.AddForce(new Vector2(0 ,0));

		}


		// Any vertical input on a ladder turns gravity off; Jump in the same step turns it back
		// on.
		if(onLadder && vMove > 0f)
		{
			myRigidbody2D.gravityScale = 0;
			climbing = true;

			if (CrossPlatformInputManager.GetButtonDown("Jump"))
			{
				climbing = false;
				myRigidbody2D.gravityScale = gravityStore;
				anim.SetBool("falling", falling);
			}
		}


		if(onLadder && vMove < 0f)
		{
			myRigidbody2D.gravityScale = 0;
			climbing = true;

			if (CrossPlatformInputManager.GetButtonDown("Jump"))
			{
				climbing = false;
				myRigidbody2D.gravityScale = gravityStore;
				anim.SetBool("falling", falling);
			}

			if (grounded)
			{
				climbing = false;

				anim.SetBool("Grounded", true);
			}
		}



		// With no vertical input the player also hangs on the ladder with gravity off.
		if(onLadder && vMove < 0.1f && vMove > -0.1f)
		{
			myRigidbody2D.gravityScale = 0;
			climbing = true;

			if (CrossPlatformInputManager.GetButtonDown("Jump"))
			{
				climbing = false;
				myRigidbody2D.gravityScale = gravityStore;
				anim.SetBool("falling", falling);
			}

			if (grounded)
			{
				climbing = false;

				anim.SetBool("Grounded", true);
			}

		}

		if(onLadder == false)
		{
			// Leaving a ladder restores gravity unless the player is still in water, where it
			// stays zero.
			myRigidbody2D.gravityScale = inWater ? 0 : gravityStore;
			climbing = false;
			anim.SetBool("onLadder", false);
		}

		if(onLadder && grounded == false)
		{
			// In the air on a ladder, vertical velocity is held at zero; climbing itself comes
			// from transform.Translate in Update.
			GetComponent<Rigidbody2D>().velocity = new Vector2 (move * climbSpeedH, 0);

			anim.SetBool("onLadder", climbing);
			anim.SetBool("Grounded", false);
		}


		if (grounded == true && onLadder == false)
		{
			climbing = false;
		}

		// Overwrites x velocity every step and keeps y. Example: move 0.5 with Run held while
		// grounded gives 0.5 × 30 = 15; otherwise the result is 0.5 × walkSpeed.
		if (grounded && CrossPlatformInputManager.GetButton ("Run"))
		{
			GetComponent<Rigidbody2D>().velocity = new Vector2 (move * runSpeed, GetComponent<Rigidbody2D>().velocity.y);

			anim.SetBool("Running", true);
		}

		else
		{
			GetComponent<Rigidbody2D>().velocity = new Vector2 (move * walkSpeed, GetComponent<Rigidbody2D>().velocity.y);

			anim.SetBool("Running", false);
		}

		// A flip happens only when input points against the current facing, so holding a direction
		// does not flip every step.
		if (move > 0 && !facingRight)
		{
			Flip ();
		}

		else if (move < 0 && facingRight)
		{
			Flip ();
		}

	}


	/// <summary>
	/// Presses are read here because GetButtonDown is true only during the frame of the press,
	/// which a physics step may not run in.
	/// </summary>
	void Update () 
	{
		float vMove = CrossPlatformInputManager.GetAxisRaw ("Vertical");

		anim.SetFloat ("vMove", vMove);



		//these are manual ladder checks because climbing is always wonky no matter what 

		if (climbing == true && vMove > 0.1)
		{
			anim.SetBool("climbing", true);
			// Moves climbSpeed units a second, whatever the frame rate.
			transform.Translate(0f, climbSpeed * Time.deltaTime, 0f);

		}

		if (climbing == true && vMove < -0.1)
		{
			anim.SetBool("climbing", true);
			transform.Translate(0f, -climbSpeed * Time.deltaTime, 0f);

		}

		// Pressing down while grounded ends the climb animation; the zero Translate leaves
		// position unchanged.
		if (climbing == true && vMove < 0 && grounded)
		{
			anim.SetBool("Grounded", true);
			anim.SetBool("climbing", false);
			transform.Translate(0f, 0f, 0f);

		}

		if (climbing == true && vMove < 0.1f && vMove > -0.1f)
		{
			anim.SetBool("Grounded", false);

			anim.SetBool("climbing", true);
			transform.Translate(0f, 0f, 0f);

		}
			

		if (climbing == true &&  CrossPlatformInputManager.GetButtonDown("Shoot"))
		{
			anim.SetBool("Grounded", false);
			anim.SetBool("ClimbAndShoot", true);
		}

		else if (climbing == false)
		{
			anim.SetBool ("climbing", false);
		}


		// Off a ladder the stored walk speed resets to 20, and FixedUpdate copies it back into
		// walkSpeed.
		if (onLadder == false)
		{
			walkSpeedStore = 20f;
		}



		float move = CrossPlatformInputManager.GetAxis ("Horizontal");
		// A ground jump off a ladder plays noise1 and adds one upward force. Holding Run uses
		// runJumpForce and scales the horizontal force by 1.75.
		if (grounded == true && CrossPlatformInputManager.GetButtonDown ("Jump") && onLadder == false && grounded == true)
		{
			anim.SetBool("Grounded", false);
			noise1.Play();

			if (CrossPlatformInputManager.GetButton ("Run"))
			{
				myRigidbody2D.AddForce(new Vector2 (move * 1.75f ,runJumpForce));
			}
			else
			{
				myRigidbody2D.AddForce(new Vector2 (move ,jumpForce));
			}

		}

		// Jumping from a ladder ends climbing and restores gravity, so the added jumpForce lifts
		// the player before the fall.
		if (onLadder && CrossPlatformInputManager.GetButtonDown ("Jump"))
		{
			climbing = false;
			myRigidbody2D.AddForce(new Vector2 (move ,jumpForce));
			myRigidbody2D.gravityScale = gravityStore;
		}


		if (Mathf.Abs (move) > 0f && grounded == true )
		{
			walking = true;
		}

		// Each shoot flag depends on walking and climbing as they stand in this frame; walking is
		// true only when the player is grounded and has horizontal input.
		if (walking == false && climbing == false && CrossPlatformInputManager.GetButtonDown ("Shoot"))
		{
			anim.SetBool("Shooting", true);
		}

		if (grounded == false && climbing == false && CrossPlatformInputManager.GetButtonDown ("Shoot"))
		{
			anim.SetBool("JumpAndShoot", true);
		}

		if (grounded == false && climbing == true && CrossPlatformInputManager.GetButtonDown ("Shoot"))
		{
			anim.SetBool("ClimbAndShoot", true);
		}

		if (walking == true && climbing == false && CrossPlatformInputManager.GetButtonDown ("Shoot"))
		{
			anim.SetBool("WalkAndShoot", true);
		}

		walking = false;          //this is here to prevent walkandshoot being stuck true
	}

	/// <summary>
	/// Every harmful tag starts the Damage animation and restores gravity, so a hit while climbing
	/// does not leave the player floating.
	/// </summary>
	void OnCollisionEnter2D(Collision2D col)
	{
		if (col.gameObject.tag == "Hazard")
		{
			anim.SetBool("Damage", true);
			myRigidbody2D.gravityScale = gravityStore;
		}

		if (col.gameObject.tag == "DangerousEnemy")
		{
			anim.SetBool("Damage", true);
			myRigidbody2D.gravityScale = gravityStore;
		}

		if (col.gameObject.tag == "StompableEnemy")
		{
			anim.SetBool("Damage", true);
			myRigidbody2D.gravityScale = gravityStore;
		}

		if (col.gameObject.tag == "EnemyProjectile")
		{
			anim.SetBool("Damage", true);
			myRigidbody2D.gravityScale = gravityStore;

		
		}

		if (col.gameObject.tag == "WizardSpell")
		{
			anim.SetBool("Damage", true);
			myRigidbody2D.gravityScale = gravityStore;
		}

	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.transform.tag == "MovingPlatform")
		{
			// Parenting to the platform carries the player with it; leaving the trigger clears the
			// parent.
			transform.parent = other.transform;
			onMovingPlatform = true;
		}

		if (other.transform.tag == "Water")
		{
			// Gravity stays zero while inWater, and FixedUpdate keeps it zero off ladders.
			myRigidbody2D.gravityScale = 0;
			inWater = true;
		
			noise1.Play();
		}

		if (other.gameObject.tag == "DamageTrigger")
		{
			anim.SetBool("Damage", true);
			myRigidbody2D.gravityScale = gravityStore;
		}

		if (other.transform.tag == "Ladder")
		{
			onLadder = true;
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.transform.tag == "MovingPlatform")
		{
			transform.parent = null;
			onMovingPlatform = false;
		}

		if (other.transform.tag == "Water")
		{
			myRigidbody2D.gravityScale = gravityStore;
			inWater = false;
			noise1.Play();
		}

		if (other.transform.tag == "Ladder")
		{
			 walkSpeed = walkSpeedStore;
			 onLadder = false;
		}


	}


	void Flip ()
	{
		// Negating localScale.x mirrors the sprite and its children; facingRight records the new
		// direction.
		facingRight = !facingRight;

		Vector3 theScale = transform.localScale;
		theScale.x *= -1;

		transform.localScale = theScale;
	}



}
