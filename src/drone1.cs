/*
 * Drives a flying enemy that drifts in a repeating idle pattern and fires at the player.
 * FixedUpdate builds a per-second velocity in moveIdle, lets moveCheckTrigger cancel any axis that
 * heads into a blocked side, and moves the Rigidbody2D by it. Update turns the gun toward
 * myGameManager.playerPos and spawns bullets on a countdown. Both loops return early while the
 * game is paused or the player is more than 100 units away, so every timer freezes rather than
 * running on.
 */
using UnityEngine;

public class drone1 : MonoBehaviour
{
    public GameObject gun;
    public GameObject playerCheck;
    public GameObject firePoint;
    public GameObject targetPoint;
    public GameObject bullet;
    public GameObject triggerTop;
    public GameObject triggerBottom;
    public GameObject triggerLeft;
    public GameObject triggerRight;
    public gameManager myGameManager;

    // Rigidbody
    private Rigidbody2D thisRigidbody;
    private Vector3 move;

    // Enemy stats
    private float speedX = 4;
    private float speedY = 2;
    private float idleTimeOut = 2;
    /// <summary>
    /// Seconds into the current idle leg, advanced by fixedDeltaTime and reset by moveIdle once it
    /// passes idleTimeOut.
    /// </summary>
    private float idleCounter;

    private float fireRate = 2;
    private float projectileSpeed = 15;
    private float accuracy = 5;
    private float damage = 10;
    /// <summary>
    /// Counts down in Update; a shot can happen only on the frame it was just reset to exactly
    /// fireRate.
    /// </summary>
    private float shootCounter;
    /// <summary>
    /// Grows every frame and feeds the gun turn fraction; LerpAngle clamps that fraction at 1, so a
    /// timer past lerpTimerMax just snaps the gun to the target.
    /// </summary>
    private float lerpTimer;
    private float lerpTimerMax = 0.5f;
    private float lerpTimerPercentage;

    // AudioManager
    private AudioManager audioManager;
    private float audiovolume;

    /// <summary>
    /// Every idleTimeOut seconds the horizontal sign flips and the leg restarts. The vertical part
    /// sweeps from -speedY to speedY across each leg, e.g. 1 s into a 2 s leg it is Lerp(-2, 2,
    /// 0.5) = 0; speedY itself never flips, so each leg starts again at -2.
    /// </summary>
    void moveIdle()
    {
        if (idleCounter > idleTimeOut)
        {
            speedX *= -1;
            idleCounter = 0;
        }

        move = new Vector3(globalFunctions.EaseInOutQuart(0, speedX, idleCounter / idleTimeOut), Mathf.Lerp(-1 * speedY, speedY, idleCounter / idleTimeOut), 0);

        idleCounter += Time.fixedDeltaTime;
    }

    /// <summary>
    /// Zeroes only the axis that points into a side whose trigger reports bTurn, so the drone can
    /// still move away from that side or slide along it.
    /// </summary>
    void moveCheckTrigger() 
    {
        if (move.y > 0 && triggerTop.GetComponent<frontCheck>().bTurn)
        {
            move.y = 0;
        }
        if (move.y < 0 && triggerBottom.GetComponent<frontCheck>().bTurn)
        {
            move.y = 0;
        }
        if (move.x < 0 && triggerLeft.GetComponent<frontCheck>().bTurn)
        {
            move.x = 0;
        }
        if (move.x > 0 && triggerRight.GetComponent<frontCheck>().bTurn)
        {
            move.x = 0;
        }
    }

    void shootDirected()
    {
        if (playerCheck.GetComponent<playerCheck>().bPlayerDetected)
        {
            // Calculate target angle
            Vector3 spawnPoint = firePoint.transform.position;
            Vector3 playerPoint = myGameManager.playerPos;

            float diffX = spawnPoint.x - playerPoint.x;
            float diffY = spawnPoint.y - playerPoint.y;
            // Atan of diffX/diffY gives the angle off the vertical in radians; with diffY zero and
            // diffX nonzero the ratio is infinite and Atan returns plus or minus 90 degrees.
            float targetAngle = Mathf.Atan(diffX / diffY);

            targetAngle *= (180 / Mathf.PI);
            // For nonzero diffX the result depends only on the sign of diffY: with the player
            // below, the angle is negated, and with the player above, it is subtracted from 180.
            // Example: fire point (0,0), player (1,-1) gives Atan(-1) = -45, result 45; player
            // (1,1) gives Atan(1) = 45, result 135.
            if (diffX < 0 && diffY < 0)
            {
                targetAngle = 180 - targetAngle;
            } else if (diffX < 0 && diffY > 0)
            {
                targetAngle = -1 * targetAngle;
            }
            else if (diffX > 0 && diffY < 0)
            {
                targetAngle = 180 - targetAngle;
            }
            else
            {
                targetAngle = -1 * targetAngle;
            }
            
            // Effects: rotate gun directed towards player
            float startAngle = gun.transform.localEulerAngles.z;
            lerpTimerPercentage = lerpTimer / lerpTimerMax;
            // The start angle is re-read from the gun each frame, so the turn eases in from
            // wherever the gun currently points rather than from a fixed start.
            gun.transform.localRotation = Quaternion.Euler(0f, 0f, Mathf.LerpAngle(startAngle, targetAngle, lerpTimerPercentage));

            // DeltaAngle is signed and wraps to -180..180, so the timer restarts whenever the
            // target is less than one degree counterclockwise of the gun, which includes every
            // clockwise offset.
            if (Mathf.DeltaAngle(startAngle, targetAngle) < 1)
            {
                lerpTimer = 0;
            }
            

            // Exact float match: Update sets shootCounter to fireRate just before calling this, so
            // it holds only on that frame, giving one bullet per fireRate seconds if the player is
            // detected on those frames.
            if (shootCounter == fireRate)
            {
                GameObject newBullet = Instantiate(bullet, firePoint.transform.position, firePoint.transform.rotation) as GameObject;                
                newBullet.GetComponent<shootBullet>().spawnPoint = firePoint.transform.position;
                // Aims at the targetPoint object's position, not at the player position used for
                // the gun angle.
                newBullet.GetComponent<shootBullet>().targetPoint = targetPoint.transform.position;
                newBullet.GetComponent<shootBullet>().speed = projectileSpeed;
                newBullet.GetComponent<shootBullet>().accuracy = accuracy;
                newBullet.GetComponent<bullet>().damage = damage;
                newBullet.GetComponent<bullet>().shooterTag = "Enemy";

                // Audio Manager
                audiovolume = (20 - myGameManager.playerDistance(transform.position)) / 20;
                // Volume falls linearly with distance and is clamped to zero from 20 units on,
                // e.g. 5 units away gives (20 - 5) / 20 = 0.75.
                if (audiovolume < 0) { audiovolume = 0; }
                audioManager.Play("enemy-shoot1", audiovolume);
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        thisRigidbody = GetComponent<Rigidbody2D>();

        // Audio
        audioManager = AudioManager.instance;

        // Start in random rewind/forward state
        if (Random.value > 0.5f)
        {
            speedX *= -1;
        }
    }

    void Update()
    {
        if (myGameManager.playerDistance(transform.position) > 100 || myGameManager.isPaused)
        {
            return;
        }

        // shootCounter starts at 0, which is not below zero, so the first frame only counts down;
        // the first reset and possible shot come on the next frame.
        if (shootCounter < 0)
        {
            shootCounter = fireRate;
        }

        shootDirected();

        shootCounter -= Time.deltaTime;
        lerpTimer += Time.deltaTime;
    }

    void FixedUpdate()
    {
        if (myGameManager.playerDistance(transform.position) > 100 || myGameManager.isPaused)
        {
            return;
        }

        this.moveIdle();
        this.moveCheckTrigger();

        // move is a per-second velocity, scaled by the fixed step into a displacement for
        // MovePosition.
        thisRigidbody.MovePosition(transform.position + move * Time.fixedDeltaTime);
    }
}
