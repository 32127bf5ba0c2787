/*
 * Runs a boss that drops onto the ground, then drives horizontally toward the player and fires
 * rocket bursts. FixedUpdate handles the fall, the landing and the ramped horizontal move, and
 * stores the move vector and the rocket cooldown. Update reads both to choose facing, aim and
 * launch rockets. Collision callbacks hurt and shove the player on contact. Update and FixedUpdate
 * do nothing while the player is outside the container's check zone, while the game is paused, or
 * once the boss's health is gone.
 */
using UnityEngine;

public class shover1 : MonoBehaviour
{
    //------------------
    //start
	//------------------
	//exposed things
	//stats
	//movement
	float gravity = -30f;
	float speed = 6f;

	/// <summary>
	/// Pause between rocket bursts. FixedUpdate sets it to 4 while the boss is driving and to 1
	/// once it has stopped at a wall.
	/// </summary>
	float rocketTimeOut = 2f;
	float rocketInterval = 0.15f;
	/// <summary>
	/// Per-rocket spawn offsets for a five-rocket burst, indexed by rocketCount. They are
	/// subtracted when facing right and added when facing left, so the pattern mirrors.
	/// </summary>
	float[] rocketSpawnPosX = new float[5] {0f, 0.6f, 0.2f, 0.8f, 0.4f}; 
	float[] rocketSpawnPosY = new float[5] {0f, 0.75f, 0.25f, 1f, 0.5f}; 

	float direction = 1f;
	float prevDirection = 1f;
	float collisionDamage = 5f;
	Vector3 pushForce = new Vector3(20f, 20f, 0f);

	//GameObjects
	public GameObject bossContainer;
	public GameObject shover;
	public GameObject rocket;
	public GameObject frontCheck;
	public GameObject rocketSpawn;
	
	//script Connections
	public gameManager myGameManager;

	//funny variables
	Rigidbody2D thisRigidbody;
	float audiovolume;
	AudioManager audioManager;

	bool bLanded = false;
	bool bPushPlayer = false;

	Vector3 move;

	RaycastHit2D hitGround;
	RaycastHit2D hitFront;

	float timer = 0f;

	bool reachedEnd = false;

	float rocketTimer = 0f;
	bool rocketLaunch = false;
	int rocketCount = 0;

	bool firstActivation = true;
    //------------------
    //functions
	//------------------
	//push player on collison
	private void OnCollisionEnter2D (Collision2D collision)
	{
		// Only one shove per contact: bPushPlayer stays set until the player leaves the collision.
		// No shove happens after the boss has stopped at a wall.
		if (!reachedEnd && frontCheck.GetComponent<frontCheck>().bPlayer && !bPushPlayer && collision.gameObject.tag == "Player")
		{
			collision.gameObject.GetComponent<playerHP>().setHP(-1f * collisionDamage, false);
			if (direction == -1)
			{
				collision.gameObject.GetComponent<playercontroller>().pushPlayer(new Vector3(pushForce.x * -1f, pushForce.y, pushForce.z));
			} else
			{
				collision.gameObject.GetComponent<playercontroller>().pushPlayer(pushForce);
			}
			bPushPlayer = true;
		} //hurt player colision
	} //collision

	private void OnCollisionExit2D(Collision2D collision)
	{
		if (collision.gameObject.tag == "Player")
		{
			bPushPlayer = false;

		}
	}
	//------------------
	//other
	//------------------
	void Start()
    {
		thisRigidbody = GetComponent<Rigidbody2D>();
		audioManager = AudioManager.instance;
	}
	//performance doesn't matter
	void Update()
	{
		//bossContainer connected difference doesn't matter
		if (!bossContainer.GetComponent<colliderCheck>().bPlayer || myGameManager.isPaused)
		{
			return;
		}

		//boss is alive
		if (shover.GetComponent<enemyHP>().curHealth <= 0) {
			return;
		}

		if (firstActivation)
		{
			myGameManager.tooltips.Add("Boss Shover");
			firstActivation = false;
		}

		//take direction
		if (myGameManager.playerPos.x > gameObject.transform.position.x + 3)
		{
			// The player must be more than 3 units to one side before the boss turns; inside that
			// band the previous direction is kept.
			direction = 1;
		}else if (myGameManager.playerPos.x < gameObject.transform.position.x - 3)
		{
			direction = -1;
		}

		//flip boss
		gameObject.transform.localScale = new Vector3(direction, 1f, 1f);

		//rocket launch
		if (bLanded)
		{
			//start rocket attack
			if (!rocketLaunch && rocketTimer > rocketTimeOut)
			{
				// A burst starts once the cooldown has elapsed; rocketTimer is then reused as the
				// burst clock.
				rocketLaunch = true;
				rocketTimer = 0;
			}

			//rocket attack
			if (rocketLaunch)
			{
				// Rocket k fires once the burst clock passes 0.15·k seconds, at most one per
				// frame. This gives launches after 0, 0.15, 0.3, 0.45 and 0.6 seconds.
				if (rocketTimer > rocketInterval * rocketCount)
				{
					//launch rocket
					GameObject myRocket;
					if (direction > 0 )
					{
						myRocket = Instantiate(rocket, new Vector3(rocketSpawn.transform.position.x - rocketSpawnPosX[rocketCount], rocketSpawn.transform.position.y - rocketSpawnPosY[rocketCount], rocketSpawn.transform.position.z), Quaternion.Euler(0f, 0f, 0f));
						// The target lies 3 to 15 units ahead of the boss, shifted by the current
						// horizontal move times 3.2, and 3 units below it.
						myRocket.GetComponent<rocket>().target = new Vector3(gameObject.transform.position.x + Random.Range(3f, 15f) + move.x * 3.2f, gameObject.transform.position.y - 3, gameObject.transform.position.z);
					}
					else
					{
						myRocket = Instantiate(rocket, new Vector3(rocketSpawn.transform.position.x + rocketSpawnPosX[rocketCount], rocketSpawn.transform.position.y - rocketSpawnPosY[rocketCount], rocketSpawn.transform.position.z), Quaternion.Euler(0f, 0f, 0f));
						myRocket.GetComponent<rocket>().target = new Vector3(gameObject.transform.position.x - Random.Range(3f, 15f) + move.x * 3.2f, gameObject.transform.position.y - 3, gameObject.transform.position.z);
					}
					
					myRocket.GetComponent<rocket>().damage = 5;
					myRocket.GetComponent<rocket>().speed = 10;
					myRocket.GetComponent<rocket>().rotationTimer = 0.75f;
					myRocket.GetComponent<rocket>().launchDuration = 0.75f;
					myRocket.GetComponent<rocket>().externalForce = move;
				
					rocketCount++;
				}

				//end rocket loop
				if(rocketTimer > rocketInterval * 4)
				{
					// The fifth rocket needs a clock above 0.6, the same test that ends the burst.
					// rocketCount is therefore reset before it could index past the five-entry
					// arrays.
					rocketLaunch = false;
					rocketCount = 0;
					rocketTimer = 0;
				}
			}
			rocketTimer += Time.deltaTime;
		}
	}
	//physics calculation
	private void FixedUpdate()
	{
		//bossContainer connected difference doesn't matter
		if (!bossContainer.GetComponent<colliderCheck>().bPlayer || myGameManager.isPaused)
		{
			return;
		}


		//boss is alive
		if (shover.GetComponent<enemyHP>().curHealth <= 0) {
			return;
		}

		//wait for landing
		if (!bLanded)
        {
			//land
			hitGround = Physics2D.Raycast(transform.position, transform.TransformDirection(Vector3.down), Mathf.Infinity, LayerMask.GetMask("Ground"));
			// Landing happens when ground is within 2.5 units below. It also releases the player
			// controls locked by the trigger that activated the boss.
			if (hitGround.distance <= 2.5)
			{
				bLanded = true;
				myGameManager.lockPlayerControls = false;

				//sound effect
				audiovolume = (20 - myGameManager.playerDistance(gameObject.transform.position)) / 20;
				if (audiovolume < 0) { audiovolume = 0f; }
				AudioManager.instance.Play("landing1", audiovolume);
			}
		}

		//apply gravity
		if (!bLanded)
        {
			move = new Vector3 (0f, gravity, 0f);

		} else
        {
			//take direction
			if (direction > 0)
            {
				hitFront = Physics2D.Raycast(transform.position, transform.right, Mathf.Infinity, LayerMask.GetMask("Ground"));
			} else
            {
				hitFront = Physics2D.Raycast(transform.position, -transform.right, Mathf.Infinity, LayerMask.GetMask("Ground"));
			}

			//reset speedup
			if (prevDirection != direction)
			{
				// Reversing direction restarts the speed ramp from zero.
				timer = 0;
			}
			prevDirection = direction;

			//move
			if (hitFront.distance > 10)
			{
				// With more than 10 units of open ground ahead, the boss accelerates from 0 to
				// full speed 6 over one second (Lerp clamps past that) and uses the long rocket
				// cooldown. Otherwise it halts and fires a burst every second.
				reachedEnd = false;
				move = new Vector3(direction * Mathf.Lerp(0, speed, timer / 1f), 0f, 0);
				rocketTimeOut = 4f;
			} else
            {
				reachedEnd = true;
				move = new Vector3(0f, 0f, 0);
				rocketTimeOut = 1f;
			}

			timer += Time.fixedDeltaTime;
		} //move

		
		//finalize move
		thisRigidbody.MovePosition(transform.position + (move * Time.fixedDeltaTime));
	}
}
