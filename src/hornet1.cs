/*
 * Flies an enemy back and forth horizontally and shoots along its aim while the player is
 * detected. moveX runs a small state machine through bTurn and bAccelerate: a frontCheck hit eases
 * the speed down to zero over lerpTimerMax and then reverses, a closeFrontCheck hit reverses at
 * once, and either reversal eases back up to full speed. Update handles shooting and FixedUpdate
 * the movement, both halted while paused or with the player beyond 100 units.
 */
using UnityEngine;

public class hornet1 : MonoBehaviour
{
    public GameObject enemy;
    public GameObject firePoint;
    public GameObject targetPoint;
    public GameObject frontCheck;
    public GameObject closeFrontCheck;
    public GameObject playerCheck;
    public GameObject bullet;
    public gameManager myGameManager;

    // Rigidbody
    private Rigidbody2D thisRigidbody;

    private Vector3 move;
    private float speed = 15;
    private float direction = -1;
    private bool bTurn;
    private bool bAccelerate;
    private float lerpTimer;
    private float lerpTimerMax = 1;
    private float lerpTimerPercentage;

    private bool bShoot = false;
    private float fireRate = 0.35f;
    private float projectileSpeed = 15;
    private float accuracy;
    private float damage = 10;
    /// <summary>
    /// Countdown to the next shot; held at fireRate while the player is not detected.
    /// </summary>
    private float timeCounter;

    // AudioManager
    private AudioManager audioManager;
    private float audiovolume;

    void moveX()
    {
        // Check enemy movement
        if (frontCheck.GetComponent<frontCheck>().bTurn || frontCheck.GetComponent<frontCheck>().bPlayer)
        {
            // An obstacle or the player ahead at range starts the slowdown.
            bTurn = true;
        }

        // Check sprite movement after hitting turnable terrain
        if (closeFrontCheck.GetComponent<frontCheck>().bTurn || closeFrontCheck.GetComponent<frontCheck>().bPlayer)
        {
            // A close hit overrides any slowdown: the hornet turns at once and, because bTurn is
            // now false, the accelerate branch below starts from zero in this same step.
            bTurn = false;
            lerpTimer = 0;
            bAccelerate = true; 

            gameObject.transform.localScale = new Vector3(direction, 1, 1);
            direction *= -1;
        }

        // Transition from movement to full stop
        if (bTurn)
        {
            // Lerp timer
            lerpTimerPercentage = lerpTimer / lerpTimerMax;
            // The fraction was read before this increment, so the first step uses 0 and the turn
            // happens once the fraction reaches 1, roughly lerpTimerMax seconds later.
            lerpTimer += Time.fixedDeltaTime;
            move.x = direction * Mathf.Lerp(speed, 0, lerpTimerPercentage);

            if (lerpTimerPercentage >= 1)
            {
                bTurn = false;
                bAccelerate = true;
                lerpTimer = 0;

                gameObject.transform.localScale = new Vector3(direction, 1, 1);
                direction *= -1;
            }
        }
        // Transition from full stop to movement
        else if (bAccelerate)
        {
            // Lerp timer
            lerpTimerPercentage = lerpTimer / lerpTimerMax;
            lerpTimer += Time.fixedDeltaTime;
            // Ramps from 0 up to speed 15 over lerpTimerMax, e.g. halfway through gives 7.5.
            move.x = direction * Mathf.Lerp(0, speed, lerpTimerPercentage);

            if (lerpTimerPercentage >= 1)
            {
                bAccelerate = false;
                lerpTimer = 0;
            }
        }
        // Normal movement in the same direction
        else 
        {
            move.x = direction * speed;
        }
    }

    void shoot()
    {
        if (playerCheck.GetComponent<playerCheck>().bPlayerDetected)
        {
            bShoot = true;
        } else
        {
            bShoot = false;
            // Holding the counter at fireRate makes the first frame the player is detected fire at
            // once.
            timeCounter = fireRate;
        }

        if (bShoot)
        {
            if (timeCounter < 0)
            {
                timeCounter = fireRate;
            }

            // The exact match holds only on that first frame or right after a reset from below
            // zero, giving a shot every 0.35 s while the player stays detected.
            if (timeCounter == fireRate)
            {
                GameObject newBullet = Instantiate(bullet, firePoint.transform.position, firePoint.transform.rotation) as GameObject;
                newBullet.GetComponent<shootBullet>().spawnPoint = firePoint.transform.position;
                newBullet.GetComponent<shootBullet>().targetPoint = targetPoint.transform.position;
                newBullet.GetComponent<shootBullet>().speed = projectileSpeed;
                newBullet.GetComponent<shootBullet>().accuracy = accuracy;
                newBullet.GetComponent<bullet>().damage = damage;
                newBullet.GetComponent<bullet>().shooterTag = "Enemy";

                // Audio Manager
                audiovolume = (20 - myGameManager.playerDistance(transform.position)) / 20;
                if (audiovolume < 0) { audiovolume = 0; }
                audioManager.Play("enemy-shoot1", audiovolume);
            }
            timeCounter -= Time.deltaTime;
        }
    }

    // Use this for initialization
    void Start()
    {
        thisRigidbody = GetComponent<Rigidbody2D>();
        
        // Audio
        audioManager = AudioManager.instance;
    }

    void Update()
    {
        if (myGameManager.playerDistance(transform.position) > 100 || myGameManager.isPaused)
        {
            return;
        }

        this.shoot();
    }

    void FixedUpdate()
    {
        if (myGameManager.playerDistance(transform.position) > 100 || myGameManager.isPaused)
        {
            return;
        }

        // Movement stops at zero health; shooting in Update does not check health.
        if (enemy.GetComponent<enemyHP>().curHealth <= 0)
        {
            return;
        }

        this.moveX();

        thisRigidbody.MovePosition(transform.position + move * Time.fixedDeltaTime);
    }
}
