/*
 * Controls a ground enemy that falls, roams, or chases and shoots the player, all in FixedUpdate.
 * Each step reads the fall, front, ground and player checks. With nothing under it, it drops at a
 * fixed speed. With the player detected, it faces them, fires and closes in. Otherwise it walks
 * back and forth and returns fire for a while after each hit.
 */
using UnityEngine;

public class inspector1 : MonoBehaviour
{
    // GameObjects
    public gameManager myGameManager;
    public GameObject fallCheck;
    public GameObject groundCheck;
    public GameObject frontCheck;
    public GameObject playerCheck;
    public GameObject firePoint;
    public GameObject targetPoint;
    public GameObject bullet;


    // Rigidbody
    private Rigidbody2D thisRigidbody;

    // Movement
    private bool bPlayer = false;
    private bool bFrontCollision = false;
    private bool bGroundEnd = false;
    private bool bFalling = true;
    /// <summary>
    /// Seconds since the front was last blocked; chasing moves only after more than one clear
    /// second.
    /// </summary>
    private float frontCollisionPause = 0;
    private float direction = 1;
    private float speed = 5;
    private float roamspeed = 2.5f;
    /// <summary>
    /// Distance walked since the last turn; the inspector turns after roamSpaceLimit units, i.e. 20
    /// / 2.5 = 8 s of open ground.
    /// </summary>
    private float roamSpace = 0;
    private float roamSpaceLimit = 20;
    private Vector3 move;
    private float gravity = -20;

    // Attack
    private float fireRate = 2;
    private float shootTimer;
    private float projectileSpeed = 15;
    private float shootTimerRoaming;
    private float damage = 10;
    private bool bShootRoaming;

    // AudioManager
    private AudioManager audioManager;
    private float audiovolume;
    /// <summary>
    /// Health at the end of the last processed step; steps cut short by the early returns don't
    /// refresh it, so a change then still reads as a hit on the next processed step.
    /// </summary>
    private float prevHP;

    void shoot()
    {
        // shoot() is gated on its own timer, so callers may invoke it every step; it fires a
        // three-bullet volley only once shootTimer passes fireRate.
        if (shootTimer > fireRate)
        {
            shootTimer = 0;
            for (int i = 1; i < 4; i++)
            {
                GameObject newBullet = Instantiate(bullet, firePoint.transform.position, firePoint.transform.rotation) as GameObject;
                newBullet.GetComponent<shootBullet>().spawnPoint = firePoint.transform.position;
                // i = 1..3 offsets the aim by -0.25, 0 and +0.25 in y, a small vertical spread
                // around targetPoint.
                newBullet.GetComponent<shootBullet>().targetPoint = new Vector3(targetPoint.transform.position.x, targetPoint.transform.position.y + (-0.25f + 0.25f * (i - 1)), targetPoint.transform.position.z);
                newBullet.GetComponent<shootBullet>().speed = projectileSpeed;
                newBullet.GetComponent<shootBullet>().accuracy = 0;
                newBullet.GetComponent<bullet>().damage = damage;
                newBullet.GetComponent<bullet>().shooterTag = "Enemy";
            }

            // Audio Manager
            audiovolume = (20 - myGameManager.playerDistance(transform.position)) / 20;
            if (audiovolume < 0) { audiovolume = 0; }
            audioManager.Play("enemy-shoot1", audiovolume);
        }
        // Counts fixed steps, because shoot is only called from FixedUpdate.
        shootTimer += Time.fixedDeltaTime;
    }

    void Start()
    {
        thisRigidbody = GetComponent<Rigidbody2D>();
        // Random start so the first volley needs up to fireRate seconds of shoot calls.
        shootTimer = Random.Range(0, fireRate);

        // Audio
        audioManager = AudioManager.instance;

        // Prev health check
        prevHP = GetComponent<enemyHP>().curHealth;
    }

    void FixedUpdate()
    {
        if (myGameManager.playerDistance(transform.position) > 100 || myGameManager.isPaused)
        {
            return;
        }

        if (GetComponent<enemyHP>().curHealth <= 0)
        {
            return;
        }

        // Fall check
        bFalling = !fallCheck.GetComponent<colliderCheck>().bPlayer && !fallCheck.GetComponent<colliderCheck>().bEnemy && !fallCheck.GetComponent<colliderCheck>().bGround;

        // Check player collision
        bPlayer = playerCheck.GetComponent<playerCheck>().bPlayerDetected;

        // Check front collision
        bFrontCollision = frontCheck.GetComponent<frontCheck>().bTurn;

        // Check ground end collision
        bGroundEnd = groundCheck.GetComponent<groundCheck>().bTurn;

        // Fall down until collision with ground
        if (bFalling)
        {
            // Falling means the fall check touches no player, enemy or ground; gravity is applied
            // as a constant downward velocity, not an acceleration.
            move = new Vector3(0, gravity, 0);
        }
        // Chase player
        else if (bPlayer)
        {
            // Calculate facing direction
            if (playerCheck.GetComponent<playerCheck>().player.transform.position.x > transform.position.x)
            {
                direction = 1;
            } else
            {
                direction = -1;
            }
            // Faces toward the player's x on every chasing step.
            transform.localScale = new Vector3(direction, 1, 1);

            // Shoot
            this.shoot();

            // Wait before stop at collision
            if (bFrontCollision)
            {
                frontCollisionPause = 0;
            } else
            {
                frontCollisionPause += Time.fixedDeltaTime;
            }

            // Move
            if (!bFrontCollision && !bGroundEnd && frontCollisionPause > 1 && Mathf.Abs(playerCheck.GetComponent<playerCheck>().player.transform.position.x - transform.position.x) > 5)
            {
                // Closes in only when the front and ledge are clear, the front has been clear for
                // over a second, and the player is more than 5 units away horizontally; otherwise
                // it stands still and keeps shooting.
                move = new Vector3(speed * direction, 0, 0);
            } else
            {
                move = new Vector3(0, 0, 0);
            }
        }
        // Roam until collisions, get hit - immediately change direction
        else
        {
            // Roam in same direction
            roamSpace += roamspeed * Time.fixedDeltaTime;

            // Change direction on collision
            if (bFrontCollision || bGroundEnd || roamSpace > roamSpaceLimit)
            {
                // Turns when blocked, at a ledge, or after roamSpaceLimit units.
                direction *= -1;
                roamSpace = 0;
            }

            transform.localScale = new Vector3(direction, 1, 1);
            move = new Vector3(roamspeed * direction, 0, 0);

            // Attacked / Shoot back
            if (prevHP != GetComponent<enemyHP>().curHealth)
            {
                // Make face the player
                if (myGameManager.playerPos.x > transform.position.x)
                {
                    // Scale and move were already set above, so the new facing toward the player
                    // takes effect on the next step.
                    direction = 1;
                } else
                {
                    direction = -1;
                }

                // Start Shooting
                bShootRoaming = true;
                // Two shoot calls in this step fire at most one volley, since whichever call fires
                // resets shootTimer to 0.
                shootTimerRoaming = 0;

                // Start shooting now
                this.shoot();
            }

            // Shoot for limited time after every hit
            if (bShootRoaming)
            {
                // The burst keeps firing until shootTimerRoaming passes fireRate, about two
                // seconds after the latest hit.
                if (shootTimerRoaming > fireRate)
                {
                    bShootRoaming = false;
                }
                this.shoot();
                shootTimerRoaming += Time.fixedDeltaTime;
            }
        }

        // Prev health check
        prevHP = GetComponent<enemyHP>().curHealth;

        thisRigidbody.MovePosition(transform.position + move * Time.fixedDeltaTime);
    }
}
