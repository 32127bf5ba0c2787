/*
 * Runs a floating turret that bobs up and down while two guns sweep back and forth and fire on
 * separate random timers. FixedUpdate builds the vertical velocity in moveFall, clears it where a
 * trigger blocks the way, and moves the Rigidbody2D. Update turns both guns, fires any gun whose
 * counter has passed fireRate, and only then resets those counters. Both stop while paused or with
 * the player beyond 100 units.
 */
using UnityEngine;

public class lantern1 : MonoBehaviour
{
    public GameObject gun1;
    public GameObject gun2;
    public GameObject bullet;
    public GameObject firePoint1;
    public GameObject targetPoint1;
    public GameObject firePoint2;
    public GameObject targetPoint2;
    public GameObject triggerTop;
    public GameObject triggerBottom;
    public gameManager myGameManager;

    // Rigidbody
    private Rigidbody2D thisRigidbody;

    // Audio
    private AudioManager audioManager;
    private float audiovolume;

    // Enemy stats
    private float speedY = 2;
    private float idleTimeOut = 2;
    private float idleCounter;

    private float fireRate = 2;
    private float projectileSpeed = 15;
    private float damage = 10;
    private float shootCounter1;
    private float shootCounter2;

    private float lerpTimer;
    private float lerpTimerMax = 2;
    /// <summary>
    /// angle1 and angle2 swap every lerpTimerMax seconds, so gun1 sweeps 0 to 85 degrees and back,
    /// and gun2 sweeps the same arc shifted by -85.
    /// </summary>
    private float angle2 = 85;
    private float angle1;
    private float lerpTimerPercentage;
    private Vector3 move;

    void moveFall()
    {
        // speedY flips sign at the end of each leg, so velocity ramps from -2 to 2 over one leg
        // and from 2 to -2 over the next, with no jump between legs.
        if (idleCounter > idleTimeOut)
        {
            speedY *= -1;
            idleCounter = 0;
        }

        move = new Vector3(0, Mathf.Lerp(-1 * speedY, speedY, idleCounter / idleTimeOut), 0);

        idleCounter += Time.fixedDeltaTime;
    }

    /// <summary>
    /// Clears only upward motion at the top trigger and downward motion at the bottom one.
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
    }

    void moveGuns()
    {
        if (lerpTimer > lerpTimerMax)
        {
            lerpTimer = 0;

            float tmpAngle = angle1;
            angle1 = angle2;
            angle2 = tmpAngle;
        }

        // Example: 0.5 s into a 2 s sweep from 0 to 85, gun1 sits at 21.25 degrees and gun2 at
        // -63.75.
        lerpTimerPercentage = lerpTimer / lerpTimerMax;
        
        // Rotate gun left to right
        gun1.transform.localRotation = Quaternion.Euler(0f, 0f, Mathf.LerpAngle(angle1, angle2, lerpTimerPercentage));
        gun2.transform.localRotation = Quaternion.Euler(0f, 0f, Mathf.LerpAngle(angle1 - 85, angle2 - 85, lerpTimerPercentage));

        // Uses deltaTime, because moveGuns runs from Update.
        lerpTimer += Time.deltaTime;
    }

    void shootGuns()
    {
        // Shooting 1
        if (shootCounter1 > fireRate)
        {
            // Each gun fires from its own fire point toward its own target point with accuracy 0,
            // and plays its own sound.
            GameObject newBullet = Instantiate(bullet, firePoint1.transform.position, firePoint1.transform.rotation) as GameObject;
            newBullet.GetComponent<shootBullet>().spawnPoint = firePoint1.transform.position;
            newBullet.GetComponent<shootBullet>().targetPoint = targetPoint1.transform.position;
            newBullet.GetComponent<shootBullet>().speed = projectileSpeed;
            newBullet.GetComponent<shootBullet>().accuracy = 0;
            newBullet.GetComponent<bullet>().damage = damage;
            newBullet.GetComponent<bullet>().shooterTag = "Enemy";

            // Audio Manager
            audiovolume = (20 - myGameManager.playerDistance(transform.position)) / 20;
            if (audiovolume < 0) { audiovolume = 0; }
            audioManager.Play("enemy-shoot1", audiovolume);
        }

        // Shooting 2
        if (shootCounter2 > fireRate)
        {
            GameObject newBullet = Instantiate(bullet, firePoint2.transform.position, firePoint2.transform.rotation) as GameObject;
            newBullet.GetComponent<shootBullet>().spawnPoint = firePoint2.transform.position;
            newBullet.GetComponent<shootBullet>().targetPoint = targetPoint2.transform.position;
            newBullet.GetComponent<shootBullet>().speed = projectileSpeed;
            newBullet.GetComponent<shootBullet>().accuracy = 0;
            newBullet.GetComponent<bullet>().damage = damage;
            newBullet.GetComponent<bullet>().shooterTag = "Enemy";

            // Audio Manager
            audiovolume = (20 - myGameManager.playerDistance(transform.position)) / 20;
            if (audiovolume < 0) { audiovolume = 0; }
            audioManager.Play("enemy-shoot1", audiovolume);
        }
    }

    // Use this for initialization
    void Start()
    {
        thisRigidbody = GetComponent<Rigidbody2D>();

        // Audio
        audioManager = AudioManager.instance;

        // Random cooldown
        shootCounter1 = Random.Range(0, fireRate);
        // Random start counters stagger the first shots of the two guns within fireRate seconds.
        shootCounter2 = Random.Range(0, fireRate);
    }

    void Update()
    {
        if (myGameManager.playerDistance(transform.position) > 100 || myGameManager.isPaused)
        {
            return;
        }

        // Rotate gun left to right
        this.moveGuns();

        // Shooting
        this.shootGuns();

        // Reset when long timeout
        if (shootCounter1 > fireRate)
        {
            // This runs after shootGuns, which needs to see the counter above fireRate. Resetting
            // to 0..1 makes the next shot come 1 to 2 s later, e.g. 0.4 gives about 1.6 s.
            shootCounter1 = Random.Range(0, 1.0f);
        }
        if (shootCounter2 > fireRate)
        {
            shootCounter2 = Random.Range(0, 1.0f);
        }

        shootCounter1 += Time.deltaTime;
        shootCounter2 += Time.deltaTime;
    }

    void FixedUpdate()
    {
        if (myGameManager.playerDistance(transform.position) > 100 || myGameManager.isPaused)
        {
            return;
        }

        // Idle move
        this.moveFall();

        // Check and block moving into unreachable terrain
        this.moveCheckTrigger();

        thisRigidbody.MovePosition(transform.position + move * Time.fixedDeltaTime);
    }
}
