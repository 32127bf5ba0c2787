/*
 * Drives a rolling, bouncing sphere enemy through a velocity vector, move, that FixedUpdate
 * applies with MovePosition. It drops until ground is within 1.25 units, bounces three times with
 * shrinking pushes, then rolls flat. A wall ahead, or an enemy seen by the front trigger, turns it
 * round and restarts the bounces. Touching the player with the front trigger damages and pushes
 * the player once per contact.
 */
using UnityEngine;

public class acuSphere1 : MonoBehaviour {

    public GameObject enemy;
    public GameObject triggerLeft;
    public GameObject triggerRight;
    public gameManager myGameManager;

    private Rigidbody2D thisRigidbody;
    /// <summary>
    /// "falling" and "bouncing" set move.y; "landed" leaves move.y at the 0 set on landing, so the
    /// sphere just rolls.
    /// </summary>
    private string state = "falling";
    private bool bFirstLanding = true;
    private float audiovolume;
    private bool bLanded = false;

    private float jumpForceMax = 45;
    private float gravity = -17.5f;
    private float jumpForce;
    private float jumpForceTimer;
    private float jumpForceTimerMax;
    private float maxDistance = 100;
    private Vector3 move;
    private int direction = 1;
    private float speed = 10;
    private float damage = 10;
    private int bounceCounter = 0;
    private float rotationVal = 0;
    private GameObject player;

    private Vector3 pushForce = new Vector3(30, 20, 0);
    bool bPushPlayer = false;
    bool bEnemyCollision = false;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Only the trigger on the side the sphere moves toward counts as a hit.
        if((direction > 0 && triggerRight.GetComponent<colliderCheck>().bPlayer) || (direction < 0 && triggerLeft.GetComponent<colliderCheck>().bPlayer))
        {
            // bPushPlayer allows one hit per contact; OnCollisionExit2D with the player clears it.
            if(!bPushPlayer)
            {
                player.GetComponent<playerHP>().setHP(-1 * damage);
                if(direction == -1)
                    player.GetComponent<playercontroller>().pushPlayer(new Vector3(pushForce.x * -1, pushForce.y, pushForce.z));
                else
                    player.GetComponent<playercontroller>().pushPlayer(pushForce);
                bPushPlayer = true;

                direction *= -1;
                bounceCounter = 0;
                state = "bouncing";
            }
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            bPushPlayer = false;
        }
    }

    private void fall()
    {
        // No ground within 100 units below means the sphere has left the level, so it is
        // destroyed.
        if (Physics2D.Raycast(transform.position, -transform.up, maxDistance, LayerMask.GetMask("Ground")))
        {
            if(Physics2D.Raycast(transform.position, -transform.up, maxDistance, LayerMask.GetMask("Ground")).distance > 1.25f)
            {
                // Gravity acts as a constant fall speed of 17.5 units per second, not as an
                // acceleration.
                move.y = gravity;
            }
            else
            {
                move.y = 0;

                // Runs on the first frame of contact only. Volume falls off linearly: 5 units from
                // the player gives (20-5)/20 = 0.75, and 20 or more gives 0.
                if(!bLanded)
                {
                    audiovolume = (20 - myGameManager.playerDistance(transform.position)) / 20; 
                    if (audiovolume < 0)
                        audiovolume = 0;

                    AudioManager.instance.Play("landing1", audiovolume);

                    // Landings at bounceCounter 0, 1 and 2 bounce again, with 2.5, 1.75 and 1 s
                    // pushes; the fourth landing, at 3, settles into "landed".
                    if (bounceCounter < 3)
                    {
                        state = "bouncing";
                    }
                    else
                    {
                        state = "landed";
                    }

                    bounceCounter++;

                    jumpForceTimer = 0;
                }
                
                bLanded = true;
                bFirstLanding = false;
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void bounce()
    {
        //trying to first scale jumpForceTimerMax
        if(bounceCounter <= 1)
        {
            jumpForceTimerMax = 2.5f;
        }
        else if(bounceCounter <= 2)
        {
            jumpForceTimerMax = 1.75f;
        }
        else
        {
            jumpForceTimerMax = 1f;
        }

        // The upward push eases from 45 down to 0 as jumpForceTimer runs through
        // jumpForceTimerMax.
        jumpForce = globalFunctions.EaseOutQuart(jumpForceMax, 0, (jumpForceTimer / jumpForceTimerMax));

        if (Physics2D.Raycast(transform.position, transform.up, maxDistance, LayerMask.GetMask("Ground")))
        {
            // Ground within 1.25 units above cancels the push, so move.y drops to gravity and the
            // sphere falls at once.
            if(Physics2D.Raycast(transform.position, transform.up, maxDistance, LayerMask.GetMask("Ground")).distance <= 1.25f)
            {
                jumpForce = 0;
            }
        }

        move.y = jumpForce + gravity;
        

        bLanded = false;

        // Falling begins once the push is under 8.75, where move.y goes below -8.75.
        if(move.y < gravity/2)
        {
            state = "falling";
        }

        jumpForceTimer += Time.fixedDeltaTime;
    }

    private void rotateSphere()
    {
        // Turns 3 degrees per physics step, clockwise when moving right and counterclockwise when
        // moving left.
        rotationVal += (3f * direction) * -1;
        enemy.transform.rotation = Quaternion.Euler(0, 0, rotationVal);
    }

    private void moveSphere()
    {
        // Without horizontal motion before the first landing, a dropped sphere falls straight
        // down.
        if(bFirstLanding) return;

        if (Physics2D.Raycast(transform.position, transform.right * direction, maxDistance, LayerMask.GetMask("Ground")))
        {
            if(Physics2D.Raycast(transform.position, transform.right * direction, maxDistance, LayerMask.GetMask("Ground")).distance <= 1.25f)
            {
                direction *= -1;
                bounceCounter = 0;
                state = "bouncing";
            }
        }

        move.x = speed * direction;
    }

    private void changeDirection()
    {
        // The front trigger seeing an enemy reverses the sphere once. The second check clears the
        // latch whenever the rear trigger sees an enemy, which right after a flip is the trigger
        // that just saw it.
        if((direction > 0 && triggerRight.GetComponent<colliderCheck>().bEnemy) || (direction < 0 && triggerLeft.GetComponent<colliderCheck>().bEnemy))
        {
            if(!bEnemyCollision)
            {
                bEnemyCollision = true;
                direction *= -1;
                bounceCounter = 0;
                state = "bouncing";
            }
            
        }

        if((direction > 0 && triggerLeft.GetComponent<colliderCheck>().bEnemy) || (direction < 0 && triggerRight.GetComponent<colliderCheck>().bEnemy))
        {
            if(bEnemyCollision)
            {
                bEnemyCollision = false;
            }
        }
    }

    void Start () 
    {
        thisRigidbody = GetComponent<Rigidbody2D>();

        if(Random.Range(0,2) > 0)
            direction = 1;
        else
            direction = -1;

        player = GameObject.FindWithTag("Player");
    }

    void Update()
    {
        changeDirection();
    }
    void FixedUpdate () 
    {
        // A sphere with no health stops moving and rotating.
        if(enemy.GetComponent<enemyHP>().curHealth <= 0)
            return;

        moveSphere();
        rotateSphere();

        if(state == "bouncing")
            bounce();

        if(state == "falling")
            fall();

        thisRigidbody.MovePosition(transform.position + move * Time.fixedDeltaTime);
    }
}
